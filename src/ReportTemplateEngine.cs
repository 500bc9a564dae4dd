namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The engine that renders a report template.
    /// </summary>
    public enum ReportTemplateEngine
    {
        None = 0,
        InfoPath = 1,
        PdfReport = 2,
        Crystal = 3,
        RDLC = 4,
        ReportingRdlc = RDLC,
        Xslt = 5,
        Agilent = 6
    }
}
