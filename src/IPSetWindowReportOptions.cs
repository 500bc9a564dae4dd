namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Typed access to the window report options parameters.
    /// </summary>
    public interface IPSetWindowReportOptions : IParameterSet
    {
    }
}
