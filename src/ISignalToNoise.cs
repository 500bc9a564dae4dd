/*
 * Declares noise and signal-to-noise calculations under a signal-to-noise parameter set, for one
 * chromatogram peak or for a whole data object; one overload also takes a peak finder and its
 * parameters.
 */
namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Computes noise and signal-to-noise ratios.
    /// </summary>
    public interface ISignalToNoise
    {
        void CalculateSignalToNoise(IChromPeak signalPeak, IChromatogram data, IPSetSignalToNoise snrParameters);
        void CalculateNoise(IFXData data, IPSetSignalToNoise snrParameters);
        void CalculateSignalToNoise(IFXData data, IPSetSignalToNoise snrParameters);
        void CalculateSignalToNoise(IFXData data, IPSetSignalToNoise snrParameters, IFindPeaks peakFinder, IFindPeaksParameters peakFindParameters);
    }
}
