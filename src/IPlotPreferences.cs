using System.Collections.Generic;
using System.Drawing;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Plot preferences of a chromatogram or spectrum.
    /// </summary>
    public interface IPlotPreferences : IDisplayPreferences
    {
        /// <summary>
        /// True when the plot is anchored.
        /// </summary>
        bool Anchored { get; }

        /// <summary>
        /// Gets the annotation list.
        /// </summary>
        IAnnotationList AnnotationList { get; }

        /// <summary>
        /// Gets the bold x regions.
        /// </summary>
        RangeCollection BoldXRegions { get; }

        /// <summary>
        /// True when baselines are drawn.
        /// </summary>
        bool DrawBaseline { get; }

        /// <summary>
        /// Gets or sets the drawing mode.
        /// </summary>
        DrawingMode DrawingMode { get; set; }

        /// <summary>
        /// True when peaks are filled.
        /// </summary>
        bool FillPeaks { get; }

        /// <summary>
        /// Returns the plot symbols stored under the key.
        /// </summary>
        List<IPlotSymbol> GetPlotSymbolList(string key);

        /// <summary>
        /// Stores plot symbols under the key.
        /// </summary>
        void SetPlotSymbolList(string key, List<IPlotSymbol> list);

        /// <summary>
        /// True when baseline calculation points are marked.
        /// </summary>
        bool IdentifyBaselineCalcPoints { get; }

        /// <summary>
        /// True when peak start and end are marked.
        /// </summary>
        bool IdentifyPeakStartEnd { get; }

        /// <summary>
        /// Gets the peak fill style.
        /// </summary>
        PeakFillStyle PeakFillStyle { get; }

        /// <summary>
        /// Gets the peak highlight annotations.
        /// </summary>
        PeakHighlightAnnotations PeakHighlightAnnotations { get; }

        /// <summary>
        /// Gets the peak highlight color.
        /// </summary>
        Color PeakHighlightColor { get; }

        /// <summary>
        /// Gets the plot symbol keys.
        /// </summary>
        List<string> PlotSymbolKeys { get; }

        /// <summary>
        /// Gets the precision digits.
        /// </summary>
        long PrecisionDigits { get; }

        /// <summary>
        /// Gets the precision type.
        /// </summary>
        DisplayPrecisionType PrecisionType { get; }

        /// <summary>
        /// True when the second title is shown.
        /// </summary>
        bool ShowSecondTitle { get; }

        /// <summary>
        /// True when structures are shown.
        /// </summary>
        bool ShowStructure { get; }

        /// <summary>
        /// Gets the structure color.
        /// </summary>
        Color StructureColor { get; }

        /// <summary>
        /// Whether negative Y values are hidden.
        /// </summary>
        bool SuppressNegative { get; set; }

        /// <summary>
        /// Gets the time segment annotation color.
        /// </summary>
        Color TimeSegmentAnnotationColor { get; }

        /// <summary>
        /// Gets the time segment annotations.
        /// </summary>
        TimeSegmentAnnotations TimeSegmentAnnotations { get; }

        /// <summary>
        /// True when structures use the plot color.
        /// </summary>
        bool UsePlotColorForStrcture { get; }

        /// <summary>
        /// Gets or sets the x axis label.
        /// </summary>
        string XAxisLabel { get; set; }

        /// <summary>
        /// Gets or sets the x axis unit label.
        /// </summary>
        string XAxisUnitLabel { get; set; }

        /// <summary>
        /// Gets or sets the x units and precision.
        /// </summary>
        IUnitsAndPrecision XUnitsAndPrecision { get; set; }

        /// <summary>
        /// Gets the x zoom range.
        /// </summary>
        IRange XZoomRange { get; }

        /// <summary>
        /// Gets or sets the y axis label.
        /// </summary>
        string YAxisLabel { get; set; }

        /// <summary>
        /// Gets or sets the y axis unit label.
        /// </summary>
        string YAxisUnitLabel { get; set; }

        /// <summary>
        /// Gets or sets the y units and precision.
        /// </summary>
        IUnitsAndPrecision YUnitsAndPrecision { get; set; }

        /// <summary>
        /// Gets the y zoom range.
        /// </summary>
        IRange YZoomRange { get; }
    }
}
