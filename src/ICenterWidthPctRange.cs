namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A range given by a center and a full width in percent of the center.
    /// </summary>
    public interface ICenterWidthPctRange : IRange
    {
        /// <summary>
        /// Center value.
        /// </summary>
        double Center { get; set; }

        /// <summary>
        /// Full width in percent of the center.
        /// </summary>
        double WidthPct { get; set; }
    }
}
