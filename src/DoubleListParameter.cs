using System;
using System.Globalization;
using System.Text;
using System.Xml;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Holds a list of doubles where every element must satisfy the same minimum and maximum
    /// limits. Values are tagged with a data value type and units so they can be converted and
    /// displayed with a matching precision.
    /// </summary>
    [Serializable]
    public class DoubleListParameter : Parameter, IDoubleListParameter, ICollectionElement
    {
        #region Declarations

        /// <summary>
        ///  Contains the versioning used during serialization.
        /// </summary>
        private readonly int m_version;
        /// <summary>
        /// The current list. The setter and the constructors can leave it null, and then members
        /// that read Count on it throw.
        /// </summary>
        private ICoreList<double> m_Value;
        private ICoreList<double> m_DefaultValue;
        /// <summary>
        /// The limits checked by IsValueValid. Their limit types are kept in step with the base
        /// MinimumLimitType and MaximumLimitType through OnLimitTypeChanged and SetLimits.
        /// </summary>
        private DoubleParameterLimit m_limits;
        private DataUnit m_currentXUnits;
        private DataValueType m_currentDataValueType;
        /// <summary>
        /// Invalid until UpdatePrecision or a constructor argument supplies a real precision type.
        /// </summary>
        private DisplayPrecisionType m_currentPrecisionType;
        /// <summary>
        /// Two digits is the starting precision until UpdatePrecision or a constructor argument
        /// replaces it.
        /// </summary>
        private int m_currentPrecisionDigits;
        #endregion

        #region Constructors
        /// <summary>
        /// The default constructor
        /// </summary>
        public DoubleListParameter() : base(LimitType.NoLimit, LimitType.NoLimit)
        {
            // Both lists start empty, not null, so ToString, SetToDefault and validation work on a
            // freshly built instance.
            m_DefaultValue = new CoreList<double>();
            m_Value = new CoreList<double>();
            m_limits = new DoubleParameterLimit();
            // Without this handler, changing MinimumLimitType or MaximumLimitType on the base
            // would not reach m_limits, and validation would check stale limit types.
            LimitTypeChanged = new LimitTypeChangedEvent(OnLimitTypeChanged);
            m_currentXUnits = DataUnit.Unspecified;
            m_currentDataValueType = DataValueType.Unspecified;
            m_currentPrecisionType = DisplayPrecisionType.Invalid;
            m_currentPrecisionDigits = 2;
        }
        /// <summary>
        /// Constructor that takes two double list parameters
        /// </summary>
        /// <param name="initialValue">Provides the initial value for the parameter</param>
        /// <param name="defaultValue">Provides the default value for the parameter</param>
        public DoubleListParameter(ICoreList<double> initialValue, ICoreList<double> defaultValue) : base(LimitType.NoLimit, LimitType.NoLimit)
        {
            // The caller's lists are stored by reference and not copied. Later edits the caller
            // makes to those lists show up in this parameter.
            m_Value = initialValue;
            m_DefaultValue = defaultValue;
            m_limits = new DoubleParameterLimit();
            LimitTypeChanged = new LimitTypeChangedEvent(OnLimitTypeChanged);
            m_currentXUnits = DataUnit.Unspecified;
            m_currentDataValueType = DataValueType.Unspecified;
            m_currentPrecisionDigits = 2;
            m_currentPrecisionType = DisplayPrecisionType.Invalid;
        }
        /// <summary>
        /// Constructor that takes two double list parameters and units conversions information.
        /// </summary>
        /// <param name="initialValue">Provides the initial value for the parameter</param>
        /// <param name="defaultValue">Provides the default value for the parameter</param>
        /// <param name="dataValueType">Provides the initial DataValueType for the parameter</param>
        /// <param name="units">Provides the initial DataUnits for the parameter, which define the basis for conversions.</param>
        /// <param name="precisionType">Provides the initial formatting precision type for the parameter (if conversions are used they may change DisplayPrecisionType)</param>
        /// <param name="digits">Provides the initial formatting number of digits of precision for the parameter (if conversions are used they may change the number of digits of precision)</param>
        public DoubleListParameter(ICoreList<double> initialValue, ICoreList<double> defaultValue, DataValueType dataValueType, DataUnit units, DisplayPrecisionType precisionType, int digits) : base(LimitType.NoLimit, LimitType.NoLimit)
        {
            m_Value = initialValue;
            m_DefaultValue = defaultValue;
            m_limits = new DoubleParameterLimit();
            LimitTypeChanged = new LimitTypeChangedEvent(OnLimitTypeChanged);
            m_currentXUnits = units;
            m_currentDataValueType = dataValueType;
            m_currentPrecisionDigits = digits;
            m_currentPrecisionType = precisionType;
        }
        /// <summary>
        /// The copy constructor for this class
        /// </summary>
        /// <param name="source">An instance of this class to copy</param>
        public DoubleListParameter(DoubleListParameter source)
        {
            // Does not call a base constructor with limit types. Everything except the
            // OnLimitTypeChanged handler comes from CopyFrom, which throws
            // ArgumentException if source is not a DoubleListParameter.
            CopyFrom(source);
            LimitTypeChanged = new LimitTypeChangedEvent(OnLimitTypeChanged);
        }
        /// <summary>
        /// Maintains coherency between the base and sub class when MinimumLimitType or MaximumLimitType is changed. 
        /// </summary>
        protected void OnLimitTypeChanged()
        {
            // Copies the base limit types into m_limits so that IsValueValid and LimitString use
            // the same limit types as the base class.
            m_limits.MinimumLimitType = this.MinimumLimitType;
            m_limits.MaximumLimitType = this.MaximumLimitType;
        }
        #endregion Constructors

        #region Copying functions
        /// <summary>
        /// Returns a deep copy of the object.
        /// </summary>
        /// <returns>A new instance that is a deep copy of the current object</returns>
        protected override IParameter MakeClone()
        {
            return new DoubleListParameter(this);
        }
        #endregion Copying functions

        #region Properties
        /// <summary>
        /// The list of doubles of the value.
        /// </summary>
        /// <value> The value stored in the parameter</value>
        protected override object ValueObject
        {
            get
            {
                return this.m_Value;
            }
        }
        /// <summary>
        /// The list of doubles of the default value.
        /// </summary>
        /// <value> The default value stored in the parameter</value>
        protected override object DefaultValueObject
        {
            get
            {
                return this.m_DefaultValue;
            }
        }
        #endregion Properties

        #region XmlSpecificFunctions
        /// <summary>
        /// A member function to serialize an instance of this class. 
        /// This serializes this Parameter type as defined in the BaseParameter.dtd
        /// <ul>
        /// <li>The DefaultValue should be a list of double values
        /// <li>The Value should be a list of double values
        /// </ul>
        /// </summary>
        /// <param name="writer">An instance of an XmlTextWriter serving as the output for generating the XML output</param>
        protected override void WriteSubClassXml(XmlWriter writer)
        {
            StringBuilder tempStringBuilder = new StringBuilder();

            // Assert that the writer is not a null reference.
            if (writer == null)
                throw new ArgumentNullException("XmlWriter is null.");

            if (this.m_DefaultValue != null)
            {
                // A null list writes no element at all, so reading the XML back leaves the field
                // at its current value instead of setting it to null.
                WriteDoubleList(writer, m_DefaultValue, "DefaultValue");
            }
            if (this.m_Value != null)
            {
                WriteDoubleList(writer, m_Value, "Value");
            }

            // Limits are written between the lists and the unit elements.
            m_limits.WriteXml("", writer);

            writer.WriteElementString("XUnits", m_currentXUnits.ToString());
            writer.WriteElementString("DataValueType", m_currentDataValueType.ToString());
            writer.WriteElementString("PrecisionType", m_currentPrecisionType.ToString());
            tempStringBuilder.Length = 0;
            // This uses the current culture. An integer normally has no culture-specific
            // characters, so XmlConvert.ToInt32 can read it back.
            tempStringBuilder.AppendFormat("{0}", m_currentPrecisionDigits);
            writer.WriteElementString("PrecisionDigits", tempStringBuilder.ToString());

            // ConversionSupport is written here, but CopyFrom in this class does not copy it; it
            // relies on the base class for that.
            writer.WriteElementString("ConversionSupport", this.m_conversionSupport.ToString());
        }
        private void WriteDoubleList(XmlWriter writer, ICoreList<double> elementList, String elementTag)
        {
            writer.WriteStartElement(elementTag); // Write the opening tag for this section

            for (int i = 0; i < elementList.Count; i++)
            {
                StringBuilder tempStringBuilder = new StringBuilder();
                tempStringBuilder.AppendFormat(CultureInfo.InvariantCulture, this.RecommendedFormat, elementList[i]);
                writer.WriteElementString("DoubleElementValue", tempStringBuilder.ToString());
            }

            writer.WriteEndElement(); // Write the close tag for this section
        }
        /// <summary>
        /// A member function to deserialize the Xml. This deserializes this Parameter type as defined in the BaseParameter.dtd:
        /// </summary>
        /// <param name="reader">An instance of an XmlTextReader for use in the deserialization routine.</param>
        protected override void ReadSubClassXml(XmlReader reader)
        {
            //While there's an element at this level, keep reading it!
            if (reader == null)
                throw new ArgumentNullException("XmlReader is null.");

            // Reads every element left under this reader. Tags that are not recognised are
            // skipped, and each recognised tag overwrites whatever it read last.
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element && // listening point to an element?
                    reader.IsStartElement())  // ...and it's the beginning tag
                {
                    // Process individual sub classes
                    switch (reader.LocalName)
                    {
                        case "DefaultValue":
                            // ReadSubtree keeps the list reader inside the DefaultValue element,
                            // so a DoubleElementValue cannot be read twice or taken from the
                            // sibling list.
                            m_DefaultValue = ReadDoubleList(reader.ReadSubtree());
                            break;
                        case "Value":
                            m_Value = ReadDoubleList(reader.ReadSubtree());
                            break;
                        case "XUnits":
                            // Enum.Parse is case-sensitive here and throws on a name that is not
                            // defined in the enum, which aborts the rest of the read.
                            m_currentXUnits = (DataUnit)Enum.Parse(typeof(DataUnit), reader.ReadString());
                            break;
                        case "DataValueType":
                            m_currentDataValueType = (DataValueType)Enum.Parse(typeof(DataValueType), reader.ReadString());
                            break;
                        case "PrecisionType":
                            m_currentPrecisionType = (DisplayPrecisionType)Enum.Parse(typeof(DisplayPrecisionType), reader.ReadString());
                            break;
                        case "PrecisionDigits":
                            m_currentPrecisionDigits = XmlConvert.ToInt32(reader.ReadString());
                            break;
                        case "ConversionSupport":
                            m_conversionSupport = (ConversionSupport)Enum.Parse(typeof(ConversionSupport), reader.ReadString());
                            break;
                        case "Limits":
                            // SetLimits brings the base limit types in line with the limits read.
                            m_limits.ReadXml(reader.ReadSubtree());
                            SetLimits(m_limits);
                            break;
                    }
                }
            }
        }

        private ICoreList<double> ReadDoubleList(XmlReader reader)
        {
            ICoreList<double> returnList = new CoreList<double>();
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element && // listening point to an element?
                    reader.IsStartElement() && // ...and it's the beginning tag
                    reader.LocalName == "DoubleElementValue") {
                    double tempValue = XmlConvert.ToDouble(reader.ReadString());
                    returnList.Add(tempValue);
                }
            }
            return returnList;
        }
        #endregion XmlSpecificFunctions

        #region Member functions
        /// <summary>
        /// Sets the value to the default. This uses a shallow copy to set the values.
        /// </summary>
        public override void SetToDefault()
        {
            // Clears the current list in place instead of replacing it, so anyone holding a
            // reference to Value sees the reset. The doubles are copied by value, so later edits
            // do not affect the default. The defaults are read from a copy, since the value may be
            // the default list itself.
            if (m_Value == null)
                m_Value = new CoreList<double>();
            ICoreList<double> defaultValue = m_DefaultValue.Clone();
            ICoreList<double> currentValue = m_Value;
            currentValue.Clear();
            for (int ii = 0; ii < defaultValue.Count; ii++)
            {
                m_Value.Add(defaultValue[ii]);
            }
        }

        /// <summary>
        /// Validates the parameter.  This does validity checks that do not 
        /// need any outside data.  Sets IsValid to true if validation passes.
        /// </summary>
        /// <returns>True if parameter is valid, false if not</returns>
        public override bool Validate()
        {
            // Locks so that the validity flag and the message are set as a pair. IsValueValid also
            // writes m_validationMessage, and the branches below overwrite it with the same
            // result.
            lock (this)
            {
                string dummyString;
                bool valid = IsValueValid(m_Value, out dummyString);
                if (valid)
                {
                    IsValid = true;
                    m_validationMessage = string.Empty;
                }
                else
                {
                    IsValid = false;
                    m_validationMessage = dummyString;
                }
                return valid;
            }
        }
        /// <summary>
        /// Override the CopyFrom that was in Parameter to handle the specifics of this class.
        /// </summary>
        /// <param name="source">The source of the copy</param>
        public override void CopyFrom(IParameter source)
        {
            // The lists are cloned, so the copy does not share storage with the source. The units
            // and precision fields are copied here because the base CopyFrom does not know about
            // them.
            lock (this)
            {
                DoubleListParameter tempSource = source as DoubleListParameter;
                if (tempSource == null)
                {
                    throw new ArgumentException("Source parameter was not of type DoubleListParameter");
                }

                // Copy the basic stuff first
                if (tempSource.m_DefaultValue != null)
                    m_DefaultValue = tempSource.m_DefaultValue.Clone();
                else
                    m_DefaultValue = null;

                if (tempSource.m_Value != null)
                    m_Value = tempSource.m_Value.Clone();
                else
                    m_Value = null;
                // Throws NullReferenceException if the source has null limits. The copy
                // constructor relies on this line because it never creates limits of its own.
                m_limits = tempSource.m_limits.Clone();
                m_currentXUnits = tempSource.m_currentXUnits;
                m_currentDataValueType = tempSource.m_currentDataValueType;
                m_currentPrecisionDigits = tempSource.m_currentPrecisionDigits;
                m_currentPrecisionType = tempSource.m_currentPrecisionType;

                // Now copy the stuff in the base class
                base.CopyFrom(source);
            }
        }

        /// <summary>
        /// Return a string based on the formatting information about this parameter.
        /// </summary>
        /// <param name="withType">Indicates if a type should be included or not.  Since pvStuff can be expressions, the type may or may not be available.</param>
        /// <returns>a string representing the limits for a String type query</returns>
        public override string LimitString(bool withType)
        {
            lock (this)
            {
                LimitType minLimitType = m_limits.MinimumLimitType;
                LimitType maxLimitType = m_limits.MaximumLimitType;

                StringBuilder tempString = new StringBuilder();
                StringBuilder displayString = new StringBuilder();

                if (withType == true)
                {
                    tempString.Append(Resources.NumberList);
                }
                displayString.Length = 0;
                // Builds text such as " >= 0 and <= 100" for limits 0 inclusive and 100
                // exclusive-free. With no limits at all, it returns an empty string or only the
                // type label.
                switch (minLimitType)
                {
                    case LimitType.Inclusive:
                        displayString.Append(" >= {0:G}");
                        tempString.AppendFormat(displayString.ToString(), m_limits.Minimum);
                        break;
                    case LimitType.Exclusive:
                        displayString.Append(" > {0:G}");
                        tempString.AppendFormat(displayString.ToString(), m_limits.Minimum);
                        break;
                    default:
                        // Do not add a string if no limit
                        break;
                }
                // Adds "and" only when both sides have a limit, so a one-sided limit reads " > 5"
                // with no trailing conjunction.
                if (minLimitType != LimitType.NoLimit && maxLimitType != LimitType.NoLimit)
                {
                    tempString.Append(" and");
                }
                displayString.Length = 0;
                switch (maxLimitType)
                {
                    case LimitType.Inclusive:
                        displayString.Append(" <= {0:G}");
                        tempString.AppendFormat(displayString.ToString(), m_limits.Maximum);
                        break;
                    case LimitType.Exclusive:
                        displayString.Append(" < {0:G}");
                        tempString.AppendFormat(displayString.ToString(), m_limits.Maximum);
                        break;
                    default:
                        // Do not add a string if no limit
                        break;
                }
                return tempString.ToString();
            }
        }

        /// <summary>
        /// Returns additional digits associated with computer's floating point value to display full value
        /// </summary>
        public override string ExtendedValueString
        {
            get
            {
                // Adds three digits temporarily so the full floating-point value shows. For
                // example, 2 digits become 5 for this call. The field is shared state, so a
                // concurrent reader could see the raised value, and if ValueString throws the
                // digits stay raised.
                m_currentPrecisionDigits = m_currentPrecisionDigits + 3;
                string returnedValue = ValueString;
                m_currentPrecisionDigits = m_currentPrecisionDigits - 3;
                return returnedValue;
            }
        }

        /// <summary>
        /// Provides the value in a string representation
        /// </summary>
        /// <returns>A string that represents the current object</returns>
        public override string ToString()
        {
            StringBuilder tempString = new StringBuilder();

            for (int i = 0; i < m_Value.Count; i++)
            {
                string temp = BaseUtilities.FormatDouble(m_Value[i], m_currentPrecisionType, m_currentPrecisionDigits, false);
                tempString.Append(temp);
                if (i != m_Value.Count - 1)
                {
                    // Uses the UI culture's list separator, for example a semicolon in cultures
                    // where the comma is the decimal mark. DefaultValueString below always uses ",
                    // ".
                    tempString.Append(CultureInfo.CurrentUICulture.TextInfo.ListSeparator);
                }
            }

            return tempString.ToString();
        }
        /// <summary>
        /// Provides the default value in a string representation
        /// </summary>
        /// <returns>
        /// string representation of the default value of this parameter
        /// </returns>
        public override string DefaultValueString
        {
            get
            {
                StringBuilder tempString = new StringBuilder();

                for (int i = 0; i < m_DefaultValue.Count; i++)
                {
                    string temp = BaseUtilities.FormatDouble(m_DefaultValue[i], m_currentPrecisionType, m_currentPrecisionDigits, false);
                    tempString.Append(temp);
                    if (i != m_DefaultValue.Count - 1)
                    {
                        tempString.Append(", ");
                    }
                }

                return tempString.ToString();
            }
        }
        #endregion Member functions

        #region Interface Specific parameters
        /// <summary> Holds the default value for this instance of the DoubleListParameter class.</summary>
        public ICoreList<double> DefaultValue
        {
            get
            {
                return m_DefaultValue;
            }
            set
            {
                // A null value skips validation and is stored as is.
                if (value != null)
                {
                    string dummyString;
                    // Validation checks every element against the current limits, and the first
                    // failure is reported. An empty list always passes.
                    if (IsValueValid(value, out dummyString))
                    {
                        m_DefaultValue = value;
                    }
                    else
                    {
                        throw new ArgumentException(dummyString);
                    }
                }
                else
                    m_DefaultValue = null;
            }
        }

        /// <summary> Holds the current value for this instance of the DoubleListParameter class.</summary>
        public ICoreList<double> Value
        {
            get
            {
                return m_Value;
            }
            set
            {
                if (value != null)
                {
                    string dummyString;
                    if (IsValueValid(value, out dummyString))
                    {
                        // Stores the caller's list by reference. Later edits to that list are not
                        // validated and raise no change event.
                        this.m_Value = value;
                        RaiseValueChangeEvent();
                    }
                    else
                    {
                        throw new ArgumentException(dummyString);
                    }
                }
                else
                    m_Value = null;
            }
        }
        /// <summary>
        /// A member function to provide a deep copy. 
        /// </summary>
        /// <returns>An instance of IDoubleListParameter that is a deep copy</returns>
        public new IDoubleListParameter Clone()
        {
            return MakeClone() as IDoubleListParameter;
        }
        /// <summary>
        /// A member function to provide a determination of equality. 
        /// This IS NOT a reference compare but a logical compare based on the values in the object.
        /// </summary>
        /// <param name="other">The object to compare against</param>
        /// <returns>True if the objects are logically 'equal', false if not.</returns>
        public bool Equals(IDoubleListParameter other)
        {
            if (other == null)
                return false;

            // First compare all the local stuff
            if (!m_Value.Equals(other.Value) ||
                !object.Equals(m_DefaultValue, other.DefaultValue) ||
                !m_limits.Equals(other.Limits) ||
                !base.Equals(other))
                return false;

            DoubleListParameter tempOther = other as DoubleListParameter;

            // Units and precision are compared only when the other object is this concrete type.
            // Any other IDoubleListParameter implementation is compared on values, limits and base
            // state alone.
            if (tempOther != null)
            {
                if (m_currentXUnits != tempOther.m_currentXUnits
                    || m_currentDataValueType != tempOther.m_currentDataValueType
                    || m_currentPrecisionType != tempOther.m_currentPrecisionType
                    || m_currentPrecisionDigits != tempOther.m_currentPrecisionDigits)
                    return false;
            }

            return true;
        }
        /// <summary>
        /// A member function to provide a determination of equality. 
        /// This IS NOT a reference compare but a logical compare based on the values in the object.
        /// </summary>
        /// <param name="other">The object to compare against</param>
        /// <returns>True if the objects are logically 'equal', false if not.</returns>
        public override bool Equals(IParameter other)
        {
            lock (this)
            {
                return Equals(other as IDoubleListParameter);
            }
        }

        /// <summary>
        /// Checks to see if the value is valid
        /// </summary>
        /// <param name="value">Proposed value being checked for validity.</param>
        /// <returns>True if value is valid</returns>
        public bool IsValueValid(ICoreList<double> value)
        {
            string dummyString;
            return IsValueValid(value, out dummyString);
        }
        /// <summary>
        /// Stops at the first element outside the limits. Inclusive rejects values strictly beyond
        /// the limit, and exclusive also rejects a value equal to it. For example, with an
        /// exclusive minimum of 0, the value 0 fails.
        /// </summary>
        private bool IsValueValid(ICoreList<double> value, out string errorMessage)
        {
            errorMessage = string.Empty;

            StringBuilder tempString = new StringBuilder();
            bool validDouble = true;

            for(int i =0; value != null && i < value.Count; i++)
            {

                bool rangeOK = true;
                switch (m_limits.MinimumLimitType)
                {
                    case LimitType.Inclusive:
                        if (value[i] < m_limits.Minimum)
                        {
                            rangeOK = false;
                        }
                        break;
                    case LimitType.Exclusive:
                        if (value[i] <= m_limits.Minimum)
                        {
                            rangeOK = false;
                        }
                        break;
                    default:
                        break;

                }

                switch (m_limits.MaximumLimitType)
                {
                    case LimitType.Inclusive:
                        if (value[i] > m_limits.Maximum)
                        {
                            rangeOK = false;
                        }
                        break;
                    case LimitType.Exclusive:
                        if (value[i] >= m_limits.Maximum)
                        {
                            rangeOK = false;
                        }
                        break;
                    default:
                        break;
                }

                if (!rangeOK)
                {
                    tempString.AppendFormat(Resources.ValueInList, LimitString(false));
                    errorMessage = tempString.ToString();
                    // Writes the validation message even when it is only called from the public
                    // overload or from a property setter, so a rejected assignment still changes
                    // the stored message.
                    m_validationMessage = errorMessage;
                    return false;
                }
            }  // End for loop.

            m_validationMessage = string.Empty;
            return validDouble;
        }

        /// <summary>
        /// Update precision by examining current DataValueType and DataUnit.  
        /// </summary>
        /// <returns> returns true if the precision information was changed, false otherwise</returns>
        public bool UpdatePrecision()
        {
            // Precision depends on both the type and the units, so either one being Unspecified is
            // treated as a caller error, not a silent no-op.
            if (m_currentDataValueType == DataValueType.Unspecified)
                throw new ArgumentException(Resources.DataValueType_Is_Unspecified);

            if (m_currentXUnits == DataUnit.Unspecified)
                throw new ArgumentException(Resources.DataUnit_Is_Unspecified);

            bool rtnVal = false;
            IPrecisionInfo pInfo = PrecisionLibrary.GetPrecision(m_currentDataValueType, m_currentXUnits);
            // Get the precision typ and digits
            DisplayPrecisionType pType = DisplayPrecisionType.Invalid;
            // If the library has no entry, this falls back to the Invalid precision type with 1
            // digit, and that still counts as a change.
            long digitsPrecision = 1;
            if (pInfo != null)
            {
                pType = pInfo.PrecisionType;
                digitsPrecision = pInfo.Digits;
            }

            // check to see if precision type has changed 
            if (pType != m_currentPrecisionType)
            {
                m_currentPrecisionType = pType;
                rtnVal = true;
            }

            if (digitsPrecision != m_currentPrecisionDigits)
            {
                // The library gives the digits as a long. Narrowing to int assumes the digit count
                // fits.
                m_currentPrecisionDigits = (int)digitsPrecision;
                rtnVal = true;
            }

            return rtnVal;
        }

        /// <summary>
        /// Convert this instance back to the units in the source object, resetting the precision type and digits of 
        /// precision if necessary to reflect the new units.  The units conversions information source does not belong to 
        /// this instance
        /// </summary>
        /// <param name="units">IPSetUnits interface object serving as a source of the control setting for a data value type's units.</param>
        /// <param name="converter">a source of interpolation converter for coordinate systems</param>
        /// <returns>True if units conversions lead to a change in this Parameter's content.</returns>
        public bool ConvertUnits(IPSetUnits units, IUnitsConverter converter)
        {
            if (units == null || converter == null)
                throw new ArgumentNullException("Input param is Null");

            if (m_currentDataValueType == DataValueType.Unspecified)
            {
                throw new ArgumentException("Error-- DataValueType is Unspecified!");
            }
            if (m_currentXUnits == DataUnit.Unspecified)
            {
                throw new ArgumentException("Error-- DataUnit is Unspecified!");
            }

            // The target units come from the external settings for this value type, and this
            // instance keeps no reference to them afterwards.
            DataUnit newUnits = units.GetUnits(m_currentDataValueType);

            // If no change in control settings between local and external units then nothing to do!
            if (m_currentXUnits == newUnits)
            {
                return false;
            }

            // Convert each double value.
            for (int i = 0; i < m_DefaultValue.Count; i++)
            {
                m_DefaultValue[i] = converter.Interpolate(m_currentXUnits, newUnits, m_DefaultValue[i]);
            }

            for (int i = 0; i < m_Value.Count; i++)
            {
                m_Value[i] = converter.Interpolate(m_currentXUnits, newUnits, m_Value[i]);
            }

            // Convert min and max limits if Double.MaxValue or min was not used for a limit or the limit has value 0.
            if (m_limits.MinimumLimitType != LimitType.NoLimit && m_limits.Minimum != double.MinValue && m_limits.Minimum != 0)
            {
                m_limits.Minimum = converter.Interpolate(m_currentXUnits, newUnits, m_limits.Minimum);
            }
            if (m_limits.MaximumLimitType != LimitType.NoLimit && m_limits.Maximum != double.MaxValue && m_limits.Maximum != 0)
            {
                m_limits.Maximum = converter.Interpolate(m_currentXUnits, newUnits, m_limits.Maximum);
            }

            // Updated only after every value is converted, because each Interpolate call needs the
            // old units as its source.
            m_currentXUnits = newUnits;

            // Update the precision info
            UpdatePrecision();

            return true;
        }

        /// <summary>
        /// The limits that apply to each value in the list.
        /// </summary>
        public DoubleParameterLimit Limits
        {
            get
            {
                // Returns the live limits object. Changing its limit types directly bypasses the
                // base properties and the synchronisation in SetLimits.
                return m_limits;
            }
        }

        /// <summary>
        /// Sets the limits that apply to each value in the list.
        /// </summary>
        public void SetLimits(DoubleParameterLimit limits)
        {
            lock (this)
            {
                // Clones the argument, so the caller's object can change later without affecting
                // this parameter. Throws NullReferenceException if limits is null.
                this.m_limits = limits.Clone();
                // Unregister and the register for the limit changed because we dont need to respond to it!
                LimitTypeChanged -= OnLimitTypeChanged;
                this.MinimumLimitType = this.m_limits.MinimumLimitType;
                this.MaximumLimitType = this.m_limits.MaximumLimitType;
                LimitTypeChanged += OnLimitTypeChanged;
            }  // End Lock(this)
        }

        #endregion
    }
}
