namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Typed access to the pane count parameters.
    /// </summary>
    public interface IPSetPaneCount : IParameterSet
    {
    }
}
