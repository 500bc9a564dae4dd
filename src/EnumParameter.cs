using System;
using System.Xml;
using System.Xml.Serialization;
using System.Text;
using System.Reflection;
using System.Globalization;
using System.Collections.Generic;

using Agilent.MassSpectrometry;
using Agilent.MassSpectrometry.DataAnalysis;

namespace Agilent.MassSpectrometry.DataAnalysis
{
	[Serializable, System.CLSCompliant(false)]
	public partial class EnumParameter<T> : Parameter, IEnumParameter<T>
	{
		#region Enum parameter implementation and overrides

		private readonly int m_version;	// required serialization member
		private Type m_enumType;
		private T m_value, m_defaultValue;
		private T[] m_valueChoices;
		private bool m_restrictValueChoices;

		/// <summary>
		/// These caches are rebuilt lazily from ValueChoices and the restriction flag, so they are
		/// not serialized and every setter that changes those inputs must reset them to null.
		/// </summary>
		[NonSerialized]
		long[] m_legalSingleValueChoices = null;
		[NonSerialized]
		long[] m_legalComboValueChoices = null;

		/// <summary>
		/// Runs before binary deserialization fills the fields, so a stale cache can never survive
		/// into the restored object.
		/// </summary>
		[System.Runtime.Serialization.OnDeserializing]
		void OnSerializiing(System.Runtime.Serialization.StreamingContext context)
		{
			m_legalSingleValueChoices = null;
			m_legalComboValueChoices = null;
		}

		/// <summary>
		/// Required default constructor for serialization and copy constructor
		/// </summary>
		public EnumParameter()
		{
			// The generic constraint cannot require an enum, so the check happens at run time and
			// any non-enum T throws here.
			m_enumType=typeof(T);
			if (m_enumType.IsEnum==false)
			{
				throw new ArgumentException("EnumParameter<T> must be created with T as an enumeration.");
			}

			// Simply guess that the first value is valid as both the default and the value
			Array values=Enum.GetValues(m_enumType);
			// An enum with no members has no first value to fall back on, so it is rejected rather
			// than left with an undefined value.
			if (values.Length<=0)
			{
				throw new ArgumentException("Specified type is an enum without values.");
			}
			m_value=(T)(values.GetValue(0));
			m_defaultValue=(T)(values.GetValue(0));
			m_legalSingleValueChoices = null;
			m_legalComboValueChoices = null;
		}

		/// <summary>
		/// Enum parameter constructor that allows specification of the initial value of the parameter
		/// </summary>
		/// <param name="initialValue">initial value of the parameter</param>
		/// <param name="defaultValue">default value of the parameter</param>
		public EnumParameter(T initialValue, T defaultValue)
		{
			m_enumType=typeof(T);
			if (m_enumType.IsEnum==false)
			{
				throw new ArgumentException("Specified type is not an enum.");
			}
			// These values are not validated here; an out-of-range value is only caught by a later
			// Validate call.
			m_defaultValue=defaultValue;
			m_value=initialValue;
			m_legalSingleValueChoices = null;
			m_legalComboValueChoices = null;
		}

		/// <summary>
		/// Copy constructor
		/// </summary>
		/// <param name="source">parameter to copy from</param>
		public EnumParameter(EnumParameter<T> source)
		{
			// CopyFrom does the copying; the caches are cleared afterwards because they describe
			// the source's choices, not this object's.
			this.CopyFrom(source);
			m_legalSingleValueChoices=null;
			m_legalComboValueChoices = null;
		}

		/// <summary>
		/// Serialize subclass
		/// </summary>
		/// <param name="writer">writer to serialize to</param>
		protected override void WriteSubClassXml(XmlWriter writer)
		{
			// Only the current value is written, yet ReadSubClassXml also accepts a Default
			// element.
			writer.WriteElementString("Value",m_value.ToString());
		}
		

		/// <summary>
		/// Deserialize subclass data from the XML
		/// </summary>
		/// <param name="reader">reader that contains subclass data to deserialize</param>
		protected override void ReadSubClassXml(XmlReader reader)
		{
			// Reads to the end of the reader, so the caller must pass a reader scoped to this
			// parameter's own subtree.
			while (reader.Read())
			{
				if (reader.NodeType==XmlNodeType.Element && reader.IsStartElement())
				{
					switch (reader.LocalName)
					{
							
						case "Value":
							// Enum.Parse accepts names, comma-separated flag names and numbers,
							// and throws on anything else, so a bad stored value aborts the load.
							m_value=(T)Enum.Parse(typeof(T),reader.ReadString());
							break;
						case "Default":
							m_defaultValue=(T)Enum.Parse(typeof(T),reader.ReadString());
							break;
						default:
							break;
					}
				}
			}
			// Cleared after loading because the cached legal values may have been computed before
			// the stored values were read.
			m_legalSingleValueChoices=null;
			m_legalComboValueChoices = null;
		}


