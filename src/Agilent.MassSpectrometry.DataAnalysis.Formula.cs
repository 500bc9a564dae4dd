/*
 * Stores one candidate formula as a list of MS detail children plus formula-level values, each
 * paired with a "has value" flag, and exposes them through the IFormula and IResultAttributes
 * interfaces. Setters write the field, raise its flag and call MarkAsChanged; getters first
 * complete any pending deserialization and then check the flag. Cached aggregates such as height
 * totals and the MS/MS DataSet are rebuilt on the next read after a change. A deserialized
 * instance defers part of its setup: flags and units from older formats are converted, and
 * children are re-linked to their parent, the first time a member asks for them. The same
 * attribute table drives serialization, DataSet export, precision updates and unit conversion.
 */
namespace Agilent.MassSpectrometry.DataAnalysis
{
#pragma warning disable 108
	using System;
	using System.Text;
	using System.Collections.Generic;
	using System.Globalization;
	using System.Runtime.Serialization;
    using System.Data;
    using System.Linq;
    using System.Drawing;

	#region Formula Class
	/// <summary>
	/// Every stored attribute is paired with an entry in the has-values dictionary. Getters throw
	/// InvalidOperationException while the entry is false, and setters set it to true, so a value
	/// of 0 or empty can be told apart from a value that was never set. Three attributes,
	/// Difference, RelativeDifference and AbsoluteRelativeDifference, have no field of their own
	/// and are computed from Mass and CalculatedMass.
	/// </summary>
	[Serializable]
	public class Formula : CoreList<IFormulaMsDetail>, IFormula
	{
		#region First Stage Constructors
        #region Private static variables
        /// <summary>
        /// Attribute table shared by all instances. It stays null until
        /// InitializeAttributeDefinitions runs, so read it only through AttrDefInterface or
        /// AttrDefDictionary, which both build it first.
        /// </summary>
        static private AttributeDefinitions m_s_attrDefs = null;
        #endregion

		/// <summary>
		/// Public read of the shared definitions. The explicit IResultAttributeDefinitions members
		/// below forward here, so every Formula gives the same answers whatever its own state.
		/// </summary>
		public static IResultAttributeDefinitions	AttrDefInterface
		{
			get
			{
				InitializeAttributeDefinitions( );
				return m_s_attrDefs;
			}
		}

		/// <summary>
		/// The raw attribute-to-info map. It is used to enumerate attributes when building columns,
		/// filling in missing flags, converting units and validating reads in ValidateHasValue.
		/// </summary>
		private static Dictionary<ResultAttribute, ResultAttributeInfo>	AttrDefDictionary
		{
			get
			{
				InitializeAttributeDefinitions( );
				return m_s_attrDefs.Dictionary;
			}
		}

		/// <summary>
		/// Builds the attribute table once, under m_threadLock. The null check sits inside the
		/// lock, so concurrent first callers wait and then return without building a second table.
		/// Each entry records the CLR type, the DataValueType that selects units and precision, and
		/// two flags. ID is the only entry whose last argument is true.
		/// </summary>
		private static void InitializeAttributeDefinitions( )
		{
            lock (m_threadLock)
            {
                if (m_s_attrDefs != null)
                    return;
                string sAssemblyName = "Formula";
                m_s_attrDefs = new AttributeDefinitions(sAssemblyName);
                m_s_attrDefs.Add(ResultAttribute.AbsoluteRelativeDifference, typeof(double), DataValueType.PartsPerMillion, false, false);
                m_s_attrDefs.Add(ResultAttribute.Best, typeof(bool), DataValueType.None, false, false);
                m_s_attrDefs.Add(ResultAttribute.CalculatedMass, typeof(double), DataValueType.MassAbundance, false, false);
                m_s_attrDefs.Add(ResultAttribute.CalculatedMz, typeof(double), DataValueType.MzAbundance, false, false);
                m_s_attrDefs.Add(ResultAttribute.Coverage, typeof(double), DataValueType.MsMsPercentage, false, false);
                m_s_attrDefs.Add(ResultAttribute.CrossScore, typeof(double), DataValueType.MsMsPercentage, false, false);
                m_s_attrDefs.Add(ResultAttribute.Difference, typeof(double), DataValueType.MassSpecPrecision, false, false);
                m_s_attrDefs.Add(ResultAttribute.DoubleBondEquivalent, typeof(double), DataValueType.DoubleBondVar, false, false);
                m_s_attrDefs.Add(ResultAttribute.GeneratedMolecularFormula, typeof(string), DataValueType.None, false, false);
                m_s_attrDefs.Add(ResultAttribute.FragmentMatchScore, typeof(double), DataValueType.MsMsPercentage, false, false);
                // ID is registered as long. AddColumns turns a key column of type Int64 into an
                // Int32 column.
                m_s_attrDefs.Add(ResultAttribute.ID, typeof(long), DataValueType.None, false, true);
                m_s_attrDefs.Add(ResultAttribute.IonFormula, typeof(string), DataValueType.None, false, false);
                m_s_attrDefs.Add(ResultAttribute.IsotopeAbundanceMatch, typeof(double), DataValueType.MsMsPercentage, false, false);
                m_s_attrDefs.Add(ResultAttribute.IsotopeSpacingMatch, typeof(double), DataValueType.MsMsPercentage, false, false);
                m_s_attrDefs.Add(ResultAttribute.MassMatch, typeof(double), DataValueType.MsMsPercentage, false, false);
                m_s_attrDefs.Add(ResultAttribute.Mass, typeof(double), DataValueType.MassAbundance, false, false);
                m_s_attrDefs.Add(ResultAttribute.Mz, typeof(double), DataValueType.MzAbundance, false, false);
                m_s_attrDefs.Add(ResultAttribute.MatchScore, typeof(double), DataValueType.MsMsPercentage, false, false);
                m_s_attrDefs.Add(ResultAttribute.OverallMatchScore, typeof(double), DataValueType.MsMsPercentage, false, false);
                m_s_attrDefs.Add(ResultAttribute.RelativeDifference, typeof(double), DataValueType.PartsPerMillion, false, false);
            }
		}

        #endregion
        #region Private Methods

        /// <summary>
        /// Returns true only when the flag dictionary has an entry for the attribute and that entry
        /// is true. Reading through HasValuesDict runs VerifyDeserialization first, which adds
        /// false entries for attributes missing from older data. During loading, such an attribute
        /// therefore reads as unset and its key is never requested.
        /// </summary>
        private bool ValueExists(ResultAttribute attribute)
        {
            ResultAttributeBoolDictionary hasValDict = HasValuesDict;
            return (hasValDict.ContainsKey(attribute) && hasValDict[attribute]);
        }

        #endregion

        #region Serialization and Deserialization

		#region Serialization

		// Serializes data
		override protected void VGetObjectData(SerializationInfo info, StreamingContext context)
		{
			// The base list data is written first. Every key below carries the "Formula+" prefix,
			// which the deserializing constructor uses for versions 2 and 3.
			base.VGetObjectData(info, context);
			
			//Construct appropriate key names
			string	sPrefix = "Formula+";

            // Version 3 is written here. The reading constructor accepts 0, 2 and 3.
            info.AddValue(sPrefix + "m_version", m_version);

            // Flags and units are written whatever their contents, because the reader needs the
            // flags before it can tell which value keys exist.
            info.AddValue(sPrefix + "m_hasValues", HasValuesDict);
            info.AddValue(sPrefix + "m_unitDict", UnitsDictionary);

            // A value is written only when its flag is set, so an unset attribute leaves no key at
            // all. The constructor applies the same ValueExists test to each key, so the two lists
            // must be changed together when an attribute is added.
            if (ValueExists(ResultAttribute.Best))
                info.AddValue(sPrefix + "m_best", m_best);
            if (ValueExists(ResultAttribute.CalculatedMass))
                info.AddValue(sPrefix + "m_calculatedMass", m_calculatedMass);
            if (ValueExists(ResultAttribute.CalculatedMz))
                info.AddValue(sPrefix + "m_calculatedMz", m_calculatedMz);
            if (ValueExists(ResultAttribute.Coverage))
                info.AddValue(sPrefix + "m_coverage", m_coverage);
            if (ValueExists(ResultAttribute.CrossScore))
                info.AddValue(sPrefix + "m_crossScore", m_crossScore);
            if (ValueExists(ResultAttribute.DoubleBondEquivalent))
                info.AddValue(sPrefix + "m_doubleBondEquivalent", m_doubleBondEquivalent);
            if (ValueExists(ResultAttribute.FragmentMatchScore))
                info.AddValue(sPrefix + "m_fragmentMatchScore", m_fragmentMatchScore);
            if (ValueExists(ResultAttribute.GeneratedMolecularFormula))
                info.AddValue(sPrefix + "m_generatedMolecularFormula", m_generatedMolecularFormula);
            if (ValueExists(ResultAttribute.ID))
                info.AddValue(sPrefix + "m_id", m_id);
            if (ValueExists(ResultAttribute.Mass))
                info.AddValue(sPrefix + "m_mass", m_mass);
            if (ValueExists(ResultAttribute.Mz))
                info.AddValue(sPrefix + "m_mz", m_mz);
            if (ValueExists(ResultAttribute.MatchScore))
                info.AddValue(sPrefix + "m_matchScore", m_matchScore);
            if (ValueExists(ResultAttribute.OverallMatchScore))
                info.AddValue(sPrefix + "m_overallMatchScore", m_overallMatchScore);
            if (ValueExists(ResultAttribute.IsotopeAbundanceMatch))
                info.AddValue(sPrefix + "m_isotopeAbundanceMatch", m_isotopeAbundanceMatch);
            if (ValueExists(ResultAttribute.IsotopeSpacingMatch))
                info.AddValue(sPrefix + "m_isotopeSpacingMatch", m_isotopeSpacingMatch);
            if (ValueExists(ResultAttribute.MassMatch))
                info.AddValue(sPrefix + "m_massMatch", m_massMatch);
            if (ValueExists(ResultAttribute.IonFormula))
                info.AddValue(sPrefix + "m_ionFormula", m_ionFormula);

            // A null list and an empty list both save as HasMsMsDetails false, with no list key,
            // and both load back as a null list.
            bool bHaveMsMsDetails = (m_msMsDetailList != null && m_msMsDetailList.Count > 0);
            info.AddValue(sPrefix + "HasMsMsDetails", bHaveMsMsDetails);
            if (bHaveMsMsDetails)
	            info.AddValue(sPrefix + "m_msMsDetailList", m_msMsDetailList);
            info.AddValue(sPrefix + "m_highlighted", m_highlighted);

            // The child ID counter is saved so that children added after loading continue
            // numbering from it rather than starting again at 1.
            info.AddValue(sPrefix + "m_lastID", m_lastID);
		}

        /// <summary>
        /// Format number written by VGetObjectData. Raising it needs a matching case in the
        /// constructor's version switch.
        /// </summary>
        readonly int m_version = 3;

