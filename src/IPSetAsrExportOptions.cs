namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Typed access to the analysis report export options.
    /// </summary>
    public interface IPSetAsrExportOptions : IParameterSet
    {
    }
}
