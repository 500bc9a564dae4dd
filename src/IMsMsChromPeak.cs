/*
 * Declares an MS/MS chromatogram peak that adds to IChromPeak two baseline start/end pairs, merge
 * details, an apex index, accumulation time, and error and status flags.
 */
namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A peak of an MS/MS chromatogram.
    /// </summary>
    public interface IMsMsChromPeak : IChromPeak
    {
        double AccumulationTime { get; set; }
        double Base1End { get; set; }
        double Base1Start { get; set; }
        double Base2End { get; set; }
        double Base2Start { get; set; }
        double MaxMergeHeight { get; set; }
        int MergedPeakCount { get; set; }
        int MfApexIndex { get; set; }
        PeakErrorFlags PeakError { get; set; }
        PeakStatus PeakStatus { get; set; }
    }
}
