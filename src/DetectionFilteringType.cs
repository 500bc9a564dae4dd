namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The filtering applied at peak detection.
    /// </summary>
    public enum DetectionFilteringType
    {
        TIONone = 0
    }
}
