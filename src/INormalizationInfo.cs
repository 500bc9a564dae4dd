using System;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// How a data object is normalized for display.
    /// </summary>
    public interface INormalizationInfo : ICloneable
    {
        /// <summary>
        /// Gets or sets the normalization mode.
        /// </summary>
        NormalizationModes NormalizationMode { get; set; }

        /// <summary>
        /// Gets or sets the scale factor.
        /// </summary>
        double ScaleFactor { get; set; }

        /// <summary>
        /// Gets or sets the x normalization range.
        /// </summary>
        IRange XNormalizationRange { get; set; }

        /// <summary>
        /// Gets or sets the y max.
        /// </summary>
        double YMax { get; set; }

        /// <summary>
        /// Gets or sets the y offset.
        /// </summary>
        double YOffset { get; set; }

        /// <summary>
        /// Returns a copy.
        /// </summary>
        INormalizationInfo Clone();
    }
}
