//******************************************************************************
//  Description: Contains the definition of the ResultAttributeValueDictionary class
//******************************************************************************
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;



namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
	/// This class stores the record values keyed by result attribute, together
	/// with the unit dictionary and the attribute definitions used to round,
	/// format and convert them.
	/// </summary>
	/// 
	/// <exclude />
	[ Serializable() ]
    public class ResultAttributeValueDictionary : ISerializable, IResultAttributes, IConvertibleValueContainer,
        IEnumerable<KeyValuePair<ResultAttribute, object>>, IEnumerable
	{
		/// <summary>
		/// Can be replaced through UnitDictionary, which the nested table does after
		/// deserialization.
		/// </summary>
		IUnitDictionary						m_unitDict;
		AttributeDefinitions				m_attrDefDictionary;

		// needed by nested tables for computed attributes
		ComputedHasValueDelegate			m_hasValuesDelegate;
		/// <summary>
		/// Used only for attributes marked computed; HasValue, Value and ValuedAttributes call
		/// these without a null check.
		/// </summary>
		ComputedResultAttributeValueDelegate		m_computedValueDelegate;
        /// <summary>
        /// When set, it overrides the unit dictionary for every lookup of the current unit.
        /// </summary>
        CurrentUnitDelegate m_currentUnitDelegate;
        BoolValueStringDelegate m_boolValueStringDelegate;
        Dictionary<ResultAttribute, object> m_ValueDictionary;
        string m_owningClass;
        DateTime m_LastPrecisionUpdate;
        /// <summary>
        /// Used as the serialization key prefix and as the default owning-class name.
        /// </summary>
        static string m_pfx = "ResultAttributeValueDictionary";
        /// <summary>
        /// Never assigned, so 0 is always what gets written.
        /// </summary>
        int m_version;

        public DateTime LastPrecisionUpdate
        {
            get
            {
                return m_LastPrecisionUpdate;
            }
            set
            {
                m_LastPrecisionUpdate = value;
            }
        }


        // This list is made available to learn which value Dictionary keys have been updated to new value.  
        internal List<DataValueType> ChangedDataValueTypes
		{
			get
			{
				return m_changedDataValueTypes;
			}
		}

		/// <summary>
		/// Refilled by ConvertUnitsWithExceptions and UpdatePrecision; it describes only the latest
		/// call.
		/// </summary>
		List<DataValueType> m_changedDataValueTypes = new List<DataValueType>();

		#region --- Constructors ---
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="attrDefDictionary">Attribute definition dictionary for the instance</param>
		/// <param name="unitDictionary">Unit dictionary for the instance.</param>
		///
		public ResultAttributeValueDictionary(AttributeDefinitions attrDefDictionary,
			IUnitDictionary unitDictionary)
		{
			m_ValueDictionary = new Dictionary<ResultAttribute, object>();
			
			m_attrDefDictionary = attrDefDictionary;
			m_unitDict = unitDictionary;
			m_hasValuesDelegate = null;
			m_computedValueDelegate = null;
            m_currentUnitDelegate = null;
            m_boolValueStringDelegate = null;
            m_owningClass = m_pfx;
		}



		/// <summary>
		/// Copy constructor
		/// </summary>
		/// 
		public ResultAttributeValueDictionary(ResultAttributeValueDictionary source)
		{

            // Entries are copied one by one; the stored objects themselves are shared with the
            // source.
            m_ValueDictionary = new Dictionary<ResultAttribute, object>();
                foreach (KeyValuePair<ResultAttribute, object> kvp in source.m_ValueDictionary)
                {
                    m_ValueDictionary.Add(kvp.Key, kvp.Value);
                }


			// The unit dictionary is copied so unit changes do not reach the source; attribute
			// definitions are shared by reference.
			m_unitDict = new UnitDictionary(source.m_unitDict);
			m_attrDefDictionary = source.m_attrDefDictionary;

			m_hasValuesDelegate = source.m_hasValuesDelegate;
			m_computedValueDelegate = source.m_computedValueDelegate;
            m_currentUnitDelegate = source.m_currentUnitDelegate;
            m_boolValueStringDelegate = source.m_boolValueStringDelegate;
            // The owning class resets to the default rather than copying the source's name.
            m_owningClass = m_pfx;
		}

        /// <summary>
        /// Serialization
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue(m_pfx + "m_version", m_version);
            // The entry count is stored so the reader knows how many numbered Key/Value pairs to
            // read.
            info.AddValue(m_pfx + "numOfEntries", m_ValueDictionary.Count);

            int ind = 0;
            foreach (KeyValuePair<ResultAttribute, object> attr in m_ValueDictionary)
            {
                // Invariant culture keeps the index suffix identical across machines.
                info.AddValue(m_pfx + "Key" + ind.ToString(CultureInfo.InvariantCulture), attr.Key);
                info.AddValue(m_pfx + "Value" + ind.ToString(CultureInfo.InvariantCulture), attr.Value);
                ind++;
            }
        }

        /// <summary>
        /// De-Serilaization
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        ResultAttributeValueDictionary(SerializationInfo info, StreamingContext context)
		{
			m_hasValuesDelegate = null;
			m_computedValueDelegate = null;
            m_currentUnitDelegate = null;
            m_boolValueStringDelegate = null;
            // Delegates, definitions and the unit dictionary are not serialized; the owner must
            // set them again after loading.
            m_owningClass = m_pfx;

            m_ValueDictionary = new Dictionary<ResultAttribute, object>();


            int version = info.GetInt32(m_pfx + "m_version");
            int size = info.GetInt32(m_pfx + "numOfEntries");
            // Any other version leaves the dictionary empty without an error.
            if (version == 0)
            {
                for (int ind = 0; ind < size; ind++)
                {
                    try
                    {
                        // The index suffix must match the one written with invariant culture.
                        ResultAttribute key = (ResultAttribute)info.GetValue(m_pfx + "Key" + ind.ToString(CultureInfo.CurrentUICulture), typeof(ResultAttribute));
                        object value = info.GetValue(m_pfx + "Value" + ind.ToString(CultureInfo.CurrentUICulture), typeof(object));

                        m_ValueDictionary.Add(key, value);
                    }
                    catch { throw; }
                }
            }
        }
		#endregion // --- Constructors ---

		#region --- ResultAttributeValueDictionary Implements IResultAttributes ---