		// Deserializes data
		protected Formula( SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			try
			{
                string	sPrefix = "Formula+";

                // The version is first looked up under the prefixed key. Version 0 data stores it
                // without the prefix, so a failed lookup leaves -1 and the unprefixed key is tried
                // next. That second lookup throws a SerializationException if neither key is
                // present.
                int iVersion = -1;
                try
                {
                    iVersion = info.GetInt32(sPrefix + "m_version");
                }
                catch
                {
                    //Current serialization method did hasn't version tag ...
                }

                if (iVersion < 0 )
                {
                    //Last attempt: Use old serialization method ...
                    iVersion = info.GetInt32("m_version");
                }

                // Only 0, 2 and 3 pass. Version 1 and any larger number end the load with a
                // SerializationException carrying the number.
                switch (iVersion)
                {
                    case 0:
                    case 2:
                    case 3:
                        break;
                    default:
                        throw new SerializationException("Unrecognized m_version for Formula deserialization: " + iVersion.ToString());
                }

                // Version 0 used unprefixed keys and older dictionary types. Its flags and units
                // are parked in the _V0 fields, and m_hasValues and m_unitDict are left null.
                // VerifyDeserialization and UnitsDictionary later detect the null fields and
                // convert the parked data.
                if (iVersion == 0)
                {
                    m_msMsNeedsV1ToV2Conversion = true;
                    m_mustUpdateOldHasValues = true;
                    m_mustConvertOldHasValues = true;

                    m_hasValues = null;
                    m_hasValues_V0 = (Dictionary<ResultAttribute, bool>)info.GetValue("m_hasValues", typeof(Dictionary<ResultAttribute, bool>));
                    m_unitDict = null;
                    m_unitDict_V0 = (Dictionary<DataValueType, IUnitsAndPrecision>)info.GetValue("m_unitDict", typeof(Dictionary<DataValueType, IUnitsAndPrecision>));

                    #region Restore hasValues
                    // Version 0 stored every field regardless of its flag, so these reads are
                    // unconditional. The generated formula comes from the key m_empiricalFormula.
                    m_best = info.GetBoolean("m_best");
                    m_calculatedMass = info.GetDouble("m_calculatedMass");
                    m_doubleBondEquivalent = info.GetDouble("m_doubleBondEquivalent");
                    m_fragmentMatchScore = info.GetDouble("m_fragmentMatchScore");
                    m_generatedMolecularFormula = info.GetString("m_empiricalFormula");
                    m_id = info.GetInt64("m_id");
                    m_mass = info.GetDouble("m_mass");
                    m_matchScore = info.GetDouble("m_matchScore");
                    m_overallMatchScore = info.GetDouble("m_overallMatchScore");
                    #endregion
                    #region Restore extended attributes
                    m_highlighted = info.GetBoolean("m_highlighted");
                    m_msMsDetailList = (List<IFormulaMsMsDetail>)info.GetValue("m_msMsDetailList", typeof(List<IFormulaMsMsDetail>));
                    // The child ID counter is restored so that later VAddingItem calls continue
                    // from the saved number.
                    m_lastID = info.GetInt64("m_lastID");
                    #endregion

                    #region Set non-restored hasValues
                    // These attributes did not exist in version 0 and start at 0 or empty.
                    // CalculatedMz, Coverage and Mz are not read here at all and keep their
                    // default values. Whether each one counts as set depends on the merged old
                    // flags.
                    m_isotopeAbundanceMatch = 0; // N/A
                    m_isotopeSpacingMatch = 0; // N/A
                    m_massMatch = 0; // N/A
                    m_ionFormula = string.Empty; // N/A
                    #endregion
                    #region Set defaults for new attributes, or that which used to be in MsMsDetail
                    {
                        // CrossScore may be missing from version 0 data. A failed lookup falls
                        // back to 0 instead of aborting the load.
                        try
                        {
                            m_crossScore = info.GetDouble("m_crossScore");
                        }
                        catch
                        {
                            m_crossScore = 0;
                        }
                    }
                    #endregion
                }

                // Versions 2 and 3 share the prefixed layout handled in this block.
                if (iVersion >= 1)
                {
                    m_msMsNeedsV1ToV2Conversion = false;

                    // Missing has-value entries are added for every version read here, including
                    // version 2 data saved before later attributes existed.
                    m_mustUpdateOldHasValues = true;
                    m_mustConvertOldHasValues = false;

                    m_hasValues_V0 = null;
                    // The flags must be assigned before the ValueExists checks below, because
                    // those checks decide which value keys are read.
                    m_hasValues = (ResultAttributeBoolDictionary)info.GetValue(sPrefix + "m_hasValues", typeof(ResultAttributeBoolDictionary));
                    m_unitDict_V0 = null;
                    m_unitDict = (IUnitDictionary)info.GetValue(sPrefix + "m_unitDict", typeof(IUnitDictionary));

                    #region Restore extended attributes
                    m_highlighted = info.GetBoolean(sPrefix + "m_highlighted");
                    m_lastID = info.GetInt64(sPrefix + "m_lastID");

                    m_msMsDetailList = null;
                    bool bHaveMsMsDetails = info.GetBoolean(sPrefix + "HasMsMsDetails");
                    if (bHaveMsMsDetails)
                        m_msMsDetailList = (List<IFormulaMsMsDetail>)info.GetValue(sPrefix + "m_msMsDetailList", typeof(List<IFormulaMsMsDetail>));
                    #endregion
                    #region Restore hasValues

                    // The first ValueExists call also runs VerifyDeserialization, since
                    // m_mustUpdateOldHasValues was set above. That call adds false entries for
                    // attributes the saved dictionary lacked.
                    if (ValueExists(ResultAttribute.Best))
                        m_best = info.GetBoolean(sPrefix + "m_best");
                    if (ValueExists(ResultAttribute.CalculatedMass))
                        m_calculatedMass = info.GetDouble(sPrefix + "m_calculatedMass");
                    if (ValueExists(ResultAttribute.CalculatedMz))
                        m_calculatedMz = info.GetDouble(sPrefix + "m_calculatedMz");
                    if (ValueExists(ResultAttribute.Coverage))
                        m_coverage = info.GetDouble(sPrefix + "m_coverage");
                    if (ValueExists(ResultAttribute.CrossScore))
                        m_crossScore = info.GetDouble(sPrefix + "m_crossScore");
                    if (ValueExists(ResultAttribute.DoubleBondEquivalent))
                        m_doubleBondEquivalent = info.GetDouble(sPrefix + "m_doubleBondEquivalent");
                    if (ValueExists(ResultAttribute.FragmentMatchScore))
                        m_fragmentMatchScore = info.GetDouble(sPrefix + "m_fragmentMatchScore");
                    if (ValueExists(ResultAttribute.GeneratedMolecularFormula))
                        m_generatedMolecularFormula = info.GetString(sPrefix + "m_generatedMolecularFormula");
                    if (ValueExists(ResultAttribute.ID))
                        m_id = info.GetInt64(sPrefix + "m_id");
                    if (ValueExists(ResultAttribute.Mass))
                        m_mass = info.GetDouble(sPrefix + "m_mass");
                    if (ValueExists(ResultAttribute.Mz))
                        m_mz = info.GetDouble(sPrefix + "m_mz");
                    if (ValueExists(ResultAttribute.MatchScore))
                        m_matchScore = info.GetDouble(sPrefix + "m_matchScore");
                    if (ValueExists(ResultAttribute.OverallMatchScore))
                        m_overallMatchScore = info.GetDouble(sPrefix + "m_overallMatchScore");
                    if (ValueExists(ResultAttribute.IonFormula))
                        m_ionFormula = info.GetString(sPrefix + "m_ionFormula");

                    // Version 2 saved the three match values under "...Score" key names, while
                    // version 3 uses the field names. For example, in version 2 data
                    // IsotopeAbundanceMatch is read from "Formula+m_isotopeAbundanceScore".
                    if (iVersion == 2)
                    {
                        if (ValueExists(ResultAttribute.IsotopeAbundanceMatch))
                            m_isotopeAbundanceMatch = info.GetDouble(sPrefix + "m_isotopeAbundanceScore");
                        if (ValueExists(ResultAttribute.IsotopeSpacingMatch))
                            m_isotopeSpacingMatch = info.GetDouble(sPrefix + "m_isotopeSpacingScore");
                        if (ValueExists(ResultAttribute.MassMatch))
                            m_massMatch = info.GetDouble(sPrefix + "m_massScore");
                    }
                    else
                    {
                        if (ValueExists(ResultAttribute.IsotopeAbundanceMatch))
                            m_isotopeAbundanceMatch = info.GetDouble(sPrefix + "m_isotopeAbundanceMatch");
                        if (ValueExists(ResultAttribute.IsotopeSpacingMatch))
                            m_isotopeSpacingMatch = info.GetDouble(sPrefix + "m_isotopeSpacingMatch");
                        if (ValueExists(ResultAttribute.MassMatch))
                            m_massMatch = info.GetDouble(sPrefix + "m_massMatch");
                    }
                    #endregion
                }

				#region Restore state
				// Cached and derived state is not serialized and is reset here. A MinValue
				// timestamp makes the next UpdatePrecision compare against every precision change.
				// The height totals are recomputed once OnDeserialized marks the list changed and
				// an aggregate is read.
				m_lastPrecisionUpdate = DateTime.MinValue;
				m_maxCalculatedHeight = 0;
				m_maxObservedHeight = 0;
				m_sumObservedHeight = 0;
				m_sumCalculatedHeight = 0;
				m_msMsDataSet = null; // will be recreated when someone calls IFormula.MsMsDataSet
				// Children are re-linked to this parent later, by FinalizeDeserialization, which
				// most members call before doing anything else.
				m_needsSerializationFinalization = true;
				#endregion
			}
			catch
			{
				throw;
			}
		}

        #endregion
        #region Deserialization of Child Members

        /// <summary>
        /// Runs after the whole object graph has been deserialized, when the children are usable.
        /// Marking the list changed also makes the next height aggregate read go through
        /// MakeConsistent.
        /// </summary>
        [OnDeserialized]
        void OnDeserialized(StreamingContext context)
        {
            // Force the List to re-create its dictionary upon first use
            MarkAsChanged();
        }

        /// <summary>
        /// Re-links each child by registering it for change notification. The flag is cleared only
        /// when every item was non-null and registered, so the work is retried on a later call if a
        /// problem occurs. For example, three items with one null give nFinalized 2 against Count
        /// 3, and the flag stays set. An exception is caught and ignored, which also leaves the
        /// flag set for a retry.
        /// </summary>
        private void FinalizeDeserialization()
        {
            if (m_needsSerializationFinalization)
            {
                try
                {
                    // Restore object references between child object and this parent object.
                    // This was done explicitly, since both classes have a degree of independence from one another.
                    int nFinalized = 0;
                    foreach (var item in this)
                    {
                        if (item != null)
                        {
                            RegisterItemForChangeNotification(item);
                            ++nFinalized;
                        }
                    }

                    if (nFinalized == Count)
                    {
                        m_needsSerializationFinalization = false;
                    }
                }
                catch (Exception)
                {
                }
            }
        }
        #endregion
        #endregion

