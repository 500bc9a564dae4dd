/*
 * Holds a numeric range parameter whose value and default can take one of five range shapes:
 * min/max, center with an absolute, percent or ppm width, or center with separate low and high
 * spans. It checks these against a pair of limit sets, formats them for display and round-trips
 * them through XML. Every shape is reduced to a first, second and third number by FirstValue,
 * SecondValue and ThirdValue. CheckValue tests those numbers against the first and second limits,
 * and the Value and DefaultValue setters, Validate and IsValueValid all go through it, differing
 * in whether min/max order is enforced and whether failure throws. ConvertUnits changes the units
 * of value, default and limits together, then refreshes display precision through UpdatePrecision.
 */
using System;
using System.Text;
using System.Globalization;
using System.Xml;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    [Serializable]
    public class RangeParameter : Parameter, IRangeParameter
    {
        // Class-level version of the Parameter object (for serialization)
        private readonly int m_version;

        /// <summary>
        /// Internal member variable for <see cref="Value"/> property.
        /// </summary>
        private IRange m_value;

        /// <summary>
        /// Internal member variable for <see cref="DefaultValue"/> property.
        /// </summary>
        private IRange m_defaultValue;

        /// <summary>
        /// Internal member variable for <see cref="Limits"/> property.
        /// </summary>
        private RangeParameterLimit m_limits;

        /// <summary>
        /// Called when limit type property is changed.
        /// </summary>
        protected void OnLimitTypeChanged()
        {
        }

        /// <summary>
        /// Constructs an instance of the class.  This constructor is for serialization only.
        /// </summary>
        public RangeParameter() : base(0,0) {
            // Gives value and default a MinMaxRange object and limits a fresh RangeParameterLimit,
            // so WriteSubClassXml and ReadSubClassXml have non-null objects to call into before
            // any content has been read.
            m_value = new MinMaxRange();
            m_defaultValue = new MinMaxRange();
            m_limits = new RangeParameterLimit();
        }

        /// <summary>
        /// Constructs an instance of the class.
        /// </summary>
        public RangeParameter(IRange initialValue, IRange defaultValue) : base( LimitType.None, LimitType.None ) {
            // The given ranges are stored as references, not clones, so later changes made through
            // the caller's objects show up in this parameter.
            m_value = initialValue;
            m_defaultValue = defaultValue;
            m_limits = new RangeParameterLimit( );
        }

        /// <summary>
        /// Constructs an instance of the class from the given source instance.
        /// </summary>
        public RangeParameter( RangeParameter source ) {
            // CopyFrom clones value, default and limits and then copies the base class state;
            // MakeClone depends on this constructor.
            this.CopyFrom( source );
        }


        /// <summary>
        /// Writes out the derived class specific information to the XML stream.
        /// </summary>
        protected override void WriteSubClassXml( XmlWriter writer ) {
            // An empty value writes no Value element at all, so reading the XML back leaves
            // m_value as it was before the read.
            if ( !m_value.IsEmpty( ) ) {
                // The "R" format with invariant number info writes each double in a
                // culture-independent form that ReadXmlDouble can parse back.
                NumberFormatInfo myNumberFormat = NumberFormatInfo.InvariantInfo;

                writer.WriteStartElement( "Value" );
                // Matches the exact runtime type name, so a subclass of one of these ranges, or
                // any other IRange, matches no case and produces an empty Value element. The
                // element names written here are the ones ReadOneRange switches on.
                switch ( m_value.GetType().ToString() ) {
                    case "Agilent.MassSpectrometry.DataAnalysis.MinMaxRange":
                        writer.WriteElementString( "Minimum", ((IMinMaxRange)m_value).Min.ToString( "R", myNumberFormat ) );
                        writer.WriteElementString( "Maximum", ((IMinMaxRange)m_value).Max.ToString( "R", myNumberFormat ) );
                        writer.WriteElementString( "DataUnit", ((IMinMaxRange)m_value).DataUnit.ToString( ) );
                        writer.WriteElementString( "DataValueType", ((IMinMaxRange)m_value).DataValueType.ToString( ) );
                        writer.WriteElementString( "PrecisionType", ((IMinMaxRange)m_value).PrecisionType.ToString( ) );
                        writer.WriteElementString( "PrecisionDigits", ((IMinMaxRange)m_value).PrecisionDigits.ToString( System.Globalization.CultureInfo.InvariantCulture ) );
                        break;
                    case "Agilent.MassSpectrometry.DataAnalysis.CenterWidthRange":
                        writer.WriteElementString( "Center", ((ICenterWidthRange)m_value).Center.ToString( "R", myNumberFormat ) );
                        writer.WriteElementString( "Width", ((ICenterWidthRange)m_value).Width.ToString( "R", myNumberFormat ) );
                        writer.WriteElementString( "DataUnit", ((ICenterWidthRange)m_value).DataUnit.ToString( ) );
                        writer.WriteElementString( "DataValueType", ((ICenterWidthRange)m_value).DataValueType.ToString( ) );
                        writer.WriteElementString( "PrecisionType", ((ICenterWidthRange)m_value).PrecisionType.ToString( ) );
                        writer.WriteElementString( "PrecisionDigits", ((ICenterWidthRange)m_value).PrecisionDigits.ToString( System.Globalization.CultureInfo.InvariantCulture ) );
                        break;
                    case "Agilent.MassSpectrometry.DataAnalysis.CenterWidthPctRange":
                        writer.WriteElementString( "Center", ((ICenterWidthPctRange)m_value).Center.ToString( "R", myNumberFormat ) );
                        writer.WriteElementString( "WidthPct", ((ICenterWidthPctRange)m_value).WidthPct.ToString( "R", myNumberFormat ) );
                        writer.WriteElementString( "DataUnit", ((ICenterWidthPctRange)m_value).DataUnit.ToString( ) );
                        writer.WriteElementString( "DataValueType", ((ICenterWidthPctRange)m_value).DataValueType.ToString( ) );
                        writer.WriteElementString( "PrecisionType", ((ICenterWidthPctRange)m_value).PrecisionType.ToString( ) );
                        writer.WriteElementString( "PrecisionDigits", ((ICenterWidthPctRange)m_value).PrecisionDigits.ToString( System.Globalization.CultureInfo.InvariantCulture ) );
                        break;
                    case "Agilent.MassSpectrometry.DataAnalysis.CenterWidthPpmRange":
                        writer.WriteElementString( "Center", ((ICenterWidthPpmRange)m_value).Center.ToString( "R", myNumberFormat ) );
                        writer.WriteElementString( "WidthPpm", ((ICenterWidthPpmRange)m_value).WidthPpm.ToString( "R", myNumberFormat ) );
                        writer.WriteElementString( "DataUnit", ((ICenterWidthPpmRange)m_value).DataUnit.ToString( ) );
                        writer.WriteElementString( "DataValueType", ((ICenterWidthPpmRange)m_value).DataValueType.ToString( ) );
                        writer.WriteElementString( "PrecisionType", ((ICenterWidthPpmRange)m_value).PrecisionType.ToString( ) );
                        writer.WriteElementString( "PrecisionDigits", ((ICenterWidthPpmRange)m_value).PrecisionDigits.ToString( System.Globalization.CultureInfo.InvariantCulture ) );
                        break;
                    // The only shape with three numbers; ReadOneRange fills an AsymmetricRange
                    // only when both LowSpan and HighSpan are present.
                    case "Agilent.MassSpectrometry.DataAnalysis.AsymmetricRange":
                        writer.WriteElementString( "Center", ((IAsymmetricRange)m_value).Center.ToString( "R", myNumberFormat ) );
                        writer.WriteElementString( "LowSpan", ((IAsymmetricRange)m_value).LowSpan.ToString( "R", myNumberFormat ) );
                        writer.WriteElementString( "HighSpan", ((IAsymmetricRange)m_value).HighSpan.ToString( "R", myNumberFormat ) );
                        writer.WriteElementString( "DataUnit", ((IAsymmetricRange)m_value).DataUnit.ToString( ) );
                        writer.WriteElementString( "DataValueType", ((IAsymmetricRange)m_value).DataValueType.ToString( ) );
                        writer.WriteElementString( "PrecisionType", ((IAsymmetricRange)m_value).PrecisionType.ToString( ) );
                        writer.WriteElementString( "PrecisionDigits", ((IAsymmetricRange)m_value).PrecisionDigits.ToString( System.Globalization.CultureInfo.InvariantCulture ) );
                        break;
                }
                writer.WriteEndElement( );
            }
            // Limits and conversion support are written even when the value is empty.
            m_limits.WriteXml( "", writer );
            writer.WriteElementString( "ConversionSupport", m_conversionSupport.ToString( ) );
        }

        /// <summary>
        /// Reads one double value from the XML stream.
        /// </summary>
        private double ReadXmlDouble( XmlReader reader ) {
            // Text containing "+308" after its first character is snapped to an extreme. For
            // example, "-1.7976931348623157E+308" gives double.MinValue and "1.5E+308" gives
            // double.MaxValue. Any other text goes to XmlConvert, which throws FormatException on
            // text it cannot parse.
            string doubleString = reader.ReadString( );
            if ( doubleString.IndexOf( "+308" ) > 0 )
                return doubleString.TrimStart( ).StartsWith( "-" ) ? double.MinValue : double.MaxValue;
            else
                return System.Xml.XmlConvert.ToDouble( doubleString );
        }
        
        /// <summary>
        /// Reads in one range element from the xml portion
        /// </summary>
        protected IRange ReadOneRange( XmlReader reader ) {
            // The shape is chosen by whichever element names the second number (Maximum, Width,
            // WidthPct, WidthPpm or LowSpan); if several appear, the last one wins. Numbers are
            // buffered in locals and applied only after the loop, so element order inside the
            // subtree does not matter.
            IRange newRange = null;
            bool centerRangeWidthSpec = false;
            bool highSpanSpec = false;

            // minimumValue holds Minimum or Center, maximumValue holds Maximum, Width, WidthPct,
            // WidthPpm or LowSpan, and lowSpan holds HighSpan.
            double minimumValue = 0, maximumValue = 0, lowSpan = 0;
            // When an element is absent, units, value type and precision type keep their zero enum
            // values, and precision digits default to 2.
            DataUnit dataUnit = 0;         
            DataValueType dataValueType = 0;          
            DisplayPrecisionType precisionType = 0;
            long precisionDigits = 2;
            
            // A reader from ReadSubtree starts in the Initial state. This Read moves it onto the
            // wrapping element, for example Value, so the loop below starts at that element's
            // children. A reader that is already in progress is used from where it stands.
            if ( reader.ReadState == ReadState.Initial )
                reader.Read( );
            while ( reader.Read( ) ) {
                // Only start elements are acted on; each case pulls its own text with ReadString.
                if ( reader.NodeType == System.Xml.XmlNodeType.Element && reader.IsStartElement( ) ) {
                    switch ( reader.LocalName ) {
                        case "Minimum":
                            minimumValue = this.ReadXmlDouble( reader );
                            centerRangeWidthSpec = true; 
                            break;
                        case "Maximum":
                            maximumValue = this.ReadXmlDouble( reader );
                            newRange = new MinMaxRange( 0, 0 );
                            break;
                        case "Center":
                            minimumValue = this.ReadXmlDouble( reader );
                            centerRangeWidthSpec = true; 
                            break;
                        case "Width":
                            maximumValue = this.ReadXmlDouble( reader );
                            newRange = new CenterWidthRange( 0, 0 );
                            break;
                        case "WidthPct":
                            maximumValue = this.ReadXmlDouble( reader );
                            newRange = new CenterWidthPctRange( 0, 0 );
                            break;
                        case "WidthPpm":
                            maximumValue = this.ReadXmlDouble( reader );
                            newRange = new CenterWidthPpmRange( 0, 0 );
                            break;
                        case "LowSpan":
                            maximumValue = this.ReadXmlDouble( reader );
                            newRange = new AsymmetricRange( 0, 0, 0 );
                            break;
                        case "HighSpan":
                            lowSpan = this.ReadXmlDouble( reader );
                            highSpanSpec = true;
                            break;
                        case "DataUnit":
                            // Enum.Parse is case-sensitive and throws ArgumentException on a name
                            // that is not a member, so one bad unit name ends the whole read.
                            dataUnit = (DataUnit)Enum.Parse( typeof(DataUnit), reader.ReadString() );
                            break;
                        case "DataValueType":
                            dataValueType = (DataValueType)Enum.Parse( typeof(DataValueType), reader.ReadString() );
                            break;
                        case "PrecisionType":
                            precisionType = (DisplayPrecisionType)Enum.Parse( typeof(DisplayPrecisionType), reader.ReadString() );
                            break;
                        case "PrecisionDigits":
                            // XmlConvert.ToInt64 throws on non-integer text.
                            precisionDigits = XmlConvert.ToInt64( reader.ReadString( ) );
                            break;
                    }
                }
            }
            // Fields are applied only when a first number (Minimum or Center) was seen and a shape
            // element created a range. If no shape element appeared, the result is null. If no
            // first number appeared, the range keeps the zeros and settings its constructor gave
            // it. For example, Center 500 with Width 2 gives a CenterWidthRange with Center 500
            // and Width 2.
            if ( centerRangeWidthSpec && newRange != null ) {
                ( (IUnitsAndPrecision) newRange).DataUnit = dataUnit;
                ( (IUnitsAndPrecision) newRange).DataValueType = dataValueType;
                ( (IUnitsAndPrecision) newRange).PrecisionType = precisionType;
                ( (IUnitsAndPrecision) newRange).PrecisionDigits = precisionDigits;
                if ( newRange is MinMaxRange ) {
                    ((MinMaxRange)newRange).Min = minimumValue;
                    ((MinMaxRange)newRange).Max = maximumValue;
                }
                else if ( newRange is CenterWidthRange ) {
                    ((CenterWidthRange)newRange).Center = minimumValue;
                    ((CenterWidthRange)newRange).Width = maximumValue;
                }
                else if ( newRange is CenterWidthPctRange ) {
                    ((CenterWidthPctRange)newRange).Center = minimumValue;
                    ((CenterWidthPctRange)newRange).WidthPct = maximumValue;
                }
                else if ( newRange is CenterWidthPpmRange ) {
                    ((CenterWidthPpmRange)newRange).Center = minimumValue;
                    ((CenterWidthPpmRange)newRange).WidthPpm = maximumValue;
                }
                else if (newRange is AsymmetricRange lowHighSpec && highSpanSpec) {
                    // Reached only when HighSpan was read. Without it, an AsymmetricRange gets
                    // units and precision but keeps zeros for center and spans.
                    lowHighSpec.Center = minimumValue;
                    lowHighSpec.LowSpan = maximumValue;
                    lowHighSpec.HighSpan = lowSpan;
                }
            }            
            // May be null, as described above.
            return newRange;
        }
        
        /// <summary>
        /// Reads in the derived class specific information from XML stream..
        /// </summary>
        protected override void ReadSubClassXml( XmlReader reader ) {
            // Reads to the end of the given reader. Each range element is handed to ReadOneRange
            // as a subtree reader so its children are consumed there, and elements with unknown
            // names are skipped.
            while ( reader.Read( ) ) {
                if ( reader.NodeType == System.Xml.XmlNodeType.Element && reader.IsStartElement( ) ) {
                    switch ( reader.LocalName ) {
                        case "Value":
                            // The result replaces the stored value outright, including when
                            // ReadOneRange returns null.
                            m_value = ReadOneRange( reader.ReadSubtree( ) );
                            break;
                        case "Default":
                            m_defaultValue = ReadOneRange( reader.ReadSubtree( ) );
                            break;
                        case "ConversionSupport":
                            // Parsed by enum member name, which is the form WriteSubClassXml
                            // writes.
                            m_conversionSupport = (ConversionSupport)Enum.Parse( typeof( ConversionSupport ), reader.ReadString( ) );
                            break;
                        case "FirstLimits":
                            // Limits are read into the existing m_limits objects, so m_limits and
                            // its First and Second must already exist.
                            m_limits.First.ReadXml( reader.ReadSubtree( ) );
                            break;
                        case "SecondLimits":
                            m_limits.Second.ReadXml( reader.ReadSubtree( ) );
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Gets either the min or the center of a Range
        /// </summary>
        private double FirstValue( IRange range ) {
            // Tests the shape interfaces in this order and falls back to IRange.Start for any
            // other range.
            if ( range is IMinMaxRange minMaxRange )
                return minMaxRange.Min;
            else if ( range is ICenterWidthRange centerRecord )
                return centerRecord.Center;
            else if ( range is ICenterWidthPctRange centerWidthPctRange )
                return centerWidthPctRange.Center;
            else if ( range is ICenterWidthPpmRange centerWidthPpmRange)
                return centerWidthPpmRange.Center;
            else if ( range is IAsymmetricRange asymmetricRange )
                return asymmetricRange.Center;
            else
                return range.Start;
        }

        /// <summary>
        /// Gets the second value of a Range.
        /// </summary>
        private double SecondValue( IRange range ) {
            // For center shapes this is the width figure, not an end point: CenterWidth 500/2
            // gives 2, not 501. Other ranges fall back to IRange.End.
            if ( range is IMinMaxRange minMaxRange )
                return minMaxRange.Max;
            else if ( range is ICenterWidthRange centerRecord )
                return centerRecord.Width;
            else if ( range is ICenterWidthPctRange centerWidthPctRange )
                return centerWidthPctRange.WidthPct;
            else if ( range is ICenterWidthPpmRange centerWidthPpmRange )
                return centerWidthPpmRange.WidthPpm;
            else if ( range is IAsymmetricRange asymmetricRange )
                return asymmetricRange.LowSpan;
            else
                return range.End;
        }

        /// <summary>
        /// Gets the third value of a Range.
        /// </summary>
        private double ThirdValue( IRange range ) {
            // For non-asymmetric shapes this repeats the second number, so CheckValue tests it
            // twice with no change to the outcome.
            if ( range is IAsymmetricRange asymmetricRange )
                return asymmetricRange.HighSpan;
            else
                return this.SecondValue( range );
        }

        /// <summary>
        /// Checks to see if given range is valid.
        /// </summary>
        private bool CheckValue( IRange value, bool checkOrder, out string message ) {
            // An empty range always passes with an empty message.
            bool  result = true;
            message = string.Empty;

            if ( !value.IsEmpty( ) ) {
                double first = this.FirstValue( value );
                double second = this.SecondValue( value );
                double third = this.ThirdValue( value );

                // A temporary DoubleParameter serves as the limit checker. With First limits
                // loaded it checks the first number; with Second limits loaded it checks the
                // second and third. For example, if Second limits of minimum 0 and maximum 10 are
                // in force, an AsymmetricRange with LowSpan 1 and HighSpan 12 fails on the third
                // check.
                DoubleParameter p = new DoubleParameter();
                
                p.SetLimits( m_limits.First );
                if ( !p.IsValueValid( first ) )
                    result = false;

                p.SetLimits( m_limits.Second );
                if ( !p.IsValueValid( second ) )
                    result = false;
                if ( !p.IsValueValid( third ) )
                    result = false;
                
                // Limit failures take priority. The message is the ValueMustBe resource followed
                // by LimitString(true), and the order check below runs only when all limits
                // passed.
                if ( !result ) {
                    StringBuilder msgBuilder = new StringBuilder( Resources.ValueMustBe );
                    msgBuilder.Append( this.LimitString( true ) );
                    message = msgBuilder.ToString( );
                }
                else if ( checkOrder && ( value is IMinMaxRange ) && ( first > second ) ) {
                    // Only min/max shapes are order-checked, and only when checkOrder is set. Min
                    // 200 with Max 100 fails; equal ends pass because the comparison is strict.
                    result = false;
                    message = Resources.PSetRangeColl_RangesMustBeOrdered;
                }
            }
            return result;
        }

        /// <summary>
        /// Formats value into reader readable string.
        /// </summary>
        public override string ToString( ) {
            // An empty value shows the Empty resource text instead of numbers.
            if ( m_value.IsEmpty( ) ) return Resources.Empty;

            StringBuilder rangeBuilder = new StringBuilder( );
            if ( m_value is MinMaxRange ) {   
                // Min/max shapes print IRange Start and End using the value's own precision
                // settings: 100 and 200 give "100 - 200".
                string first  = BaseUtilities.FormatDouble( ((IRange)(IMinMaxRange)m_value).Start, m_value.PrecisionType, m_value.PrecisionDigits, false );
                string second = BaseUtilities.FormatDouble( ((IRange)(IMinMaxRange)m_value).End, m_value.PrecisionType, m_value.PrecisionDigits, false );
                rangeBuilder.AppendFormat( "{0} - {1}", first, second );
                }
            else if ( m_value is AsymmetricRange asymmetricRange ) {
                // Center 500 with LowSpan 1 and HighSpan 2 prints "500 (-1 +2)".
                string first  = BaseUtilities.FormatDouble( this.FirstValue( m_value ), m_value.PrecisionType, m_value.PrecisionDigits, false );
                string second = BaseUtilities.FormatDouble( asymmetricRange.LowSpan, m_value.PrecisionType, m_value.PrecisionDigits, false );
                string third  = BaseUtilities.FormatDouble( asymmetricRange.HighSpan, m_value.PrecisionType, m_value.PrecisionDigits, false );
                rangeBuilder.AppendFormat( "{0} (-{1} +{2})", first, second, third );
            }
            else {
                string first  = BaseUtilities.FormatDouble( this.FirstValue( m_value ), m_value.PrecisionType, m_value.PrecisionDigits, false );
                // Center shapes print half of the stored width as a plus/minus amount. Center 500
                // with Width 2 prints "500 (+/-1)", and a CenterWidthPctRange with WidthPct 10
                // prints "500 (+/-5 %)".
                string second = BaseUtilities.FormatDouble( this.SecondValue( m_value ) / 2.0, m_value.PrecisionType, m_value.PrecisionDigits, false );
                string modeMessage = string.Empty;
                if ( m_value is CenterWidthPctRange )
                    modeMessage = " %";
                else if ( m_value is CenterWidthPpmRange )
                    modeMessage = " ppm";
                rangeBuilder.AppendFormat( "{0} (+/-{1}{2})", first, second, modeMessage );
            }
            
            return rangeBuilder.ToString();
        }

        /// <summary>
        /// Makes a clone of the given parameter.
        /// </summary>
        protected override IParameter MakeClone( ) {
            // The copy constructor clones value, default and limits, so the clone shares no range
            // or limit objects with this one.
            return new RangeParameter( this );
        }

        /// <summary>
        /// Validates the value of this parameter and sets the Status accordingly.
        /// </summary>
        public override bool Validate( ) {
            // Unlike the Value setter, this enforces min/max order, so a reversed range stored
            // through Value is caught here. IsValid is set either way, but ValidationMessage is
            // written only on failure.
            lock ( this ) {
                bool result = false;
                string message = string.Empty;
                if ( CheckValue( m_value, true, out message ) ) {
                    result = true;
                }
                else {
                    result = false;
                    this.ValidationMessage = message;
                }
                this.IsValid = result;
                return result;
            }
        }
        
        /// <summary>
        /// Returns a string specifying what limits this parameter has.
        /// </summary>
        public override string LimitString( bool withType ) {
            // Describes only the limit sets whose minimum or maximum type is not None. With no
            // limits in force, the result is empty when withType is false and just the RangeMesg
            // text when it is true. For a min/max value with only Second limits in force, the text
            // is RangeMesg, With, then the MaxRange label and that set's limit text.
            lock ( this ) {
                //
                // Get a limits description
                //
                string firstTypeString;
                string secondTypeString;
                string secondTypeExtension;
                bool firstType = false;
                bool secondType = false;
                
                firstType = (m_limits.First.MinimumLimitType != Agilent.MassSpectrometry.DataAnalysis.LimitType.None || m_limits.First.MaximumLimitType != Agilent.MassSpectrometry.DataAnalysis.LimitType.None);
                secondType = (m_limits.Second.MinimumLimitType != Agilent.MassSpectrometry.DataAnalysis.LimitType.None || m_limits.Second.MaximumLimitType != Agilent.MassSpectrometry.DataAnalysis.LimitType.None);
                // Reused for both limit sets; SetLimits is called again before each LimitString.
                DoubleParameter genericLimitHelper = new DoubleParameter();
                if ( m_value is MinMaxRange) {
                    firstTypeString = Resources.str_MinRange;
                    secondTypeString = Resources.str_MaxRange;
                    secondTypeExtension = string.Empty;
                }
                else if ( m_value is AsymmetricRange) {
                    firstTypeString = Resources.str_Center;
                    secondTypeString = Resources.str_Widths;
                    secondTypeExtension = string.Empty;
                }
                else {
                    firstTypeString = Resources.str_Center;
                    secondTypeString = Resources.str_Width;
                    if ( m_value is CenterWidthPctRange )
                        secondTypeExtension = Resources.str_Percent;
                    else if ( m_value is CenterWidthPpmRange )
                        secondTypeExtension = Resources.str_PPM;
                    else
                        secondTypeExtension = string.Empty;
                }

                StringBuilder mesgBuilder = new StringBuilder( );
                if ( withType ) {
                    mesgBuilder.AppendFormat( Resources.str_RangeMesg );
                    if ( firstType || secondType )
                        mesgBuilder.Append( Resources.str_With );
                }
                if ( firstType ) {
                    mesgBuilder.AppendFormat( " {0}", firstTypeString );
                    genericLimitHelper.SetLimits( m_limits.First );
                    mesgBuilder.Append( genericLimitHelper.LimitString( false ) );
                }
                if ( secondType ) {
                    if ( firstType )
                        mesgBuilder.Append( Resources.str_And );
                    mesgBuilder.AppendFormat( " {0}", secondTypeString );
                    if ( secondTypeExtension != string.Empty ) {
                        // Percent and ppm center shapes add the unit text through the str_In
                        // format, built with the current UI culture.
                        string str_In = string.Format( CultureInfo.CurrentUICulture, Resources.str_In, secondTypeExtension );
                        mesgBuilder.AppendFormat( str_In );
                    }
                    genericLimitHelper.SetLimits( m_limits.Second );
                    mesgBuilder.Append( genericLimitHelper.LimitString( false ) );
                    }

                return mesgBuilder.ToString( );
            }
        }
        
        /// <summary>
        /// Is this parameter equal to the other one?
        /// </summary>
        public override bool Equals( IParameter other ) {
            lock ( this ) {
                // A parameter that is not an IRangeParameter becomes null here, and the typed
                // overload returns false for null.
                return this.Equals( other as IRangeParameter );
            } 
        }

        /// <summary>
        /// Copies the content of the given source into this parameter.
        /// </summary>
        public override void CopyFrom( IParameter source ) {
            lock ( this ) {
                // A null source, or one of any other parameter type, ends in ArgumentException
                // before anything is changed.
                RangeParameter range = source as RangeParameter;
                if ( range == null )
                    throw new ArgumentException( "Source parameter was not of type RangeParameter" );

                // Clones each member so this parameter and the source share no objects; the base
                // state is copied last.
                m_value = range.m_value.Clone( );
                m_defaultValue = range.m_defaultValue.Clone( );
                m_limits = range.m_limits.Clone( );

                base.CopyFrom( source );
            }
        }

        /// <summary>
        /// Gets the Value as an Object.
        /// </summary>
        protected override object ValueObject {
            get {
                // Returns the stored object itself, not a copy.
                return m_value;
            }
        }
        
        /// <summary>
        /// Gets the DefaultValue as an Object.
        /// </summary>
        protected override object DefaultValueObject {
            get {
                // Returns the stored object itself, not a copy.
                return m_defaultValue;
            }
        }

        /// <summary>
        /// Sets the Value equal to the Default Value.
        /// </summary>
        public override void SetToDefault() {
            // A clone keeps later edits of the value from reaching the default. Unlike the Value
            // setter, no limit check is made and no value-change event is raised.
            m_value = m_defaultValue.Clone();
        }

        /// <summary>
        /// Gets the value string formatted with three extra digits of precision.
        /// </summary>
        public override string ExtendedValueString
        { 
            get { 
                // Raises the stored digit count for the length of one ValueString read, for
                // example 2 to 5 and back to 2, so the stored precision ends as it began.
                this.m_value.PrecisionDigits += 3;
                string result = this.ValueString; 
                this.m_value.PrecisionDigits -= 3;
                return result; 
            } 
        }

        /// <summary>
        /// Gets the <see cref="RangeParameterLimit"/> for this parameter.
        /// </summary>
        public RangeParameterLimit Limits {
            get {
                // Returns the live limits, so changes made through it take effect in later checks
                // directly; SetLimits, in contrast, stores a clone.
                return m_limits;
            }
        }

        /// <summary>
        /// Sets the limits of this parameter.
        /// </summary>
        public void SetLimits( RangeParameterLimit limits ) {
            lock ( this ) {
                // Storing a clone keeps later changes to the caller's object from altering these
                // limits; the current value is not rechecked against the new limits.
                m_limits = limits.Clone( );
            }
        }

        /// <summary>
        /// Is given range value valid with respect to this parameter.
        /// </summary>
        public bool IsValueValid( IRange value, bool checkOrder ) {
            string message;
            // The message is discarded, and neither ValidationMessage nor IsValid changes.
            return CheckValue( value, checkOrder, out message );
        }

        /// <summary>
        /// Gets/Sets the value of the IRange parameter. 
        /// If the given range does not meet limits an
        /// exception is thrown.
        /// </summary>
        public IRange Value {
            get {
                return m_value;
            }
            set {
                lock ( this ) {
                    // No order check here, so a min/max with Min above Max is accepted and
                    // reported later by Validate. The range is stored by reference, and the change
                    // event fires only after it is stored. On failure the old value stays, and the
                    // same message goes to ValidationMessage and the exception.
                    bool checkOrder = false;
                    string message = string.Empty;
                    if ( CheckValue( value, checkOrder, out message ) ) {
                        m_value = value;
                        this.RaiseValueChangeEvent( );
                    }
                    else {
                        this.ValidationMessage = message;
                        throw new ArgumentException( message );
                    }
                }
            }
        }

        /// <summary>
        /// Gets/Sets the default value of the IRange parameter. 
        /// If the given range does not meet limits an
        /// exception is thrown.
        /// </summary>
        public IRange DefaultValue {
            get {
                return m_defaultValue;
            }
            set {
                lock ( this ) {
                    // Unlike the Value setter, order is enforced here and no change event is
                    // raised.
                    bool checkOrder = true;
                    string message = string.Empty;
                    if ( CheckValue( value, checkOrder, out message ) ) {
                        m_defaultValue = value;
                    }
                    else {
                        this.ValidationMessage = message;
                        throw new ArgumentException( message );
                    }
                }
            }
        }
        
        /// <summary>
        /// This returns the "minimum" value of the range.
        /// </summary>
        public IDoubleParameter First {
            get {
                lock ( this ) {
                    // Builds a separate DoubleParameter from the first numbers of value and
                    // default, with First limits attached. The doubles are copied, so editing the
                    // result does not change this range.
                    IDoubleParameter doubleParam = new DoubleParameter( FirstValue( this.Value ), FirstValue( this.DefaultValue ) );
                    doubleParam.SetLimits( m_limits.First );
                    return doubleParam;
                }
            }
        }
        /// <summary>
        /// This returns the second value of the range
        /// </summary>
        public IDoubleParameter Second {
            get {
                lock ( this ) {
                    // Exposes the second number only; for an AsymmetricRange that is LowSpan, and
                    // HighSpan is not exposed here.
                    IDoubleParameter doubleParam = new DoubleParameter( SecondValue( this.Value ), SecondValue( this.DefaultValue ) );
                    doubleParam.SetLimits( m_limits.Second );
                    return doubleParam;
                }
            }
        }

        /// <summary>
        /// Converts this parameter from one set of units to another. The 1st parameter specifies the new set of Units to be used by the
        /// parameter. The 2nd parameter is a units converter object that can do the units conversion.
        /// </summary>
        public bool ConvertUnits( IPSetUnits units, IUnitsConverter converter ) {
            if ( units == null || converter == null )
                throw new ArgumentNullException( );

            // An empty value or default stops the conversion with false before any check on units.
            if ( this.m_value.IsEmpty( ) || this.m_defaultValue.IsEmpty( ) )
                return false;
            DataUnit currentDataUnit = m_value.DataUnit;
            DataValueType dataValueType = m_value.DataValueType;
            if ( dataValueType == DataValueType.Unspecified )
                throw new ArgumentException( "DataValueType is Unspecified!" );
            if ( currentDataUnit == DataUnit.Unspecified )
                throw new ArgumentException ( "DataUnit is Unspecified!" );

            
            // The target unit is looked up before the value-type test below, so GetUnits is called
            // even when nothing gets converted.
            DataUnit newUnit = units.GetUnits( dataValueType );

            //
            // Return w/o converting if things being collected are such that their units can't be converted
            //
            if ( dataValueType != DataValueType.Count )
                return false;

            // A target unit that is Unspecified or equal to the current one leaves everything as
            // it is.
            if ( newUnit == DataUnit.Unspecified || currentDataUnit == newUnit )
                return false;

            // The default is converted before the value, and each range gets its new DataUnit only
            // after its numbers pass through the converter; the converter's return value is not
            // used.
            converter.Interpolate( currentDataUnit, newUnit, m_defaultValue );
            m_defaultValue.DataUnit = newUnit;

            converter.Interpolate( currentDataUnit, newUnit, m_value );
            m_value.DataUnit = newUnit;

            // The limits are converted between the same two units, and precision is then refreshed
            // for the new unit. The method returns true whatever UpdatePrecision reports.
            this.ConvertRangeLimits( currentDataUnit,  newUnit, m_limits ,converter );

            this.UpdatePrecision( );

            return true;
        }
        
        /// <summary>
        /// Updates the precision of this parameter based on its current DataValueType and DataUnit.
        /// </summary>
        public bool UpdatePrecision( ) {
            // The type and unit come from the value only; the default is assumed to match.
            DataValueType dataValueType = m_value.DataValueType;
            DataUnit dataUnit = m_value.DataUnit;

            if ( dataValueType == DataValueType.Unspecified )
                throw new ArgumentException( "Error-- DataValueType is Unspecified!" );
            if ( dataUnit == DataUnit.Unspecified )
                throw new ArgumentException( "Error-- DataUnit is Unspecified!" );
            
            bool hasChanged = false;

            IPrecisionInfo precisionInfo = PrecisionLibrary.GetPrecision( dataValueType, dataUnit );

            // When the library has no entry, this falls back to GeneralNumber with 1 digit.
            DisplayPrecisionType displayPrecisionType =  DisplayPrecisionType.GeneralNumber;
            long digits = 1;
            if ( precisionInfo != null ) {
                displayPrecisionType = precisionInfo.PrecisionType;
                digits = precisionInfo.Digits;
            }

            // Compares against the value only but writes to both value and default, so the default
            // follows the value. For example, a value at 2 digits with a library entry of 4 sets
            // both to 4 and returns true.
            if ( displayPrecisionType != m_value.PrecisionType ) {
                m_value.PrecisionType = displayPrecisionType;
                m_defaultValue.PrecisionType = displayPrecisionType;
                hasChanged = true;
            }

            if ( digits != m_value.PrecisionDigits ) {
                m_value.PrecisionDigits = digits;
                m_defaultValue.PrecisionDigits = digits;
                hasChanged = true;
            }
            return hasChanged;
        }
        
        /// <summary>
        /// Converts the limits of this parameter to the new units.
        /// </summary>
        private void ConvertRangeLimits( DataUnit currentDataUnit, DataUnit newUnit, RangeParameterLimit thelimits, IUnitsConverter converter ) {
            // Works on m_limits directly. A limit whose type is None is skipped. First limits
            // equal to Double.MinValue or 0.0, and Second limits equal to Double.MaxValue or 0.0,
            // are left unconverted, so a zero bound stays zero in any unit.
            if ( m_limits.First.MinimumLimitType != LimitType.None ) {
                if ( m_limits.First.Minimum != Double.MinValue && m_limits.First.Minimum != 0.0 ) {
                    m_limits.First.Minimum =  converter.Interpolate( currentDataUnit, newUnit, m_limits.First.Minimum );
                }
            }
            if ( m_limits.First.MaximumLimitType != LimitType.None ) {
                if ( m_limits.First.Maximum != Double.MinValue && m_limits.First.Maximum != 0.0 ) {
                    m_limits.First.Maximum = converter.Interpolate( currentDataUnit, newUnit, m_limits.First.Maximum );
                }
            }

            if ( m_limits.Second.MinimumLimitType != LimitType.None ) {
                if ( m_limits.Second.Minimum != Double.MaxValue  && m_limits.Second.Minimum != 0.0 ) {
                    m_limits.Second.Minimum = converter.Interpolate( currentDataUnit, newUnit, m_limits.Second.Minimum );
                }
            }
            if ( m_limits.Second.MaximumLimitType != LimitType.None ) {
                if ( m_limits.Second.Maximum != Double.MaxValue  && m_limits.Second.Maximum != 0.0 ) {
                    m_limits.Second.Maximum = converter.Interpolate( currentDataUnit, newUnit, m_limits.Second.Maximum );
                }
            }
        }

        /// <summary>
        /// Is this parameter equal to the other one?
        /// </summary>
        public bool Equals( IRangeParameter other ) {
            if ( other == null )
                return false;

            // Value, default, limits and base state must all match; the other side's values are
            // read through its public properties.
            if ( !m_value.Equals( other.Value ) || !m_defaultValue.Equals( other.DefaultValue ) || !m_limits.Equals( other.Limits ) || !base.Equals( other ) )
                    return false;
            return true;
        }

        /// <summary>
        /// Makes a new, distinct object with current content. This is a strongly-typed equivalent to the <see cref='ICloneable.Clone()'/> method.
        /// </summary>
        public IRangeParameter Clone( ) {
            // MakeClone in this class builds a RangeParameter, so the cast succeeds unless a
            // subclass overrides MakeClone.
            return this.MakeClone( ) as IRangeParameter;
        }

        /// <summary>
        /// Does the provided object have same Value as this object?
        /// </summary>
        public bool ValueEquals( IParameter other ) {
            // Only the Value is compared; default, limits and base state are ignored. Null or a
            // non-range parameter gives false.
            if ( other != null ) {
                if ( other is IRangeParameter theOther ) {
                    return this.m_value.Equals( theOther.Value );
                }
            }
            return false;
       }
    }
}
