namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Typed access to the report template definition parameters.
    /// </summary>
    public interface IPSetReportTemplateDefinition : IParameterSet
    {
        string TemplateName { get; set; }
        ReportStyleType ReportTemplate { get; set; }
    }
}
