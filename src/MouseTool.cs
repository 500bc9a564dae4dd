namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The mouse tool of a plot.
    /// </summary>
    public enum MouseTool
    {
        Chromatogram = 0
    }
}
