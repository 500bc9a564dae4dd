using System;


using System.Text;

using System.Diagnostics.CodeAnalysis;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Common report settings parameter set
    /// </summary>
    [Serializable]
    public class PSetCommonReportSettings : ParameterSet, IPSetCommonReportSettings
    {
        #region Definitions
        #region Keys and names

        /// <summary>
        /// Limit chromatogram peaks flag key
        /// </summary>
        public static readonly string KeyLimitChromPeaks = "LimitChromPeaks";
        /// <summary>
        /// Maximum chromatogram peaks key
        /// </summary>
        public static readonly string KeyMaxChromPeaks = "MaxChromPeaks";
        /// <summary>
        /// Limit spectrum peaks flag key
        /// </summary>
        public static readonly string KeyLimitSpectrumPeaks = "LimitSpectrumPeaks";
        /// <summary>
        /// Maximum spectrum peaks key
        /// </summary>
        public static readonly string KeyMaxSpectrumPeaks = "MaxSpectrumPeaks";
        /// <summary>
        /// Chromatogram plot orientation key
        /// </summary>
        public static readonly string KeyOrientation = "Orientation";
        /// <summary>
        /// Page size key
        /// </summary>
        public const string KeyPageSize = "PageSize";
        /// <summary>
        /// Hide empty columns flag key
        /// </summary>
        public static readonly string KeyHideEmptyColumns = "HideEmptyColumns";
        /// <summary>
        /// Show sample information flag key
        /// </summary>
        public static readonly string KeyShowSampleInformation = "ShowSampleInformation";
        /// <summary>
        /// Use user chromatogram plot limits flag key
        /// </summary>
        public static readonly string KeyUseUserChromPlotLimits = "UseUserChromPlotLimits";
        /// <summary>
        /// Use compound chromatogram plot limits flag key
        /// </summary>
        public static readonly string KeyUseCpdChromPlotLimits = "UseCpdChromPlotLimits";
        /// <summary>
        /// Use MS spectrum plot limits flag key
        /// </summary>
        public static readonly string KeyUseMsSpectrumPlotLimits = "UseMsSpectrumPlotLimits";
        /// <summary>
        /// Use MS/MS spectrum plot limits flag key
        /// </summary>
        public static readonly string KeyUseMsMsSpectrumPlotLimits = "UseMsMsSpectrumPlotLimits";
        /// <summary>
        /// Use deconvoluted spectrum plot limits flag key
        /// </summary>
        public static readonly string KeyUseDeconvolutedSpectrumPlotLimits = "UseDeconvolutedSpectrumPlotLimits";
        /// <summary>
        /// Use UV spectrum plot limits flag key
        /// </summary>
        public static readonly string KeyUseUvSpectrumPlotLimits = "UseUvSpectrumPlotLimits";
        /// <summary>
        /// User chromatogram plot limits key
        /// </summary>
        public static readonly string KeyUserChromPlotLimits = "UserChromPlotLimits";
        /// <summary>
        /// Compound chromatogram plot limits key
        /// </summary>
        public static readonly string KeyCpdChromPlotLimits = "CpdChromPlotLimits";
        /// <summary>
        /// MS spectrum plot limits key
        /// </summary>
        public static readonly string KeyMsSpectrumPlotLimits = "MsSpectrumPlotLimits";
        /// <summary>
        /// MS/MS spectrum plot limits key
        /// </summary>
        public static readonly string KeyMsMsSpectrumPlotLimits = "MsMsSpectrumPlotLimits";
        /// <summary>
        /// Deconvoluted spectrum plot limits key
        /// </summary>
        public static readonly string KeyDeconvolutedSpectrumPlotLimits = "DeconvolutedSpectrumPlotLimits";
        /// <summary>
        /// UV spectrum plot limits key
        /// </summary>
        public static readonly string KeyUvSpectrumPlotLimits = "UvSpectrumPlotLimits";
        /// <summary>
        /// Limit identification hits
        /// </summary>
        public static readonly string KeyLimitIdentificationHits = "LimitIdentificationHits";
        /// <summary>
        /// Maximum identification hits
        /// </summary>
        public static readonly string KeyMaxIdentificationHits = "MaxIdentificationHits";
        #endregion
        #endregion

        #region Implementation
        #region Data Members

        /// <summary>
        /// This field is declared but not set or read anywhere in the class.
        /// </summary>
        private readonly int m_version;
        #endregion

        #region Construction

        /// <summary>
        /// Empty constructor
        /// </summary>
        public PSetCommonReportSettings()
        {
            // create orientation parameter
            EnumParameter<ReportOrientationType> orientationParameter = new EnumParameter<ReportOrientationType>();
            // SetParameter stores the new parameter under the key, and GetParameter reads it back
            // so later settings go to the instance the set actually holds rather than to the local
            // one passed in. Every parameter block below follows this set-then-get order, and the
            // key constants double as the names the indexer and property accessors look up.
            this.SetParameter(PSetCommonReportSettings.KeyOrientation, orientationParameter);
            orientationParameter = this.GetParameter(PSetCommonReportSettings.KeyOrientation) as EnumParameter<ReportOrientationType>;

            // set defaults
            orientationParameter.Value = ReportOrientationType.Portrait;
            orientationParameter.DefaultValue = ReportOrientationType.Portrait;
            
            // always localized since it is a display name
            orientationParameter.DisplayName = Resources.Page_Orientation;
            
            // create page size parameter
            EnumParameter<ReportPageSize> pageSizeParameter = new EnumParameter<ReportPageSize>();
            this.SetParameter(PSetCommonReportSettings.KeyPageSize, pageSizeParameter);
            pageSizeParameter = this.GetParameter(PSetCommonReportSettings.KeyPageSize) as EnumParameter<ReportPageSize>;

            // set defaults
            pageSizeParameter.Value = CoreUtilities.DefaultPageSize();
            pageSizeParameter.DefaultValue = CoreUtilities.DefaultPageSize();
            
            // always localized since it is a display name
            pageSizeParameter.DisplayName = Resources.Page_Size;
            
            // create limit chrom peaks parameter
            BoolParameter limitChromPeaksParameter = new BoolParameter();
            this.SetParameter(PSetCommonReportSettings.KeyLimitChromPeaks, limitChromPeaksParameter);
            limitChromPeaksParameter = this.GetParameter(PSetCommonReportSettings.KeyLimitChromPeaks) as BoolParameter;

            // set defaults
            limitChromPeaksParameter.Value = true;
            limitChromPeaksParameter.DefaultValue = true;
            
            // always localized since it is a display name
            limitChromPeaksParameter.DisplayName = Resources.PSetCommonReportSettings_ChromPeaks;
            
            // create max chrom peaks parameter
            LongParameter maxChromPeaksParameter = new LongParameter();
            this.SetParameter(PSetCommonReportSettings.KeyMaxChromPeaks, maxChromPeaksParameter);
            maxChromPeaksParameter = this.GetParameter(PSetCommonReportSettings.KeyMaxChromPeaks) as LongParameter;

            // set defaults
            maxChromPeaksParameter.Value = 10;
            maxChromPeaksParameter.DefaultValue = 10;
            
            // set limits
            LongParameterLimit longLimit = new LongParameterLimit(1, long.MaxValue, LimitType.Allowed, LimitType.None);
            maxChromPeaksParameter.SetLimits(longLimit);
            
            // always localized since it is a display name
            maxChromPeaksParameter.DisplayName = Resources.CommonReportSettings_MaxChromPeak;
            
            // create limit spectrum peaks parameter
            BoolParameter limitSpecPeaksParameter = new BoolParameter();
            this.SetParameter(PSetCommonReportSettings.KeyLimitSpectrumPeaks, limitSpecPeaksParameter);
            limitSpecPeaksParameter = this.GetParameter(PSetCommonReportSettings.KeyLimitSpectrumPeaks) as BoolParameter;

            // set defaults
            limitSpecPeaksParameter.Value = true;
            limitSpecPeaksParameter.DefaultValue = true;
            
            // always localized since it is a display name
            limitSpecPeaksParameter.DisplayName = Resources.PSetCommonReportSettings_MassSpecPeaks;
            
            // create max spectrum peaks parameter
            LongParameter maxSpecPeaksParameter = new LongParameter();
            this.SetParameter(PSetCommonReportSettings.KeyMaxSpectrumPeaks, maxSpecPeaksParameter);
            maxSpecPeaksParameter = this.GetParameter(PSetCommonReportSettings.KeyMaxSpectrumPeaks) as LongParameter;

            // set defaults
            maxSpecPeaksParameter.Value = 10;
            maxSpecPeaksParameter.DefaultValue = 10;
            
            // set limits
            longLimit = new LongParameterLimit(1, long.MaxValue, LimitType.Allowed, LimitType.None);
            maxSpecPeaksParameter.SetLimits(longLimit);

            // always localized since it is a display name
            maxSpecPeaksParameter.DisplayName = Resources.CommonReportSettings_MaxSpecPeak;

            // create hide empty columns parameter
            BoolParameter hideEmptyColumnsParameter = new BoolParameter();
            this.SetParameter(PSetCommonReportSettings.KeyHideEmptyColumns, hideEmptyColumnsParameter);
            hideEmptyColumnsParameter = this.GetParameter(PSetCommonReportSettings.KeyHideEmptyColumns) as BoolParameter;

            // set defaults
            hideEmptyColumnsParameter.Value = true;
            hideEmptyColumnsParameter.DefaultValue = true;
            
            // always localized since it is a display name
            hideEmptyColumnsParameter.DisplayName = Resources.PSetCommonReportSettings_HideEmptyColumns;
            
            // create show sample info parameter
            BoolParameter showSampleInfoParameter = new BoolParameter();
            this.SetParameter(PSetCommonReportSettings.KeyShowSampleInformation, showSampleInfoParameter);
            showSampleInfoParameter = this.GetParameter(PSetCommonReportSettings.KeyShowSampleInformation) as BoolParameter;

            // set defaults
            showSampleInfoParameter.Value = true;
            showSampleInfoParameter.DefaultValue = true;
            
            // always localized since it is a display name
            showSampleInfoParameter.DisplayName = Resources.PSetCommonReportSettings_ShowSampleInfo;

            // create empty plot limit flags
            BoolParameter useUserChromPlotLimitsParameter = new BoolParameter();
            this.SetParameter(PSetCommonReportSettings.KeyUseUserChromPlotLimits, useUserChromPlotLimitsParameter);
            useUserChromPlotLimitsParameter = this.GetParameter(PSetCommonReportSettings.KeyUseUserChromPlotLimits) as BoolParameter;

            // set defaults
            useUserChromPlotLimitsParameter.Value = false;
            useUserChromPlotLimitsParameter.DefaultValue = false;
            
            // always localized since it is a display name
            useUserChromPlotLimitsParameter.DisplayName = Resources.PSetCommonReportSettings_UserChrom;
            
            // create empty plot limit flags
            BoolParameter useCpdChromPlotLimitsParameter = new BoolParameter();
            this.SetParameter(PSetCommonReportSettings.KeyUseCpdChromPlotLimits, useCpdChromPlotLimitsParameter);
            useCpdChromPlotLimitsParameter = this.GetParameter(PSetCommonReportSettings.KeyUseCpdChromPlotLimits) as BoolParameter;

            // set defaults
            useCpdChromPlotLimitsParameter.Value = false;
            useCpdChromPlotLimitsParameter.DefaultValue = false;
            
            // always localized since it is a display name
            useCpdChromPlotLimitsParameter.DisplayName = Resources.PSetCommonReportSettings_CpdChrom;

            // create empty plot limit flags
            BoolParameter useMsSpectrumPlotLimitsParameter = new BoolParameter();
            this.SetParameter(PSetCommonReportSettings.KeyUseMsSpectrumPlotLimits, useMsSpectrumPlotLimitsParameter);
            useMsSpectrumPlotLimitsParameter = this.GetParameter(PSetCommonReportSettings.KeyUseMsSpectrumPlotLimits) as BoolParameter;

            // set defaults
            useMsSpectrumPlotLimitsParameter.Value = false;
            useMsSpectrumPlotLimitsParameter.DefaultValue = false;
            
            // always localized since it is a display name
            useMsSpectrumPlotLimitsParameter.DisplayName = Resources.PSetCommonReportSettings_MSSpec;
            
            // create empty plot limit flags
            BoolParameter useMsMsSpectrumPlotLimitsParameter = new BoolParameter();
            this.SetParameter(PSetCommonReportSettings.KeyUseMsMsSpectrumPlotLimits, useMsMsSpectrumPlotLimitsParameter);
            useMsMsSpectrumPlotLimitsParameter = this.GetParameter(PSetCommonReportSettings.KeyUseMsMsSpectrumPlotLimits) as BoolParameter;

            // set defaults
            useMsMsSpectrumPlotLimitsParameter.Value = false;
            useMsMsSpectrumPlotLimitsParameter.DefaultValue = false;
            
            // always localized since it is a display name
            useMsMsSpectrumPlotLimitsParameter.DisplayName = Resources.PSetCommonReportSettings_MSMSSpec;
            
            // create empty plot limit flags
            BoolParameter useDconvSpectrumPlotLimitsParameter = new BoolParameter();
            this.SetParameter(PSetCommonReportSettings.KeyUseDeconvolutedSpectrumPlotLimits, useDconvSpectrumPlotLimitsParameter);
            useDconvSpectrumPlotLimitsParameter = this.GetParameter(PSetCommonReportSettings.KeyUseDeconvolutedSpectrumPlotLimits) as BoolParameter;

            // set defaults
            useDconvSpectrumPlotLimitsParameter.Value = false;
            useDconvSpectrumPlotLimitsParameter.DefaultValue = false;
            
            // always localized since it is a display name
            useDconvSpectrumPlotLimitsParameter.DisplayName = Resources.PSetCommonReportSettings_DeconvSpec;
            
            // create empty plot limit flags
            BoolParameter useUvSpectrumPlotLimitsParameter = new BoolParameter();
            this.SetParameter(PSetCommonReportSettings.KeyUseUvSpectrumPlotLimits, useUvSpectrumPlotLimitsParameter);
            useUvSpectrumPlotLimitsParameter = this.GetParameter(PSetCommonReportSettings.KeyUseUvSpectrumPlotLimits) as BoolParameter;

            // set defaults
            useUvSpectrumPlotLimitsParameter.Value = false;
            useUvSpectrumPlotLimitsParameter.DefaultValue = false;
            
            // always localized since it is a display name
            useUvSpectrumPlotLimitsParameter.DisplayName = Resources.PSetCommonReportSettings_UVSpec;
            
            // create default plot limits
            IRange defaultUserChromLimits = new MinMaxRange(2.0, 10.0);
            ((IUnitsAndPrecision)defaultUserChromLimits).DataValueType = DataValueType.Time;
            ((IUnitsAndPrecision)defaultUserChromLimits).DataUnit = DataUnit.Seconds;
            ((IUnitsAndPrecision)defaultUserChromLimits).PrecisionType = DisplayPrecisionType.Decimal;
            ((IUnitsAndPrecision)defaultUserChromLimits).PrecisionDigits = 3;

            // create user chromatogram plot limits parameter
            RangeParameter rangeParam = new RangeParameter();
            this.SetParameter(PSetCommonReportSettings.KeyUserChromPlotLimits, rangeParam);
            rangeParam = this.GetParameter(PSetCommonReportSettings.KeyUserChromPlotLimits) as RangeParameter;
            rangeParam.ConversionSupport = ConversionSupport.MzSupport;
            
            // set limits
            RangeParameterLimit limit = new RangeParameterLimit(0.0, 999.0, LimitType.Required, LimitType.Allowed);
            rangeParam.SetLimits(limit);
            
            // set defaults
            rangeParam.Value = defaultUserChromLimits;
            rangeParam.DefaultValue = defaultUserChromLimits;
            
            // always localized since it is a display name
            rangeParam.DisplayName = Resources.PSetCommonReportSettings_UserChrom;
            
            // create default plot limits
            defaultUserChromLimits = new MinMaxRange();
            ((IUnitsAndPrecision)defaultUserChromLimits).DataValueType = DataValueType.Time;
            ((IUnitsAndPrecision)defaultUserChromLimits).DataUnit = DataUnit.Seconds;
            ((IUnitsAndPrecision)defaultUserChromLimits).PrecisionType = DisplayPrecisionType.Decimal;
            ((IUnitsAndPrecision)defaultUserChromLimits).PrecisionDigits = 3;

            // create compound chromatogram plot limits parameter
            rangeParam = new RangeParameter();
            this.SetParameter(PSetCommonReportSettings.KeyCpdChromPlotLimits, rangeParam);
            rangeParam = this.GetParameter(PSetCommonReportSettings.KeyCpdChromPlotLimits) as RangeParameter;
            rangeParam.ConversionSupport = ConversionSupport.MzSupport;
            
            // set limits
            limit = new RangeParameterLimit(0.0, 999.0, LimitType.Required, LimitType.Allowed);
            rangeParam.SetLimits(limit);

            // set defaults
            rangeParam.Value = defaultUserChromLimits;
            rangeParam.DefaultValue = defaultUserChromLimits;
            
            // always localized since it is a display name
            rangeParam.DisplayName = Resources.PSetCommonReportSettings_CpdChrom;
            
            // create default plot limits
            defaultUserChromLimits = new MinMaxRange(100.0, 1200.0);
            ((IUnitsAndPrecision)defaultUserChromLimits).DataValueType = DataValueType.Mz;
            ((IUnitsAndPrecision)defaultUserChromLimits).DataUnit = DataUnit.Dalton;
            ((IUnitsAndPrecision)defaultUserChromLimits).PrecisionType = DisplayPrecisionType.Decimal;
            ((IUnitsAndPrecision)defaultUserChromLimits).PrecisionDigits = 5;

            // create MS spectrum plot limits parameter
            rangeParam = new RangeParameter();
            this.SetParameter(PSetCommonReportSettings.KeyMsSpectrumPlotLimits, rangeParam);
            rangeParam = this.GetParameter(PSetCommonReportSettings.KeyMsSpectrumPlotLimits) as RangeParameter;
            rangeParam.ConversionSupport = ConversionSupport.MzSupport;

            // set limits
            limit = new RangeParameterLimit(0.0, 20000.0, LimitType.Required, LimitType.Allowed);
            rangeParam.SetLimits(limit);

            // set defaults
            rangeParam.Value = defaultUserChromLimits;
            rangeParam.DefaultValue = defaultUserChromLimits;
            
            // always localized since it is a display name
            rangeParam.DisplayName = Resources.PSetCommonReportSettings_MSSpec;
            
            // create default plot limits
            defaultUserChromLimits = new MinMaxRange();
            ((IUnitsAndPrecision)defaultUserChromLimits).DataValueType = DataValueType.Mz;
            ((IUnitsAndPrecision)defaultUserChromLimits).DataUnit = DataUnit.Dalton;
            ((IUnitsAndPrecision)defaultUserChromLimits).PrecisionType = DisplayPrecisionType.Decimal;
            ((IUnitsAndPrecision)defaultUserChromLimits).PrecisionDigits = 5;

            // create MS/MS spectrum plot limits parameter
            rangeParam = new RangeParameter();
            this.SetParameter(PSetCommonReportSettings.KeyMsMsSpectrumPlotLimits, rangeParam);
            rangeParam = this.GetParameter(PSetCommonReportSettings.KeyMsMsSpectrumPlotLimits) as RangeParameter;
            rangeParam.ConversionSupport = ConversionSupport.MzSupport;

            // set limits
            limit = new RangeParameterLimit(0.0, 20000.0, LimitType.Required, LimitType.Allowed);
            rangeParam.SetLimits(limit);

            // set defaults
            rangeParam.Value = defaultUserChromLimits;
            rangeParam.DefaultValue = defaultUserChromLimits;
            
            // always localized since it is a display name
            rangeParam.DisplayName = Resources.PSetCommonReportSettings_MSMSSpec;
            
            // create default plot limits
            defaultUserChromLimits = new MinMaxRange(15000.0, 35000.0);
            ((IUnitsAndPrecision)defaultUserChromLimits).DataValueType = DataValueType.Intensity;
            ((IUnitsAndPrecision)defaultUserChromLimits).DataUnit = DataUnit.Counts;
            ((IUnitsAndPrecision)defaultUserChromLimits).PrecisionType = DisplayPrecisionType.Decimal;
            ((IUnitsAndPrecision)defaultUserChromLimits).PrecisionDigits = 2;

            // create deconvoluted spectrum plot limits parameter
            rangeParam = new RangeParameter();
            this.SetParameter(PSetCommonReportSettings.KeyDeconvolutedSpectrumPlotLimits, rangeParam);
            rangeParam = this.GetParameter(PSetCommonReportSettings.KeyDeconvolutedSpectrumPlotLimits) as RangeParameter;
            rangeParam.ConversionSupport = ConversionSupport.MzSupport;
            
            // set limits
            limit = new RangeParameterLimit(0.0, 750000.0, LimitType.Required, LimitType.Allowed);
            rangeParam.SetLimits(limit);

            // set defaults
            rangeParam.Value = defaultUserChromLimits;
            rangeParam.DefaultValue = defaultUserChromLimits;

            // always localized since it is a display name
            rangeParam.DisplayName = Resources.PSetCommonReportSettings_DeconvSpec;
            
            // create default plot limits
            defaultUserChromLimits = new MinMaxRange(240.0, 330.0);
            ((IUnitsAndPrecision)defaultUserChromLimits).DataValueType = DataValueType.Wavelength;
            ((IUnitsAndPrecision)defaultUserChromLimits).DataUnit = DataUnit.Nanometers;
            ((IUnitsAndPrecision)defaultUserChromLimits).PrecisionType = DisplayPrecisionType.Decimal;
            ((IUnitsAndPrecision)defaultUserChromLimits).PrecisionDigits = 2;
            
            // create UV spectrum plot limits parameter
            rangeParam = new RangeParameter();
            this.SetParameter(PSetCommonReportSettings.KeyUvSpectrumPlotLimits, rangeParam);
            rangeParam = this.GetParameter(PSetCommonReportSettings.KeyUvSpectrumPlotLimits) as RangeParameter;
            rangeParam.ConversionSupport = ConversionSupport.MzSupport;

            // set limits
            limit = new RangeParameterLimit(190.0, 1000.0, LimitType.Allowed, LimitType.Allowed);
            rangeParam.SetLimits(limit);

            // set defaults
            rangeParam.Value = defaultUserChromLimits;
            rangeParam.DefaultValue = defaultUserChromLimits;
            
            // always localized since it is a display name
            rangeParam.DisplayName = Resources.PSetCommonReportSettings_UVSpec;
            
            // create limit identification hits parameter
            BoolParameter limitsIdParameter = new BoolParameter();
            this.SetParameter(PSetCommonReportSettings.KeyLimitIdentificationHits, limitsIdParameter);
            limitsIdParameter = this.GetParameter(PSetCommonReportSettings.KeyLimitIdentificationHits) as BoolParameter;

            // set defaults
            limitsIdParameter.Value = true;
            limitsIdParameter.DefaultValue = true;
            
            // always localized since it is a display name
            limitsIdParameter.DisplayName = Resources.PSetCommonReportSettings_LimitHits;

            // create max hits parameter
            LongParameter maxIdParameter = new LongParameter();
            this.SetParameter(PSetCommonReportSettings.KeyMaxIdentificationHits, maxIdParameter);
            maxIdParameter = this.GetParameter(PSetCommonReportSettings.KeyMaxIdentificationHits) as LongParameter;

            // set defaults
            maxIdParameter.Value = 10;
            maxIdParameter.DefaultValue = 10;
            
            // set limits
            longLimit = new LongParameterLimit(1, long.MaxValue, LimitType.Allowed, LimitType.None);
            maxIdParameter.SetLimits(longLimit);

            // update reportable flags
            this.UpdateReportableFlags();
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="source">Parameter set to copy from</param>
        public PSetCommonReportSettings(PSetCommonReportSettings source) : base(source)
        {
            // Reportable flags depend on the copied flag values, so they are recomputed after the
            // base copy instead of relying on the source's state.
            this.UpdateReportableFlags();
        }

        /// <summary>
        /// Clones ParameterSet.
        /// <remarks>Makes a deep copy of self.</remarks>
        /// </summary>
        /// <returns>copy of this</returns>
        protected override IParameter MakeClone()
        {
            // allocate a clone
            IParameter clone = new PSetCommonReportSettings(this);
            // The copy constructor is the single cloning path, so Clone and MakeClone give the
            // same result, including refreshed reportable flags.
            return clone;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Validate the parameter set
        /// <remarks>Override to add cross-validation of custom parameters.</remarks>
        /// </summary>
        /// <returns>true - if parameter set validated, false - if not</returns>
        public override bool Validate()
        {
            // lock to make sure nobody can modify while validating
            lock (this)
            {
                // allocate log
                System.Text.StringBuilder stringBuilder = null;

                // execute base validation
                bool paramValid = base.Validate();

                // Plot limit checks run only when base validation passed, so a parameter that
                // already failed keeps its own message instead of being overwritten here.
                // Reportable flags are still refreshed on either path.
                if (paramValid)
                {
                    // check empty plot limits

                    // check custom chromatogram plot limits
                    if (this.UseCpdChromPlotLimits)
                    {
                        // An enabled limit must not be an empty range. An empty range while its
                        // Use flag is off is still accepted, which the compound and MS/MS defaults
                        // rely on since they start as empty ranges with the flag off.
                        if (this.CpdChromPlotLimits.IsEmpty())
                        {
                            // allocate log
                            stringBuilder = new System.Text.StringBuilder();

                            // Every failing range is marked and the method continues, so one call
                            // reports all empty enabled limits, not just the first.
                            paramValid = false;
                            this[PSetCommonReportSettings.KeyCpdChromPlotLimits].IsValid = false;

                            // update message in a localizable way
                            stringBuilder.AppendFormat(Resources.PSetCommonReportSettings_NonEmptyLimits, Resources.str_CpdChroms);
                            this[PSetCommonReportSettings.KeyCpdChromPlotLimits].ValidationMessage = stringBuilder.ToString();
                        }
                    }
                    else
                    {
                        // When a limit is not in use, any earlier failure mark and message on its
                        // range are cleared, so turning a flag off and validating again removes a
                        // stale error.
                        this[PSetCommonReportSettings.KeyCpdChromPlotLimits].IsValid = true;
                        this[PSetCommonReportSettings.KeyCpdChromPlotLimits].ValidationMessage = string.Empty;
                    }

                    // check user chromatogram plot limits
                    if (this.UseUserChromPlotLimits)
                    {
                        if (this.UserChromPlotLimits.IsEmpty())
                        {
                            // allocate log
                            stringBuilder = new System.Text.StringBuilder();

                            paramValid = false;
                            this[PSetCommonReportSettings.KeyUserChromPlotLimits].IsValid = false;

                            // update message in a localizable way
                            stringBuilder.AppendFormat(Resources.PSetCommonReportSettings_NonEmptyLimits, "user chromatograms");
                            this[PSetCommonReportSettings.KeyUserChromPlotLimits].ValidationMessage = stringBuilder.ToString();
                        }
                    }
                    else
                    {
                        this[PSetCommonReportSettings.KeyUserChromPlotLimits].IsValid = true;
                        this[PSetCommonReportSettings.KeyUserChromPlotLimits].ValidationMessage = string.Empty;
                    }

                    // check MS spectrum plot limits
                    if (this.UseMsSpectrumPlotLimits)
                    {
                        if (this.MsSpectrumPlotLimits.IsEmpty())
                        {
                            // allocate log
                            stringBuilder = new System.Text.StringBuilder();

                            paramValid = false;
                            this[PSetCommonReportSettings.KeyMsSpectrumPlotLimits].IsValid = false;

                            // update message in a localizable way
                            stringBuilder.AppendFormat(Resources.PSetCommonReportSettings_NonEmptyLimits, "MS spectra");
                            this[PSetCommonReportSettings.KeyMsSpectrumPlotLimits].ValidationMessage = stringBuilder.ToString();
                        }
                    }
                    else
                    {
                        this[PSetCommonReportSettings.KeyMsSpectrumPlotLimits].IsValid = true;
                        this[PSetCommonReportSettings.KeyMsSpectrumPlotLimits].ValidationMessage = string.Empty;
                    }

                    // check MS2 spectrum plot limits
                    if (this.UseMsMsSpectrumPlotLimits)
                    {
                        if (this.MsMsSpectrumPlotLimits.IsEmpty())
                        {
                            // allocate log
                            stringBuilder = new System.Text.StringBuilder();

                            paramValid = false;
                            this[PSetCommonReportSettings.KeyMsMsSpectrumPlotLimits].IsValid = false;

                            // update message in a localizable way
                            stringBuilder.AppendFormat(Resources.PSetCommonReportSettings_NonEmptyLimits, Resources.str_MSMSSpectra);
                            this[PSetCommonReportSettings.KeyMsMsSpectrumPlotLimits].ValidationMessage = stringBuilder.ToString();
                        }
                    }
                    else
                    {
                        this[PSetCommonReportSettings.KeyMsMsSpectrumPlotLimits].IsValid = true;
                        this[PSetCommonReportSettings.KeyMsMsSpectrumPlotLimits].ValidationMessage = string.Empty;
                    }

                    // check deconvoluted spectrum plot limits
                    if (this.UseDeconvolutedSpectrumPlotLimits)
                    {
                        if (this.DeconvolutedSpectrumPlotLimits.IsEmpty())
                        {
                            // allocate log
                            stringBuilder = new System.Text.StringBuilder();

                            paramValid = false;
                            this[PSetCommonReportSettings.KeyDeconvolutedSpectrumPlotLimits].IsValid = false;

                            // update message in a localizable way
                            stringBuilder.AppendFormat(Resources.PSetCommonReportSettings_NonEmptyLimits, Resources.str_DeconSpectra);
                            this[PSetCommonReportSettings.KeyDeconvolutedSpectrumPlotLimits].ValidationMessage = stringBuilder.ToString();
                        }
                    }
                    else
                    {
                        this[PSetCommonReportSettings.KeyDeconvolutedSpectrumPlotLimits].IsValid = true;
                        this[PSetCommonReportSettings.KeyDeconvolutedSpectrumPlotLimits].ValidationMessage = string.Empty;
                    }

                    // check UV spectrum plot limits
                    if (this.UseUvSpectrumPlotLimits)
                    {
                        if (this.UvSpectrumPlotLimits.IsEmpty())
                        {
                            // allocate log
                            stringBuilder = new System.Text.StringBuilder();

                            paramValid = false;
                            this[PSetCommonReportSettings.KeyUvSpectrumPlotLimits].IsValid = false;

                            // update message in a localizable way
                            stringBuilder.AppendFormat(Resources.PSetCommonReportSettings_NonEmptyLimits, Resources.str_UVSpectra);
                            this[PSetCommonReportSettings.KeyUvSpectrumPlotLimits].ValidationMessage = stringBuilder.ToString();
                        }
                    }
                    else
                    {
                        this[PSetCommonReportSettings.KeyUvSpectrumPlotLimits].IsValid = true;
                        this[PSetCommonReportSettings.KeyUvSpectrumPlotLimits].ValidationMessage = string.Empty;
                    }

                }

                // update flags
                this.UpdateReportableFlags();

                // The result is true only when base validation passed and every enabled plot limit
                // is non-empty.
                return paramValid;
            }
        }
        #endregion
        #region Private Methods

        /// <summary>
        /// Updates reportable flags
        /// </summary>
        void UpdateReportableFlags()
        {
            // chrom & spectrum
            this[PSetCommonReportSettings.KeyOrientation].IsReportable = true;
            this[PSetCommonReportSettings.KeyPageSize].IsReportable = true;
            this[PSetCommonReportSettings.KeyLimitChromPeaks].IsReportable = true;
            this[PSetCommonReportSettings.KeyMaxChromPeaks].IsReportable = true;
            this[PSetCommonReportSettings.KeyLimitSpectrumPeaks].IsReportable = true;
            this[PSetCommonReportSettings.KeyMaxSpectrumPeaks].IsReportable = true;

            // more
            this[PSetCommonReportSettings.KeyHideEmptyColumns].IsReportable = true;
            this[PSetCommonReportSettings.KeyShowSampleInformation].IsReportable = true;
            
            // enable relevant parameters
            this[PSetCommonReportSettings.KeyMaxChromPeaks].IsReportable = this.LimitChromPeaks;
            this[PSetCommonReportSettings.KeyMaxSpectrumPeaks].IsReportable = this.LimitSpectrumPeaks;
            // The identification-hit settings are always left out of the printed report, whatever
            // LimitIdentificationHits holds, even though they take part in defaults and cloning.
            this[PSetCommonReportSettings.KeyLimitIdentificationHits].IsReportable = false;
            this[PSetCommonReportSettings.KeyMaxIdentificationHits].IsReportable = false;
            // Each Use flag is printed only while it is off, and its range only while it is on, so
            // exactly one of each pair shows. For example, with UseMsSpectrumPlotLimits true the
            // MS range is printed and the flag is not; with it false only the flag is printed.
            this[PSetCommonReportSettings.KeyUseUserChromPlotLimits].IsReportable = !this.UseUserChromPlotLimits;
            this[PSetCommonReportSettings.KeyUserChromPlotLimits].IsReportable = this.UseUserChromPlotLimits;
            this[PSetCommonReportSettings.KeyUseCpdChromPlotLimits].IsReportable = !this.UseCpdChromPlotLimits;
            this[PSetCommonReportSettings.KeyCpdChromPlotLimits].IsReportable = this.UseCpdChromPlotLimits;
            this[PSetCommonReportSettings.KeyUseMsSpectrumPlotLimits].IsReportable = !this.UseMsSpectrumPlotLimits;
            this[PSetCommonReportSettings.KeyMsSpectrumPlotLimits].IsReportable = this.UseMsSpectrumPlotLimits;
            this[PSetCommonReportSettings.KeyUseMsMsSpectrumPlotLimits].IsReportable = !this.UseMsMsSpectrumPlotLimits;
            this[PSetCommonReportSettings.KeyMsMsSpectrumPlotLimits].IsReportable = this.UseMsMsSpectrumPlotLimits;
            this[PSetCommonReportSettings.KeyUseDeconvolutedSpectrumPlotLimits].IsReportable = !this.UseDeconvolutedSpectrumPlotLimits;
            this[PSetCommonReportSettings.KeyDeconvolutedSpectrumPlotLimits].IsReportable = this.UseDeconvolutedSpectrumPlotLimits;
            this[PSetCommonReportSettings.KeyUseUvSpectrumPlotLimits].IsReportable = !this.UseUvSpectrumPlotLimits;
            this[PSetCommonReportSettings.KeyUvSpectrumPlotLimits].IsReportable = this.UseUvSpectrumPlotLimits;
        }
        #endregion
        #endregion

        #region IReportSettings Members

        #region IReportSettings properties

        /// <summary>
        /// Chromatogram plot orientation
        /// </summary>
        public ReportOrientationType Orientation
        {
            get
            {
                EnumParameter<ReportOrientationType> orientationParameter = this[PSetCommonReportSettings.KeyOrientation] as EnumParameter<ReportOrientationType>;
                return orientationParameter.Value;
            }
            set
            {
                EnumParameter<ReportOrientationType> orientationParameter = this[PSetCommonReportSettings.KeyOrientation] as EnumParameter<ReportOrientationType>;
                orientationParameter.Value = value;
            }
        }

        /// <summary>
        /// Page size
        /// </summary>
        public ReportPageSize PageSize
        {
            get
            {
                EnumParameter<ReportPageSize> pageSizeParameter = this[PSetCommonReportSettings.KeyPageSize] as EnumParameter<ReportPageSize>;
                return pageSizeParameter.Value;
            }
            set
            {
                EnumParameter<ReportPageSize> pageSizeParameter = this[PSetCommonReportSettings.KeyPageSize] as EnumParameter<ReportPageSize>;
                pageSizeParameter.Value = value;
            }
        }

        /// <summary>
        /// Chromatogram peaks limited flag
        /// <para>True - chromatogram peaks are limited; false - any number of peaks is allowed</para>
        /// </summary>
        public bool LimitChromPeaks
        {
            get
            {
                BoolParameter limitChromPeaksParameter = this[PSetCommonReportSettings.KeyLimitChromPeaks] as BoolParameter;
                return limitChromPeaksParameter.Value;
            }
            set
            {
                BoolParameter limitChromPeaksParameter = this[PSetCommonReportSettings.KeyLimitChromPeaks] as BoolParameter;
                limitChromPeaksParameter.Value = value;
            }
        }

        /// <summary>
        /// Maximum chromatogram peaks (if <see cref="LimitChromPeaks"/> is true) with the largest area are reported 
        /// </summary>
        public long MaxChromPeaks
        {
            get
            {
                LongParameter maxPeaksParameter = this[PSetCommonReportSettings.KeyMaxChromPeaks] as LongParameter;
                return maxPeaksParameter.Value;
            }
            set
            {
                LongParameter maxPeaksParameter = this[PSetCommonReportSettings.KeyMaxChromPeaks] as LongParameter;
                maxPeaksParameter.Value = value;
            }
        }

        /// <summary>
        /// Spectrum peaks limited flag
        /// <para>True - spectrum peaks are limited; false - any number of peaks is allowed</para>
        /// </summary>
        public bool LimitSpectrumPeaks
        {
            get
            {
                BoolParameter limitPeaksParameter = this[PSetCommonReportSettings.KeyLimitSpectrumPeaks] as BoolParameter;
                return limitPeaksParameter.Value;
            }
            set
            {
                BoolParameter limitPeaksParameter = this[PSetCommonReportSettings.KeyLimitSpectrumPeaks] as BoolParameter;
                limitPeaksParameter.Value = value;
            }
        }

        /// <summary>
        /// Maximum spectrum peaks (if <see cref="LimitSpectrumPeaks"/> is true) with the largest intensity are reported 
        /// </summary>
        public long MaxSpectrumPeaks
        {
            get
            {
                LongParameter maxPeaksParameter = this[PSetCommonReportSettings.KeyMaxSpectrumPeaks] as LongParameter;
                return maxPeaksParameter.Value;
            }
            set
            {
                LongParameter maxPeaksParameter = this[PSetCommonReportSettings.KeyMaxSpectrumPeaks] as LongParameter;
                maxPeaksParameter.Value = value;
            }
        }

        /// <summary>
        /// Hide empty columns flags
        /// <para>True - empty times in the chromatogram table are hid, false - they are left empty </para>
        /// </summary>
        public bool HideEmptyColumns
        {
            get
            {
                BoolParameter hideEmptyColumnsParameter = this[PSetCommonReportSettings.KeyHideEmptyColumns] as BoolParameter;
                return hideEmptyColumnsParameter.Value;
            }
            set
            {
                BoolParameter hideEmptyColumnsParameter = this[PSetCommonReportSettings.KeyHideEmptyColumns] as BoolParameter;
                hideEmptyColumnsParameter.Value = value;
            }
        }

        /// <summary>
        /// Show sample information flag
        /// <para>True - sample information is reported, false - it's not</para>
        /// </summary>
        public bool ShowSampleInformation
        {
            get
            {
                BoolParameter showSampleInfoParameter = this[PSetCommonReportSettings.KeyShowSampleInformation] as BoolParameter;
                return showSampleInfoParameter.Value;
            }
            set
            {
                BoolParameter showSampleInfoParameter = this[PSetCommonReportSettings.KeyShowSampleInformation] as BoolParameter;
                showSampleInfoParameter.Value = value;
            }
        }

        /// <summary>
        /// Use user chromatogram plot limits parameter
        /// </summary>
        public bool UseUserChromPlotLimits
        {
            get
            {
                BoolParameter useUserChromPlotLimitsParameter = this[PSetCommonReportSettings.KeyUseUserChromPlotLimits] as BoolParameter;
                return useUserChromPlotLimitsParameter.Value;
            }

            set
            {
                BoolParameter useUserChromPlotLimitsParameter = this[PSetCommonReportSettings.KeyUseUserChromPlotLimits] as BoolParameter;
                useUserChromPlotLimitsParameter.Value = value;
            }
        }

        /// <summary>
        /// Use compound chromatogram plot limits parameter
        /// </summary>
        public bool UseCpdChromPlotLimits
        {
            get
            {
                BoolParameter useCpdChromPlotLimitsParameter = this[PSetCommonReportSettings.KeyUseCpdChromPlotLimits] as BoolParameter;
                return useCpdChromPlotLimitsParameter.Value;
            }

            set
            {
                BoolParameter useCpdChromPlotLimitsParameter = this[PSetCommonReportSettings.KeyUseCpdChromPlotLimits] as BoolParameter;
                useCpdChromPlotLimitsParameter.Value = value;
            }
        }

        /// <summary>
        /// Use MS spectrum plot limits parameter
        /// </summary>
        public bool UseMsSpectrumPlotLimits
        {
            get
            {
                BoolParameter useMsSpectrumPlotLimitsParameter = this[PSetCommonReportSettings.KeyUseMsSpectrumPlotLimits] as BoolParameter;
                return useMsSpectrumPlotLimitsParameter.Value;
            }

            set
            {
                BoolParameter useMsSpectrumPlotLimitsParameter = this[PSetCommonReportSettings.KeyUseMsSpectrumPlotLimits] as BoolParameter;
                useMsSpectrumPlotLimitsParameter.Value = value;
            }
        }

        /// <summary>
        /// Use MS/MS spectrum plot limits parameter
        /// </summary>
        public bool UseMsMsSpectrumPlotLimits
        {
            get
            {
                BoolParameter useMsMsSpectrumPlotLimitsParameter = this[PSetCommonReportSettings.KeyUseMsMsSpectrumPlotLimits] as BoolParameter;
                return useMsMsSpectrumPlotLimitsParameter.Value;
            }

            set
            {
                BoolParameter useMsMsSpectrumPlotLimitsParameter = this[PSetCommonReportSettings.KeyUseMsMsSpectrumPlotLimits] as BoolParameter;
                useMsMsSpectrumPlotLimitsParameter.Value = value;
            }
        }

        /// <summary>
        /// Use deconvoluted spectrum plot limits flags
        /// </summary>
        public bool UseDeconvolutedSpectrumPlotLimits
        {
            get
            {
                BoolParameter useDconvSpectrumPlotLimitsParameter = this[PSetCommonReportSettings.KeyUseDeconvolutedSpectrumPlotLimits] as BoolParameter;
                return useDconvSpectrumPlotLimitsParameter.Value;
            }
            set
            {
                BoolParameter useDconvSpectrumPlotLimitsParameter = this[PSetCommonReportSettings.KeyUseDeconvolutedSpectrumPlotLimits] as BoolParameter;
                useDconvSpectrumPlotLimitsParameter.Value = value;
            }
        }

        /// <summary>
        /// Use UV spectrum plot limits parameter
        /// </summary>
        public bool UseUvSpectrumPlotLimits
        {
            get
            {
                BoolParameter useUvSpectrumPlotLimitsParameter = this[PSetCommonReportSettings.KeyUseUvSpectrumPlotLimits] as BoolParameter;
                return useUvSpectrumPlotLimitsParameter.Value;
            }

            set
            {
                BoolParameter useUvSpectrumPlotLimitsParameter = this[PSetCommonReportSettings.KeyUseUvSpectrumPlotLimits] as BoolParameter;
                useUvSpectrumPlotLimitsParameter.Value = value;
            }
        }

        /// <summary>
        /// User chromatogram plot limits parameter
        /// </summary>
        public IRange UserChromPlotLimits
        {
            get
            {
                IRangeParameter limitsParameter = this[PSetCommonReportSettings.KeyUserChromPlotLimits] as IRangeParameter;
                return limitsParameter.Value;
            }

            set
            {
                IRangeParameter limitsParameter = this[PSetCommonReportSettings.KeyUserChromPlotLimits] as IRangeParameter;
                limitsParameter.Value = value;
            }
        }

        /// <summary>
        /// Compound chromatogram plot limits parameter
        /// </summary>
        public IRange CpdChromPlotLimits
        {
            get
            {
                IRangeParameter limitsParameter = this[PSetCommonReportSettings.KeyCpdChromPlotLimits] as IRangeParameter;
                return limitsParameter.Value;
            }

            set
            {
                IRangeParameter limitsParameter = this[PSetCommonReportSettings.KeyCpdChromPlotLimits] as IRangeParameter;
                limitsParameter.Value = value;
            }
        }

        /// <summary>
        /// MS spectrum plot limits parameter
        /// </summary>
        public IRange MsSpectrumPlotLimits
        {
            get
            {
                IRangeParameter msSpectrumPlotLimitsParameter = this[PSetCommonReportSettings.KeyMsSpectrumPlotLimits] as IRangeParameter;
                return msSpectrumPlotLimitsParameter.Value;
            }

            set
            {
                IRangeParameter msSpectrumPlotLimitsParameter = this[PSetCommonReportSettings.KeyMsSpectrumPlotLimits] as IRangeParameter;
                msSpectrumPlotLimitsParameter.Value = value;
            }
        }

        /// <summary>
        /// MS/MS spectrum plot limits parameter
        /// </summary>
        public IRange MsMsSpectrumPlotLimits
        {
            get
            {
                IRangeParameter msMsSpectrumPlotLimitsParameter = this[PSetCommonReportSettings.KeyMsMsSpectrumPlotLimits] as IRangeParameter;
                return msMsSpectrumPlotLimitsParameter.Value;
            }

            set
            {
                IRangeParameter msMsSpectrumPlotLimitsParameter = this[PSetCommonReportSettings.KeyMsMsSpectrumPlotLimits] as IRangeParameter;
                msMsSpectrumPlotLimitsParameter.Value = value;
            }
        }

        /// <summary>
        /// Deconvoluted spectrum plot limits parameter
        /// </summary>
        public IRange DeconvolutedSpectrumPlotLimits
        {
            get
            {
                IRangeParameter dconvSpectrumPlotLimitsParameter = this[PSetCommonReportSettings.KeyDeconvolutedSpectrumPlotLimits] as IRangeParameter;
                return dconvSpectrumPlotLimitsParameter.Value;
            }

            set
            {
                IRangeParameter dconvSpectrumPlotLimitsParameter = this[PSetCommonReportSettings.KeyDeconvolutedSpectrumPlotLimits] as IRangeParameter;
                dconvSpectrumPlotLimitsParameter.Value = value;
            }
        }

        /// <summary>
        /// UV spectrum plot limits parameter
        /// </summary>
        public IRange UvSpectrumPlotLimits
        {
            get
            {
                IRangeParameter uvSpectrumPlotLimitsParameter = this[PSetCommonReportSettings.KeyUvSpectrumPlotLimits] as IRangeParameter;
                return uvSpectrumPlotLimitsParameter.Value;
            }

            set
            {
                IRangeParameter uvSpectrumPlotLimitsParameter = this[PSetCommonReportSettings.KeyUvSpectrumPlotLimits] as IRangeParameter;
                uvSpectrumPlotLimitsParameter.Value = value;
            }
        }

        /// <summary>
        /// Maximum identification hits (if <see cref="LimitIdentificationHits"/> is true) with the largest identification hit area are reported 
        /// </summary>
        public long MaxIdentificationHits
        {
            get
            {
                LongParameter maxIdPeaksParameter = this[PSetCommonReportSettings.KeyMaxIdentificationHits] as LongParameter;
                return maxIdPeaksParameter.Value;
            }
            set
            {
                LongParameter maxIdPeaksParameter = this[PSetCommonReportSettings.KeyMaxIdentificationHits] as LongParameter;
                maxIdPeaksParameter.Value = value;
            }
        }

        /// <summary>
        /// Identification hits limited flag
        /// <para>True - Identification hits are limited; false - any number of hits is allowed</para>
        /// </summary>
        public bool LimitIdentificationHits
        {
            get
            {
                BoolParameter limitHitParameter = this[PSetCommonReportSettings.KeyLimitIdentificationHits] as BoolParameter;
                return limitHitParameter.Value;
            }
            set
            {
                BoolParameter limitHitParameter = this[PSetCommonReportSettings.KeyLimitIdentificationHits] as BoolParameter;
                limitHitParameter.Value = value;
            }
        }
        #endregion

        #endregion

        #region ICloneable<IPSetReportSettings> Members

        /// <summary>
        /// Clone the parameter set
        /// </summary>
        /// <returns>Cloned paramater set</returns>
        public IPSetCommonReportSettings Clone()
        {
            // allocate a clone
            IPSetCommonReportSettings clone = this.MakeClone() as IPSetCommonReportSettings;
            // The cast yields null only if MakeClone is overridden to return another type; this
            // class always returns a PSetCommonReportSettings.
            return clone;
        }
        #endregion

        #region IEquatable<IPSetReportSettings> Members

        /// <summary>
        /// Test for equality against other parameter set.
        /// </summary>
        /// <param name="other">parameter set to compare to</param>
        /// <returns>True - equal, false - if not.</returns>
        public bool Equals(IPSetCommonReportSettings other)
        {
            // call base implementation
            return base.Equals(other);
        }
        #endregion
    }
}
