namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The kind of a chromatogram peak.
    /// </summary>
    public enum PeakFlags
    {
        None = 0,
        ManuallyIntegrated = 1,
        UserModified = 2
    }
}
