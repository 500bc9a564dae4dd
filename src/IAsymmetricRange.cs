namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A range given by a center and separate spans below and above it.
    /// </summary>
    public interface IAsymmetricRange : IRange
    {
        /// <summary>
        /// Center value.
        /// </summary>
        double Center { get; set; }

        /// <summary>
        /// Span below the center.
        /// </summary>
        double LowSpan { get; set; }

        /// <summary>
        /// Span above the center.
        /// </summary>
        double HighSpan { get; set; }
    }
}
