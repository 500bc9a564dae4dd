/*
 * Declares read-write settings for finding compounds in auto MS/MS data. It holds separate
 * abundance thresholds for negative and positive polarity, the background source and limits, EIC
 * expansion and width, and m/z and retention time tolerances. It also holds switches for which
 * chromatograms and spectra to generate and whether to integrate the EIC.
 */
namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Typed access to the parameters for finding compounds in auto MS/MS data.
    /// </summary>
    public interface IPSetFindCpdsAutoMsMs : IParameterSet
    {
        double AbundanceThresholdNegative { get; set; }
        double AbundanceThresholdPositive { get; set; }
        BackgroundSourceType BackgroundSource { get; set; }
        double BackgroundThresholdMultiplier { get; set; }
        double EicMzExpansion { get; set; }
        bool GenerateMsChrom { get; set; }
        bool GenerateMsMsChrom { get; set; }
        bool GenerateMsMsSpectra { get; set; }
        bool GenerateMsSpectra { get; set; }
        bool IntegrateEic { get; set; }
        bool LimitCompounds { get; set; }
        long MaxBackgroundCount { get; set; }
        long MaxCompounds { get; set; }
        double MinimumEicWidth { get; set; }
        double MzTolerance { get; set; }
        double RetentionTimeWindow { get; set; }
    }
}
