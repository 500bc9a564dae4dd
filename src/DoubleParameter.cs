using System;
using System.Text;
using System.Xml;
using System.Globalization;

namespace Agilent.MassSpectrometry.DataAnalysis
{
	/// <summary>
	/// DoubleParameter is a <see cref="Parameter"/> that stores a <see cref="double"/> datum. It adds 
	/// properties that allow the client to set the units and the display precision. It also has features
	/// that allow the set of <see cref="Parameter.ValueChoices"/> to be restricted.
	/// </summary>
	[Serializable]
	public class DoubleParameter : Parameter, IDoubleParameter
	{
		private readonly int m_version; // original version of the format

		private double m_value; // the value of the parameter
		private double m_defaultValue; // the default value of the parameter
		private DoubleParameterLimit m_limits; // the limit specification
		private double[] m_valueChoices; // the current value choices
		private bool m_restrictValue; // whether or not the parameter value is restricted
		private DataUnit m_currentXUnits; // the x units of the current state
		private DataValueType m_currentDataValueType;
		private DisplayPrecisionType m_currentPrecisionType; // the precision type of the current state
		private int m_currentPrecisionDigits; // the precision digits of the current state


		/// <summary>
		/// When the limit type is changed, the associated limit specification changes as well.
		/// </summary>
		/// <remarks>
		/// This allows the client to set the limit types without needing to worry about this detail.
		/// </remarks>
		protected void OnLimitTypeChanged()
		{
			m_limits.MinimumLimitType = this.MinimumLimitType;
			m_limits.MaximumLimitType = this.MaximumLimitType;
		}

		/// <summary>
		/// Constructor for DoubleParameter.
		/// </summary>
		public DoubleParameter()
			: base(LimitType.UnLimited, LimitType.UnLimited)
		{
			this.m_value = 0.0;
			this.m_defaultValue = 0.0;
			// Each instance owns a new limit object, which starts unlimited to match the base
			// constructor.
			this.m_limits = new DoubleParameterLimit();
			// The handler keeps m_limits' limit types in step whenever the base limit types are
			// changed.
			this.LimitTypeChanged = new LimitTypeChangedEvent(OnLimitTypeChanged);

			// default small precision
			this.m_currentXUnits = DataUnit.Unspecified;
			this.m_currentDataValueType = DataValueType.Unspecified;
			this.m_currentPrecisionType = DisplayPrecisionType.Unspecified;
			this.m_currentPrecisionDigits = 2;
		}

		/// <summary>
		/// Constructor specifying the initial and default values.
		/// </summary>
		/// <param name="initialValue"> the value with which to initialize the parameter. </param>
		/// <param name="defaultValue"> the default value of the parameter. </param>
		/// <remarks>
		/// This constructor simplifies the creation of parameters where only the value and the default value are needed.
		/// The initial value is not restricted or restrictable.
		/// </remarks>
		public DoubleParameter(double initialValue, double defaultValue)
			: base(LimitType.UnLimited, LimitType.UnLimited)
		{
			this.m_value = initialValue;
			this.m_defaultValue = defaultValue;
			this.m_limits = new DoubleParameterLimit();
			this.LimitTypeChanged = new LimitTypeChangedEvent(OnLimitTypeChanged);

			// default small precision
			this.m_currentXUnits = DataUnit.Unspecified;
			this.m_currentDataValueType = DataValueType.Unspecified;
			this.m_currentPrecisionDigits = 2;
			this.m_currentPrecisionType = DisplayPrecisionType.Unspecified;
		}

		/// <summary>
		/// Constructor specifying the initial, default values and current units.
		/// </summary>
		/// <param name="initialValue"> The value with which to initialize the parameter. </param>
		/// <param name="defaultValue"> The default value of the parameter.</param>
		/// <param name="dataValueType"> The <see cref="ValueType"/> of the current state.</param>
		/// <param name="units"> The appropriate <see cref="DataUnit"/> for the current state. </param>
		public DoubleParameter(double initialValue, double defaultValue, DataValueType dataValueType, DataUnit units)
			: base(LimitType.UnLimited, LimitType.UnLimited)
		{
			this.m_value = initialValue;
			this.m_defaultValue = defaultValue;
			this.m_limits = new DoubleParameterLimit();
			this.LimitTypeChanged = new LimitTypeChangedEvent(OnLimitTypeChanged);

			// default small precision
			this.m_currentXUnits = units;
			this.m_currentDataValueType = dataValueType;
			this.m_currentPrecisionDigits = 2;
			this.m_currentPrecisionType = DisplayPrecisionType.Unspecified;
		}