/// <summary>
/// Implements IResultAttributes.ClearAllValues
/// </summary>
		void IResultAttributes.ClearAllValues()
		{
            m_ValueDictionary.Clear();
		}

		/// <summary>
		/// Implements IResultAttributes.ClearValues
		/// </summary>
		/// <param name="attribute"></param>
		void IResultAttributes.ClearValues(ResultAttribute attribute)
		{
            if (m_ValueDictionary.ContainsKey(attribute))
            {
                m_ValueDictionary.Remove(attribute);
            }
		}

		/// <summary>
		/// Implements IResultAttributes.HasValue
		/// </summary>
		/// <param name="attribute"></param>
		/// <returns></returns>
		bool IResultAttributes.HasValue(ResultAttribute attribute)
		{
            if (m_ValueDictionary.ContainsKey(attribute))
			{
				return true;
			}
            // Stored values take precedence; an attribute that is not defined reports no value.
            return IsComputedAttribute(attribute) ?
						m_hasValuesDelegate.Invoke(attribute) : false;

		}

		/// <summary>
		/// Implements IResultAttributes.RoundedValue
		/// </summary>
		/// <param name="attribute"></param>
		/// <returns></returns>
		object IResultAttributes.RoundedValue(ResultAttribute attribute)
		{
			// Throws ArgumentOutOfRangeException when the attribute is undefined or has no value.
			ResultAttributeInfo info = ValidateHasValue(attribute);
			object currentValue = ((IResultAttributes)(this)).Value(attribute);
			// Bool, string, unit and enum values are returned as they are, without rounding.
			if(typeof(bool)==info.Type
				|| typeof(string)==info.Type
				|| typeof(DataUnit)==info.Type
                || info.Type.BaseType==typeof(System.Enum))
			{
				return currentValue;
			}

			// Dispatch follows the runtime type of the value, which may differ from the declared
			// type.
			Type t = currentValue?.GetType();
			if (t == typeof(double))
			{
				DataValueType dvType = this.AttributeDataValueType(attribute);
				DataUnit unit = this.CurrentUnit(dvType);
				// Digits depend on both the data type and the current unit; e.g. a value of
				// 1.23456 rounded to 2 digits gives 1.23.
				int numberOfDigit = PrecisionLibrary.GetPrecisionDigits(dvType, unit);
                return System.Math.Round((double)currentValue, numberOfDigit);
            }
			else if (t == typeof(int) || t == typeof(long))
			{
				return currentValue;
			}
			else if (t == typeof(float))
			{
				DataValueType dvType = this.AttributeDataValueType(attribute);
				DataUnit unit = this.CurrentUnit(dvType);
				int numberOfDigit = PrecisionLibrary.GetPrecisionDigits(dvType, unit);
                // Rounded as a double and narrowed back, so the caller still receives a float.
                return  (float)System.Math.Round((double)(float)currentValue, numberOfDigit);
			}
			else
			{
				// Any other runtime type, such as short or Color, yields null.
				return null;
			}
		}

		/// <summary>
		/// Implements IResultAttributes.UnitsAndPrecision
		/// </summary>
		/// <param name="dvType"></param>
		/// <returns></returns>
		IUnitsAndPrecision IResultAttributes.UnitsAndPrecision(DataValueType dvType)
		{
			// Used when no precision is registered: 1 digit in scientific notation.
			long digits = 1;
			DisplayPrecisionType pType = DisplayPrecisionType.Scientific;

			DataUnit unit = this.CurrentUnit(dvType);

			IPrecisionInfo precisionInfo = PrecisionLibrary.GetPrecision(dvType, unit);
			
			if (precisionInfo != null)
			{
				pType = precisionInfo.PrecisionType;
				digits = precisionInfo.Digits;
			}
			return new UnitsAndPrecision(dvType, unit, pType, digits);
		}

		/// <summary>
		/// Implements IResultAttributes.Value.  This returns the actual value stored in
		/// the value dictionary
		/// </summary>
		/// <param name="attribute"></param>
        /// <returns></returns>
        object IResultAttributes.Value(ResultAttribute attribute)
		{
            if (m_ValueDictionary.ContainsKey(attribute))
			{
				return m_ValueDictionary[attribute];
			}

            // An attribute stored in the dictionary wins over its computed value; an undefined
            // attribute yields null.
            return IsComputedAttribute(attribute) ?
				m_computedValueDelegate(attribute) : null;
		}

		/// <summary>
		/// Implements IResultAttributes.ValueString
		/// </summary>
		/// <param name="attribute"></param>
        /// <returns></returns>
        String IResultAttributes.ValueString(ResultAttribute attribute)
		{
			ResultAttributeInfo info = ValidateHasValue(attribute);
			object value = ((IResultAttributes)(this)).Value(attribute);
			string valueString = string.Empty;
            // Dispatch here follows the declared attribute type; a stored value of another type
            // can fail the cast.
            if(info.Type == typeof(bool))
            {
                bool boolValue = (bool)value;
                if (m_boolValueStringDelegate != null)
                {
                    valueString = m_boolValueStringDelegate(attribute, boolValue);
                }
                else
                {
                    valueString = boolValue.ToString();
                }
                    
            }
			else if(info.Type==typeof(float)||info.Type==typeof(double))
			{
				DisplayPrecisionType pType;
				long pDigits;
				PrecisionValues(attribute, out pType, out pDigits);
                valueString = BaseUtilities.FormatDouble(Convert.ToDouble(value), pType, pDigits, false);
			}
            else if (info.Type == typeof(short) || info.Type == typeof(int) || info.Type == typeof(long))
            {
                DisplayPrecisionType pType;
                long pDigits;
                PrecisionValues(attribute, out pType, out pDigits);
                long lvalue = Convert.ToInt64(value, CultureInfo.CurrentUICulture);
                valueString = BaseUtilities.FormatLong(lvalue, pType, pDigits);
            }
            else if (info.Type == typeof(string))
            {
                valueString = Convert.ToString(value);
            }
            else if(info.Type.BaseType==typeof(System.Enum))
            {
                valueString = BaseUtilities.GetEnumString(value, true);
            }
            else if (info.Type == typeof(Color))
            {
                valueString = ((Color)value).Name.ToString();
            }
			else
			{
                // Types not listed give null, not an empty string.
                valueString = null;
			}
			return valueString;
		}

		/// <summary>
		/// Implements IResultAttributes.ValuedAttributes
		/// </summary>
		List<ResultAttribute> IResultAttributes.ValuedAttributes
		{
			get
			{
				List<ResultAttribute> list = new List<ResultAttribute>( );
                // Listed in definition order, not in the order values were stored; stored keys
                // without a definition are left out.
                Dictionary<ResultAttribute, ResultAttributeInfo> definitions = this.AttrDefDictionary.Dictionary;
				foreach (KeyValuePair<ResultAttribute, ResultAttributeInfo> kvp in definitions)
				{
					ResultAttribute att = kvp.Key;
					ResultAttributeInfo info = kvp.Value;
					if(info.IsComputed)
					{
                        // Calls the delegate without a null check, so any computed attribute needs
                        // it set.
                        if (m_hasValuesDelegate.Invoke(att))
						{
							list.Add(att);
						}
					}
					else
					{
                        if (m_ValueDictionary.ContainsKey(att))
						{
							list.Add(att);
						}
					}
				}
				return list;
			}
		}
		#endregion // --- ResultAttributeValueDictionary Implements IResultAttributes ---
		#region --- Private Methods ---
		private void ValidateAttribute(ResultAttribute attribute)
		{
			if (!this.AttrDefDictionary.Dictionary.ContainsKey(attribute))
			{
                ThrowUnsupportedAttribute(attribute);
			}
		}

        private void ThrowUnsupportedAttribute(ResultAttribute attribute)
        {
            // The resource template is formatted with the owning class name.
            string msgTemplate = BaseUtilities.GetResourceString("Not_Supported_Attribute_For_V0_Class", true);
            string msg = string.Format(msgTemplate, m_owningClass);
            throw new ArgumentOutOfRangeException("attribute", attribute, msg);
        }

		private ResultAttributeInfo  ValidateHasValue(ResultAttribute attribute)
		{
			this.ValidateAttribute(attribute);
			bool hasValue = ((IResultAttributes)this).HasValue(attribute);
			
			if (!hasValue)
			{
				throw new ArgumentOutOfRangeException("attribute",attribute,"Attribute does not have a value");
			}
			return this.AttrDefDictionary.Dictionary[attribute];
		}

		/// <summary>
		/// this procedure receives attribute and returns precision digits and
		/// display precision type.  This procedure works with both extended precision
		/// unit designator and original precision designator typing.
		/// </summary>
		/// <param name="attribute"></param>
		/// <param name="pType"></param>
		/// <param name="pDigits"></param>
		void PrecisionValues(ResultAttribute attribute, out DisplayPrecisionType pType, out long pDigits)
		{
			DataValueType dvType = this.AttributeDataValueType(attribute);
			
			DataUnit unit = this.CurrentUnit(dvType);
			IPrecisionInfo precisionInfo = PrecisionLibrary.GetPrecision(dvType, unit);

			// Fallback when no precision is registered: 1 digit for float or double, 0 for other
			// types, always scientific.
			if (precisionInfo == null)
            {
                pDigits = 1;
                if (this.AttrDefDictionary.Dictionary.ContainsKey(attribute))
                {
                    ResultAttributeInfo info = this.AttrDefDictionary.Dictionary[attribute];
                    Type t = info.Type;
                    if(t!=typeof(float) && t!=typeof(double))
                    {
                        pDigits = 0;
                    }
                }
				pType = DisplayPrecisionType.Scientific;
			}
			else
            {
                pDigits = precisionInfo.Digits;
                pType = precisionInfo.PrecisionType;
             }
        }
        /// <summary>
        /// Order is delegate, then unit dictionary, then Unknown.
        /// </summary>
        DataUnit CurrentUnit(DataValueType dvType)
        {
            if (m_currentUnitDelegate != null)
            {
                return m_currentUnitDelegate(dvType);
            }
            else if(m_unitDict.ContainsKey(dvType))
            {
                return m_unitDict[dvType];
            }
            else
            {
                return DataUnit.Unknown;
            }
        }
		private DataValueType AttributeDataValueType(ResultAttribute attribute)
		{
            // Undefined attributes map to DataValueType.None.
            return this.AttrDefDictionary.Dictionary.ContainsKey(attribute) ?
						this.AttrDefDictionary.Dictionary[attribute].DataValueType :
						DataValueType.None;
		}

		private bool IsComputedAttribute(ResultAttribute attribute)
		{
			return this.AttrDefDictionary.Dictionary.ContainsKey(attribute) ?
						this.AttrDefDictionary.Dictionary[attribute].IsComputed : false;
		}
		#endregion // --- Private Methods ---
		#region ICol, Override and overload
        /// <summary>
		/// To facilitate the native language fovarable code
		/// running foreach loop on this object.  Normally, this 
		/// IEnumerable interface is not necessary.
		/// </summary>
        public IEnumerator<KeyValuePair<ResultAttribute, object>> GetEnumerator()
        {
            return m_ValueDictionary.GetEnumerator();
        }

		/// <summary>
		/// Override of the Equals method.
		/// </summary>
		/// <param name="obj">Instance of ColTable to compare</param>
		/// <returns>true if the instances are equal, false otherwise</returns>
		public override bool Equals(object obj)
		{
			bool equal = true;
			if(obj == null)
			{
				equal = false;
			}
			else if(this.GetType() != obj.GetType())
			{
				equal = false;
			}
			else
			{
				ResultAttributeValueDictionary dict = obj as ResultAttributeValueDictionary;
				// Compares by reference, so only dictionaries sharing one definitions object can
				// be equal.
				if(this.AttrDefDictionary != dict.AttrDefDictionary)
				{
					equal = false;
				}
				else if(!((IResultAttributes)this).ValuedAttributes.SequenceEqual(((IResultAttributes)dict).ValuedAttributes))
				{
					equal = false;
				}
                else
                {
                    foreach(ResultAttribute attr in ((IResultAttributes)this).ValuedAttributes)
                    {
                        // Compares boxed values by value.
                        if(!object.Equals(this[attr], dict[attr]))
                        {
                            equal = false;
                            break;
                        }
                    }
                }

			}
			return equal;
		}

		/// <summary>
		/// Override of the GetHashCode method.
		/// </summary>
		public override int GetHashCode()
		{
            return this.AttrDefDictionary.GetHashCode();
		}
		#endregion "Cols List overrides"
        #region "IEumerable interface"
		/// <summary>
		/// To facilitate the native language fovarable code
		/// running foreach loop on this object.  Normally, this 
		/// IEnumerable interface is not necessary.
		/// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
        #endregion
        #region "Indexers"
