namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Which point a baseline prefers.
    /// </summary>
    public enum BaselinePreferenceType
    {
        MarkStartPoint = 0
    }
}
