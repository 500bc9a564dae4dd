using System.Drawing;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A line style for plots.
    /// </summary>
    public interface ILineDefinition
    {
        /// <summary>
        /// Gets or sets the color.
        /// </summary>
        Color Color { get; set; }

        /// <summary>
        /// Gets or sets the pattern.
        /// </summary>
        LinePattern Pattern { get; set; }

        /// <summary>
        /// Gets or sets the weight.
        /// </summary>
        double Weight { get; set; }

        /// <summary>
        /// Returns a copy.
        /// </summary>
        ILineDefinition Clone();
    }
}
