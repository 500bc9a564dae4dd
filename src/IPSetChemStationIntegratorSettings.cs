namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Typed access to the integrator settings with their events table.
    /// </summary>
    public interface IPSetChemStationIntegratorSettings : IParameterSet
    {
    }
}
