namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Converts flight times to masses and back.
    /// </summary>
    public interface ITofTimeMassConverter
    {
        /// <summary>
        /// Converts a mass to a flight time.
        /// </summary>
        double MassToTime(double time);

        /// <summary>
        /// Converts masses to flight times.
        /// </summary>
        double[] MassesToTimes(double[] masses);

        /// <summary>
        /// Converts a flight time to a mass.
        /// </summary>
        double TimeToMass(double mass);

        /// <summary>
        /// Converts flight times to masses.
        /// </summary>
        double[] TimesToMasses(double[] times);
    }
}
