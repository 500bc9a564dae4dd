namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// How a peak is filled.
    /// </summary>
    public enum PeakFillStyle
    {
        None = 0,
        Normal = 1,
        Solid = 2,
        Semitransparent = 3
    }
}