		private bool Validate(T value)
		{
			String validationM;
			return IsValueValid(value,out validationM);
		}

		/// <summary>
		/// With RestrictValueToChoices the value is checked against ValueChoices; otherwise it is
		/// checked against every member the enum declares.
		/// </summary>
		private bool IsValueValid(T value, out string errorMessage)
		{
			bool bIsValid=false;
			StringBuilder sb=new StringBuilder();
			errorMessage=string.Empty;
			if (this.RestrictValueToChoices)
			{
				if (this.IsValueInLegalChoices(value))
				{
					bIsValid=true;
				}
				else //fValue not in the allowed value choices list
				{
					sb.AppendFormat("Value {0} not listed in allowed value choices.", value);				
					errorMessage=sb.ToString();
					bIsValid=false;
				}
			}
			else if (IsValueInEnum(value))
			{
				bIsValid=true;
			}
			else  //fValue not in the allowable values of the enum specified by the template
			{
				sb.AppendFormat("Value must be {0}", this.LimitString(true));
				errorMessage=sb.ToString();
				bIsValid=false;
			}
			return bIsValid;
		}

		// we use a long as the underling value of the enum because a long can hold a uint32 w/o causing sign
		// problems when we compare vales
		private long[] LegalSingleValueChoices()
		{
			// The result is cached until ValueChoices, the restriction flag or deserialization
			// resets the field.
			if (null!=m_legalSingleValueChoices)
			{
				return m_legalSingleValueChoices;
			}

			long[] legal= new long[0];
			// if we're restricting the choices of the parameter then use them
			if (RestrictValueToChoices)
			{
				T[] choices=ValueChoices;

				legal= new long[choices.Length];
				for (int i=0; i<choices.Length; i++)
				{
					// Values are widened to long so that an enum backed by uint keeps its high bit
					// positive when compared.
					legal[i]=(long)Convert.ChangeType(choices[i],typeof(long),System.Globalization.CultureInfo.CurrentUICulture);
				}
			}
			else ///......or if we don't restrict value use the enum as a whole
			{
				T[] values= (T[])Enum.GetValues( m_enumType);
				legal= new long[values.Length];
				for (int i=0; i<values.Length; i++)
				{
					legal[i]=(long)Convert.ChangeType(values[i],typeof(long),System.Globalization.CultureInfo.CurrentUICulture);
				}
			}

			// separate zero and power of two values from combination values
			List<long> validEnums= new List<long>();
			// A non-flags enum keeps every legal value; a flags enum keeps only zero and
			// single-bit values, so 1, 2 and 4 stay while 3 is left to the combination list.
			if (false ==EnumHasFlagsAttribute())
			{
				for (int i=0; i<legal.Length; i++)
				{
					long value= (long) Convert.ChangeType(legal[i],typeof(long),System.Globalization.CultureInfo.CurrentUICulture);
					validEnums.Add(value);
				}
			}
			else
			{
				for (int i=0; i<legal.Length; i++)
				{
					long value= (long) Convert.ChangeType(legal[i],typeof(long),System.Globalization.CultureInfo.CurrentUICulture);
					if ( IsZeroOrPowerOfTwo(value))
					{
						validEnums.Add(value);
					}
				}
			}

			m_legalSingleValueChoices=validEnums.ToArray();
			return m_legalSingleValueChoices;
		}

