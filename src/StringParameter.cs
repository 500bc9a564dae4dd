using System;
using System.Xml;
using System.Xml.Serialization;
using System.Text;

namespace Agilent.MassSpectrometry.DataAnalysis
{
	#region Other Parameter Classes

	[Serializable]
	public class StringParameter: Parameter, IStringParameter
	{
		private readonly int m_version=1;	// required serialization member
		private String m_value, m_defaultValue;

		public StringParameter()
			:base(LimitType.None,LimitType.None,"{0}")
		{
			m_value=string.Empty;
			m_defaultValue=string.Empty;
		}
		public StringParameter(string initialValue)
			:base(LimitType.None,LimitType.None,"{0}")
		{
			// The default stays empty, so SetToDefault on this parameter clears the text.
			m_value=initialValue;
			m_defaultValue=string.Empty;
		}

		/// <summary>
		/// Copy constructor
		/// </summary>
		/// <param name="source">parameter to copy from</param>
		public StringParameter(StringParameter source)
		{
			this.CopyFrom(source);
		}
		public override string ToString()
		{
			StringBuilder sb=new StringBuilder();
			sb.AppendFormat(this.RecommendedFormat,this.Value);
			return sb.ToString();
		}

		protected override IParameter MakeClone()
		{
			return new StringParameter(this);
		}

		/// <summary>
		/// Method to determine if all of the objects aspects of state (including all of its
		/// members including the value and default value objects) are valid.
		/// </summary>
		/// <returns>True if valid. If not valid, check the ValidationMessage property</returns>
		public override bool Validate()
		{
			// Any string, including null, counts as valid, so IsValid and ValidationMessage are
			// left untouched.
			return true;
		}

		/// <summary>
		/// Method to return a string that is an expression of the limits of the value of this 
		/// parameter - eg. "A double between -1000 and +10,000"
		/// </summary>
		/// <param name="withType">Indicate whether or not the string should contain the
		/// legal type of the value - eg. "a double"</param>
		/// <returns>Human readable string that is an expression of the value's limits</returns>
		public override string LimitString(bool withType)
		{
			return "any string";
		}

		public override bool Equals(IParameter other)
		{
			lock (this)
			{
				// A non-string parameter becomes null, which the typed Equals treats as unequal.
				return this.Equals(other as IStringParameter);
			}
		}

		public override void CopyFrom(IParameter source)
		{
			lock (this)
			{
				IStringParameter sourceParameter = source as IStringParameter;
				if (sourceParameter == null)
				{
					throw new ArgumentException("Source parameter was not of type IStringParameter");
				}
				m_value = sourceParameter.Value;
				m_defaultValue = sourceParameter.DefaultValue;
				base.CopyFrom(source);
			}
		}

		#region Serialization of the parameter

		/// <summary>
		/// Serialize subclass
		/// </summary>
		/// <param name="writer">writer to serialize to</param>
		protected override void WriteSubClassXml(XmlWriter writer)
		{
			// Only the value is written; ReadSubClassXml also accepts a Default element when one
			// is present.
			writer.WriteElementString("Value",m_value);
		}

		/// <summary>
		/// Deserialize subclass data from the XML
		/// </summary>
		/// <param name="reader">reader that contains subclass data to deserialize</param>
		protected override void ReadSubClassXml(XmlReader reader)
		{
			// Unknown elements are skipped; the reader is consumed to its end, so it must be
			// scoped to this parameter.
			while (reader.Read())
			{
				if (reader.NodeType==XmlNodeType.Element && reader.IsStartElement())
				{
					switch (reader.LocalName)
					{
							
						case "Value":

							m_value=reader.ReadString();
							break;
						case "Default":
							m_defaultValue=reader.ReadString();
							break;
						default:
							break;
					}
				}
			}
		}

		#endregion

		#region ICompareValues

		// these let the enumerated parameter null comparator functions work
		protected override object ValueObject
		{
			get{return  this.m_value;}
		}
		protected override object DefaultValueObject
		{
			get{return  this.m_defaultValue;}
		}

		#endregion

		#region ICollectionElement
		public override void SetToDefault()
		{
			m_value = m_defaultValue;
		}
		#endregion ICollectionElement

		#region IStringParameter Members

		public string Value
		{
			get
			{
				return m_value;
			}
			set
			{
				// There is no validation or equality check, so the change event fires even when
				// the same string is assigned again.
				m_value=value;

				// raise the IParameter change event
				base.RaiseValueChangeEvent();
			}
		}

		public string DefaultValue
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

		public bool Equals(IStringParameter other)
		{
			if (other == null)
			{
				return false;
			}
			// Compares both texts with ordinal equality, then the shared base state.
			if ((m_value != other.Value) ||
				(m_defaultValue != other.DefaultValue) ||
				(!base.Equals(other)))
			{
				return false;
			}
			return true;
		}

		public IStringParameter Clone()
		{
			return this.MakeClone() as IStringParameter;
		}

		/// <summary>
		/// Indicate whether the value of one parameter is equal to the value of another.
		/// </summary>
		/// <param name="other">Parameter to compare with</param>
		/// <returns>bool indicating whether the values are equal</returns>
		public bool ValueEquals(IParameter other)
		{
			if ((other != null)&&(other is IStringParameter))
			{
				IStringParameter sp=other as IStringParameter;
				// A null value is equal only to another null value.
				return string.Equals(m_value, sp.Value);
			}
			return false;
		}

