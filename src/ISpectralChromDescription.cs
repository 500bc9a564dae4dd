namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Description of a chromatogram extracted from spectra.
    /// </summary>
    public interface ISpectralChromDescription : IChromDescription
    {
        /// <summary>
        /// Gets or sets the reference range.
        /// </summary>
        IRange ReferenceRange { get; set; }

        /// <summary>
        /// Gets or sets the signal ranges.
        /// </summary>
        RangeCollection SignalRanges { get; set; }
    }
}
