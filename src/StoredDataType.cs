namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The kind of stored device data.
    /// </summary>
    public enum StoredDataType
    {
        InstrumentDeviceStreamData = 0,
        CombinedDeviceData = 1,
        ChromatogramData = 2,
        UvChromatogramData = 3,
        TrimmedLCMSData = 4,
        DevicesOnWhichAnalyticalRun = 5,
        AcquisitionDevice = 6
    }
}
