namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A parameter holding a list of result attributes.
    /// </summary>
    public interface IResultAttributeListParameter : IParameter
    {
        /// <summary>The value.</summary>
        ICoreList<ResultAttribute> Value { get; set; }

        /// <summary>The default value.</summary>
        ICoreList<ResultAttribute> DefaultValue { get; }
    }
}