		// we use a long as the underling value of the enum because a long can hold a uint32 w/o causing sign
		// problems when we compare vales
		private long[] LegalComboValueChoices()
		{
			// Lists the multi-bit values declared by the enum, narrowed to ValueChoices when the
			// restriction is on; for example, with members 1, 2 and 3, only 3 is listed.
			if (null!=m_legalComboValueChoices)
			{
				return m_legalComboValueChoices;
			}

			// if the type of this parameter doesn't have the flags attribute then there can't
			// be any combination values that are legal
			if (false==EnumHasFlagsAttribute())
			{
				m_legalComboValueChoices=new long[0];
			}
			else
			{
				T[] values = (T[])Enum.GetValues(m_enumType);
				bool restrict = RestrictValueToChoices;

				long[] choices = new long[0];
				if (restrict)
				{
					T[] tChoices=ValueChoices;
					choices= new long[tChoices.Length];
					for (int i=0; i<tChoices.Length; i++)
					{
						choices[i]=(long)Convert.ChangeType(tChoices[i],typeof(long),System.Globalization.CultureInfo.CurrentUICulture);
					}
				}

				// remove zero and single values because they're not combination values
				List<long> validEnums= new List<long>();
                for (int i = 0; i < values.Length; i++)
                {
                    long value = (long) Convert.ChangeType(values[i], typeof(long), System.Globalization.CultureInfo.CurrentUICulture);
					// Zero and single-bit members are skipped because LegalSingleValueChoices
					// already covers them.
					if (!IsZeroOrPowerOfTwo(value))
					{
						if (restrict)
						{
							for (int j=0; j<choices.Length; j++)
							{
								if (value==choices[j])
								{
									validEnums.Add(value);
									break;
								}
							}
						}
						else
						{
							validEnums.Add(value);
						}
					}
				}
				m_legalComboValueChoices=validEnums.ToArray();
			}
			return m_legalComboValueChoices;
		}

		/// <summary>
		/// Negative values never count, so an enum member with the sign bit set is never a legal
		/// single value.
		/// </summary>
		private bool IsZeroOrPowerOfTwo(long value)
		{
			// negative values aren't eligible
			if (value<0)
			{
				return false;
			}

			if (value==0)
			{
				return true;
			}
			long test=1;
			// 0x3FFFFFFFFFFFFFFF is 2^62 - 1, so the loop checks 1, 2, 4 ... 2^62 and stops before
			// doubling could overflow into the sign bit.
			long maxMinus1 = 0x3FFFFFFFFFFFFFFF; // half of int64 max
			while (test<=maxMinus1)
			{
				if (value==test)
				{
					return true;
				}
				else
				{
					if (test<=maxMinus1)
					{
						test=test*2;
					}
					else
					{
						return false;
					}
				}
			}
			return false;
		}