        #region Constructors
        #region Construction Overloads

        /// <summary>
        /// A new instance starts with a false flag for every defined attribute and with the default
        /// units. No getter returns a value until the matching setter has run.
        /// </summary>
        public Formula()
        {
			m_lastID = 0;
			m_msMsDataSet = null;
			m_lastPrecisionUpdate = DateTime.MinValue;

			InitializeHasValuesDictionary();
			InitializeUnitDictionary();

			m_maxObservedHeight = 0;
			m_maxCalculatedHeight = 0;
			m_sumObservedHeight = 0;
			m_sumCalculatedHeight = 0;

			m_highlighted = false;
			m_msMsDetailList = null;
			m_needsSerializationFinalization = false; // since we're not deserializing, nothing needs finalizing
        }

		/// <summary>
		/// The children come from base(source). The flag and unit dictionaries are rebuilt entry by
		/// entry, so the copy can change them without touching the source. With a null source only
		/// the base runs, and HasValuesDict and UnitsDictionary create the dictionaries on first
		/// use.
		/// </summary>
		public Formula(Formula source)
			: base(source)
		{
            if (source != null)
            {
                m_hasValues = new ResultAttributeBoolDictionary();
                foreach (KeyValuePair<ResultAttribute, bool> entry in source.HasValuesDict)
                {
                    m_hasValues.Add(entry.Key, entry.Value);
                }

                m_unitDict = new UnitDictionary();
                IUnitDictionary tmpUnitDict = source.UnitsDictionary;
                foreach (KeyValuePair<DataValueType, DataUnit> unitPair in tmpUnitDict)
                {
                    m_unitDict.Add(unitPair.Key, unitPair.Value);
                }

                m_calculatedMass = source.m_calculatedMass;
                m_calculatedMz = source.m_calculatedMz;
                m_doubleBondEquivalent = source.m_doubleBondEquivalent;
                m_generatedMolecularFormula = source.m_generatedMolecularFormula;
                m_id = source.m_id;
                m_mass = source.m_mass;
                m_mz = source.m_mz;
                m_matchScore = source.m_matchScore;
                m_crossScore = source.m_crossScore;
                m_fragmentMatchScore = source.m_fragmentMatchScore;
                m_coverage = source.m_coverage;
                m_overallMatchScore = source.m_overallMatchScore;
                m_best = source.m_best;
                m_maxObservedHeight = source.m_maxObservedHeight;
                m_maxCalculatedHeight = source.m_maxCalculatedHeight;
                m_sumObservedHeight = source.m_sumObservedHeight;
                m_sumCalculatedHeight = source.m_sumCalculatedHeight;
                m_highlighted = source.m_highlighted;
                m_isotopeAbundanceMatch = source.m_isotopeAbundanceMatch;
                m_isotopeSpacingMatch = source.m_isotopeSpacingMatch;
                m_ionFormula = source.m_ionFormula;
                m_needsSerializationFinalization = source.m_needsSerializationFinalization;
                m_massMatch = source.m_massMatch;
                m_lastID = source.m_lastID;
                // Resetting the timestamp makes the copy's first UpdatePrecision recheck all
                // precisions.
                m_lastPrecisionUpdate = DateTime.MinValue;

                // Each child's ParentList is pointed at this copy rather than at the source.
                foreach (IFormulaMsDetail fIMMD in this)
                {
                    FormulaMsDetail fMMD = fIMMD as FormulaMsDetail;
                    fMMD.ParentList = this;
                }

                m_msMsDetailList = null;
                if (source.m_msMsDetailList != null)
                {
                    // The new list holds the same MS/MS detail objects as the source, so editing a
                    // detail affects both formulas, while adding to or removing from one list does
                    // not.
                    m_msMsDetailList = new List<IFormulaMsMsDetail>(source.m_msMsDetailList);
                }

                m_msMsDataSet = null;
            }
        }

		#endregion
		#region New Item Handling

		/// <summary>
		/// Called as a child is added. It gives the child the next ID and links the child to this
		/// list. For example, m_lastID 41 gives the new item ID 42. After Int64.MaxValue the
		/// counter restarts and the next ID is 1. Returning true accepts the item.
		/// </summary>
		protected override bool VAddingItem(IFormulaMsDetail item)
		{
			if (m_lastID == Int64.MaxValue)
				m_lastID = 0;

			item.ID = ++m_lastID;

			FormulaMsDetail fMMD =	item as FormulaMsDetail;
			if (fMMD != null)
				fMMD.ParentList = this;

			return true;
		}

		/// <summary>
		/// The parent link is cleared before the base handler runs, so a removed child no longer
		/// refers to this list.
		/// </summary>
		protected override void VItemRemoved(IFormulaMsDetail item)
		{
			FormulaMsDetail fMMD =	item as FormulaMsDetail;
			if (fMMD != null)
				fMMD.ParentList = null;
			
			base.VItemRemoved(item);
		}

		#endregion
        #region Consistency Methods

		/// <summary>
		/// Recomputes the four height aggregates from the children. Only items with a Height value
		/// count toward the observed figures, and only items with a CalculatedHeight value count
		/// toward the calculated ones. For example, heights of 100, 250 and one unset give a sum of
		/// 350 and a maximum of 250. The maxima start at 0, so with no items, or only negative
		/// heights, they stay 0. FinalizeDeserialization runs first so the children are linked
		/// before they are read.
		/// </summary>
		protected override void VMakeConsistent()
		{
			FinalizeDeserialization();

			IList<IFormulaMsDetail> list = this as IList<IFormulaMsDetail>;

			m_sumObservedHeight = 0;
			m_sumCalculatedHeight = 0;
			m_maxObservedHeight = 0;
			m_maxCalculatedHeight = 0;

			foreach (IFormulaMsDetail fIMD in list)
			{
				IResultAttributes fIMS = fIMD as IResultAttributes;
				if (fIMS.HasValue(ResultAttribute.Height))
				{
					double h = fIMD.Height;

					m_sumObservedHeight += h;
					if (h > m_maxObservedHeight)
						m_maxObservedHeight = h;
				}
				if (fIMS.HasValue(ResultAttribute.CalculatedHeight))
				{
					double h = fIMD.CalculatedHeight;

					m_sumCalculatedHeight += h;
					if (h > m_maxCalculatedHeight)
						m_maxCalculatedHeight = h;
				}
			}

			base.VMakeConsistent();
		}

		#region Binary Results Output

		/// <summary>
		/// Each aggregate getter calls MakeConsistent when HasChanged is set and then returns the
		/// cached field. Any add, remove or set that marks the list changed is therefore reflected
		/// on the next read.
		/// </summary>
		public double SumObservedHeight
		{
			get
			{
				FinalizeDeserialization();
				if (HasChanged)
					MakeConsistent();
				

				return m_sumObservedHeight;
			}
		}

		public double SumCalculatedHeight
		{
			get
			{
				FinalizeDeserialization();
				if (HasChanged)
					MakeConsistent();

				return m_sumCalculatedHeight;
			}
		}

		public double MaxObservedHeight
		{
			get
			{
				FinalizeDeserialization();
				if (HasChanged)
					MakeConsistent();

				return m_maxObservedHeight;
			}
		}

		public double MaxCalculatedHeight
		{
			get
			{
				FinalizeDeserialization();
				if (HasChanged)
					MakeConsistent();

				return m_maxCalculatedHeight;
			}
		}
        #endregion
        #endregion
        #endregion
        #region DataRow methods

        //The &P[i]_ID column in  the child table relates to the ID column in the parent table
        public static string NestedTableName = "MsDetailTable";


        /// <summary>
        /// Shared instance returned by IFormula.ItemAttributeDefinitions. It is used only for its
        /// attribute definitions and is never added to any list.
        /// </summary>
        [NonSerialized]
        private static FormulaMsDetail m_staticFormulaMsDetail = new FormulaMsDetail();

        [NonSerialized]
        private static List<ResultAttribute> m_staticSupportedAttrs = null;

        /// <summary>
        /// Guards the one-time build in InitializeAttributeDefinitions.
        /// </summary>
        [NonSerialized]
        private static readonly object m_threadLock = new object();

        /// <summary>
        /// Name of the non-null bool column that AddColumns appends last and FillRows fills from
        /// m_highlighted.
        /// </summary>
        public static string HilightedColName = "Highlighted";

        /// <summary>
        /// Builds the schema for formula rows and their MS detail child table, and returns the
        /// formula table's inherited key columns. With an empty tableName no formula table is made,
        /// and the children receive only the incoming keys. Otherwise the table is reused if it
        /// exists, or created with int foreign-key columns followed by the attribute columns. The
        /// children get one extra key named P{n}_ID, where n is the incoming key count, so
        /// ["P0_ID"] becomes ["P0_ID","P1_ID"].
        /// </summary>
        internal static List<DataColumn> AddTables(bool msOnly, System.Data.DataSet ds, string tableName, List<string> foreignKeys)
        {
            List<string> forKeys = new List<string>(foreignKeys);
            System.Data.DataColumn keyColumn = null;
            List<System.Data.DataColumn> foreignKeyColumns = new List<System.Data.DataColumn>();
            List<System.Data.DataColumn> foreignKeyReferences1 = new List<DataColumn>();

            //If it is the top level ie its parent isn't a table, just keep a reference to the parent
            if (tableName != string.Empty)
            {
                System.Data.DataTable dt = null;
                // For an existing table, the columns are only looked up, and its primary key is
                // left as it was set when the table was created.
                if (ds.Tables.Contains(tableName))
                {
                    System.Data.DataTable dataTable = ds.Tables[tableName];
                    foreach (string fKey in foreignKeys)
                    {
                        DataColumn tempColumn = dataTable.Columns[fKey];
                        foreignKeyColumns.Add(tempColumn);
                    }
                    keyColumn = Formula.GetKeyColumn(dataTable);
                }
                else
                {
                    dt = new System.Data.DataTable(tableName);
                    dt.Locale = CultureInfo.CurrentUICulture;
                    ds.Tables.Add(dt);
                    foreach (string fKey in foreignKeys)
                    {
                        System.Data.DataColumn fKeyDataColumn = new System.Data.DataColumn(fKey, typeof(int));
                        fKeyDataColumn.AllowDBNull = false;
                        dt.Columns.Add(fKeyDataColumn);
                        foreignKeyColumns.Add(fKeyDataColumn);
                    }

                    //Add the columns
                    keyColumn = Formula.AddColumns(msOnly, dt);
                }

                if (keyColumn != null) foreignKeyColumns.Add(keyColumn);

                // A primary key is set only on a newly created table. It consists of the parent
                // keys followed by this table's ID column.
                if (dt != null && foreignKeyColumns.Count > 0)
                {
                    DataColumn[] schemaKeys = new DataColumn[foreignKeyColumns.Count];
                    foreignKeyColumns.CopyTo(schemaKeys); //this gets the key for this parent table (either just the ID or the parent's key and this table's ID)
                    dt.PrimaryKey = schemaKeys;
                }

                //Generate the key names for the child table ie this is parent for the child
                forKeys.Add(string.Format(CultureInfo.CurrentUICulture, "P{0}_ID", foreignKeys.Count));
            }
            //Create the child table name
            foreignKeyReferences1 = FormulaMsDetail.AddTables(ds, Formula.NestedTableName, forKeys);
            //Create the relations if we added a new parent table ie chromsgram
            if (foreignKeyColumns.Count > 0 && foreignKeyReferences1 != null && foreignKeyReferences1.Count > 0)
            {
                // A relation is added once per parent table name. It links the parent keys plus
                // this table's ID to the child's key columns, and DataRelation requires both
                // arrays to be the same length.
                string relnName = string.Format(CultureInfo.CurrentUICulture, "{0}_to_{1}", tableName, Formula.NestedTableName);
                if (!ds.Relations.Contains(relnName))
                {
                    DataColumn[] keys1 = new DataColumn[foreignKeyColumns.Count];
                    foreignKeyColumns.CopyTo(keys1);
                    DataColumn[] keys2 = new DataColumn[foreignKeyReferences1.Count];
                    foreignKeyReferences1.CopyTo(keys2);
                    DataRelation relation = new DataRelation(relnName, keys1, keys2);
                    ds.Relations.Add(relation);
                }
            }

            // Only the inherited key columns are returned, so this table's own ID column is not
            // passed back to the caller.
            if (foreignKeyColumns.Count > 0 && keyColumn != null)
            {
                foreignKeyColumns.Remove(keyColumn);//if this tables key is not part of the parents then remove it
            }
            return foreignKeyColumns;//return the parent attribute columns
        }

