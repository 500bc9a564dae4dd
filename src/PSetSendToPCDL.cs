using System;
using System.Globalization;
using System.IO;

namespace Agilent.MassSpectrometry.DataAnalysis
{

    /// <summary>
    /// Parameter set for sending compounds to a PCDL library.
    /// </summary>
    [Serializable]
    public class PSetSendToPCDL : ParameterSet, IPSetSendToPCDL
    {
        /// <summary>
        /// Represents the version of this class.
        /// </summary>
        private readonly int m_version;

        /// <summary>
        /// The Formula Annotation Peaks key.
        /// </summary>
        public static readonly string KeyFormulaAnnotationPeaks
            = "FormulaAnnotationPeaks";

        /// <summary>
        /// The KeyUseCalculatedMzIfPresent key.
        /// </summary>
        public static readonly string KeyUseCalculatedMzIfPresent
            = "UseCalculatedMzIfPresent";


        /// <summary>
        /// The KeyCdbFileName name key.
        /// </summary>
        public static readonly string KeyCdbFileName
            = "CdbFileName";


        /// <summary>
        /// The Conflict resolution key
        /// </summary>
        public static readonly string KeyConflictResolution
            = "ConflictResolution";

        /// <summary>
        /// The KeyUseBasePeakAbundanceFilter key.
        /// </summary>
        public const string KeyUseBasePeakAbundanceFilter = "UseBasePeakAbundanceFilter";

        /// <summary>
        /// Default value to apply a filter for base peak abundance.
        /// For using only spectrums having base peak intensity above the default value for
        /// Send to PCDL.
        /// </summary>
        public const bool DefaultUseBasePeakAbundanceFilter = true;

        /// <summary>
        /// The KeyMinimumBasePeakAbundance key.
        /// </summary>
        public const string KeyMinimumBasePeakAbundance = "MinimumBasePeakAbundance";

        /// <summary>
        /// Default lower bound of Base peak abundance range for using only spectrums having
        /// base peak intensity above this value for Send to PCDL.Choose a value based on the
        /// width of your mz range of the spectra.   If the detect mz range is very
        /// large (like 10,000amu), then choose a bigger value.
        /// </summary>
        public const double DefaultMinimumBasePeakAbundance = 1000;

        /// <summary>
        /// The KeyIsToSendOnlyHighlightedCompounds key.
        /// </summary>
        public const string KeyIsToSendOnlyHighlightedCompounds 
            = "IsSendOnlyHighlightedCompounds";

        /// <summary>
        /// The KeyIsToSendAllIdentifiedCompounds key.
        /// </summary>
        public const string KeyIsToSendAllIdentifiedCompounds
            = "IsSendAllIdentifiedCompounds";

        /// <summary>
        /// The KeySendToPCDLUpdateOptions key.
        /// </summary>
        public const string KeySendToPCDLUpdateOptions 
            = "SendToPCDLUpdateOptions";

        /// <summary>
        /// The Conflict resolution for Retention time key.
        /// </summary>
        public static readonly string KeyRTConflictResolution
            = "RTConflictResolution";

        /// <summary>
        /// The Conflict resolution for Retention index key.
        /// </summary>
        public static readonly string KeyRIConflictResolution
            = "RIConflictResolution";

