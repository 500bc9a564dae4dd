namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Typed access to the integrator selection parameters.
    /// </summary>
    public interface IPSetIntegratorSelection : IParameterSet
    {
        bool UseRTEIntegrator { get; set; }
    }
}