        /// <summary>
        /// Adds one column per registered attribute, skipping MatchScore, FragmentMatchScore and
        /// Coverage when msOnly is true. Column types are limited to Int32, Int64, Double and
        /// Boolean, and any other type is stored as string. The CrossScore column is held back and
        /// added after all the others, and a non-null Highlighted column comes last. Returns the
        /// key column, or null if no key attribute exists.
        /// </summary>
        static private System.Data.DataColumn AddColumns(bool msOnly, System.Data.DataTable dt)
        {
            System.Data.DataColumn keyColumn = null;
            System.Data.DataColumn diffColumn = null;
            foreach (System.Collections.Generic.KeyValuePair<ResultAttribute, Agilent.MassSpectrometry.DataAnalysis.ResultAttributeInfo> pair in Formula.AttrDefDictionary)
            {
                Agilent.MassSpectrometry.DataAnalysis.ResultAttribute attrEnum = pair.Key;
                Agilent.MassSpectrometry.DataAnalysis.ResultAttributeInfo attrInfo = (Agilent.MassSpectrometry.DataAnalysis.ResultAttributeInfo)pair.Value;
                if (msOnly && (attrEnum == ResultAttribute.MatchScore || attrEnum == ResultAttribute.FragmentMatchScore || attrEnum == ResultAttribute.Coverage))
                    continue;

                System.Type columnType = attrInfo.Type;
                if (columnType != typeof(System.Int32) && columnType != typeof(System.Int64) && columnType != typeof(System.Double) && columnType != typeof(System.Boolean))
                {
                    columnType = typeof(string);
                }
                // A key attribute of type Int64, which is ID here, gets an Int32 column.
                if (attrInfo.IsAKey && columnType == typeof(System.Int64))
                {
                    columnType = typeof(System.Int32);
                }
                System.Data.DataColumn column = new System.Data.DataColumn(attrEnum.ToString(), columnType);
                column.AllowDBNull = true;
                if (attrInfo.IsAKey)
                {
                    column.AllowDBNull = false;
                    keyColumn = column;
                }

                if (attrEnum == Agilent.MassSpectrometry.DataAnalysis.ResultAttribute.CrossScore)
                {
                    diffColumn = column;
                }
                else
                {
                    if (dt != null) dt.Columns.Add(column);
                }
            }
            if (dt != null && diffColumn != null) dt.Columns.Add(diffColumn);

            System.Data.DataColumn ColNotified = new System.Data.DataColumn(Formula.HilightedColName, typeof(bool));
            ColNotified.AllowDBNull = false;
            dt.Columns.Add(ColNotified);

            return keyColumn;
        }

        /// <summary>
        /// Finds the column named after the key attribute in an existing table. Returns null when
        /// dt is null or the key attribute has no column.
        /// </summary>
        static private System.Data.DataColumn GetKeyColumn(System.Data.DataTable dt)
        {
            System.Data.DataColumn key = null;
            foreach (System.Collections.Generic.KeyValuePair<ResultAttribute, Agilent.MassSpectrometry.DataAnalysis.ResultAttributeInfo> pair in Formula.AttrDefDictionary)
            {
                Agilent.MassSpectrometry.DataAnalysis.ResultAttribute attrEnum = pair.Key;
                Agilent.MassSpectrometry.DataAnalysis.ResultAttributeInfo attrInfo = pair.Value;

                if (dt != null && attrInfo.IsAKey)
                {
                    key = dt.Columns[attrEnum.ToString()];
                }
            }
            return key;
        }

        /// <summary>
        /// Adds this formula's row to tableName, then has each FormulaMsDetail child add its rows
        /// to the nested table. The children receive the incoming keys plus this formula's ID under
        /// P{n}_ID. With an empty tableName no formula row is written and the children receive the
        /// incoming keys unchanged. Reading ID through Value throws ArgumentOutOfRangeException
        /// when ID has no value.
        /// </summary>
        internal void FillRows(System.Data.DataSet ds, string tableName, List<string> foreignKeys, List<Int64> foreignKeyValues)
        {
			FinalizeDeserialization();

			Int64 lastID = 0;
			//Generate the local row and table
			DataTable dt = null;
            List<string> keys = new List<string>(foreignKeys);
            List<Int64> keyValues = new List<Int64>(foreignKeyValues);

			IList<IFormulaMsDetail> list = this;

			if (tableName != string.Empty)
			{
				dt = ds.Tables[tableName];

				DataRow row = dt.NewRow();
				// Key values are written by position, so foreignKeys and foreignKeyValues must be
				// the same length and match the columns created by AddTables.
				for (int i = 0; i < foreignKeys.Count; ++i)
				{
					row[foreignKeys[i]] = foreignKeyValues[i];
				}
                List<ResultAttribute> suppAttrs = ((IResultAttributeDefinitions)this).SupportedAttributes;
                IResultAttributes iResAttributes = this;
                lastID = (Int64)iResAttributes.Value(ResultAttribute.ID);
                // Only columns that exist in the table are filled, so attributes dropped by msOnly
                // are skipped, and unset attributes leave DBNull. String columns get the display
                // text from ValueString. Other columns get RoundedValue, so the table holds values
                // at display precision.
                foreach (ResultAttribute attrEnum in suppAttrs)
				{
					string sColumnName = attrEnum.ToString();
					if (dt.Columns.Contains(sColumnName))
					{
						Type columnType = dt.Columns[sColumnName].DataType;
						if (iResAttributes.HasValue(attrEnum))
						{
							if (columnType == typeof(System.String))
							{
								row[sColumnName] = iResAttributes.ValueString(attrEnum);
							}
							else
							{
								row[sColumnName] = iResAttributes.RoundedValue(attrEnum);
							}
						}
					}
				}
                row[Formula.HilightedColName] = this.m_highlighted;
				dt.Rows.Add(row);

				//Create the foreign keys for the MsDetails of this CompoundBase
				keys.Add(string.Format(CultureInfo.CurrentUICulture, "P{0}_ID", foreignKeys.Count));
				// This formula's ID becomes the last key value for each of its children's rows.
				keyValues.Add(lastID);
			}
			//Call out to members
			foreach (IFormulaMsDetail fMMD in list)
			{
				// Children that are not FormulaMsDetail write no rows.
				FormulaMsDetail mMD = fMMD as FormulaMsDetail;
				if (mMD != null)
				{
					mMD.FillRows(ds, Formula.NestedTableName, keys, keyValues);
				}
			}
        }

        #endregion
        #region IFormula Members

        /// <summary>
        /// The magnitude of RelativeDifference. It throws in the same cases as RelativeDifference,
        /// and a NaN result stays NaN.
        /// </summary>
        double IFormula.AbsoluteRelativeDifference
		{
			get
			{
				FinalizeDeserialization();

				return Math.Abs(((IFormula)this).RelativeDifference);
			}
		}

		/// <summary>
		/// Like the other stored attributes, Best is read through HasValuesDict. An unset value
		/// throws InvalidOperationException with a resource message, and the setter marks the value
		/// as set and flags the list changed.
		/// </summary>
		bool IFormula.Best
		{
			get
			{
				FinalizeDeserialization();

				if (!HasValuesDict[ResultAttribute.Best])
				{
					throw new InvalidOperationException(BaseUtilities.GetResourceString("Cannot_Return_Value_For_Best", true));
				}
				return m_best;
			}
			set
			{
				m_best = value;
				HasValuesDict[ResultAttribute.Best] = true;
				MarkAsChanged();
			}
		}

		double IFormula.CalculatedMass
		{
			get
			{
				FinalizeDeserialization();

				if (!HasValuesDict[ResultAttribute.CalculatedMass])
				{
					throw new InvalidOperationException(BaseUtilities.GetResourceString("No_Value_Set_For_CalculatedMass", true));
				}
				return m_calculatedMass;
			}
			set
			{
				m_calculatedMass = value;
				HasValuesDict[ResultAttribute.CalculatedMass] = true;
				MarkAsChanged();
			}
		}

		double IFormula.CalculatedMz
		{
			get
			{
				FinalizeDeserialization();

				if (!HasValuesDict[ResultAttribute.CalculatedMz])
				{
					throw new InvalidOperationException(BaseUtilities.GetResourceString("No_Value_Set_For_CalculatedMz", true));
				}
				return m_calculatedMz;
			}
			set
			{
				m_calculatedMz = value;
				HasValuesDict[ResultAttribute.CalculatedMz] = true;
				MarkAsChanged();
			}
		}

		/// <summary>
		/// Deserialization is finished first so the copy is made from a fully linked source.
		/// </summary>
		IFormula IFormula.Clone()
		{
			FinalizeDeserialization();

			return new Formula(this);
		}

