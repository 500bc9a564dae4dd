/*
 * Holds one observed-versus-calculated peak pair for a parent formula: observed m/z and height,
 * calculated m/z and height, and an ID. Relative heights and mass errors are derived on request
 * rather than stored. A per-attribute flag dictionary records which stored values are set, and
 * every getter checks it before answering. The attribute definitions are built once under a lock
 * and shared by all instances. They drive the generic IResultAttributes access, the DataSet table
 * and row export, and unit conversion. Objects restored from the older version-0 stream keep their
 * flags and units in side fields until the first accessor calls VerifyDeserialization or
 * UnitsDictionary, which convert them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Runtime.Serialization;
using System.Linq;

using Agilent.MassSpectrometry.DataAnalysis;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// 'Detail' for a formula.
    /// </summary>
    [Serializable]
    public class FormulaMsDetail : ConsistencyBase, IFormulaMsDetail, IConsistency, IChangeNotify, IConvertibleValueContainer, ICloneable, IResultAttributeDefinitions, IResultAttributes, ISerializable
    {
        /// <summary>
        /// Table name reference for use by external classes
        /// </summary>
        static public string NestedTableName = "MsMsDetailTable";

        /// <summary>
        /// Guards the one-time build of the shared attribute definitions; every access to them
        /// takes this lock, even after the build is done.
        /// </summary>
        private static readonly Object m_threadLock = new Object();

        /// <summary>
        /// Shared definitions of the eleven supported attributes; null until
        /// InitializeAttributeDefinitions first runs.
        /// </summary>
        private static AttributeDefinitions m_s_attrDefs;
        /// <summary>
        /// Every read goes through InitializeAttributeDefinitions, so callers never see the field
        /// while it is still null.
        /// </summary>
        private static IResultAttributeDefinitions AttrDefInterface
        {
            get
            {
                InitializeAttributeDefinitions();
                return m_s_attrDefs;
            }
        }
        /// <summary>
        /// Maps each supported attribute to its type, data value type and key flag; used to
        /// enumerate attributes for flags, table columns and unit conversion.
        /// </summary>
        private static Dictionary<ResultAttribute, ResultAttributeInfo> AttrDefDictionary
        {
            get
            {
                InitializeAttributeDefinitions();
                return m_s_attrDefs.Dictionary;
            }
        }
        /// <summary>
        /// The null check sits inside the lock, so two threads racing on first use cannot both
        /// build and assign the definitions.
        /// </summary>
        private static void InitializeAttributeDefinitions()
        {
            lock (m_threadLock)
            {
                if (m_s_attrDefs != null)
                {
                    return;
                }
                string sResourceType = "FormulaMsDetail";
                m_s_attrDefs = new AttributeDefinitions(sResourceType);
                // The percent and difference attributes registered here have no backing field;
                // their values are computed from the stored heights and m/z values in the
                // IFormulaMsDetail getters.
                m_s_attrDefs.Add(ResultAttribute.CalculatedHeight, typeof(double), DataValueType.RelativeAbundance, false, false);
                m_s_attrDefs.Add(ResultAttribute.CalculatedHeightPercent, typeof(double), DataValueType.Frequency, false, false);
                m_s_attrDefs.Add(ResultAttribute.CalculatedHeightSumPercent, typeof(double), DataValueType.Frequency, false, false);
                m_s_attrDefs.Add(ResultAttribute.CalculatedMz, typeof(double), DataValueType.ExactMass, false, false);
                m_s_attrDefs.Add(ResultAttribute.Difference, typeof(double), DataValueType.AccurateMass, false, false);
                m_s_attrDefs.Add(ResultAttribute.RelativeDifference, typeof(double), DataValueType.RelativeMassError, false, false);
                m_s_attrDefs.Add(ResultAttribute.Height, typeof(double), DataValueType.RelativeAbundance, false, false);
                m_s_attrDefs.Add(ResultAttribute.HeightPercent, typeof(double), DataValueType.Frequency, false, false);
                m_s_attrDefs.Add(ResultAttribute.HeightSumPercent, typeof(double), DataValueType.Frequency, false, false);
                m_s_attrDefs.Add(ResultAttribute.ID, typeof(long), DataValueType.None, false, true);
                m_s_attrDefs.Add(ResultAttribute.Mz, typeof(double), DataValueType.ExactMass, false, false);
            }
        }
        /// <summary>
        /// Written with every serialization; the deserializing constructor accepts only 0 and 2 and
        /// rejects any other value.
        /// </summary>
        private readonly int m_version = 2;

        /// <summary>
        /// Dictionary give the availability of each supported attribute.
        /// </summary>
        private ResultAttributeBoolDictionary m_hasValues;

        /// <summary>
        /// Maps each data value type to its current display unit; stays null after a version-0 load
        /// until UnitsDictionary builds it.
        /// </summary>
        private IUnitDictionary m_unitDict;

        private double m_calculatedHeight;
        private double m_calculatedMz;
        private double m_height;
        private long m_id;
        private double m_mz;

        /// <summary>
        /// Only copied and serialized here; no member of this class changes it after construction.
        /// </summary>
        private long m_lastID;

        /// <summary>
        /// Time of the last precision refresh that found a newer change; set to DateTime.MinValue
        /// on every construction so the first UpdatePrecision compares against the earliest
        /// possible time.
        /// </summary>
        private DateTime m_lastPrecisionUpdate;
        /// <summary>
        /// Parent result used to scale the percent attributes; it is serialized but not copied by
        /// the copy constructor.
        /// </summary>
        private IFormula m_parentList;
        /// <summary>
        /// Deferred-conversion markers set by the deserializing constructor and cleared by
        /// VerifyDeserialization once the work is done.
        /// </summary>
        private bool m_mustUpdateOldHasValues;
        private bool m_mustConvertOldHasValues;
        /// <summary>
        /// Version-0 flags and units held as read from the stream until they are merged into
        /// m_hasValues and m_unitDict.
        /// </summary>
        private Dictionary<ResultAttribute, bool> m_hasValues_V0;
        private Dictionary<DataValueType, IUnitsAndPrecision> m_unitDict_V0;

		#region ISerializable Members
        /// <summary>
        /// Reads the flags through HasValuesDict, so any pending version-0 conversion runs first;
        /// an attribute missing from the dictionary counts as not set.
        /// </summary>
        private bool ValueExists(ResultAttribute attribute)
        {
            ResultAttributeBoolDictionary hasValues = HasValuesDict;
            return (hasValues.ContainsKey(attribute) && hasValues[attribute]);
        }

        /// <summary>
        /// Writes the flags and units through their accessors, which finish any pending version-0
        /// conversion, so the output always uses the version-2 layout.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            string keyStart = "FormulaMsDetail+";
            info.AddValue(keyStart + "m_version", m_version);
            info.AddValue(keyStart + "m_hasValues", HasValuesDict);
            info.AddValue(keyStart + "m_unitDict", UnitsDictionary);

            // A stored value is written only when its flag is set; the deserializing constructor
            // reads a key under the same condition, so an absent key is never requested.
            if (ValueExists(ResultAttribute.CalculatedHeight))
            {
                info.AddValue(keyStart + "m_calculatedHeight", m_calculatedHeight);
            }
            if (ValueExists(ResultAttribute.CalculatedMz))
            {
                info.AddValue(keyStart + "m_calculatedMz", m_calculatedMz);
            }
            if (ValueExists(ResultAttribute.Height))
            {
                info.AddValue(keyStart + "m_height", m_height);
            }
            if (ValueExists(ResultAttribute.ID))
            {
                info.AddValue(keyStart + "m_id", m_id);
            }
            if (ValueExists(ResultAttribute.Mz))
            {
                info.AddValue(keyStart + "m_mz", m_mz);
            }
            info.AddValue(keyStart + "m_lastID", m_lastID);
            info.AddValue(keyStart + "m_parentList", m_parentList);
        }
        #endregion

        #region ISerializable Constructor
        /// <summary>
        /// For ISerializable support.
        /// </summary>
        /// <param name="info">SerializationInfo</param>
        /// <param name="context">StreamingContext</param>
        protected FormulaMsDetail(SerializationInfo info, StreamingContext context)
        {
            try
            {
                // All version-2 keys carry this prefix; version-0 keys are unprefixed.
                string keyStart = "FormulaMsDetail+";
                int serializationVersion = -1;
                // A stream without the prefixed version key makes the read throw; the exception is
                // swallowed and the version stays -1, which triggers the unprefixed lookup below.
                try
                {
                    serializationVersion = info.GetInt32(keyStart + "m_version");
                }
                catch
                {
                }
                // If the unprefixed key is also missing, this read throws and the exception passes
                // out of the constructor.
                if (serializationVersion < 0)
                {
                    serializationVersion = info.GetInt32("m_version");
                }
                switch (serializationVersion)
                {
                    case 0:
                    case 2:
                        // Version 0 stores the raw flag and unit dictionaries in the side fields
                        // and leaves m_hasValues and m_unitDict null; setting both markers makes
                        // the first accessor merge them in.
                        if (serializationVersion == 0)
                        {
                            m_mustUpdateOldHasValues = true;
                            m_mustConvertOldHasValues = true;
                            m_hasValues = null;
                            m_hasValues_V0 = (Dictionary<ResultAttribute, bool>)info.GetValue("m_hasValues", typeof(Dictionary<ResultAttribute, bool>));
                            m_unitDict = null;
                            m_unitDict_V0 = (Dictionary<DataValueType, IUnitsAndPrecision>)info.GetValue("m_upList", typeof(Dictionary<DataValueType, IUnitsAndPrecision>));
                            // Version 0 stored these integers as Int32, so they are widened to the
                            // long fields.
                            m_lastID = Convert.ToInt64(info.GetInt32("m_lastID"));
                            m_parentList = (IFormula)info.GetValue("m_parentList", typeof(IFormula));
                            m_calculatedMz = info.GetDouble("m_calculatedMz");
                            m_calculatedHeight = info.GetDouble("m_calculatedHeight");
                            m_height = info.GetDouble("m_Height");
                            m_id = Convert.ToInt64(info.GetInt32("m_id"));
                            m_mz = info.GetDouble("m_mz");
                        }
                        // Version-2 path: flags and units are read directly, so no deferred
                        // conversion is needed and the side fields are cleared.
                        if (serializationVersion >= 1)
                        {
                            // For version 2 this evaluates to false, so no extra pass is made to
                            // add missing attributes to the restored flags.
                            m_mustUpdateOldHasValues = serializationVersion > 2;
                            m_mustConvertOldHasValues = false;
                            m_hasValues_V0 = null;
                            m_hasValues = (ResultAttributeBoolDictionary)info.GetValue(keyStart + "m_hasValues", typeof(ResultAttributeBoolDictionary));
                            m_unitDict_V0 = null;
                            m_unitDict = (IUnitDictionary)info.GetValue(keyStart + "m_unitDict", typeof(IUnitDictionary));
                            m_lastID = info.GetInt64(keyStart + "m_lastID");
                            m_parentList = (IFormula)info.GetValue(keyStart + "m_parentList", typeof(IFormula));
                            // ValueExists reads the just-restored m_hasValues, so each value key
                            // is requested only if GetObjectData wrote it.
                            if (ValueExists(ResultAttribute.CalculatedHeight))
                            {
                                m_calculatedHeight = info.GetDouble(keyStart + "m_calculatedHeight");
                            }
                            if (ValueExists(ResultAttribute.CalculatedMz))
                            {
                                m_calculatedMz = info.GetDouble(keyStart + "m_calculatedMz");
                            }
                            if (ValueExists(ResultAttribute.Height))
                            {
                                m_height = info.GetDouble(keyStart + "m_height");
                            }
                            if (ValueExists(ResultAttribute.ID))
                            {
                                m_id = info.GetInt32(keyStart + "m_id");
                            }
                            if (ValueExists(ResultAttribute.Mz))
                            {
                                m_mz = info.GetDouble(keyStart + "m_mz");
                            }
                        }
                        // MinValue makes the first UpdatePrecision treat any recorded precision
                        // change as newer than this object.
                        m_lastPrecisionUpdate = DateTime.MinValue;
                        return;
                    // Any version other than 0 or 2 ends deserialization with a
                    // SerializationException.
                    default:
                        throw new SerializationException("Unrecognized m_version for FormulaMsDetail deserialization: " + serializationVersion.ToString());
                }
            }
            catch
            {
                throw;
            }
        }
        #endregion

        #region Constructor Methods
        /// <summary>
        /// Constructor. No values are given to the properties of this class.
        /// </summary>
        public FormulaMsDetail()
        {
            // Every supported attribute starts with its flag false, so each getter throws until a
            // value is set; units start at the defaults from InitializeUnitDictionary.
            InitializeHasValuesDictionary();
            InitializeUnitDictionary();
            m_lastID = 0;
            m_lastPrecisionUpdate = DateTime.MinValue;
            m_parentList = null;
        }
        /// <summary>
        /// Reuses an existing flag dictionary and only adds the attributes it lacks, so flags that
        /// are already set are kept.
        /// </summary>
        private void InitializeHasValuesDictionary()
        {
            if (m_hasValues == null)
            {
                m_hasValues = new ResultAttributeBoolDictionary();
            }
            EnsureHasValuesAttributes();
        }
        /// <summary>
        /// Adds a false flag for each defined attribute that is missing; existing entries are never
        /// overwritten.
        /// </summary>
        private void EnsureHasValuesAttributes()
        {
            foreach (KeyValuePair<ResultAttribute, ResultAttributeInfo> kvp in AttrDefDictionary)
            {
                if (!m_hasValues.ContainsKey(kvp.Key))
                {
                    m_hasValues.Add(kvp.Key, false);
                }
            }
        }
        /// <summary>
        /// Called by HasValuesDict and most interface members before they touch m_hasValues, making
        /// lazy version-0 conversion invisible to callers; after the first run each step below is
        /// skipped.
        /// </summary>
        private void VerifyDeserialization()
        {
            if (m_hasValues == null)
            {
                InitializeHasValuesDictionary();
            }
            // Fills in flags for attributes the stored dictionary lacks, so indexing m_hasValues
            // by any supported attribute cannot fail on a missing key.
            if (m_mustUpdateOldHasValues)
            {
                EnsureHasValuesAttributes();
                m_mustUpdateOldHasValues = false;
            }
            // Old flags overwrite the defaults key by key; an old key not among the current
            // definitions is still added. Example: an old map {Mz: true} leaves Mz true and every
            // other flag false.
            if (m_mustConvertOldHasValues && m_hasValues_V0 != null && m_hasValues_V0.Count > 0)
            {
                foreach (KeyValuePair<ResultAttribute, bool> oldKVP in m_hasValues_V0)
                {
                    if (m_hasValues.ContainsKey(oldKVP.Key))
                    {
                        m_hasValues[oldKVP.Key] = oldKVP.Value;
                    }
                    else
                    {
                        m_hasValues.Add(oldKVP.Key, oldKVP.Value);
                    }
                }
                m_hasValues_V0 = null;
                m_mustConvertOldHasValues = false;
            }
        }
        /// <summary>
        /// Default units: exact masses as mass, mass differences in millidaltons, relative errors
        /// in ppm, percentages in percent and heights as absolute intensity.
        /// </summary>
        private void InitializeUnitDictionary()
        {
            m_unitDict = new UnitDictionary();
            m_unitDict.Add(DataValueType.ExactMass, DataUnit.Mass);
            m_unitDict.Add(DataValueType.AccurateMass, DataUnit.MilliDaltons);
            m_unitDict.Add(DataValueType.RelativeMassError, DataUnit.PartsPerMillion);
            m_unitDict.Add(DataValueType.Frequency, DataUnit.Percent);
            m_unitDict.Add(DataValueType.RelativeAbundance, DataUnit.AbsoluteIntensity);
        }
        /// <summary>
        /// Copy Constructor.
        /// </summary>
        /// <param name="source">source</param>
        public FormulaMsDetail(FormulaMsDetail source)
        {
            // A null source sets no field; HasValuesDict and UnitsDictionary later create default
            // flags and units on first use.
            if (source != null)
            {
                m_hasValues = new ResultAttributeBoolDictionary();
                // Fresh dictionaries are filled entry by entry, so changing a flag or unit on the
                // copy leaves the source unchanged.
                foreach (KeyValuePair<ResultAttribute, bool> h in source.HasValuesDict)
                {
                    m_hasValues.Add(h.Key, h.Value);
                }
                m_unitDict = new UnitDictionary();
                foreach (var u in source.UnitsDictionary)
                {
                    m_unitDict.Add(u.Key, u.Value);
                }
                m_calculatedHeight = source.m_calculatedHeight;
                m_calculatedMz = source.m_calculatedMz;
                m_id = source.m_id;
                m_lastID = source.m_lastID;
                m_height = source.m_height;
                m_mz = source.m_mz;
                m_lastPrecisionUpdate = DateTime.MinValue;
                // The copy is not attached to any parent, so its percent attributes report no
                // value until ParentList is set.
                m_parentList = null;
            }
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// What is the parent formula result in which this detail is contained?
        /// </summary>
        public IFormula ParentList
        {
            // Setting the parent enables HeightPercent, HeightSumPercent and the calculated
            // percent attributes, which divide by totals held on the parent Formula.
            set
            {
                m_parentList = value;
            }
        }

        /// <summary>
        /// Creates or reuses the detail table in ds and returns the parent key columns, which
        /// exclude this table's own ID column. With foreign keys ["P0_ID"], a new table gets a
        /// non-null int column P0_ID, one column per attribute and primary key (P0_ID, ID), and
        /// [P0_ID] is returned.
        /// </summary>
        internal static List<DataColumn> AddTables(DataSet ds, string tableName, List<string> foreignKeys)
        {
            List<string> fullForeignKeys = new List<string>(foreignKeys);
            DataColumn idColumn = null;
            List<DataColumn> parentIdColumns = new List<DataColumn>();
            // An empty table name adds nothing and yields an empty list.
            if (tableName != string.Empty)
            {
                DataTable dt = null;
                // An existing table is reused as is: its foreign-key and ID columns are looked up
                // by name, and its primary key is left unchanged.
                if (ds.Tables.Contains(tableName))
                {
                    DataTable cpTable = ds.Tables[tableName];
                    foreach (string keyString in foreignKeys)
                    {
                        DataColumn col = cpTable.Columns[keyString];
                        parentIdColumns.Add(col);
                    }
                    idColumn = GetKeyColumn(cpTable);
                }
                else
                {
                    // The table locale follows the current UI culture.
                    dt = new DataTable(tableName);
                    dt.Locale = CultureInfo.CurrentUICulture;
                    ds.Tables.Add(dt);
                    foreach (string keyString in foreignKeys)
                    {
                        DataColumn col = new DataColumn(keyString, typeof(int));
                        col.AllowDBNull = false;
                        dt.Columns.Add(col);
                        parentIdColumns.Add(col);
                    }
                    // AddColumns returns the key attribute's column, which joins the foreign-key
                    // columns in the primary key.
                    idColumn = AddColumns(dt);
                }
                if (idColumn != null)
                {
                    parentIdColumns.Add(idColumn);
                }
                if (dt != null)
                {
                    // Only a table created here gets a primary key assigned.
                    if (parentIdColumns.Count > 0)
                    {
                        DataColumn[] columnArray = new DataColumn[parentIdColumns.Count];
                        parentIdColumns.CopyTo(columnArray);
                        dt.PrimaryKey = columnArray;
                    }
                }
                // Builds the next-level key name, such as "P1_ID" for one incoming key; the list
                // is local and nothing returned depends on it.
                fullForeignKeys.Add(string.Format(CultureInfo.CurrentUICulture, "P{0}_ID", foreignKeys.Count));
            }

            // The ID column was added only for the primary key; removing it leaves just the parent
            // columns for the caller.
            if (parentIdColumns.Count > 0  && idColumn != null)
            {
                parentIdColumns.Remove(idColumn);
            }
            return parentIdColumns;
        }

        /// <summary>
        /// Adds one nullable column per attribute, named after the attribute, and returns the key
        /// column if one exists.
        /// </summary>
        private static DataColumn AddColumns(DataTable dt)
        {
            DataColumn keyColumn = null;
            foreach (var kvp in AttrDefDictionary)
            {
                ResultAttribute attribute = kvp.Key;
                ResultAttributeInfo info = kvp.Value;
                Type type = info.Type;
                // Types other than int, long, double and bool are stored as string columns.
                if (!(type == typeof(int) || type == typeof(long) || type == typeof(double) || type == typeof(bool)))
                {
                    type = typeof(string);
                }
                // A long key is stored as an int column, so the ID column is Int32 even though the
                // field is long.
                if (info.IsAKey && type == typeof(long))
                {
                    type = typeof(int);
                }
                DataColumn newColumn = new DataColumn(attribute.ToString(), type);
                newColumn.AllowDBNull = true;
                if (info.IsAKey)
                {
                    // Mark the column as the key column since it is a key field.
                    newColumn.AllowDBNull = false;
                    keyColumn = newColumn;
                }
                if (dt != null)
                {
                    dt.Columns.Add(newColumn);
                }
            }
            return keyColumn;
        }
        /// <summary>
        /// Finds the existing column of the key attribute by name; if several attributes were keys,
        /// the last one enumerated would win.
        /// </summary>
        private static DataColumn GetKeyColumn(DataTable dt)
        {
            DataColumn keyColumn = null;
            foreach (var kvp in AttrDefDictionary)
            {
                ResultAttribute attribute = kvp.Key;
                ResultAttributeInfo info = kvp.Value;
                if (dt != null && info.IsAKey)
                {
                    keyColumn = dt.Columns[attribute.ToString()];
                }
            }
            return keyColumn;
        }
        /// <summary>
        /// Appends one row describing this detail to an existing table that AddTables prepared;
        /// foreignKeyValues must match foreignKeys position by position.
        /// </summary>
        internal void FillRows(DataSet ds, string tableName, List<string> foreignKeys, List<long> foreignKeyValues)
        {
            long localID = 0;
            DataTable dt = null;

            List<string> fullForeignKeys = new List<string>(foreignKeys);
            List<long> fullForeignKeyValues = new List<long>(foreignKeyValues);
            if (tableName != string.Empty)
            {
                dt = ds.Tables[tableName];
                // The row starts with the parent key values; attributes without a value are never
                // assigned and stay DBNull.
                DataRow dr = dt.NewRow();
                for (int i = 0; i < foreignKeys.Count; i++)
                {
                    dr[foreignKeys[i]] = foreignKeyValues[i];
                }
                IResultAttributeDefinitions ida = this;
                List<ResultAttribute> sAttrs = ida.SupportedAttributes;
                IResultAttributes ra = this;
                // Requires ID to have a value, otherwise Value throws ArgumentOutOfRangeException
                // before any row is added.
                localID = (long)ra.Value(ResultAttribute.ID);

                foreach (ResultAttribute attr in sAttrs)
                {
                    var colName = attr.ToString();
                    Type colType = dt.Columns[colName].DataType;
                    // Covers derived attributes too, so percents and differences are exported
                    // whenever HasValue allows them; number columns get the value rounded to
                    // display precision.
                    if (ra.HasValue(attr))
                    {
                        if (colType == typeof(string))
                        {
                            dr[colName] = ra.ValueString(attr);
                        }
                        else
                        {
                            dr[colName] = ra.RoundedValue(attr);
                        }
                    }
                }
                // The local key lists built below are not used after this point.
                dt.Rows.Add(dr);
                fullForeignKeys.Add(string.Format(CultureInfo.CurrentUICulture, "P{0}_ID", foreignKeys.Count));
                fullForeignKeyValues.Add(localID);
            }
        }
        #endregion

        #region IFormulaMsDetail Members

        /// <summary>
        /// Each stored-value getter throws while its flag is false; each setter stores the value,
        /// sets the flag and raises the change notification.
        /// </summary>
        double IFormulaMsDetail.CalculatedHeight
        {
            get
            {
                if (!HasValuesDict[ResultAttribute.CalculatedHeight])
                {
                    throw new InvalidOperationException(BaseUtilities.GetResourceString("No_Value_Set_For_CalculatedHeight"));
                }
                return m_calculatedHeight;
            }
            set
            {
                m_calculatedHeight = value;
                HasValuesDict[ResultAttribute.CalculatedHeight] = true;
                this.MarkAsChanged();
            }
        }
        /// <summary>
        /// Throws if the parent is missing, is not a Formula, or the calculated height is unset.
        /// </summary>
        double IFormulaMsDetail.CalculatedHeightPercent
        {
            get
            {
                Formula f = m_parentList as Formula;
                if (f == null || !(this as IResultAttributes).HasValue(ResultAttribute.CalculatedHeightPercent))
                {
                    throw new InvalidOperationException(BaseUtilities.GetResourceString("No_Value_Set_For_CalculatedHeightPercent"));
                }
                // Example: calculated height 2500 with a parent maximum of 10000 gives 25; a zero
                // maximum yields infinity or NaN, since double division does not throw.
                return 100.0d * m_calculatedHeight / f.MaxCalculatedHeight;
            }
        }

        /// <summary>
        /// Same checks as the max-based percent, but scaled by the parent's sum of calculated
        /// heights, so all details of one parent add up to 100.
        /// </summary>
        double IFormulaMsDetail.CalculatedHeightSumPercent
        {
            get
            {
                Formula f = m_parentList as Formula;
                if (f == null || !(this as IResultAttributes).HasValue(ResultAttribute.CalculatedHeightSumPercent))
                {
                    throw new InvalidOperationException(BaseUtilities.GetResourceString("No_Value_Set_For_CalculatedHeightSumPercent"));
                }
                return 100.0d * m_calculatedHeight / f.SumCalculatedHeight;
            }
        }

        /// <summary>
        /// Calculated m/z also feeds Difference and RelativeDifference.
        /// </summary>
        double IFormulaMsDetail.CalculatedMz
        {
            get
            {
                if (!HasValuesDict[ResultAttribute.CalculatedMz])
                {
                    throw new InvalidOperationException(BaseUtilities.GetResourceString("No_Value_Set_For_CalculatedMz"));
                }
                return m_calculatedMz;
            }
            set
            {
                m_calculatedMz = value;
                HasValuesDict[ResultAttribute.CalculatedMz] = true;
                this.MarkAsChanged();
            }
        }

        /// <summary>
        /// Both clone paths use the copy constructor, so clones are detached from the parent.
        /// </summary>
        IFormulaMsDetail IFormulaMsDetail.Clone()
        {
            return new FormulaMsDetail(this);
        }

        long IFormulaMsDetail.ID
        {
            get
            {
                if (!HasValuesDict[ResultAttribute.ID])
                {
                    throw new InvalidOperationException(BaseUtilities.GetResourceString("No_Value_Set_For_ID"));
                }
                return m_id;
            }
            set
            {
                m_id = value;
                HasValuesDict[ResultAttribute.ID] = true;
                this.MarkAsChanged();
            }
        }

        /// <summary>
        /// Item-level definitions are this object's own IResultAttributeDefinitions implementation.
        /// </summary>
        IResultAttributeDefinitions IFormulaMsDetail.ItemAttributeDefinitions
        {
            get { return this; }
        }

        /// <summary>
        /// This detail has no list-level definitions; the getter always throws.
        /// </summary>
        IResultAttributeDefinitions IFormulaMsDetail.ListAttributeDefinitions
        {
            get { throw new Exception(BaseUtilities.GetResourceString("AcquisitionMetada_Method_Not_Impl")); }
        }

        /// <summary>
        /// Difference is in millidaltons and its sign follows the global mass-error setting.
        /// Example: m/z 500.2512 and calculated 500.2500 give -1.2 for CalculatedObserved and 1.2
        /// for ObservedCalculated.
        /// </summary>
        double IFormulaMsDetail.Difference
        {
            get
            {
                if (!(this as IResultAttributes).HasValue(ResultAttribute.Difference))
                {
                    throw new InvalidOperationException(BaseUtilities.GetResourceString("No_Value_Set_For_ObservedCalculatedMz"));
                }
                // The setting is read on every call, so a change takes effect without touching
                // this object.
                MassErrorCalculation config = MassErrorCalcConfig.GetMassErrorCalConfig();
                if (config == MassErrorCalculation.CalculatedObserved)
                {
                    return ((m_calculatedMz - m_mz) * 1000);
                }
                if (config == MassErrorCalculation.ObservedCalculated)
                {
                    return ((m_mz - m_calculatedMz) * 1000);
                }
                // Any other configuration value yields NaN instead of an exception.
                return double.NaN;
            }
        }

        /// <summary>
        /// Relative error in parts per million, divided by the m/z named as the reference in the
        /// setting.
        /// </summary>
        double IFormulaMsDetail.RelativeDifference
        {
            get
            {
                if (!(this as IResultAttributes).HasValue(ResultAttribute.RelativeDifference))
                {
                    throw new InvalidOperationException(BaseUtilities.GetResourceString("Cannot_Return_Value_For_RelativeDifference"));
                }

                MassErrorCalculation config = MassErrorCalcConfig.GetMassErrorCalConfig();
                // Example: calculated 500.2500 and observed 500.2512 give 1e6 × -0.0012 / 500.2512
                // ≈ -2.40 ppm; a zero denominator falls through to NaN.
                if (config == MassErrorCalculation.CalculatedObserved && m_mz != 0)  // Calculated - Observed) / Observed
                {
                    return 1.0E6 * (m_calculatedMz - m_mz) / m_mz;
                }
                if (config == MassErrorCalculation.ObservedCalculated && m_calculatedMz != 0) // (Observed - Calculated) / Calculated
                {
                    return 1.0E6 * (m_mz - m_calculatedMz) / m_calculatedMz;
                }
                return double.NaN;
            }
        }

        /// <summary>
        /// Observed height is the base of HeightPercent and HeightSumPercent.
        /// </summary>
        double IFormulaMsDetail.Height
        {
            get
            {
                if (!HasValuesDict[ResultAttribute.Height])
                {
                    throw new InvalidOperationException(BaseUtilities.GetResourceString("No_Value_Set_For_Height"));
                }
                return m_height;
            }
            set
            {
                m_height = value;
                HasValuesDict[ResultAttribute.Height] = true;
                this.MarkAsChanged();
            }
        }
        /// <summary>
        /// Same rules as CalculatedHeightPercent, using the observed height and the parent's
        /// largest observed height.
        /// </summary>
        double IFormulaMsDetail.HeightPercent
        {
            get
            {
                Formula f = m_parentList as Formula;
                if (f == null || !(this as IResultAttributes).HasValue(ResultAttribute.HeightPercent))
                {
                    throw new InvalidOperationException(BaseUtilities.GetResourceString("No_Value_Set_For_HeightPercent"));
                }
                // Example: height 800 with a parent maximum of 3200 gives 25.
                return 100.0d * m_height / f.MaxObservedHeight;
            }
        }

        /// <summary>
        /// Scaled by the parent's sum of observed heights; throws if the parent is not a Formula.
        /// </summary>
        double IFormulaMsDetail.HeightSumPercent
        {
            get
            {
                Formula f = m_parentList as Formula;
                if (f == null || !(this as IResultAttributes).HasValue(ResultAttribute.HeightSumPercent))
                {
                    throw new InvalidOperationException(BaseUtilities.GetResourceString("No_Value_Set_For_HeightSumPercent"));
                }
                return 100.0d * m_height / f.SumObservedHeight;
            }
        }

        /// <summary>
        /// Observed m/z also feeds Difference and RelativeDifference.
        /// </summary>
        double IFormulaMsDetail.Mz
        {
            get
            {
                if (!HasValuesDict[ResultAttribute.Mz])
                {
                    throw new InvalidOperationException(BaseUtilities.GetResourceString("No_Value_Set_For_Mz"));
                }
                return m_mz;
            }
            set
            {
                m_mz = value;
                HasValuesDict[ResultAttribute.Mz] = true;
                this.MarkAsChanged();
            }
        }

        /// <summary>
        /// Returns only the data value type and its current unit, with no precision; an unknown
        /// type yields null. The IResultAttributes overload adds precision.
        /// </summary>
        IUnitsAndPrecision IFormulaMsDetail.UnitsAndPrecision(DataValueType dvType)
        {
            IUnitDictionary units = UnitsDictionary;
            if (!units.ContainsKey(dvType))
            {
                return null;
            }
            return new DvTypeAndUnits(dvType, units[dvType]);
        }
        #endregion

        #region IConvertibleValueContainer Members

        /// <summary>
        /// Reports true, and raises one change notification, when some precision rule used by a
        /// supported attribute changed after the last refresh.
        /// </summary>
        bool IConvertibleValueContainer.UpdatePrecision()
        {
            bool ret = false;
            // The global last-change time is a quick filter: if nothing changed since the last
            // refresh, the per-attribute scan is skipped.
            int compVal = DateTime.Compare(m_lastPrecisionUpdate, PrecisionLibrary.LastChangeOfAny);
            if (compVal < 0)
            {
                DateTime localLastUpdate = m_lastPrecisionUpdate;
                List<ResultAttribute> sAttrs = (this as IResultAttributeDefinitions).SupportedAttributes;
                foreach (ResultAttribute attr in sAttrs)
                {
                    // The precision rule is looked up by the attribute's data value type and its
                    // current unit; the first newer rule ends the scan.
                    DataValueType dvt = AttributeDataValueType(attr);
                    DataUnit dataUnit = CurrentUnit(dvt);
                    compVal = DateTime.Compare(localLastUpdate, PrecisionLibrary.LastChange(dvt, dataUnit));
                    if (compVal < 0)
                    {
                        ret = true;
                        this.MarkAsChanged();
                        break;
                    }
                }
            }
            if (ret)
            {
                // The refresh time moves forward only when a change was found.
                m_lastPrecisionUpdate = DateTime.Now;
            }
            return ret;
        }
        /// <summary>
        /// Converts stored values whose data value type is Abundance to the unit requested by
        /// units, then records that unit; all other data value types are skipped.
        /// </summary>
        bool IConvertibleValueContainer.ConvertUnits(IPSetUnits units, IUnitsConverter converter)
        {
            bool hasChanged = false;
            // Runs first so the flag dictionary is complete before it is indexed directly below.
            VerifyDeserialization();
            foreach (KeyValuePair<DataValueType, DataUnit> kvp in UnitsDictionary)
            {
                DataValueType dvt = kvp.Key;
                if (dvt != DataValueType.Abundance)
                {
                    continue;
                }
                DataUnit oldUnit = kvp.Value;
                DataUnit newUnit = units.GetUnits(dvt);
                // Dimensionless units on either side, or an unchanged unit, leave both the values
                // and the unit untouched.
                if (oldUnit == DataUnit.Dimensionless || newUnit == DataUnit.Dimensionless || newUnit == oldUnit)
                {
                    continue;
                }
                bool failSafeConvert = false;
                foreach (KeyValuePair<ResultAttribute, ResultAttributeInfo> attrKVP in AttrDefDictionary)
                {
                    ResultAttribute attr = attrKVP.Key;
                    ResultAttributeInfo attrInfo = attrKVP.Value;
                    if (attrInfo.DataValueType == dvt)
                    {
                        // Only attributes of the converted data value type that hold a value are
                        // converted, so an unset value is never converted.
                        bool hasValue = m_hasValues[attr];
                        if (hasValue && oldUnit != newUnit)
                        {
                            failSafeConvert = true;
                            object value = (this as IResultAttributes).Value(attr);
                            object convertedValue = value;
                            // Doubles and ints go through the converter; values of any other type
                            // are written back unchanged.
                            if (attrInfo.Type == typeof(double))
                            {
                                double dval = (double)value;
                                double convertedVal = converter.Convert(oldUnit, newUnit, dval);
                                convertedValue = convertedVal;
                            }
                            else if (attrInfo.Type == typeof(int))
                            {
                                long ival = (int)value;
                                long convertedVal = converter.Convert(oldUnit, newUnit, ival);
                                convertedValue = convertedVal;
                            }
                            this.SetValueForAttribute(convertedValue, attr);
                        }
                    }
                }
                // Reaching this point means the units differ, so the unit entry is always replaced
                // and a change reported.
                if (failSafeConvert || oldUnit != newUnit)
                {
                    UnitsDictionary[dvt] = newUnit;
                    hasChanged = true;
                    this.MarkAsChanged();
                }
            }
            return hasChanged;
        }
        #endregion

        #region ICloneable Members

        /// <summary>
        /// Returns a detached copy built by the copy constructor.
        /// </summary>
        object ICloneable.Clone()
        {
            FormulaMsDetail detail = new FormulaMsDetail(this);
            return detail;
        }

        #endregion

        #region IResultAttributeDefinitions Members

        /// <summary>
        /// Each definitions member forwards to the shared static definitions, so results are the
        /// same for every instance.
        /// </summary>
        string IResultAttributeDefinitions.AbbreviatedName(ResultAttribute attribute)
        {
            return AttrDefInterface.AbbreviatedName(attribute);
        }

        ResultAttribute IResultAttributeDefinitions.AttributeFromDisplayName(string name)
        {
            return AttrDefInterface.AttributeFromDisplayName(name);
        }

        string IResultAttributeDefinitions.Description(ResultAttribute attribute)
        {
            return AttrDefInterface.Description(attribute);
        }

        string IResultAttributeDefinitions.DisplayName(ResultAttribute attribute, StringCasing casing)
        {
            return AttrDefInterface.DisplayName(attribute, casing);
        }

        bool IResultAttributeDefinitions.IsSupported(ResultAttribute attribute)
        {
            return AttrDefInterface.IsSupported(attribute);
        }

        /// <summary>
        /// Details are the lowest level; there is no nested level.
        /// </summary>
        IResultAttributeDefinitions IResultAttributeDefinitions.NextLevel
        {
            get { return null; }
        }

        /// <summary>
        /// The list comes from the shared definitions, so FillRows and UpdatePrecision enumerate
        /// the same set of attributes.
        /// </summary>
        List<ResultAttribute> IResultAttributeDefinitions.SupportedAttributes
        {
            get { return AttrDefInterface.SupportedAttributes; }
        }

        Type IResultAttributeDefinitions.Type(ResultAttribute attribute)
        {
            return AttrDefInterface.Type(attribute);
        }

        ResultAttribute IResultAttributeDefinitions.AttributeFromAbbreviatedName(string name)
        {
            return AttrDefInterface.AttributeFromAbbreviatedName(name);
        }

        string IResultAttributeDefinitions.Category(ResultAttribute attribute)
        {
            return AttrDefInterface.Category(attribute);
        }

        DataValueType IResultAttributeDefinitions.DataValueType(ResultAttribute attribute)
        {
            return AttrDefInterface.DataValueType(attribute);
        }

        bool IResultAttributeDefinitions.SuitableForObjectLabel(ResultAttribute attribute)
        {
            return AttrDefInterface.SuitableForObjectLabel(attribute);
        }

        bool IResultAttributeDefinitions.SuitableForTable(ResultAttribute attribute)
        {
            return AttrDefInterface.SuitableForTable(attribute);
        }

        string IResultAttributeDefinitions.ResourceAssembly(ResultAttribute attribute, StringType stringType)
        {
            return AttrDefInterface.ResourceAssembly(attribute, stringType);
        }

        #endregion

        #region IResultAttributes Members

        /// <summary>
        /// Sets every flag to false except Difference and RelativeDifference; those two count as
        /// having a value through Mz and CalculatedMz, which are cleared here.
        /// </summary>
        void IResultAttributes.ClearAllValues()
        {
            VerifyDeserialization();
            foreach (KeyValuePair<ResultAttribute, bool> kvp in m_hasValues)
            {
                switch (kvp.Key)
                {
                    case ResultAttribute.Difference:
                    case ResultAttribute.RelativeDifference:
                        // These are part of what we call "derived" values. They should not use ClearAllValues to
                        // indicate they do not have a value. Instead, they will be updated when Mz or CalculatedMz
                        // values are cleared.
                        break;
                    default:
                        m_hasValues[kvp.Key] = false;
                        break;
                }
            }
        }

        /// <summary>
        /// Attributes not in the flag dictionary are ignored, as are clear requests for the two
        /// derived differences.
        /// </summary>
        void IResultAttributes.ClearValues(ResultAttribute attribute)
        {
            VerifyDeserialization();
            if (m_hasValues.ContainsKey(attribute))
            {
				//Ignore clear calls from derived values:
				if ((attribute != ResultAttribute.Difference) && (attribute != ResultAttribute.RelativeDifference))
				{
					m_hasValues[attribute] = false;
				}
            }
        }

        /// <summary>
        /// Stored attributes answer from their flags; derived ones answer from the inputs they
        /// need, so their own flags are never consulted.
        /// </summary>
        bool IResultAttributes.HasValue(ResultAttribute attribute)
        {
            VerifyDeserialization();
            switch (attribute)
            {
                case ResultAttribute.Difference:
                case ResultAttribute.RelativeDifference:
                    // Both m/z values must be set for either difference to exist.
                    bool hasValue = m_hasValues[ResultAttribute.CalculatedMz] &&
                        m_hasValues[ResultAttribute.Mz];
                    // A gap above 1.0 marks the pair as unrelated. Example: 500.25 and 501.30
                    // differ by 1.05, so both differences report no value.
                    if (hasValue && Math.Abs(m_calculatedMz - m_mz) > 1.0d)
                    {
                        hasValue = false;
                    }
                    return hasValue;
                // Percent attributes need a parent and the matching height; HasValue accepts any
                // parent, while the percent getters also require it to be a Formula.
                case ResultAttribute.HeightPercent:
                case ResultAttribute.HeightSumPercent:
                    return (m_parentList != null && m_hasValues[ResultAttribute.Height]);
                case ResultAttribute.CalculatedHeightPercent:
                case ResultAttribute.CalculatedHeightSumPercent:
                    return (m_parentList != null && m_hasValues[ResultAttribute.CalculatedHeight]);
                default:
                    return m_hasValues.ContainsKey(attribute) && m_hasValues[attribute];
            }
        }

        /// <summary>
        /// Rounds by formatting the value at its display precision with ValueString and parsing the
        /// text back with the invariant culture.
        /// </summary>
        object IResultAttributes.RoundedValue(ResultAttribute attribute)
        {
            VerifyDeserialization();
            ResultAttributeInfo info = ValidateHasValue(attribute);
            // These types have no numeric precision and are returned unchanged.
            if (info.Type == typeof(bool) || info.Type == typeof(string) || info.Type == typeof(DataUnit))
            {
                return (this as IResultAttributes).Value(attribute);
            }
            // Example: 500.25123 at 4 decimal places becomes "500.2512" and is returned as the
            // double 500.2512.
            string strValue = (this as IResultAttributes).ValueString(attribute);
            object ret = null;
            if (info.Type == typeof(double))
            {
                double doubleVal = Convert.ToDouble(strValue, CultureInfo.InvariantCulture);
                ret = doubleVal;
            }
            else if (info.Type == typeof(long))
            {
                long longVal = Convert.ToInt64(strValue, CultureInfo.InvariantCulture);
                ret = longVal;
            }
            else if (info.Type == typeof(int))
            {
                int intVal = Convert.ToInt32(strValue, CultureInfo.InvariantCulture);
                ret = intVal;
            }
            else
            {
                ret = null;
            }
            return ret;
        }

        /// <summary>
        /// Unlike the IFormulaMsDetail overload, this includes precision from the precision
        /// library; an unknown data value type yields null.
        /// </summary>
        IUnitsAndPrecision IResultAttributes.UnitsAndPrecision(DataValueType dvType)
        {
            VerifyDeserialization();
            IUnitDictionary units = UnitsDictionary;
            if (!units.ContainsKey(dvType))
            {
                return null;
            }
            IUnitsAndPrecision ret = new UnitsAndPrecision(dvType, units[dvType]);
            IPrecisionInfo precision = PrecisionLibrary.GetPrecision(dvType, ret.DataUnit);
            // With no rule for this type and unit, precision falls back to 1 decimal place.
            if (precision == null)
            {
                ret.PrecisionDigits = 1;
                ret.PrecisionType = DisplayPrecisionType.DecimalPlaces;
            }
            else
            {
                ret.PrecisionDigits = precision.Digits;
                ret.PrecisionType = precision.PrecisionType;
            }
            return ret;
        }

        /// <summary>
        /// ValidateHasValue throws for unsupported or unset attributes, so the switch only handles
        /// attributes that have a value; derived ones are computed by the IFormulaMsDetail getters.
        /// </summary>
        object IResultAttributes.Value(ResultAttribute attribute)
        {
            VerifyDeserialization();
            ResultAttributeInfo info = ValidateHasValue(attribute);
            switch (attribute)
            {
                case ResultAttribute.Height:
                    return m_height;
                case ResultAttribute.HeightPercent:
                    return (this as IFormulaMsDetail).HeightPercent;
                case ResultAttribute.HeightSumPercent:
                    return (this as IFormulaMsDetail).HeightSumPercent;
                case ResultAttribute.CalculatedHeight:
                    return m_calculatedHeight;
                case ResultAttribute.CalculatedHeightPercent:
                    return (this as IFormulaMsDetail).CalculatedHeightPercent;
                case ResultAttribute.CalculatedHeightSumPercent:
                    return (this as IFormulaMsDetail).CalculatedHeightSumPercent;
                case ResultAttribute.ID:
                    return m_id;
                case ResultAttribute.Mz:
                    return m_mz;
                case ResultAttribute.CalculatedMz:
                    return m_calculatedMz;
                case ResultAttribute.Difference:
                    return (this as IFormulaMsDetail).Difference;
                case ResultAttribute.RelativeDifference:
                    return (this as IFormulaMsDetail).RelativeDifference;
            }
            // Reached only by a supported attribute not listed in the switch.
            return null;
        }

        /// <summary>
        /// Formats the value of an attribute at the precision of its data value type and current
        /// unit; RoundedValue and FillRows depend on this text.
        /// </summary>
        string IResultAttributes.ValueString(ResultAttribute attribute)
        {
            VerifyDeserialization();
            ResultAttributeInfo info = ValidateHasValue(attribute);
            DisplayPrecisionType pType;
            long pDigits;
            // Precision is resolved before the value is read; both depend on the unit currently
            // set for the attribute's data value type.
            this.PrecisionValues(attribute, out pType, out pDigits);
            object value = (this as IResultAttributes).Value(attribute);
            string ret = string.Empty;
            if (info.Type == typeof(double))
            {
                double theDouble = (double)value;
                ret = BaseUtilities.FormatDouble(theDouble, pType, pDigits);
            }
            else if (info.Type == typeof(int))
            {
                long theLong = (int)value;
                ret = BaseUtilities.FormatLong(theLong, pType, pDigits);
            }
            else if (info.Type == typeof(long))
            {
                long theLong = (long)value;
                ret = BaseUtilities.FormatLong(theLong, pType, pDigits);
            }
            else if (info.Type == typeof(string))
            {
                ret = (string)value;
            }
            else if (info.Type == typeof(DataUnit))
            {
                DataUnit unit = (DataUnit)value;
                return BaseUtilities.GetEnumString(unit);
            }
            else
            {
                ret = null;
            }
            return ret;
        }

        /// <summary>
        /// Includes derived attributes whenever HasValue allows them, and keeps the order of the
        /// shared definitions.
        /// </summary>
        List<ResultAttribute> IResultAttributes.ValuedAttributes
        {
            get
            {
                VerifyDeserialization();
                var result = from attributeDefinition in AttrDefDictionary
                             where ((IResultAttributes)this).HasValue(attributeDefinition.Key)
                             select attributeDefinition.Key;
                return result.ToList();
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Returns DataUnit.Unknown for a data value type with no unit entry.
        /// </summary>
        private DataUnit CurrentUnit(DataValueType dvType)
        {
            IUnitDictionary units = UnitsDictionary;
            if (units.ContainsKey(dvType))
            {
                return units[dvType];
            }
            return DataUnit.Unknown;
        }

        /// <summary>
        /// Throws ArgumentOutOfRangeException, with a different message, for an unsupported
        /// attribute and for one without a value; otherwise returns its definition.
        /// </summary>
        private ResultAttributeInfo ValidateHasValue(ResultAttribute attribute)
        {
            Dictionary<ResultAttribute, ResultAttributeInfo> attrDefDictionary = AttrDefDictionary;
            if (!attrDefDictionary.ContainsKey(attribute))
            {
                throw new ArgumentOutOfRangeException("attribute", attribute, "Not a supported attribute for the FormulaMsDetail class");
            }
            bool hasValue = (this as IResultAttributes).HasValue(attribute);
            if (!hasValue)
            {
                throw new ArgumentOutOfRangeException("attribute", attribute, "Attribute does not have a value");
            }
            return attrDefDictionary[attribute];
        }

        /// <summary>
        /// Resolves display precision from the precision library, falling back when no rule exists.
        /// </summary>
        private void PrecisionValues(ResultAttribute attribute, out DisplayPrecisionType pType, out long pDigits)
        {
            DataValueType dvType = AttributeDataValueType(attribute);
            DataUnit dataUnit = CurrentUnit(dvType);
            IPrecisionInfo precisionInfo = PrecisionLibrary.GetPrecision(dvType, dataUnit);
            // Fallback: 1 decimal place for float and double attributes, 0 for any other type,
            // such as the long ID.
            if (precisionInfo == null)
            {
                pDigits = 1;
                if (AttrDefDictionary.ContainsKey(attribute))
                {
                    ResultAttributeInfo rai = AttrDefDictionary[attribute];
                    Type t = rai.Type;
                    if (!(t == typeof(float) || t == typeof(double)))
                    {
                        pDigits = 0;
                    }
                }
                pType = DisplayPrecisionType.DecimalPlaces;
                return;
            }
            pDigits = precisionInfo.Digits;
            pType = precisionInfo.PrecisionType;
        }

        /// <summary>
        /// Unsupported attributes map to DataValueType.None.
        /// </summary>
        private DataValueType AttributeDataValueType(ResultAttribute attribute)
        {
            if (AttrDefDictionary.ContainsKey(attribute))
            {
                return AttrDefDictionary[attribute].DataValueType;
            }
            return DataValueType.None;
        }

        /// <summary>
        /// Used by ConvertUnits to write a converted value back; it sets neither a flag nor the
        /// change notification.
        /// </summary>
        private void SetValueForAttribute(object value, ResultAttribute attribute)
        {
            switch (attribute)
            {
                // An Abundance value is stored in the observed height field.
                case ResultAttribute.Abundance:
                    m_height = (double)value;
                    break;
                case ResultAttribute.CalculatedHeight:
                    m_calculatedHeight = (double)value;
                    break;
                case ResultAttribute.CalculatedMz:
                    m_calculatedMz = (double)value;
                    break;
                // Derived differences have no backing field, so writes to them are ignored.
                case ResultAttribute.Difference:
                    break;
                case ResultAttribute.ID:
                    m_id = (long)value;
                    break;
                case ResultAttribute.Mz:
                    m_mz = (double)value;
                    break;
                case ResultAttribute.RelativeDifference:
                    break;
            }
        }
        #endregion

        #region Other Properties

        /// <summary>
        /// Every internal read of the flags goes through here, so a version-0 object is converted
        /// before its first use.
        /// </summary>
        private ResultAttributeBoolDictionary HasValuesDict
        {
            get
            {
                VerifyDeserialization();
                return m_hasValues;
            }
        }

        /// <summary>
        /// Builds the unit dictionary on first access when it is null: from the version-0 units if
        /// there are any, otherwise from the defaults.
        /// </summary>
        private IUnitDictionary UnitsDictionary
        {
            get
            {
                if (m_unitDict == null)
                {
                    // Keeps only the unit from each old entry; the old precision part is dropped,
                    // and the side field is cleared so this runs once.
                    if (m_unitDict_V0 != null && m_unitDict_V0.Count > 0)
                    {
                        m_unitDict = new UnitDictionary();
                        foreach (KeyValuePair<DataValueType, IUnitsAndPrecision> v0KVP in m_unitDict_V0)
                        {
                            m_unitDict.Add(v0KVP.Key, v0KVP.Value.DataUnit);
                        }
                        m_unitDict_V0 = null;
                    }
                    else
                    {
                        // Also used when a null source was copied or a version-0 stream held no
                        // units.
                        InitializeUnitDictionary();
                    }
                }
                return m_unitDict;
            }
        }

        #endregion
    }
}
