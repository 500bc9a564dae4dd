namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Typed access to the sample processing options parameters.
    /// </summary>
    public interface IPSetSampleProcessingOptions : IParameterSet
    {
    }
}
