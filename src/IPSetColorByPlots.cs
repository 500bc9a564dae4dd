namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Typed access to the color settings of one plot.
    /// </summary>
    public interface IPSetColorByPlots : IParameterSet
    {
    }
}
