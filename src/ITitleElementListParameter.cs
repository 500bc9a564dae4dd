namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A parameter holding the elements of a plot title.
    /// </summary>
    public interface ITitleElementListParameter : IParameter
    {
        /// <summary>The value.</summary>
        ICoreList<ITitleElement> Value { get; set; }

        /// <summary>The default value.</summary>
        ICoreList<ITitleElement> DefaultValue { get; }
    }
}
