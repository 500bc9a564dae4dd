namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Where a peak is located.
    /// </summary>
    public enum PeakLocationType
    {
        Peak = 0
    }
}
