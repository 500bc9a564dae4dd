namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Second view of the spectrum extraction parameters.
    /// </summary>
    public interface IPSetExtractSpectrum2 : IPSetExtractSpectrum
    {
    }
}