		#endregion
	}

	[Serializable]
	public class BoolParameter: Parameter, IBoolParameter
	{
		private readonly int m_version=1;	// required serialization member
		private bool m_value, m_defaultValue;

		public BoolParameter()
			:base(LimitType.None,LimitType.None,"{0}")
		{
			m_value=false;
			m_defaultValue=false;
		}
		public BoolParameter(bool initialValue)
			:base(LimitType.None,LimitType.None,"{0}")
		{
			m_value=initialValue;
			// The default is always false here, whatever the initial value is.
			m_defaultValue=false;
		}

		/// <summary>
		/// Copy constructor
		/// </summary>
		/// <param name="source">parameter to copy from</param>
		public BoolParameter(BoolParameter source)
		{
			this.CopyFrom(source);
		}
		public override string ToString()
		{
			StringBuilder sb=new StringBuilder();
			sb.AppendFormat(this.RecommendedFormat,this.Value);
			return sb.ToString();
		}

		protected override IParameter MakeClone()
		{
			return new BoolParameter(this);
		}

		/// <summary>
		/// Method to determine if all of the objects aspects of state (including all of its
		/// members including the value and default value objects) are valid.
		/// </summary>
		/// <returns>True if valid. If not valid, check the ValidationMessage property</returns>
		public override bool Validate()
		{
			// A bool can hold no illegal value, so validation always succeeds.
			return true;
		}

		/// <summary>
		/// Method to return a string that is an expression of the limits of the value of this 
		/// parameter - eg. "A double between -1000 and +10,000"
		/// </summary>
		/// <param name="withType">Indicate whether or not the string should contain the
		/// legal type of the value - eg. "a double"</param>
		/// <returns>Human readable string that is an expression of the value's limits</returns>
		public override string LimitString(bool withType)
		{
			return "true or false";
		}

		public override bool Equals(IParameter other)
		{
			lock (this)
			{
				return this.Equals(other as IBoolParameter);
			}
		}

		public override void CopyFrom(IParameter source)
		{
			lock (this)
			{
				IBoolParameter sourceParameter = source as IBoolParameter;
				if (sourceParameter == null)
				{
					throw new ArgumentException(Resources.Invalid_Source_Parameter);
				}
				m_value = sourceParameter.Value;
				m_defaultValue = sourceParameter.DefaultValue;
				base.CopyFrom(source);
			}
		}

		#region Serialization of the parameter

		/// <summary>
		/// Serialize subclass
		/// </summary>
		/// <param name="writer">writer to serialize to</param>
		protected override void WriteSubClassXml(XmlWriter writer)
		{
			// XmlConvert writes lower-case "true" or "false", which is the form ToBoolean reads
			// back.
			writer.WriteElementString("Value",XmlConvert.ToString(m_value)); 
		}

		/// <summary>
		/// Deserialize subclass data from the XML
		/// </summary>
		/// <param name="reader">reader that contains subclass data to deserialize</param>
		protected override void ReadSubClassXml(XmlReader reader)
		{
			while (reader.Read())
			{
				if (reader.NodeType==XmlNodeType.Element && reader.IsStartElement())
				{
						switch (reader.LocalName)
						{
							case "Value":
								// XmlConvert.ToBoolean accepts only "true", "false", "1" or "0"
								// and throws on anything else, such as "True".
								m_value=XmlConvert.ToBoolean(reader.ReadString());
								break;
							case "Default":
								m_defaultValue=XmlConvert.ToBoolean(reader.ReadString());
								break;
							default:
								break;
						}
					}
				}
			}
		#endregion

		#region ICompareValues

		// these let the enumerated parameter null comparator functions work
		protected override object ValueObject
		{
			get{return  this.m_value;}
		}
		protected override object DefaultValueObject
		{
			get{return  this.m_defaultValue;}
		}
		#endregion

		#region ICollectionElement
		public override void SetToDefault()
		{
			m_value = m_defaultValue;
		}
		#endregion ICollectionElement

		#region IBoolParameter Members

		public bool Value
		{
			get
			{
				return m_value;
			}
			set
			{
				// The change event fires on every assignment, even when the value is the same.
				m_value=value;

				// raise the IParameter change event
				base.RaiseValueChangeEvent();
			}
		}

		public bool DefaultValue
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

		public bool Equals(IBoolParameter other)
		{
			if (other == null)
			{
				return false;
			}
			if ((m_value != other.Value) ||
				(m_defaultValue != other.DefaultValue) ||
				(!base.Equals(other)))
			{
				return false;
			}
			return true;
		}

		public IBoolParameter Clone()
		{
			return this.MakeClone() as IBoolParameter;
		}

		/// <summary>
		/// Indicate whether the value of one parameter is equal to the value of another.
		/// </summary>
		/// <param name="other">Parameter to compare with</param>
		/// <returns>bool indicating whether the values are equal</returns>
		public bool ValueEquals(IParameter other)
		{
			if ((other != null)&&(other is IBoolParameter))
			{
				IBoolParameter sp=other as IBoolParameter;
				return m_value.Equals(sp.Value);
			}
			return false;
		}

		#endregion
	}
	#endregion
}
