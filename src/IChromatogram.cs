namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A chromatogram.
    /// </summary>
    public interface IChromatogram : IFXData, IRptFXData
    {
        /// <summary>
        /// Gets the description.
        /// </summary>
        new IChromDescription Description { get; }

        /// <summary>
        /// Gets or sets the acquisition meta data.
        /// </summary>
        new IAcqMetaData AcquisitionMetaData { get; set; }

        /// <summary>
        /// Returns a copy.
        /// </summary>
        new IChromatogram Clone();
    }
}
