/*
 * Holds the inputs for comparing data files: a reference file, a list of sample files and a list
 * of opened files, all stored as string parameters that are always reportable. Three plain fields
 * sit outside the keyed set: analysis ids, files still to be opened, and a per-file result status.
 * The constructor registers each keyed parameter, fetches it back and sets its starting value and
 * display name. The copy constructor does not copy the three plain fields, so in a copy they start
 * from their initializers.
 */
using System;
using System.Collections.Generic;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    [Serializable]
    public class PSetQualCompareDataFiles: ParameterSet, IPSetQualCompareDataFiles
    {
        public static readonly string KeyReferenceFile = "ReferenceFile";
        
        public static readonly string KeySampleFiles = "SampleFiles";
        
        public static readonly string KeyOpenedFiles = "OpenedFiles";


        #region Members
        private readonly int m_version;
        #endregion

      
        #region Constructors
        public PSetQualCompareDataFiles()
        {
            StringParameter strParam = new StringParameter();
            SetParameter(KeyReferenceFile, strParam);
            strParam = GetParameter(KeyReferenceFile) as StringParameter;
            // Starts as an empty string rather than null.
            strParam.DefaultValue = string.Empty;
            strParam.Value = string.Empty;
            strParam.DisplayName = Resources.PSetQualCompareDataFiles_ReferenceFile;

            StringCollectionParameter param = new StringCollectionParameter();
            SetParameter(KeySampleFiles, param);
            param = GetParameter(KeySampleFiles) as StringCollectionParameter;
            // The list starts with one empty-string entry, so a fresh SampleFiles has Count 1, not
            // 0.
            ICoreList<string> list = new CoreList<string>();
            list.Add(string.Empty);
            param.Value = list;
            param.DefaultValue = list.Clone();
            param.DisplayName = Resources.PSetQualCompareDataFiles_SampleFiles;

            StringCollectionParameter param2 = new StringCollectionParameter();
            SetParameter(KeyOpenedFiles, param2);
            param2 = GetParameter(KeyOpenedFiles) as StringCollectionParameter;
            // Same starting state as SampleFiles: a single empty-string entry.
            ICoreList<string> list2 = new CoreList<string>();
            list2.Add(string.Empty);
            param2.Value = list2;
            param2.DefaultValue = list2.Clone();
            param2.DisplayName = Resources.PSetQualCompareDataFiles_OpenedFiles;

            UpdateReportableFlags();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PSetQualCompareDataFiles"/> class.
        /// </summary>
        /// <param name="source">The source.</param>
        public PSetQualCompareDataFiles(PSetQualCompareDataFiles source):base(source)
        {
            // Only base(source) deals with the source. This constructor does not copy
            // OpenedFilesAnalysisIds, FilesToBeOpened or OpenedFilesResultStatus, so they keep
            // their field initializers.
            UpdateReportableFlags(); 
        }

        #endregion

     
        #region API

        public string ReferenceFile
        {
            get
            {
                var strParam = this[KeyReferenceFile] as IStringParameter;
                return strParam.Value;
            }
            set
            {
                var strParam = this[KeyReferenceFile] as IStringParameter;
                strParam.Value = value;
            }
        }

        public ICoreList<string> SampleFiles
        {
            get
            {
                var strParam = this[KeySampleFiles] as IStringCollectionParameter;
                return strParam.Value;
            }
            set
            {
                var strParam = this[KeySampleFiles] as IStringCollectionParameter;
                strParam.Value = value;
            }
        }

        public ICoreList<string> OpenedFiles
        {
            get
            {
                var strParam = this[KeyOpenedFiles] as IStringCollectionParameter;
                return strParam.Value;
            }
            set
            {
                var strParam = this[KeyOpenedFiles] as IStringCollectionParameter;
                strParam.Value = value;
            }
        }

        /// <summary>
        /// A plain field, not a keyed parameter. It has no key, and UpdateReportableFlags and this
        /// class's Validate never touch it.
        /// </summary>
        private List<int> m_openedFilesAnalysisIds = new List<int>();
        public List<int> OpenedFilesAnalysisIds
        {
            get
            {
                return m_openedFilesAnalysisIds;
            }
            set
            {
                // Replaces the list reference outright. Null is accepted, and later reads then
                // return null.
                m_openedFilesAnalysisIds = value;
            }
        }

        private List<string> m_filesToBeOpened = new List<string>();
        public List<string> FilesToBeOpened
        {
            get
            {
                return m_filesToBeOpened;
            }
            set
            {
                m_filesToBeOpened = value;
            }
        }

        /// <summary>
        /// Uses the default string comparer, which is ordinal and case-sensitive, so names that
        /// differ only in letter case are separate entries.
        /// </summary>
        private Dictionary<string, bool> m_openedFilesResultStatus = new Dictionary<string, bool>();
        public Dictionary<string, bool> OpenedFilesResultStatus
        {
            get
            {
                return m_openedFilesResultStatus;
            }
            set
            {
                m_openedFilesResultStatus = value;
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
            return new PSetQualCompareDataFiles(this);
        }

        /// <summary>
        /// Validates this instance
        /// </summary>
        /// <returns>
        /// True if valid
        /// </returns>
        public override bool Validate()
        {
            // Only validates and records IsValid. Unlike the constructors, it does not refresh
            // reportable flags, which this class always sets to true anyway.
            lock (this)
            {
                bool retVal = base.Validate();
                IsValid = retVal;
                return retVal;
            }
        }

        /// <summary>
        /// All three keyed entries are reportable whatever their values.
        /// </summary>
        private void UpdateReportableFlags()
        {
            this[KeyReferenceFile].IsReportable = true;
            this[KeySampleFiles].IsReportable = true;
            this[KeyOpenedFiles].IsReportable = true;
        }

        #endregion


        #region Clone

        /// <summary>
        /// Clone this instance.
        /// </summary>
        /// <returns>
        /// IPSetQualCompareDataFiles
        /// </returns>
        public new IPSetQualCompareDataFiles Clone()
        {
            // Hides the base Clone so that it returns the interface type, and builds the copy
            // through MakeClone and the copy constructor.
            return MakeClone() as IPSetQualCompareDataFiles;
        }
        #endregion

        #region Equals

        /// <summary>
        /// Equalses the specified other.
        /// </summary>
        /// <param name="other">The other.</param>
        public bool Equals(IPSetQualCompareDataFiles other)
        {
            // Delegates to the base comparison; this method adds nothing to it.
            return base.Equals(other);
        }
        #endregion

    }

}
