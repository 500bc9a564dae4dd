namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Typed access to the chromatogram alignment parameters.
    /// </summary>
    public interface IPSetChromAlignment : IParameterSet
    {
    }
}
