namespace Agilent.MassSpectrometry.DataAnalysis
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Summary description for FragmentIonInfo.
    /// </summary>
    [Serializable]
    public class FragmentIonInfo : IFragmentIonInfo, ICloneable, IResultAttributeDefinitions, IResultAttributes, ISerializable, IConvertibleValueContainer
    {
        /// <summary>
        /// Version written with every serialized object. The deserializing constructor rejects
        /// anything newer than this and migrates anything older than 2, so raise it whenever the
        /// stored layout or meaning changes.
        /// </summary>
        private readonly int m_version = 2;
        /// <summary>
        /// Prefix for every serialized field name, so these entries stay distinct from those a
        /// containing or derived object writes into the same SerializationInfo.
        /// </summary>
        private static string pfx = "FragmentIonInfo+";
        private ResultAttributeValueDictionary m_valueDict;
        /// <summary>
        /// Starts at MinValue so the first UpdatePrecision call always finds the precision library
        /// newer and reports an update.
        /// </summary>
        private System.DateTime m_lastPrecisionUpdate = System.DateTime.MinValue;

        /// <summary>
        /// Shared by all instances. Every value dictionary starts out pointing at these same definition
        /// and unit tables; a unit conversion gives that instance a unit table of its own.
        /// </summary>
        private static AttributeDefinitions s_attrDefs = null;
        private static UnitDictionary s_unitDict = null;
        private const string c_attrName = "FragmentIonInfo";

        /// <summary>
        /// Builds the shared tables once, before any constructor runs. Both the instance
        /// constructors and deserialization depend on them being non-null.
        /// </summary>
        static FragmentIonInfo()
        {
            s_attrDefs = CreateAttributeDefinitions();
            s_unitDict = CreateUnitDictionary();
        }

        public FragmentIonInfo()
        {
            AttributeDefinitions defs = s_attrDefs;
            UnitDictionary units = s_unitDict;
            m_valueDict = new ResultAttributeValueDictionary(defs, units);
        }

        /// <summary>
        /// Copy constructor, also used by Clone. The value dictionary is rebuilt through its own
        /// copy constructor, and the precision timestamp is carried over so the copy is not treated
        /// as stale.
        /// </summary>
        public FragmentIonInfo(FragmentIonInfo source)
        {
            m_valueDict = new ResultAttributeValueDictionary(source.m_valueDict);
            m_lastPrecisionUpdate = source.m_lastPrecisionUpdate;
        }

        /// <summary>
        /// Reads a version and refuses any version above m_version, because newer data may hold
        /// attributes this class does not define. A stream without the version entry makes GetInt32
        /// throw.
        /// </summary>
        protected FragmentIonInfo(SerializationInfo info, StreamingContext context)
        {
            try
            {
                int iVer = info.GetInt32(pfx + "m_version");
                if (iVer > m_version)
                {
                    throw new SerializationException("Unrecognized m_version for FragmentIonInfo deserialization: " + iVer.ToString());
                }
                m_valueDict = (ResultAttributeValueDictionary)info.GetValue(pfx + "m_valueDict", typeof(ResultAttributeValueDictionary));
                // The definitions and units are reattached from the static tables after reading.
                // The rest of this class looks them up through the dictionary, for example in
                // ConvertUnits.
                m_valueDict.AttrDefDictionary = s_attrDefs;
                m_valueDict.UnitDictionary = s_unitDict;

                // for results recorded before LibMz was added, assume it is the same as MZ, and clear MZ from acquired values
                if (iVer < 2)
                {
                    // Order matters here. MZ has to be read before it is cleared, otherwise LibMZ
                    // would receive NaN.
                    double mz = ((IFragmentIonInfo)this).MZ;
                    ((IFragmentIonInfo)this).LibMZ = mz;
                    IResultAttributes attrs = this as IResultAttributes;
                    attrs.ClearValues(ResultAttribute.MZ);
                }
            }
            catch (Exception)
            {
                // Rethrows with the original stack trace, so deserialization failures reach the
                // caller unchanged.
                throw;
            }
        }

        /// <summary>
        /// Writes only the version and the value dictionary. The precision timestamp is not stored,
        /// so after a round trip it is back at MinValue.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue(pfx + "m_version", m_version);
            info.AddValue(pfx + "m_valueDict", m_valueDict, typeof(ResultAttributeValueDictionary));
        }

        #region IFragmentIonInfo Members

        /// <summary>
        /// Get or set the precursor (m/z) for this fragment ion.
        /// </summary>
        double IFragmentIonInfo.MZ
        {
            // Returns NaN when no value is stored, so callers must test with double.IsNaN rather
            // than compare against zero. The same pattern applies to every double property below.
            get
            {
                double val;
                IResultAttributes attrs = this as IResultAttributes;
                if (attrs.HasValue(ResultAttribute.MZ) == true)
                {
                    // The unboxing cast requires the stored object to be exactly a double. A boxed
                    // int or float stored under this key would throw InvalidCastException.
                    val = (double)m_valueDict[ResultAttribute.MZ];
                }
                else
                {
                    val = double.NaN;
                }
                return val;
            }
            set
            {
                m_valueDict[ResultAttribute.MZ] = value;
            }
        }

        /// <summary>
        /// Get or set the (relative) intensity [or "Height"] of this precursor fragment.
        /// </summary>
        double IFragmentIonInfo.Height
        {
            get
            {
                double val;
                IResultAttributes attrs = this as IResultAttributes;
                if (attrs.HasValue(ResultAttribute.Height) == true)
                {
                    val = (double)m_valueDict[ResultAttribute.Height];
                }
                else
                {
                    val = double.NaN;
                }
                return val;
            }
            set
            {
                m_valueDict[ResultAttribute.Height] = value;
            }
        }

        /// <summary>
        /// Get or set the retention time for this precursor fragment.
        /// </summary>
        double IFragmentIonInfo.RetentionTime
        {
            get
            {
                double val;
                IResultAttributes attrs = this as IResultAttributes;
                if (attrs.HasValue(ResultAttribute.RetentionTime) == true)
                {
                    val = (double)m_valueDict[ResultAttribute.RetentionTime];
                }
                else
                {
                    val = double.NaN;
                }
                return val;
            }
            set
            {
                m_valueDict[ResultAttribute.RetentionTime] = value;
            }
        }

        /// <summary>
        /// Kept under the DbRTDev attribute.
        /// </summary>
        double IFragmentIonInfo.RetentionTimeDiff
        {
            get
            {
                double val;
                IResultAttributes attrs = this as IResultAttributes;
                if (attrs.HasValue(ResultAttribute.DbRTDev) == true)
                {
                    val = (double)m_valueDict[ResultAttribute.DbRTDev];
                }
                else
                {
                    val = double.NaN;
                }
                return val;
            }
            set
            {
                m_valueDict[ResultAttribute.DbRTDev] = value;
            }
        }

        /// <summary>
        /// Backed by FragIonCoelutionScore. It reads NaN when the score was never set.
        /// </summary>
        double IFragmentIonInfo.CoeultionScore
        {
            get
            {
                double val;
                IResultAttributes attrs = this as IResultAttributes;
                if (attrs.HasValue(ResultAttribute.FragIonCoelutionScore) == true)
                {
                    val = (double)m_valueDict[ResultAttribute.FragIonCoelutionScore];
                }
                else
                {
                    val = double.NaN;
                }
                return val;
            }
            set
            {
                m_valueDict[ResultAttribute.FragIonCoelutionScore] = value;
            }
        }

        /// <summary>
        /// Get or set any notes associated with this ion sorted by the user.
        /// </summary>
        string IFragmentIonInfo.FragmentIonsNotes
        {
            // Stored under FragIonNotes, but the definitions register Notes, not FragIonNotes. An
            // unset value reads as an empty string, never null.
            get
            {
                string val;
                IResultAttributes attrs = this as IResultAttributes;
                if (attrs.HasValue(ResultAttribute.FragIonNotes) == true)
                {
                    val = (string)m_valueDict[ResultAttribute.FragIonNotes];
                }
                else
                {
                    val = string.Empty;
                }
                return val;
            }
            set
            {
                m_valueDict[ResultAttribute.FragIonNotes] = value;
            }
        }

        /// <summary>
        /// Get or set the fragmentor voltage applied for this fragment ion.
        /// </summary>
        double IFragmentIonInfo.FragmentorVoltage
        {
            get
            {
                double val;
                IResultAttributes attrs = this as IResultAttributes;
                if (attrs.HasValue(ResultAttribute.MSE1FragVoltage) == true)
                {
                    val = (double)m_valueDict[ResultAttribute.MSE1FragVoltage];
                }
                else
                {
                    val = double.NaN;
                }
                return val;
            }
            set
            {
                m_valueDict[ResultAttribute.MSE1FragVoltage] = value;
            }
        }

        /// <summary>
        /// Get or set the collision energy applied for this fragment ion.
        /// </summary>
        double IFragmentIonInfo.CollisionEnergy
        {
            get
            {
                double val;
                IResultAttributes attrs = this as IResultAttributes;
                if (attrs.HasValue(ResultAttribute.MSE1CE) == true)
                {
                    val = (double)m_valueDict[ResultAttribute.MSE1CE];
                }
                else
                {
                    val = double.NaN;
                }
                return val;
            }
            set
            {
                m_valueDict[ResultAttribute.MSE1CE] = value;
            }
        }

        /// <summary>
        /// Despite its name, this property reads and writes the Noise attribute, which is typed
        /// DataValueType.Noise.
        /// </summary>
        double IFragmentIonInfo.SignalToNoise
        {
            get
            {
                double val;
                IResultAttributes attrs = this as IResultAttributes;
                if (attrs.HasValue(ResultAttribute.Noise) == true)
                {
                    val = (double)m_valueDict[ResultAttribute.Noise];
                }
                else
                {
                    val = double.NaN;
                }
                return val;
            }
            set
            {
                m_valueDict[ResultAttribute.Noise] = value;
            }
        }

        /// <summary>
        /// Uses Convert.ToBoolean rather than a cast, so a stored value of another convertible type
        /// is tolerated. Absence reads as false.
        /// </summary>
        bool IFragmentIonInfo.IonConfirmed
        {
            get
            {
                bool val;
                IResultAttributes attrs = this as IResultAttributes;
                if (attrs.HasValue(ResultAttribute.FragIonParentConfirmed) == true)
                {
                    object anyVal = m_valueDict[ResultAttribute.FragIonParentConfirmed];
                    val = Convert.ToBoolean(anyVal);
                }
                else
                {
                    val = false;
                }
                return val;
            }
            set
            {
                m_valueDict[ResultAttribute.FragIonParentConfirmed] = value;
            }
        }

        /// <summary>
        /// Get or Set the parent compound name for this fragment ion
        /// </summary>
        string IFragmentIonInfo.FragIonParentCpdName
        {
            get
            {
                string val;
                IResultAttributes attrs = this as IResultAttributes;
                if (attrs.HasValue(ResultAttribute.FragIonDBCmpndName) == true)
                {
                    val = (string)m_valueDict[ResultAttribute.FragIonDBCmpndName];
                }
                else
                {
                    val = string.Empty;
                }
                return val;
            }
            set
            {
                m_valueDict[ResultAttribute.FragIonDBCmpndName] = value;
            }
        }

        /// <summary>
        /// An unset value returns the enum's default, the member whose value is 0, which cannot be
        /// told apart from an explicitly stored default.
        /// </summary>
        FragmentIonSource IFragmentIonInfo.FragIonSource
        {
            get
            {
                FragmentIonSource val;
                IResultAttributes attrs = this as IResultAttributes;
                if (attrs.HasValue(ResultAttribute.FragIonSource) == true)
                {
                    object anyVal = (object)m_valueDict[ResultAttribute.FragIonSource];
                    val = (FragmentIonSource)anyVal;
                }
                else
                {
                    val = default(FragmentIonSource);
                }
                return val;
            }
            set
            {
                m_valueDict[ResultAttribute.FragIonSource] = value;
            }
        }

        /// <summary>
        /// Marks a confirmed fragment ion as not confirmed and replaces its notes with the given note
        /// </summary>
        void IFragmentIonInfo.DisqualifyFragIon(string disQnote)
        {
            // Does nothing unless the ion is currently confirmed. A confirmed ion becomes
            // unconfirmed and its notes end up equal to disQnote.
            IFragmentIonInfo fragIon = (IFragmentIonInfo)this;
            if (fragIon.IonConfirmed)
            {
                fragIon.IonConfirmed = false;
                if (fragIon.FragmentIonsNotes != null && fragIon.FragmentIonsNotes.Length > 0)
                {
                    fragIon.FragmentIonsNotes = string.Empty;
                }
                fragIon.FragmentIonsNotes = disQnote;
            }
        }

        /// <summary>
        /// For Fragment Ion Screening: Database Parameter Stuff
        /// Get or Set compound name for this fragment ion from the database
        /// </summary>
        string IFragmentIonInfo.DbCpdName
        {
            get
            {
                string val;
                IResultAttributes attrs = this as IResultAttributes;
                if (attrs.HasValue(ResultAttribute.CompoundName) == true)
                {
                    val = (string)m_valueDict[ResultAttribute.CompoundName];
                }
                else
                {
                    val = string.Empty;
                }
                return val;
            }
            set
            {
                m_valueDict[ResultAttribute.CompoundName] = value;
            }
        }

        /// <summary>
        /// Backed by LibY, typed Unspecified, so unit conversion never touches it.
        /// </summary>
        double IFragmentIonInfo.LibY
        {
            get
            {
                double val;
                IResultAttributes attrs = this as IResultAttributes;
                if (attrs.HasValue(ResultAttribute.LibY) == true)
                {
                    val = (double)m_valueDict[ResultAttribute.LibY];
                }
                else
                {
                    val = double.NaN;
                }
                return val;
            }
            set
            {
                m_valueDict[ResultAttribute.LibY] = value;
            }
        }

        double IFragmentIonInfo.LibMZ
        {
            get
            {
                double val;
                IResultAttributes attrs = this as IResultAttributes;
                if (attrs.HasValue(ResultAttribute.LibMZ) == true)
                {
                    val = (double)m_valueDict[ResultAttribute.LibMZ];
                }
                else
                {
                    val = double.NaN;
                }
                return val;
            }
            set
            {
                m_valueDict[ResultAttribute.LibMZ] = value;
            }
        }

        /// <summary>
        /// Stored under LibObservedPeakHeight, which CreateAttributeDefinitions does not register.
        /// </summary>
        double IFragmentIonInfo.ObservedPkHeight 
        {
            get
            {
                double val;
                IResultAttributes attrs = this as IResultAttributes;
                if (attrs.HasValue(ResultAttribute.LibObservedPeakHeight) == true)
                {
                    val = (double)m_valueDict[ResultAttribute.LibObservedPeakHeight];
                }
                else
                {
                    val = double.NaN;
                }
                return val;
            }
            set
            {
                m_valueDict[ResultAttribute.LibObservedPeakHeight] = value;
            }
        }

        #endregion // IFragmentIonInfo Members

        #region IResultAttributeDefinitions Members

        /// <summary>
        /// Returns the abbreviated name of the input attribute, or an empty string ("") if there 
        /// is no such name for the input attribute.
        /// </summary>
        string IResultAttributeDefinitions.AbbreviatedName(ResultAttribute attribute)
        {
            // All definition queries go to the shared static table, so the answers are the same
            // for every instance.
            return ItemAttributeDefinitions.AbbreviatedName(attribute);
        }

        ResultAttribute IResultAttributeDefinitions.AttributeFromDisplayName(string name)
        {
            return ItemAttributeDefinitions.AttributeFromDisplayName(name);
        }

        ResultAttribute IResultAttributeDefinitions.AttributeFromAbbreviatedName(string name)
        {
            return ItemAttributeDefinitions.AttributeFromAbbreviatedName(name);
        }

        /// <summary>
        /// Returns the category to which the input attribute belongs.
        /// </summary>
        string IResultAttributeDefinitions.Category(ResultAttribute attribute)
        {
            return ItemAttributeDefinitions.Category(attribute);
        }

        /// <summary>
        /// Returns the Data Value Type for the given attribute.
        /// </summary>
        /// <param name="attribute">
        /// The input ResultAttribute for which we want data value type.
        /// </param>
        /// <returns>
        /// The data value type associated with the input ResultAttribute.
        /// </returns>
        DataValueType IResultAttributeDefinitions.DataValueType(ResultAttribute attribute)
        {
            return ItemAttributeDefinitions.DataValueType(attribute);
        }

        /// <summary>
        /// Returns the description of the input attribute.
        /// </summary>
        string IResultAttributeDefinitions.Description(ResultAttribute attribute)
        {
            return ItemAttributeDefinitions.Description(attribute);
        }

        /// <summary>
        /// Returns the display name of the input attribute.
        /// </summary>
        string IResultAttributeDefinitions.DisplayName(ResultAttribute attribute, StringCasing casing)
        {
            return ItemAttributeDefinitions.DisplayName(attribute, casing);
        }

        bool IResultAttributeDefinitions.IsSupported(ResultAttribute attribute)
        {
            return ItemAttributeDefinitions.IsSupported(attribute);
        }

        IResultAttributeDefinitions IResultAttributeDefinitions.NextLevel
        {
            get
            {
                // FragmentIonInfo is the lowest level, so there is no further definition level
                // below it and this is always null.
                IResultAttributeDefinitions nextLevelDefinitions = null;
                return nextLevelDefinitions;
            }
        }

        bool IResultAttributeDefinitions.SuitableForObjectLabel(ResultAttribute attribute)
        {
            return ItemAttributeDefinitions.SuitableForObjectLabel(attribute);
        }

        bool IResultAttributeDefinitions.SuitableForTable(ResultAttribute attribute)
        {
            return ItemAttributeDefinitions.SuitableForTable(attribute);
        }

        /// <summary>
        /// The attributes supported by a FragmentIonInfo object
        /// </summary>
        System.Collections.Generic.List<ResultAttribute> IResultAttributeDefinitions.SupportedAttributes
        {
            get
            {
                return ItemAttributeDefinitions.SupportedAttributes;
            }
        }

        Type IResultAttributeDefinitions.Type(ResultAttribute attribute)
        {
            return ItemAttributeDefinitions.Type(attribute);
        }
        #endregion

        #region IResultAttributes Members

        string IResultAttributeDefinitions.ResourceAssembly(ResultAttribute attribute, StringType stringType)
        {
            return ItemAttributeDefinitions.ResourceAssembly(attribute, stringType);
        }

        /// <summary>
        /// Removes all attribute values from the collection of result values.
        /// </summary>
        void IResultAttributes.ClearAllValues()
        {
            ((IResultAttributes)m_valueDict).ClearAllValues();
        }

        /// <summary>
        /// If the collection of result values contains the given attribute, it is removed.
        /// No action is taken if the collection does not contain a value for the given attribute.
        /// </summary>
        /// <param name="attribute">
        /// The attribute for which we wish to remove the value.
        /// </param>
        void IResultAttributes.ClearValues(ResultAttribute attribute)
        {
            ((IResultAttributes)m_valueDict).ClearValues(attribute);
        }

        /// <summary>
        /// Indicates whether the collection of result values contains the given attribute.
        /// </summary>
        bool IResultAttributes.HasValue(ResultAttribute attribute)
        {
            return ((IResultAttributes)m_valueDict).HasValue(attribute);
        }

        /// <summary>
        /// Returns the value for the given attribute rounded to the precision with which we
        /// consider it to be meaningful.  If the collection does not contain a value for the 
        /// given attribute, this method returns null.
        /// </summary>
        object IResultAttributes.RoundedValue(ResultAttribute attribute)
        {
            return ((IResultAttributes)m_valueDict).RoundedValue(attribute);
        }

        IUnitsAndPrecision IResultAttributes.UnitsAndPrecision(DataValueType dvType)
        {
            return ((IResultAttributes)m_valueDict).UnitsAndPrecision(dvType);
        }

        /// <summary>
        /// Returns the value for the given attribute, or null if the collection does not
        /// contain a value for the given attribute.
        /// </summary>
        object IResultAttributes.Value(ResultAttribute attribute)
        {
            return ((IResultAttributes)m_valueDict).Value(attribute);
        }

        /// <summary>
        /// Returns the value for the given attribute as a formatted display string, or 
        /// as EmptyString if the collection does not contain a value for the 
        /// given attribute.
        /// </summary>
        string IResultAttributes.ValueString(ResultAttribute attribute)
        {
            return ((IResultAttributes)m_valueDict).ValueString(attribute);
        }

        /// <summary>
        /// The ResultAttributes for which the object contains values.
        /// </summary>
        System.Collections.Generic.List<ResultAttribute> IResultAttributes.ValuedAttributes
        {
            get
            {
                System.Collections.Generic.List<ResultAttribute> valuedAttributes = ((IResultAttributes)m_valueDict).ValuedAttributes;
                return valuedAttributes;
            }
        }
        #endregion

        #region ICloneable Members
        /// <summary>
        /// Returns a new object that owns its own copied value dictionary.
        /// </summary>
        object ICloneable.Clone()
        {
            return new FragmentIonInfo(this);
        }
        #endregion

        /// <summary>
        /// Each entry gives the attribute, its stored CLR type and the value type that selects
        /// units. The getters cast to these types, so the two must stay in step.
        /// </summary>
        private static AttributeDefinitions CreateAttributeDefinitions()
        {
            AttributeDefinitions defs = new AttributeDefinitions(c_attrName);

            defs.Add(ResultAttribute.MZ,                  typeof(Double),   DataValueType.UnitsPerMass, false, false); 
            defs.Add(ResultAttribute.Height,              typeof(Double),   DataValueType.Unspecified, false, false); 
            defs.Add(ResultAttribute.LibMZ,               typeof(Double),   DataValueType.UnitsPerMass, false, false); 
            defs.Add(ResultAttribute.LibY,                typeof(Double),   DataValueType.Unspecified, false, false); 
            defs.Add(ResultAttribute.RetentionTime,       typeof(Double),   DataValueType.RetentionTime, false, false);
            defs.Add(ResultAttribute.DbRTDev,             typeof(Double),   DataValueType.RetentionTime, false, false);
            defs.Add(ResultAttribute.Noise,               typeof(Double),   DataValueType.Noise, false, false);
            defs.Add(ResultAttribute.MSE1FragVoltage,     typeof(Double),   DataValueType.Unspecified, false, false);
            defs.Add(ResultAttribute.MSE1CE,              typeof(Double),   DataValueType.Unspecified, false, false);
            defs.Add(ResultAttribute.Notes,               typeof(System.String), DataValueType.Unspecified, false, false);
            defs.Add(ResultAttribute.FragIonCoelutionScore, typeof(Double), DataValueType.Unspecified, false, false);
            defs.Add(ResultAttribute.FragIonParentConfirmed, typeof(Boolean), DataValueType.Unspecified, false, false);
            defs.Add(ResultAttribute.FragIonDBCmpndName, typeof(System.String), DataValueType.Unspecified, false, false);
            defs.Add(ResultAttribute.FragIonSource, typeof(FragmentIonSource), DataValueType.Unspecified, false, false);
            defs.Add(ResultAttribute.CompoundName, typeof(System.String), DataValueType.Unspecified, false, false);

            return defs;
        }

        /// <summary>
        /// Only RetentionTime and UnitsPerMass carry units. Retention times start in minutes.
        /// </summary>
        private static UnitDictionary CreateUnitDictionary()
        {
            UnitDictionary defs = new UnitDictionary();
            defs.Add(DataValueType.RetentionTime, DataUnit.Minutes);
            defs.Add(DataValueType.UnitsPerMass, DataUnit.Other);

            return defs;
        }

        public static IResultAttributeDefinitions ItemAttributeDefinitions
        {
            get
            {
                return s_attrDefs;
            }
        }

        // Interface implementation functions

        /// <summary>
        /// Changes the associated data units for this object and makes any conversions to the results as needed.
        /// </summary>
        /// <param name="units">
        /// The new units to which to convert.
        /// </param>
        /// <param name="converter">
        /// The convert needed to to the actual conversions of the data.  This will not be null.
        /// </param>
        /// <returns>
        /// Returns true if any change was made to the object and false otherwise.
        /// </returns>
        bool IConvertibleValueContainer.ConvertUnits(IPSetUnits units, IUnitsConverter converter)
        {
            // Both arguments are required. Either one being null throws before any value is
            // touched.
            if (units == null || converter == null)
            {
                throw new ArgumentNullException();
            }
            bool changed = false;
            DataValueType dvt = DataValueType.RetentionTime;
            // Only retention time values are converted. DbRTDev shares the RetentionTime value type
            // and is converted together with RetentionTime.
            DataUnit currentUnit = m_valueDict.UnitDictionary[dvt];
            DataUnit newUnit = units.GetUnits(dvt);
            // An undefined target unit, or a target equal to the current unit, is a no-op and
            // returns false.
            if( (newUnit == DataUnit.Undefined) || (newUnit == currentUnit) )
            {
                return changed;
            }

            ResultAttribute attrToConvert = ResultAttribute.RetentionTime;
            ResultAttributeInfo attrInfo = m_valueDict.AttrDefDictionary.Dictionary[attrToConvert];

            bool containsAttr = m_valueDict.ContainsKey(attrToConvert);
            // When no RetentionTime value is stored, the unit entry is not updated either. The
            // container stays at its old unit.
            if (containsAttr && (currentUnit != newUnit) )
            {
                // The result is converted and then written back, replacing the stored value. The
                // unit entry is updated afterwards, so the value and its unit change together.
                object oldValue = ((IResultAttributes)this).Value(attrToConvert);
                object newValue = oldValue;
                if (attrInfo.Type == typeof(double))
                {
                    double dblVal = (double)oldValue;
                    double convertedVal = converter.Convert(currentUnit, newUnit, dblVal);
                    newValue = convertedVal;
                }
                else if (attrInfo.Type == typeof(int))
                {
                    // This branch is reachable only if RetentionTime were registered as int. The
                    // converted value is stored as a boxed long.
                    long intVal = (int)oldValue;
                    long convertedVal = converter.Convert(currentUnit, newUnit, intVal);
                    newValue = convertedVal;
                }
                m_valueDict[attrToConvert] = newValue;
                if (m_valueDict.ContainsKey(ResultAttribute.DbRTDev))
                {
                    double devVal = (double)m_valueDict[ResultAttribute.DbRTDev];
                    m_valueDict[ResultAttribute.DbRTDev] = converter.Convert(currentUnit, newUnit, devVal);
                }
                UnitDictionary ownUnits = CreateUnitDictionary();
                ownUnits[DataValueType.UnitsPerMass] = m_valueDict.UnitDictionary[DataValueType.UnitsPerMass];
                ownUnits[dvt] = newUnit;
                m_valueDict.UnitDictionary = ownUnits;
                changed = true;
            }

            if (changed)
            {
                IConvertibleValueContainer cvc = this as IConvertibleValueContainer;
                // After a conversion the display precision is refreshed as well.
                cvc.UpdatePrecision();
            }
            return changed;
        }

        /// <summary>
        /// UpdatePrecisison is supposed to update the precision of results.  Specifically
        /// here, it should update the display precision of the results stored in the
        /// FragmentIonInfo object.  Returns true if precisions were updated (e.g.,
        /// the precision is changed/adjusted), and false otherwise.
        /// </summary>
        /// <returns></returns>
        bool IConvertibleValueContainer.UpdatePrecision()
        {
            bool updated = false;
            // The precision counts as updated only when the library has changed since the last
            // refresh. For example, a timestamp of MinValue compared with any real change time
            // gives a negative result, which means an update is reported.
            int diff = System.DateTime.Compare(m_lastPrecisionUpdate, PrecisionLibrary.LastChangeOfAny);
            if (diff < 0)
            {
                updated = true;
                m_lastPrecisionUpdate = System.DateTime.Now;
            }

            return updated;
        }
    }
}
