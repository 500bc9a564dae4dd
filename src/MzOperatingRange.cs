namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The m/z range used.
    /// </summary>
    public enum MzOperatingRange
    {
        ManualSpecifiedM_ZRange = 0
    }
}