		double IFormula.DoubleBondEquivalent
		{
			get
			{
				FinalizeDeserialization();

				if (!HasValuesDict[ResultAttribute.DoubleBondEquivalent])
				{
					throw new InvalidOperationException(BaseUtilities.GetResourceString("No_Value_Set_For_DoubleBondEquivalent", true));
				}
				return m_doubleBondEquivalent;
			}
			set
			{
				m_doubleBondEquivalent = value;
				HasValuesDict[ResultAttribute.DoubleBondEquivalent] = true;
				MarkAsChanged();
			}
		}

		string IFormula.IonFormula
		{
			get
			{
				FinalizeDeserialization();

				if (!HasValuesDict[ResultAttribute.IonFormula])
				{
					throw new InvalidOperationException(BaseUtilities.GetResourceString("No_Value_Set_For_IonFormula", true));
				}
				return m_ionFormula;
			}
			set
			{
				// The stored value is whatever Molecule.SpacedFormula returns, not the input as
				// given. Later reads and exports see that form.
				m_ionFormula = Molecule.SpacedFormula(value);
				HasValuesDict[ResultAttribute.IonFormula] = true;
				MarkAsChanged();
			}
		}

		string IFormula.MolecularFormula
		{
			get
			{
				FinalizeDeserialization();

				if (!HasValuesDict[ResultAttribute.GeneratedMolecularFormula])
				{
					throw new InvalidOperationException(BaseUtilities.GetResourceString("No_Value_Set_For_MolecularFormula", true));
				}
				return m_generatedMolecularFormula;
			}

			set
			{
				m_generatedMolecularFormula = Molecule.SpacedFormula(value);
				HasValuesDict[ResultAttribute.GeneratedMolecularFormula] = true;
				MarkAsChanged();
			}
		}

		/// <summary>
		/// Passes the stored generated formula to the species to get that species' formula. Throws
		/// InvalidOperationException when no generated formula is set.
		/// </summary>
		string IFormula.MolecularFormulaOfSpecies(ISpeciesDefinition species)
		{
			FinalizeDeserialization();

			if (((IResultAttributes)this).HasValue(ResultAttribute.GeneratedMolecularFormula))
			{
				return species.MolecularFormula(m_generatedMolecularFormula);
			}
			else
			{
				throw new InvalidOperationException(BaseUtilities.GetResourceString("No_Value_Set_For_MolecularFormulaOfSpecies", true));
			}
		}

		double IFormula.Coverage
		{
			get
			{
				FinalizeDeserialization();

				if (!HasValuesDict[ResultAttribute.Coverage])
				{
					throw new InvalidOperationException(BaseUtilities.GetResourceString("No_Value_Set_For_Coverage", true));
				}
				return m_coverage;
			}
			set
			{
				m_coverage = value;
				HasValuesDict[ResultAttribute.Coverage] = true;
				// The setters for Coverage, FragmentMatchScore, CrossSpeciesScore,
				// OverallMatchScore and MsMsDetails also drop the cached MS/MS DataSet, so the
				// next read rebuilds it.
				m_msMsDataSet = null; // flush the cache - will be recreated when someone calls IFormula.MsMsDataSet
				MarkAsChanged();
			}
		}

		double IFormula.FragmentMatchScore
		{
			get
			{
				FinalizeDeserialization();

				if (!HasValuesDict[ResultAttribute.FragmentMatchScore])
				{
					throw new InvalidOperationException(BaseUtilities.GetResourceString("No_Value_Set_For_FragmentMatchScore", true));
				}
				return m_fragmentMatchScore;
			}
			set
			{
				m_fragmentMatchScore = value;
				HasValuesDict[ResultAttribute.FragmentMatchScore] = true;
				m_msMsDataSet = null; // flush the cache - will be recreated when someone calls IFormula.MsMsDataSet
				MarkAsChanged();
			}
		}

		double IFormula.CrossSpeciesScore
		{
			get
			{
				FinalizeDeserialization();

				if (!HasValuesDict[ResultAttribute.CrossScore])
				{
					throw new InvalidOperationException(BaseUtilities.GetResourceString("No_Value_Set_For_CrossSpeciesScore", true));
				}
				return m_crossScore;
			}
			set
			{
				m_crossScore = value;
				HasValuesDict[ResultAttribute.CrossScore] = true;
				m_msMsDataSet = null; // flush the cache - will be recreated when someone calls IFormula.MsMsDataSet
				MarkAsChanged();
			}
		}

		/// <summary>
		/// Searches the children one by one and returns the first whose ID equals id, or null. The
		/// int argument widens to long for the comparison, so IDs above int range cannot be
		/// matched.
		/// </summary>
		IFormulaMsDetail IFormula.GetById(int id)
		{
			FinalizeDeserialization();

			foreach (IFormulaMsDetail fIMD in this)
			{
				if (fIMD.ID == id)
					return fIMD;
			}
			return null;
		}

        /// <summary>
        /// The Highlighted setter changes only the field, with no flag and no MarkAsChanged call.
        /// The value is serialized directly and exported as the Highlighted column.
        /// </summary>
        bool IFormula.Highlighted
        {
            get
            {
                FinalizeDeserialization();

                return this.m_highlighted;
            }
            set
            {
                this.m_highlighted = value;
            }
        }

        long IFormula.ID
		{
			get
			{
				FinalizeDeserialization();

				if (!HasValuesDict[ResultAttribute.ID])
				{
					throw new InvalidOperationException(BaseUtilities.GetResourceString("No_Value_Set_For_ID", true));
				}
				return m_id;
			}
			set
			{
				m_id = value;
				HasValuesDict[ResultAttribute.ID] = true;
				MarkAsChanged();
			}
		}

		/// <summary>
		/// Returns the shared static FormulaMsDetail, whatever children this list holds.
		/// </summary>
		IResultAttributeDefinitions IFormula.ItemAttributeDefinitions
		{
			get 
			{
				FinalizeDeserialization();

				return m_staticFormulaMsDetail;
			}
		}

		/// <summary>
		/// This list acts as its own attribute definitions.
		/// </summary>
		IResultAttributeDefinitions IFormula.ListAttributeDefinitions
		{
			get 
			{
				FinalizeDeserialization();

				return this; 
			}
		}

		/// <summary>
		/// Computed on each read from Mass and CalculatedMass. HasValue requires both to be set and
		/// to lie within 1 of each other. The sign follows the configured mass-error convention.
		/// For example, calculated 180.0634 and observed 180.0650 give -1.6 under
		/// CalculatedMinusObserved and 1.6 under ObservedMinusCalculated. Any other setting returns
		/// NaN.
		/// </summary>
		double IFormula.Difference
		{
			get
			{
				FinalizeDeserialization();

				const double ANGSTROM = 1000;	// Convert to milli-AMU

				if (!((IResultAttributes)this).HasValue(ResultAttribute.Difference))
				{
					throw new InvalidOperationException(BaseUtilities.GetResourceString("Cannot_Return_Value_For_Difference", true));
				}
                MassErrorCalculation massErrorCalcConfig = MassErrorCalcConfig.GetMassErrorCalConfig();
                if (massErrorCalcConfig == MassErrorCalculation.CalculatedMinusObserved)
                {
                    return (m_calculatedMass - m_mass) * ANGSTROM;
                }
				else if (massErrorCalcConfig == MassErrorCalculation.ObservedMinusCalculated)
				{
					return (m_mass - m_calculatedMass) * ANGSTROM;
				}
				return double.NaN;
			}

		}

		/// <summary>
		/// The divisor is the mass being subtracted. With calculated 180.0634 and observed 180.0650
		/// under CalculatedMinusObserved, the result is 1e6 × (-0.0016) / 180.0650, about -8.89
		/// ppm. A zero divisor or an unknown convention returns NaN.
		/// </summary>
		double IFormula.RelativeDifference
		{
			get
			{
				FinalizeDeserialization();

				const double PPM = 1000000;	// To convert to ppm

				if (!((IResultAttributes)this).HasValue(ResultAttribute.RelativeDifference))
				{
					throw new InvalidOperationException(BaseUtilities.GetResourceString("No_Value_Set_For_ObservedAndCalculatedMass", true));
				}
				MassErrorCalculation massErrorCalcConfig = MassErrorCalcConfig.GetMassErrorCalConfig();
				if (massErrorCalcConfig == MassErrorCalculation.CalculatedMinusObserved && (m_mass != 0))
				{
					return PPM * (m_calculatedMass - m_mass) / m_mass;
				}
				else if (massErrorCalcConfig == MassErrorCalculation.ObservedMinusCalculated && (m_calculatedMass != 0))
                {
					return PPM * (m_mass - m_calculatedMass) / m_calculatedMass;
				}
				return double.NaN;
			}
		}

		double IFormula.IsotopeAbundanceMatch
		{
			get
			{
				FinalizeDeserialization();

				if (!HasValuesDict[ResultAttribute.IsotopeAbundanceMatch])
				{
					throw new InvalidOperationException(BaseUtilities.GetResourceString("No_Value_Set_For_IsotopeAbundanceMatch", true));
				}
				return m_isotopeAbundanceMatch;
			}
			set
			{
				m_isotopeAbundanceMatch = value;
				HasValuesDict[ResultAttribute.IsotopeAbundanceMatch] = true;
				MarkAsChanged();
			}
		}

		double IFormula.IsotopeSpacingMatch
		{
			get
			{
				FinalizeDeserialization();

				if (!HasValuesDict[ResultAttribute.IsotopeSpacingMatch])
				{
					throw new InvalidOperationException(BaseUtilities.GetResourceString("No_Value_Set_For_IsotopeSpacingMatch", true));
				}
				return m_isotopeSpacingMatch;
			}
			set
			{
				m_isotopeSpacingMatch = value;
				HasValuesDict[ResultAttribute.IsotopeSpacingMatch] = true;
				MarkAsChanged();
			}
		}

		double IFormula.MassMatch
		{
			get
			{
				FinalizeDeserialization();

				if (!HasValuesDict[ResultAttribute.MassMatch])
				{
					throw new InvalidOperationException(BaseUtilities.GetResourceString("No_Value_Set_For_MassMatch", true));
				}
				return m_massMatch;
			}
			set
			{
				m_massMatch = value;
				HasValuesDict[ResultAttribute.MassMatch] = true;
				MarkAsChanged();
			}
		}

		/// <summary>
		/// The getter hands out the stored list itself. Changes made through it neither mark the
		/// formula changed nor flush the DataSet cache.
		/// </summary>
		List<IFormulaMsMsDetail> IFormula.MsMsDetails
		{
			get
			{
				FinalizeDeserialization();

				return m_msMsDetailList;
			}
			set
			{
				m_msMsDetailList = value;
				m_msMsDataSet = null; // flush the cache - will be recreated when someone calls IFormula.MsMsDataSet
				m_msMsNeedsV1ToV2Conversion = false;
				MarkAsChanged();
			}
		}

