namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The annotations of a time segment.
    /// </summary>
    public enum TimeSegmentAnnotations
    {
        Title = 0,
        Shaded = 1
    }
}