/// <summary>
/// Support [attribute] index on the dictionary instance.
/// </summary>
		public object this[ResultAttribute attribute]
		{
			get
			{
				return ((IResultAttributes)this).Value(attribute);
			}
			set
			{
                // Assigning null removes the value.
                if(value == null)
                {
                    if (m_ValueDictionary.ContainsKey(attribute))
                    {
                        m_ValueDictionary.Remove(attribute);
                    }
                }
                else if(!this.IsComputedAttribute(attribute))
				{
                    if(!m_ValueDictionary.ContainsKey(attribute))
                    {
                        m_ValueDictionary.Add(attribute, value);
                    }
                    else
                    {
                        m_ValueDictionary[attribute] = value;
                    }
				}
			}
		}
		#endregion // "Indexers"
        #region "Other Interface and Delegates"
        /// <summary>
		/// Dictionary that holds the DataUnit keyed by DataValueType
		///  the instance change the unit type it is stored in this dictionary
		/// </summary>
		public IUnitDictionary UnitDictionary
		{
			get
			{
				return this.m_unitDict;
			}
			set
			{
				this.m_unitDict = value;
			}
		}

		/// <summary>
		/// The attribute definition dictionary instance.
		/// This is normally created at the Nested Table level.
		/// The dictionary instance is referenced on the ResultAttributeValueDictionary to 
		/// assign proper attribute to units/digits information in validation phase.
		/// </summary>
		public AttributeDefinitions AttrDefDictionary
		{
			get
			{
				return this.m_attrDefDictionary;
			}
			set
			{
				this.m_attrDefDictionary = value;
			}
		}
		
		/// <summary>
		/// This is a convenient method to call value dictionary instance contains value.
		/// </summary>
		/// <param name="attribute"></param>
		/// <returns></returns>
		public bool ContainsKey(ResultAttribute attribute)
		{
            return m_ValueDictionary.ContainsKey(attribute);
		}

		/// <summary>
		/// The delegate to call the procedure to determine wheter the value
		/// for the dictionary is assigned. This comes from
		/// nested table class defining the attributes.
		/// The instance of the value dictionary is created either nested table
		/// or Records.
		/// </summary>
		public ComputedHasValueDelegate ComputedHasValueDelgate
		{
			set
			{
				this.m_hasValuesDelegate = value;
			}
		}

		/// <summary>
		/// The delegate to call the procedure to determine get the computed value.
		/// This comes from nested table class defining the attributes.
		/// The instance of the value dictionary is created either nested table
		/// or Records.
		/// When one or more of the compound ID list type is supplied in the payload,
		/// this feature should be enabled to derive value.
		/// </summary>
		public ComputedResultAttributeValueDelegate ComputedResultAttributeValueDelegate
		{
			set
			{
				this.m_computedValueDelegate = value;
			}
		}

        /// <summary>
        /// Nested table element can be assigned to this value dictionary so
        /// that unit processing considers the extended precision assignment to
        /// each value (as opposie to using global dvUnit value).
        /// </summary>
        public CurrentUnitDelegate CurrentUnitDelegate
        {
            set
            {
                m_currentUnitDelegate = value;
            }
        }

        /// <summary>
        /// This delegate is used to overcome lack of value translation mechansim
        /// the legacy implementation used.
        /// </summary>
        public BoolValueStringDelegate BoolValueStringDelegate
        {
            set
            {
                m_boolValueStringDelegate = value;
            }
        }

        /// <summary>
        /// The class that holds this value dictionary sets the data member so
        /// this value is available for diagnostic purpose.
        /// </summary>
        public string OwningClass
        {
            get
            {
                return m_owningClass;
            }
            set
            {
                m_owningClass = value;
            }
        }
