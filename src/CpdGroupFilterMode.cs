namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// How compound groups are filtered.
    /// </summary>
    public enum CpdGroupFilterMode
    {
        None = 0
    }
}
