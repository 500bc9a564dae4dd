namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Typed access to the RTE integrator parameters.
    /// </summary>
    public interface IPSetRTEIntegrator : IPSetPeakFind
    {
    }
}
