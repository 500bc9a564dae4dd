/*
 * Stores a System.Drawing.Color parameter with a current value and a default value, and adds XML
 * persistence, copying, equality and per-channel views on top of the Parameter base class. Writing
 * emits a Value element whose Color child holds either a color name or separate R, G, B and A
 * integers. Reading scans for Value and Default elements and hands each subtree to ReadOneColor,
 * which falls back to black when the data is incomplete. The A, R, G and B accessors each wrap one
 * channel in a new LongParameter limited to 0 through 255.
 */
using System;
using System.Drawing;
using System.Xml;
using System.Globalization;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Parameter holding a color value.
    /// </summary>
    [Serializable]
    public class ColorParameter : Parameter, IColorParameter
    {
        #region Construction and destruction
        public ColorParameter()
            : base(LimitType.ExclusiveMin, LimitType.ExclusiveMin, "{0}")
        {
			m_value = Color.Black;
			m_defaultValue = Color.Black;
			// The 0 to 255 inclusive limits are not used to check the color itself. They are
			// handed to the LongParameter objects built by the channel accessors.
			m_limits = new Agilent.MassSpectrometry.DataAnalysis.LongParameterLimit(0, 255,
				LimitType.Inclusive,LimitType.Inclusive);
        }

		public ColorParameter(Color initialValue, Color defaultValue)
			: base(LimitType.ExclusiveMin, LimitType.ExclusiveMin, "{0}")
        {
			m_value = initialValue;
			m_defaultValue = defaultValue;
			m_limits = new Agilent.MassSpectrometry.DataAnalysis.LongParameterLimit(0, 255,
				LimitType.Inclusive,LimitType.Inclusive);
		}

        /// <summary>
        /// Produces an independent copy of the source parameter, but since this is a class
        /// the intention is that m_parameterValue contain a reference to the original.
        /// m_initialValue is always copied by value.
        /// </summary>
        /// <param name="source">parameter to copy from </param>
        public ColorParameter(ColorParameter source)
        {
			// This constructor does not call the base constructors that set limit types and
			// format. CopyFrom therefore has to supply every field, the base fields included.
			CopyFrom(source);
		}

		
        protected override void WriteSubClassXml(XmlWriter writer)
        {
			writer.WriteStartElement("Value");
			writer.WriteStartElement("Color");

			// Named colors are written by name so their name survives a round trip. Every other
			// color is written as four invariant-culture integers, for example R=255, G=128, B=0,
			// A=255.
			if (m_value.IsNamedColor)
			{
				writer.WriteAttributeString("type","name");
				writer.WriteString(m_value.Name.ToString());
			}
			else
			{
				writer.WriteAttributeString("type","argb");
				writer.WriteElementString("R",m_value.R.ToString(CultureInfo.InvariantCulture));
				writer.WriteElementString("G",m_value.G.ToString(CultureInfo.InvariantCulture));
				writer.WriteElementString("B",m_value.B.ToString(CultureInfo.InvariantCulture));
				writer.WriteElementString("A",m_value.A.ToString(CultureInfo.InvariantCulture));
			}
			writer.WriteEndElement();
			writer.WriteEndElement();
        }

		protected override void ReadSubClassXml(XmlReader reader)
		{
			// The reader is advanced once here so the loop below starts inside the root element
			// instead of on it.
			if (reader.ReadState == ReadState.Initial)
			{
				reader.Read(); // levels like this pass a fresh reader
			}

			while (reader.Read())
			{
				if (reader.NodeType == XmlNodeType.Element && reader.IsStartElement())
				{
					switch (reader.LocalName)
					{
						case "Value":
							// Each Value or Default element is read through its own subtree
							// reader. ReadOneColor closes that reader, so the outer loop resumes
							// after the element.
							m_value = ReadOneColor(reader.ReadSubtree());
							break;
						case "Default":
							m_defaultValue = ReadOneColor(reader.ReadSubtree());
							break;
					}
				}
			}
		}

		protected Color ReadOneColor(XmlReader reader)
		{
			// Black is returned whenever no usable Color element is found, or when the name is
			// empty.
			Color returnColor = Color.Black;
			if (reader.ReadState == ReadState.Initial)
			{
				reader.Read(); // levels like this pass a fresh reader
			}

			while (reader.Read())
			{
				if (reader.NodeType == XmlNodeType.Element && reader.IsStartElement())
				{
					if (reader.LocalName == "Color")
					{
						string colorType = reader.GetAttribute("type");
						if (colorType == "name")
						{
							string colorName = reader.ReadString();
							if (colorName != null && colorName.Length > 0)
							{
								returnColor = Color.FromName(colorName);
							}
						}
						else if (colorType == "argb")
						{
							// foundSoFar counts channel elements read. The color is built only
							// once the count reaches four; if fewer than four arrive, the result
							// stays black.
							int foundSoFar = 0;
							int a = 0;
							int b = 0;
							int g = 0;
							int r = 0;
							while (reader.Read())
							{
								if (reader.NodeType == XmlNodeType.Element && reader.IsStartElement())
								{
									switch (reader.LocalName)
									{
											// Use InvariantCulture here to ensure that you always get an ASCII
											// integer
										case "A": 
											// XmlConvert.ToInt32 throws on text that is not an
											// integer. A value outside 0 to 255 makes
											// Color.FromArgb throw, so bad channel data surfaces
											// as an exception rather than as a clamped value.
											a = XmlConvert.ToInt32(reader.ReadString());
											foundSoFar++;
											break;
										case "B":
											b = XmlConvert.ToInt32(reader.ReadString());
											foundSoFar++;
											break;
										case "G":
											g = XmlConvert.ToInt32(reader.ReadString());
											foundSoFar++;
											break;
										case "R":
											r = XmlConvert.ToInt32(reader.ReadString());
											foundSoFar++;
											break;
									}
									if (foundSoFar >= 4)
									{
										returnColor = Color.FromArgb(a,r,g,b);
										// This break ends only the inner channel loop. The outer
										// loop then reads through to the end of the subtree.
										break;
									}
								}
							}
						}
					}
				}
			}
			reader.Close();
			return returnColor;
		}
		
        #endregion


        #region IParameter members
        /// <summary>
        /// Returns a string representation using the recommended format
        /// if format exists, otherwise a formatted double.
        /// </summary>
        /// <remarks>effientcy not important, so don't bother cacheing strings</remarks>
        /// <returns></returns>
        public override string ToString()
        {
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
			// RecommendedFormat is "{0}" from the constructors, so the result is the Color's own
			// ToString text, for example "Color [Black]".
			builder.AppendFormat(this.RecommendedFormat, m_value);
            return builder.ToString();
        }
        protected override IParameter MakeClone()
        {
            return new ColorParameter(this);
        }

        public override bool Validate()
        {
            // Every Color is accepted. The channel limits apply only to the LongParameter views.
            return true; // nothing can be out of bounds
        }

        /// <summary>
        /// Describe acceptable value types, including limits.
        /// Should be *thread-safe*!
        /// </summary>
        /// <returns>string that describes acceptable values</returns>
        public override string LimitString(bool withType)
        {
			lock (this)
			{
				// The withType flag makes no difference; the same text is returned either way.
				return "a Color";
			}
        }

        #endregion // IParameter members

        #region ICollectionElement Members

        public override bool Equals(IParameter other)
        {
            lock (this)
            {
                // A parameter that is not an IColorParameter casts to null, so the comparison
                // returns false.
                return Equals(other as IColorParameter);
            }
        }

        public override void CopyFrom(IParameter source)
        {
            lock (this)
            {
                ColorParameter other = source as ColorParameter;
                if (other == null)
                {
                    // Only a ColorParameter is accepted as a source, because its private fields
                    // are read directly.
                    throw new ArgumentException(Resources.Source_Is_Not_Of_ColorParameter);
                }
                m_value = other.m_value;
                m_defaultValue = other.m_defaultValue;
                // The limits are cloned so the copy's channel views do not share a limit object
                // with the source.
                m_limits = other.m_limits.Clone();

                // Base fields are copied last, after this class's own fields.
                base.CopyFrom(source);
            }
        }
        #endregion

        #region Constructor and accessors
		protected override
			object ValueObject
		{
			get
			{
				return m_value;
			}
		}

		protected override
			object DefaultValueObject
		{
			get
			{
				return m_defaultValue;
			}
		}

		public override void SetToDefault()
		{
			// Unlike the Value setter, this raises no value-change event.
			m_value = m_defaultValue;
		}

		public Color Value
		{
			get
			{
				return m_value;
			}
			set
			{
				m_value = value;
				// Subscribers are notified only after the new color has been stored.
				RaiseValueChangeEvent();
			}
		}

		public Color DefaultValue
		{
			get
			{
				return m_defaultValue;
			}
			set
			{
				m_defaultValue = value;
			}
		}
		public ILongParameter AValue
		{
			get
			{
				lock (this)
				{
					// A new LongParameter is built on every call from the byte channel values.
					// Changing the returned object never changes this color.
					LongParameter toReturn = new LongParameter(m_value.A,m_defaultValue.A);
					toReturn.SetLimits(m_limits);
					return toReturn;
				};
			}
		}
		public ILongParameter RValue
		{
			get
			{
				lock (this)
				{
					LongParameter toReturn = new LongParameter(m_value.R,m_defaultValue.R);
					toReturn.SetLimits(m_limits);
					return toReturn;
				}
			}
		}
		public ILongParameter GValue
		{
			get
			{
				lock (this)
				{
					LongParameter toReturn = new LongParameter(m_value.G,m_defaultValue.G);
					toReturn.SetLimits(m_limits);
					return toReturn;
				}
			}
		}
		public ILongParameter BValue
		{
			get
			{
				lock (this)
				{
					LongParameter toReturn = new LongParameter(m_value.B,m_defaultValue.B);
					toReturn.SetLimits(m_limits);
					return toReturn;
				}
			}
		}
		#endregion // Constructor and accessors

		#region Equals, Clone & GetHashCode methods
        public bool Equals(IColorParameter other)
        {
            if (other == null)
            {
                return false;
            }
            // Color equality also compares name and known-color state. A named color therefore
            // differs from an unnamed color with the same ARGB values.
            if (!(this.m_value == other.Value &&
                this.m_defaultValue == other.DefaultValue &&
                base.Equals(other)))
            {
                return false;
            }
            return true;
        }
        #region IColorParameter Members

        public IColorParameter Clone()
        {
            // The clone comes from the copy constructor, which runs CopyFrom.
            return MakeClone() as IColorParameter;
        }
        #endregion

		#region IColorParameter Members


        public bool ValueEquals(IParameter other)
        {
			IColorParameter color;
            if (other != null)
			{
				 color = other as IColorParameter;
			    if (color != null)
			    {
				    // Only the current color is compared here. The default values and base fields
				    // are ignored.
				    return this.m_value.Equals(color.Value);
			    }
			}
			return false;
        }

        #endregion
        #endregion Equals, Clone & GetHashCode methods

        #region private attributes
        private readonly int m_version;
        private Color m_value;
        private Color m_defaultValue;
        /// <summary>
        /// This field holds the shared 0 to 255 range applied to each channel view.
        /// </summary>
        private LongParameterLimit m_limits;
        #endregion
    }
}
