namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// How an m/z list is applied.
    /// </summary>
    public enum InclusionType
    {
        PreventInclusion = 0
    }
}