#endregion //"Other Interface and Delegates"
        
        #region "IConvertibleValueContainer.ConvertUnits"
        /// <summary>
        /// This procedure is called by the list class (nested table, atrac ion list, etc.)
        /// Method includes exceptions list parameter to overcome need to directly call
        /// convert units explicitly excluding certain attributes.
        /// </summary>
        /// <param name="units">The units to change the various values to</param>
        /// <param name="converter">A Units converter</param>
        /// <returns>true if any of the values changed, false otherwise</returns>
        public bool ConvertUnitsWithExceptions(IPSetUnits units, IUnitsConverter converter, 
            bool valuesOnly, List<ResultAttribute> exceptions)
        {
            // Both arguments are needed; no values are touched when either is null.
            if (units == null || converter == null)
            {
                throw new ArgumentNullException();
            }

            // Clearing first means the list reports only the types changed by this call.
            this.m_changedDataValueTypes.Clear();
	        bool row_changed = false;
            
            IResultAttributes iResult = (IResultAttributes)this;

            foreach (KeyValuePair<DataValueType,DataUnit> kvp in this.UnitDictionary)
            {
                DataValueType dvKey = kvp.Key;
                // Only Mass and MassError are converted; other entries keep their unit.
                if (dvKey != DataValueType.Mass && dvKey != DataValueType.MassError)
                {
                    continue;
                }

                DataUnit curUnit = kvp.Value;
                double resolutionValue = 0;
                if (dvKey == DataValueType.MassError)
                {
                    // MassError needs Resolution as its scale factor, so rows without one are
                    // skipped.
                    if (!iResult.HasValue(ResultAttribute.Resolution))
                        continue;
                    resolutionValue = (double)(iResult.Value(ResultAttribute.Resolution));
                }

                DataUnit newUnit = units.GetUnits(dvKey);

                bool converting = false;
                // None means the new setting has no unit for this type, so nothing is converted.
                if (newUnit != DataUnit.None && newUnit != curUnit)
                {
                    Dictionary<ResultAttribute, ResultAttributeInfo> attDefDic = this.AttrDefDictionary.Dictionary;
                    foreach (KeyValuePair<ResultAttribute, ResultAttributeInfo> attKvp in attDefDic)
                    {
                        if (exceptions != null && exceptions.Contains(attKvp.Key))
                            continue;

                        ResultAttribute attribute = attKvp.Key;
                        ResultAttributeInfo attInfo = attKvp.Value;

                        DataValueType dvType = attInfo.DataValueType;

                        // Handle case of MassError that needs conversion, but dv Type of MassError not contained in Dictonary.
                        if (dvKey == DataValueType.MassError && dvType == DataValueType.MassDeviation)
                        {
                            DataUnit deviationUnit = this.CurrentUnit(dvType);
                            if (deviationUnit == DataUnit.Unknown)
                            {
                                deviationUnit = curUnit;
                            }
                            if (deviationUnit != DataUnit.PartsPerMillion)
                            {
                                continue;
                            }
                        }
                        else if (dvType != dvKey)
                        {
                            continue;
                        }

                        bool hasKey = this.ContainsKey(attribute);
                        if (hasKey && curUnit != newUnit)
                        {
                            converting = true;
                            object obj = iResult.Value(attribute);

                            object toPut = obj;
                            if (dvKey == DataValueType.Mass)
                            {
                                if (attInfo.Type == typeof(double))
                                {
                                    double storedValue = (double)obj;
                                    double value = converter.Interpolate(curUnit, newUnit, storedValue);
                                    toPut = value;
                                }
                                else if (attInfo.Type == typeof(Int32))
                                {
                                    // Int32 mass values are stored back as Int64, so the stored
                                    // value's type changes after conversion.
                                    Int64 storedValue = Convert.ToInt64(obj, CultureInfo.InvariantCulture);
                                    Int64 value = (Int64)converter.Interpolate(curUnit, newUnit, (double)storedValue);
                                    toPut = value;
                                }
                            }
                            else if (dvKey == DataValueType.MassError)
                            {
                                double storedValue = (double)obj;
                                // The value goes through Daltons: ppm times resolution (0.0005 with
                                // resolution 10000 becomes 5), mDa divided by 1000.
                                double value = (curUnit == DataUnit.PartsPerMillion) ? storedValue * resolutionValue :
                                    (curUnit == DataUnit.MilliDaltons) ? storedValue / 1000 : storedValue;
                                 // interpolate does not work for these ratio units, so handle them here
                                if (newUnit == DataUnit.ParticlesPerMillion)
                                {
                                    // Divides by resolution; e.g. 5 with resolution 10000 becomes
                                    // 0.0005. A resolution of 0 gives infinity or NaN.
                                    value = value / resolutionValue;
                                }
                                else if (newUnit == DataUnit.MilliDaltons)
                                {
                                    value = value * 1000;
                                }
                                toPut = value;
                            }


                            // Written through the indexer, so computed attributes keep their
                            // values.
                            this[attribute] = toPut;
                        }
                    }
                    if (converting || (curUnit!= newUnit))
                    {
                        if (!m_changedDataValueTypes.Contains(dvKey))
                        {
                            m_changedDataValueTypes.Add(dvKey);
                        }
                        // With valuesOnly the unit entry is left alone, so the caller must record
                        // the new unit elsewhere.
                        if (!valuesOnly)
                        {
                            this.UnitDictionary[dvKey] = newUnit;
                        }
                        row_changed = true;
                    }
                }
            }
            return row_changed;
        }
		/// <summary>
		/// This procedure is called by the list class (nested table, atrac ion list, etc.)
		/// </summary>
		/// <param name="units">The units to change the various values to</param>
		/// <param name="converter">A Units converter</param>
		/// <returns>true if any of the values changed, false otherwise</returns>
        bool IConvertibleValueContainer.ConvertUnits(IPSetUnits units, IUnitsConverter converter)
        {
            bool valuesOnly = false;
            List<ResultAttribute> exceptions = null;
            return this.ConvertUnitsWithExceptions(units, converter, valuesOnly, exceptions);
		}

		/// <summary>
		/// This procedure is called by the list class (nested table, atrac ion list, etc.).
		/// This processing determines whether the precision psets has been updated. It anticipates
		/// by caller trapping already converted UnitDictionay entry to reconvert it at the
		/// new digit assignment.
		/// </summary>
		/// <returns>true if any of the values changed, false otherwise</returns>
		bool IConvertibleValueContainer.UpdatePrecision()
		{
			m_changedDataValueTypes.Clear();
			bool changed = false;

            // A cheap check against the latest change of any precision setting comes before
            // checking each attribute.
            int compValue = DateTime.Compare(this.m_LastPrecisionUpdate, PrecisionLibrary.LastChangeOfAny);
			if(compValue < 0)
			{
                DateTime previousUpdate = this.LastPrecisionUpdate;
                foreach (ResultAttribute attr in this.m_ValueDictionary.Keys)
                {
					DataValueType dvType = this.AttributeDataValueType(attr);
					DataUnit unit = this.CurrentUnit(dvType);
                    compValue = DateTime.Compare(previousUpdate, PrecisionLibrary.LastChange(dvType, unit));

					if(compValue < 0)
					{
						// this change updates individually updated attribute if possible.
						changed = true;
						// Stamped during the loop; later attributes still compare against the
						// time saved before the loop.
						this.LastPrecisionUpdate = DateTime.Now;
						if (!m_changedDataValueTypes.Contains(dvType))
						{
							m_changedDataValueTypes.Add(dvType);
						}

					}
				}
            }
			return changed;
		}
        #endregion // "IConvertibleValueContainer.UpdatePrecision"
        
	}
}
