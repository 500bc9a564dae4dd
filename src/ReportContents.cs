namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// What a report holds.
    /// </summary>
    public enum ReportContents
    {
        Table = 0,
        Plots = 1,
        TuneResults = 2,
        DataAnalysisMethod = 3,
        DataAcqMethod = 4,
        AcqQuantOpen = 5
    }
}
