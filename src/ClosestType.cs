namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Which point or peak counts as closest to a value.
    /// </summary>
    public enum ClosestType
    {
        Undefined = 0,
        Nearest = 1,
        Nearer = Nearest,
        Close = Nearest,
        BelowX = 2,
        Left = BelowX,
        AboveX = 3,
        Right = AboveX,
        Plumb = 4
    }
}
