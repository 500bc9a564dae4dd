namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Typed access to the chromatogram definitions.
    /// </summary>
    public interface IPSetChromDefinitions : IParameterSet
    {
    }
}
