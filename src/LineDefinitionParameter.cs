/*
 * Holds a line style (pattern, weight and color) as a current and a default ILineDefinition, and
 * checks only the weight against an inclusive 1.0 to 5.0 DoubleParameterLimit. The Value and
 * DefaultValue setters accept only a concrete LineDefinition whose weight passes IsValueValid, and
 * otherwise throw ArgumentException. Copying, cloning and SetToDefault go through Clone calls on
 * the stored values and limits. XML output holds only the current value as a nested Value element.
 * Reading accepts both Value and Default elements, and ReadOneLineDefinition parses each one
 * through a subtree reader.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Text;
using System.Globalization;

using Agilent.MassSpectrometry;
using Agilent.MassSpectrometry.DataAnalysis;


namespace Agilent.MassSpectrometry.DataAnalysis
{
	[Serializable()]
	public class LineDefinitionParameter : Parameter, ILineDefinitionParameter
	{
		#region ILineDefinitionParameter

		/// <summary>
		/// The current value starts as a Clone of a fresh default LineDefinition, and the weight
		/// limits are 1.0 to 5.0 with both ends included.
		/// </summary>
		public LineDefinitionParameter()
			: base(LimitType.None, LimitType.None, "{0}")
		{
			m_defaultValue = new LineDefinition();
			m_value = m_defaultValue.Clone();
			m_widthLimits = new DoubleParameterLimit(1.0, 5.0, LimitType.Included, LimitType.Included);
		}

		/// <summary>
		/// The limits are set first, and the given width is clamped into them so that the default
		/// always passes the weight check.
		/// </summary>
		public LineDefinitionParameter(System.Drawing.Color color, LinePattern pattern, Double lineWidth)
			: base(LimitType.None, LimitType.None, "{0}")
		{			// The default default values

			m_widthLimits = new DoubleParameterLimit(1.0, 5.0, LimitType.Included, LimitType.Included);
			m_defaultValue = new LineDefinition();
			m_defaultValue.Color = color;
			m_defaultValue.Pattern = pattern;

			// For example, 0.5 becomes 1.0, 7.0 becomes 5.0, and 2.5 is kept.
			if (lineWidth < 1.0) lineWidth = 1.0;
			if (lineWidth > 5.0) lineWidth = 5.0;
			m_defaultValue.Weight = lineWidth;
			m_value = m_defaultValue.Clone();
		}

		/// <summary>
		/// Copy constructor
		/// </summary>
		/// <param name="source">parameter to copy from</param>
		public LineDefinitionParameter(ILineDefinitionParameter source)
		{
			// No base limits are passed here, so every field comes from CopyFrom, which throws
			// unless the source is a concrete LineDefinitionParameter even though any
			// ILineDefinitionParameter compiles.
			this.CopyFrom(source);
		}

		public override string ToString()
		{
			return m_value.ToString();
		}

		protected override IParameter MakeClone()
		{
			return new LineDefinitionParameter(this);
		}

		/// <summary>
		/// Method to determine if all of the objects aspects of state (including all of its
		/// members including the Value and default Value objects) are valid.
		/// </summary>
		/// <returns>True if valid. If not valid, check the ValidationMessage property</returns>
		public override bool Validate()
		{
			String errMsg;
			// Only the current value's weight is checked; the default value is not looked at.
			bool bIsValid = this.IsValueValid(m_value, out errMsg);
			if (true == bIsValid)
			{
				base.IsValid = true;
				m_validationMessage = string.Empty;
			}
			else
			{
				base.IsValid = false;
				m_validationMessage = errMsg;
			}
			return bIsValid;
		}

		/// <summary>
		/// Method to return a string that is an expression of the limits of the Value of this
		/// parameter - eg. "A double between -1000 and +10,000"
		/// </summary>
		/// <param name="withType">Indicate whether or not the string should contain the
		/// legal type of the Value - eg. "a double"</param>
		/// <returns>Human readable string that is an expression of the Value's limits</returns>
		public override string LimitString(bool withType)
		{
			lock (this)
			{
				StringBuilder mySb = new StringBuilder();
				if (withType)
				{
					mySb.Append("a LineDefinition with a weight value");
				}

				// The limit text is borrowed from a temporary DoubleParameter given the same width
				// limits, so it stays in step with IsValueValid.
				DoubleParameter testparam = new DoubleParameter();
				testparam.SetLimits(m_widthLimits);
				mySb.Append(testparam.LimitString(false));
				return mySb.ToString();
			}
		}

		public override bool Equals(IParameter other)
		{
			lock (this)
			{
				return this.Equals(other as ILineDefinitionParameter);
			}
		}

		public override void CopyFrom(IParameter source)
		{
			lock (this)
			{
				LineDefinitionParameter lineDefinitionSource = source as LineDefinitionParameter;
				if (lineDefinitionSource == null)
				{
					throw new System.ArgumentException("Source parameter was not of type LineDefinitionParameter");
				}
				// The value, the default and the limits are each taken through Clone before the
				// base state is copied.
				m_value = lineDefinitionSource.m_value.Clone();
				m_defaultValue = lineDefinitionSource.m_defaultValue.Clone();
				m_widthLimits = lineDefinitionSource.m_widthLimits.Clone();
				base.CopyFrom(source);
			}
		}
		#endregion ILineDefinitionParameter

		#region ICollectionElement
		public override void SetToDefault()
		{
			// Assigns a Clone of the default rather than the default object itself.
			m_value = m_defaultValue.Clone();
		}
		#endregion ICollectionElement

		#region ICompareValues
		// these let the enumerated parameter null comparator functions work
		protected override object ValueObject
		{
			get { return this.m_value; }
		}
		protected override object DefaultValueObject
		{
			get { return this.m_defaultValue; }
		}
		#endregion ICompareValues

		#region IMcfSerializable

		/// <summary>
		/// Serialize subclass
		/// </summary>
		/// <param name="writer">writer to serialize to</param>
		protected override void WriteSubClassXml(XmlWriter writer)
		{
			// Only the current value is written. The weight uses the invariant culture so that
			// ReadOneLineDefinition, which parses with the invariant culture, reads it back in any
			// locale.
			writer.WriteStartElement("Value");
			writer.WriteElementString("Pattern", m_value.Pattern.ToString());
			writer.WriteElementString("Weight", m_value.Weight.ToString(CultureInfo.InvariantCulture));
			writer.WriteStartElement("Color");
			// Named colors are written as their name under type="name", and all other colors as
			// separate R, G, B and A child elements under type="argb".
			if (m_value.Color.IsNamedColor)
			{
				writer.WriteAttributeString("type", "name");
				writer.WriteString(m_value.Color.Name.ToString());
			}
			else
			{
				writer.WriteAttributeString("type", "argb");
				writer.WriteElementString("R", m_value.Color.R.ToString(CultureInfo.InvariantCulture));
				writer.WriteElementString("G", m_value.Color.G.ToString(CultureInfo.InvariantCulture));
				writer.WriteElementString("B", m_value.Color.B.ToString(CultureInfo.InvariantCulture));
				writer.WriteElementString("A", m_value.Color.A.ToString(CultureInfo.InvariantCulture));
			}
			writer.WriteEndElement();
			writer.WriteEndElement();
		}

		/// <summary>
		/// Deserialize subclass data from the XML
		/// </summary>
		/// <param name="reader">reader that contains subclass data to deserialize</param>
		protected override void ReadSubClassXml(XmlReader reader)
		{
			// A reader that has not started yet is first moved onto its root; the loop then scans
			// every descendant for Value or Default.
			if (reader.ReadState == ReadState.Initial)
				reader.Read();

			while (reader.Read())
			{
				if (reader.NodeType == XmlNodeType.Element && reader.IsStartElement())
				{
					switch (reader.LocalName)
					{
						case "Value":
							// ReadSubtree limits the nested reader to this element, so
							// ReadOneLineDefinition's loop and its Close stop at the element's
							// end.
							m_value = this.ReadOneLineDefinition(reader.ReadSubtree());
							break;
						case "Default":
							m_defaultValue = this.ReadOneLineDefinition(reader.ReadSubtree());
							break;
						default:
							break;
					}
				}
			}
		}
		#endregion IMcfSerializable

		#region Support methods

		protected ILineDefinition ReadOneLineDefinition(XmlReader reader)
		{
			LineDefinition lineDefinition = new LineDefinition();

			if (reader.ReadState == ReadState.Initial)
				reader.Read();

			while (reader.Read())
			{
				if ((reader.NodeType == XmlNodeType.Element) && reader.IsStartElement())
				{
					if (reader.LocalName == "Pattern")
					{
						String stringValue = reader.ReadString();
						if (null != stringValue && stringValue.Length > 0)
						{
							// Enum.Parse throws on a name that LinePattern does not define; an
							// empty Pattern element keeps the LineDefinition's own pattern.
							lineDefinition.Pattern = (LinePattern)Enum.Parse(typeof(LinePattern), stringValue);
						}
					}
					else if (reader.LocalName == "Weight")
					{
						String stringValue = reader.ReadString();
						if (null != stringValue && stringValue.Length > 0)
						{
							// Parsed with the invariant culture to match how WriteSubClassXml
							// writes the weight.
							lineDefinition.Weight = Convert.ToDouble(stringValue, System.Globalization.CultureInfo.InvariantCulture);
						}
					}
					else if (reader.LocalName == "Color")
					{
						System.Drawing.Color color;
						string myType = reader.GetAttribute("type");
						// The type attribute picks the form; a missing or other type leaves the
						// color as the new LineDefinition had it.
						if (myType == "name")
						{
							String myNameStringValue = reader.ReadString();
							if (null != myNameStringValue && myNameStringValue.Length > 0)
							{
								color = System.Drawing.Color.FromName(myNameStringValue);
								lineDefinition.Color = color;
							}
						}
						else if (myType == "argb")
						{
							// Counts the component elements read; the color is set only once four
							// have been seen, in any order. If fewer than four arrive, the subtree
							// ends and the color is left unchanged.
							int intsReadIn = 0;
							int red = 0;
							int green = 0;
							int blue = 0;
							int alpha = 0;
							int actualValue = 0;

							while (reader.Read())
							{
								if ((reader.NodeType == XmlNodeType.Element) && reader.IsStartElement())
								{
									switch (reader.LocalName)
									{
										case "A":
											actualValue = System.Xml.XmlConvert.ToInt32(reader.ReadString());
											alpha = actualValue;
											intsReadIn++;
											break;
										case "B":
											actualValue = System.Xml.XmlConvert.ToInt32(reader.ReadString());
											blue = actualValue;
											intsReadIn++;
											break;
										case "G":
											actualValue = System.Xml.XmlConvert.ToInt32(reader.ReadString());
											green = actualValue;
											intsReadIn++;
											break;
										case "R":
											actualValue = System.Xml.XmlConvert.ToInt32(reader.ReadString());
											red = actualValue;
											intsReadIn++;
											break;
									}
								}
								// The count does not tell names apart, so R, G, R, A reaches four
								// with blue still 0.
								if (intsReadIn >= 4)
								{
									color = System.Drawing.Color.FromArgb(alpha, red, green, blue);
									lineDefinition.Color = color;
									break;
								}
							}
						}
					}
					else
					{
						// Any element other than Pattern, Weight, Color, or the color components
						// read inside the argb loop, stops the whole read.
						throw new NotSupportedException("Unexpected XML input" + reader.LocalName);
					}
				}
			}
			// close the reader to get it back to a state where other readers can use it.
			reader.Close();
			return lineDefinition;
		}
		#endregion Support methods

		#region Properties and methods defined on ILineDefinitionParameter, ICompareValues, and etc

		public ILineDefinitionParameter Clone()
		{
			return this.MakeClone() as ILineDefinitionParameter;
		}

		public System.Drawing.Color ColorValue
		{
			get
			{
				return m_value.Color;
			}
		}

		/// <summary>
		/// The current and default line styles; the setters require their concrete type to be
		/// LineDefinition.
		/// </summary>
		private ILineDefinition m_value, m_defaultValue;
		/// <summary>
		/// Never read by the code shown.
		/// </summary>
		private readonly int m_version = 1;	// required serialization member

		public ILineDefinition DefaultValue
		{
			get
			{
				return m_defaultValue;
			}
			set
			{
				lock (this)
				{
					String validationM;
					// Other ILineDefinition implementations are rejected even when their weight is
					// valid.
					LineDefinition ld = value as LineDefinition;
					if (ld == null)
					{
						throw new System.ArgumentException("Default value must be of type LineDefinition");
					}
					if (true == IsValueValid(value, out validationM))
					{
						m_defaultValue = value;
						return;
					}
					throw new System.ArgumentException(validationM);
				}
			}
		}

		public bool Equals(ILineDefinitionParameter other)
		{
			// Base state is compared first, then the value and default through their own Equals.
			if ((true == base.Equals(other as IParameter)) &&
				(m_value.Equals(other.Value)) &&
				(m_defaultValue.Equals(other.DefaultValue)))
			{
				return true;
			}
			return false;
		}

		public LinePattern PatternValue
		{
			get
			{
				return m_value.Pattern;
			}
		}

		public ILineDefinition Value
		{
			get
			{
				return m_value;
			}
			set
			{
				lock (this)
				{
					String validationM;
					LineDefinition ld = value as LineDefinition;
					if (ld == null)
					{
						throw new System.ArgumentException("Value must be of type LineDefinition");
					}
					if (true == IsValueValid(value, out validationM))
					{
						m_value = value;
						// Only Value raises the change event; DefaultValue changes are silent.
						base.RaiseValueChangeEvent();
						return;
					}
					throw new System.ArgumentException(validationM);
				}
			}
		}

		public double WeightValue
		{
			get
			{
				return m_value.Weight;
			}
		}

		object System.ICloneable.Clone()
		{
			// The untyped ICloneable.Clone always throws, so copies go through the typed Clone or
			// the copy constructor.
			throw new Exception(Resources.AcquisitionMetada_Method_Not_Impl);
		}

		/// <summary>
		/// Shared by validation and LimitString, so both describe the same weight range.
		/// </summary>
		private DoubleParameterLimit m_widthLimits;

		public bool IsValueValid(ILineDefinition value)
		{
			String errMsg;
			return this.IsValueValid(value, out errMsg);
		}

		private bool IsValueValid(ILineDefinition value, out string errorMessage)
		{
			bool bIsValid = true;
			errorMessage = string.Empty;
			StringBuilder sb = new StringBuilder();

			// A temporary DoubleParameter applies the limits. For example, weight 5.0 passes
			// because the upper end is included, while 0.9 fails and the message becomes "Value
			// must be " followed by LimitString(true).
			DoubleParameter param = new DoubleParameter();
			param.SetLimits(this.m_widthLimits);
			bIsValid = param.IsValueValid(value.Weight);
			if (false == bIsValid)
			{
				sb.AppendFormat("Value must be {0}", this.LimitString(true));				
			}
			errorMessage = sb.ToString();
			return bIsValid;
		}

		/// <summary>
		/// Indicate whether the Value of one parameter is equal to the Value of another.
		/// </summary>
		/// <param name="other">Parameter to compare with</param>
		/// <returns>bool indicating whether the Values are equal</returns>
		public bool ValueEquals(IParameter other)
		{
			// Unlike Equals, this compares only the current values and ignores the defaults and
			// the base state.
			if ((other != null) && (other is ILineDefinitionParameter))
			{
				ILineDefinitionParameter lp = other as ILineDefinitionParameter;
				return m_value.Equals(lp.Value);
			}
			return false;
		}
		#endregion Properties and methods defined on ILineDefinitionParameter, ICompareValues, and etc
	}
}
