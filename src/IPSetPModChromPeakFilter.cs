namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Typed access to the chromatogram peak filter settings.
    /// </summary>
    public interface IPSetPModChromPeakFilter : IParameterSet
    {
    }
}
