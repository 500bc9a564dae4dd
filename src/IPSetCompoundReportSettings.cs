namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Typed access to the compound report settings parameters.
    /// </summary>
    public interface IPSetCompoundReportSettings : IParameterSet
    {
    }
}
