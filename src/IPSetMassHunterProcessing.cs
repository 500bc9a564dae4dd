namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Typed access to the parameters that direct profile and chromatogram calculation.
    /// </summary>
    public interface IPSetMassHunterProcessing : IParameterSet
    {
    }
}
