namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// How data objects are normalized for display.
    /// </summary>
    public enum NormalizationModes
    {
        NormalizeNone = 0,
        None = NormalizeNone,
        NotNormalized = NormalizeNone,
        NormalizeEach = 1,
        NormalizeAll = 2,
        NormalizedToMaxIntensityVisible = 3,
        NormalizedToMaxIntensityOverAll = 4
    }
}
