namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A parameter holding the delay of a device.
    /// </summary>
    public interface IDeviceDelayInfoParameter : IParameter, IConvertibleValueContainer
    {
        /// <summary>The value.</summary>
        IDeviceDelayInfo Value { get; }

        /// <summary>The default value.</summary>
        IDeviceDelayInfo DefaultValue { get; }

        /// <summary>The delay of the device.</summary>
        double Delay { get; set; }

        /// <summary>The peak retention time seen on the device.</summary>
        double RetentionTime { get; }

        /// <summary>Whether the device was used in the acquisition.</summary>
        bool Used { get; }

        /// <summary>The device type.</summary>
        DeviceType DeviceType { get; }

        /// <summary>The ordinal number of the device.</summary>
        int OrdinalNumber { get; }
    }
}
