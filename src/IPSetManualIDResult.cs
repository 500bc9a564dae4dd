namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Typed access to the manual ID result parameters.
    /// </summary>
    public interface IPSetManualIDResult : IParameterSet
    {
    }
}
