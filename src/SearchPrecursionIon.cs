namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Which precursor ion is searched.
    /// </summary>
    public enum SearchPrecursionIon
    {
        Low = 0,
        High = 1
    }
}
