namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Typed access to the intermediate report data parameters.
    /// </summary>
    public interface IPSetIntermediateReportData : IParameterSet
    {
    }
}
