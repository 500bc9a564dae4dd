namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Shifts stored times by a change of device delay.
    /// </summary>
    public interface IAdjustDelayTime
    {
        /// <summary>
        /// Shifts stored times from the old to the new delay.
        /// </summary>
        void AdjustDelayTime(double oldDelay, double newDelay);
    }
}
