namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Where a compound was found.
    /// </summary>
    public enum Found
    {
        Sample = 1,
        Reference = 2,
        Both = 3
    }
}
