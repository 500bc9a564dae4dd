namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// How a value is displayed: the precision type and number of digits.
    /// </summary>
    public interface IPrecisionInfo
    {
        /// <summary>
        /// Gets or sets how the value is displayed.
        /// </summary>
        DisplayPrecisionType PrecisionType { get; set; }

        /// <summary>
        /// Gets or sets the number of digits displayed.
        /// </summary>
        long Digits { get; set; }

        /// <summary>
        /// Returns a copy.
        /// </summary>
        IPrecisionInfo Clone();
    }
}
