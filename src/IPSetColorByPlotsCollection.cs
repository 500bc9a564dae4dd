namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Typed access to the color settings of each plot.
    /// </summary>
    public interface IPSetColorByPlotsCollection : IParameterSet
    {
        ICoreList<T> GetColorForPlots<T>() where T : IPSetColorByPlots;
    }
}
