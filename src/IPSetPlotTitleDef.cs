namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Typed access to one plot title definition.
    /// </summary>
    public interface IPSetPlotTitleDef : IParameterSet
    {
    }
}
