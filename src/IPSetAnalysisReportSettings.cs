namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Typed access to the analysis report settings parameters.
    /// </summary>
    public interface IPSetAnalysisReportSettings : IParameterSet
    {
    }
}
