namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Storage of X-Y points with one Y per X.
    /// </summary>
    public interface IFXStore : IXYStore
    {
        /// <summary>
        /// Gets the contiguous x ranges.
        /// </summary>
        RangeCollection ContiguousXRanges { get; }

        /// <summary>
        /// Gets or sets the default y value.
        /// </summary>
        float DefaultYValue { get; set; }

        /// <summary>
        /// Returns the index of the point closest to X.
        /// </summary>
        int IndexAtX(double x, ClosestType closeType);

        /// <summary>
        /// Gets the limits.
        /// </summary>
        new IFXLimits Limits { get; }

        /// <summary>
        /// Gets or sets the uncertainty type.
        /// </summary>
        UncertaintyType UncertaintyType { get; set; }

        /// <summary>
        /// Gets or sets the x uncertainty.
        /// </summary>
        double XUncertainty { get; set; }

        /// <summary>
        /// Returns the index of the largest Y between the points.
        /// </summary>
        int YMaxIndex(int minPoint, int maxPoint);

        /// <summary>
        /// Returns the index of the smallest Y between the points.
        /// </summary>
        int YMinIndex(int minPoint, int maxPoint);
    }
}
