namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A parameter holding a list of strings.
    /// </summary>
    public interface IStringCollectionParameter : IParameter
    {
        /// <summary>The value.</summary>
        ICoreList<string> Value { get; set; }

        /// <summary>The default value.</summary>
        ICoreList<string> DefaultValue { get; }
    }
}
