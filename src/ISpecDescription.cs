namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Description of a spectrum.
    /// </summary>
    public interface ISpecDescription : IDescription
    {
        /// <summary>
        /// Gets or sets the acquisition time ranges.
        /// </summary>
        RangeCollection AcqTimeRanges { get; set; }

        /// <summary>
        /// Gets or sets the background time ranges.
        /// </summary>
        RangeCollection BackgroundTimeRanges { get; set; }

        /// <summary>
        /// Gets or sets the compound number.
        /// </summary>
        int CompoundNumber { get; set; }

        /// <summary>
        /// Gets the group ID.
        /// </summary>
        int GroupID { get; }

        /// <summary>
        /// Gets or sets the overall acquisition time range.
        /// </summary>
        IRange OverallAcqTimeRange { get; set; }

        /// <summary>
        /// Gets the scan method number.
        /// </summary>
        int ScanMethodNumber { get; }

        /// <summary>
        /// Gets or sets the spectrum sub-type.
        /// </summary>
        SpecSubType SpecSubType { get; set; }

        /// <summary>
        /// Gets or sets the spectrum type.
        /// </summary>
        SpecType SpecType { get; set; }
    }
}
