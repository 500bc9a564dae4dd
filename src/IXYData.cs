using System.Xml;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// X-Y data: a store of points with units, limits and titles.
    /// </summary>
    public interface IXYData : IConvertibleValueContainer, IUnitsConverter
    {
        /// <summary>
        /// Gets the y units and precision.
        /// </summary>
        IUnitsAndPrecision YUnitsAndPrecision { get; }

        /// <summary>
        /// Gets the x units and precision.
        /// </summary>
        IUnitsAndPrecision XUnitsAndPrecision { get; }

        /// <summary>
        /// Gets or sets the XY store.
        /// </summary>
        IXYStore XYStore { get; set; }

        /// <summary>
        /// Writes the data as XML.
        /// </summary>
        void WriteXML(XmlWriter writer);

        /// <summary>
        /// Writes the data as delimited text.
        /// </summary>
        void WriteFile(string filePath, string delimitor, bool appendData);

        /// <summary>
        /// Sets the plot preferences from this data.
        /// </summary>
        void InitializePlotPreferences(IPlotPreferences prefs);

        /// <summary>
        /// Converts the given values to the X unit of this data.
        /// </summary>
        void ConvertToXUnit(IConvertibleValueContainer valueContainer);

        /// <summary>
        /// Gets the title.
        /// </summary>
        string Title { get; }

        /// <summary>
        /// Gets the acquisition meta data.
        /// </summary>
        IAcqMetaData AcquisitionMetaData { get; }

        /// <summary>
        /// Gets or sets the default drawing mode.
        /// </summary>
        DrawingMode DefaultDrawingMode { get; set; }

        /// <summary>
        /// Whether negative Y values are hidden by default.
        /// </summary>
        bool DefaultSuppressNegativeYValues { get; set; }

        /// <summary>
        /// Gets or sets the data units.
        /// </summary>
        IDataUnits DataUnits { get; set; }

        /// <summary>
        /// Gets or sets the compound label.
        /// </summary>
        string Compoundlabel { get; set; }

        /// <summary>
        /// Creates a units parameter set for this data.
        /// </summary>
        IPSetUnits CreatePSetUnits();

        /// <summary>
        /// Creates a precision parameter set for this data.
        /// </summary>
        IPSetPrecision CreatePSetPrecision();

        /// <summary>
        /// Gets the limits.
        /// </summary>
        IXYLimits Limits { get; }

        /// <summary>
        /// Gets the count.
        /// </summary>
        int Count { get; }

        /// <summary>
        /// Returns a copy.
        /// </summary>
        IXYData Clone();
    }
}
