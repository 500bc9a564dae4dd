namespace Agilent.MassSpectrometry.DataAnalysis
{
    using System;
    using System.Collections.Generic;
    using System.Collections;
    using System.Data;
    using System.Globalization;
    using System.Runtime.Serialization;

    /// <summary>
    /// Generic List of IFormula.  This class is immediately instantiable.
    /// </summary>
    [Serializable]
    public class FormulaList : CoreList<IFormula>, IFormulaList
    {
        /// <summary>
        /// Name to use when inserting formula detail list into relational database. 
        /// </summary>
        public static string NestedTableName = "FormulaTable";

        /// <summary>
        /// Message returned for molecular and formula of M properties when max mass limit has been exceeded.
        /// </summary>
        public static string MassTooLargeMessage = BaseUtilities.GetResourceString("FormulaList_Msg_ExceedsMassLimit", true);

        /// <summary>
        /// Message to append to end of list of species with no formula found.
        /// </summary>
        public static string NoFormulaFoundMessage = BaseUtilities.GetResourceString("FormulaList_Msg_NoFormulaFound", true);

        /// <summary>
        /// Object to use for retrieving information about members.
        /// </summary>
        private static Formula m_staticFormula = new Formula();

        /// <summary>
        /// Statically constructed private list of the supported attributes.
        /// </summary>
        private static List<ResultAttribute> m_staticSupportedAttrs = null;

        /// <summary>
        /// Static thread control object.
        /// </summary>
        private static readonly object m_threadLock = new object();

        /// <summary>
        /// Static attribute definitions object.
        /// </summary>
        private static AttributeDefinitions m_s_attrDefs;


        /// <summary>
        /// Property to allow internal access to this collection object as an interface.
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
        /// Property to allow internal access to the attribute definitions dictionary object.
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
        /// Static method to define all of this class' attribute definitions.
        /// Any values required for keys or that aren't reliably serialized should be stored as members.
        /// Serialized value getters throw exceptions if the value doesn't exist.
        /// </summary>
        private static void InitializeAttributeDefinitions()
        {
            lock (m_threadLock)
            {
                if (m_s_attrDefs != null)
                {
                    return;
                }

                #region Set up category and attribute info
                string category = "FormulaList";

                m_s_attrDefs = new AttributeDefinitions(category);

                m_s_attrDefs.Add(ResultAttribute.ATTR_ABUNDANCE, typeof(double), DataValueType.AbundancePercent, false, false);
                m_s_attrDefs.Add(ResultAttribute.ATTR_MOLECULAR_FORMULA, typeof(string), DataValueType.NoUnits, false, false);
                m_s_attrDefs.Add(ResultAttribute.ATTR_MZ, typeof(double), DataValueType.Mass, false, false);

                m_s_attrDefs.Add(ResultAttribute.ATTR_ID, typeof(long), DataValueType.NoUnits, false, true);

                m_s_attrDefs.Add(ResultAttribute.ATTR_ION_SPECIES, typeof(string), DataValueType.NoUnits, false, false);
                #endregion
            }
        }


        // Member variables.
        private readonly int m_version = 2;

        private ResultAttributeBoolDictionary m_hasValues;	// Flag if attrib has value assigned by client

        private IUnitDictionary m_unitDict;				    // Current design/display units

        private long m_id;

        private double m_mz;

        private long m_lastID;

        private ISpeciesDefinition m_speciesDefinition;

        private double m_exceededNeutralMassLimit;

        private double m_assignedAbundance;

        private DateTime m_lastPrecisionUpdate;

        private bool m_msMsNeedsV1ToV2Conversion;

        private bool m_mustUpdateOldHasValues;

        private bool m_mustConvertOldHasValues;   

        private Dictionary<ResultAttribute, bool> m_hasValues_V0 = null;

        private Dictionary<DataValueType, IUnitsAndPrecision> m_unitDict_V0 = null;

        private ITargetFormulaTracker m_tgtFormulaTracker;


        /// <summary>
        /// Method to check whether a value has been assigned for an attribute.
        /// </summary>
        /// <param name="attribute">ResultAttribute attribute to check.</param>
        /// <returns>True if a value has been assigned.</returns>
        private bool ValueExists(ResultAttribute attribute)
        {
            ResultAttributeBoolDictionary hasValues = HasValuesDict;
            return hasValues.ContainsKey(attribute) && hasValues[attribute];
        }


        /// <summary>
        /// Internal serialization implementation method.
        /// </summary>
        /// <param name="info">Serialization Info parameter.</param>
        /// <param name="context">Streaming Context parameter.</param>
        protected override void VGetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The "FormulaList+" prefix keeps these keys apart from keys written by the base class
            // into the same SerializationInfo.
            base.VGetObjectData(info, context);

            const String keyCode = "FormulaList+";

            info.AddValue(keyCode + "m_version", m_version);

            info.AddValue(keyCode + "m_hasValues", HasValuesDict);

            info.AddValue(keyCode + "m_unitDict", UnitsDictionary);

            // Optional fields are written only when flagged, and the deserializing constructor
            // relies on the same flags to skip them.
            if (ValueExists(ResultAttribute.ATTR_ID))
            {
                info.AddValue(keyCode + "m_id", m_id);
            }

            if (ValueExists(ResultAttribute.ATTR_MZ))
            {
                info.AddValue(keyCode + "m_mz", m_mz);
            }

            if (ValueExists(ResultAttribute.ATTR_ION_SPECIES))
            {
                info.AddValue(keyCode + "m_speciesDefinition", m_speciesDefinition);
            }

            info.AddValue(keyCode + "m_lastID", m_lastID);

            info.AddValue(keyCode + "m_assignedAbundance", m_assignedAbundance);

            info.AddValue(keyCode + "m_exceededNeutralMassLimit", m_exceededNeutralMassLimit);
        }


        #region Constructor and Deserialization-related methods

        /// <summary>
        /// Constructor used in serialization and deserialization.
        /// </summary>
        /// <param name="info">Serialization Info parameter.</param>
        /// <param name="context">Streaming Context parameter.</param>
        protected FormulaList(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            try
            {
                const String keyCode = "FormulaList+";

                // The version key is read with the class prefix first; a missing key throws and is
                // swallowed, so fRead stays -1 and the unprefixed key used by version 0 data is
                // tried next.
                int fRead = -1;
                try
                {
                    fRead = info.GetInt32(keyCode + "m_version");
                }
                catch { }

                // A stream holding neither key throws here, and a version other than 0 or 2 falls
                // to the default case and throws SerializationException.
                if (fRead < 0)
                {
                    fRead = info.GetInt32("m_version");
                }

                switch (fRead)
                {
                    case 0:
                    case 2:
                    {
                        // Version 0 stored its fields under bare names and used plain
                        // dictionaries, so they are parked in the _V0 fields and converted lazily
                        // by VerifyDeserialization and UnitsDictionary.
                        if (fRead == 0)
                        {
                            // These flags make the first access convert the old has-values map and
                            // run the MS/MS detail conversion once.
                            m_msMsNeedsV1ToV2Conversion = true;
                            m_mustUpdateOldHasValues = true;
                            m_mustConvertOldHasValues = true;  

                            m_hasValues = null;
                            // m_hasValues stays null on purpose; VerifyDeserialization rebuilds it
                            // and then copies these old flags over it.
                            m_hasValues_V0 = (Dictionary<ResultAttribute, bool>)info.GetValue("m_hasValues", typeof(Dictionary<ResultAttribute, bool>));

                            m_unitDict = null;
                            m_unitDict_V0 = (Dictionary<DataValueType, IUnitsAndPrecision>)info.GetValue("m_unitDict", typeof(Dictionary<DataValueType, IUnitsAndPrecision>));

                            m_id = info.GetInt64("m_id");

                            m_mz = info.GetDouble("m_mz");

                            m_lastID = info.GetInt64("m_lastID");

                            m_speciesDefinition = (ISpeciesDefinition)info.GetValue("m_speciesDefinition", typeof(ISpeciesDefinition));

                            m_assignedAbundance = info.GetDouble("m_assignedAbundance");

                            m_exceededNeutralMassLimit = info.GetDouble("m_exceededNeutralMassLimit");
                        }

                        // Only version 2 reaches this block, so m_mustUpdateOldHasValues always
                        // comes out false here.
                        if (fRead >= 1)
                        {
                            m_msMsNeedsV1ToV2Conversion = false;
                            m_mustUpdateOldHasValues = (fRead > 2) ;  //excluded for version 2
                            m_mustConvertOldHasValues = false;

                            m_hasValues_V0 = null;
                            // m_hasValues must be read before the ValueExists checks below,
                            // because those checks decide which optional keys were written.
                            m_hasValues = (ResultAttributeBoolDictionary)info.GetValue(keyCode + "m_hasValues", typeof(ResultAttributeBoolDictionary));

                            m_unitDict_V0 = null;
                            m_unitDict = (IUnitDictionary)info.GetValue(keyCode + "m_unitDict", typeof(IUnitDictionary));

                            m_lastID = info.GetInt64(keyCode + "m_lastID");

                            m_exceededNeutralMassLimit = info.GetDouble(keyCode + "m_exceededNeutralMassLimit");

                            m_assignedAbundance = info.GetDouble(keyCode + "m_assignedAbundance");

                            // m_id, m_mz and the species were only serialized when flagged as set,
                            // so reading an unflagged key would throw.
                            if (ValueExists(ResultAttribute.ATTR_ID))
                            {
                                m_id = info.GetInt64(keyCode + "m_id");
                            }
                            if (ValueExists(ResultAttribute.ATTR_MZ))
                            {
                                m_mz = info.GetDouble(keyCode + "m_mz");
                            }
                            if (ValueExists(ResultAttribute.ATTR_ION_SPECIES))
                            {
                                m_speciesDefinition = (ISpeciesDefinition)info.GetValue(keyCode + "m_speciesDefinition", typeof(ISpeciesDefinition));
                            }
                        }
                    }
                    break;

                    default:
                    {
                        throw new SerializationException("Unrecognized m_version for FormulaList deserialization: " + fRead);
                    }
                }

                // Forces the next UpdatePrecision call to compare against the precision library as
                // if never updated.
                m_lastPrecisionUpdate = DateTime.MinValue;
            }
            catch
            {
                throw;
            }
        }


        /// <summary>
        /// Method called to perform extra work when deserialized.
        /// </summary>
        /// <param name="context">System.Runtime.Serialization.StreamingContext</param>
        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            // Need to make sure all child objects are registered for change notification
            foreach (IFormula child in this)
            {
                // Children are re-registered because change subscriptions are not restored by
                // deserialization.
                if (child != null)
                {
                    RegisterItemForChangeNotification(child);
                }
            }

            // The list is marked changed after loading so dependent state is refreshed.
            MarkAsChanged();
        }


        /// <summary>
        /// Constructor to create an empty class.
        /// </summary>
        public FormulaList()
        {
            m_lastID = 0;

            m_lastPrecisionUpdate = DateTime.MinValue;

            // The has-values map gets a false entry for every supported attribute, so indexer
            // lookups such as HasValuesDict[ATTR_ID] do not throw.
            InitializeHasValuesDictionary();
            InitializeUnitDictionary();
        }
        #endregion


        #region Constructors, cloners and initializers

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="source">FormulaList to be used as the source to clone from.</param>
        public FormulaList(FormulaList source) 
            : base(source)
        {
            // A null source leaves m_hasValues and m_unitDict null; the lazy getters rebuild them
            // on first use.
            if (source != null)
            {

            // Member var cloning - perform none for classes with only built-in types or Structs that contain only built-in types
                m_hasValues = new ResultAttributeBoolDictionary();
                foreach (KeyValuePair<ResultAttribute, bool> element in source.HasValuesDict)
                {
                    m_hasValues.Add(element.Key, element.Value);
                }

                m_unitDict = new UnitDictionary();
                // UnitsDictionary is read through its property so a source still holding version 0
                // units is converted before copying.
                foreach (KeyValuePair<DataValueType, DataUnit> pair in source.UnitsDictionary)
                {
                    m_unitDict.Add(pair.Key, pair.Value);
                }

                m_mz = source.m_mz;

                m_id = source.m_id;

                m_lastID = source.m_lastID;

                m_speciesDefinition = null;
                if (source.m_speciesDefinition != null)
                {
                    // The species is cloned so the copy does not share a mutable species object
                    // with the source.
                    m_speciesDefinition = source.m_speciesDefinition.Clone();
                }

                m_assignedAbundance = source.m_assignedAbundance;

                m_exceededNeutralMassLimit = source.m_exceededNeutralMassLimit;

                // The clone starts with no precision update recorded, so its first UpdatePrecision
                // compares against the library.
                m_lastPrecisionUpdate = DateTime.MinValue;
            }
        }
        #endregion


        #region Base class overrides

        /// <summary>
        /// Abstract override for "while adding a child item" callback from base list;
        /// accepts all the added subitems, assigning as possible a unique ID
        /// to any that don't have one.
        /// </summary>
        /// <param name="item">The IFormula that is being added.</param>
        /// <returns>True, since this is always allowed.</returns>
        protected override bool VAddingItem(IFormula item)
        {
            // Assign a unique ID if none given and we're possibly ready for it.
            if (m_lastID == long.MaxValue)
            {
                // IDs wrap to 0 at long.MaxValue, so the next ID is 1 again; duplicate IDs are
                // then possible in a very long-lived list.
                m_lastID = 0;
            }

            // Every added item gets a new ID, overwriting any ID it already had.
            item.ID = ++m_lastID;

            return true;
        }


        /// <summary>
        /// Method to add tables for this results collection to a data set.
        /// </summary>
        /// <param name="ds">DataSet to add tables to.</param>
        /// <param name="foreignKeys">List of foreign key names.</param>
        /// <returns>List of column objects added to table(s).</returns>
        internal static List<DataColumn> AddTables(bool msOnly, DataSet ds, string tableName, List<string> foreignKeys)
        {
            // Setup output variable
            List<DataColumn> foreignKeyColumns = new List<DataColumn>();

            // Set up initial foreign key list for calling Fill method for nested results
            List<string> childForeignKeys = new List<string>(foreignKeys);

            // Declare table-specific input variables
            DataColumn keyColumn = null;

            List<DataColumn> childFKColumns = new List<DataColumn>();

            // An empty table name skips this level; only nested Formula tables are added, and the
            // foreign key list passes through unchanged.
            if (tableName != string.Empty)
            {
                // Declare related input variables
                DataTable dt = null;

                // Determine existence of the table and update accordingly in finding output variable generated values.
                if (ds.Tables.Contains(tableName))
                {
                    DataTable dt1 = ds.Tables[tableName];

                    // Loop to find foreign key columns for output variable
                    foreach (string fkName in foreignKeys)
                    {
                        DataColumn fkColumn = dt1.Columns[fkName];
                        foreignKeyColumns.Add(fkColumn);
                    }

                    // An existing table is reused as is; its primary key and columns are not
                    // changed.
                    keyColumn = GetKeyColumn(dt1);
                }
                else
                {
                    dt = new DataTable(tableName);

                    // The locale follows the current UI culture, so string comparisons inside the
                    // table depend on that culture.
                    dt.Locale = CultureInfo.CurrentUICulture;

                    ds.Tables.Add(dt);

                    // Loop to create foreign key columns for new table, output variables and fk reference variable.
                    foreach (string foreignKey in foreignKeys)
                    {
                        // Foreign key columns are int, matching the key column that AddColumns
                        // narrows from long to int.
                        DataColumn dc = new DataColumn(foreignKey, typeof(int));
                        dc.AllowDBNull = false;

                        dt.Columns.Add(dc);
                        foreignKeyColumns.Add(dc);
                    }


                    keyColumn = AddColumns(dt);
                }

                if (keyColumn != null)
                {
                    // The key column is appended after the foreign keys so the composite primary
                    // key is parent IDs followed by this ID.
                    foreignKeyColumns.Add(keyColumn);
                }

                // Local create: Set primary keys on table to foreign keys and PK column(s).
                if (dt != null && foreignKeyColumns.Count > 0)
                {
                    DataColumn[] columns = new DataColumn[foreignKeyColumns.Count];
                    foreignKeyColumns.CopyTo(columns);

                    dt.PrimaryKey = columns;
                }

                // Set foreign key back reference in list to pass to lower list
                // If mult levels deep, recompute what fk value holds on subsequent pass thru.
                childForeignKeys.Add(string.Format(CultureInfo.CurrentUICulture, "P{0}_ID", foreignKeys.Count));
            }

            // Handle nested results
            childFKColumns = Formula.AddTables(msOnly, ds, NestedTableName, childForeignKeys);

            // A relation is added only when both sides have key columns. Its name is unique per
            // table pair, so repeated calls add it only once.
            if (foreignKeyColumns.Count > 0 && childFKColumns != null && childFKColumns.Count > 0)
            {
                string fkName = string.Format(CultureInfo.CurrentUICulture, "{0}_to_{1}", tableName, FormulaList.NestedTableName);

                if (!ds.Relations.Contains(fkName))
                {
                    DataColumn[] columns1 = new DataColumn[foreignKeyColumns.Count];
                    foreignKeyColumns.CopyTo(columns1);

                    DataColumn[] columns2 = new DataColumn[childFKColumns.Count];
                    childFKColumns.CopyTo(columns2);

                    DataRelation relation = new DataRelation(fkName, columns1, columns2);
                    ds.Relations.Add(relation);
                }
            }

            // Remove PK column from foreign column list
            if (foreignKeyColumns.Count > 0 && keyColumn != null)
            {
                // The caller gets back only the inherited foreign key columns, not this level's
                // own key.
                foreignKeyColumns.Remove(keyColumn);
            }

            return foreignKeyColumns;
        }


        /// <summary>
        /// Method to add columns for this item to existing data table or supply column definitions only.
        /// </summary>
        /// <param name="dt">Table to hold columns or null if the columns are only of interest.</param>
        /// <returns>Key column, if present.</returns>
        private static DataColumn AddColumns(DataTable dt)
        {
            // Define key column
            DataColumn keyColumn = null;

            // loop to add explicitly defined columns
            foreach (KeyValuePair<ResultAttribute, ResultAttributeInfo> pair in AttrDefDictionary)
            {
                ResultAttribute attribute = pair.Key;
                ResultAttributeInfo info = pair.Value;

                // Must have long base type to suppport PK value
                // Rely on FillRows to not include it for tables other than the most derived (one
                // with FKs)
                Type columnDataType = info.Type;

                // Any type other than int, long, double or bool is stored as text, so the species
                // and formula columns become strings.
                if (columnDataType != typeof(int) && 
                    columnDataType != typeof(long) && 
                    columnDataType != typeof(double) && 
                    columnDataType != typeof(bool))
                {
                    columnDataType = typeof(string);
                }

                // Limitation of a 32-bit SQL Server column
                if (info.IsAKey && columnDataType == typeof(long))
                {
                    columnDataType = typeof(int);
                }

                // Define new column, set its flags and add to table
                DataColumn dc = new DataColumn(attribute.ToString(), columnDataType);
                dc.AllowDBNull = true;

                if (info.IsAKey)
                {
                    dc.AllowDBNull = false;
                    keyColumn = dc;
                }

                if (dt != null)
                {
                    dt.Columns.Add(dc);
                }
            }

            return keyColumn;
        }


        /// <summary>
        /// Method to find the key column of an existing data table.
        /// </summary>
        /// <param name="dt">Table holding the columns.</param>
        /// <returns>Key column, if present.</returns>
        private static DataColumn GetKeyColumn(DataTable dt)
        {
            // Define key column
            DataColumn keyColumn = null;

            // loop over explicitly defined columns
            foreach (KeyValuePair<ResultAttribute, ResultAttributeInfo> pair in AttrDefDictionary)
            {
                ResultAttribute attribute = pair.Key;
                ResultAttributeInfo info = pair.Value;

                // If several attributes were keys, the last one found would win; only ATTR_ID is a
                // key here.
                if (dt != null && info.IsAKey)
                {
                    keyColumn = dt.Columns[attribute.ToString()];
                }
            }

            return keyColumn;
        }


        /// <summary>
        /// Method to fill tables with data.
        /// </summary>
        /// <param name="ds">DataSet to fill.</param>
        /// <param name="tableName">Table to fill.</param>
        /// <param name="foreignKeys">List identifying foreign key columns.</param>
        /// <param name="foreignKeyValues">List identifying foreign key column values.</param>
        internal void FillRows(DataSet ds, string tableName, List<string> foreignKeys, List<long> foreignKeyValues)
        {
            // The MS/MS conversion of old results must finish before child values are read for
            // export.
            VerifyOldResultConversion();

            // Setup input variables
            long id = 0;

            // Setup related (possibly output) variables
            DataTable dt = null;

            List<string> childForeignKeys = new List<string>(foreignKeys);

            List<long> childFKValues = new List<long>(foreignKeyValues);

            // Local fill dataset: Create holding data table, if naming is not trivial
            if (tableName != string.Empty)
            {
                // Create local/related data holder variables
                dt = ds.Tables[tableName];

                // Create output variables for new local data table
                DataRow dr = dt.NewRow();

                // Loop to fill in local data values
                for (int i = 0; i < foreignKeys.Count; i++)
                {
                    // foreignKeys and foreignKeyValues are paired by index and must have equal
                    // length.
                    dr[foreignKeys[i]] = foreignKeyValues[i];
                }


                // Get attribute info in prep for inserting values into data table row
                List<ResultAttribute> attributeKeys = ((IResultAttributeDefinitions)this).SupportedAttributes;

                // Get ID for inclusion with child rows
                IResultAttributes ira = this;
                // This throws if no ID was assigned, because Value validates the attribute first.
                id = (long)ira.Value(ResultAttribute.ATTR_ID);

                // Loop to place attribute values in data table row
                foreach (ResultAttribute attribute in attributeKeys)
                {
                    string columnName = attribute.ToString();
                    Type columnDataType = dt.Columns[columnName].DataType;

                    // Attributes without a value leave the column DBNull.
                    if (ira.HasValue(attribute))
                    {
                        if (columnDataType == typeof(string))
                        {
                            dr[columnName] = ira.ValueString(attribute);
                        }
                        else
                        {
                            // Format for raw value in Rev 4 DB
                            dr[columnName] = ira.RoundedValue(attribute);
                        }
                    }
                }

                // Add completed data row to the table collection
                dt.Rows.Add(dr);

                // Set foreign key back reference in list to pass to lower list
                childForeignKeys.Add(string.Format(CultureInfo.CurrentUICulture, "P{0}_ID", foreignKeys.Count));
                // This row's ID becomes the last foreign key value of every child row.
                childFKValues.Add(id);
            }

            // Nested update
            foreach (IFormula item in this)
            {
                Formula formula = item as Formula;

                if (formula != null)
                {
                    // Items that are IFormula but not Formula are skipped during export.
                    formula.FillRows(ds, NestedTableName, childForeignKeys, childFKValues);
                }
            }
        }
        #endregion


        #region Public members not on R11/R12 interface

        /// <summary>
        /// SpeciesDefinition property getter/setter
        /// </summary>
        public ISpeciesDefinition SpeciesDefinition
        {
            get
            {
                return m_speciesDefinition;
            }
            set
            {
                // Setting null throws, because Clone is called on the value; the stored copy is
                // separate from the caller's object.
                m_speciesDefinition = value.Clone();
                HasValuesDict[ResultAttribute.ATTR_ION_SPECIES] = true;

                MarkAsChanged();
            }
        }


        /// <summary>
        /// Public getter/setter for ExceededNeutralMassLimit
        /// </summary>
        /// <remarks>Setter sets number to 0 if value is 0 or less</remarks>
        public double ExceededNeutralMassLimit
        {
            get
            {
                return m_exceededNeutralMassLimit;
            }
            set
            {
                // Zero or negative means no limit was exceeded; any positive value makes formula
                // properties return the mass-limit message.
                if (value <= 0)
                {
                    m_exceededNeutralMassLimit = 0;
                    return;
                }
                m_exceededNeutralMassLimit = value;
            }
        }


        /// <summary>
        /// Public getter/setter for AssignedAbundance
        /// </summary>
        /// <remarks>Setter sets number to 0 if value is 0 or less</remarks>
        public double AssignedAbundance
        {
            get
            {
                return m_assignedAbundance;
            }
            set
            {
                // A non-positive abundance is stored as 0, and HasValue then reports no assigned
                // abundance.
                if (value <= 0)
                {
                    m_assignedAbundance = 0;
                    return;
                }
                m_assignedAbundance = value;
            }
        }


        public ITargetFormulaTracker TargetFormulaTracker
        {
            get
            {
                return m_tgtFormulaTracker;
            }
            set
            {
                m_tgtFormulaTracker = value;
            }
        }

        #endregion


        #region IFormulaList interface implementation

        /// <summary>
        /// IFormulaList interface getter for CalculatedMolecularFormula.
        /// </summary>
        string IFormulaList.MolecularFormula
        {
            get
            {
                // The mass-limit message wins over the empty-list message and over any best
                // formula.
                if (m_exceededNeutralMassLimit > 0)
                {
                    return MassTooLargeMessage;
                }

                if (Count == 0)
                {
                    return NoFormulaFoundMessage;
                }

                IList<IFormula> list = this;

                for (int i = 0; i < list.Count; i++)
                {
	                IFormula member = list[i];
                    if (member.Best)
                    {
                        // The formula is adjusted for the list's ion species, then spaced for
                        // display; FormulaOfM returns the neutral formula unspaced.
                        string formula = member.MolecularFormulaOfSpecies(m_speciesDefinition);
                        return Molecule.SpacedFormula(formula);
                    }
                }

                // A non-empty list with no best formula is an error, even though HasValue returns
                // false for that case.
                throw new InvalidOperationException("Cannot return a value for MolecularFormula; no value has been set or selected as best.");
            }
        }


        /// <summary>
        /// IFormulaList interface getter for CalculatedFormulaOfM.
        /// </summary>
        string IFormulaList.FormulaOfM
        {
            get
            {
                if (m_exceededNeutralMassLimit > 0)
                {
                    return MassTooLargeMessage;
                }

                if (Count == 0)
                {
                    return NoFormulaFoundMessage;
                }

                IList<IFormula> list = this;

                for (int i = 0; i < list.Count; i++)
                {
	                IFormula member = list[i];
                    if (member.Best)
                    {
                        return member.MolecularFormula;
                    }
                }

                throw new InvalidOperationException("Cannot return a value for FormulaOfM; no value has been set or selected as best.");
            }
        }


        /// <summary>
        /// IFormulaList interface getter for CalculatedAbundance.
        /// </summary>
        double IFormulaList.Abundance
        {
            get
            {
                // Validate via interface read back method, always has value
                if (!((IResultAttributes)this).HasValue(ResultAttribute.ATTR_ABUNDANCE))
                {
                    throw new InvalidOperationException("Cannot return a value for Abundance; no value has been set");
                }

                IList<IFormula> list = this;
                if(list.Count > 0)
                {
                    //  Get first formula in the list, there can be more if multiple assigned at same level
                    IFormula formula = list[0];

                    double minimumMass = double.MaxValue;
                    double height = 0;

                    ICollection<IFormulaMsDetail> details = formula;
                    // The height of the detail with the lowest m/z is used; 300.1 beats 301.1.
                    // Details without m/z are ignored, and if none has m/z the result is 0.
                    if (details.Count > 0)
                    {
                        foreach (IFormulaMsDetail detail in details)
                        {
                            IResultAttributes ra = (IResultAttributes)detail;
                            if (ra.HasValue(ResultAttribute.ATTR_MZ))
                            {
                                // Get height from mass closest to neutral mass
                                double testMass = detail.Mz;
                                if (testMass < minimumMass)
                                {
                                    minimumMass = testMass;
                                    height = detail.Height;
                                }
                            }
                        }
                        return height;
                    }
                }

                // interface design flaw = cannot return an array of abundances
                return m_assignedAbundance;
            }
        }


        /// <summary>
        /// Return the formula flagged as being the best or null if none are and do not mark one as best.
        /// </summary>
        IFormula IFormulaList.BestFormula
        {
            get
            {
                IList<IFormula> formulas = this;

                for (int i = 0; i < formulas.Count; i++)
                {
                    if (formulas[i].Best) 
                        return formulas[i];
                }

                return null;
            }
        }


        /// <summary>
        /// Method to set the best formula.  If an empty string is specified, all formulas are set as not best.
        /// </summary>
        /// <param name="formula">String as formula to flag.</param>
        void IFormulaList.SetAsBest(string formula)
        {
            IList<IFormula> formulas = this;

            for(int i = 0; i < formulas.Count; i++)
            {
                bool hasFormula = ((IResultAttributes)formulas[i]).HasValue(ResultAttribute.ATTR_MOLECULAR_FORMULA);

                // An empty string clears every Best flag; otherwise all matches are flagged, so
                // duplicate formula strings can give more than one best.
                if (formula != string.Empty && hasFormula && formulas[i].MolecularFormula == formula)
                {
                    formulas[i].Best = true;
                }
                else
                {
                    formulas[i].Best = false;
                }
            }
        }


        /// <summary>
        /// Method to remove a formula with the identified molecular formula.
        /// </summary>
        /// <param name="formula">String as formula to remove.</param>
        void IFormulaList.RemoveFormula(string formula)
        {
            IList<IFormula> formulas = this;

            // Iterating backwards keeps indexes valid while matching items are removed.
            for (int i = formulas.Count - 1; i >= 0; i--)
            {
                bool hasFormula = ((IResultAttributes)formulas[i]).HasValue(ResultAttribute.ATTR_MOLECULAR_FORMULA);

                if (hasFormula && formulas[i].MolecularFormula == formula)
                {
                    formulas.RemoveAt(i);
                }
            }
        }


        /// <summary>
        /// Method to create a clone of this object.
        /// </summary>
        /// <returns>IFormulaList object which is a clone of this.</returns>
        IFormulaList IFormulaList.Clone()
        {
            return new FormulaList(this);
        }


        /// <summary>
        /// Method to return an IFormula from its unique ID.
        /// </summary>
        /// <param name="id">int ID for the members to search.</param>
        /// <returns>IFormula with passed ID, or null if not found.</returns>
        IFormula IFormulaList.GetById(int id)
        {
            foreach (IFormula formula in this)
            {
                // The int id is widened to compare against the long ID.
                if (formula.ID == id)
                    return formula;
            }
            return null;
        }


        /// <summary>
        /// ID property getter/setter
        /// </summary>
        long IFormulaList.ID
        {
            get
            {
                // Reading the ID before it is set throws instead of returning 0.
                if (!HasValuesDict[ResultAttribute.ATTR_ID])
                {
                    throw new InvalidOperationException(BaseUtilities.GetResourceString("No_Value_Set_For_ID", true));
                }
                return m_id;
            }
            set
            {
                m_id = value;
                HasValuesDict[ResultAttribute.ATTR_ID] = true;

                MarkAsChanged();
            }
        }


        /// <summary>
        /// The result attribute info interface definitions for the items within this collection.
        /// </summary>
        IResultAttributeDefinitions IFormulaList.ItemAttributeDefinitions
        {
            get
            {
                return m_staticFormula;
            }
        }


        /// <summary>
        /// The result attribute info interface definitions for the attributes of this collection.
        /// </summary>
        IResultAttributeDefinitions IFormulaList.ListAttributeDefinitions
        {
            get
            {
                return this;
            }
        }


        /// <summary>
        /// Mz property getter/setter
        /// </summary>
        double IFormulaList.Mz
        {
            get
            {
                if (!HasValuesDict[ResultAttribute.ATTR_MZ])
                {
                    throw new InvalidOperationException(BaseUtilities.GetResourceString("No_Value_Set_For_Mz", true));
                }
                return m_mz;
            }
            set
            {
                m_mz = value;
                HasValuesDict[ResultAttribute.ATTR_MZ] = true;

                MarkAsChanged();
            }
        }


        /// <summary>
        /// IonSpecies property getter/setter
        /// </summary>
        string IFormulaList.IonSpecies
        {
            get
            {
                if (!HasValuesDict[ResultAttribute.ATTR_ION_SPECIES])
                {
                    throw new InvalidOperationException(BaseUtilities.GetResourceString("No_Value_Set_For_Species", true));
                }

                // The species is cast to IIonSpeciesDetails; a definition that does not implement
                // it throws here.
                return ((IIonSpeciesDetails)m_speciesDefinition).ShorthandSpeciesFormula;
            }
        }


        /// <summary>
        /// Method to determine current units and precision for a given DataValueType
        /// </summary>
        /// <param name="dvType">DataValueType to check</param>
        /// <returns>UnitsAndPrecision object for the queried type, or null if not found.</returns>
        IUnitsAndPrecision IFormulaList.UnitsAndPrecision(DataValueType dvType)
        {
            if (!UnitsDictionary.ContainsKey(dvType))
            {
                return null;
            }

            // Returns units only; precision is given by IResultAttributes.UnitsAndPrecision.
            return new DvTypeAndUnits(dvType, UnitsDictionary[dvType]);
        }   
        #endregion

        
        #region IConvertibleValueContainer interface implementation

        /// <summary>
        /// IConvertibleValueContainer method to update precision for all members as appropriate.
        /// </summary>
        /// <returns>True if updated.</returns>
        bool IConvertibleValueContainer.UpdatePrecision()
        {
            IList<IFormula> itemList = this;
            bool changed = false;

            // Update any children
            foreach (IFormula child in itemList)
            {
                IConvertibleValueContainer containerInterface = child;

                // |= makes every child update even after one reports a change.
                changed |= containerInterface.UpdatePrecision();
            }

            // Update this container, if appropriate
            if (!changed)
            {
                // Check global change time
                int comp = DateTime.Compare(m_lastPrecisionUpdate, PrecisionLibrary.LastChangeOfAny);

                // Per-type checks run only when the library changed something since the last
                // update here.
                if (comp < 0)
                {
                    DateTime dt = m_lastPrecisionUpdate;

                    // Claiming attributes must specifically address member state to the object methods since this object accesses protected methods of another class to make this determination
                    List<ResultAttribute> attrKeys = ((IResultAttributeDefinitions)this).SupportedAttributes;

                    foreach (ResultAttribute attr in attrKeys)
                    {
                        DataValueType dvType = AttributeDataValueType(attr);
                        DataUnit unit = CurrentUnit(dvType);
                        comp = DateTime.Compare(dt, PrecisionLibrary.LastChange(dvType, unit));
                        if (comp < 0)
                        {
                            changed = true;
                            MarkAsChanged();
                            break;  // Job done, no need to be specific - this stops the loop for all dv types
                        }
                    }
                }
            }


            // Set last change date
            if (changed) m_lastPrecisionUpdate = DateTime.Now;

            return changed;
        }


        /// <summary>
        /// IConvertibleValueContainer method to convert units as appropriate to incoming request.
        /// </summary>
        /// <returns>True if updated.</returns>
        bool IConvertibleValueContainer.ConvertUnits(IPSetUnits units, IUnitsConverter converter)
        {
            bool updated = false;

            IList<IFormula> itemList = this;

            foreach (IFormula child in itemList)
            {
                IConvertibleValueContainer containerInterface = child;

                updated |= containerInterface.ConvertUnits(units, converter);
            }

            return updated;
        }
        #endregion


        #region IResultAttributeDefinitions interface members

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

        IResultAttributeDefinitions IResultAttributeDefinitions.NextLevel
        {
            get
            {
                if (Count > 0)
                {
                    return ((IList<IFormula>)this)[0] as IResultAttributeDefinitions;
                }
                else
                {
                    // With an empty list a fresh Formula supplies the item attribute definitions.
                    return new Formula();
                }
            }
        }

        List<ResultAttribute> IResultAttributeDefinitions.SupportedAttributes
        {
            get
            {
                return AttrDefInterface.SupportedAttributes;
            }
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


        #region ICloneable interface members
        object ICloneable.Clone()
        {
            return new FormulaList(this);
        }
        #endregion


        #region IResultAttributes interface members

        /// <summary>
        /// Method to clear all values.
        /// </summary>
        void IResultAttributes.ClearAllValues()
        {
            VerifyDeserialization();

            // Setting values while iterating a dictionary is allowed only if the collection
            // tolerates it; only flags change, the stored values remain.
            foreach (KeyValuePair<ResultAttribute, bool> pair in m_hasValues)
            {
	            m_hasValues[pair.Key] = false;
            }
        }


        /// <summary>
        /// Method to clear value(s) for the identified attribute.
        /// </summary>
        /// <param name="attribute">ResultAttribute attribute to be cleared.</param>
        void IResultAttributes.ClearValues(ResultAttribute attribute)
        {
            VerifyDeserialization();

            if (m_hasValues.ContainsKey(attribute))
            {
                m_hasValues[attribute] = false;
            }
        }


        /// <summary>
        /// Method to read back whether or not a given attribute has a value.
        /// </summary>
        /// <param name="attribute">ResultAttribute attribute to check.</param>
        /// <returns>bool value indicating the flag set for this item.</returns>
        /// <remarks>Allows unsupported attributes as long as they are not objects.</remarks>
        bool IResultAttributes.HasValue(ResultAttribute attribute)
        {
            VerifyDeserialization();

            switch (attribute)
            {
                case ResultAttribute.ATTR_ABUNDANCE:
                {
                    // Abundance counts as present when the first formula has any details, whether
                    // or not any detail has m/z.
                    IList<IFormula> list = this;
                    if (list.Count > 0)
                    {
                        ICollection<IFormulaMsDetail> details = list[0];
                        return (details.Count > 0);
                    }

                    // Single value goes here
                    if (m_assignedAbundance > 0)
                    {
                        return true;
                    }

                    return false;
                }

                case ResultAttribute.ATTR_MOLECULAR_FORMULA:
                {
                    if (m_exceededNeutralMassLimit > 0)
                    {
                        return true;
                    }

                    // An empty list reports a molecular formula, because the getter then returns
                    // the no-formula message.
                    if (Count == 0)
                    {
                        return true;
                    }

                    IList<IFormula> list = this;

                    for (int i = 0; i < list.Count; i++)
                    {
                        if (list[i].Best)
                        {
                            return true;
                        }
                    }

                    return false;
                }

                default :
                {
                    return (m_hasValues.ContainsKey(attribute) && m_hasValues[attribute]);
                }
            }
        }


        /// <summary>
        /// Method to read back a properly rounded value suitable for data tables, based on attribute type.
        /// </summary>
        /// <param name="attribute">ResultAttribute attribute to read value of.</param>
        /// <returns>Object as rounded value.</returns>
        object IResultAttributes.RoundedValue(ResultAttribute attribute)
        {
            // Get info first, so you throw an exception when there's a program error vs a bad data error
            ResultAttributeInfo info = ValidateHasValue(attribute);

            // Bool, string and unit values are returned unrounded.
            if(info.Type == typeof(bool) || info.Type == typeof(string) || info.Type == typeof(DataUnit))
            {
                return ((IResultAttributes)this).Value(attribute);
            }
                
            // Since this is attribute is supported, use the value string to get the rounded value
            string valueString = ((IResultAttributes)this).ValueString(attribute);
            object roundedValue = null;
            if (info.Type == typeof(double))
            {
                double myValue = System.Convert.ToDouble(valueString, CultureInfo.InvariantCulture);
                roundedValue = myValue;
            }
            else if (info.Type == typeof(Int32))
            {
                Int32 myValue = System.Convert.ToInt32(valueString, CultureInfo.InvariantCulture);
                roundedValue = myValue;
            }
            else if(info.Type == typeof(long))
            {
                long myValue = System.Convert.ToInt64(valueString, CultureInfo.InvariantCulture);
                roundedValue = myValue;
            }
            else
            {
                roundedValue = null;
            }
            return roundedValue;
        }


        /// <summary>
        /// Method to read back the requested units for a given DataValueType.
        /// </summary>
        /// <param name="dvType">DataValueType type to request</param>
        /// <returns>IUnitsAndPrecision object representing the requested values.</returns>
        IUnitsAndPrecision IResultAttributes.UnitsAndPrecision(DataValueType dvType)
        {
            // When the library has no entry, one digit after the decimal point is the default.
            long digits = 1;
            DisplayPrecisionType precisionType = DisplayPrecisionType.DigitsAfterDecimal;
            DataUnit unit = CurrentUnit(dvType);
            IPrecisionInfo pInfo = PrecisionLibrary.GetPrecision(dvType, unit);
            if (pInfo != null)
            {
                precisionType = pInfo.PrecisionType;
                digits = pInfo.Digits;
            }

            return new UnitsAndPrecision(dvType, unit, precisionType, digits);
        }


        /// <summary>
        /// Method to read back the native value of an attribute.
        /// </summary>
        /// <param name="attribute">ResultAttribute of the attribute to read.</param>
        /// <returns>Object which is the value of the requested attribute.</returns>
        object IResultAttributes.Value(ResultAttribute attribute)
        {
            // Validate has value
            ResultAttributeInfo info = ValidateHasValue(attribute);

            // Read it
            switch (attribute)
            {
                case ResultAttribute.ATTR_ABUNDANCE:
                {
                    return ((IFormulaList)this).Abundance;
                }

                case ResultAttribute.ATTR_MOLECULAR_FORMULA:
                {
                    return ((IFormulaList)this).MolecularFormula;
                }

                case ResultAttribute.ATTR_ID:
                {
                    return m_id;
                }

                case ResultAttribute.ATTR_MZ:
                {
                    return m_mz;
                }

                case ResultAttribute.ATTR_ION_SPECIES:
                {
                    return ((IFormulaList)this).IonSpecies;
                }
                
                default:
                    // Supported attributes all have cases; this return is only for unexpected
                    // ones.
                    return null;
            }
        }

        
        /// <summary>
        /// Method to read back the formatted value of an attribute.
        /// </summary>
        /// <param name="attribute">ResultAttribute of the attribute to read.</param>
        /// <returns>Formatted string of the requested attribute.</returns>
        string IResultAttributes.ValueString(ResultAttribute attribute)
        {
            // Get info first, so you throw an exception when there's a program error vs a bad data error
            ResultAttributeInfo info = ValidateHasValue(attribute);


            // Format
            DisplayPrecisionType pType;
            long pDigits;
            PrecisionValues(attribute, out pType, out pDigits);

            // Get value 
            object val = ((IResultAttributes)this).Value(attribute);

            string outputString = string.Empty;
            if (info.Type == typeof(double))
            {
                double myVal = (double)val;
                outputString = BaseUtilities.FormatDouble(myVal, pType, pDigits, false);
            }
            else if (info.Type == typeof(Int32))
            {
                long myVal = (Int32)val;
                outputString = BaseUtilities.FormatLong(myVal, pType, pDigits);
            }
            else if (info.Type == typeof(long))
            {
                long myVal = (long)val;
                outputString = BaseUtilities.FormatLong(myVal, pType, pDigits);
            }
            else if (info.Type == typeof(string))
            {
                outputString = (string)val;
            }
            else
            {
                outputString = null;
            }

            return outputString;
        }


        /// <summary>
        /// All of the values that have been set for the object
        /// </summary>
        List<ResultAttribute> IResultAttributes.ValuedAttributes
        {
            get
            {
                VerifyDeserialization();

                List<ResultAttribute> valuedAttributes = new List<ResultAttribute>();

                foreach (KeyValuePair<ResultAttribute, bool> pair in m_hasValues)
                {
                    if (pair.Value == true)
                    {
                        valuedAttributes.Add(pair.Key);
                    }
                }

                return valuedAttributes;
            }
        }
        #endregion


        #region Internal utility methods

        /// <summary>
        /// Method for initializing the units dictionary.
        /// </summary>
        private void InitializeUnitDictionary()
        {
            m_unitDict = new UnitDictionary();

            // Mass is the only attribute with units, and it defaults to daltons.
            m_unitDict.Add(DataValueType.Mass, DataUnit.Daltons);
        }


        /// <summary>
        /// Dictionary of current design/display units
        /// </summary>
        private IUnitDictionary UnitsDictionary
        {
            get
            {
                // A null dictionary means version 0 data not yet converted, or construction from a
                // null source.
                if (m_unitDict == null)
                {      
                    // Convert deserialized unit and precision type dictionary here or init for none there
                    if (m_unitDict_V0 != null && m_unitDict_V0.Count > 0)
                    {
                        m_unitDict = new UnitDictionary();
                        foreach (KeyValuePair<DataValueType, IUnitsAndPrecision> pair in m_unitDict_V0)
                        {
                            m_unitDict.Add(pair.Key, pair.Value.DataUnit);
                        }

                        // The old dictionary is dropped after conversion so it runs only once.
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


        /// <summary>
        /// Method to get the DataValueType type from the supplied attribute.
        /// </summary>
        /// <param name="attribute">ResultAttribute the claimant wants a value from.</param>
        /// <returns>DataValueType so the claimant can check for a suitable unit designation.</returns>
        protected DataValueType AttributeDataValueType(ResultAttribute attribute)
        {
            if(AttrDefDictionary.ContainsKey(attribute))
            {
                return AttrDefDictionary[attribute].DataValueType;
            }
            // An unsupported attribute gets no units rather than an error.
            return DataValueType.NoUnits;
        }


        /// <summary>
        /// Method to get the current DataUnit value for the requested type. 
        /// </summary>
        /// <param name="dvType">DataValueType enum value requested.</param>
        /// <returns>DataUnit enum value requested.</returns>
        protected DataUnit CurrentUnit(DataValueType dvType)
        {
            if (UnitsDictionary.ContainsKey(dvType))
            {
                return UnitsDictionary[dvType];
            }
            return DataUnit.NoUnits;
        }


        /// <summary>
        /// Method to validate an attribute is supported and has a value, and throw an exception if not.
        /// </summary>
        /// <param name="attribute">ResultAttribute attribute to check.</param>
        /// <returns>ResultAttributeInfo associated with the query attribute.</returns>
        private ResultAttributeInfo ValidateHasValue(ResultAttribute attribute)
        {
            // Unsupported attributes throw before the value check, so a coding error shows a
            // different message from missing data.
            if (!AttrDefDictionary.ContainsKey(attribute))
            {
                throw new ArgumentOutOfRangeException("attribute", attribute, "Not a supported attribute for the FormulaList class");
            }

            bool hasVal = ((IResultAttributes)this).HasValue(attribute);
            if (!hasVal)
            {
                throw new ArgumentOutOfRangeException("attribute", attribute, "Attribute does not have a value");
            }

            ResultAttributeInfo info = AttrDefDictionary[attribute];

            return info;
        }


        /// <summary>
        /// Method to get a dictionary of has values conditions only after performing an error check against serialization failure.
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
        /// Method to initialize a dictionary of has values conditions.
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
        /// Method to ensure every supported attribute has an entry in the has values dictionary.
        /// </summary>
        private void EnsureHasValuesAttributes()
        {
            foreach (KeyValuePair<ResultAttribute, ResultAttributeInfo> pair in AttrDefDictionary)
            {
                if (!m_hasValues.ContainsKey(pair.Key))
                {
                    m_hasValues.Add(pair.Key, false);
                }
            }
        }


        /// <summary>
        /// Method to perform a null check and other tests against serial error.
        /// </summary>
        private void VerifyDeserialization()
        {
            // This runs on every flag access so that deserialized version 0 objects are converted
            // before use.
            if (m_hasValues == null)
            {
                InitializeHasValuesDictionary();
            }

            if (m_mustUpdateOldHasValues)
            {
                EnsureHasValuesAttributes();
                m_mustUpdateOldHasValues = false;
            }

            // Old flags overwrite the false defaults just created, and the old entries are kept
            // even if no longer supported.
            if (m_mustConvertOldHasValues && m_hasValues_V0 != null && m_hasValues_V0.Count > 0)
            {
                foreach (KeyValuePair<ResultAttribute, bool> pair in m_hasValues_V0)
                {
                    if (m_hasValues.ContainsKey(pair.Key))
                    {
                        m_hasValues[pair.Key] = pair.Value;
                    }
                    else
                    {
                        m_hasValues.Add(pair.Key, pair.Value);
                    }
                }

                m_hasValues_V0 = null;
                m_mustConvertOldHasValues = false;
            }
        }


        /// <summary>
        /// Method to ensure this object as well as member objects are in a consistent state.
        /// </summary>
        protected override void VMakeConsistent()
        {
            base.VMakeConsistent();

            VerifyOldResultConversion();
        }


        /// <summary>
        /// Method to convert for older Ms-Ms results.
        /// </summary>
        private void VerifyOldResultConversion()
        {
            if (m_msMsNeedsV1ToV2Conversion)
            {
                VerifyDeserialization();

                // Convert old date and neutral loss values
                if (m_hasValues[ResultAttribute.ATTR_ION_SPECIES])
                {
                    foreach (IFormula formula in this)
                    {
                        if (formula.MsMsDetails != null)
                        {
                            List<IFormulaMsMsDetail> detailList = formula.MsMsDetails;
                            foreach (IFormulaMsMsDetail detail in detailList)
                            {
                                FormulaMsMsDetail detail1 = detail as FormulaMsMsDetail;
                                if (detail1 != null)
                                {
                                    detail1.ConvertOldResults(m_speciesDefinition);
                                }
                            }
                        }
                    }
                }

                // Cleared even when nothing was converted, so the conversion never repeats.
                m_msMsNeedsV1ToV2Conversion = false;
            }
        }
        #endregion


        #region Utility methods

        /// <summary>
        /// Method to determine the current precision values from an attribute.
        /// </summary>
        /// <param name="attribute">ResultAttribute of the attribute to check.</param>
        /// <param name="pType">DisplayPrecisionType of the current precision type.</param>
        /// <param name="pDigits">long of the current number of digits.</param>
        private void PrecisionValues(ResultAttribute attribute, out DisplayPrecisionType pType, out long pDigits)
        {
            DataValueType dvType = AttributeDataValueType(attribute);
            DataUnit unit = CurrentUnit(dvType);
            IPrecisionInfo pInfo = PrecisionLibrary.GetPrecision(dvType, unit);
            if (pInfo == null)
            {
                // With no precision entry, floating types get one decimal digit and all others get
                // none.
                pDigits = 1;
                if (AttrDefDictionary.ContainsKey(attribute))
                {
                    ResultAttributeInfo info = AttrDefDictionary[attribute];
                    Type attrDataType = info.Type;
                    if (attrDataType != typeof(float) && attrDataType != typeof(double))
                    {
                        pDigits = 0;
                    }
                }

                pType = DisplayPrecisionType.DigitsAfterDecimal;
            }
            else
            {
                pDigits = pInfo.Digits;
                pType = pInfo.PrecisionType;
            }
        }

        /// <summary>
        /// Method to set the value of a supported attribute.
        /// </summary>
        /// <param name="value">Object to be the new value.</param>
        /// <param name="attribute">ResultAttribute specifying the value to set.</param>
        private void SetValueForAttribute(object value, ResultAttribute attribute)
        {
            switch (attribute)
            {
                // Abundance and species have no plain field, so setting them here does nothing.
                case ResultAttribute.ATTR_ABUNDANCE:
                    break;

                case ResultAttribute.ATTR_ID:
                    m_id = (long)value;
                    break;

                case ResultAttribute.ATTR_MZ:
                    m_mz = (double)value;
                    break;

                case ResultAttribute.ATTR_ION_SPECIES:
                    break;
            }
        }
        #endregion
    }
}
