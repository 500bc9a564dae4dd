namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The page orientation of a report.
    /// </summary>
    public enum ReportOrientationType
    {
        Default = 0,
        Portrait = 1
    }
}
