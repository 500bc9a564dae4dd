namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// How tangent skims are drawn.
    /// </summary>
    public enum TangentSkimModeType
    {
        Vertical = 0
    }
}
