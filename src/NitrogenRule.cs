namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// How the nitrogen rule limits formulas.
    /// </summary>
    public enum NitrogenRule
    {
        None = 0,
        Even = 1,
        Favoring = 2,
        Ignore = 3
    }
}
