namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A range given by a center and a full width.
    /// </summary>
    public interface ICenterWidthRange : IRange
    {
        /// <summary>
        /// Center value.
        /// </summary>
        double Center { get; set; }

        /// <summary>
        /// Full width of the range.
        /// </summary>
        double Width { get; set; }
    }
}
