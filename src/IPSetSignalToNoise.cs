/*
 * Declares signal to noise settings: noise type, regions and multiplier, the time window in
 * minutes, and whether noise ranges are chosen automatically with their desired and minimum
 * lengths.
 */
namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Typed access to the signal to noise parameters.
    /// </summary>
    public interface IPSetSignalToNoise : IParameterSet
    {
        bool AutoNoiseRangeSelection { get; set; }
        double DesiredNoiseLengthInMin { get; set; }
        double EndTimeInMin { get; set; }
        double MinimumNoiseLengthInMin { get; set; }
        double NoiseMultiplier { get; set; }
        /// <summary>
        /// Has only a getter, unlike NoiseMultiplier, so it cannot be set through this interface.
        /// </summary>
        double NoiseMultiplierAutoRMS { get; }
        double NoiseRegionWidthInMin { get; set; }
        RangeCollection NoiseRegions { get; set; }
        NoiseType NoiseTypeDefinition { get; set; }
        ResultAttribute SignalType { get; set; }
        double StartTimeInMin { get; set; }
    }
}
