namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// How the most significant peaks are picked.
    /// </summary>
    public enum SignificantPeaks
    {
        General = 0
    }
}
