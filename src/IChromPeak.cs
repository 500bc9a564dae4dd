/*
 * Declares a chromatographic peak's boundaries, baseline, area, width and quality measures such as
 * plates, resolution, symmetry and tailing, plus delay shifting and baseline evaluation.
 */
namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A chromatographic peak.
    /// </summary>
    public interface IChromPeak : IPeak
    {
        /// <summary>
        /// Shifts the peak's stored times when the device delay changes from oldDelay to newDelay.
        /// </summary>
        void AdjustPeakDelay(double oldDelay, double newDelay);
        /// <summary>
        /// Width in minutes, read-only, next to the settable Width below.
        /// </summary>
        double WidthInMinutes { get; }
        double Area { get; set; }
        double AreaPercent { get; set; }
        double AreaSumPercent { get; set; }
        double[] BaselineCoefficients { get; set; }
        bool BaselineIsLinear { get; }
        string BaselineType { get; }
        /// <summary>
        /// Returns the baseline Y at the given x.
        /// </summary>
        double BaselineYAtX(double x);
        double BasePeakMz { get; set; }
        double CapacityFactor { get; set; }
        string CompoundName { get; set; }
        int CompoundNumber { get; set; }
        double EndBaselineY { get; }
        double EndX { get; set; }
        double EndY { get; set; }
        double NormalizedHeightPct { get; set; }
        string Notes { get; set; }
        PeakFlags PeakType { get; set; }
        double Plates { get; set; }
        double PlatesPerMeter { get; set; }
        double Resolution { get; set; }
        double SignalToNoise { get; set; }
        double StartBaselineY { get; }
        double StartX { get; set; }
        double StartY { get; set; }
        double Symmetry { get; set; }
        double TailingFactor { get; set; }
        double Width { get; set; }
        double FullWidthAtHalfMaximum { get; set; }
    }
}
