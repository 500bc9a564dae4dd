namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// How a compound group frequency filter counts.
    /// </summary>
    public enum CpdGroupFrequencyFilterMode
    {
        Absolute = 0
    }
}