		private bool EnumHasFlagsAttribute()
		{
			object[] attToCheck = m_enumType.GetCustomAttributes(typeof(FlagsAttribute),false);
			if (attToCheck.Length==0)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// For a flags enum any value whose bits all lie within the OR of the declared members
		/// passes, so with members 1, 2 and 4 the value 6 is accepted although it is not declared.
		/// </summary>
		private bool IsValueInEnum(T value)
		{
			bool retVal=false;
			if (this.EnumHasFlagsAttribute())
			{
				T[] arrayVals=(T[])System.Enum.GetValues(m_enumType);
				retVal=IsDefined(arrayVals,value);
			}
			else
			{
				retVal=Enum.IsDefined(m_enumType,value);
			}
			return retVal;
		}

		private bool IsValueInLegalChoices(T value)
		{
			// if the parameter has the flags attribute, then logical-OR combinations of fValue
			// choices are acceptable as the value of the parameter
			bool bRetVal;
			// A flags value passes if it is a legal single value, a declared legal combination, or
			// made only of bits from the legal single values.
			if (this.EnumHasFlagsAttribute())
			{
				bRetVal=false;
				long[] singleLegalVals=LegalSingleValueChoices();
				long[] comboLegalVals=LegalComboValueChoices();
				long longValue=(long) Convert.ChangeType(value,typeof(long),System.Globalization.CultureInfo.CurrentUICulture);

				// get the legal single value choices and determine whether the value to check
				// is one of them
				if (IsZeroOrPowerOfTwo(longValue))
				{
					for (int i=0; i<singleLegalVals.Length; i++)
					{
						if (singleLegalVals[i]== longValue)
						{
							bRetVal=true;
							break;
						}
					}
				}
				else
				{
					// check combined bits against defined combos
					for (int i=0; i<comboLegalVals.Length;i++)
					{
						if (comboLegalVals[i]==longValue)
						{
							bRetVal=true;
							break;
						}
					}

					// now attempt to check against a combination of all valid enum bits
					if (!bRetVal)
					{
						long cummulativeEnumValue=0;
						for (int i=0; i<singleLegalVals.Length;i++)
						{
							cummulativeEnumValue=cummulativeEnumValue | singleLegalVals[i];
						}
						// Accepts the value only if it has no bit outside the union; with legal
						// singles 1 and 4, the value 5 passes and 6 fails.
						if ((longValue & cummulativeEnumValue)==longValue)
						{
							bRetVal=true;
						}
					}
				}
			}
			// otherwise go through the whole enum to find the value
			else
			{
				// get the list of legal values
				T[] legalValues = this.ValueChoices;

				// iterate through the list of legal values to see if the value is among the choices
				int testValue=(int) Convert.ChangeType(value,typeof(int),System.Globalization.CultureInfo.CurrentUICulture);
				bRetVal=false;
				for (int i=0; i<legalValues.Length; i++)
				{
					int legalvalue=(int) Convert.ChangeType(legalValues[i],typeof(int),System.Globalization.CultureInfo.CurrentUICulture);
					if (legalvalue==testValue)
					{
						bRetVal=true;
						break;
					}
				}
			}
			return bRetVal;
		}

		private bool IsDefined(T[] tArrays, T value)
		{
			// Converts through int, so members beyond int range throw an OverflowException; an
			// enum with no members would fail at index 0, but the constructors refuse non-enum T
			// and the default constructor refuses empty enums.
			int[] rgConvertToInt = new int[tArrays.Length];

			for (int l = 0; l < tArrays.Length; l++)
			{
				rgConvertToInt[l] = (int)Convert.ChangeType(tArrays[l],
					typeof(int),
					System.Globalization.CultureInfo.CurrentUICulture);
			}

			int valueToTest = rgConvertToInt[0];

			for (int k = 1; k < rgConvertToInt.Length; k++)
			{
				valueToTest |= rgConvertToInt[k];
			}

			int valueToTestConv = (int)Convert.ChangeType(value,
				typeof(int),
				System.Globalization.CultureInfo.CurrentUICulture);

			// True when every bit of the value is present in the OR of all members.
			if ((valueToTest & valueToTestConv) != valueToTestConv)
				return false;
			else
				return true;
		}

		#endregion Enum parameter implementation and overrides

		#region Parameter
		public override string ToString()
		{
			return this.ValueString;
		}

		protected override IParameter MakeClone()
		{
			// Locked so the copy constructor reads a consistent value, default and choice list.
			lock (this)
			{
				return new EnumParameter<T>(this);
			}
		}
        
		/// <summary>
		/// Method to determine if all of the objects aspects of state (including all of its
		/// members including the value and default value objects) are valid.
		/// </summary>
		/// <returns>True if valid. If not valid, check the ValidationMessage property</returns>
		public override bool Validate()
		{
			lock (this)
			{
				base.IsValid=this.IsValueValid(m_value,out m_validationMessage);
				return base.IsValid;
			}
		}

		/// <summary>
		/// Method to return a string that is an expression of the limits of the Value of this 
		/// parameter - eg. "A double between -1000 and +10,000"
		/// </summary>
		/// <param name="withType">Indicate whether or not the string should contain the
		/// legal type of the value - eg. "a double"</param>
		/// <returns>Human readable string that is an expression of the Value's limits</returns>
		public override string LimitString(bool withType)
		{
			lock (this)
			{
				StringBuilder sb = new StringBuilder();
				if (withType)
				{
					sb.Append("an enumerated value from ");
				}

				sb.AppendFormat("{0}", m_enumType.ToString());

				return sb.ToString();
			}
		}
		#endregion Parameter
		public override bool Equals(IParameter other)
		{
			lock (this)
			{
				// The cast turns any parameter that is not an EnumParameter<T> into null before
				// the typed Equals overload runs.
				return this.Equals((IEnumParameter<T>)(other as EnumParameter<T>));
			}
		}

		public override void CopyFrom(IParameter source)
		{
			lock (this)
			{
				EnumParameter<T> sourceParameter = source as EnumParameter<T>;
				if (sourceParameter == null)
				{
					StringBuilder sb = new StringBuilder();
					sb.AppendFormat("Source parameter was not of type EnumParameter<{0}>.", m_enumType.ToString());
					throw new ArgumentException(sb.ToString());
				}
				// The choice array is copied element by element, so later edits to the source's
				// array do not show up here; a null source array leaves this object's own array
				// unchanged.
				m_enumType = sourceParameter.m_enumType;
				m_value = sourceParameter.m_value;
				m_defaultValue = sourceParameter.m_defaultValue;
				m_restrictValueChoices = sourceParameter.RestrictValueToChoices;
				m_legalSingleValueChoices = null;
				m_legalComboValueChoices = null;
				if (sourceParameter.ValueChoices != null)
				{
					m_valueChoices = new T[sourceParameter.ValueChoices.Length];
					for (int j = 0; j < sourceParameter.ValueChoices.Length; j++)
						m_valueChoices[j] = sourceParameter.ValueChoices[j];
				}
				base.CopyFrom(source);
			}
		}

		#region ICompareValues
		// these let the enum parameter support the ICompareValues interface
		protected override object ValueObject
		{
			get { return this.m_value; }
		}
		protected override object DefaultValueObject
		{
			get { return this.m_defaultValue; }
		}
		#endregion

		#region ICollectionElement
		/// <summary>
		/// Assigns directly, so no validation runs and no change event is raised.
		/// </summary>
		public override void SetToDefault()
		{
			m_value = m_defaultValue;
		}

		#endregion ICollectionElement

		#region IEnumParameter<T> Members

		/// <summary>
		/// returns an array of the value choices if RestrictValueToChoices==true. If RestrictValueToChoices==false
		/// the hard coded list of enumeration values in declared enum type T is returned
		/// (see System.Enum.GetValues(typeof(T)))
		/// </summary>
		public T[] ValueChoices
		{
			get
			{
				return m_valueChoices;
			}
			// Copies the array so callers cannot change the choices behind the cache; a null value
			// throws a NullReferenceException.
			set 
			{
				m_valueChoices = new T[value.Length];
				for (int i = 0; i < value.Length; i++)
					m_valueChoices[i] = value[i];

				m_legalSingleValueChoices = null;
				m_legalComboValueChoices = null;
			}
		}

		public bool RestrictValueToChoices
		{
			get
			{
				return m_restrictValueChoices;
			}
			set
			{
				// Only the single-value cache is reset here; the combination cache keeps whatever
				// was built under the earlier setting.
				m_restrictValueChoices = value;
				m_legalSingleValueChoices=null;
			}
		}

		/// <summary>
		/// Returns the Type of the enum this parameter holds. If this type has the [System.Flags]
		/// attribute, then in the comobo box combinations of values can be generated.
		/// </summary>
		public Type EnumType
		{
			get
			{
				return m_enumType;
			}
		}

		/// <summary>
		/// The cast throws an InvalidCastException for anything that is not a boxed T.
		/// </summary>
		public bool IsValueValid(object value)
		{
			String errorMessage;
			return IsValueValid((T)value, out errorMessage);
		}

		public T Value
		{
			get
			{
				return m_value;
			}
			set
			{
				lock (this)
				{
					// Validation happens before assignment, so a rejected value leaves m_value as
					// it was and raises no event.
					if (false == Validate(value))
					{
						throw new ArgumentException(this.ValidationMessage);
					}
					m_value = value;
					
					// raise the IParameter change event
					base.RaiseValueChangeEvent();
				}
			}
		}

		public T DefaultValue
		{
			get
			{
				return m_defaultValue;
			}
			set
			{
				lock (this)
				{
					// Defaults go through the same checks as values but raise no change event.
					if (false == Validate(value))
					{
						throw new ArgumentException(this.ValidationMessage);
					}
					m_defaultValue = value;
				}
			}
		}

		public IEnumParameter<T> Clone()
		{
			return this.MakeClone() as IEnumParameter<T>;
		}

		/// <summary>
		/// True when value, default value and base state are equal.
		/// </summary>
		public bool Equals(IEnumParameter<T> other)
		{
			return (other != null) && m_value.Equals(other.Value) && m_defaultValue.Equals(other.DefaultValue) && base.Equals(other);
		}
        #endregion

        /// <summary>
        /// Retrieve a string representation of the value of this parameter
        /// (in an enum parameter, the string representation of the enum value)
        /// </summary>
        public override string ValueString
        {
            get 
            {
                // Flags values can combine members, which Enum.GetName cannot name, so ToString is
                // used to give "A, B"; for a non-flags enum GetName returns null when the value is
                // undeclared.
                if (typeof(T).IsDefined(typeof(FlagsAttribute), false))
                    return m_value.ToString();
                return Enum.GetName(m_enumType, m_value);
            }
        }

        /// <summary>
        /// Enum strings support localization
        /// </summary>
        public string LocalizedValueString
        {
            get { return BaseUtilities.GetEnumString(m_value, true); }
        }
	}
}
