namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Description of a chromatogram extracted from mass spectra.
    /// </summary>
    public interface IMSChromDescription : ISpectralChromDescription
    {
        /// <summary>
        /// Gets the drift time range.
        /// </summary>
        IRange DriftTimeRange { get; }

        /// <summary>
        /// Gets the frame region shape.
        /// </summary>
        FrameRegionShape FrameRegionShape { get; }

        /// <summary>
        /// Gets or sets the MS details.
        /// </summary>
        IMSDetails MSDetails { get; set; }

        /// <summary>
        /// Whether m/z regions were excluded.
        /// </summary>
        bool MzRegionsWereExcluded { get; set; }

        /// <summary>
        /// Gets the scan range.
        /// </summary>
        IRange ScanRange { get; }

        /// <summary>
        /// Gets the scan segment number.
        /// </summary>
        IRange ScanSegmentNumber { get; }

        /// <summary>
        /// Gets the time segment number.
        /// </summary>
        IRange TimeSegmentNumber { get; }
    }
}
