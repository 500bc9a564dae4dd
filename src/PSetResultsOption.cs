using System;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;

using Agilent.MassSpectrometry;
using System.ComponentModel;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Concrete class to define a set of parameters for presentation of processing results
    /// </summary>
    [Serializable]
    public class PSetResultsOption : ParameterSet, IPSetResultsOption
    {
        /// <summary>
        /// Bool key - remove all previous processing results.
        /// </summary>
        public static readonly string KeyClearOldResults = "ClearOldResults";

        /// <summary>
        /// Bool key - Highlight all results in one or separate visualizations.
        /// </summary>
        public static readonly string KeyHighlightAll = "HighlightAll";

        /// <summary>
        /// parameter key for if this results option is used for targeted search.
        /// </summary>
        public static readonly string KeyUsedForCompounds = "UsedForCompounds";

        /// <summary>
        /// parameter key for if this results option is for which algorithm.
        /// </summary>
        public static readonly string KeyAlgorithmType = "AlgorithmType";

        /// <summary>
        /// parameter key for if this results option is for automation.
        /// </summary>
        public static readonly string KeyUsedForAutomation = "UsedForAutomation";

        /// <summary>
        /// parameter key for if this results option is used for MatchSequence.
        /// </summary>
        public static readonly string KeyUsedForMatchSequence = "UsedForMatchSequence";

        /// <summary>
        /// string for parameter for if results should be extracted.
        /// </summary>
        public const string KeyExtractResults = "ExtractResults";

        /// <summary>
        /// m_bUsedForCompounds is kept for older data; the UsedForCompounds getter recomputes it
        /// from the algorithm type.
        /// </summary>
        private bool m_bUsedForCompounds;
        /// <summary>
        /// The optional fields let older binary data without these members deserialize; they then
        /// keep their default values until OnDeserialized runs.
        /// </summary>
        [OptionalField(VersionAdded = 2)]
        private AlgorithmType m_AlgorithmType;
        [OptionalField(VersionAdded = 2)]
        private bool m_UsedForAutomation;
        [OptionalField(VersionAdded = 2)]
        private bool m_UsedForMatchSequence;

        /// <summary>
        /// Version: 2
        ///     Added algorithm type, automation and match sequence flags
        /// </summary>
        private readonly Int32 m_version = 2;

        /// <summary>
        /// default constructor
        /// </summary>
        public PSetResultsOption() :
            base()
        {
            // Add the bool parameters to the paramterset
            BoolParameter bp = new BoolParameter(true);
            // The stored instance is read back and configured, in case SetParameter keeps a
            // different instance from the one passed in.
            SetParameter(PSetResultsOption.KeyClearOldResults, bp);

            BoolParameter tempbp = GetParameter(PSetResultsOption.KeyClearOldResults) as BoolParameter;
            tempbp.Value = true;
            tempbp.DefaultValue = true;
            tempbp.DisplayName = Resources.PSetResultsOption_ClearPreviousPeakSpec;

            bp = new BoolParameter(false);
            SetParameter(PSetResultsOption.KeyHighlightAll, bp);

            tempbp = GetParameter(PSetResultsOption.KeyHighlightAll) as BoolParameter;
            tempbp.Value = false;
            tempbp.DefaultValue = false;
            tempbp.DisplayName = Resources.PSetResultsOption_HighlightAllPeaks;

            m_bUsedForCompounds = false;
            m_AlgorithmType = AlgorithmType.SpecTag;
            m_UsedForAutomation = false;
            m_UsedForMatchSequence = false;
            // ExtractResults must exist before UpdateReportableFlags, which reads it through the
            // indexer.
            CreateExtractResults();
            UpdateReportableFlags();
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="source"></param>
        public PSetResultsOption(PSetResultsOption source) :
            base(source)
        {
            UpdateReportableFlags();
        }

        /// <summary>
        /// Override the copy operation for the paramterset.
        /// </summary>
        /// <param name="source"></param>
        /// <param name="fireChangedEvent">true if the changed event should be fired, false otherwise</param>
        protected override void VCopyFrom(IParameterSet source, bool fireChangedEvent)
        {
            PSetResultsOption resultOptions = source as PSetResultsOption;

            if (resultOptions == null)
            {
                StringBuilder exMsg = new StringBuilder();
                exMsg.Append("Source parameter was not of type PSetResultsOption.");
                throw new ArgumentException(exMsg.ToString());
            }

            m_bUsedForCompounds = resultOptions.m_bUsedForCompounds;
            m_AlgorithmType = resultOptions.m_AlgorithmType;
            m_UsedForAutomation = resultOptions.m_UsedForAutomation;
            m_UsedForMatchSequence = resultOptions.m_UsedForMatchSequence;
            // The flags are copied before the base copy so that change events fired by it see the
            // new values.
            base.VCopyFrom(source, fireChangedEvent);
        }

        /// <summary>
        /// Make a clone copy of this parameterset
        /// </summary>
        /// <returns></returns>
        protected override IParameter MakeClone()
        {
            return new PSetResultsOption(this);
        }

        /// <summary>
        /// Override the validate to update the reportable flags.
        /// </summary>
        /// <returns></returns>
        public override bool Validate()
        {
            lock (this)
            {
                bool bvalid = base.Validate();

                UpdateReportableFlags();

                // set the validation state to the new value
                IsValid = bvalid;
                return bvalid;
            }
        }

        /// <summary>
        /// Write the sub class reader to the to the passed in writer.
        /// </summary>
        /// <param name="writer"></param>
        protected override void WriteSubClassXml(XmlWriter writer)
        {
            base.WriteSubClassXml(writer);
            writer.WriteElementString(KeyAlgorithmType, m_AlgorithmType.ToString());
            writer.WriteElementString(KeyUsedForAutomation, XmlConvert.ToString(m_UsedForAutomation));
            writer.WriteElementString(KeyUsedForMatchSequence, XmlConvert.ToString(m_UsedForMatchSequence));
        }

        /// <summary>
        /// Read the parameterset's subclass values from an XmlReader.
        /// </summary>
        /// <param name="reader"></param>
        protected override void ReadSubClassXml(XmlReader reader)
        {
            base.ReadSubClassXml(reader);

            // Reads at most one element per call; the caller is expected to call this for each
            // subclass element.
            if (reader.NodeType == XmlNodeType.Element && reader.IsStartElement())
            {
                if (reader.LocalName == KeyUsedForCompounds)
                {
                    // Older data stores only this flag; it is mapped to Compounds or SpecTag, and
                    // a later AlgorithmType element overrides it.
                    m_bUsedForCompounds = XmlConvert.ToBoolean(reader.ReadString());
                    if (m_bUsedForCompounds)
                    {
                        ResultsAlgorithmType = AlgorithmType.Compounds;
                    }
                    else
                    {
                        ResultsAlgorithmType = AlgorithmType.SpecTag;
                    }
                }
                if (reader.LocalName == KeyAlgorithmType)
                {
                    // Enum.Parse throws for a name the enum does not define.
                    ResultsAlgorithmType = (AlgorithmType)Enum.Parse(typeof(AlgorithmType), reader.ReadString());
                }

                if (reader.LocalName == KeyUsedForAutomation)
                {
                    UsedForAutomation = XmlConvert.ToBoolean(reader.ReadString());
                }

                if (reader.LocalName == KeyUsedForMatchSequence)
                {
                    UsedForMatchSequence = XmlConvert.ToBoolean(reader.ReadString());
                }
            }
        }

        /// <summary>
        /// overrides call to get parameter to create the extract results parameter if needed.
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        protected override IParameter VGetParameter(string key)
        {
            // Data saved before ExtractResults existed lacks that parameter, so it is created on
            // first access.
            if ((key == KeyExtractResults) && !ContainsKey(key))
            {
                CreateExtractResults();
            }

            return base.VGetParameter(key);
        }

        /// <summary>
        /// Reset all peak extraction parameters to default.
        /// </summary>
        public override void SetToDefault()
        {
            m_bUsedForCompounds = false;
            // The property is used rather than the field so that the display names are refreshed
            // as well.
            ResultsAlgorithmType = AlgorithmType.SpecTag;
            m_UsedForAutomation = false;
            m_UsedForMatchSequence = false;
            base.SetToDefault();
        }

        #region Type-specific stuff

        /// <summary>
        /// Create a clone copy of this parameterset.
        /// </summary>
        /// <returns></returns>
        public new IPSetResultsOption Clone()
        {
            return MakeClone() as IPSetResultsOption;
        }

        /// <summary>
        /// Check to see if two ParameterSets are exactly equal
        /// including the Validity state.
        /// </summary>
        /// <param name="other">ParameterSet to check against</param>
        /// <returns>boolean value indicating equal condition, true equals equal</returns>
        public bool Equals(IPSetResultsOption other)
        {
            // Throws when other is null, because its properties are read before any check.
            return (UsedForCompounds == other.UsedForCompounds && ResultsAlgorithmType == other.ResultsAlgorithmType &&
                UsedForAutomation == other.UsedForAutomation && UsedForMatchSequence == other.UsedForMatchSequence &&
                base.Equals((IParameterSet)other));
        }

        /// <summary>
        /// Flag indicating wether to remove all previous search results or keep the results and add to the 
        /// current set
        /// </summary>
        public bool ClearOldResults
        {
            get { IBoolParameter param = this[KeyClearOldResults] as IBoolParameter; return param.Value; }
            set { IBoolParameter param = this[KeyClearOldResults] as IBoolParameter; param.Value = value; }
        }

        /// <summary>
        /// Flag indicating wether to highlight all search results in one visualization or separate the
        /// results into different visualizations.
        /// </summary>
        public bool HighlightAll
        {
            get { IBoolParameter param = this[KeyHighlightAll] as IBoolParameter; return param.Value; }
            set { IBoolParameter param = this[KeyHighlightAll] as IBoolParameter; param.Value = value; }
        }

        /// <summary>
        /// Is this option for Compound worksheets.
        /// </summary>
        public bool UsedForCompounds { get { return (m_AlgorithmType == AlgorithmType.Compounds) ? m_bUsedForCompounds = true : m_bUsedForCompounds = false; } set { m_bUsedForCompounds = value; if (m_bUsedForCompounds) { ResultsAlgorithmType = AlgorithmType.Compounds; } else { ResultsAlgorithmType = AlgorithmType.SpecTag; } ; } }

        /// <summary>
        /// Is this option for which type of algorithm.
        /// </summary>
        public AlgorithmType ResultsAlgorithmType { get { return m_AlgorithmType; } set { m_AlgorithmType = value; UpdateDisplayNames();} }

        /// <summary>
        /// Is this for the compound automation.
        /// </summary>
        public bool UsedForAutomation { get { return m_UsedForAutomation; } set { m_UsedForAutomation = value; UpdateReportableFlags(); UpdateDisplayNames();} }

        /// <summary>
        /// Is this for the matchsequence.
        /// </summary>
        public bool UsedForMatchSequence { get { return m_UsedForMatchSequence; } set { m_UsedForMatchSequence = value; UpdateDisplayNames();} }

        /// <summary>
        /// Wether to extract results from sample data or not.
        /// </summary>
        public bool ExtractResults
        {
            get { IBoolParameter param = this[KeyExtractResults] as IBoolParameter; return param.Value; }
            set { IBoolParameter param = this[KeyExtractResults] as IBoolParameter; param.Value = value; }
        }
        #endregion

        #region Imp
        /// <summary>
        /// When deserializing, set the m_AlgorithmType for previous versions.
        /// </summary>
        /// <param name="context">The streaming context.</param>
        [OnDeserialized]
        private void OnDeserializing(StreamingContext context)
        {
            if (m_version < 2)
            {
                // If this was for Targeted, set to Compounds, otherwise set to SpecTag
                if (m_bUsedForCompounds)
                {
                    ResultsAlgorithmType = AlgorithmType.Compounds;
                }
                else
                {
                    ResultsAlgorithmType = AlgorithmType.SpecTag;
                }
            }
        }

        /// <summary>
        /// Refreshes the display names based on the algorithm type.
        /// </summary>
        private void UpdateDisplayNames()
        {
            if (m_AlgorithmType == AlgorithmType.NovelCompounds)
            {
                this[KeyClearOldResults].DisplayName = Resources.PSetResultsOption_ClearAllPreviousResults;
                // The highlight label depends on the application feature configuration as well as
                // on the algorithm type.
                this[KeyHighlightAll].DisplayName = AppFeatureConfig.IsBioconfirm() ?Resources.PSetResultsOption_HighlightAllBiomolecules : Resources.PSetResultsOption_HighlightAllCpds;
            }
            else if (m_AlgorithmType == AlgorithmType.Compounds)
            {
                if (m_UsedForAutomation)
                {
                    this[KeyClearOldResults].DisplayName = Resources.PSetResultsOption_DeleteAllPreviousResults;
                }
                else
                {
                    this[KeyClearOldResults].DisplayName = AppFeatureConfig.IsBioconfirm() ? Resources.PSetResultsOption_ClearAllPreviousResults : Resources.PSetResultsOption_DeletePreviousCpds;
                }

                this[KeyHighlightAll].DisplayName =  AppFeatureConfig.IsBioconfirm() ? Resources.PSetResultsOption_HighlightAllBiomolecules : Resources.PSetResultsOption_HighlightAllCpds;

            }
            else if (m_AlgorithmType == AlgorithmType.SpecTag)
            {
                this[KeyClearOldResults].DisplayName = Resources.PSetResultsOption_ClearPreviousPeakSpec;
                this[KeyHighlightAll].DisplayName = Resources.PSetResultsOption_HighlightAllPeaks;
            }
            else if (m_AlgorithmType == AlgorithmType.MetID)
            {
                if (m_UsedForAutomation)
                {
                    this[KeyClearOldResults].DisplayName = Resources.PSetResultsOption_DeleteAllPreviousResults;
                }
                else
                {
                    this[KeyClearOldResults].DisplayName = Resources.PSetResultsOption_ClearAllPreviousResults;
                }
                // For MetID with match sequence, this label replaces the automation label that was
                // set just above.
                if (m_UsedForMatchSequence)
                {
                    this[KeyClearOldResults].DisplayName = Resources.PSetResultsOption_ClearAllPreviousMatchResults;
                }
                this[KeyHighlightAll].DisplayName = Resources.PSetResultsOption_HighlightAllSpec;
            }
            else
            {
                this[KeyClearOldResults].DisplayName = Resources.PSetResultsOption_ClearPreviousResults;
                this[KeyHighlightAll].DisplayName = Resources.PSetResultsOption_HighlightAllNewResults;
            }
        }

        /// <summary>
        /// Update the IsReportable flags.
        /// </summary>
        private void UpdateReportableFlags()
        {
            this[KeyClearOldResults].IsReportable = true; 
            // The highlight option is hidden from reports for automation runs, while the other two
            // always stay reportable.
            if (UsedForAutomation)
            {
                this[KeyHighlightAll].IsReportable = false;
            }
            else
            {
                this[KeyHighlightAll].IsReportable = true;
            }
            this[KeyExtractResults].IsReportable = true;
        }

        /// <summary>
        /// Create the extract results parameter.
        /// </summary>
        private void CreateExtractResults()
        {
            BoolParameter bp = new BoolParameter(true);
            SetParameter(PSetResultsOption.KeyExtractResults, bp);

            bp = GetParameter(KeyExtractResults) as BoolParameter;
            // The default is true only when the application feature configuration reports a qual
            // build.
            bp.Value = AppFeatureConfig.IsQual(); 
            bp.DefaultValue = AppFeatureConfig.IsQual();
            bp.DisplayName = Resources.PSetResultsOption_ExtractResults;
        }
        #endregion
    }//end class
} // end namespace
