namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Holds times that can be shifted to another device delay.
    /// </summary>
    public interface IDelayTimeContainer
    {
        /// <summary>
        /// Shifts the times to the new delay.
        /// </summary>
        bool AdjustToDelay(double newDelay);

        /// <summary>
        /// Shifts the times to the delays of the device.
        /// </summary>
        bool AdjustToDelay(IPSetDeviceDelayInfo delayTimes);
    }
}