		/// <summary>
		/// Built on first read with a single FormulaMsMsDetail table, then cached until a setter,
		/// precision update or unit conversion clears it. Details that are not FormulaMsMsDetail
		/// add no rows. Callers receive the cached object itself.
		/// </summary>
		DataSet IFormula.MsMsDataSet
		{
			get
			{
				FinalizeDeserialization();

				if (m_msMsDataSet == null)
				{
					m_msMsDataSet = new DataSet("MS/MS Formula Details");
					m_msMsDataSet.Locale = CultureInfo.CurrentUICulture;

					FormulaMsMsDetail.AddTable(m_msMsDataSet, "FormulaMsMsDetail");
					DataTable dt = m_msMsDataSet.Tables["FormulaMsMsDetail"];
					if (m_msMsDetailList != null)
					{
						foreach (IFormulaMsMsDetail temp in m_msMsDetailList)
						{
							FormulaMsMsDetail formulaMsmsDetail = temp as FormulaMsMsDetail;
							if (formulaMsmsDetail != null)
							{
								formulaMsmsDetail.FillRows(dt);
							}
						}
					}
				}
				return m_msMsDataSet;
			}
		}

		double IFormula.Mass
		{
			get
			{
				FinalizeDeserialization();

				if (!HasValuesDict[ResultAttribute.Mass])
				{
					throw new InvalidOperationException(BaseUtilities.GetResourceString("No_Value_Set_For_Mass", true));
				}
				return m_mass;
			}
			set
			{
				m_mass = value;
				HasValuesDict[ResultAttribute.Mass] = true;
				MarkAsChanged();
			}
		}

		double IFormula.Mz
		{
			get
			{
				FinalizeDeserialization();

				if (!HasValuesDict[ResultAttribute.Mz])
				{
					throw new InvalidOperationException(BaseUtilities.GetResourceString("No_Value_Set_For_Mz", true));
				}
				return m_mz;
			}
			set
			{
				m_mz = value;
				HasValuesDict[ResultAttribute.Mz] = true;
				MarkAsChanged();
			}
		}

		double IFormula.OverallMatchScore
		{
			get
			{
				FinalizeDeserialization();

				if (!HasValuesDict[ResultAttribute.OverallMatchScore])
				{
					throw new InvalidOperationException(BaseUtilities.GetResourceString("No_Value_Set_For_OverallMatchScore", true));
				}
				return m_overallMatchScore;
			}
			set
			{
				m_overallMatchScore = value;
				HasValuesDict[ResultAttribute.OverallMatchScore] = true;
				m_msMsDataSet = null; // flush the cache - will be recreated when someone calls IFormula.MsMsDataSet
				MarkAsChanged();
			}
		}

		double IFormula.MatchScore
		{
			get
			{
				FinalizeDeserialization();

				if (!HasValuesDict[ResultAttribute.MatchScore])
				{
					throw new InvalidOperationException(BaseUtilities.GetResourceString("No_Value_Set_For_MatchScore", true));
				}
				return m_matchScore;
			}
			set
			{
				m_matchScore = value;
				HasValuesDict[ResultAttribute.MatchScore] = true;
				MarkAsChanged();
			}
		}

		/// <summary>
		/// Returns null when no unit is recorded for dvType. Otherwise returns a new DvTypeAndUnits
		/// pairing the type with its current unit.
		/// </summary>
		IUnitsAndPrecision IFormula.UnitsAndPrecision(DataValueType dvType)
		{
			FinalizeDeserialization();

			if (!UnitsDictionary.ContainsKey(dvType))
			{
				return null;
			}
			return new DvTypeAndUnits(dvType, UnitsDictionary[dvType]);
		}

		#endregion
        #region IPlotItemAnnotation Members

        /// <summary>
        /// With None, the symbol list under the key is cleared. With All and at least one child,
        /// one unfilled, centred rectangle is added for each child that has a CalculatedHeight. Any
        /// other selection changes nothing.
        /// </summary>
        void IPlotItemAnnotation.SetPlotAnnotations(IPlotPreferences preferences, string annotationListKey, ItemsToAnnotate whichItems, System.Drawing.Color annotationColor)
        {
			FinalizeDeserialization();

			if (whichItems == ItemsToAnnotate.None)
			{
				preferences.SetPlotSymbolList(annotationListKey, null);
			}
			else if (whichItems == ItemsToAnnotate.All)
			{
                IList<IFormulaMsDetail> list = this as IList<IFormulaMsDetail>;
				if (list.Count > 0)
				{
					// An existing list stored under the key is appended to, not replaced. If the
					// stored value is not a List<IPlotSymbol>, a new list is started.
					List<IPlotSymbol> symbolList = preferences.GetPlotSymbolList(annotationListKey) as List<IPlotSymbol>;

					if (symbolList == null)
					{
						symbolList = new List<IPlotSymbol>();
					}

					// The width comes from the first child's m/z as 0.15 + mz × 0.0001. It is
					// capped at 0.45 times the gap to the second child's CalculatedMz, so
					// neighbouring centred rectangles keep a space between them. For example, mz
					// 500 gives 0.2, and a second child at 500.3 caps the width at 0.135. With no
					// m/z on the first child, mz stays 0 and the width is 0.15.
					double mz = 0;

					IResultAttributes fIMS = list[0] as IResultAttributes;
					if (fIMS.HasValue(ResultAttribute.CalculatedMz))
					{
						mz = list[0].CalculatedMz;
					}
					else if (fIMS.HasValue(ResultAttribute.Mz))
					{
						mz = list[0].Mz;
					}

					double width = 0.15 + mz * 0.0001;

					if (list.Count > 1)
					{
						IResultAttributes fIMS2 = list[1] as IResultAttributes;
						if (fIMS2.HasValue(ResultAttribute.CalculatedMz))
						{
							double mz2 = list[1].CalculatedMz;
							if (width > 0.45 * (mz2 - mz))
							{
								width = 0.45 * (mz2 - mz);
							}
						}
					}

					foreach (IFormulaMsDetail fIMD in list)
					{
						fIMS = fIMD as IResultAttributes;
						if (fIMS.HasValue(ResultAttribute.CalculatedHeight))
						{
							double height = fIMD.CalculatedHeight;

							IPlotSymbol symbol = new PlotSymbol();
							symbol.Color = annotationColor;
							symbol.Height = height;
							symbol.KeepVisibleY = false;
							symbol.Symbol = AnnotationSymbol.Rectangle;
							symbol.SymbolCentered = true;
							symbol.SymbolFillled = false;
							symbol.Width = width;
							symbol.XCoordinate = fIMD.CalculatedMz;
							// The Y coordinate is half the height, so a centred rectangle spans
							// from 0 up to the height.
							symbol.YCoordinate = height / 2;

							symbolList.Add(symbol);
						}
					}

					preferences.SetPlotSymbolList(annotationListKey, symbolList);
				}
			}
        }

        #endregion

        #region Private Data

        /// <summary>
        /// One flag per attribute recording whether it holds a value. It is null only between a
        /// version 0 load and the first VerifyDeserialization.
        /// </summary>
        private ResultAttributeBoolDictionary m_hasValues;
        private bool m_best;
        private double m_calculatedMass;
        private double m_coverage;
        private double m_crossScore;
        private double m_doubleBondEquivalent;
        private double m_fragmentMatchScore;
        private string m_generatedMolecularFormula;
        private long m_id;
        private double m_mass;
        private double m_matchScore;
        private double m_overallMatchScore;
        private double m_isotopeAbundanceMatch;
        private double m_isotopeSpacingMatch;
        private double m_massMatch;
        private string m_ionFormula;
        private double m_calculatedMz;
        private double m_mz;
        private bool m_highlighted;
        private List<IFormulaMsMsDetail> m_msMsDetailList;
        /// <summary>
        /// The highest child ID handed out by VAddingItem. It is copied by the copy constructor and
        /// serialized.
        /// </summary>
        private long m_lastID;
        /// <summary>
        /// Time of the last precision refresh. MinValue forces a full check on the next
        /// UpdatePrecision.
        /// </summary>
        private DateTime m_lastPrecisionUpdate;
        /// <summary>
        /// The four height aggregates are valid only after VMakeConsistent has run.
        /// </summary>
        private double m_sumObservedHeight;
        private double m_sumCalculatedHeight;
        private double m_maxObservedHeight;
        private double m_maxCalculatedHeight;
        /// <summary>
        /// Cached MS/MS table. Null means it is rebuilt on the next read.
        /// </summary>
        private DataSet m_msMsDataSet;
        private bool m_msMsNeedsV1ToV2Conversion;
        /// <summary>
        /// Set by the deserializing constructor. VerifyDeserialization adds the missing flags and
        /// then clears it.
        /// </summary>
        private bool m_mustUpdateOldHasValues;
        private bool m_mustConvertOldHasValues;
        /// <summary>
        /// Version 0 flags waiting for VerifyDeserialization to merge them into m_hasValues.
        /// </summary>
        private Dictionary<ResultAttribute, bool> m_hasValues_V0;
        /// <summary>
        /// True from deserialization until every child has been registered with this parent.
        /// </summary>
        private bool m_needsSerializationFinalization;

		#endregion

		#region IConvertibleValueContainer Members

		/// <summary>
		/// Asks each child, then each MS/MS detail, to update its precision. If none reports a
		/// change, it checks whether the precision library changed after the last refresh, and then
		/// looks for the first own attribute whose type and current unit changed. Any change
		/// records the current time and drops the MS/MS DataSet cache.
		/// </summary>
		bool IConvertibleValueContainer.UpdatePrecision()
		{
			FinalizeDeserialization();

			IList<IFormulaMsDetail> list = this as IList<IFormulaMsDetail>;
			bool retVal = false;

			foreach (IFormulaMsDetail cvc in list)
			{
                IConvertibleValueContainer icvc = (IConvertibleValueContainer) cvc;
				retVal |= icvc.UpdatePrecision();
			}

            if (m_msMsDetailList != null)
            {
                foreach (IFormulaMsMsDetail cvc in m_msMsDetailList)
                {
                    IConvertibleValueContainer icvc = (IConvertibleValueContainer) cvc;
                    retVal |= icvc.UpdatePrecision();
                }
            }

			// Have precisions changed since the last check?
			if (!retVal)
			{
				// If nothing in the library changed after the last refresh, the per-attribute loop
				// is skipped.
				int comparison = DateTime.Compare(m_lastPrecisionUpdate, PrecisionLibrary.LastChangeOfAny);
				if (comparison < 0)
				{
					DateTime lastCheck = m_lastPrecisionUpdate;

					// Check all of my attributes.
					List<ResultAttribute> thisAttrs = ((IResultAttributeDefinitions)this).SupportedAttributes;
					foreach (ResultAttribute attrEnum in thisAttrs)
					{
						DataValueType dvt = this.AttributeDataValueType(attrEnum);
						DataUnit unit = this.CurrentUnit(dvt);

						comparison = DateTime.Compare(lastCheck, PrecisionLibrary.LastChange(dvt, unit));
						if (comparison < 0)
						{
							retVal = true;
							MarkAsChanged();
							break;
						}
					}
				}
			}
			if (retVal)
			{
				m_lastPrecisionUpdate = DateTime.Now;
				m_msMsDataSet = null; // flush the cache - will be recreated when someone calls IFormula.MsMsDataSet
			}

			return retVal;
		}

