namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Typed access to the qualitative report print options.
    /// </summary>
    public interface IPSetPrintQualReportOptions : IParameterSet
    {
        ReportStyleType ReportType { get; set; }
        bool WorklistSettings { get; set; }
    }
}
