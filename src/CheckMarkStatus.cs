namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The check mark shown for a data object.
    /// </summary>
    public enum CheckMarkStatus
    {
        None = 0
    }
}