		/// <summary>
		/// Converts the children and MS/MS details first, then this formula's own values. Only
		/// PressureUnits entries in the unit dictionary get past both filters below, and the
		/// defaults set by InitializeUnitDictionary contain no such entry.
		/// </summary>
		bool IConvertibleValueContainer.ConvertUnits(IPSetUnits units, IUnitsConverter converter)
		{
			FinalizeDeserialization();

			IList<IFormulaMsDetail> list = this as IList<IFormulaMsDetail>;
			bool retVal = false;

			foreach (IFormulaMsDetail cvc in list)
			{
                IConvertibleValueContainer icvc = (IConvertibleValueContainer)cvc;
				retVal |= icvc.ConvertUnits(units, converter);
			}

            if (m_msMsDetailList != null)
            {
                foreach (IFormulaMsMsDetail cvc in m_msMsDetailList)
                {
                    IConvertibleValueContainer icvc = (IConvertibleValueContainer)cvc;
                    retVal |= icvc.ConvertUnits(units, converter);
                }
            }

			IUnitDictionary unitDictionary = UnitsDictionary;

			foreach (KeyValuePair<DataValueType, DataUnit> pair in unitDictionary)
			{
				DataValueType dvType = pair.Key;
				#region Ignore UnitTypes that are not to be converted
				if (dvType != DataValueType.PressureUnits &&
                    dvType != DataValueType.ElutionTime)
                    continue;
				if (dvType == DataValueType.ElutionTime)
                    continue;
				#endregion

				DataUnit oldUnit = pair.Value;
				DataUnit newUnit = units.GetUnits(dvType);
				// Conversion happens only when both units are known and they differ. Each valued
				// attribute of that DataValueType is converted and written back through
				// SetValueForAttribute. The new unit is then recorded, the cache is dropped, and
				// the formula is marked changed.
				if (oldUnit != DataUnit.Uninitialized &&
					newUnit != DataUnit.Uninitialized &&
					newUnit != oldUnit)
				{
					bool needToUpdatePrecision = false;
                    ResultAttributeBoolDictionary hasValuesDictionary = HasValuesDict;
					foreach (KeyValuePair<ResultAttribute, ResultAttributeInfo> pair2 in
						AttrDefDictionary) // static
					{
						ResultAttribute attrEnum = pair2.Key;
						ResultAttributeInfo attrInfo =
							(ResultAttributeInfo)pair2.Value;
                        DataValueType attrDVType = attrInfo.DataValueType;
                        if (attrDVType == dvType)
                        {
                            bool hasVal = hasValuesDictionary[attrEnum];
                            // NaN HACK -- Don't convert NaN stored in the formula base's retention time tolerance
                            // and relative retention time tolerance dependent on interevent time
                            if (hasVal &&
                                    (oldUnit != newUnit) &&
                                    (dvType != DataValueType.ElutionTime))
                            {
                                needToUpdatePrecision = true;
                                object value = ((IResultAttributes)this).Value(attrEnum);
                                object value2 = value;
                                if (attrInfo.Type == typeof(double))
                                {
                                    double doubleValue = (double)value;
                                    double convertedValue =
                                            converter.Convert(oldUnit, newUnit, doubleValue);
                                    value2 = convertedValue;
                                }
                                else if (attrInfo.Type == typeof(int))
                                {
                                    Int64 intValue = ((System.Int32)value);
                                    Int64 convertedValue =
                                            converter.Convert(oldUnit, newUnit, intValue);
                                    value2 = convertedValue;
                                }
                                SetValueForAttribute(value2, attrEnum);
                            }
                        }
					}

					#region If I changed, update my record of the current DataUnit
				if (needToUpdatePrecision || (oldUnit != newUnit))
				{
					unitDictionary[dvType] = newUnit;
					retVal = true;
                    m_msMsDataSet = null; // flush the cache - will be recreated when someone calls IFormula.MsMsDataSet
                    MarkAsChanged();
				}
					#endregion
				}
			}

			return retVal;
		}

		#endregion

		#region IResultAttributeDefinitions members

		/// <summary>
		/// All IResultAttributeDefinitions members forward to the shared table, so the answers do
		/// not depend on this instance's values.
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

        List<ResultAttribute> IResultAttributeDefinitions.SupportedAttributes
        {
            get { return AttrDefInterface.SupportedAttributes; }
        }

