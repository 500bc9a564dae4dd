namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Typed access to the available report templates parameters.
    /// </summary>
    public interface IPSetAvailableReportTemplates : IParameterSet
    {
        bool CheckReportTemplate(string templateName);
        ReportTemplateEngine Engine { get; set; }
        string Path { get; set; }
    }
}
