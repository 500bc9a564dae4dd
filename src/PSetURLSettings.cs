/*
 * Holds seven string settings, one per identifier key, each used as a configurable address prefix.
 * Five start with a web address prefix and two start empty. The default constructor registers each
 * setting, fetches it back by key and sets its default, value and display name. The typed
 * properties read and write through the indexer, and VGetParameter refills SwissProtID from its
 * default whenever its value string is null or empty on lookup. The copy constructor and
 * UpdateReportableFlags mark every setting as reportable.
 */
using System;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    [Serializable]
    public class PSetURLSettings : ParameterSet, IPSetURLSettings
    {
        /// <summary>
        /// Each key string equals the name of the property that reads and writes it, so the same
        /// text serves for lookup and for the accessor.
        /// </summary>
        public static readonly string KeyCasId = "CasId";
        
        public static readonly string KeyKeggId = "KeggId";

        public static readonly string KeyHmpId = "HmpId";
        
        public static readonly string KeyLipidId = "LipidId";
        
        public static readonly string KeyMPPID = "MPPID";
        
        public static readonly string KeyNCBIID = "NCBIID";

        public static readonly string KeySwissProtID = "SwissProtID";


        #region Members
        private readonly int m_version;
        #endregion

        public PSetURLSettings()
        {
            StringParameter strParam = new StringParameter();
            SetParameter(KeyCasId, strParam);
            strParam = GetParameter(KeyCasId) as StringParameter;
            // Default and value are set to the same prefix text, so a fresh set already holds its
            // defaults. The other settings below follow the same pattern.
            strParam.DefaultValue = "http://www.ncbi.nlm.nih.gov/sites/entrez?db=pccompound&term=";
            strParam.Value = "http://www.ncbi.nlm.nih.gov/sites/entrez?db=pccompound&term=";
            strParam.DisplayName = Resources.PSetURLSettings_CasId;


            StringParameter strParam1 = new StringParameter();
            SetParameter(KeyKeggId, strParam1);
            strParam1 = GetParameter(KeyKeggId) as StringParameter;
            strParam1.DefaultValue = "http://www.genome.jp/dbget-bin/www_bget?cpd:";
            strParam1.Value = "http://www.genome.jp/dbget-bin/www_bget?cpd:";
            strParam1.DisplayName = Resources.PSetURLSettings_KeggId;

            StringParameter strParam2 = new StringParameter();
            SetParameter(KeyHmpId, strParam2);
            strParam2 = GetParameter(KeyHmpId) as StringParameter;
            strParam2.DefaultValue = "http://www.hmdb.ca/metabolites/";
            strParam2.Value = "http://www.hmdb.ca/metabolites/";
            strParam2.DisplayName = Resources.PSetURLSettings_HmpId;

            StringParameter strParam3 = new StringParameter();
            SetParameter(KeyLipidId, strParam3);
            strParam3 = GetParameter(KeyLipidId) as StringParameter;
            strParam3.DefaultValue = "http://www.lipidmaps.org/data/get_lm_lipids_dbgif.php?LM_ID=";
            strParam3.Value = "http://www.lipidmaps.org/data/get_lm_lipids_dbgif.php?LM_ID=";
            strParam3.DisplayName = Resources.PSetURLSettings_LipidId;

            StringParameter strParam4 = new StringParameter();
            SetParameter(KeyMPPID, strParam4);
            strParam4 = GetParameter(KeyMPPID) as StringParameter;
            // MPPID and NCBIID are the only settings that start empty; the other five start with
            // an address prefix.
            strParam4.DefaultValue= string.Empty;
            strParam4.Value = string.Empty;
            strParam4.DisplayName = Resources.PSetURLSettings_MPPID;


            StringParameter strParam5 = new StringParameter();
            SetParameter(KeyNCBIID, strParam5);
            strParam5 = GetParameter(KeyNCBIID) as StringParameter;
            strParam5.DefaultValue= string.Empty;
            strParam5.Value = string.Empty;
            strParam5.DisplayName = Resources.PSetURLSettings_NCBIID;

            StringParameter strParam6 = new StringParameter();
            SetParameter(KeySwissProtID, strParam6);
            strParam6 = GetParameter(KeySwissProtID) as StringParameter;
            // This default is also what VGetParameter restores whenever the stored SwissProtID
            // value string is null or empty.
            strParam6.DefaultValue = "http://www.uniprot.org/uniprot/";
            strParam6.Value = "http://www.uniprot.org/uniprot/";
            strParam6.DisplayName = Resources.PSetURLSettings_SwissProtID;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PSetURLSettings"/> class.
        /// </summary>
        /// <param name="source">The source.</param>
        public PSetURLSettings(PSetURLSettings source)
            : base(source)
        {
            // Runs after base(source) and sets IsReportable to true on all seven settings of the
            // copy.
            UpdateReportableFlags();
        }

        #region API

        public string CasId
        {
            get
            {
                // The as-cast yields null if the entry under this key is not an IStringParameter,
                // and reading Value then throws NullReferenceException. Each property in this
                // class uses the same pattern.
                var strParam = this[KeyCasId] as IStringParameter;
                return strParam.Value;
            }
            set
            {
                var strParam = this[KeyCasId] as IStringParameter;
                strParam.Value = value;
            }
        }

        public string KeggId
        {
            get
            {
                var strParam = this[KeyKeggId] as IStringParameter;
                return strParam.Value;
            }
            set
            {
                var strParam = this[KeyKeggId] as IStringParameter;
                strParam.Value = value;
            }
        }

        public string HmpId
        {
            get
            {
                var strParam = this[KeyHmpId] as IStringParameter;
                return strParam.Value;
            }
            set
            {
                var strParam = this[KeyHmpId] as IStringParameter;
                strParam.Value = value;
            }
        }

        public string LipidId
        {
            get
            {
                var strParam = this[KeyLipidId] as IStringParameter;
                return strParam.Value;
            }
            set
            {
                var strParam = this[KeyLipidId] as IStringParameter;
                strParam.Value = value;
            }
        }

        public string MPPID
        {
            get
            {
                var strParam = this[KeyMPPID] as IStringParameter;
                return strParam.Value;
            }
            set
            {
                var strParam = this[KeyMPPID] as IStringParameter;
                strParam.Value = value;
            }
        }

        public string NCBIID
        {
            get
            {
                var strParam = this[KeyNCBIID] as IStringParameter;
                return strParam.Value;
            }
            set
            {
                var strParam = this[KeyNCBIID] as IStringParameter;
                strParam.Value = value;
            }
        }

        public string SwissProtID
        {
            get
            {
                var strParam = this[KeySwissProtID] as IStringParameter;
                return strParam.Value;
            }
            set
            {
                var strParam = this[KeySwissProtID] as IStringParameter;
                strParam.Value = value;
            }
        }
        #endregion

        #region IParameter Members


        /// <summary>
        /// Makes a copy of this instance
        /// </summary>
        /// <returns>
        /// IParameter
        /// </returns>
        protected override IParameter MakeClone()
        {
            // Called by Clone. Builds the copy through the copy constructor, which reapplies the
            // reportable flags.
            return new PSetURLSettings(this);
        }

        /// <summary>
        /// Validates this instance
        /// </summary>
        /// <returns>
        /// True if valid
        /// </returns>
        public override bool Validate()
        {
            // Takes the instance lock while validating and recording IsValid. It does not refresh
            // reportable flags.
            lock (this)
            {
                bool retVal = base.Validate();
                IsValid = retVal;
                return retVal;
            }
        }

        /// <summary>
        /// Every setting is reportable regardless of its value, including the two that start empty.
        /// </summary>
        private void UpdateReportableFlags()
        {
            this[KeyCasId].IsReportable = true;
            this[KeyKeggId].IsReportable = true;
            this[KeyHmpId].IsReportable = true;
            this[KeyLipidId].IsReportable = true;
            this[KeyMPPID].IsReportable = true;
            this[KeyNCBIID].IsReportable = true;
            this[KeySwissProtID].IsReportable = true;
        
        }

        #endregion


        #region Clone

        /// <summary>
        /// Clone this instance.
        /// </summary>
        /// <returns>
        /// IPSetURLSettings
        /// </returns>
        public new IPSetURLSettings Clone()
        {
            // Hides the base Clone so that it returns the interface type.
            return MakeClone() as IPSetURLSettings;
        }
        #endregion

        #region Equals

        /// <summary>
        /// Equalses the specified other.
        /// </summary>
        /// <param name="other">The other.</param>
        public bool Equals(IPSetURLSettings other)
        {
            // Delegates to the base comparison; this method adds nothing to it.
            return base.Equals(other);
        }
        #endregion
        /// <summary>
        /// Gets the parameter.
        /// </summary>
        /// <param name="key">The key.</param>
        protected override IParameter VGetParameter(string key)
        {
            // Only SwissProtID gets special handling here. Other keys, including MPPID and NCBIID
            // whose defaults are empty, go straight to the base lookup.
            if (key == KeySwissProtID)
            {
                var par = GetParameter(key);
                // If the value string is null or empty, for example after the property was set to
                // an empty string, the parameter is reset to its default before the base lookup
                // returns it.
                if (String.IsNullOrEmpty(par.ValueString))
                {
                    par.SetToDefault();
                }
            }
            return base.VGetParameter(key);
        }

    }
}
