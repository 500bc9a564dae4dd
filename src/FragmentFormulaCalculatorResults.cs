/*
 * Holds one formula list per fragment, built by merging a standard result set with a best-ID
 * result set. ConsolidateResults copies whichever input has entries, skipping entries with no
 * formula or with the mass-too-large or no-formula-found message. When both inputs have entries, a
 * best-ID entry replaces a standard entry of identical m/z only if its overall match score is
 * higher. Deserialization only raises a flag; both Clone methods first call
 * FinalizeDeserialization, which registers the items for change notifications, and then copy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Security;


namespace Agilent.MassSpectrometry.DataAnalysis
{
  /// <summary>
  /// This is a concrete implementation for IFragmentFormulaCalculatorResults.
  /// </summary>
  [Serializable()]
  public class FragmentFormulaCalculatorResults
                    : CoreList<IFormulaList>, IFragmentFormulaCalculatorResults, ICloneable, ISerializable
    {
        /// <summary>
        /// Put in front of each field name to form its SerializationInfo key, so the version is
        /// stored under this text followed by m_Version.
        /// </summary>
        private const string m_pfx = "FragmentFormulaCalculatorResults+";

        //mutable state
        private int m_Version;
        /// <summary>
        /// Set through the interface property with no check, so it can become null; the default
        /// constructor starts it as an empty string.
        /// </summary>
        private string m_BestIDMolecularFormula;
        /// <summary>
        /// Only copied and serialized here; nothing in this class advances it.
        /// </summary>
        private long m_lastID;
        /// <summary>
        /// Raised by the deserialization constructor and lowered only when FinalizeDeserialization
        /// registers as many items as the list holds.
        /// </summary>
        private bool m_needsSerializationFinalization;
        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public FragmentFormulaCalculatorResults() : base()
        {
            m_BestIDMolecularFormula = string.Empty;
            m_lastID = 0;
            m_needsSerializationFinalization = false;
        }
        #endregion Constructors

        #region Serialization
        /// <summary>
        /// Copy Constructor.
        /// </summary>
        /// <param name="source"> CoreList to initialize from.</param>
        public FragmentFormulaCalculatorResults(FragmentFormulaCalculatorResults source) : base(source)
        {
            // m_Version is not copied; nothing here assigns it, so it is zero in every instance.
            m_lastID = source.m_lastID;
            m_BestIDMolecularFormula = source.m_BestIDMolecularFormula;
            // Clone finalizes before copying, so a copy made through Clone usually starts with
            // this flag lowered.
            m_needsSerializationFinalization = source.m_needsSerializationFinalization;
        }
        #region ISerializable Members
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The base list writes its own state first. The flag is not written because the
            // reading constructor always raises it.
            base.VGetObjectData(info, context);
            // Always writes zero, which is the only version for which the reading constructor
            // restores the other two fields.
            info.AddValue(m_pfx + nameof(m_Version), m_Version);
            info.AddValue(m_pfx + nameof(m_BestIDMolecularFormula), m_BestIDMolecularFormula);
            info.AddValue(m_pfx + nameof(m_lastID), m_lastID);
        }

        protected FragmentFormulaCalculatorResults(SerializationInfo info,StreamingContext context)
                                 : base(info, context)
        {
            // The outer catch only rethrows, so any failure still ends deserialization.
            try
            {
                m_needsSerializationFinalization = true;
                // Minus one marks a stream with no version entry. GetInt32 throws for a missing
                // key, and the empty catch absorbs that throw.
                int type = -1;
                try
                {
                    type = info.GetInt32(m_pfx + nameof(m_Version));
                }
                catch
                {
                    //accept
                }

                        // For any other version, m_lastID stays zero and m_BestIDMolecularFormula
                        // stays null, not the empty string the default constructor sets.
                        if (type == 0) // type field exists in the internal serialization format of this class
                        {
                            m_lastID = info.GetInt64( m_pfx + nameof(m_lastID));
                            m_BestIDMolecularFormula = info.GetString( m_pfx + nameof(m_BestIDMolecularFormula));
                        }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Runs after the formatter has finished the whole object graph, so MarkAsChanged sees the
        /// list with its items restored.
        /// </summary>
        [OnDeserialized]
        private void OnDeSerializaed(StreamingContext context)
        {
            MarkAsChanged();
        }

        /// <summary>
        /// Null items are skipped and not counted. Any exception is swallowed and leaves the flag
        /// raised, so the next Clone tries again.
        /// </summary>
        private void FinalizeDeserialization()
        {
            if( m_needsSerializationFinalization)
            {
                try
                {
                    int index = 0;
                    ICoreList<IFormulaList> thisList = this;
                    if (thisList != null)
                    {
                        foreach (var item in thisList)
                        {
                            if (item != null)
                            {
                                // register for change notifications
                                base.RegisterItemForChangeNotification(item);
                                index++;
                            }
                        }

                        // With three items of which one is null, index reaches 2, not 3. The flag
                        // stays raised, and every later Clone registers the two items again.
                        if (index == thisList.Count)
                        {
                            m_needsSerializationFinalization = false;
                        }
                    }

                }
                catch (Exception)
                {
                    //Do nothing
                }
            }

        }

#endregion


        #endregion

        #region Public Methods
        #region IFragmentFormulaCalculatorResults Members

        /// <summary>
        /// Gets or sets the best ID molecular formula.
        /// </summary>
        string IFragmentFormulaCalculatorResults.BestIDMolecularFormula
        {
            get
            {
                return m_BestIDMolecularFormula;
            }
            set
            {
                m_BestIDMolecularFormula = value;
            }
        }
        /// <summary>
        /// Clone the object.
        /// </summary>
        /// <returns>Clone of the object</returns>
        IFragmentFormulaCalculatorResults IFragmentFormulaCalculatorResults.Clone()
        {
            // Finalizing first makes the source's items registered before the copy constructor
            // reads the source and its flag.
            FinalizeDeserialization();
            return new FragmentFormulaCalculatorResults(this);
        }

        /// <summary>
        /// Consolidates the result from standard and best ID results.
        /// </summary>
        /// <param name="standardResult">Standard result.</param>
        /// <param name="bestIDResult">Bset ID result.</param>
        void IFragmentFormulaCalculatorResults.ConsolidateResults(IFormulaCalculatorResults standardResult,
                                                      IFormulaCalculatorResults bestIDResult)
        {
            // With no standard entries, the best-ID entries are copied through the same filter.
            // Unlike the merge path below, an entry here is kept even when BestFormula is null.
            if (standardResult == null || standardResult.Count == 0)
            {
                if (bestIDResult != null && bestIDResult.Count > 0)
                {
                    foreach (var entry in bestIDResult)
                    {
                        if (entry.HasValue(ResultAttribute.Formula))
                        {
                            string molecularFormula = entry.FormulaOfM;

                            // Entries that carry one of the two placeholder messages, not a real
                            // formula, are dropped.
                            if (molecularFormula != FormulaList.MassTooLargeMessage &&
                               molecularFormula != FormulaList.NoFormulaFoundMessage)
                            {
                                Add(entry);
                            }
                        }
                    }
                }
                // Entries are appended after any already held, because the list is not cleared
                // first.
                return;
            }

            // With no best-ID entries, only the filtered standard entries are added.
            if (bestIDResult == null || bestIDResult.Count == 0)
            {
                if (standardResult != null && standardResult.Count > 0)
                {
                    foreach (var entry in standardResult)
                    {
                        if (entry.HasValue(ResultAttribute.Formula))
                        {
                            string molecularFormula = entry.FormulaOfM;

                            if (molecularFormula != FormulaList.MassTooLargeMessage &&
                               molecularFormula != FormulaList.NoFormulaFoundMessage)
                            {
                                Add(entry);
                            }
                        }
                    }
                }
                return;
            }

            //TRM_MSMSInterpretStd and TRM_MSMSInterpretID are available in the result
            //     first add standard result
            foreach (var entry in standardResult)
            {
                //add standard result
                if (entry.HasValue(ResultAttribute.Formula))
                {
                    string molecularFormula = entry.FormulaOfM;
                    if (molecularFormula != FormulaList.MassTooLargeMessage &&
                        molecularFormula != FormulaList.NoFormulaFoundMessage)
                    {
                        // All standard entries go in first, so the best-ID loop below can compare
                        // against them.
                        Add(entry);
                    }
                }
            }

            ICoreList<IFormulaList> thisList = this;
            // This snapshot bounds the search to entries present before the best-ID loop, so
            // best-ID entries appended below are never compared with one another.
            int thisListCount = thisList.Count;

            foreach (var bestIDEntry in bestIDResult)
            {
                //add best ID result
                if (bestIDEntry.HasValue(ResultAttribute.Formula) &&
                   bestIDEntry.FormulaOfM != FormulaList.MassTooLargeMessage &&
                   bestIDEntry.FormulaOfM != FormulaList.NoFormulaFoundMessage &&
                   null != bestIDEntry.BestFormula)
                {
                    //if mass is found in standard result, need to compare match score,
                    //if match score from bestIDResult is better, remove standardResult from the result
                    //else mass is in only bestIDResult, directly add bestIDResult
                    double mz = bestIDEntry.Mz;
                    // A best-ID entry reaches here only with a non-null BestFormula.
                    double matchScore = bestIDEntry.BestFormula.OverallMatchScore;
                    bool toAdd = true;
                    // Searching from the end means that, among several entries of equal m/z, the
                    // one with the highest index decides.
                    for (int i = thisListCount - 1; i >= 0; i--)
                    {
                        double foundMz = thisList[i].Mz;
                        double foundMatchScore = 0;
                        // A held entry with no BestFormula scores zero, so any best-ID entry with
                        // a positive score replaces it.
                        if (null != thisList[i].BestFormula)
                            foundMatchScore = thisList[i].BestFormula.OverallMatchScore;

                        // Exact double equality, so the two m/z values must be identical and no
                        // tolerance applies.
                        if (mz == foundMz)
                        {
                            // For a standard entry scoring 85, a best-ID score of 92 removes it
                            // and the best-ID entry is appended. A score of 85 or less keeps the
                            // standard entry and drops the best-ID one, so ties favour the
                            // standard result.
                            if (foundMatchScore < matchScore)
                            {
                                ((IList<IFormulaList>)this).RemoveAt(i);
                                // Keeps the bound in step with the shift caused by RemoveAt, so
                                // appended best-ID entries stay outside the search.
                                thisListCount--;
                                break;
                            }
                            toAdd = false;
                            break;
                        }
                    }
                    if (toAdd)
                    {
                        // Replacements go to the end, so a replaced entry does not keep its old
                        // position.
                        Add(bestIDEntry);
                    }
                }
            }
        }
        #endregion

        #region ICloneable Members
        /// <summary>
        /// Clone the object.
        /// </summary>
        /// <returns>Clone of the object</returns>
        object ICloneable.Clone()
        {
            // Same path as the typed Clone: finalize first, then copy.
            FinalizeDeserialization();
            return new FragmentFormulaCalculatorResults(this);
        }
        #endregion
        #region IResult Members
        /// <summary>
        /// Synchronize all Compound Result attribute values with the current internal state of the object
        /// </summary>
        /// <param name="cpd"></param>
        void IResult.SynchronizeCompoundResultAttributes(ICompound cpd)
        {
        }
        /// <summary>
        ///  Clear all Compound Result attribute settings
        /// </summary>
        /// <param name="cpd"></param>
        void IResult.ClearCompoundResultAttributes( ICompound cpd)
        {
        }
        #endregion
        /// <summary>
        /// Returns true as soon as any entry has a BestFormula. An empty list gives false.
        /// </summary>
        bool IResult.ContainIDResult()
        {
            IList<IFormulaList> thisList = this;
            foreach (IFormulaList formulaList in thisList) 
            {
                if (formulaList.BestFormula != null)
                {
                    return true;
                }
            }
            return false;
        }
        #endregion
    }
}
