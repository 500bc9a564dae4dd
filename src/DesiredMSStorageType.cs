/*
 * Lists which MS storage to read: profile, peak, both, or a preference with fallback, each alias
 * sharing its target's value.
 */
namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The storage type of MS data to read.
    /// </summary>
    public enum DesiredMSStorageType
    {
        Default = 0,
        PrimaryFromMethod = 1,
        ProfileOnly = 2,
        ProfileSpectrum = ProfileOnly,
        PeakOnly = 3,
        PreferProfileDataIfAvailable = 4,
        PreferPeakDataIfAvailable = 5,
        /// <summary>
        /// PeakElseProfile and PreferCentroidDataIfAvailable both equal value 5.
        /// </summary>
        PeakElseProfile = PreferPeakDataIfAvailable,
        PreferCentroidDataIfAvailable = PreferPeakDataIfAvailable,
        ProfileAndPeak = 6,
        All = ProfileAndPeak,
        NotApplicable = 7
    }
}
