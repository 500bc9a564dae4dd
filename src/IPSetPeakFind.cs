/*
 * Declares read-write peak finder settings: baseline preference, reset and valley, data point
 * sampling, detection filtering, peak location, smoothing, and start and stop thresholds.
 * IPSetRTEIntegrator extends this interface without adding members.
 */
namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Typed access to the peak finder parameters.
    /// </summary>
    public interface IPSetPeakFind : IParameterSet
    {
        BaselinePreferenceType BaselinePreference { get; set; }
        long BaselineReset { get; set; }
        double BaselineValley { get; set; }
        long DataPointSampling { get; set; }
        DetectionFilteringType DetectionFiltering { get; set; }
        PeakLocationType PeakLocation { get; set; }
        bool Smoothing { get; set; }
        double StartThreshold { get; set; }
        double StopThreshold { get; set; }
    }
}
