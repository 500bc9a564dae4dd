namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A parameter holding a list of element limits.
    /// </summary>
    public interface IElementLimitListParameter : IParameter
    {
        /// <summary>The value.</summary>
        ICoreList<IElementLimit> Value { get; set; }

        /// <summary>The default value.</summary>
        ICoreList<IElementLimit> DefaultValue { get; }
    }
}
