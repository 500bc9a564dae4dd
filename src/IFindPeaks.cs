/*
 * Finds peaks in one data object with the given parameters and returns the list through an out
 * parameter.
 */
namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A peak finder.
    /// </summary>
    public interface IFindPeaks
    {
        void FindPeaks(IFXData data, IFindPeaksParameters parameters, out IPeakList peakList);
        bool SupportsManualPeakFinding { get; }
        IPeak ManualPeak(IFXData fxData, IFindPeaksParameters parameters, ref IPeakList peakList);
    }
}
