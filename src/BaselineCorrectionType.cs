namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// How a baseline is corrected.
    /// </summary>
    public enum BaselineCorrectionType
    {
        LongestBaselineSegment = 0
    }
}
