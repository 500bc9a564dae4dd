namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Actual instrument values recorded with a scan.
    /// </summary>
    public interface IMSActualsInfo
    {
        /// <summary>
        /// Gets or sets the acquisition time.
        /// </summary>
        double AcquisitionTime { get; set; }

        /// <summary>
        /// Gets the data unit.
        /// </summary>
        DataUnit DataUnit { get; }

        /// <summary>
        /// Gets the data value type.
        /// </summary>
        DataValueType DataValueType { get; }

        /// <summary>
        /// Gets or sets the precision type.
        /// </summary>
        DisplayPrecisionType PrecisionType { get; set; }

        /// <summary>
        /// Gets or sets the precision digits.
        /// </summary>
        long PrecisionDigits { get; set; }

        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        string Title { get; set; }

        /// <summary>
        /// Returns a copy.
        /// </summary>
        IMSActualsInfo Clone();
    }
}
