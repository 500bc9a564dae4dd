namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Description of a mass spectrum.
    /// </summary>
    public interface IMassSpecDescription : ISpecDescription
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
        /// Gets the scan IDs.
        /// </summary>
        ICoreList<int> ScanIDs { get; }
    }
}
