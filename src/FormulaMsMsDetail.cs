using System;
using System.Data;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Globalization;

namespace Agilent.MassSpectrometry.DataAnalysis
{
	/// <summary>
	/// FormulaMsMsDetail holds the formula details of a single MS/MS fragment ion.
	/// </summary>
    [Serializable()]
    public class FormulaMsMsDetail : IFormulaMsMsDetail, System.ICloneable, IConvertibleValueContainer, IResultAttributeDefinitions, IResultAttributes, ISerializable
    {
        #region static fields and members
        /// <summary>
        /// Guards the one-time lazy build of the shared attribute definitions.
        /// </summary>
        static readonly object m_threadLock = new object();

        static AttributeDefinitions m_s_attrDefs;

        /// <summary>
        /// This shared instance serves the static definition queries. Creating it runs the default
        /// constructor, which builds the attribute definitions through
        /// InitializeHasValuesDictionary.
        /// </summary>
        private static FormulaMsMsDetail m_staticInstance = new FormulaMsMsDetail();

        private static List<ResultAttribute> m_staticSupportedAttrs = null;

        /// <summary>
        /// IResultAttributeDefinitions interface for FormulaMsMsDetail results.
        /// </summary>
        /// <value>IResultAttributeDefinitions interface for FormulaMsMsDetail results.</value>
        public static IResultAttributeDefinitions ResultAttributeDefinitions
        {
            get
            {
                return m_staticInstance;
            }
        }

        private static IResultAttributeDefinitions AttrDefInterface
        {
            get
            {
                InitializeAttributeDefinitions();
                return m_s_attrDefs;
            }
        }

        private static Dictionary<ResultAttribute, ResultAttributeInfo> AttrDefDictionary
        {
            get
            {
                InitializeAttributeDefinitions();
                return m_s_attrDefs.Dictionary;
            }
        }

        /// <summary>
        /// The null check sits inside the lock, so concurrent first callers build the definitions
        /// only once. The attributes added here are the full supported set. They drive table
        /// columns, has-value slots, unit conversion and validation.
        /// </summary>
        private static void InitializeAttributeDefinitions()
        {
            lock (m_threadLock)
            {
                if (m_s_attrDefs != null)
                    return;
                string resAssembly = "FormulaMsMsDetail";
                m_s_attrDefs = new AttributeDefinitions(resAssembly);
                m_s_attrDefs.Add(ResultAttribute.CalculatedMz, typeof(double), DataValueType.MassToCharge);
                m_s_attrDefs.Add(ResultAttribute.ChargeState, typeof(short), DataValueType.Unknown);
                m_s_attrDefs.Add(ResultAttribute.Difference, typeof(double), DataValueType.MassDifference);
                m_s_attrDefs.Add(ResultAttribute.FormulaDiff, typeof(string), DataValueType.Unknown);
                m_s_attrDefs.Add(ResultAttribute.Height, typeof(double), DataValueType.Abundance);
                m_s_attrDefs.Add(ResultAttribute.HeightPercent, typeof(double), DataValueType.Percent);
                m_s_attrDefs.Add(ResultAttribute.GroupID, typeof(short), DataValueType.Unknown, false, true);
                m_s_attrDefs.Add(ResultAttribute.IonFormula, typeof(string), DataValueType.Unknown);
                m_s_attrDefs.Add(ResultAttribute.Mz, typeof(double), DataValueType.MassToCharge);
                m_s_attrDefs.Add(ResultAttribute.NeutralLossMass, typeof(double), DataValueType.Mass);
                m_s_attrDefs.Add(ResultAttribute.RelativeDiff, typeof(double), DataValueType.RelativeMassDifference);
            }
        }

        /// <summary>
        /// An attribute with no has-value entry counts as having no value.
        /// </summary>
        bool ValueExists(ResultAttribute attribute)
        {
            ResultAttributeBoolDictionary hasValDict = HasValuesDict;
            return hasValDict.ContainsKey(attribute) && hasValDict[attribute];
        }

        /// <summary>
        /// Only fields whose has-value flag is set are written, and the deserializing constructor
        /// reads each field back only under the same check. Keys and conditions must stay in step
        /// on both sides, or reading fails on a missing key. The has-values and unit dictionaries
        /// are always written, ahead of the values, because the reader needs them before it can
        /// decide which keys exist. The mass, calculated mass and empirical formula fields are not
        /// written at all.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            string pfx = "FormulaMsMsDetail+";
            info.AddValue(pfx + "m_version", m_version);
            info.AddValue(pfx + "m_hasValues", HasValuesDict);
            info.AddValue(pfx + "m_unitDict", UnitsDictionary);

            if (ValueExists(ResultAttribute.ChargeState))
                info.AddValue(pfx + "m_chargeState", m_chargeState);

            if (ValueExists(ResultAttribute.FormulaDiff))
                info.AddValue(pfx + "m_formulaDifference", m_formulaDifference);

            if (ValueExists(ResultAttribute.GroupID))
                info.AddValue(pfx + "m_groupID", m_groupID);

            if (ValueExists(ResultAttribute.Height))
                info.AddValue(pfx + "m_height", m_height);

            if (ValueExists(ResultAttribute.HeightPercent))
                info.AddValue(pfx + "m_heightPercent", m_heightPercent);

            if (ValueExists(ResultAttribute.NeutralLossMass))
                info.AddValue(pfx + "m_neutralLossMass", m_neutralLossMass);

            if (ValueExists(ResultAttribute.Mz))
                info.AddValue(pfx + "m_mz", m_mz);

            if (ValueExists(ResultAttribute.CalculatedMz))
                info.AddValue(pfx + "m_calculatedMz", m_calculatedMz);

            if (ValueExists(ResultAttribute.IonFormula))
                info.AddValue(pfx + "m_ionFormula", m_ionFormula);
        }

        #endregion static fields and members

        #region private fields and members

        /// <summary>
        /// This is the number written by GetObjectData. The deserializing constructor accepts it
        /// and 0.
        /// </summary>
        private readonly int m_version = 2;

        private ResultAttributeBoolDictionary m_hasValues;
        private IUnitDictionary m_unitDict;
        private short m_chargeState;
        private string m_formulaDifference;
        private short m_groupID;
        private double m_height;
        private double m_heightPercent;
        private double m_neutralLossMass;
        private double m_mass;
        private double m_calculatedMass;
        private string m_empiricalFormula;
        private double m_mz;
        private double m_calculatedMz;
        private string m_ionFormula;
        private bool m_relativeDifference;
        private DateTime m_lastPrecisionUpdate;
        private bool m_needsV1ToV2Conversion;
        private bool m_mustUpdateOldHasValues;
        private bool m_mustConvertOldHasValues;
        private Dictionary<ResultAttribute, bool> m_hasValues_V0;
        private Dictionary<DataValueType, IUnitsAndPrecision> m_unitDict_V0;

        #endregion private fields and members

