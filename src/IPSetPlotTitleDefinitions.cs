namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Typed access to the plot title definitions parameters.
    /// </summary>
    public interface IPSetPlotTitleDefinitions : IParameterSet
    {
        new IPSetPlotTitleDefinitions Clone();
        bool EnablePlotTitles { get; set; }
        IPSetPlotTitleDef PSetMSChromPlotTitleDef { get; set; }
        IPSetPlotTitleDef PSetMSSpectrumPlotTitleDef { get; set; }
        IPSetPlotTitleDef PSetOtherChromPlotTitleDef { get; set; }
    }
}
