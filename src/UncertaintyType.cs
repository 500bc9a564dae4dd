namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// How the uncertainty of XY data is given.
    /// </summary>
    public enum UncertaintyType
    {
        None = 0,
        Undefined = None,
        PlusMinus = 1
    }
}
