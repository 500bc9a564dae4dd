namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Typed access to the algorithm configuration.
    /// </summary>
    public interface IPSetAlgorithmConfiguration : IParameterSet
    {
    }
}
