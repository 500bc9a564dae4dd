namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A chromatogram extracted from mass spectra.
    /// </summary>
    public interface IMSChromatogram : ISpectralChromatogram
    {
        /// <summary>
        /// Gets the description.
        /// </summary>
        new IMSChromDescription Description { get; }

        /// <summary>
        /// Gets or sets the time segments.
        /// </summary>
        RangeCollection TimeSegments { get; set; }

        /// <summary>
        /// Returns the base peak mass at the point.
        /// </summary>
        double GetBasePeakMass(int indexPoint);

        /// <summary>
        /// Returns a copy.
        /// </summary>
        new IMSChromatogram Clone();
    }
}
