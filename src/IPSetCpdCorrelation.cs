namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Typed access to the compound correlation parameters.
    /// </summary>
    public interface IPSetCpdCorrelation : IParameterSet
    {
    }
}