        /// <summary>
        /// Constructor
        /// </summary>
        public PSetSendToPCDL()
            : base()
        {
            string resourcePrefix = string.Empty;

            // Each entry is registered with SetParameter and then fetched back by key before it is
            // configured, so the settings are applied to whatever instance the set holds under
            // that key rather than to the local object.
            BoolParameter parameter = new BoolParameter(false);

            string paramSetDescription = Resources.PSetSendToPCDL_PSetSendToPCDL;
            this.SetParameter(KeyFormulaAnnotationPeaks, parameter);
            parameter = this.GetParameter(KeyFormulaAnnotationPeaks) as BoolParameter;
            resourcePrefix = string.Format(CultureInfo.InvariantCulture, Resources.StringFormat_0_1, paramSetDescription, KeyFormulaAnnotationPeaks);
            // The second argument passes true to GetResourceString for each resource lookup; the
            // display name comes from resources rather than from the key itself.
            parameter.DisplayName = BaseUtilities.GetResourceString(resourcePrefix, true);
            parameter.Value = false;
            parameter.DefaultValue = false;

            parameter = new BoolParameter(false);
            this.SetParameter(KeyUseCalculatedMzIfPresent, parameter);
            parameter = this.GetParameter(KeyUseCalculatedMzIfPresent) as BoolParameter;
            resourcePrefix = string.Format(CultureInfo.InvariantCulture, Resources.StringFormat_0_1, paramSetDescription, KeyUseCalculatedMzIfPresent);
            parameter.DisplayName = BaseUtilities.GetResourceString(resourcePrefix, true);
            parameter.Value = false;
            parameter.DefaultValue = false;

            StringParameter strParam = new StringParameter();          
            this.SetParameter(KeyCdbFileName, strParam);
            strParam = this.GetParameter(KeyCdbFileName) as StringParameter;
            resourcePrefix = string.Format(CultureInfo.InvariantCulture, Resources.StringFormat_0_1, paramSetDescription, KeyCdbFileName);
            strParam.DisplayName = BaseUtilities.GetResourceString(resourcePrefix , true);
            // Set the default value to the empty PCDL.
            string emptyPcdl = string.Format(@"{0}\PCDL\Empty.cdb", CoreUtilities.GetCustomerHomePath());
            strParam.Value = emptyPcdl;
            strParam.DefaultValue = emptyPcdl;

            EnumParameter<SendToPCDLConflictResolution> enumParam
                = new EnumParameter<SendToPCDLConflictResolution>();
            this.SetParameter(KeyConflictResolution, enumParam);
            enumParam = this.GetParameter(KeyConflictResolution) as EnumParameter<SendToPCDLConflictResolution>;
            // Entries from here on get an empty display name, unlike the first three, whose names
            // come from resources.
            enumParam.DisplayName = string.Empty;
            enumParam.Value = SendToPCDLConflictResolution.OverWrite;
            enumParam.DefaultValue = SendToPCDLConflictResolution.OverWrite;

            BoolParameter boolParam;
            DoubleParameter dblParam;
            boolParam = new BoolParameter();
            SetParameter(KeyUseBasePeakAbundanceFilter, boolParam);
            boolParam = GetParameter(KeyUseBasePeakAbundanceFilter) as BoolParameter;
            boolParam.DisplayName = string.Empty;
            boolParam.Value = DefaultUseBasePeakAbundanceFilter;
            boolParam.DefaultValue = DefaultUseBasePeakAbundanceFilter;

            dblParam = new DoubleParameter();
            SetParameter(KeyMinimumBasePeakAbundance, dblParam);
            dblParam = GetParameter(KeyMinimumBasePeakAbundance) as DoubleParameter;
            dblParam.DisplayName = string.Empty;
            dblParam.Value = DefaultMinimumBasePeakAbundance;
            dblParam.DefaultValue = DefaultMinimumBasePeakAbundance;

            // Both scope flags are kept as separate booleans with no check between them. By
            // default only highlighted compounds are sent and "all identified" is off.
            parameter = new BoolParameter(false);
            SetParameter(KeyIsToSendOnlyHighlightedCompounds, parameter);
            parameter = GetParameter(KeyIsToSendOnlyHighlightedCompounds) as BoolParameter;
            parameter.DisplayName = string.Empty;
            parameter.Value = true;
            parameter.DefaultValue = true;

            parameter = new BoolParameter(false);
            SetParameter(KeyIsToSendAllIdentifiedCompounds, parameter);
            parameter = GetParameter(KeyIsToSendAllIdentifiedCompounds) as BoolParameter;
            parameter.DisplayName = string.Empty;
            parameter.Value = false;
            parameter.DefaultValue = false;

            var pcdlUpdateOptions = new EnumParameter<SendToPCDLUpdateOptions>();
            this.SetParameter(KeySendToPCDLUpdateOptions, pcdlUpdateOptions);
            pcdlUpdateOptions = this.GetParameter(KeySendToPCDLUpdateOptions) as EnumParameter<SendToPCDLUpdateOptions>;
            pcdlUpdateOptions.DisplayName = string.Empty;
            // The update options form a flag set. The default selects all three parts that
            // Validate accepts, so a fresh set passes the "at least one option" rule.
            var defaultResoultionOptions = SendToPCDLUpdateOptions.SpectraRecord | SendToPCDLUpdateOptions.SummaryInformation | SendToPCDLUpdateOptions.Hits;
            pcdlUpdateOptions.Value = defaultResoultionOptions;
            pcdlUpdateOptions.DefaultValue = defaultResoultionOptions;

            // Retention time and retention index each have their own conflict resolution entry,
            // separate from the general one, and all three default to OverWrite.
            enumParam = new EnumParameter<SendToPCDLConflictResolution>();
            this.SetParameter(KeyRTConflictResolution, enumParam);

            enumParam = this.GetParameter(KeyRTConflictResolution) as EnumParameter<SendToPCDLConflictResolution>;
            enumParam.DisplayName = string.Empty;
            enumParam.Value = SendToPCDLConflictResolution.OverWrite;
            enumParam.DefaultValue = SendToPCDLConflictResolution.OverWrite;

            enumParam = new EnumParameter<SendToPCDLConflictResolution>();
            this.SetParameter(KeyRIConflictResolution, enumParam);

            enumParam = this.GetParameter(KeyRIConflictResolution) as EnumParameter<SendToPCDLConflictResolution>;
            enumParam.DisplayName = string.Empty;
            enumParam.Value = SendToPCDLConflictResolution.OverWrite;
            enumParam.DefaultValue = SendToPCDLConflictResolution.OverWrite;

            // This runs last so that it sees every parameter already registered with its defaults.
            this.InitializeForAppFeatureConfiguration();
        }
 

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="source">Source object for the copy constructor.</param>
        public PSetSendToPCDL(PSetSendToPCDL source)
            : base(source)
        {
        }

