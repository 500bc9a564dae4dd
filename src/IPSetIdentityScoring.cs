/*
 * Declares read-write identity scoring settings: mass and abundance error terms plus a weight for
 * each score component.
 */
namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Typed access to the identity scoring parameters.
    /// </summary>
    public interface IPSetIdentityScoring : IParameterSet
    {
        /// <summary>
        /// Mass error coefficients come in mDa and ppm forms for both MS and MS/MS levels.
        /// </summary>
        double MsMassErrorCoeffMDa { get; set; }
        double MsMassErrorCoeffPpm { get; set; }
        double MsMsMassErrorCoeffMDa { get; set; }
        double MsMsMassErrorCoeffPpm { get; set; }
        double MsAbundanceErrorPct { get; set; }
        double MassScoreWeight { get; set; }
        double AbundanceScoreWeight { get; set; }
        double SpacingScoreWeight { get; set; }
        double RetentionTimeScoreWeight { get; set; }
        double MsMsScoreWeight { get; set; }
        double RententionTimeError { get; set; }
    }
}
