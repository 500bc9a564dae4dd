namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Whether the mass range is detected from the data.
    /// </summary>
    public enum AutoDetectMassRangeOption
    {
        No = 0,
        Yes = 1
    }
}