		/// <summary>
		/// Constructor specifying the initial, default values and current units, precision type and precision digits.
		/// </summary>
		/// <param name="initialValue"> The value with which to initialize the parameter.</param>
		/// <param name="defaultValue"> The default value of the parameter.</param>
		/// <param name="dataValueType"> The <see cref="ValueType"/> of the current state.</param>
		/// <param name="units"> The appropriate <see cref="DataUnit"/> for the current state.</param>
		/// <param name="precisionType"> The <see cref="DisplayPrecisionType"/> for the current state.</param>
		/// <param name="digits"> The precision digits for the current state.</param>
		public DoubleParameter(double initialValue, double defaultValue, DataValueType dataValueType, DataUnit units, DisplayPrecisionType precisionType, int digits)
			: base(LimitType.UnLimited, LimitType.UnLimited)
		{
			this.m_value = initialValue;
			this.m_defaultValue = defaultValue;
			this.m_limits = new DoubleParameterLimit();
			this.LimitTypeChanged = new LimitTypeChangedEvent(OnLimitTypeChanged);

			// default small precision
			this.m_currentXUnits = units;
			this.m_currentDataValueType = dataValueType;
			this.m_currentPrecisionDigits = digits;
			this.m_currentPrecisionType = precisionType;
		}

		/// <summary>
		/// Copy constructor.
		/// </summary>
		/// <param name="source"> the source parameter to copy.</param>
		public DoubleParameter(DoubleParameter source)
		{
			// The base constructor runs without limit types, and CopyFrom then fills every field
			// from the source.
			CopyFrom(source);
			this.LimitTypeChanged = new LimitTypeChangedEvent(OnLimitTypeChanged);
		}


		/// <summary>
		/// Get/Set the current precision digits.
		/// </summary>
		public int CurrentPrecisionDigits
		{
			get { return m_currentPrecisionDigits; }
			set { m_currentPrecisionDigits = value; }
		}

		/// <summary>
		/// Serialize the parameter to an XML format.
		/// </summary>
		/// <param name="writer">The writer that will write the XML output.</param>
		protected override void WriteSubClassXml(XmlWriter writer)
		{
			StringBuilder tempstr = new StringBuilder();

			NumberFormatInfo nfi = NumberFormatInfo.InvariantInfo;

			// The "R" format with the invariant culture writes a string that parses back to the
			// same double whatever the machine locale is.
			tempstr.AppendFormat(RecommendedFormat, m_value.ToString("R", nfi));
			writer.WriteElementString("Value", tempstr.ToString());

			// The limits write their own elements into the same parent element, using an empty
			// prefix.
			m_limits.WriteXml("", writer);

			writer.WriteElementString("XUnits", m_currentXUnits.ToString());
			writer.WriteElementString("DataValueType", m_currentDataValueType.ToString());
			writer.WriteElementString("PrecisionType", m_currentPrecisionType.ToString());

			tempstr.Length = 0;
			tempstr.AppendFormat("{0}", m_currentPrecisionDigits);
			writer.WriteElementString("PrecisionDigits", tempstr.ToString());
			writer.WriteElementString("ConversionSupport", m_conversionSupport.ToString());
		}

