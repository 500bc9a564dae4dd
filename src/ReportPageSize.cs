namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The page size of a report.
    /// </summary>
    public enum ReportPageSize
    {
        Letter = 0,
        A4 = 1
    }
}