        #region construction / deserialization / serialization
        ///<summary>
        /// Protected constructor for deserializing.
        /// </summary>
        protected FormulaMsMsDetail(SerializationInfo info, StreamingContext context)
        {
            try
            {
                string pfx = "FormulaMsMsDetail+";

                // -1 means no version has been read yet. The prefixed key is tried first. If it is
                // absent, GetInt32 throws, the catch swallows it, and the unprefixed key is read
                // instead. If neither key exists, that second read throws out of the constructor.
                int readVersion = -1;
                // See Trac 738262: "added a new prefix pfx to each field, but forgot to change the read of the version number."
                try
                { readVersion = info.GetInt32(pfx + "m_version"); }
                catch { }
                if (readVersion < 0)
                    readVersion = info.GetInt32("m_version");

                // Only versions 0 and 2 are accepted. Any other number, including one read from
                // the unprefixed key, ends in a SerializationException.
                switch (readVersion)
                {
                    case 0:
                    case 2:
                        // Version 0 streams hold unprefixed keys and the old plain Dictionary
                        // types. Those are parked in the _V0 fields with m_hasValues and
                        // m_unitDict left null. VerifyDeserialization and UnitsDictionary merge
                        // them on first access. ConvertOldResults later derives the ion formula
                        // and calculated m/z, so here those start as 0 and empty.
                        if (readVersion == 0)
                        {
                            // Version 0 fields are stored without prefix; the has-values and unit
                            // dictionaries are converted on first use.
                            m_needsV1ToV2Conversion = true;
                            m_mustUpdateOldHasValues = true;
                            m_mustConvertOldHasValues = true;
                            m_hasValues = null;
                            m_hasValues_V0 = (Dictionary<ResultAttribute, bool>)info.GetValue("m_hasValues", typeof(Dictionary<ResultAttribute, bool>));
                            m_unitDict = null;
                            m_unitDict_V0 = (Dictionary<DataValueType, IUnitsAndPrecision>)info.GetValue("m_unitDict", typeof(Dictionary<DataValueType, IUnitsAndPrecision>));
                            m_chargeState = info.GetInt16("m_chargeState");
                            m_formulaDifference = info.GetString("m_formulaDifference");
                            m_groupID = info.GetInt16("m_groupID");
                            m_height = info.GetDouble("m_height");
                            m_heightPercent = info.GetDouble("m_heightPercent");
                            m_neutralLossMass = info.GetDouble("m_neutralLossMass");
                            m_mass = info.GetDouble("m_mass");
                            m_mz = info.GetDouble("m_mz");
                            m_calculatedMass = info.GetDouble("m_calculatedMass");
                            m_empiricalFormula = info.GetString("m_empiricalFormula");
                            m_calculatedMz = 0;
                            m_ionFormula = string.Empty;
                        }
                        // The has-values dictionary must be read before any value, because
                        // ValueExists consults it to decide which prefixed keys were written.
                        // m_hasValues is non-null at that point, so ValueExists does not rebuild
                        // it from defaults.
                        if (readVersion >= 1)
                        {
                            // For version 2, everything comes as expected from the stream.
                            m_needsV1ToV2Conversion = false;
                            m_mustUpdateOldHasValues = readVersion > 2;	// Version 3 or higher
                            m_mustConvertOldHasValues = false;
                            m_hasValues_V0 = null;
                            m_hasValues = (ResultAttributeBoolDictionary)info.GetValue(pfx + "m_hasValues", typeof(ResultAttributeBoolDictionary));
                            m_unitDict_V0 = null;
                            m_unitDict = (IUnitDictionary)info.GetValue(pfx + "m_unitDict", typeof(IUnitDictionary));

                            if (ValueExists(ResultAttribute.ChargeState))
                                m_chargeState = info.GetInt16(pfx + "m_chargeState");

                            if (ValueExists(ResultAttribute.FormulaDiff))
                                m_formulaDifference = info.GetString(pfx + "m_formulaDifference");

                            if (ValueExists(ResultAttribute.GroupID))
                                m_groupID = info.GetInt16(pfx + "m_groupID");

                            if (ValueExists(ResultAttribute.Height))
                                m_height = info.GetDouble(pfx + "m_height");

                            if (ValueExists(ResultAttribute.HeightPercent))
                                m_heightPercent = info.GetDouble(pfx + "m_heightPercent");

                            if (ValueExists(ResultAttribute.NeutralLossMass))
                                m_neutralLossMass = info.GetDouble(pfx + "m_neutralLossMass");

                            if (ValueExists(ResultAttribute.Mz))
                                m_mz = info.GetDouble(pfx + "m_mz");

                            if (ValueExists(ResultAttribute.CalculatedMz))
                                m_calculatedMz = info.GetDouble(pfx + "m_calculatedMz");

                            if (ValueExists(ResultAttribute.IonFormula))
                                m_ionFormula = info.GetString(pfx + "m_ionFormula");
                        }
                        // MinValue makes the first UpdatePrecision call compare against the
                        // earliest possible time, so any recorded precision change counts as
                        // newer.
                        m_lastPrecisionUpdate = DateTime.MinValue;
                        break;

                    default:
                        throw new SerializationException("Unrecognized m_version for FormulaMsMsDetail deserialization: " + readVersion);
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Converts a version 0 FormulaMsMsDetail to the current version. This method
        /// has no effect on objects that do not need the conversion.
        /// </summary>
        /// <param name="precursorSpecies">Modified chemical formula.</param>
        public void ConvertOldResults(ISpeciesDefinition precursorSpecies)
        {
            // Only objects read from a version 0 stream have this flag set. The flag is cleared
            // whether or not the derivation succeeds, so the conversion runs at most once per
            // object.
            if (m_needsV1ToV2Conversion)
            {
                // The version 0 has-values entries must be merged before the EmpiricalFormula and
                // ChargeState flags are checked below.
                VerifyDeserialization();
                IFormulaMsMsDetail fragment = this;
                if (m_hasValues.ContainsKey(ResultAttribute.EmpiricalFormula) && m_hasValues[ResultAttribute.EmpiricalFormula])
                {
                    // Any failure, such as a null species or an unparsable formula, is swallowed
                    // and leaves those values unset. IonFormula may still be set if the failure
                    // comes after it.
                    try
                    {
                        // Try calculate modified ion formula MW.
                        string molModFormula = precursorSpecies.MolecularFormula(m_empiricalFormula);
                        fragment.IonFormula = molModFormula;
                        // If charge is known, calculate mz value.
                        if (m_hasValues[ResultAttribute.ChargeState])
                        {
                            double chargeState = m_chargeState;
                            double ELECTRON_MASS = Biochemistry.Constants.ElectronMass;
                            Molecule molecule = Molecule.Parse(molModFormula);
                            double lowestIsotopeMass = molecule.LowestIsotopeMass;
                            // This subtracts charge times electron mass from the lowest-isotope
                            // mass and divides by a nonzero charge magnitude. For example, a lowest-isotope
                            // mass of 100.0 at charge 1 gives about 100.0 - 0.000549 = 99.999451.
                            double monoMass = lowestIsotopeMass - chargeState * ELECTRON_MASS;
                            fragment.CalculatedMz = chargeState != 0 ? monoMass / Math.Abs(chargeState) : monoMass;
                        }
                    }
                    catch { /* Ignore */}
                }
                m_needsV1ToV2Conversion = false;
            }
        }

        #endregion construction / deserialization / serialization

        #region public constructors
        /// <summary>
        /// Default constructor.
        /// </summary>
        public FormulaMsMsDetail()
        {
            // MinValue makes the first precision check treat any recorded change as newer.
            m_lastPrecisionUpdate = DateTime.MinValue;
            InitializeHasValuesDictionary();
            InitializeUnitDictionary();
            // This flag is not serialized, so deserialized objects keep the field default.
            m_relativeDifference = true;	// This is the current default behavior
        }

        /// <summary>
        /// Copy Constructor.
        /// </summary>
        public FormulaMsMsDetail(FormulaMsMsDetail source)
        {
            // A null source leaves both dictionaries null. They are created later, on first
            // access, through HasValuesDict and UnitsDictionary.
            if (source != null)
            {
                m_hasValues = new ResultAttributeBoolDictionary();
                foreach (KeyValuePair<ResultAttribute, bool> hasValue in source.HasValuesDict)
                {
                    m_hasValues.Add(hasValue.Key, hasValue.Value);
                }
                // The unit dictionary is copied through UnitsDictionary, so a source still holding
                // version 0 units has them converted first.
                m_unitDict = new UnitDictionary();
                foreach (KeyValuePair<DataValueType, DataUnit> kvp in source.UnitsDictionary)
                {
                    m_unitDict.Add(kvp.Key, kvp.Value);
                }

                m_height = source.m_height;
                m_heightPercent = source.m_heightPercent;
                m_groupID = source.m_groupID;
                m_empiricalFormula = source.m_empiricalFormula;
                m_ionFormula = source.m_ionFormula;
                m_calculatedMass = source.m_calculatedMass;
                m_calculatedMz = source.m_calculatedMz;

                m_formulaDifference = source.m_formulaDifference;
                m_neutralLossMass = source.m_neutralLossMass;
                m_mass = source.m_mass;
                m_mz = source.m_mz;
                m_relativeDifference = source.m_relativeDifference;

                m_chargeState = source.m_chargeState;
                // The copy starts with no precision check recorded, like a new object.
                m_lastPrecisionUpdate = DateTime.MinValue;
            }
        }
        #endregion

        #region public DataSet-related methods

        /// <summary>
        /// Helper adds a formula table to the given data set.
        /// </summary>
        internal static void AddTable(DataSet ds, string tableName)
        {
            DataTable dt = null;
            // This does nothing if a table with this name already exists, so columns are added
            // only when the table is created.
            if (!ds.Tables.Contains(tableName))
            {
                dt = new DataTable(tableName);
                dt.Locale = CultureInfo.CurrentUICulture;
                ds.Tables.Add(dt);
                AddColumns(dt);
            }
        }

        private static void AddColumns(DataTable dt)
        {
            if (dt != null)
            {
                foreach (KeyValuePair<ResultAttribute, ResultAttributeInfo> kvp in AttrDefDictionary)
                {
                    ResultAttribute attr = kvp.Key;
                    ResultAttributeInfo attrInfo = kvp.Value;
                    Type type = attrInfo.Type;
                    // Column types are limited to short, int, long, double and bool. Any other
                    // declared type becomes a string column.
                    if (type != typeof(short) && type != typeof(int) && type != typeof(long) && type != typeof(double) && type != typeof(bool))
                        type = typeof(string);
                    DataColumn col = new DataColumn(attr.ToString(), type);
                    col.AllowDBNull = true;
                    dt.Columns.Add(col);
                }
            }
        }

        /// <summary>
        /// The table must already have one column per supported attribute, as AddColumns creates
        /// them. Attributes without a value leave their cell DBNull. Non-string cells receive the
        /// display-rounded value, not the raw field.
        /// </summary>
        internal void FillRows(DataTable dt)
        {
            DataRow dr = dt.NewRow();
            List<ResultAttribute> supportedAttributes = ((IResultAttributeDefinitions)this).SupportedAttributes;
            IResultAttributes resultAttributes = this;
            foreach (ResultAttribute ra in supportedAttributes)
            {
                string raToString = ra.ToString();
                Type type = dt.Columns[raToString].DataType;
                if (resultAttributes.HasValue(ra))
                {
                    if (type == typeof(string))
                        dr[raToString] = resultAttributes.ValueString(ra);
                    else
                        dr[raToString] = resultAttributes.RoundedValue(ra);
                }
            }
            dt.Rows.Add(dr);
        }

        #endregion public DataSet-related methods

        #region IFormulaMsMsDetail Members

        /// <summary>
        /// Height property.
        /// </summary>
        /// <value>Height.</value>
        /// <remarks>Value returned using MethodUnitsAttribute.Height unit.</remarks>
        double IFormulaMsMsDetail.Height
        {
            get
            {
                VerifyDeserialization();
                // The indexer assumes a Height entry exists. EnsureHasValuesAttributes guarantees
                // one for every defined attribute.
                if (!HasValuesDict[ResultAttribute.Height])
                    throw new InvalidOperationException(BaseUtilities.GetResourceString("No_Value_Set_For_Height"));
                return m_height;
            }
            set
            {
                m_height = value;
                HasValuesDict[ResultAttribute.Height] = true;
            }
        }

        /// <summary>
        /// Peak height percentage.
        /// </summary>
        /// <value>Height percentage.</value>
        double IFormulaMsMsDetail.HeightPercent
        {
            get
            {
                if (!HasValuesDict[ResultAttribute.HeightPercent])
                    throw new InvalidOperationException(BaseUtilities.GetResourceString("Cannot_Return_Value_For_HeightPercent"));
                return m_heightPercent;
            }
            set
            {
                m_heightPercent = value;
                HasValuesDict[ResultAttribute.HeightPercent] = true;
            }
        }

        /// <summary>
        /// ChargeState property.
        /// </summary>
        /// <value>Charge state.</value>
        int IFormulaMsMsDetail.ChargeState
        {
            get
            {
                if (!HasValuesDict[ResultAttribute.ChargeState])
                    throw new InvalidOperationException(BaseUtilities.GetResourceString("No_Value_Set_For_ChargeState"));
                return m_chargeState;
            }
            set
            {
                // The charge is stored as a short, so values outside the short range do not
                // survive the cast.
                m_chargeState = (short)value;
                HasValuesDict[ResultAttribute.ChargeState] = true;
            }
        }

        /// <summary>
        /// Create a FormulaMsMsDetail object based on this one.
        /// </summary>
        /// <returns>The cloned FormulaMsMsDetail object.</returns>
        IFormulaMsMsDetail IFormulaMsMsDetail.Clone()
        {
            return new FormulaMsMsDetail(this);
        }

        /// <summary>
        /// GroupID property.
        /// </summary>
        /// <value>GroupID.</value>
        int IFormulaMsMsDetail.GroupID
        {
            get
            {
                if (!HasValuesDict[ResultAttribute.GroupID])
                    throw new InvalidOperationException(BaseUtilities.GetResourceString("No_Value_Set_For_GroupID"));
                return m_groupID;
            }
            set
            {
                m_groupID = (short)value;
                HasValuesDict[ResultAttribute.GroupID] = true;
            }
        }

        /// <summary>
        /// IonFormula property.
        /// </summary>
        /// <value>Ion formula.</value>
        string IFormulaMsMsDetail.IonFormula
        {
            get
            {
                if (!HasValuesDict[ResultAttribute.IonFormula])
                    throw new InvalidOperationException(BaseUtilities.GetResourceString("No_Value_Set_For_IonFormula"));
                return m_ionFormula;
            }
            set
            {
                // The formula is normalized through SpacedFormula before it is stored, so the
                // getter returns the spaced form, not the input text.
                m_ionFormula = Molecule.SpacedFormula(value);
                HasValuesDict[ResultAttribute.IonFormula] = true;
            }
        }

        /// <summary>
        /// CalculatedMz property.
        /// </summary>
        /// <value>Calculated Mz.</value>
        double IFormulaMsMsDetail.CalculatedMz
        {
            get
            {
                if (!HasValuesDict[ResultAttribute.CalculatedMz])
                    throw new InvalidOperationException(BaseUtilities.GetResourceString("No_Value_Set_For_CalculatedMz"));
                return m_calculatedMz;
            }
            set
            {
                m_calculatedMz = value;
                HasValuesDict[ResultAttribute.CalculatedMz] = true;
            }
        }

        /// <summary>
        /// Gets the IResultAttributeDefinitions interface for FormulaMsMsDetail results.
        /// </summary>
        /// <value>The IResultAttributeDefinitions interface for FormulaMsMsDetail results.</value>
        IResultAttributeDefinitions IFormulaMsMsDetail.ItemAttributeDefinitions
        {
            get
            {
                return m_staticInstance;
            }
        }

        /// <summary>
        /// Mz difference in millimasses.
        /// </summary>
        /// <value>Mz difference in millimasses.</value>
        double IFormulaMsMsDetail.Difference
        {
            get
            {
                // Goes through HasValue, which derives availability from both m/z values and the
                // 1.0 window instead of from a stored flag.
                if (!((IResultAttributes)this).HasValue(ResultAttribute.Difference))
                    throw new InvalidOperationException(BaseUtilities.GetResourceString("No_Value_Set_For_ObservedCalculatedMz"));
                MassErrorCalculation config = MassErrorCalcConfig.GetMassErrorCalConfig();
                switch (config)
                {
                    case MassErrorCalculation.CalculatedMinusObserved:
                        // The difference is multiplied by 1000. For example, a calculated m/z of
                        // 500.002 and an m/z of 500.000 give (500.002 - 500.000) * 1000 = 2.0. The
                        // other branch gives -2.0.
                        return (m_calculatedMz - m_mz) * 1000.0;
                    case MassErrorCalculation.ObservedMinusCalculated:
                        return (m_mz - m_calculatedMz) * 1000.0;
                    default:
                        // A configuration outside the two known modes yields NaN instead of an
                        // exception.
                        return double.NaN;
                }
            }
        }

        /// <summary>
        /// Mz difference relative to the measured Mz in parts-per-million.
        /// </summary>
        /// <value>Mz difference relative to the measured Mz in parts-per-million.</value>
        double IFormulaMsMsDetail.RelativeDifference
        {
            get
            {
                if (!((IResultAttributes)this).HasValue(ResultAttribute.RelativeDiff))
                    throw new InvalidOperationException(BaseUtilities.GetResourceString("Cannot_Return_Value_For_RelativeDifference"));
                MassErrorCalculation config = MassErrorCalcConfig.GetMassErrorCalConfig();
                switch (config)
                {
                    case MassErrorCalculation.CalculatedMinusObserved:
                        // A zero divisor yields NaN. For example, (500.002 - 500.000) / 500.000 *
                        // 1e6 = 4.0.
                        if (m_mz != 0)
                            return (m_calculatedMz - m_mz) / m_mz * 1e6;
                        else
                            return double.NaN;
                    case MassErrorCalculation.ObservedMinusCalculated:
                        if (m_calculatedMz != 0)
                            return (m_mz - m_calculatedMz) / m_calculatedMz * 1e6;
                        else
                            return double.NaN;
                    default:
                        return double.NaN;
                }
            }
        }

        /// <summary>
        /// FormulaDifference property.
        /// </summary>
        /// <value>Formula difference.</value>
        string IFormulaMsMsDetail.FormulaDifference
        {
            get
            {
                if (!HasValuesDict[ResultAttribute.FormulaDiff])
                    throw new InvalidOperationException(BaseUtilities.GetResourceString("No_Value_Set_For_FormulaDifference"));
                return m_formulaDifference;
            }
            set
            {
                m_formulaDifference = Molecule.SpacedFormula(value);
                HasValuesDict[ResultAttribute.FormulaDiff] = true;
            }
        }

        /// <summary>
        /// NeutralLossMass property.
        /// </summary>
        /// <value>Neutral loss mass property.</value>
        double IFormulaMsMsDetail.NeutralLossMass
        {
            get
            {
                if (!HasValuesDict[ResultAttribute.NeutralLossMass])
                    throw new InvalidOperationException(BaseUtilities.GetResourceString("No_Value_Set_For_NeutralLossMass"));
                return m_neutralLossMass;
            }
            set
            {
                m_neutralLossMass = value;
                HasValuesDict[ResultAttribute.NeutralLossMass] = true;
            }
        }

        /// <summary>
        /// Mz property.
        /// </summary>
        /// <value>Mz.</value>
        double IFormulaMsMsDetail.Mz
        {
            get
            {
                if (!HasValuesDict[ResultAttribute.Mz])
                    throw new InvalidOperationException(BaseUtilities.GetResourceString("No_Value_Set_For_Mz"));
                return m_mz;
            }
            set
            {
                m_mz = value;
                HasValuesDict[ResultAttribute.Mz] = true;
            }
        }

        /// <summary>
        /// The abbreviated name of the attribute.
        /// </summary>
        /// <param name="attribute">The attribute to get the abbreviated name for.</param>
        /// <returns>The abbreviated name of the attribute.</returns>
        string IResultAttributeDefinitions.AbbreviatedName(ResultAttribute attribute)
        {
            return AttrDefInterface.AbbreviatedName(attribute);
        }

        /// <summary>
        /// The attribute corresponding to the display name.
        /// </summary>
        /// <param name="name">The display name to use to get an attribute.</param>
        /// <returns>The attribute corresponding to the display name.</returns>
        ResultAttribute IResultAttributeDefinitions.AttributeFromDisplayName(string name)
        {
            return AttrDefInterface.AttributeFromDisplayName(name);
        }

        /// <summary>
        /// A user friendly description of the attribute.
        /// </summary>
        /// <param name="attribute">The attribute to get a description for.</param>
        /// <returns>A user friendly description of the attribute.</returns>
        string IResultAttributeDefinitions.Description(ResultAttribute attribute)
        {
            return AttrDefInterface.Description(attribute);
        }

        /// <summary>
        /// The display name of the attribute.
        /// </summary>
        /// <param name="attribute">The attribute to get the display name for.</param>
        /// <param name="casing">The requested casing of the name.</param>
        /// <returns>The display name of the attribute.</returns>
        string IResultAttributeDefinitions.DisplayName(ResultAttribute attribute, StringCasing casing)
        {
            return AttrDefInterface.DisplayName(attribute, casing);
        }

        /// <summary>
        /// Tells if this object supports the given attribute.
        /// </summary>
        /// <param name="attribute">The attribute to check.</param>
        /// <returns>True if the attribute is supported by this object.</returns>
        bool IResultAttributeDefinitions.IsSupported(ResultAttribute attribute)
        {
            return AttrDefInterface.IsSupported(attribute);
        }

        /// <summary>
        /// The result attribute definitions for the next level result down.
        /// When this is not null a node for that next level result should be included in the results.
        /// </summary>
        /// <value>The result attribute definitions for the next level result down.</value>
        IResultAttributeDefinitions IResultAttributeDefinitions.NextLevel
        {
            get
            {
                // Returning null stops any deeper result level from being shown.
                return null;	// Do not show any more nested levels.
            }
        }

        /// <summary>
        /// The result attributes supported by this object.
        /// </summary>
        /// <value>The result attributes supported by this object.</value>
        List<ResultAttribute> IResultAttributeDefinitions.SupportedAttributes
        {
            get
            {
                return AttrDefInterface.SupportedAttributes;
            }
        }

        /// <summary>
        /// The type of the attribute.
        /// </summary>
        /// <param name="attribute">The attribute to get the type for.</param>
        /// <remarks>The attribute passed is not resolved. Pass the corresponding attribute value in the attribute enumeration.</remarks>
        /// <returns>The type of the attribute.</returns>
        /// <exception cref="ArgumentOutOfRangeException">Thrown when an unsupported attribute is passed.</exception>
        Type IResultAttributeDefinitions.Type(ResultAttribute attribute)
        {
            return AttrDefInterface.Type(attribute);
        }

        /// <summary>
        /// The attribute corresponding to the abbreviated name.
        /// </summary>
        /// <param name="name">The abbreviated name to use to get an attribute.</param>
        /// <returns>The attribute corresponding to the abbreviated name.</returns>
        ResultAttribute IResultAttributeDefinitions.AttributeFromAbbreviatedName(string name)
        {
            return AttrDefInterface.AttributeFromAbbreviatedName(name);
        }

        /// <summary>
        /// The category name of the attribute.
        /// </summary>
        /// <param name="attribute">The attribute to get the category name for.</param>
        /// <returns>The category name of the attribute.</returns>
        string IResultAttributeDefinitions.Category(ResultAttribute attribute)
        {
            return AttrDefInterface.Category(attribute);
        }

        /// <summary>
        /// The DataValueType of the attribute.
        /// </summary>
        /// <param name="attribute">The attribute to get the DataValueType for.</param>
        /// <remarks>Values that are computed will return Unknown.</remarks>
        /// <returns>The DataValueType of the attribute.</returns>
        DataValueType IResultAttributeDefinitions.DataValueType(ResultAttribute attribute)
        {
            return AttrDefInterface.DataValueType(attribute);
        }

        /// <summary>
        /// Whether or not the given attribute is suitable for object labels.
        /// </summary>
        /// <param name="attribute">The attribute to check.</param>
        /// <returns>True if the attribute should appear in the list of suitable object label attributes.</returns>
        bool IResultAttributeDefinitions.SuitableForObjectLabel(ResultAttribute attribute)
        {
            return AttrDefInterface.SuitableForObjectLabel(attribute);
        }

        /// <summary>
        /// Whether or not the given attribute is suitable for adding to a table.
        /// </summary>
        /// <param name="attribute">The attribute to check.</param>
        /// <returns>True if the attribute should appear in the list of suitable table attributes.</returns>
        bool IResultAttributeDefinitions.SuitableForTable(ResultAttribute attribute)
        {
            return AttrDefInterface.SuitableForTable(attribute);
        }

        /// <summary>
        /// Name of the resource assembly containing the type.  This method is primarily for internal use.
        /// </summary>
        /// <remarks>
        /// This is not expected to be used externally, though strictly speaking it is not to be considered internal.
        /// </remarks>
        /// <param name="attribute">The attribute in question.</param>
        /// <param name="stringType">The string type in question.</param>
        /// <returns>The name of the resource assembly containing the resource.</returns>
        string IResultAttributeDefinitions.ResourceAssembly(ResultAttribute attribute, StringType stringType)
        {
            return AttrDefInterface.ResourceAssembly(attribute, stringType);
        }
        #endregion

        #region IResultAttributes

        #region ICloneable Members

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>A new object that is a copy of this instance.</returns>
        object ICloneable.Clone()
        {
            return new FormulaMsMsDetail(this);
        }
        #endregion

        #region IResultAttributes Methods and Properties

        /// <summary>
        /// All currently valued attributes.
        /// </summary>
        /// <value>All valued attributes.</value>
        List<ResultAttribute> IResultAttributes.ValuedAttributes
        {
            get
            {
                VerifyDeserialization();
                List<ResultAttribute> lstTrueAttributes = new List<ResultAttribute>();
                foreach (KeyValuePair<ResultAttribute, bool> kvp in m_hasValues)
                {
                    if (kvp.Value)
                        lstTrueAttributes.Add(kvp.Key);
                }
                return lstTrueAttributes;
            }
        }

        /// <summary>
        /// Clear all values.
        /// </summary>
        /// <remarks>
        /// Note that the difference and relative difference are never cleared.
        /// </remarks>
        void IResultAttributes.ClearAllValues()
        {
            VerifyDeserialization();
            // Difference and RelativeDiff are skipped because HasValue derives them from the two
            // m/z flags. Clearing CalculatedMz or Mz already makes them report no value.
            foreach (KeyValuePair<ResultAttribute, bool> kvp in m_hasValues)
            {

                switch (kvp.Key)
                {
                    case ResultAttribute.Difference:
                        break;
                    case ResultAttribute.RelativeDiff:
                        break;
                    default:
                        m_hasValues[kvp.Key] = false;
                        break;
                }
            }
        }

        /// <summary>
        /// Clear the given attribute.
        /// </summary>
        /// <param name="attribute">The attribute to clear.</param>
        /// <remarks>
        /// This method does nothing if the attribute is not supported by the object.
        /// The difference and relative difference are never cleared.
        /// </remarks>
        void IResultAttributes.ClearValues(ResultAttribute attribute)
        {
            VerifyDeserialization();
            if (m_hasValues.ContainsKey(attribute) && attribute != ResultAttribute.Difference &&
                attribute != ResultAttribute.RelativeDiff)
            {
                m_hasValues[attribute] = false;
            }
        }

        /// <summary>
        /// Tells if the given attribute has a value.
        /// </summary>
        /// <param name="attribute">The attribute to check.</param>
        /// <returns>True if the attribute is supported and has a value.</returns>
        bool IResultAttributes.HasValue(ResultAttribute attribute)
        {
            VerifyDeserialization();

            // These two attributes have no stored flag of their own. They count as valued only
            // when both m/z values are set and lie within 1.0 of each other. For example, 500.0
            // against 501.5 reports no value.
            if (attribute == ResultAttribute.Difference || attribute == ResultAttribute.RelativeDiff)
            {
                bool bHasValue = m_hasValues[ResultAttribute.CalculatedMz] && m_hasValues[ResultAttribute.Mz];
                // Differences are only reported when the calculated and observed m/z lie within 1 of each other.
                if (bHasValue && Math.Abs(m_calculatedMz - m_mz) > 1.0)
                    bHasValue = false;
                return bHasValue;
            }

            // Unsupported attributes report false instead of throwing.
            return m_hasValues.ContainsKey(attribute) && m_hasValues[attribute];
        }

        /// <summary>
        /// Return a rounded version of the given attribute value.
        /// </summary>
        /// <param name="attribute">The attribute to get a value for.</param>
        /// <returns>The attribute value, rounded to the proper number of significant digits for the type of attribute.</returns>
        object IResultAttributes.RoundedValue(ResultAttribute attribute)
        {
            ResultAttributeInfo attrInfo = ValidateHasValue(attribute);
            // Bool, string and DataUnit values are returned as is. Numeric values are rounded by
            // formatting to the current display precision and parsing back.
            if (attrInfo.Type == typeof(bool) || attrInfo.Type == typeof(string) || attrInfo.Type == typeof(DataUnit))
                return ((IResultAttributes)this).Value(attribute);

            string valStr = ((IResultAttributes)this).ValueString(attribute);
            object retVal = null;
            if (attrInfo.Type == typeof(double))
            {
                // Parsing uses the invariant culture, so this relies on ValueString producing text
                // in that form.
                double convVal = (double)Convert.ToDouble(valStr, CultureInfo.InvariantCulture);
                retVal = convVal;
            }
            else if (attrInfo.Type == typeof(short))
            {
                short convVal = Convert.ToInt16(valStr, CultureInfo.InvariantCulture);
                retVal = convVal;
            }
            else if (attrInfo.Type == typeof(int))
            {
                int convVal = Convert.ToInt32(valStr, CultureInfo.InvariantCulture);
                retVal = convVal;
            }
            else if (attrInfo.Type == typeof(System.Int64))
            {
                Int64 convVal = Convert.ToInt64(valStr, CultureInfo.InvariantCulture);
                retVal = convVal;
            }
            else
            {
                // A declared type outside these branches yields null.
                retVal = null;		// Should never happen.
            }
            return retVal;
        }

        /// <summary>
        /// The units for the given data value type in this object.
        /// </summary>
        /// <param name="dvType">The data value type to get the units for.</param>
        /// <returns>The units and precision for the given data value type in this object.</returns>
        IUnitsAndPrecision IResultAttributes.UnitsAndPrecision(DataValueType dvType)
        {
            IUnitDictionary unitDict = UnitsDictionary;
            if (!unitDict.ContainsKey(dvType))
            {
                // A value type with no unit entry yields null, not a default unit.
                return null;
            }
            DataUnit units = unitDict[dvType];
            return new DvTypeAndUnits(dvType, units);
        }

        /// <summary>
        /// Return the value of the given attribute.
        /// </summary>
        /// <param name="attribute">The attribute to get a value for.</param>
        /// <returns>An object containing the value of the attribute.</returns>
        /// <exception cref="ArgumentOutOfRangeException"><i>attribute</i> is not an attribute that is supported by this class. 
        /// Use IResultAttributeDefinitions(<see cref="IResultAttributeDefinitions"/>) to obtain a list of supported attributes.</exception>
        /// <exception cref="ArgumentOutOfRangeException"><i>attribute</i> is not an attribute that has a value.</exception>
        object IResultAttributes.Value(ResultAttribute attribute)
        {
            // This throws ArgumentOutOfRangeException for unsupported attributes or missing values
            // before the switch is reached. That is why the default branch is not expected to run.
            ResultAttributeInfo attrInfo = ValidateHasValue(attribute);
            switch (attribute)
            {
                case ResultAttribute.Height:
                    return m_height;
                case ResultAttribute.CalculatedMass:
                    return m_calculatedMass;
                case ResultAttribute.CalculatedMz:
                    return m_calculatedMz;
                case ResultAttribute.ChargeState:
                    return m_chargeState;
                case ResultAttribute.Difference:
                    return ((IFormulaMsMsDetail)this).Difference;
                case ResultAttribute.IonFormula:
                    return m_ionFormula;
                case ResultAttribute.EmpiricalFormula:
                    return m_empiricalFormula;
                case ResultAttribute.FormulaDiff:
                    return m_formulaDifference;
                case ResultAttribute.HeightPercent:
                    return m_heightPercent;
                case ResultAttribute.GroupID:
                    return m_groupID;
                case ResultAttribute.MassAssigned:
                    return m_mass;
                case ResultAttribute.Mz:
                    return m_mz;
                case ResultAttribute.NeutralLossMass:
                    return m_neutralLossMass;
                case ResultAttribute.RelativeDiff:
                    return ((IFormulaMsMsDetail)this).RelativeDifference;
                default:
                    return null;	// This should never happen since we validate already.
            }
        }

        /// <summary>
        /// Return the value of the given attribute as a string, with the proper number of significant digits.
        /// </summary>
        /// <param name="attribute">The attribute to get a value for.</param>
        /// <returns>A string containing the attribute value rounded to the proper number of significant digits.</returns>
        /// <exception cref="ArgumentOutOfRangeException"><i>attribute</i> is not an attribute that is supported by this class. 
        /// Use IResultAttributeDefinitions(<see cref="IResultAttributeDefinitions"/>) to obtain a list of supported attributes.</exception>
        /// <exception cref="ArgumentOutOfRangeException"><i>attribute</i> is not an attribute that has a value.</exception>
        string IResultAttributes.ValueString(ResultAttribute attribute)
        {
            ResultAttributeInfo attrInfo = ValidateHasValue(attribute);
            DisplayPrecisionType precType;
            long precValue;
            PrecisionValues(attribute, out precType, out precValue);
            object value = ((IResultAttributes)this).Value(attribute);
            // Each branch must cast to the exact type that Value returns for the attribute. A
            // short stored value cast as int would throw.
            string retVal = string.Empty;;
            if (attrInfo.Type == typeof(double))
            {
                double doubValue = (double)value;
                retVal = BaseUtilities.FormatDouble(doubValue, precType, precValue);
            }
            else if (attrInfo.Type == typeof(short))
            {
                long longVal = (short)value;
                retVal = BaseUtilities.FormatLong(longVal, precType, precValue);
            }
            else if (attrInfo.Type == typeof(int))
            {
                long longVal = (int)value;
                retVal = BaseUtilities.FormatLong(longVal, precType, precValue);
            }
            else if (attrInfo.Type == typeof(System.Int64))
            {
                long longVal = (Int64)value;
                retVal = BaseUtilities.FormatLong(longVal, precType, precValue);
            }
            else if (attrInfo.Type == typeof(string))
            {
                retVal = (string)value;
            }
            else if (attrInfo.Type == typeof(bool))
            {
                bool boolVal = (bool)value;
                retVal = boolVal.ToString();
            }
            else if (attrInfo.Type == typeof(DataUnit))
            {
                DataUnit unitVal = (DataUnit)value;
                // This branch returns directly, with no precision formatting.
                return BaseUtilities.GetEnumString(unitVal, DataValueType.Unknown,
                    StringType.Display, StringCasing.Upper);
            }
            else
            {
                retVal = null;			// Should never happen.
            }
            return retVal;
        }

        #endregion IResultAttributes Methods and Properties

        #region IConvertibleValueContainer members

        /// <summary>
        /// If any of the precision types have changed since the object was instantiated or last checked
        /// all values that are stored in the object are converted to a string using current precision settings 
        /// for that string.  The string is then stored as the value. All conversion back to numeric is in terms
        /// of the strings so precision setting changes are handled by that.  It means that you always get/set 
        /// values that adhere to the current precision settings and continue to do so if precision settings change.
        /// Returns true if any precision values changed.
        /// </summary>
        bool IConvertibleValueContainer.UpdatePrecision()
        {
            bool retValue = false;
            // This only reports whether precision settings are newer than the last check; no
            // stored value is changed here. The timestamp advances only when a change is found,
            // and the scan stops at the first changed value type.
            int datCompRetVal = DateTime.Compare(m_lastPrecisionUpdate, PrecisionLibrary.LastChangeOfAny);
            if (datCompRetVal < 0)
            {
                DateTime lookAt = m_lastPrecisionUpdate;
                List<ResultAttribute> sattrs = ((IResultAttributeDefinitions)this).SupportedAttributes;
                foreach (ResultAttribute sa in sattrs)
                {
                    DataValueType dvType = AttributeDataValueType(sa);
                    DataUnit units = CurrentUnit(dvType);
                    datCompRetVal = DateTime.Compare(lookAt, PrecisionLibrary.LastChange(dvType, units));
                    if (datCompRetVal < 0)
                    {
                        retValue = true;
                        break;
                    }
                }
            }
            if (retValue)
                m_lastPrecisionUpdate = DateTime.Now;
            return retValue;
        }

        /// <summary>
        /// If any of the units of measure have changed since the object was instantiated or last checked...
        /// If any units changed the object was already updated according to this routine as far as the 
        /// DataUnits and corresponding string values are concerned, but the numeric values in storage still
        /// need to be updated.  Only units that can actually be converted are handled in the loop.  Units
        /// that do not have a conversion are noted, but ignored for conversion purposes.
        /// </summary>
        bool IConvertibleValueContainer.ConvertUnits(IPSetUnits units, IUnitsConverter converter)
        {
            VerifyDeserialization();
            bool retValue = false;
            IUnitDictionary unitDict = UnitsDictionary;
            foreach (KeyValuePair<DataValueType, DataUnit> kvp in unitDict)
            {
                DataValueType dvType = kvp.Key;
                // Only the RetentionTime unit type gets past these two checks; every other type is
                // skipped.
                if (dvType != DataValueType.RetentionTime && dvType != DataValueType.Abundance)
                    continue;
                if (dvType == DataValueType.Abundance)
                    continue;
                DataUnit curUnits = kvp.Value;
                DataUnit newUnits = units.GetUnits(dvType);
                // Units that are NotSet on either side, or that have not changed, are left alone.
                if (curUnits == DataUnit.NotSet || newUnits == DataUnit.NotSet)
                    continue;
                if (newUnits == curUnits)
                    continue;
                bool indYesConversion = false;
                foreach (KeyValuePair<ResultAttribute, ResultAttributeInfo> kvp2 in AttrDefDictionary)
                {
                    ResultAttribute attribute = kvp2.Key;
                    ResultAttributeInfo attrInfo = kvp2.Value;
                    if (attrInfo.DataValueType != dvType)
                        continue;
                    bool hasValue = HasValuesDict[attribute];
                    if (hasValue && curUnits != newUnits && dvType != DataValueType.Abundance)
                    {
                        indYesConversion = true;
                        // The value is read before the unit entry is changed below, so the
                        // conversion starts from the old unit. Only double and int values are
                        // converted; other types are written back unchanged.
                        object oldValue = ((IResultAttributes)this).Value(attribute);
                        object convVal = oldValue;

                        // Only conversion code for double and int now...
                        if (attrInfo.Type == typeof(double))
                        {
                            double oldVal = (double)oldValue;
                            double newVal = converter.Convert(curUnits, newUnits, oldVal);
                            convVal = newVal;
                        }
                        else if (attrInfo.Type == typeof(int))
                        {
                            long oldVal = (int)oldValue;
                            long newVal = converter.Convert(curUnits, newUnits, oldVal);
                            convVal = newVal;
                        }
                        SetValueForAttribute(convVal, attribute);
                    }
                }
                if (indYesConversion || curUnits != newUnits)
                {
                    retValue = true;
                    // The unit entry is updated only after every value of this type is converted,
                    // so values and units stay consistent.
                    unitDict[dvType] = newUnits;
                }
            }
            return retValue;
        }
        #endregion	// IConvertibleValueContainer members

        #region Helpers

        /// <summary>
        /// Attributes outside the definitions map to Unknown instead of throwing.
        /// </summary>
        private DataValueType AttributeDataValueType(ResultAttribute attribute)
        {
            DataValueType dvType = DataValueType.Unknown;
            if (AttrDefDictionary.ContainsKey(attribute))
                dvType = AttrDefDictionary[attribute].DataValueType;
            return dvType;
        }

        /// <summary>
        /// Value types without an entry report Unspecified.
        /// </summary>
        private DataUnit CurrentUnit(DataValueType dvType)
        {
            IUnitDictionary unitDict = UnitsDictionary;
            DataUnit units = DataUnit.Unspecified;
            if (unitDict.ContainsKey(dvType))
                units = unitDict[dvType];
            return units;
        }

        private void PrecisionValues(ResultAttribute attribute, out DisplayPrecisionType pType, out long pDigits)
        {
            DataValueType dvType = AttributeDataValueType(attribute);
            DataUnit units = CurrentUnit(dvType);
            IPrecisionInfo precInfo = PrecisionLibrary.GetPrecision(dvType, units);
            // With no precision registered, the fallback is 1 digit for float or double and 0 for
            // other types, with the precision type NotSet.
            if (precInfo == null)
            {
                pDigits = 1;
                if (AttrDefDictionary.ContainsKey(attribute))
                {
                    ResultAttributeInfo attrInfo = AttrDefDictionary[attribute];
                    Type type = attrInfo.Type;
                    if (type != typeof(float) && type != typeof(double))
                        pDigits = 0; // no decimal places if not a real
                }
                pType = DisplayPrecisionType.NotSet;
            }
            else
            {
                pDigits = precInfo.Digits;
                pType = precInfo.PrecisionType;
            }
        }

        /// <summary>
        /// Has-value flags are not touched here; callers set or keep them. The value must already
        /// be of the field's exact type, or the unboxing cast throws.
        /// </summary>
        private void SetValueForAttribute(object value, ResultAttribute attribute)
        {
            switch (attribute)
            {
                case ResultAttribute.Height:
                    m_height = (double)value;
                    break;
                case ResultAttribute.CalculatedMass:
                    m_calculatedMass = (double)value;
                    break;
                case ResultAttribute.CalculatedMz:
                    m_calculatedMz = (double)value;
                    break;
                case ResultAttribute.ChargeState:
                    m_chargeState = (short)value;
                    break;
                case ResultAttribute.IonFormula:
                    m_ionFormula = (string)value;
                    break;
                case ResultAttribute.EmpiricalFormula:
                    m_empiricalFormula = (string)value;
                    break;
                case ResultAttribute.FormulaDiff:
                    m_formulaDifference = (string)value;
                    break;
                case ResultAttribute.HeightPercent:
                    m_heightPercent = (double)value;
                    break;
                case ResultAttribute.GroupID:
                    m_groupID = (short)value;
                    break;
                case ResultAttribute.MassAssigned:
                    m_mass = (double)value;
                    break;
                case ResultAttribute.Mz:
                    m_mz = (double)value;
                    break;
                case ResultAttribute.NeutralLossMass:
                    m_neutralLossMass = (double)value;
                    break;
                default:
                    // Do nothing, object does not support this attribute.
                    break;
            }
        }

        /// <summary>
        /// The support check comes first, so an unsupported attribute always reports as unsupported
        /// instead of as having no value.
        /// </summary>
        private ResultAttributeInfo ValidateHasValue(ResultAttribute attribute)
        {
            if (!AttrDefDictionary.ContainsKey(attribute))
                throw new ArgumentOutOfRangeException("attribute", (object)attribute,
                    "Not a supported attribute for the " + "Formula" + " class");

            bool hasValue = ((IResultAttributes)this).HasValue(attribute);
            if (!hasValue)
                throw new ArgumentOutOfRangeException("attribute", (object)attribute, "Attribute does not have a value");
            return AttrDefDictionary[attribute];
        }

        #endregion Helpers

        #region Dictionary initialization

        /// <summary>
        /// Ensures that the has values dictionary is initialized.
        /// </summary>
        private void InitializeHasValuesDictionary()
        {
            if (m_hasValues == null)
                m_hasValues = new ResultAttributeBoolDictionary();
            EnsureHasValuesAttributes();
        }

        /// <summary>
        /// Existing flags are kept. Only missing defined attributes are added, as false.
        /// </summary>
        private void EnsureHasValuesAttributes()
        {
            Dictionary<ResultAttribute, ResultAttributeInfo> dict = AttrDefDictionary;
            foreach (KeyValuePair<ResultAttribute, ResultAttributeInfo> kvp in dict)
            {
                if (!m_hasValues.ContainsKey(kvp.Key))
                {
                    m_hasValues.Add(kvp.Key, false);
                }
            }
        }

        /// <summary>
        /// Ensures that deserialized objects have their dictionaries converted correctly.
        /// </summary>
        private void VerifyDeserialization()
        {
            // Handle objects created by FormulaMsMsDetail(SerializationInfo info, StreamingContext context)
            if (m_hasValues == null)
                InitializeHasValuesDictionary();

            // Handle deserialized objects whose attribute set needs updating.
            if (m_mustUpdateOldHasValues)
            {
                // all the attributes need to be added to the dictionary
                EnsureHasValuesAttributes();
                m_mustUpdateOldHasValues = false;
            }

            // Handle objects created by FormulaMsMsDetail(SerializationInfo info, StreamingContext context) with version 0.
            if (m_mustConvertOldHasValues)
            {
                // Version 0 flags overwrite or add to the defaults. If the version 0 dictionary is
                // null or empty, the flag stays set and this check repeats harmlessly on every
                // later call.
                if (m_hasValues_V0 != null && m_hasValues_V0.Count > 0)
                {
                    foreach (KeyValuePair<ResultAttribute, bool> kvp in m_hasValues_V0)
                    {
                        if (m_hasValues.ContainsKey(kvp.Key))
                            m_hasValues[kvp.Key] = kvp.Value;
                        else
                            m_hasValues.Add(kvp.Key, kvp.Value);
                    }
                    m_hasValues_V0 = null;
                    m_mustConvertOldHasValues = false;
                }
            }
        }

        #endregion Dictionary initialization

        #region Unit dictionary initialization
        /// <summary>
        /// These are the starting units for each value type. ConvertUnits changes entries in place.
        /// </summary>
        private void InitializeUnitDictionary()
        {
            m_unitDict = new UnitDictionary();
            m_unitDict.Add(DataValueType.MassToCharge, DataUnit.Thomson);
            m_unitDict.Add(DataValueType.Mass, DataUnit.Dalton);
            m_unitDict.Add(DataValueType.MassDifference, DataUnit.MilliDalton);
            m_unitDict.Add(DataValueType.RelativeMassDifference, DataUnit.PartsPerMillion);
            m_unitDict.Add(DataValueType.Abundance, DataUnit.Counts);
            m_unitDict.Add(DataValueType.Percent, DataUnit.Percent);
        }
        #endregion Unit dictionary initialization

        #region Member accessors
        /// <summary>
        /// Every read through here first merges any pending deserialization state. Code that
        /// touches m_hasValues directly must call VerifyDeserialization itself.
        /// </summary>
        private ResultAttributeBoolDictionary HasValuesDict
        {
            get
            {
                VerifyDeserialization();
                return m_hasValues;
            }
        }

        private IUnitDictionary UnitsDictionary
        {
            get
            {
                if (m_unitDict == null)
                {
                    // Version 0 units keep only their DataUnit; the precision half is dropped.
                    // With no usable version 0 data, the defaults are used.
                    if (m_unitDict_V0 != null && m_unitDict_V0.Count > 0)
                    {
                        m_unitDict = new UnitDictionary();
                        foreach (KeyValuePair<DataValueType, IUnitsAndPrecision> kvp in m_unitDict_V0)
                            m_unitDict.Add(kvp.Key, kvp.Value.DataUnit);
                        m_unitDict_V0 = null;
                    }
                    else
                    {
                        InitializeUnitDictionary();
                    }
                }
                return m_unitDict;
            }
        }
        #endregion Member accessors
        #endregion IResultAttributes

    }
}
