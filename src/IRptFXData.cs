namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Titles set for reporting.
    /// </summary>
    public interface IRptFXData
    {
        /// <summary>
        /// Sets the reporting titles.
        /// </summary>
        void SetReportingTitles(string title1, string title2);

        /// <summary>
        /// Clears the reporting titles.
        /// </summary>
        void ClearReportingTitles();
    }
}
