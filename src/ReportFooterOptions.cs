namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// What a report footer shows.
    /// </summary>
    public enum ReportFooterOptions
    {
        FilenamePage = 0,
        CustomText = 1
    }
}
