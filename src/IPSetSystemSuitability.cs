namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Typed access to the system suitability parameters.
    /// </summary>
    public interface IPSetSystemSuitability : IParameterSet
    {
    }
}
