namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The baseline of isotopologue EICs.
    /// </summary>
    public enum IsotopologueEicBaselineType
    {
        None = 0
    }
}
