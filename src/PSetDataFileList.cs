using System.IO;
using System.Linq;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Interface <see cref="IPSetDataFileList"/> defines information on which datafiles to process
    /// </summary>
    [System.Serializable]
    public class PSetDataFileList : ParameterSet, IPSetDataFileList
    {
        #region Constructors

        /// <summary>
        /// Constructor for <see cref="PSetDataFileList"/>
        /// </summary>
        public PSetDataFileList()
        {
            // Both keys are registered in the constructor, so the property getters can dereference
            // the lookup result without a null check.
            StringParameter recentOpenedDirectory = new StringParameter();
            SetParameter(KeyRecentOpenedDirectory, recentOpenedDirectory);
            recentOpenedDirectory = GetParameter(KeyRecentOpenedDirectory) as StringParameter;
            recentOpenedDirectory.Value = string.Empty;
            recentOpenedDirectory.DefaultValue = string.Empty;
            var batchExtractorFileFilter = new BatchExtractorFileFilter();
            // The stored instance is read back, so the list is set on the object the set actually
            // holds.
            this.SetParameter(PSetDataFileList.KeyBatchExtractorFileName, (IParameter) batchExtractorFileFilter);
            batchExtractorFileFilter = this.GetParameter(PSetDataFileList.KeyBatchExtractorFileName) as BatchExtractorFileFilter;
            ICoreList<IBatchExtractorFileSelect> coreList = (ICoreList<IBatchExtractorFileSelect>) new CoreList<IBatchExtractorFileSelect>();
            // One list instance is both value and default, so changes made in place to Value also
            // show up in DefaultValue.
            batchExtractorFileFilter.Value = coreList;
            batchExtractorFileFilter.DefaultValue = coreList;
        }
        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="dg"></param>
        public PSetDataFileList(PSetDataFileList dg)
        {
            // Only CopyFrom fills this instance, and the parameterless constructor's registration
            // does not run.
            this.CopyFrom(dg);
        }


        #endregion

        #region Public fields

        public static readonly string KeyBatchExtractorFileName = "WizardBatchExtractorFileName";
        public static readonly string KeyRecentOpenedDirectory = "WizardRecentOpenedDirectory";

        #endregion

        /// <summary>
        /// Value of <see cref="IPSetDataFileList.RecentOpenedDirectory"/>
        /// </summary>
        public string RecentOpenedDirectory
        {
            get
            {
                IStringParameter p = this[KeyRecentOpenedDirectory] as IStringParameter;
                return p.Value;
            }
            set
            {
                IStringParameter p = this[KeyRecentOpenedDirectory] as IStringParameter;
                p.Value = value;
            }
        }

        public ICoreList<IBatchExtractorFileSelect> SelectedFileName
        {
            get
            {
                IBatchExtractorFileFilter p = this[KeyBatchExtractorFileName] as IBatchExtractorFileFilter;
                return p.Value;
            }
            set
            {
                IBatchExtractorFileFilter p = this[KeyBatchExtractorFileName] as IBatchExtractorFileFilter;
                p.Value = value;
            }
        }


        #region Private functions

        /// <summary>
        /// The clone method to create an exact matched copy of this instance.
        /// </summary>
        /// <returns>Clone parameter.</returns>
        protected override IParameter MakeClone()
        {
            return new PSetDataFileList(this);
        }
        #endregion

        #region Validation

        /// <summary>
        /// Validates the parameters in this collection.
        /// </summary>
        /// <returns>Returns true if in a valid state. Otherwise, returns false.</returns>
        public override bool Validate()
        {
            bool returnValue;

            // Validation sets shared IsValid state, so it runs under a lock on this instance.
            lock (this)
            {
                IsValid = base.Validate();
                // An empty file list is always valid, even if base validation failed just above.
                if (!this.SelectedFileName.Any<IBatchExtractorFileSelect>())
                {
                    IsValid = returnValue = true;
                    return returnValue;
                }
                else if (IsValid)
                {
                    // The list fails when any of the entries does not name an existing directory.
                    // Every selected folder must exist to pass. FileName is checked as a
                    // directory, not as a file.
                    if (!this.SelectedFileName.All<IBatchExtractorFileSelect>((System.Func<IBatchExtractorFileSelect, bool>) (fs => Directory.Exists(fs.FileName))))
                    {
                        this.IsValid = false;
                        var builder = new System.Text.StringBuilder();
                        builder.Append(Resources.PSetFilePathName_Validation);
                        // The error is placed on the file-list parameter so the message belongs to
                        // that entry.
                        this[PSetDataFileList.KeyBatchExtractorFileName].IsValid = false;
                        this[PSetDataFileList.KeyBatchExtractorFileName].ValidationMessage = builder.ToString();
                    }

                  
                }
                returnValue = IsValid;
            }

            return returnValue;
        }
        #endregion

        #region Equals

        /// <summary>
        /// Evaluates if two parameter sets are equal.
        /// </summary>
        /// <param name="other">The parameter set to compare to.</param>
        /// <returns>True if the parameter sets are equal, false otherwise.</returns>
        public bool Equals(IPSetDataFileList other)
        {
            return base.Equals(other);
        }
        #endregion

        #region Clone

        /// <summary>
        /// Makes a deep clone of the current instance.
        /// </summary>
        /// <returns>The clone object.</returns>
        public IPSetDataFileList Clone()
        {
            return this.MakeClone() as IPSetDataFileList;
        }
        #endregion


    }
}
