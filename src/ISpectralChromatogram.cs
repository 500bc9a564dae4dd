namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A chromatogram extracted from spectra.
    /// </summary>
    public interface ISpectralChromatogram : IChromatogram
    {
        /// <summary>
        /// Gets the description.
        /// </summary>
        new ISpectralChromDescription Description { get; }

        /// <summary>
        /// Whether the X values are times.
        /// </summary>
        bool XValuesAreTime { get; set; }

        /// <summary>
        /// Returns a copy.
        /// </summary>
        new ISpectralChromatogram Clone();
    }
}
