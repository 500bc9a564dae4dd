namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The abundance measure of an isotopologue.
    /// </summary>
    public enum IsotopologueAbundanceMetric
    {
        Area = 0,
        Height = 1
    }
}
