using System;
using System.Text;
using System.Xml;

namespace Agilent.MassSpectrometry.DataAnalysis
{

    /// <summary>
    /// An IParameter that stores a c# long
    /// </summary>
    [Serializable]
    public class LongParameter : Parameter, ILongParameter
    {
        /// <summary>File format version number</summary>
        private readonly int m_version;
        /// <summary>The current long value </summary>
        private long m_value;
        /// <summary>The default long value </summary>
        private long m_defaultValue;
        /// <summary>The limits </summary>
        private LongParameterLimit m_limits;
        /// <summary>The choices </summary>
        private long[] m_valueChoices;
        /// <summary>Whether or not the long is restricted to the array</summary>
        private bool m_restrictValue;

        private DataUnit m_currentXUnits;
        private DataValueType m_currentDataValueType;
		private DisplayPrecisionType m_currentPrecisionType;
		private int m_currentPrecisionDigits;



        /// <summary>
        /// Called when the limit type changed, updates the limit types of the limits
        /// </summary>
        protected void OnLimitTypeChanged()
        {
            // Keeps the limit object in step with the base class limit types, which IsValueValid
            // and LimitString read through m_limits.
            m_limits.MinimumLimitType = MinimumLimitType;
            m_limits.MaximumLimitType = MaximumLimitType;
        }

        /// <summary>
        /// Create a new LongParameter
        /// </summary>
        public LongParameter()
            : base(LimitType.None, LimitType.None)
        {
            m_value = 0;
            m_defaultValue = 0;
            m_limits = new LongParameterLimit();

            LimitTypeChanged = new LimitTypeChangedEvent(OnLimitTypeChanged);

            m_valueChoices = new long[0];
            m_restrictValue = false;
            m_currentXUnits = DataUnit.Unspecified;
            m_currentDataValueType = DataValueType.Unspecified;
			m_currentPrecisionType = DisplayPrecisionType.Unspecified;
			m_currentPrecisionDigits = 0;
        }

        /// <summary>
        /// Create a new LongParameter with the given initial and default values
        /// </summary>
        /// <param name="initialValue">The initial long value</param>
        /// <param name="defaultValue">The default long value</param>
        public LongParameter(long initialValue, long defaultValue)
            : base(LimitType.None, LimitType.None)
        {
            m_value = initialValue;
            m_defaultValue = defaultValue;
            m_limits = new LongParameterLimit();

            LimitTypeChanged = new LimitTypeChangedEvent(OnLimitTypeChanged);

            m_restrictValue = false;
            m_valueChoices = new long[0];
            m_currentXUnits = DataUnit.Unspecified;
            m_currentDataValueType = DataValueType.Unspecified;
			m_currentPrecisionType = DisplayPrecisionType.Unspecified;
			m_currentPrecisionDigits = 0;
        }
        

        public LongParameter(long initialValue
			                ,long defaultValue
			                ,DataValueType dataValueType
                            ,DataUnit units
                            ,DisplayPrecisionType precisionType
                            ,int digits
			                )
			: base(LimitType.None, LimitType.None)
		{
			m_value = initialValue;
			m_defaultValue = defaultValue;
			m_limits = new LongParameterLimit();

			LimitTypeChanged = new LimitTypeChangedEvent(OnLimitTypeChanged);
			m_restrictValue = false;
			m_valueChoices = new long[0];

			m_currentXUnits = units;
			m_currentDataValueType = dataValueType;
			m_currentPrecisionDigits = digits;
			m_currentPrecisionType = precisionType;
		}

        /// <summary>
        /// Create a new LongParameter with the given values and units, with unspecified precision
        /// </summary>
        public LongParameter(long initialValue, long defaultValue, DataValueType dataValueType, DataUnit units)
            : this(initialValue, defaultValue, dataValueType, units, DisplayPrecisionType.Unspecified, 0)
        {
        }

        /// <summary>
        /// Create a new LongParameter as a copy of the given parameter
        /// </summary>
        /// <param name="source">The LongParameter to copy</param>
        public LongParameter(LongParameter source)
        {
            // Do a deep copy to clone values rather than references
            CopyFrom((IParameter)source);
            LimitTypeChanged = new LimitTypeChangedEvent(OnLimitTypeChanged);
        }



        public override string ToString()
        {
            // The long is formatted as a double for display, so values beyond 2^53 lose precision
            // in the text. For example, 9007199254740993 shows as 9007199254740992.
            return BaseUtilities.FormatDouble(m_value,m_currentPrecisionType,m_currentPrecisionDigits, false);
        }

