namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Finds peaks in lightweight spectra.
    /// </summary>
    public interface ILwMsPeakFinder
    {
        ILwMsPeakList FindMsPeaks(IFindPeaksParameters parameters, ILwXyData msSpectrum);
    }
}
