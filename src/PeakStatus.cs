namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The review status of a peak.
    /// </summary>
    public enum PeakStatus
    {
        Valid = 0,
        NeedsReview = 1,
        Invalid = 2
    }
}
