namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Typed access to the mass calculator parameters.
    /// </summary>
    public interface IPSetMassCalculator : IParameterSet
    {
    }
}
