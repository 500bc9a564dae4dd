namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The kind of a plotted item.
    /// </summary>
    public enum ItemType
    {
        ChromatogramSpectrum = 0,
        RegressionPlot = 1,
        MS = 2,
        Spectrum = 3
    }
}
