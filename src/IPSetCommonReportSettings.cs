namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Typed access to the common report settings parameters.
    /// </summary>
    public interface IPSetCommonReportSettings : IParameterSet
    {
    }
}
