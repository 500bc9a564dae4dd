using System;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The delay of one device.
    /// </summary>
    public interface IDeviceDelayInfo : ICloneable
    {
        /// <summary>
        /// Gets or sets the delay.
        /// </summary>
        double Delay { get; set; }

        /// <summary>
        /// Gets the device type.
        /// </summary>
        DeviceType DeviceType { get; }

        /// <summary>
        /// Gets the ordinal number.
        /// </summary>
        int OrdinalNumber { get; }

        /// <summary>
        /// Gets or sets the retention time.
        /// </summary>
        double RT { get; set; }

        /// <summary>
        /// Whether the delay is used.
        /// </summary>
        bool Used { get; set; }

        /// <summary>
        /// Returns a copy.
        /// </summary>
        IDeviceDelayInfo Clone();

        /// <summary>
        /// True when the other holds the same device, delay and retention time.
        /// </summary>
        bool Equals(IDeviceDelayInfo other);
    }
}