		//-------------------------------------------------------------------------
		// Methods for Conversion Support
		//-------------------------------------------------------------------------

		/// <summary>
		/// Write the class-specific values to the output XmlWriter.
		/// </summary>
		/// <param name="writer">The XmlWriter to output the data to</param>
		protected override void WriteSubClassXml(XmlWriter writer)
		{
			StringBuilder str = new StringBuilder();
			// The value is written through RecommendedFormat, but ReadSubClassXml parses it with
			// XmlConvert.ToInt64, so that format has to produce plain invariant integer text.
			str.AppendFormat(RecommendedFormat, Value);
			writer.WriteElementString("Value", str.ToString());

			// The limits are written as an element that ReadSubClassXml matches as "Limits" and
			// hands to ReadLongLimits.
			m_limits.WriteXml("", writer);

			writer.WriteElementString("XUnits", m_currentXUnits.ToString());
			writer.WriteElementString("DataValueType", m_currentDataValueType.ToString());
			writer.WriteElementString("PrecisionType", m_currentPrecisionType.ToString());
			// The StringBuilder is cleared so it can be reused for the precision digits.
			str.Length = 0;
			str.AppendFormat("{0}", m_currentPrecisionDigits);
			writer.WriteElementString("PrecisionDigits", str.ToString());
			// The default value is not written here, although ReadSubClassXml accepts a "Default"
			// element.
			writer.WriteElementString("ConversionSupport", m_conversionSupport.ToString());
		}