		/// <summary>
		/// Create a parameter of this type from the XML <paramref name="reader"/> format.
		/// </summary>
		/// <param name="reader">The <see cref="XmlReader"/> that will read the XML data.</param>
		protected override void ReadSubClassXml(XmlReader reader)
		{
			// This reads to the end of the reader's content. Unknown elements are ignored, and any
			// missing element leaves its field at the value it had before.
			while (reader.Read())
			{

				if ((reader.NodeType == XmlNodeType.Element) && reader.IsStartElement())
				{
					switch (reader.LocalName)
					{
						case "Value":
							// XmlConvert parses culture-invariantly, which matches the invariant
							// "R" text written above. Malformed text throws a FormatException.
							m_value = XmlConvert.ToDouble(reader.ReadString());
							break;
						case "Default":
							m_defaultValue = XmlConvert.ToDouble(reader.ReadString());
							break;
						case "XUnits":
							// Enum.Parse throws if the stored name is not a member of the current
							// enum.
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

		/// <summary>
		/// Evaluates a <see cref="value"/> against the limits, returning true if it is valid.
		/// </summary>
		/// <param name="value">The value to test.</param>
		/// <param name="errorMessage">A string with the errors that were found during the evaluation if the value is invalid or empty.</param>
		/// <returns>True if the value is valid.</returns>
		private bool IsValueValid(double value, out string errorMessage)
		{
			errorMessage = string.Empty;

			StringBuilder errStringBuilder = new StringBuilder(); // to build the errors
			bool bChoicesOK = true; // true if the choices are OK, or if they don't matter

			// if the value must be chosen from a valid set, check to see if it is in the set
			if (RestrictValueToChoices)
			{
				bChoicesOK = false;
				for (int i = 0; i < ValueChoices.Length; i++)
					if (value == ValueChoices[i])
					{
						bChoicesOK = true;
						break;
					}

				if (!bChoicesOK)
					errStringBuilder.AppendFormat(Resources.ValMustBeAllowedVal, value);
			}

			// check the range
			bool bInRange = true;

			// An exclusive bound rejects the bound itself: with an exclusive minimum of 0, a value
			// of 0 fails, while with an inclusive minimum of 0 it passes.
			switch (m_limits.MinimumLimitType)
			{
				case LimitType.Inclusive:
					if (value < m_limits.Minimum) bInRange = false;
					break;
				case LimitType.Exclusive:
					if (value <= m_limits.Minimum) bInRange = false;
					break;
				case LimitType.UnLimited:
					break;
			}

			// check maximum range
			switch (m_limits.MaximumLimitType)
			{
				case LimitType.Inclusive:
					if (value > m_limits.Maximum) bInRange = false;
					break;
				case LimitType.Exclusive:
					if (value >= m_limits.Maximum) bInRange = false;
					break;
				case LimitType.UnLimited:
					break;
			}

			// if either fails, mark it invalid
			if (!bInRange)
				errStringBuilder.AppendFormat(Resources.ValMustBe, LimitString(true));

			errorMessage = errStringBuilder.ToString(); // set the error string
			// The non-short-circuit & is used. Both flags have already been computed, so the
			// result is false if either check failed.
			return bChoicesOK & bInRange;
		}

		/// <summary>
		/// Returns a nicely formatted string with the parameter's value and units.
		/// </summary>
		/// <returns>The nicely formatted string with the parameter's value and units.</returns>
		/// <remarks>The <see cref="Parameter.ToString"/> is called for 
		/// internatioalization and localization purposes.</remarks>
		public override string ToString()
		{
			return BaseUtilities.FormatDouble(this.m_value, m_currentPrecisionType, m_currentPrecisionDigits, false);
		}

		/// <summary>
		/// Returns a nicely formatted string with the parameter's value and units, with the units 
		/// translated to the current user interface language.
		/// </summary>
		/// <returns>The string.</returns>
		public string ToUIString()
		{
			return BaseUtilities.FormatDouble(this.m_value, m_currentPrecisionType, m_currentPrecisionDigits, true);
		}

		/// <summary>
		/// Returns a nicely formatted string with the parameter's value and units, but with 3 extra digits since these additional
		/// digits are statistically significant in many cases.
		/// </summary>
		public string ExtendedUIString
		{
			get
			{
				// The digits are widened by 3 only for this one formatting call and then put back.
				// For example, 2 digits formats with 5, and the parameter still reports 2
				// afterwards.
				m_currentPrecisionDigits += 3;
				string s = ToUIString();
				m_currentPrecisionDigits -= 3;
				return s;
			}
		}

		/// <summary>
		/// A factory method for cloning a DoubleParameter.
		/// </summary>
		/// <returns>A the cloned <see cref="IParameter"/>.</returns>
		protected override IParameter MakeClone()
		{
			return new DoubleParameter(this);
		}

		/// <summary>
		/// Validates the value within limits.
		/// </summary>
		/// <returns>True if the parameter is valid.</returns>
		public override bool Validate()
		{
			// The validation message is built from the limit text only, not from the detailed
			// message that IsValueValid produces.
			bool ret = IsValueValid(this.m_value);

			// if we pass the checks, return true and set the error message to empty
			if (ret)
			{
				IsValid = true;
				m_validationMessage = string.Empty;
			}
			else // otherwise for for one of the range fails, and alert the user
			{
				IsValid = false;
				StringBuilder strrange = new StringBuilder(Resources.Value_must_be);
				strrange.Append(LimitString(true));
				m_validationMessage = strrange.ToString();
			}

			return ret;
		}

		/// <summary>
		/// Gets the range of values for this parameter as a string.
		/// </summary>
		/// <param name="withType">True to include a sentence about the datatype; false (the default) to just list the options.</param>
		/// <returns>A string indicating those values allowed for this parameter.</returns>
		/// <remarks>If no range is explicitly enforced, the maximum amount that can be stored in the
		/// parameter value will be specified.</remarks>
		public override string LimitString(bool withType)
		{
			// This writes the bounds with "G" formatting. For example, an inclusive minimum of 0
			// and an exclusive maximum of 10 give " >= 0", then the "and" text, then " < 10". With
			// neither bound set, the result holds only the optional type text.
			lock (this)
			{
				LimitType lt1 = m_limits.MinimumLimitType;
				LimitType lt2 = m_limits.MaximumLimitType;

				StringBuilder strtemp = new StringBuilder(); // to comprise the range temporarily
                if (withType)
                {
                    strtemp.Append(Resources.A_number);
                }

                StringBuilder strtype = new StringBuilder(); // the tempstr for the limit type
                strtype.Length = 0;
                switch (lt1)
                {
                    case LimitType.Inclusive:
                        strtype.Append(" >= {0:G}");
                        strtemp.AppendFormat(strtype.ToString(), m_limits.Minimum);
                        break;
                    case LimitType.Exclusive:
                        strtype.Append(" > {0:G}");
                        strtemp.AppendFormat(strtype.ToString(), m_limits.Minimum);
                        break;
                    case LimitType.UnLimited:
                        break;
                }

				// if either limit type is UnLimited, the 'and' is not needed
				if ((lt1 != LimitType.UnLimited) && (lt2 != LimitType.UnLimited))
				{
					strtemp.Append(Resources.and);
				}

				// reuse the tempstr for the limit type
				strtype.Length = 0;
				switch (lt2)
				{
					case LimitType.Inclusive:
						strtype.Append(" <= {0:G}");
						strtemp.AppendFormat(strtype.ToString(), m_limits.Maximum);
						break;
					case LimitType.Exclusive:
						strtype.Append(" < {0:G}");
						strtemp.AppendFormat(strtype.ToString(), m_limits.Maximum);
						break;
					case LimitType.UnLimited:
						break;
				}

				return strtemp.ToString();
			}
		}

		/// <summary>
		/// Tests this DoubleParameter for equality to another <see cref="IParameter"/>.
		/// </summary>
		/// <param name="other">The other parameter.</param>
		/// <returns>True if the parameter is equal.</returns>
		public override bool Equals(IParameter other)
		{
			lock (this)
			{
				// A parameter that is not a DoubleParameter casts to null, and the typed Equals
				// returns false for null.
				return this.Equals((IDoubleParameter)(other as DoubleParameter));
			}
		}

		/// <summary>
		/// Returns a nicely formatted string of the parameter's value and units, but with 3 extra digits since these additional
		/// digits are statistically significant in many cases.
		/// </summary>
		public override string ExtendedValueString
		{
			get
			{
				// This works the same way as ExtendedUIString: ValueString sees 3 extra digits,
				// and the field is restored before returning.
				m_currentPrecisionDigits += 3;
				string s = this.ValueString;
				m_currentPrecisionDigits -= 3;
				return s;
			}
		}

		/// <summary>
		/// Copies the contents of the source parameter to this one.
		/// </summary>
		/// <param name="source">The source parameter to copy.</param>
		public override void CopyFrom(IParameter source)
		{
			lock (this)
			{
				DoubleParameter other = source as DoubleParameter;
				// Copying from any other parameter type is rejected. This also covers the copy
				// constructor.
				if (other == null)
					throw new ArgumentException(Resources.SourceParameter_Not_Of_Type_DoubleParameter);

				m_value = other.m_value;
				m_defaultValue = other.m_defaultValue;
				// The limits are cloned so the copy and the source never share one
				// DoubleParameterLimit, because ConvertUnits rescales it in place.
				m_limits = other.m_limits.Clone();
				m_restrictValue = other.RestrictValueToChoices;
				m_valueChoices = (double[])(other.ValueChoices.Clone()); // use the array notation to avoid ambiguity
				m_currentXUnits = other.m_currentXUnits;
				m_currentDataValueType = other.m_currentDataValueType;
				m_currentPrecisionDigits = other.m_currentPrecisionDigits;
				m_currentPrecisionType = other.m_currentPrecisionType;

				// The base state is copied last, after all of this type's fields are set.
				base.CopyFrom(source);
			}
		}

		/// <summary>
		/// Returns a boxed value of the parameter's current value.
		/// </summary>
		protected override object ValueObject
		{
			get { return this.m_value; }
		}

		/// <summary>
		/// Returns a boxed value of the parameter's current default value.
		/// </summary>
		protected override object DefaultValueObject
		{
			get { return this.m_defaultValue; }
		}

		/// <summary>
		/// Sets the parameter value to the default value.
		/// </summary>
		public override void SetToDefault()
		{
			// This assigns the value directly, without validation or a change event, so a default
			// that predates a limit change is restored as is.
			this.m_value = this.m_defaultValue;
		}

		/// <summary>
		/// Return the default value as a string.
		/// </summary>
		public override string DefaultValueString
		{
			get { return BaseUtilities.FormatDouble(this.m_defaultValue, m_currentPrecisionType, m_currentPrecisionDigits, false); }
		}

		/// <summary>
		/// Returns the units of the current setting as a string.
		/// </summary>
		/// <param name="abbreviate">True to get an abbreviated string such as 'mph', false to return a longer format.</param>
		/// <returns>The units string.</returns>
		public override string GetUnitString(bool abbreviate)
		{
			string unitStr;
			if (abbreviate)
			{
				unitStr = BaseUtilities.GetEnumString(this.m_currentXUnits, this.m_currentDataValueType, StringType.Abbreviated, StringCasing.Sentence, true);
			}
			else
			{
				unitStr = BaseUtilities.GetEnumString(this.m_currentXUnits, this.m_currentDataValueType, StringType.FullyExpanded, StringCasing.Sentence, true);
			}
			return unitStr;
		}

		/// <summary>
		/// Returns or sets the set of values allowed for this parameter. If this parameter does not support
		/// restricted choices, the set returned is always empty and cannot be set.
		/// </summary>
		public double[] ValueChoices
		{
			// A new empty array is returned on every read, so callers cannot alter any stored
			// choices through this property.
			get { return new double[0]; }
			set { /* do nothing */}
		}

		/// <summary>
		/// Returns or sets a value indicating whether this parameter may accept any value or be restricted
		/// only to the values that are also in the <see cref="ValueChoices"/> set. If this paramter doesn't support
		/// restricted choices, this property will always return false and cannot be set.
		/// </summary>
		public bool RestrictValueToChoices
		{
			get { return false; }
			set { /* do nothing */}
		}

		/// <summary>
		/// Returns the limits for this instance of the parameter.
		/// </summary>
		public DoubleParameterLimit Limits
		{
			get { return m_limits; }
		}

		/// <summary>
		/// Sets the limits for this instance without impacting the instance's value.
		/// </summary>
		/// <param name="limits">The new limits.</param>
		public void SetLimits(DoubleParameterLimit limits)
		{
			lock (this)
			{
				// The limits are cloned so that later edits to the caller's object do not change
				// this parameter, and the current value is not rechecked against the new limits.
				m_limits = limits.Clone();
				// The handler is detached so that OnLimitTypeChanged does not run while the base
				// limit types are brought in line with the cloned limits. It is re-attached at the
				// end.
				LimitTypeChanged -= new LimitTypeChangedEvent(OnLimitTypeChanged);
				this.MinimumLimitType = m_limits.MinimumLimitType;
				this.MaximumLimitType = m_limits.MaximumLimitType;
				LimitTypeChanged += new LimitTypeChangedEvent(OnLimitTypeChanged);
			}
		}

		/// <summary>
		/// Gets or sets the double value of the parameter
		/// </summary>
		/// <exception cref="ArgumentException">
		/// Thrown if the new value does not conform to the limits.
		/// </exception>
		public double Value
		{
			get { return m_value; }
			set
			{
				lock (this)
				{
					string errMsg; // for discarded value

					// An invalid value throws and leaves m_value unchanged, and the change event
					// is raised only after a successful store.
					if (IsValueValid(value, out errMsg))
					{
						m_value = value; // set the value if it is valid
						base.RaiseValueChangeEvent();
					}
					else
					{
						throw new ArgumentException(errMsg);
					}
				}
			}
		}

		/// <summary>
		/// The default value of this parameter.
		/// </summary>
		/// <exception cref="ArgumentException">
		/// Thrown if the new value does not conform to the limits.
		/// </exception>
		public double DefaultValue
		{
			get { return m_defaultValue; }
			set
			{
				lock (this)
				{
					string errMsg; // discard the value
					// The default is held to the same limits as the value itself.
					if (IsValueValid(value, out errMsg))
					{
						m_defaultValue = value;
					}
					else
					{
						throw new ArgumentException(errMsg);
					}
				}
			}
		}

		/// <summary>
		/// Allows testing to see if a value would conform to the parameter's specifications.
		/// </summary>
		/// <param name="value">The <see cref="double"/> to test.</param>
		/// <returns>True if the value would be valid.</returns>
		public bool IsValueValid(double value)
		{
			string errMsg; // discard the value
			return IsValueValid(value, out errMsg);
		}

		#region IConvertibleValueContainer Members

		/// <summary>
		/// Converts the units of the DoubleParameter according to the <see cref="IConvertibleValueContainer"/> implementation.
		/// </summary>
		/// <param name="units"><see cref="IPSetUnits"/> for the <see cref="DataUnit"/>.</param>
		/// <param name="converter">The <see cref="IUnitsConverter"/> to use for perform the conversion.</param>
		/// <returns>True if successful</returns>
		/// <remarks>Calling this method also calls <see cref="UpdatePrecision"/> because changing the 
		/// <see cref="DataUnit"/> to a new scale means that the precision will also need adjastment.</remarks>
		/// <exception cref="ArgumentNullException">Thrown if units or converter are null.</exception>
		/// <exception cref="ArgumentException">Thrown if data value type is Unspecified.</exception>
		/// <exception cref="ArgumentException">Thrown if data unit is Unspecified.</exception>
		public bool ConvertUnits(IPSetUnits units, IUnitsConverter converter)
		{
			// validate the arguments
			if (units == null || converter == null)
				throw new ArgumentNullException();
			// Both checks run before anything is scaled, so a failure leaves the parameter
			// untouched.
			if (m_currentDataValueType == DataValueType.Unspecified)
				throw new ArgumentException(Resources.DataValueType_Is_Unspecified);
			if (m_currentXUnits == DataUnit.Unspecified)
				throw new ArgumentException(Resources.DataUnit_Is_Unspecified);

			// get the new units from PIset
			DataUnit newUnits = units.GetUnits(m_currentDataValueType);

			// ensure we are a valid working unit type that we can convert
			if (m_currentDataValueType != DataValueType.XData)
				return false;

			// see if anything needs to be done
			if (newUnits == DataUnit.Unspecified || m_currentXUnits == newUnits)
				return false;

			// scale the default value
			m_defaultValue = converter.Interpolate(m_currentXUnits, newUnits, m_defaultValue);

			// scale the value itself
			m_value = converter.Interpolate(m_currentXUnits, newUnits, m_value);

			// if the value is restricted to particular settings, scale those too
			if (m_restrictValue)
			{
				for (int i = 0; i < m_valueChoices.Length; i++)
				{
					m_valueChoices[i] = converter.Interpolate(m_currentXUnits, newUnits, m_valueChoices[i]);
				}
			}

			// scale the limits
			if (m_limits.MinimumLimitType != LimitType.UnLimited &&
				m_limits.Minimum != double.MinValue &&
				m_limits.Minimum != 0.0)
			{
				m_limits.Minimum = converter.Interpolate(m_currentXUnits, newUnits, m_limits.Minimum);
			}
			// The same rule applies to the maximum: 0.0 and double.MaxValue are kept unscaled.
			if (m_limits.MaximumLimitType != LimitType.UnLimited &&
				m_limits.Maximum != double.MaxValue &&
				m_limits.Maximum != 0.0)
			{
				m_limits.Maximum = converter.Interpolate(m_currentXUnits, newUnits, m_limits.Maximum);
			}

			// the value is in the new units
			m_currentXUnits = newUnits;
			// The precision depends on the unit, so it must be refreshed after m_currentXUnits
			// changes. This call can also throw if the value type or unit is Unspecified, but both
			// were already checked at entry.
			UpdatePrecision();
			return true;
		}

		/// <summary>
		/// Updates the current precision settigs for the <see cref="DoubleParameter"/> based on the <see cref="DataUnit"/> and <see cref="DataValueType"/>
		/// settings.
		/// </summary>
		/// <remarks>
		/// Returns true if the precision measures changed.
		/// </remarks>
		/// <exception cref="ArgumentException">Thrown if data value type is Unspecified.</exception>
		/// <exception cref="ArgumentException">Thrown if data unit is Unspecified.</exception>
		public bool UpdatePrecision()
		{
			// validate members
			if (m_currentDataValueType == DataValueType.Unspecified)
				throw new ArgumentException(Resources.DataValueType_Is_Unspecified);
			if (m_currentXUnits == DataUnit.Unspecified)
				throw new ArgumentException(Resources.DataUnit_Is_Unspecified);

			bool changed = false;
			IPrecisionInfo settings = PrecisionLibrary.GetPrecision(m_currentDataValueType, m_currentXUnits);
			DisplayPrecisionType precType = DisplayPrecisionType.Unspecified;
			long precDigits = 1L;
			// When the library has no entry for this type and unit, the precision falls back to
			// Unspecified with 1 digit.
			if (settings != null)
			{
				precType = settings.PrecisionType;
				precDigits = settings.Digits;
			}

			// compare with our current value
			if (precType != m_currentPrecisionType)
			{
				m_currentPrecisionType = precType;
				changed = true;
			}
			// precDigits is a long, so the library's value is narrowed to int when stored.
			if (precDigits != m_currentPrecisionDigits)
			{
				m_currentPrecisionDigits = (int)precDigits;
				changed = true;
			}
			return changed;
		}

		#endregion

		#region IDoubleParameter Members

		/// <summary>
		/// Tests this DoubleParameter for equality to another <see cref="IDoubleParameter"/>.
		/// </summary>
		/// <param name="other">The other double parameter.</param>
		/// <returns>True if the parameter is equal.</returns>
		public bool Equals(IDoubleParameter other)
		{
			// null should never equal anything
			if (other == null)
				return false;

			// Values are compared with !=, so two NaN values make the parameters unequal here,
			// whereas ValueEquals uses double.Equals, which treats NaN as equal to NaN.
			if (m_value != other.Value)
				return false;
			if (m_defaultValue != other.DefaultValue)
				return false;
			if (!m_limits.Equals(other.Limits))
				return false;
			if (!base.Equals(other))
				return false;
			// The unit and precision fields are compared only when the other parameter is a
			// DoubleParameter. For other IDoubleParameter implementations, value, default, limits
			// and base state decide equality.
			DoubleParameter dpOther = (other as DoubleParameter);
			if (dpOther != null)
			{
				if (m_currentXUnits != dpOther.m_currentXUnits)
					return false;
				if (m_currentDataValueType != dpOther.m_currentDataValueType)
					return false;
				if (m_currentPrecisionType != dpOther.m_currentPrecisionType)
					return false;
				if (m_currentPrecisionDigits != dpOther.m_currentPrecisionDigits)
					return false;
			}

			return true;
		}

		/// <summary>
		/// Creates a deep copy of the parameter.
		/// </summary>
		public IDoubleParameter Clone()
		{
			return MakeClone() as IDoubleParameter;
		}

		/// <summary>
		/// Tests for equality of values between DoubleParameter and a generalized IParameter.
		/// </summary>
		/// <param name="other">the other IParameter</param>
		/// <returns>True if the values are not null and equal.</returns>
		public bool ValueEquals(IParameter other)
		{
			if (other != null)
			{
				IDoubleParameter p = other as IDoubleParameter;
				if (p != null)
					return m_value.Equals(p.Value);
			}

			return false;
		}
		#endregion
	}
}
