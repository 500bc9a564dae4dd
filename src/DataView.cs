namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The view in which a data object is shown.
    /// </summary>
    public enum DataView
    {
        Default = 0
    }
}
