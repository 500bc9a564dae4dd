/*
 * Declares TOF peak finder settings: baseline chunk size and count, fractions to skip and use,
 * spike width and valley for detection, and an optional restricted x range, with typed Clone and
 * Equals.
 */
namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Typed access to the TOF peak finder parameters.
    /// </summary>
    public interface IPSetTofPeakFinder : IParameterSet
    {
        new IPSetTofPeakFinder Clone();
        long BaselineChunkSize { get; set; }
        double BaselineFractionSkip { get; set; }
        double BaselineFractionUse { get; set; }
        long BaselineMinimumChunks { get; set; }
        long DetectMaximumSpikeWidth { get; set; }
        double DetectRequiredValley { get; set; }
        /// <summary>
        /// A switch that sits beside RestrictedXRange, which holds the range itself.
        /// </summary>
        bool DoRestrictXRange { get; set; }
        bool FastBaseline { get; set; }
        IRange RestrictedXRange { get; set; }
        bool Equals(IPSetTofPeakFinder other);
    }
}
