namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The kind of a value, its unit and how it is displayed.
    /// </summary>
    public interface IUnitsAndPrecision
    {
        /// <summary>
        /// Gets or sets the kind of value.
        /// </summary>
        DataValueType DataValueType { get; set; }

        /// <summary>
        /// Gets or sets the unit.
        /// </summary>
        DataUnit DataUnit { get; set; }

        /// <summary>
        /// Gets or sets how the value is displayed.
        /// </summary>
        DisplayPrecisionType PrecisionType { get; set; }

        /// <summary>
        /// Gets or sets the number of digits displayed.
        /// </summary>
        long PrecisionDigits { get; set; }

        /// <summary>
        /// Copies the settings of the source.
        /// </summary>
        void CopyFrom(IUnitsAndPrecision source);
    }
}
