namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Typed access to the plot report settings parameters.
    /// </summary>
    public interface IPSetPlotReportSettings : IParameterSet
    {
    }
}
