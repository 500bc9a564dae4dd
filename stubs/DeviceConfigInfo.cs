// Stands in for the instrument configuration reader of the outside raw-data access library.
namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Reads the devices configured on the instrument.
    /// </summary>
    public static class DeviceConfigInfo
    {
        /// <summary>
        /// The configured devices as file information. No instrument is connected here, so it
        /// holds no devices and no data.
        /// </summary>
        public static IBDAFileInformation GetDeviceConfigInformation()
        {
            return new InMemoryFileInformation(new InMemoryScan[0], DeviceType.Unknown, MSStorageMode.Undefined);
        }
    }
}
