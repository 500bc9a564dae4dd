namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A range given by a minimum and a maximum.
    /// </summary>
    public interface IMinMaxRange : IRange
    {
        /// <summary>
        /// Minimum value.
        /// </summary>
        double Min { get; set; }

        /// <summary>
        /// Maximum value.
        /// </summary>
        double Max { get; set; }
    }
}
