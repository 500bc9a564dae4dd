/*
 * Holds an ordered collection of formula candidate lists, stamps each added list with a sequential
 * ID, and answers queries over them: the first or most abundant list with a best formula, lookup
 * by ID, and highlight or selection changes across every formula of every list. Serialization
 * writes a format version and the last ID under prefixed keys. Deserialization accepts version 0
 * (unprefixed keys) or version 2 and defers registering the lists for change notification to
 * FinalizeDeserialization, which nearly every member calls before iterating. Export builds a
 * DataSet whose nested table and rows come from FormulaList.AddTables and FormulaList.FillRows,
 * with "P{n}_ID" foreign key names passed down a level at a time. Plot annotation clears a symbol
 * list and then hands one chosen formula per list the job of annotating itself.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

using System.Drawing;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Implements a list of formula lists.
    /// </summary>
    /// <remarks>This class inherits from <see cref="CoreList{T}"/>.</remarks>
    [SuppressMessage("Microsoft.Design", "CA1010:CollectionsShouldImplementGenericInterface", Justification="implements generic list")]
    [Serializable]
    public class FormulaCalculatorResults : CoreList<IFormulaList>, IFormulaCalculatorResults, IPlotItemAnnotation
    {
        #region Data

        /// <summary>
        /// Last ID handed out by VAddingItem; it is serialized and copied by the copy constructor
        /// so numbering resumes after the previous highest ID instead of restarting at 1.
        /// </summary>
        private long m_lastID;

        #endregion

        #region Serialization
        /// <summary>
        /// Set by the deserializing constructor and cleared only when FinalizeDeserialization has
        /// registered every item; while it stays set, each call to FinalizeDeserialization repeats
        /// the registration pass.
        /// </summary>
        private bool m_needsSerializationFinalization;

        /// <summary>
        /// Gets info to serialize this instance.
        /// </summary>
        /// <param name="info">The SerializationInfo.</param>
        /// <param name="context">The StreamingContext.</param>
        protected override void VGetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Base state goes into the same SerializationInfo first, which is why this class's
            // keys carry a prefix.
            base.VGetObjectData(info, context);

            // The prefix must match the one in the deserializing constructor, or version 2 streams
            // fall back to the unprefixed lookup and fail.
            string prefix = "FormulaCalculatorResults+";

            info.AddValue(prefix + "m_version", this.m_version);
            info.AddValue(prefix + "m_lastID", this.m_lastID);
        }

        /// <summary>
        /// Current format version written on save; the deserializing constructor accepts 0 and 2
        /// and rejects every other value.
        /// </summary>
        private readonly int m_version = 2;

        /// <summary>
        /// Deserializing ctor.
        /// </summary>
        /// <param name="info">The SerializationInfo.</param>
        /// <param name="context">The StreamingContext.</param>
        protected FormulaCalculatorResults(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            try
            {
                // Registration of the deserialized lists is deferred, so this flag is what
                // triggers it on the first later access.
                this.m_needsSerializationFinalization = true;

                string prefix = "FormulaCalculatorResults+";

                // -1 marks "prefixed key not found"; GetInt32 throws when a key is absent, and
                // that exception is swallowed just below so older streams can be tried.
                int version = -1;
                try
                {
                    version = info.GetInt32(prefix + "m_version"); 
                }
                catch(Exception) { }

                if (version < 0)
                {
                    // Version 0 streams stored the version without a prefix; if this key is
                    // missing as well, the exception propagates and deserialization fails.
                    version = info.GetInt32("m_version");
                }

                switch (version)
                {
                    case 0:
                    case 2:

                        // Version 0 stored the last ID unprefixed and version 2 stores it as
                        // "FormulaCalculatorResults+m_lastID"; exactly one of these two reads runs
                        // for each accepted version.
                        if (version == 0)
                        {
                            this.m_lastID = info.GetInt64("m_lastID");
                        }

                        if (version >= 2)
                        {
                            this.m_lastID = info.GetInt64(prefix + "m_lastID");
                        }

                        break;

                    default:
                        // Any other version, for example 1 or 3, aborts deserialization.
                        throw new SerializationException("Unrecognized m_version for FormulaCalculatorResults deserialization: " + version);

                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Just in case somebody serializes our members.
        /// </summary>
        /// <param name="context">The StreamingContext.</param>
        [OnDeserialized()]
        private void OnDeserialized(StreamingContext context)
        {
            // Runs after the whole object graph is deserialized, so the instance is reported as
            // changed once loading finishes.
            this.MarkAsChanged();
        }

        /// <summary>
        /// Registers each non-null list for change notification with the base class. The flag is
        /// cleared only when every item was registered, and any exception leaves it set, so the
        /// pass is attempted again on the next access.
        /// </summary>
        private void FinalizeDeserialization()
        {
            if (this.m_needsSerializationFinalization)
            {
                try
                {
                    ICoreList<IFormulaList> me = this;

                    int assigned = 0;
                    foreach (IFormulaList item in me)
                    {
                        if (item != null)
                        {
                            base.RegisterItemForChangeNotification(item);
                            ++assigned;
                        }
                    }

                    // Example: three lists with one null gives assigned 2 against Count 3, so the
                    // flag stays set.
                    if(assigned == me.Count)
                    {
                        this.m_needsSerializationFinalization = false;
                    }
                }
                catch (Exception) 
                {
                }
            }
        }

        #endregion Serialization

            #region Constructors

        /// <summary>
        /// Creates a new instance with no elements.
        /// </summary>
        public FormulaCalculatorResults()
            : base()
        {
            this.m_lastID = 0;
            this.m_needsSerializationFinalization = false;
        }

        /// <summary>
        /// Copy ctor.
        /// </summary>
        /// <param name="source">The instance to copy.</param>
        public FormulaCalculatorResults(FormulaCalculatorResults source)
            : base(source)
   
        {
            // Copying the counter means lists added to the copy continue numbering after the
            // source's last ID.
            this.m_lastID = source.m_lastID;
            // Carrying the flag over means a copy made before finalization still registers its
            // items when it is first used.
            this.m_needsSerializationFinalization = source.m_needsSerializationFinalization;
        }

        /// <summary>
        /// Lists are registered before the base class makes itself consistent.
        /// </summary>
        protected override void VMakeConsistent()
        {
            this.FinalizeDeserialization();
            base.VMakeConsistent();
        }

        /// <summary>
        /// Stamps each incoming list with the next ID and always returns true. Example: the first
        /// add after construction gives ID 1 and the next gives 2; at long.MaxValue the counter
        /// resets to 0, so the next ID issued is 1 again.
        /// </summary>
        protected override bool VAddingItem(IFormulaList item)
        {
            if (this.m_lastID == long.MaxValue)
            {
                this.m_lastID = 0;
            }

            item.ID = ++this.m_lastID;
            return true;
        }

        #endregion

        #region IFormulaCalculatorResults Members
        /// <summary>
        /// Finalizing first means the copy starts with the flag already cleared whenever every item
        /// could be registered.
        /// </summary>
        IFormulaCalculatorResults IFormulaCalculatorResults.Clone()
        {
            this.FinalizeDeserialization();
            return new FormulaCalculatorResults(this);
        }

        /// <summary>
        /// Returns the first list, in collection order, whose BestFormula is set, or null when none
        /// has one or the collection is empty.
        /// </summary>
        IFormulaList IFormulaCalculatorResults.FirstListWithBest
        {
            get
            {
                this.FinalizeDeserialization();
                IFormulaList result = null;
                foreach (IFormulaList item in this)
                {
                    if (item.BestFormula != null)
                    {
                        result = item;
                        break;
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Starts from 0 and compares with a strict greater-than, so lists with zero or negative
        /// abundance are never chosen and ties keep the earlier list. Example: abundances 5, 8, 8
        /// pick the second list.
        /// </summary>
        IFormulaList IFormulaCalculatorResults.MostAbundantWithBest
        {
            get
            {
                this.FinalizeDeserialization();
                IFormulaList result = null;
                double mostAbundantSoFar = 0;
                foreach (IFormulaList item in this)
                {
                    // skip if this item doesn't have "Best Formula" (list with no bestly calculated molecular formula should reject to calculate the abundance.)
                    if (item.BestFormula == null)
                    {
                        continue;
                    }

                    // A list whose Abundance getter throws InvalidOperationException is skipped
                    // and the scan goes on.
                    try
                    {
                        if (item.Abundance > mostAbundantSoFar)
                        {
                            mostAbundantSoFar = item.Abundance;
                            result = item;
                        }
                    }
                    // just skip if list has no item
                    catch (InvalidOperationException)
                    {
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Linear scan comparing the int argument with each list's ID; returns null when nothing
        /// matches.
        /// </summary>
        IFormulaList IFormulaCalculatorResults.GetById(int id)
        {
            this.FinalizeDeserialization();
            foreach (var item in this)
            {
                if (item.ID == id)
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// Highlights exactly those formulas, in every list, whose molecular formula equals the
        /// argument and clears the highlight on all others. It returns true only if at least one
        /// flag actually changed.
        /// </summary>
        bool IFormulaCalculatorResults.SetAsHighlighted(string formula)
        {
            bool result = false;
            this.FinalizeDeserialization();
            foreach (var iter in this)
            {
                foreach (var ji in iter)
                {
                    bool wasHighlighted = ji.Highlighted;
                    bool isHighlighted = false;
                    // item could have empty molecular formuala
                    if (((IResultAttributes)ji).HasValue(ResultAttribute.MolecularFormula2))
                    {
                        // Plain string equality: ordinal and case-sensitive.
                        isHighlighted = (ji.MolecularFormula == formula);
                    }
                    // The flag is written only on a real change, so the return value reports
                    // whether anything changed.
                    if (isHighlighted && (!wasHighlighted))
                    {
                        ji.Highlighted = true;
                        result = true;
                    }
                    else if ((!isHighlighted) && wasHighlighted)
                    {
                        ji.Highlighted = false;
                        result = true;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Like SetAsHighlighted, but it drives both Best and Highlighted. Matching formulas get
        /// both flags set and every other formula loses both, so several lists can each end up with
        /// a Best formula when they share the formula string.
        /// </summary>
        bool IFormulaCalculatorResults.SetAsSelected(string formula)
        {
            bool retVal = false;

            this.FinalizeDeserialization();
            foreach (var iter in this)
            {
                foreach (var ji in iter)
                {
                    bool wasSelected = ji.Best;
                    bool wasHighlighted = ji.Highlighted;
                    bool isSelected = false;
                    if (((IResultAttributes)ji).HasValue(ResultAttribute.MolecularFormula2))
                    {
                        isSelected = (ji.MolecularFormula == formula);
                    }
                    if (isSelected)
                    {
                        if (!wasSelected)
                        {
                            ji.Best = true;
                            retVal = true;
                        }
                        if (!wasHighlighted)
                        {
                            ji.Highlighted = true;
                            retVal = true;
                        }
                    }
                    else
                    {
                        if (wasSelected)
                        {
                            ji.Best = false;
                            retVal = true;
                        }
                        if (wasHighlighted)
                        {
                            ji.Highlighted = false;
                            retVal = true;
                        }
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Clears the highlight on every formula in every list without checking prior state or
        /// reporting changes.
        /// </summary>
        void IFormulaCalculatorResults.ClearHighlights()
        {
            this.FinalizeDeserialization();
            foreach (var iter in this)
            {
                foreach (var ji in iter)
                {
                    ji.Highlighted = false;
                }
            }
        }
        #endregion

        /// <summary>
        /// The key's symbol list is cleared first, so ItemsToAnnotate.None leaves it empty. Within
        /// each list the last formula found with Best, and the last with Highlighted, are the ones
        /// remembered; an ID of 0 or less counts as "not found".
        /// </summary>
        void IPlotItemAnnotation.SetPlotAnnotations(IPlotPreferences preferences, string annotationListKey,
                                                    ItemsToAnnotate whichItems, Color annotationColor)
        {
            this.FinalizeDeserialization();

            preferences.SetPlotSymbolList(annotationListKey, (List<IPlotSymbol>) null); //First clear the annotation list
            if (whichItems == ItemsToAnnotate.None) return; //Don't add any annotations


            foreach (IFormulaList candidateList in this)
            {
                int bestFormulaId = 0;
                int highlightedId = 0;
                foreach (IFormula fc in candidateList)
                {
                    //if a formula has best, set its id to bestFormulaId
                    if (fc.Best)
                        bestFormulaId = (int) fc.ID;
                    //if a formula has highlighted, set its id to highlightedId
                    if (fc.Highlighted)
                        highlightedId = (int) fc.ID;
                }

                IFormula itemToAnnotate = null;
                // Example: HighlightedOverBestFormula with no highlighted formula and a best
                // formula with ID 4 annotates formula 4. Values not listed here, such as All,
                // annotate nothing at this level.
                switch (whichItems)
                {
                    case ItemsToAnnotate.Highlighted:
                        if (highlightedId > 0)
                            itemToAnnotate = candidateList.GetById(highlightedId);
                        break;
                    case ItemsToAnnotate.HighlightedOverBestFormula:
                        if (highlightedId > 0)
                            itemToAnnotate = candidateList.GetById(highlightedId);
                        else if (bestFormulaId > 0)
                            itemToAnnotate = candidateList.GetById(bestFormulaId);
                        break;
                    case ItemsToAnnotate.BestFormula:
                        if (bestFormulaId > 0)
                            itemToAnnotate = candidateList.GetById(bestFormulaId);
                        break;
                }
                if (itemToAnnotate != null)
                {
                    // Formulas that do not implement IPlotItemAnnotation are skipped.
                    IPlotItemAnnotation annotation = itemToAnnotate as IPlotItemAnnotation;
                    if (annotation != null)
                        annotation.SetPlotAnnotations(preferences, annotationListKey, ItemsToAnnotate.All, annotationColor);
                }

            }
        }

        #region Misc
        /// <summary>
        /// Shared empty FormulaList used only as the source of per-item attribute definitions.
        /// </summary>
        private static FormulaList m_staticFormulaList = new FormulaList();
        
        /// <summary>
        /// Name of the nested table that AddTables creates and FillRows fills for each formula
        /// list.
        /// </summary>
        public static string NestedTableName = "SpeciesTable";

        #endregion

        #region Data Export

        /// <summary>
        /// Builds a new DataSet on every call. The tables get MS/MS columns only if some formula
        /// has non-empty MsMsDetails.
        /// </summary>
        private DataSet MakeDataSet()
        {
            this.FinalizeDeserialization();

            bool msOnly = true; // set to false in foreach loop if there is atleast one IFormula with MsMsDetails
            foreach (var formulaList in this)
            {
                foreach (var formula in formulaList)
                {
                    if (formula.MsMsDetails != null && formula.MsMsDetails.Count > 0)
                    {
                        msOnly = false;
                        // The break leaves only the current list; the remaining lists are still
                        // scanned.
                        break;
                    }
                }
            }

            var ds = new DataSet("Formula Calculation Results");
            ds.Locale = System.Globalization.CultureInfo.CurrentUICulture;

            var foreignKeys = new List<string>();
            // An empty table name means this level adds no table of its own, so the tree starts at
            // the nested table with no foreign keys.
            AddTables(msOnly, ds, string.Empty, foreignKeys);

            var foreignKeyValues = new List<long>();
            // Rows are filled with the same empty starting keys used to build the tables.
            this.FillRows(ds, string.Empty, foreignKeys, foreignKeyValues);
            return ds;
        }

        /// <summary>
        /// Export all the results to a DataSet.
        /// Each operator has a table, fill with foreign keys.
        /// Each candidate has a table, with foreign keys.
        /// Each atom has a table with foreign keys.
        /// The atom columns only exist if the sums are being calculated.
        /// </summary>
        /// <param name="ds"></param>
        /// <param name="tableName"></param>
        /// <param name="foreignKeys"></param>
        /// <returns></returns>
        internal static List<DataColumn> AddTables(bool msOnly, DataSet ds, string tableName, List<string> foreignKeys)
        {
            // Copied so that adding this level's key name leaves the caller's list unchanged.
            var fkNames = new List<string>(foreignKeys);

            //local table must have a primary key, foreign keys are optional

            //foreign keys from parent table
            DataColumn idColumn = null;
            var fkColumns = new List<DataColumn>();

            //primary key from table row, the children get new rows and copy the foreign keys
            var pkColumns = new List<DataColumn>();

            // With an empty name, as MakeDataSet passes, only the nested table is created and no
            // relation is added.
            if (tableName != string.Empty)
            {
                DataTable localTable = null;
                // An existing table is reused by looking up its foreign key columns by name.
                if (ds.Tables.Contains(tableName))
                {
                    var dt = ds.Tables[tableName];

                    foreach (var fk in foreignKeys)
                    {
                        DataColumn dc = dt.Columns[fk];
                        fkColumns.Add(dc);
                    }

                    idColumn = GetKeyColumn(dt);
                }
                else
                {
                    localTable = new DataTable(tableName);
                    localTable.Locale = System.Globalization.CultureInfo.CurrentUICulture;

                    ds.Tables.Add(localTable);

                    foreach (var fk in foreignKeys)
                    {
                        DataColumn dc = new DataColumn(fk, typeof(int));
                        dc.AllowDBNull = false;
                        localTable.Columns.Add(dc);
                        fkColumns.Add(dc);
                    }

                    idColumn = AddColumns(localTable);
                }

                if (idColumn != null)
                {
                    fkColumns.Add(idColumn);
                }

                // The primary key is set only on a table created here, and it is made from the
                // foreign key columns plus the ID column when there is one.
                if (localTable != null && fkColumns.Count > 0)
                {
                    var pkArray = new DataColumn[fkColumns.Count];
                    fkColumns.CopyTo(pkArray);
                    localTable.PrimaryKey = pkArray;
                }

                // Name of the key column passed to the next level. Example: with no incoming keys
                // it is "P0_ID"; with one it is "P1_ID".
                fkNames.Add(string.Format(CultureInfo.CurrentUICulture, "P{0}_ID", foreignKeys.Count));
            }

            // The returned columns form the child side of the relation built below.
            pkColumns = FormulaList.AddTables(msOnly, ds, NestedTableName, fkNames);

            if ((fkColumns.Count > 0) && (pkColumns != null) && (pkColumns.Count > 0))
            {
                // Example: table "Results" gives "Results_to_SpeciesTable"; the Contains check
                // stops a second relation with the same name.
                var relName = string.Format(CultureInfo.CurrentUICulture, "{0}_to_{1}", tableName, NestedTableName);

                if (!ds.Relations.Contains(relName))
                {
                    var parentFK = new DataColumn[fkColumns.Count];
                    fkColumns.CopyTo(parentFK);
                    var childPK = new DataColumn[pkColumns.Count];
                    pkColumns.CopyTo(childPK);

                    var rel = new DataRelation(relName, parentFK, childPK);
                    ds.Relations.Add(rel);
                }
            }

            // The ID column is removed so the returned list holds only the inherited foreign key
            // columns.
            if (fkColumns.Count > 0 && idColumn != null)
            {
                fkColumns.Remove(idColumn);
            }

            return fkColumns;

        }

        private static DataColumn AddColumns(DataTable dt)
        {
            return null;
        }

        private static DataColumn GetKeyColumn(DataTable dt)
        {
            return null;
        }

        /// <summary>
        /// With a table name, it adds one row holding the foreign key values and this level's
        /// attributes, then appends this row's ID under the next "P{n}_ID" key. In every case each
        /// FormulaList child then fills the nested table; items of other types are skipped.
        /// </summary>
        internal void FillRows(DataSet ds, string tableName, List<string> foreignKeys,
                                      List<long> foreignKeyValues)
        {
            long id = 0;
            DataTable dt = null;
            var fkNames = new List<string>(foreignKeys);
            var fkValues = new List<long>(foreignKeyValues);

            if (tableName != string.Empty)
            {
                dt = ds.Tables[tableName];

                var newRow = dt.NewRow();
                for (int i = 0; i < foreignKeys.Count; ++i)
                {
                    // Names and values are paired by index, so both lists must have the same
                    // length.
                    newRow[foreignKeys[i]] = foreignKeyValues[i];
                }

                var attrDefs = ((IResultAttributeDefinitions)this).SupportedAttributes;
                var attr = this as IResultAttributes;


                // Unboxing to long throws InvalidCastException unless the stored value is exactly
                // a long.
                id = (long)attr.Value(ResultAttribute.CandidateIOnp1);

                foreach (var attrDef in attrDefs)
                {
                    string colName = attrDef.ToString();
                    // A column named by the attribute's ToString() must exist, or the indexer
                    // returns null and the DataType access throws.
                    Type t = dt.Columns[colName].DataType;
                    // Attributes without a value leave the column at its default.
                    if (attr.HasValue(attrDef))
                    {
                        if (t == typeof(string))
                        {
                            newRow[colName] = attr.ValueString(attrDef);
                        }
                        else
                        {
                            newRow[colName] = attr.RoundedValue(attrDef);
                        }
                    }
                }

                dt.Rows.Add(newRow);

                fkNames.Add(string.Format(CultureInfo.CurrentUICulture, "P{0}_ID", foreignKeys.Count));
                // Kept parallel to fkNames so children receive matching name and value pairs.
                fkValues.Add(id);
            }

            foreach (var olist in this)
            {
                var fl = olist as FormulaList;
                if (fl != null)
                {
                    fl.FillRows(ds, NestedTableName, fkNames, fkValues);
                }
            }
        }
        #endregion

        #region ICalculatorResults
        ICalculatorResults ICalculatorResults.Clone()
        {
            this.FinalizeDeserialization();
            return new FormulaCalculatorResults(this);
        }

        DataSet ICalculatorResults.DataSet
        {
            get
            {
                return MakeDataSet();
            }
        }

        /// <summary>
        /// Always the same static instance, shared by every results object.
        /// </summary>
        IResultAttributeDefinitions ICalculatorResults.ItemAttributeDefinitions
        {
            get
            {
                return m_staticFormulaList;
            }
        }
        #endregion

        #region IConvertibleValueContainer Members

        /// <summary>
        /// The non-short-circuit |= makes every list update, and the result is true if any of them
        /// reported a change.
        /// </summary>
        bool IConvertibleValueContainer.UpdatePrecision()
        {
            this.FinalizeDeserialization();
            ICoreList<IFormulaList> me = this;
            bool result = false;
            foreach (IFormulaList item in me)
            {
                IConvertibleValueContainer icvc = item;
                result |= icvc.UpdatePrecision();
            }
            return result;
        }

        /// <summary>
        /// As with UpdatePrecision, every list is converted and the results are OR-ed together.
        /// </summary>
        bool IConvertibleValueContainer.ConvertUnits(IPSetUnits units, IUnitsConverter converter)
        {
            this.FinalizeDeserialization();
            ICoreList<IFormulaList> me = this;
            bool result = false;
            foreach (IFormulaList item in me)
            {
                IConvertibleValueContainer icvc = item;
                result |= icvc.ConvertUnits(units, converter);
            }
            return result;
        }

        #endregion

        #region ICloneable Members

        object ICloneable.Clone()
        {
            this.FinalizeDeserialization();
            return new FormulaCalculatorResults(this);
        }

        #endregion

        #region IResult Members

        void IResult.SynchronizeCompoundResultAttributes(ICompound cpd)
        {
        }

        void IResult.ClearCompoundResultAttributes(ICompound cpd)
        {
        }

        /// <summary>
        /// True as soon as any list has a best formula; an empty collection gives false.
        /// </summary>
        bool IResult.ContainIDResult()
        {
            return this.Any(formulaList => formulaList.BestFormula != null);
        }

        #endregion

    }// end class
}//end namespace
