namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// How XY data is drawn.
    /// </summary>
    public enum DrawingMode
    {
        Line = 0,
        Lines = Line,
        lineMode = Line,
        Bar = 1,
        Bars = Bar,
        barMode = Bar,
        Sticks = Bar,
        kNeedlePlot = Bar,
        Stairs = 2,
        AllData = 3
    }
}
