namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Typed access to the baseline peak parameters.
    /// </summary>
    public interface IPSetBaselinePeak : IParameterSet
    {
    }
}