        /// <summary>
        /// Gives the definitions for the child level: the first child if there is one, or a new
        /// FormulaMsDetail when the list is empty. The as cast yields null if that child does not
        /// implement IResultAttributeDefinitions.
        /// </summary>
        IResultAttributeDefinitions IResultAttributeDefinitions.NextLevel
        {
            get 
            {
                if (Count > 0)
                {
                    return this[0] as IResultAttributeDefinitions;
                }
                return new FormulaMsDetail();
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

		#region ICloneable Members

		object ICloneable.Clone()
		{
			FinalizeDeserialization();

			return new Formula(this);
		}

		#endregion

		#region IResultAttributes Members

		/// <summary>
		/// Clears every flag except those of the three derived differences. Those differences
		/// follow Mass and CalculatedMass and become unavailable once both are cleared. The field
		/// values themselves are left in place.
		/// </summary>
		void IResultAttributes.ClearAllValues()
		{
			VerifyDeserialization( );

			// Predefined attributes
			foreach (KeyValuePair<ResultAttribute, bool> hasItem in m_hasValues)
			{
				switch (hasItem.Key)
				{
					case ResultAttribute.Difference:
					case ResultAttribute.RelativeDifference:
							// Derived - value is valid if m_mass && m_calculatedMass have values.
							break;
					default:
					{
							if (hasItem.Key != ResultAttribute.AbsoluteRelativeDifference)
							{
								m_hasValues[hasItem.Key] = false;
							}
						}
						break;
				} // switch
			} // for
		}

		/// <summary>
		/// Unknown attributes and the three derived differences are ignored. Clearing Mass or
		/// CalculatedMass is what makes the differences unavailable.
		/// </summary>
		void IResultAttributes.ClearValues(ResultAttribute attribute)
		{
			VerifyDeserialization( );

			if (m_hasValues.ContainsKey(attribute) &&
				(attribute != ResultAttribute.Difference) &&
				(attribute != ResultAttribute.RelativeDifference) &&
				(attribute != ResultAttribute.AbsoluteRelativeDifference))
			{
				m_hasValues[attribute] = false;
			}
		}

		/// <summary>
		/// For the derived differences, the check is made on each call. For example, 180.0634 and
		/// 181.2 differ by 1.1366, so HasValue is false and reading Difference throws.
		/// </summary>
		bool IResultAttributes.HasValue(ResultAttribute attribute)
		{
			VerifyDeserialization( );

			switch (attribute)
			{
				case ResultAttribute.Difference:
				case ResultAttribute.RelativeDifference:
				case ResultAttribute.AbsoluteRelativeDifference:
				{
					// value is valid if m_mass && m_calculatedMass have values and differ by no more than 1
					bool hasVal = m_hasValues[ResultAttribute.CalculatedMass] && m_hasValues[ResultAttribute.Mass];
					if (hasVal && Math.Abs(m_calculatedMass - m_mass) > 1)
						hasVal = false;
					return hasVal;
				}
				default:
					return (m_hasValues.ContainsKey(attribute) && m_hasValues[attribute]);
			}
		}

		/// <summary>
		/// Throws ArgumentOutOfRangeException when the attribute is unsupported or unset. Bool,
		/// string and DataUnit values are returned as they are. Numbers are rounded by formatting
		/// them through ValueString and parsing the text back with the invariant culture, so the
		/// result matches display precision. Any other type gives null.
		/// </summary>
		object IResultAttributes.RoundedValue(ResultAttribute attribute)
		{
			VerifyDeserialization( );

			ResultAttributeInfo attrInfo = ValidateHasValue(attribute);
			if (attrInfo.Type == typeof(bool) ||
				attrInfo.Type == typeof(string) ||
				attrInfo.Type == typeof(DataUnit)
				)
			{
				return ((IResultAttributes)this).Value(attribute);
			}
			else
			{
				string svalue = ((IResultAttributes)this).ValueString(attribute);
				object retVal = null;
				if (attrInfo.Type == typeof(double))
				{
					double dvalue = System.Convert.ToDouble(svalue,
						System.Globalization.CultureInfo.InvariantCulture);
					retVal = dvalue;
				}
				else if (attrInfo.Type == typeof(int))
				{
					int ivalue = System.Convert.ToInt32(svalue,
						System.Globalization.CultureInfo.InvariantCulture);
					retVal = ivalue;
				}
				else if (attrInfo.Type == typeof(Int64))
				{
					Int64 ivalue = System.Convert.ToInt64(svalue,
						System.Globalization.CultureInfo.InvariantCulture);
					retVal = ivalue;
				}
				else
				{
					retVal = null;
				}
				return retVal;
			}
		}

		IUnitsAndPrecision IResultAttributes.UnitsAndPrecision(DataValueType dvType)
		{
			return ((IFormula)this).UnitsAndPrecision(dvType);
		}

		/// <summary>
		/// ValidateHasValue throws first for an unsupported or unset attribute. The three
		/// differences are computed, and each stored attribute returns its boxed field. The final
		/// null covers attributes outside this switch.
		/// </summary>
		object IResultAttributes.Value(ResultAttribute attribute)
		{
			ResultAttributeInfo attrInfo = ValidateHasValue(attribute);

			switch (attribute)
			{
				case ResultAttribute.AbsoluteRelativeDifference: // abs of relative
					return ((IFormula)this).AbsoluteRelativeDifference;
				case ResultAttribute.Coverage:
					return m_coverage;				
				case ResultAttribute.CalculatedMass:
					return m_calculatedMass;				
				case ResultAttribute.CalculatedMz:
					return m_calculatedMz;				
				case ResultAttribute.CrossScore:
					return m_crossScore;
				case ResultAttribute.Difference:
					return ((IFormula)this).Difference;				
				case ResultAttribute.RelativeDifference:
					return ((IFormula)this).RelativeDifference;				
				case ResultAttribute.DoubleBondEquivalent:
					return m_doubleBondEquivalent;				
				case ResultAttribute.IonFormula:
					return m_ionFormula;				
				case ResultAttribute.GeneratedMolecularFormula:
					return m_generatedMolecularFormula;				
				case ResultAttribute.FragmentMatchScore:
					return m_fragmentMatchScore;				
				case ResultAttribute.ID:
					return m_id;				
				case ResultAttribute.IsotopeAbundanceMatch:
					return m_isotopeAbundanceMatch;
				case ResultAttribute.IsotopeSpacingMatch:
					return m_isotopeSpacingMatch;				
				case ResultAttribute.MassMatch:
					return m_massMatch;
				case ResultAttribute.Mass:
					return m_mass;				
				case ResultAttribute.Mz:
					return m_mz;				
				case ResultAttribute.MatchScore:
					return m_matchScore;				
				case ResultAttribute.OverallMatchScore:
					return m_overallMatchScore;				
				case ResultAttribute.Best:
					return m_best;
				default:
					break;
			}
			return null;
		}

		/// <summary>
		/// The number of digits and the kind of rounding come from PrecisionValues. Doubles are
		/// formatted with FormatDouble, int and long with FormatLong, and bool with ToString.
		/// DataUnit gives its title-cased display name.
		/// </summary>
		string IResultAttributes.ValueString(ResultAttribute attribute)
		{
			ResultAttributeInfo attrInfo = ValidateHasValue(attribute);

				DisplayPrecisionType precisionType;
				Int64 decimalPlaces;

				PrecisionValues(attribute, out precisionType, out decimalPlaces);

			object val = ((IResultAttributes)this).Value(attribute);
			string result = string.Empty;
			if (attrInfo.Type == typeof(double))
			{
				double dval = (double)val;
                result = BaseUtilities.FormatDouble(dval, precisionType, decimalPlaces, false);
            }
			else if (attrInfo.Type == typeof(int))
			{
                Int64 ival = (int)val;
				result = BaseUtilities.FormatLong(ival, precisionType, decimalPlaces);
			}
			else if (attrInfo.Type == typeof(long))
			{
				Int64 ival = (Int64)val;
				result = BaseUtilities.FormatLong(ival, precisionType, decimalPlaces);
			}
			else if (attrInfo.Type == typeof(string))
			{
				result = (string)val;
			}
			else if (attrInfo.Type == typeof(bool))
			{
				result = ((bool)val).ToString();
			}
			else if (attrInfo.Type == typeof(DataUnit))
			{
				DataUnit unitsVal = (DataUnit)val;
				return BaseUtilities.GetEnumString(unitsVal,
					 DataValueType.None, StringType.Display, StringCasing.Title,
					 true);
			}
			else
			{
				result = null;
			}
			return result;
		}

		/// <summary>
		/// Lists, in the dictionary's enumeration order, every defined attribute for which HasValue
		/// is true, including the derived differences when both masses allow them.
		/// </summary>
		List<ResultAttribute> IResultAttributes.ValuedAttributes
		{
			get
			{
				VerifyDeserialization( );

				var attrEnums = from attributeDefinition in AttrDefDictionary
								where ((IResultAttributes)this).HasValue(attributeDefinition.Key)
								select attributeDefinition.Key;

				return attrEnums.ToList();
			}
		}

		#endregion
		#region Unit Dictionary Members

        //Create a dictionary for holding the display units used
        private Dictionary<DataValueType, IUnitsAndPrecision> m_unitDict_V0 = null;  // internal, used for V0 deserialization
		/// <summary>
		/// Replaces any existing dictionary with the four defaults, one unit each for mass,
		/// precision, ppm and m/z values.
		/// </summary>
		private void InitializeUnitDictionary()
		{
			m_unitDict = new UnitDictionary();
			
			#region Add defaults
			m_unitDict.Add(DataValueType.MassAbundance, DataUnit.AmuAbundance);
            m_unitDict.Add(DataValueType.MassSpecPrecision, DataUnit.MassSpecPrecision);
            m_unitDict.Add(DataValueType.PartsPerMillion, DataUnit.PartsPerMillion);            
			m_unitDict.Add(DataValueType.MzAbundance, DataUnit.MzAbundance);
            #endregion
        }
        #endregion

        #region VerifyDeserialization
        private IUnitDictionary m_unitDict = null;
        /// <summary>
        /// Every access first runs VerifyDeserialization, so a pending version 0 merge or
        /// missing-flag fill is complete before any flag is read.
        /// </summary>
        private ResultAttributeBoolDictionary HasValuesDict
		{
			get
			{
				VerifyDeserialization( );
				return m_hasValues;
			}
		}

		/// <summary>
		/// Created on first use. Version 0 units are converted by keeping only the DataUnit of each
		/// entry, and the old dictionary is then dropped. A null or empty old dictionary gives the
		/// defaults.
		/// </summary>
		private IUnitDictionary UnitsDictionary
		{
			get
			{
                if (m_unitDict == null)
				{
                    if (m_unitDict_V0 != null && m_unitDict_V0.Count > 0)
                    {
                        m_unitDict = new UnitDictionary();
                        foreach (KeyValuePair<DataValueType, IUnitsAndPrecision> entry in m_unitDict_V0)
                        {
                            m_unitDict.Add(entry.Key, entry.Value.DataUnit);
                        }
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
        /// Creates the dictionary if needed, then adds a false flag for each attribute it lacks.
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
		/// Entries already present keep their value, so loaded flags survive while newly defined
		/// attributes start unset.
		/// </summary>
		private void EnsureHasValuesAttributes()
		{
			foreach (KeyValuePair<ResultAttribute, ResultAttributeInfo> entry in AttrDefDictionary) // static
			{
				if (!m_hasValues.ContainsKey(entry.Key))
				{
					m_hasValues.Add(entry.Key, false);
				}
			}
		}

		/// <summary>
		/// Runs in a fixed order: link the children, make sure the flag dictionary exists, add any
		/// missing flags, then merge the version 0 flags. Old values overwrite the false defaults
		/// during the merge, and the old dictionary is then released.
		/// </summary>
		private void VerifyDeserialization( )
		{
			FinalizeDeserialization();

			if (m_hasValues == null)
			{
				// This not being null guarantees that if the routines below function right, we did not enter an infinite loop.
				InitializeHasValuesDictionary();
			}

			if (m_mustUpdateOldHasValues)
			{
				// Need to make sure that newly-implemented Has_Value attributes get set.
				EnsureHasValuesAttributes();

				m_mustUpdateOldHasValues = false;
			}

			if (m_mustConvertOldHasValues && m_hasValues_V0 != null && m_hasValues_V0.Count > 0)
			{
				// Go through old deserialized dictionary and update the new one.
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

        #endregion
       
        #region Private methods

        /// <summary>
        /// Returns None for an attribute outside the table.
        /// </summary>
        private DataValueType AttributeDataValueType(ResultAttribute attribute)
        {
            if (AttrDefDictionary.ContainsKey(attribute))
                return AttrDefDictionary[attribute].DataValueType;
            return DataValueType.None;
        }

        /// <summary>
        /// Returns Unknown when no unit is recorded for the type.
        /// </summary>
        private DataUnit CurrentUnit(DataValueType dvType)
        {
            IUnitDictionary unitsDict = UnitsDictionary;
            if (unitsDict.ContainsKey(dvType))
                return unitsDict[dvType];
            return DataUnit.Unknown;
        }

        /// <summary>
        /// Uses the library precision for the attribute's type and current unit. With no library
        /// entry, it falls back to significant digits: 0 digits for a known attribute that is not
        /// float or double, and 1 digit otherwise, including for attributes outside the table.
        /// </summary>
        private void PrecisionValues(ResultAttribute attribute, out DisplayPrecisionType pType, out Int64 pDigits)
        {
			DataValueType dataValueType = AttributeDataValueType(attribute);
			DataUnit currentUnit = CurrentUnit(dataValueType);
			IPrecisionInfo pInfo = PrecisionLibrary.GetPrecision(dataValueType, currentUnit);
			if (pInfo == null)
			{
				pDigits = 1;
				if (AttrDefDictionary.ContainsKey(attribute))	// Yes, static
				{
					ResultAttributeInfo attrInfo = AttrDefDictionary[attribute];
					Type type = attrInfo.Type;
					if ((type != typeof(float)) && (type != typeof(double)))
					{
						pDigits = 0;
					}
				}
				pType = DisplayPrecisionType.SignificantDigits;
			}
			else
			{
				pDigits = pInfo.Digits;
				pType = pInfo.PrecisionType;
			}
        }

        /// <summary>
        /// The two failures throw different messages: one for an attribute not in the table, and
        /// one for an attribute that holds no value. On success it returns that attribute's info.
        /// </summary>
        private ResultAttributeInfo ValidateHasValue(ResultAttribute attribute)
        {
            if (!AttrDefDictionary.ContainsKey(attribute))	// Yes, static
            {
                throw new ArgumentOutOfRangeException("attribute", 
                    attribute, "Not a supported attribute for the " +
                    "Formula class"); 
            }

            if (!((IResultAttributes)this).HasValue(attribute))
            {
                throw new ArgumentOutOfRangeException("attribute", 
                    attribute, "Attribute does not have a value"); 
            }

            return AttrDefDictionary[attribute];	// Yes, static
        }

        /// <summary>
        /// Writes the raw field without touching its flag or calling MarkAsChanged. The boxed value
        /// must match the field type exactly, because unboxing, for example (double) of a boxed
        /// Int64, throws InvalidCastException. Attributes not listed are ignored.
        /// </summary>
        private void SetValueForAttribute(object value,
            ResultAttribute attribute)
        {
            switch (attribute)
            {
                case ResultAttribute.GeneratedMolecularFormula:
                    m_generatedMolecularFormula = (string)value;
                    break;
                case ResultAttribute.Mass:
                    m_mass = (double)value;
                    break;
                case ResultAttribute.Mz:
                    m_mz = (double)value;
                    break;
				case ResultAttribute.Coverage:
                    m_coverage = (double)value;
                    break;
                case ResultAttribute.CalculatedMass:
                    m_calculatedMass = (double)value;
                    break;
                case ResultAttribute.CalculatedMz:
                    m_calculatedMz = (double)value;
                    break;
                case ResultAttribute.CrossScore:
                    m_crossScore = (double)value;
                    break;
                case ResultAttribute.DoubleBondEquivalent:
                    m_doubleBondEquivalent = (double)value;
                    break;
                case ResultAttribute.IonFormula:
                    m_ionFormula = (string)value;
                    break;
                case ResultAttribute.FragmentMatchScore:
                    m_fragmentMatchScore = (double)value;
                    break;
                case ResultAttribute.IsotopeAbundanceMatch:
                    m_isotopeAbundanceMatch = (double)value;
                    break;
                case ResultAttribute.IsotopeSpacingMatch:
                    m_isotopeSpacingMatch = (double)value;
                    break;
                case ResultAttribute.MassMatch:
                    m_massMatch = (double)value;
                    break;
                case ResultAttribute.ID:
                    m_id = (Int64)value;
                    break;
                case ResultAttribute.MatchScore:
                    m_matchScore = (double)value;
                    break;
                case ResultAttribute.OverallMatchScore:
                    m_overallMatchScore = (double)value;
                    break;
                case ResultAttribute.Best:
                    m_best = (bool)value;
                    break;
                default:
                    break;
            }
        }

        #endregion

    }

	#endregion

	
#pragma warning restore 108
}
