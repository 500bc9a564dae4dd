namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Typed access to the delay times by device.
    /// </summary>
    public interface IPSetDeviceDelayInfo : IParameterSet
    {
        bool Add(DeviceType devType, int ordinalNumber);
        bool AddMissingDevices(IBDAFileInformation[] fileInfoArray);
        void CalculateDeviceDelay();
        void Remove(DeviceType devType, int ordinalNumber);
        new IPSetDeviceDelayInfo Clone();
        bool Equals(IPSetDeviceDelayInfo other);
    }
}
