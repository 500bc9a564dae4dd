namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// What to do with a record already in the library.
    /// </summary>
    public enum SendToPCDLConflictResolution
    {
        OverWrite = 0
    }
}
