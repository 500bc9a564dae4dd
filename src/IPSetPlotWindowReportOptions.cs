namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Typed access to the plot window report options parameters.
    /// </summary>
    public interface IPSetPlotWindowReportOptions : IParameterSet
    {
    }
}