        /// <summary>
        /// MakeClone
        /// </summary>
        /// <returns>IParameter object.</returns>
        protected override IParameter MakeClone()
        {
            return new PSetSendToPCDL(this);
        }

        /// <summary>
        /// Checks if this parameter is valid.
        /// </summary>
        /// <returns>True if valid otherwise false.</returns>
        public override bool Validate()
        {
            bool isValid = true;

            // The lock is held on the instance while the parameters are checked and their IsValid
            // and ValidationMessage fields are written.
            lock (this)
            {
                isValid = base.Validate();
                // CDB filename
                if (isValid)
                {
                    StringParameter param = this[KeyCdbFileName] as StringParameter;

                    // Opening or reading the library can throw. The exception's message is then
                    // shown on the file name parameter, so validation returns false instead of
                    // throwing.
                    try
                    {
                        string message = string.Empty;
                        if (!IsValidLibrary(param.Value, out message))
                        {
                            isValid = false;
                            param.IsValid = false;
                            param.ValidationMessage = message;
                        }                       
                    }
                    catch (Exception ex)
                    {
                        isValid = false;
                        param.IsValid = false;
                        param.ValidationMessage = ex.Message;
                    }

                    var pcdlUpdateOptions = this[KeySendToPCDLUpdateOptions] as EnumParameter<SendToPCDLUpdateOptions>;

                    // At least one of SpectraRecord, SummaryInformation or Hits must be set. A
                    // value of none, or only other flags, is rejected.
                    if (!pcdlUpdateOptions.Value.HasFlag(SendToPCDLUpdateOptions.SpectraRecord) && !pcdlUpdateOptions.Value.HasFlag(SendToPCDLUpdateOptions.SummaryInformation) && !pcdlUpdateOptions.Value.HasFlag(SendToPCDLUpdateOptions.Hits))
                    {
                        isValid = false;
                        pcdlUpdateOptions.IsValid = false;
                        pcdlUpdateOptions.ValidationMessage = Resources.SendToPCDLErr_SelectAtLeastOnePCDLUpdateOption;
                    }
                }
            }

            // The set's overall validity is always overwritten here, including when base
            // validation failed.
            IsValid = isValid;
            return isValid;
        }

