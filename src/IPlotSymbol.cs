using System;
using System.Drawing;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A symbol drawn on a plot.
    /// </summary>
    public interface IPlotSymbol : ICloneable
    {
        /// <summary>
        /// Gets or sets the color.
        /// </summary>
        Color Color { get; set; }

        /// <summary>
        /// Gets or sets the height.
        /// </summary>
        double Height { get; set; }

        /// <summary>
        /// Whether the symbol stays visible in Y.
        /// </summary>
        bool KeepVisibleY { get; set; }

        /// <summary>
        /// Gets or sets the label.
        /// </summary>
        string Label { get; set; }

        /// <summary>
        /// Gets or sets the symbol.
        /// </summary>
        AnnotationSymbol Symbol { get; set; }

        /// <summary>
        /// Whether the symbol is centered on its point.
        /// </summary>
        bool SymbolCentered { get; set; }

        /// <summary>
        /// Whether the symbol is filled.
        /// </summary>
        bool SymbolFillled { get; set; }

        /// <summary>
        /// Gets or sets the width.
        /// </summary>
        double Width { get; set; }

        /// <summary>
        /// Gets or sets the x coordinate.
        /// </summary>
        double XCoordinate { get; set; }

        /// <summary>
        /// Gets or sets the y coordinate.
        /// </summary>
        double YCoordinate { get; set; }
    }
}
