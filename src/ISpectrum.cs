namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A spectrum.
    /// </summary>
    public interface ISpectrum : IFXData
    {
        /// <summary>
        /// Gets the description.
        /// </summary>
        new ISpecDescription Description { get; }

        /// <summary>
        /// Gets or sets the peak ID.
        /// </summary>
        int PeakId { get; set; }

        /// <summary>
        /// Whether the spectrum is a background spectrum.
        /// </summary>
        bool BkgrndIndicator { get; set; }

        /// <summary>
        /// Returns a copy.
        /// </summary>
        new ISpectrum Clone();
    }
}