        /// <summary>
        /// Checks if the File path is a valid library
        /// </summary>
        /// <param name="path">Path of the library.</param>
        /// <param name="msg">Error Message.</param>
        /// <returns>True if its valid otherwise false.</returns>
        private bool IsValidLibrary(string path, out string msg)
        {
            bool ret = true;
            msg = "";

            // A path that is only whitespace is treated the same as an empty one.
            if (string.IsNullOrEmpty(path) || string.IsNullOrWhiteSpace(path))
            {
                msg = Resources.SendTOPcdlErr_EmptyPath;
                ret = false;
            }
            else if (!File.Exists(path))
            {
                msg = Resources.SendTOPcdlErr_LibNotFound;
                ret = false;
            }
            else
            {
                using (CDBData cdb = new CDBData())
                {
                    // The library is opened from the directory that contains the path and is then
                    // pointed at the file itself.
                    cdb.Initialize(Path.GetDirectoryName(path), "Agilent Technologies, Inc.");
                    cdb.SetDatabase(path);

                    // Prevent selection of a master library.
                    if (cdb.IsMaster())
                    {
                        msg = Resources.SendTOPcdlErr_MasterLibSelected;
                        ret = false;
                    }
                    else
                    {
                        CDBLibraryInfo library = cdb.GetDatabaseInfo();
                        // When no database info is returned, the version check is skipped and the
                        // library is accepted. For example, major version 6 is rejected, while 7
                        // or higher passes.
                        if ((library != null) && (library.LibraryVersionMajor < 7))
                        {
                            // The offending path is inserted into the message so the user can see
                            // which file was rejected.
                            msg = string.Format(Resources.SendTOPcdlErr_OldLibSelected, path);
                            ret = false;
                        }
                    }
                }
            }

            return ret;
        }
                           
        /// <summary>
        /// Gets or sets the formula annotation peaks key.
        /// </summary>
        public bool FormulaAnnotationPeaks
        {
            get
            {
                var param = this[KeyFormulaAnnotationPeaks] as IBoolParameter;
                return param.Value;
            }
            set
            {
                var param = this[KeyFormulaAnnotationPeaks] as IBoolParameter;
                param.Value = value;
            }
        }

        /// <summary>
        /// Gets or sets the UseCalculatedMzIfPresent value.
        /// </summary>
        public bool UseCalculatedMzIfPresent
        {
            get
            {
                var param = this[KeyUseCalculatedMzIfPresent] as IBoolParameter;
                return param.Value;
            }
            set
            {
                var param = this[KeyUseCalculatedMzIfPresent] as IBoolParameter;
                param.Value = value;
            }
        }

        /// <summary>
        ///   Gets or sets the CDBFileName value.
        /// </summary>
        public string CdbFilename
        {
            get
            {
                var param = this[KeyCdbFileName] as IStringParameter;
                return param.Value;
            }
            set
            {
                var param = this[KeyCdbFileName] as IStringParameter;
                param.Value = value;
            }
        }

        /// <summary>
        /// Gets or sets the ConflictResolution value.
        /// </summary>
        public SendToPCDLConflictResolution ConflictResolution
        {
            get
            {
                var param = this[KeyConflictResolution] as IEnumParameter<SendToPCDLConflictResolution>;
                return param.Value;
            }
            set
            {
                var param = this[KeyConflictResolution] as IEnumParameter<SendToPCDLConflictResolution>;
                param.Value = value;
            }
        }

