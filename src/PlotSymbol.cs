using System;
using System.Drawing;
using System.Runtime.Serialization;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// According to valid symbol values defined in enumeration type AnnotationSymbol, 
    /// create and display a plotting symbol at a specified coordinates in a plot window.
    /// </summary>
    [Serializable]
    public class PlotSymbol : IPlotSymbol
    {
        private Color m_color;
        private AnnotationSymbol m_symbol;
        private bool m_bFilled;
        private bool m_bCentered;
        private double m_xCoordinate;
        private double m_yCoordinate;
        private bool m_yKeepVisible;

        #region Methods

        /// <summary>
        /// Default constructor.
        /// </summary>
        public PlotSymbol()
        {
            // new Color() is the empty colour, distinct from any named or ARGB colour, so an unset
            // symbol can be told apart.
            m_color = new Color();
            m_symbol = AnnotationSymbol.Undefined;
            m_bFilled = false;
            m_bCentered = false;
            m_xCoordinate = m_yCoordinate = 0.0;
            m_yKeepVisible = false;
            //V2.0 feature
            m_width = 0.0;
            m_height = 0.0;
            m_label = string.Empty;
        }
        /// <summary>
        /// Field initializers run before the constructor body, so this value is set before the
        /// assignments above.
        /// </summary>
        int m_version = 2;

        /// <summary>
        /// Constructor to initialize a new instance of PlotSymbol class using another PlotSymbol object.
        /// </summary>
        public PlotSymbol(PlotSymbol source)
        {
            if (source == null)
            {
                throw new System.ArgumentNullException("The source for copy constructor is null.");
            }

            this.m_color = source.m_color;
            this.m_symbol = source.m_symbol;
            this.m_bFilled = source.m_bFilled;
            this.m_bCentered = source.m_bCentered;
            this.m_xCoordinate = source.m_xCoordinate;
            this.m_yCoordinate = source.m_yCoordinate;
            this.m_yKeepVisible = source.m_yKeepVisible;
            //V2.0 feature
            this.m_width = source.m_width;
            this.m_height = source.m_height;
            // Strings are immutable, so sharing the reference still gives an independent label.
            this.m_label = source.m_label;
        }


        #region IObjectCopy Members

        ///<Summary>
        ///Get a new instance of PlotSymbol which contains exact the same value for all the public properties.
        ///</Summary>
        public IPlotSymbol Clone()
        {
            return this.MakeClone();
        }

        #endregion

        #region ICloneable Members

        ///<Summary>
        ///Get a new instance of PlotSymbol which contains exact the same value for all the public properties.
        ///</Summary>
        object ICloneable.Clone()
        {
            return this.MakeClone();
        }

        /// <summary>
        /// Creates a new instance of PlotSymbol which contains exact the same value
        /// as the current one for all the public properties.
        /// </summary>
        /// <returns>A new instance of PlotSymbol , which contains exact the same value
        /// as the current one for all the public properties.</returns>
        private PlotSymbol MakeClone()
        {
            PlotSymbol retInstance = new PlotSymbol(this);
            return retInstance;
        }

        #endregion

        #endregion // End of Methods

        #region Member variables
        /// <summary>
        /// Gets or sets the color of the PlotSymbol.
        /// </summary>
        public Color Color
        {
            get => m_color;
            set => m_color = value;
        }

        /// <summary>
        /// Gets or sets the type of the AnnotationSymbol.
        /// </summary>
        public AnnotationSymbol Symbol
        {
            get => m_symbol;
            set => m_symbol = value;
        }

        /// <summary>
        /// Gets or sets whether the AnnotationSymbol is filled or not.
        /// </summary>
        public bool SymbolFillled
        {
            get => m_bFilled;
            set => m_bFilled = value;
        }

        /// <summary>
        /// Gets or sets whether the AnnotationSymbol is centered or not.
        /// </summary>
        public bool SymbolCentered
        {
            get => m_bCentered;
            set => m_bCentered = value;
        }

        /// <summary>
        /// Gets or sets the x-coordinates of the PlotSymbol.
        /// </summary>
        public double XCoordinate
        {
            get => m_xCoordinate;
            set => m_xCoordinate = value;
        }

        /// <summary>
        /// Gets or sets the y-coordinates of the PlotSymbol.
        /// </summary>
        public double YCoordinate
        {
            get => m_yCoordinate;
            set => m_yCoordinate = value;
        }

        /// <summary>
        /// Gets or sets whether the PlotSymbol must be displayed even if y-coordinate
        /// is out of the visible range.
        /// </summary>
        public bool KeepVisibleY
        {
            get => m_yKeepVisible;
            set => m_yKeepVisible = value;
        }

        /// <summary>
        /// Gets or sets the width of the PlotSymbol in pixles.
        /// </summary>
        public double Width
        {
            get => m_width;
            set => m_width = value;
        }

        /// <summary>
        /// Gets or sets the height of the PlotSymbol in pixles.
        /// </summary>
        public double Height
        {
            get => m_height;
            set => m_height = value;
        }

        /// <summary>
        /// Gets or sets subtitle of the PlotSymbol.
        /// </summary>
        public string Label
        {
            get => m_label;
            set => m_label = value;
        }
        #endregion // End of Member variables

        /// <summary>
        /// Runs before the fields are filled, so data from a stream without these optional fields
        /// leaves width and height at 0 and the label empty rather than null.
        /// </summary>
        [OnDeserializing]
        void OnDeserializing(StreamingContext context)
        {
            // properly initialize properties removed from serialization
            this.m_width = 0;
            this.m_height = 0;
            this.m_label = String.Empty;
        }
        // Version 2:
        // PlotSymbol.Width added
        // PlotSymbol.Height added
        [OptionalField(VersionAdded = 2)]
        private double m_width;
        [OptionalField(VersionAdded = 2)]
        private double m_height;
        // Version 3:
        // PlotSymbol.Label added
        [OptionalField(VersionAdded = 3)]
        private string m_label;
    }
}
