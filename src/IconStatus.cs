namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The icon shown for a data object.
    /// </summary>
    public enum IconStatus
    {
        NoIcon = 0
    }
}