		/// <summary>
		/// Read the class-specific values from the input XmlReader
		/// </summary>
		/// <param name="reader">The XmlReader to read the data from</param>
		protected override void ReadSubClassXml(XmlReader reader)
		{
			// Elements not named below are skipped. Values not present in the XML keep what the
			// constructor or an earlier read set, and read values are not checked against the
			// limits.
			while (reader.Read())
			{
				if (reader.NodeType == XmlNodeType.Element)
				{
					if (!reader.IsStartElement()) continue;
					switch (reader.LocalName)
					{
						case "Value":
							// XmlConvert throws on text that is not a valid Int64, including
							// values out of range.
							m_value = XmlConvert.ToInt64(reader.ReadString());
							break;
						case "Default":
							m_defaultValue = XmlConvert.ToInt64(reader.ReadString());
							break;
						case "XUnits":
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
							// Call another method here, as Limits clash with XmlRoot and its accessor class
							ReadLongLimits(reader.ReadSubtree());
							break;
					}
				}
			}
		}
        // This need to be a method as it clashes with the XmlRoot class
        /// <summary>
        /// Used only in ReadSubClassXml, needed as Limits class clashes with XmlRoot class
        /// </summary>
        /// <param name="reader"></param>
        void ReadLongLimits(XmlReader reader)
        {
            // A subtree reader starts in the Initial state, so the first Read places it on the
            // Limits element. The loop below then moves on to its children.
            if (reader != null && reader.ReadState == ReadState.Initial)
                reader.Read(); // initialize XmlReader

            LimitType? limitType = null;

            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    if (!reader.IsStartElement()) continue;
                    switch (reader.LocalName)
                    {
                        case "Minimum":
                            // With no "type" attribute the existing limit type is kept and only
                            // the bound value is read.
                            limitType = GetLimitAttribute(reader);
                            if (limitType != null && m_limits.MinimumLimitType != limitType.Value)
                            {
                                m_limits.MinimumLimitType = limitType.Value;
                            }
                            // The limit type from the "type" attribute is set before ReadString,
                            // because ReadString moves the reader past the element and its
                            // attributes.
                            m_limits.Minimum = XmlConvert.ToInt64(reader.ReadString());
                            break;
                        case "Maximum":
                            limitType = GetLimitAttribute(reader);
                            if (limitType != null && m_limits.MaximumLimitType != limitType.Value)
                            {
                                m_limits.MaximumLimitType = limitType.Value;
                            }
                            m_limits.Maximum = XmlConvert.ToInt64(reader.ReadString());
                            break;
                    }
                }
            }
        }

        // This need to be a method as it clashes with the XmlRoot class
        LimitType? GetLimitAttribute(XmlReader reader)
        {
            LimitType? retVal = null;
            // Attributes can be read only while the reader is positioned on a node; in any other
            // state null is returned and the caller keeps the current limit type.
            if (reader != null && reader.ReadState == ReadState.Interactive)  // it's OK to modify if we are on a value node
            {
                string type = reader.GetAttribute("type");
                if (!string.IsNullOrEmpty(type))
                {
                    // An unknown attribute text makes Enum.Parse throw, which aborts the whole
                    // read.
                    retVal = (LimitType)Enum.Parse(typeof(LimitType), type);
                }
            }
            return retVal;
        }



        /// <summary>
        /// Create a copy of this parameter
        /// </summary>
        /// <returns>An IParameter copy of this LongParameter</returns>
        protected override IParameter MakeClone()
        {
            return new LongParameter(this);
        }

        /// <summary>
        /// Determines if the current setting of the LongParameter is consistent 
        /// with the defined limits of the parameter.
        /// </summary>
        public override bool Validate()
        {
            lock (this)
            {
                string message;
                bool isValid = IsValueValid(m_value, out message);
                if (isValid)
                {
                    IsValid = true;
                    ValidationMessage = string.Empty;
                }
                else
                {
                    IsValid = false;
                    ValidationMessage = message;
                }

                return isValid;
            }
        }

        /// <summary>
        /// Description of the limits
        /// </summary>
        /// <param name="withType">Whether or not to use the type </param>
        /// <returns>A description of the limits</returns>
        public override string LimitString(bool withType)
        {
            lock (this)
            {
                LimitType min = m_limits.MinimumLimitType;
                LimitType max = m_limits.MaximumLimitType;

                StringBuilder limitString = new StringBuilder();
                if (withType)
                {
                    limitString.Append(Resources.integer);
                }

                StringBuilder limitStringFormat = new StringBuilder();
                limitStringFormat.Length = 0;

                switch (min)
                {
                    case LimitType.Inclusive:
                        limitStringFormat.Append(" >= {0:G}");
                        limitString.AppendFormat(limitStringFormat.ToString(), m_limits.Minimum);
                        break;
                    case LimitType.Exclusive:
                        limitStringFormat.Append(" > {0:G}");
                        limitString.AppendFormat(limitStringFormat.ToString(), m_limits.Minimum);
                        break;
                    default:
                        break;
                }

                if (min != LimitType.None && max != LimitType.None)
                {
                    limitString.Append(Resources.and);
                }

                limitStringFormat.Length = 0;
                switch (max)
                {
                    case LimitType.Inclusive:
                        limitStringFormat.Append(" <= {0:G}");
                        limitString.AppendFormat(limitStringFormat.ToString(), m_limits.Maximum);
                        break;
                    case LimitType.Exclusive:
                        limitStringFormat.Append(" < {0:G}");
                        limitString.AppendFormat(limitStringFormat.ToString(), m_limits.Maximum);
                        break;
                    default:
                        break;
                }

                return limitString.ToString();
            }
        }

        /// <summary>
        /// Determines equality between this LongParameter and the other object
        /// </summary>
        /// <param name="other">An IParameter to compare this LongParameter to</param>
        /// <returns>True if the parameters are equal,
        /// false if the other paramter is not an LongParameter or is different to this one</returns>
        public override bool Equals(IParameter other)
        {
            lock (this)
            {
                // A non-LongParameter gives null and so false, even when it implements
                // ILongParameter.
                return Equals((ILongParameter)(other as LongParameter));
            }
        }

        /// <summary>
        /// Copies the source parameter into this one
        /// </summary>
        /// <param name="source">An IParameter to copy into this one.
        /// Must be an LongParameter</param>
        /// <exception cref="System.ArgumentException">Thrown if the parameter is not an LongParameter</exception>
        public override void CopyFrom(IParameter source)
        {
            lock (this)
            {
                LongParameter sourceParam = source as LongParameter;
                if (sourceParam == null)
                {
                    throw new ArgumentException("Source parameter was not of type LongParameter");
                }

                m_value = sourceParam.m_value;
                m_defaultValue = sourceParam.m_defaultValue;

                // Use Clone here as don't want to keep reference
                m_limits = sourceParam.m_limits.Clone();
                m_restrictValue = sourceParam.RestrictValueToChoices;
                // The choices are cloned, so the source and the copy do not share an array.
                m_valueChoices = (long[])sourceParam.ValueChoices.Clone();
                m_currentXUnits = sourceParam.m_currentXUnits;
                m_currentDataValueType = sourceParam.m_currentDataValueType;
                m_currentPrecisionDigits = sourceParam.m_currentPrecisionDigits;
                m_currentPrecisionType = sourceParam.m_currentPrecisionType;

                // The base copy runs last, after all of this class's fields are set.
                base.CopyFrom(source);
            }
        }

        /// <summary>
        /// The current value, as a long
        /// </summary>
        protected override object ValueObject
        {
            get { return m_value; }
        }

        /// <summary>
        /// The default value, as a long
        /// </summary>
        protected override object DefaultValueObject
        {
            get { return m_defaultValue; }
        }

        /// <summary>
        /// Method used to set the current value to the default value.
        /// </summary>
        public override void SetToDefault()
        {
            // The default is copied without validation and without raising the value change event,
            // unlike the Value setter.
            m_value = m_defaultValue;
        }

        /// <summary>
        /// Gets the default value as a string
        /// </summary>
        public override string DefaultValueString
        {
            get
            {
                return BaseUtilities.FormatDouble(m_defaultValue
                                , m_currentPrecisionType
		                        , m_currentPrecisionDigits
		                        , false);
            }
        }

        /// <summary>
        /// Gets the units used by this parameter
        /// </summary>
        /// <param name="abbreviate">True to use an abbreviated unit string.
        /// For example: "cts" for "counts"</param>
        /// <returns>The unit string used by this parameter</returns>
        public override string GetUnitString(bool abbreviate)
        {
            string unitString;
            if (abbreviate)
            {
                unitString = BaseUtilities.GetEnumString(this.m_currentXUnits
                            , this.m_currentDataValueType
                            , StringType.Abbreviation
                            , StringCasing.Unchanged
                            , true);//pluralize
            }
            else
            {
                unitString = BaseUtilities.GetEnumString(this.m_currentXUnits
                            , this.m_currentDataValueType
                            , StringType.Description
                            , StringCasing.Unchanged
                            , true);//pluralize
            }
            return unitString;
        }

        /// <summary>
        /// Gets and sets an array of the possible values if the value must be chosen from an array
        /// Valid only when RestrictValueToChoices is true
        /// </summary>
        public long[] ValueChoices
        {
            get { return m_valueChoices; }
            set { m_valueChoices = value; }
        }

        /// <summary>
        /// Gets and sets whether or not the value should be restricted to the choices defined in ValueChoices
        /// </summary>
        public bool RestrictValueToChoices
        {
            get { return m_restrictValue; }
            set { m_restrictValue = value; }
        }



        /// <summary>
        /// Determine if a value is a valid value for this parameter
        /// given the parameters limits.
        /// </summary>
        /// <param name="value">The proposed value of this parameter.</param>
        /// <returns>True if the proposed value is a valid value for parameter, 
        /// false otherwise</returns>
        public bool IsValueValid(long value)
        {
            string message;
            return IsValueValid(value, out message);
        }

        /// <summary>
        /// Determine if a value is a valid value for this parameter
        /// given the parameters limits.
        /// </summary>
        /// <param name="value">The proposed value of this parameter.</param>
        /// <param name="errorMessage">Description of why this parameter was invalid</param>
        /// <returns>True if the proposed value is a valid value for parameter, 
        /// false otherwise</returns>
        private bool IsValueValid(long value, out string errorMessage)
        {
            errorMessage = string.Empty;
            StringBuilder srErrorMessage = new StringBuilder();

            bool retValue = true;
            // With RestrictValueToChoices set and an empty choice list, every value is rejected.
            if (RestrictValueToChoices)
            {
                retValue = false;
                for (int i = 0; i < ValueChoices.Length; i++)
                {
                    if (value == ValueChoices[i])
                    {
                        retValue = true;
                        break;
                    }
                }
                if (!retValue)
                {
                    srErrorMessage.AppendFormat(Resources.ValueNotListed, value);
                }
            }

            // The bound check runs even when the choice check has failed, so both messages can be
            // built into one text.
            bool retVal2 = true;
            switch(m_limits.MinimumLimitType)
            {
                case LimitType.Inclusive:
                    // Inclusive allows the bound itself. For example, with minimum 5, the value 5
                    // passes; with an Exclusive minimum of 5 it fails.
                    if (value < m_limits.Minimum) retVal2 = false;
                    break;
                case LimitType.Exclusive:
                    if(value <= m_limits.Minimum) retVal2 = false;
                    break;
            }
            switch(m_limits.MaximumLimitType)
            {
                case LimitType.Inclusive:
                    if (value > m_limits.Maximum) retVal2 = false;
                    break;
                case LimitType.Exclusive:
                    if (value >= m_limits.Maximum) retVal2 = false;
                    break;
            }
            if(!retVal2)
            {
                srErrorMessage.Append(Resources.Value_must_be);
                srErrorMessage.Append(LimitString(true));
            }
            errorMessage = srErrorMessage.ToString();
            return retValue && retVal2;
        }

        /// <summary>
        /// Gets LongParameterLimit representing limits of valid values for this parameter
        /// </summary>
        public LongParameterLimit Limits
        {
            get { return m_limits; }
        }

        /// <summary>
        /// Set the limits on this parameter
        /// </summary>
        /// <param name="limits">The limits to set</param>
        public void SetLimits(LongParameterLimit limits)
        {
            lock (this)
            {
                // The limits are cloned, so later changes to the caller's LongParameterLimit
                // object do not reach this parameter.
                m_limits = limits.Clone();

                // Detach the handler while copying the limit types into the base, so the base's
                // change notification does not call OnLimitTypeChanged and write the same values
                // back into the limits just cloned.
                LimitTypeChanged -= new LimitTypeChangedEvent(OnLimitTypeChanged);
                MinimumLimitType = m_limits.MinimumLimitType;
                MaximumLimitType = m_limits.MaximumLimitType;
                // Reattach the handler so later changes to MinimumLimitType or MaximumLimitType on
                // this parameter are pushed into m_limits again.
                LimitTypeChanged += new LimitTypeChangedEvent(OnLimitTypeChanged);
            }
        }

        /// <summary>
        /// Gets or sets the current value of the parameter after validation
        /// </summary>
        /// <exception cref="System.ArgumentException">thrown if the value is not valid</exception>
        public long Value
        {
            get { return m_value; }
            set
            {
                lock (this)
                {
                    // first validate the value
                    if (IsValueValid(value))
                    {
                        m_value = value;
                        // The change event is raised only after m_value is stored, so handlers
                        // read the new value.
                        RaiseValueChangeEvent();
                    }
                    else
                    {
                        StringBuilder msg = new StringBuilder(Resources.Value_must_be);
                        msg.Append(LimitString(true));
                        ValidationMessage = msg.ToString();
                        throw new ArgumentException(msg.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the default value or this parameter after validation.
        /// </summary>
        /// <exception cref="System.ArgumentException">thrown if the value is not valid</exception>
        public long DefaultValue
        {
            get { return m_defaultValue; }
            set
            {
                lock (this)
                {
                    // first validate the value
                    if (IsValueValid(value))
                    {
                        m_defaultValue = value;
                    }
                    else
                    {
                        StringBuilder msg = new StringBuilder(Resources.Default_value_must_be);
                        msg.Append(LimitString(true));
                        ValidationMessage = msg.ToString();
                        throw new ArgumentException(msg.ToString());
                    }
                }
            }
        }

        public bool ConvertUnits(IPSetUnits units, IUnitsConverter converter)
        {
            // Throws before any state is touched, so a failed call leaves the parameter unchanged.
            if (units == null || converter == null)
            {
                throw new System.ArgumentNullException("Input param is Null");
            }

            if (m_currentDataValueType == DataValueType.Unspecified)
            {
                throw new System.ArgumentException("DataValueType is Unspecified!");
            }
            if (m_currentXUnits == DataUnit.Unspecified)
            {
                throw new System.ArgumentException("DataUnit is Unspecified!");
            }

            DataUnit newUnits = units.GetUnits(m_currentDataValueType);

            //only 'Time' for now
            if (m_currentDataValueType != DataValueType.Time)
            {
                return false;
            }
            
            // Returns false when the new unit set gives no unit for this value type, or when the
            // unit is already in use, so nothing is rewritten.
            if (newUnits == DataUnit.Unspecified
                || m_currentXUnits == newUnits)
            {
                return false;
            }

            // do conversion
            m_defaultValue = converter.Convert(this.m_currentXUnits, newUnits, this.m_defaultValue);
            this.m_value = converter.Convert(this.m_currentXUnits, newUnits, this.m_value);
            // Choices are converted only while RestrictValueToChoices is true; a stored but unused
            // choice list keeps its old units.
            if (m_restrictValue)
            {
                for (int i = 0; i < m_valueChoices.Length; ++i)
                {
                    // The array is changed in place, so any caller that holds the array returned
                    // by ValueChoices sees the converted values too.
                    m_valueChoices[i] = converter.Convert(this.m_currentXUnits, newUnits, m_valueChoices[i]);
                }
            }
            // A minimum of long.MinValue or zero is left unconverted, so an open or zero bound
            // stays open or zero in the new units.
            if (m_limits.MinimumLimitType != LimitType.None && m_limits.Minimum != long.MinValue
                && m_limits.Minimum != 0)
            {
                m_limits.Minimum = converter.Convert(this.m_currentXUnits, newUnits, m_limits.Minimum);
            }
            // A maximum of long.MaxValue or zero is left unconverted; the same rule as for the
            // minimum.
            if (m_limits.MaximumLimitType != LimitType.None && m_limits.Maximum != long.MaxValue
                && m_limits.Maximum != 0)
            {
                m_limits.Maximum = converter.Convert(this.m_currentXUnits, newUnits, m_limits.Maximum);
            }
            // The units are updated only after every conversion above, because each Convert call
            // reads m_currentXUnits as the source unit.
            m_currentXUnits = newUnits;
            // The return value of UpdatePrecision is ignored; ConvertUnits returns true once the
            // units have changed.
            UpdatePrecision();
            return true;
        }

        public bool UpdatePrecision()
        {
            if (m_currentDataValueType == DataValueType.Unspecified)
            {
                throw new ArgumentException("Error-- DataValueType is Unspecified!");
            }
            if (m_currentXUnits == DataUnit.Unspecified)
            {
                throw new ArgumentException("Error-- DataUnit is Unspecified!");
            }

            bool valueChanged = false;
            // When the library has no entry for this type and unit, the display falls back to
            // Unspecified precision with 1 digit.
            IPrecisionInfo precision = PrecisionLibrary.GetPrecision(m_currentDataValueType, m_currentXUnits);
            // try to get retained values
            DisplayPrecisionType newPrecisionType = DisplayPrecisionType.Unspecified;
            // This is a long only to hold precision.Digits; it is narrowed to int when stored.
            long newPrecisionDigits = 1;
            if (precision != null)
            {
                newPrecisionType = precision.PrecisionType;
                newPrecisionDigits = precision.Digits;
            }

  
            if (newPrecisionType != m_currentPrecisionType)
            {
                m_currentPrecisionType = newPrecisionType;
                valueChanged = true;
            }
            if (newPrecisionDigits != m_currentPrecisionDigits)
            {
                m_currentPrecisionDigits = (int)newPrecisionDigits;
                valueChanged = true;
            }

            return valueChanged;
        }

        #region ILongParameter Members

        /// <summary>
        /// Determines equality between this LongParameter and the other object
        /// </summary>
        /// <param name="other">An ILongParameter to compare this LongParameter to</param>
        /// <returns>True if the parameters are equal,
        /// false if the other paramter is not an LongParameter or is different to this one</returns>
        public bool Equals(ILongParameter other)
        {
            if (other == null)
            {
                return false;
            }

            // Value, default and limits are compared through the interface. Units, value type and
            // precision are compared only when the other object is a LongParameter, and the
            // choices list is never compared.
            if (m_value != other.Value)
                return false;

            if (m_defaultValue != other.DefaultValue)
                return false;

            if (!m_limits.Equals(other.Limits))
                return false;

            if (!base.Equals((IParameter)other))
                return false;

            LongParameter lp = other as LongParameter;
            if (lp != null)
            {
                if (m_currentXUnits != lp.m_currentXUnits)
                     return false;
                if (m_currentDataValueType != lp.m_currentDataValueType)
                     return false;
                if (m_currentPrecisionType != lp.m_currentPrecisionType)
					 return false;
				if (m_currentPrecisionDigits != lp.m_currentPrecisionDigits)
					 return false;
            }
            
            return true;
        }

        /// <summary>
        /// Create a copy of this parameter as an ILongParameter object.
        /// </summary>
        /// <returns>An ILongParameter copy of this LongParameter</returns>
        public ILongParameter Clone()
        {
            return MakeClone() as ILongParameter;
        }

        /// <summary>
        /// Determines if the values of the current parameter and the passed parameter are equal
        /// </summary>
        /// <param name="other">The other parameter to compare to</param>
        /// <returns>true if the current values are equal, false otherwise</returns>
        public bool ValueEquals(IParameter other)
        {
            if (other != null)
            {
                ILongParameter p = other as ILongParameter;
                if (p != null)
                {
                    // Any ILongParameter is accepted here, which is looser than
                    // Equals(IParameter).
                    return m_value.Equals((Int64)p.Value);
                }
            }

            return false;
        }

        #endregion
    }
}
