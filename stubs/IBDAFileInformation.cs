// Stands in for the file information of the outside raw-data access library.
using System.Data;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// What a data file (or the instrument configuration) holds: MS scans, devices and signals.
    /// </summary>
    public interface IBDAFileInformation
    {
        /// <summary>True when the file holds MS scans.</summary>
        bool IsMSDataPresent();

        /// <summary>True when the file holds data of devices other than the MS.</summary>
        bool IsNonMSDataPresent();

        /// <summary>Information about the MS scans.</summary>
        IBDAMSScanFileInformation MSScanFileInformation { get; }

        /// <summary>
        /// The devices holding data of the given kind: one row a device, with the columns Name,
        /// DisplayName, Type (the DeviceType as a number), OrdinalNumber, ModelNumber and
        /// MultipleDevicesPresent.
        /// </summary>
        DataTable GetDeviceTable(StoredDataType storedDataType);

        /// <summary>True when the device holds data of the given kind.</summary>
        bool IsStoredDataTypePresent(string deviceName, StoredDataType storedDataType);

        /// <summary>The signals of the device: columns SignalName and SignalDescription.</summary>
        DataTable GetSignalTable(string deviceName, StoredDataType storedDataType);

        /// <summary>X range of the device's spectra.</summary>
        IRange GetSpectrumXAxisLimit(string deviceName);

        /// <summary>A copy.</summary>
        IBDAFileInformation Clone();
    }
}
