using System;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Limits of X-Y data.
    /// </summary>
    public interface IXYLimits : IConsistency, ICloneable
    {
        /// <summary>
        /// Gets or sets the count.
        /// </summary>
        int Count { get; set; }

        /// <summary>
        /// Gets or sets the capacity.
        /// </summary>
        int Capacity { get; set; }

        /// <summary>
        /// Gets or sets the x min.
        /// </summary>
        double XMin { get; set; }

        /// <summary>
        /// Gets or sets the x max.
        /// </summary>
        double XMax { get; set; }

        /// <summary>
        /// Gets or sets the y min.
        /// </summary>
        double YMin { get; set; }

        /// <summary>
        /// Gets or sets the y max.
        /// </summary>
        double YMax { get; set; }

        /// <summary>
        /// Returns a copy.
        /// </summary>
        IXYLimits Clone();
    }
}
