namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A parameter holding the data files selected for batch extraction.
    /// </summary>
    public interface IBatchExtractorFileFilter : IParameter
    {
        /// <summary>The value.</summary>
        ICoreList<IBatchExtractorFileSelect> Value { get; set; }

        /// <summary>The default value.</summary>
        ICoreList<IBatchExtractorFileSelect> DefaultValue { get; }
    }
}
