namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Per-scan acquisition data (retention time and base peak mass).
    /// </summary>
    public interface IAcqMetaData : IUnitsConverter
    {
        /// <summary>
        /// Gets the count.
        /// </summary>
        int Count { get; }

        /// <summary>
        /// Returns the base peak mass at the retention time.
        /// </summary>
        double FindBPM(DataUnit rtUnit, double rtValue);

        /// <summary>
        /// Returns the base peak mass at the index.
        /// </summary>
        double GetBPM(int index);

        /// <summary>
        /// Returns the index closest to the retention time.
        /// </summary>
        int GetClosestIndexAtRT(double rt);

        /// <summary>
        /// Returns the retention time at the index.
        /// </summary>
        double GetRT(int index);

        /// <summary>
        /// Sets the base peak mass at the index.
        /// </summary>
        void SetBPM(int index, double bpMass);

        /// <summary>
        /// Sets the data.
        /// </summary>
        void SetData(double[] rt, double[] bpm, int pointCount);

        /// <summary>
        /// Sets the retention time at the index.
        /// </summary>
        void SetRT(int index, double rt);
    }
}
