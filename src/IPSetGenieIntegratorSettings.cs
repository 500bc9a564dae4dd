namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Typed access to the shoulder-detecting integrator settings.
    /// </summary>
    public interface IPSetGenieIntegratorSettings : IParameterSet
    {
    }
}