        /// <summary>
        ///   Gets or sets the UseBasePeakAbundanceFilter value.
        /// </summary>
        public bool UseBasePeakAbundanceFilter
        {
            get
            {
                var param = this[KeyUseBasePeakAbundanceFilter] as BoolParameter;
                return param.Value;
            }
            set
            {
                var param = this[KeyUseBasePeakAbundanceFilter] as BoolParameter;
                param.Value = value;
            }
        }

        /// <summary>
        /// Gets or sets MinimumBasePeakAbundance value.
        /// </summary>
        public double MinimumBasePeakAbundance
        {
            get
            {
                var param = this[KeyMinimumBasePeakAbundance] as DoubleParameter;
                return param.Value;
            }
            set
            {
                var param = this[KeyMinimumBasePeakAbundance] as DoubleParameter;
                param.Value = value;
            }
        }

        /// <summary>
        /// Gets or sets IsSendOnlyHighlightedCompounds value.
        /// </summary>
        public bool IsSendOnlyHighlightedCompounds
        {
            get
            {
                var param = this[KeyIsToSendOnlyHighlightedCompounds] as BoolParameter;
                return param.Value;
            }
            set
            {
                var param = this[KeyIsToSendOnlyHighlightedCompounds] as BoolParameter;
                param.Value = value;
            }
        }

        /// <summary>
        /// Gets or sets IsSendAllIdentifiedCompounds value.
        /// </summary>
        public bool IsSendAllIdentifiedCompounds
        {
            get
            {
                var param = this[KeyIsToSendAllIdentifiedCompounds] as BoolParameter;
                return param.Value;
            }
            set
            {
                var param = this[KeyIsToSendAllIdentifiedCompounds] as BoolParameter;
                param.Value = value;
            }
        }

        /// <summary>
        /// Gets or sets the SendToPCDLUpdateOptions value.
        /// </summary>
        public SendToPCDLUpdateOptions SendToPCDLUpdateOptions
        {
            get
            {
                var param = this[KeySendToPCDLUpdateOptions] as IEnumParameter<SendToPCDLUpdateOptions>;
                return param.Value;
            }
            set
            {
                var param = this[KeySendToPCDLUpdateOptions] as IEnumParameter<SendToPCDLUpdateOptions>;
                param.Value = value;
            }
        }

        /// <summary>
        ///   Gets or sets the ConflictResolution for retention time value.
        /// </summary>
        public SendToPCDLConflictResolution RTConflictResolution
        {
            get
            {
                var param = this[KeyRTConflictResolution] as IEnumParameter<SendToPCDLConflictResolution>;
                return param.Value;
            }
            set
            {
                var param = this[KeyRTConflictResolution] as IEnumParameter<SendToPCDLConflictResolution>;
                param.Value = value;
            }
        }

        /// <summary>
        ///   Gets or sets the ConflictResolution for retention index value.
        /// </summary>
        public SendToPCDLConflictResolution RIConflictResolution
        {
            get
            {
                var param = this[KeyRIConflictResolution] as IEnumParameter<SendToPCDLConflictResolution>;
                return param.Value;
            }
            set
            {
                var param = this[KeyRIConflictResolution] as IEnumParameter<SendToPCDLConflictResolution>;
                param.Value = value;
            }
        }

        /// <summary>
        /// Makes a deep copy of an object of type IPSetSendToPCDL.
        /// </summary>
        public IPSetSendToPCDL Clone()
        {
            var clone = MakeClone() as IPSetSendToPCDL;
            return clone;
        }

        /// <summary>
        /// Tests equality of IPSetSendToPCDL objects.
        /// </summary>
        /// <param name="other">Object to compare it to.</param>
        /// <returns>True if equal, otherwise false.</returns>
        public bool Equals(IPSetSendToPCDL other)
        {
            // Equality is the base set comparison of all keyed parameters.
            return base.Equals((IParameterSet)other);
        }
    }
}
