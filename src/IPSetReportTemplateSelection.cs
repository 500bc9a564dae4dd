namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Typed access to the report template selection parameters.
    /// </summary>
    public interface IPSetReportTemplateSelection : IParameterSet
    {
    }
}
