namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The glycan tag.
    /// </summary>
    public enum GlycanTag
    {
        N = 0,
        O = 1,
        Versatile = 2,
        Custom = 3
    }
}
