namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Limits of X-Y data with one Y per X.
    /// </summary>
    public interface IFXLimits : IXYLimits
    {
        /// <summary>
        /// Gets or sets the measured x min.
        /// </summary>
        double MeasuredXMin { get; set; }

        /// <summary>
        /// Gets or sets the measured x max.
        /// </summary>
        double MeasuredXMax { get; set; }

        /// <summary>
        /// Gets or sets the x at max y.
        /// </summary>
        double XAtMaxY { get; set; }

        /// <summary>
        /// Returns a copy.
        /// </summary>
        new IFXLimits Clone();
    }
}
