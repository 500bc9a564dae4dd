namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A range given by a center and a full width in ppm of the center.
    /// </summary>
    public interface ICenterWidthPpmRange : IRange
    {
        /// <summary>
        /// Center value.
        /// </summary>
        double Center { get; set; }

        /// <summary>
        /// Full width in ppm of the center.
        /// </summary>
        double WidthPpm { get; set; }
    }
}
