namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The pattern of a drawn line.
    /// </summary>
    public enum LinePattern
    {
        Solid = 0,
        Dashed = 1,
        Dotted = 2,
        DotDash = 3,
        DoubleDotDash = 4
    }
}
