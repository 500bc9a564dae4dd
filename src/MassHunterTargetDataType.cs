namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The kind of data a target list is for.
    /// </summary>
    public enum MassHunterTargetDataType
    {
        Unknown = 0,
        TOF = 1,
        QTOF = 2
    }
}
