namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The isolation width of MS/MS data.
    /// </summary>
    public enum DataIsolationWidth
    {
        Narrow = 0,
        Medium = 1,
        Wide = 2
    }
}
