using System;
using System.Globalization;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Parameter Set class for the <see cref="RTEIntegrator"/> peak detector
    /// </summary>
    [Serializable()]
    public class PSetRTEIntegrator : ParameterSet, IPSetRTEIntegrator
    {
        /// <summary>
        /// Unique key within the PSetRTEIntegrator namespace of parameter keys for DataPointSampling
        /// </summary>
        public static readonly string KeyDataPointSampling = "DataPointSampling";
        /// <summary>
        /// Unique key within the PSetRTEIntegrator namespace of parameter keys for Smoothing
        /// </summary>
        public static readonly string KeySmoothing = "Smoothing";
        /// <summary>
        /// Unique key within the PSetRTEIntegrator namespace of parameter keys for DetectionFiltering
        /// </summary>
        public static readonly string KeyDetectionFiltering = "DetectionFiltering";
        /// <summary>
        /// Unique key within the PSetRTEIntegrator namespace of parameter keys for StartThreshold
        /// </summary>
        public static readonly string KeyStartThreshold = "StartThreshold";
        /// <summary>
        /// Unique key within the PSetRTEIntegrator namespace of parameter keys for StopThreshold
        /// </summary>
        public static readonly string KeyStopThreshold = "StopThreshold";
        /// <summary>
        /// Unique key within the PSetRTEIntegrator namespace of parameter keys for PeakLocation
        /// </summary>
        public static readonly string KeyPeakLocation = "PeakLocation";
        /// <summary>
        /// Unique key within the PSetRTEIntegrator namespace of parameter keys for BaselineReset
        /// </summary>
        public static readonly string KeyBaselineReset = "BaselineReset";
        /// <summary>
        /// Unique key within the PSetRTEIntegrator namespace of parameter keys for BaselineValley
        /// </summary>
        public static readonly string KeyBaselineValley = "BaselineValley";
        /// <summary>
        /// Unique key within the PSetRTEIntegrator namespace of parameter keys for BaselinePreference
        /// </summary>
        public static readonly string KeyBaselinePreference = "BaselinePreference";
        // The version of the runtime class in order of publishing
        private readonly int m_version;

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public PSetRTEIntegrator() : base()
        {
            // The invariant culture keeps the resource lookup keys identical on every machine,
            // whatever the user's locale.
            CultureInfo uiCulture = CultureInfo.InvariantCulture;

            // Establish internal lookup names
            string lookupName = string.Empty;
            // The class name prefixes every resource lookup key, so renaming the class changes
            // which display strings are found.
            string parameterKeyTyped = string.Format(uiCulture, nameof(PSetRTEIntegrator));
            // DataPointSampling
            // Default 1, Range 1-9
            LongParameter pDataPointSampling = new LongParameter((long)1, (long)1, default(DataValueType), default(DataUnit), default(DisplayPrecisionType), 0); // Parameters are converted to non-CDS in this algorithm, not externally
            // Conversion support is left at its default because this algorithm converts its own
            // parameters; enabling it here would convert them a second time.
            pDataPointSampling.ConversionSupport = default(ConversionSupport);
            this.SetParameter(KeyDataPointSampling, pDataPointSampling);
            // The parameter is fetched back after SetParameter, and limits and display name are
            // applied to that instance, so they land on the object the set actually stores.
            pDataPointSampling = this.GetParameter(KeyDataPointSampling) as LongParameter;
            // Values outside 1 to 9 sampled points fall outside the limit and fail validation; the
            // default of 1 sits at the lower bound.
            LongParameterLimit pLongLimit = new LongParameterLimit(1, 9);
            pDataPointSampling.SetLimits(pLongLimit);
            // Resource String Lookup
            lookupName = string.Format(uiCulture, Resources.StringFormat_0_1, parameterKeyTyped, KeyDataPointSampling);
            // The display name is resolved once, at construction, from the key "PSetRTEIntegrator"
            // plus the parameter key, formatted through StringFormat_0_1.
            pDataPointSampling.DisplayName = BaseUtilities.GetResourceString(lookupName, true);
            // Smoothing
            // Default False
            BoolParameter pSmoothing = new BoolParameter(false);
            this.SetParameter(KeySmoothing, pSmoothing);
            // The stored instance is fetched back so that its display name, not the local one's,
            // is set.
            pSmoothing = this.GetParameter(KeySmoothing) as BoolParameter;
            // Resource String Lookup
            lookupName = string.Format(uiCulture, Resources.StringFormat_0_1, parameterKeyTyped, KeySmoothing);
            pSmoothing.DisplayName = BaseUtilities.GetResourceString(lookupName, true);
            // DetectionFiltering
            // Default TIONone
            EnumParameter<DetectionFilteringType> pEnmDetectionFilteringType = new EnumParameter<DetectionFilteringType>();
            // The enum parameter is registered before its value is set, so value and default are
            // written to the stored instance.
            this.SetParameter(KeyDetectionFiltering, pEnmDetectionFilteringType);
            pEnmDetectionFilteringType = (EnumParameter<DetectionFilteringType>)this.GetParameter(KeyDetectionFiltering);
            pEnmDetectionFilteringType.Value = DetectionFilteringType.TIONone;
            // Value and default are both set, so resetting to default gives TIONone, and
            // UpdateReportableFlags then treats smoothing as reportable.
            pEnmDetectionFilteringType.DefaultValue = DetectionFilteringType.TIONone;
            // Resource String Lookup
            lookupName = string.Format(uiCulture, Resources.StringFormat_0_1, parameterKeyTyped, KeyDetectionFiltering);
            pEnmDetectionFilteringType.DisplayName = BaseUtilities.GetResourceString(lookupName, true);

            // StartThreshold
            // Default 0.2, Range 0.001-100
            DoubleParameter pStartThreshold = new DoubleParameter((double)0.2, (double)0.2, default(DataValueType), default(DataUnit), default(DisplayPrecisionType), 3); // Parameters are converted to non-CDS in this algorithm, not externally
            pStartThreshold.ConversionSupport = default(ConversionSupport);
            this.SetParameter(KeyStartThreshold, pStartThreshold);
            pStartThreshold = this.GetParameter(KeyStartThreshold) as DoubleParameter;
            // A start threshold of zero is outside the limit; the smallest allowed value is 0.001.
            DoubleParameterLimit pStartThresholdLimit = new DoubleParameterLimit(0.001, 100);
            pStartThreshold.SetLimits(pStartThresholdLimit);
            // Resource String Lookup
            lookupName = string.Format(uiCulture, Resources.StringFormat_0_1, parameterKeyTyped, KeyStartThreshold);
            pStartThreshold.DisplayName = BaseUtilities.GetResourceString(lookupName, true);
            // StopThreshold
            // Default 0.0, Range 0-100
            DoubleParameter pStopThreshold = new DoubleParameter((double)0.0, (double)0.0, default(DataValueType), default(DataUnit), default(DisplayPrecisionType), 1); // Parameters are converted to non-CDS in this algorithm, not externally
            pStopThreshold.ConversionSupport = default(ConversionSupport);
            this.SetParameter(KeyStopThreshold, pStopThreshold);
            pStopThreshold = this.GetParameter(KeyStopThreshold) as DoubleParameter;
            // Unlike the start threshold, the stop threshold accepts zero, which is also its
            // default.
            DoubleParameterLimit pStopThresholdLimit = new DoubleParameterLimit(0, 100);
            pStopThreshold.SetLimits(pStopThresholdLimit);
            // Resource String Lookup
            lookupName = string.Format(uiCulture, Resources.StringFormat_0_1, parameterKeyTyped, KeyStopThreshold);
            pStopThreshold.DisplayName = BaseUtilities.GetResourceString(lookupName, true);
            // PeakLocation
            // Default Peak
            EnumParameter<PeakLocationType> pEnmPeakLocationType = new EnumParameter<PeakLocationType>();
            this.SetParameter(KeyPeakLocation, pEnmPeakLocationType);
            pEnmPeakLocationType = (EnumParameter<PeakLocationType>)this.GetParameter(KeyPeakLocation);
            pEnmPeakLocationType.Value = PeakLocationType.Peak;
            pEnmPeakLocationType.DefaultValue = PeakLocationType.Peak;
            // Resource String Lookup
            lookupName = string.Format(uiCulture, Resources.StringFormat_0_1, parameterKeyTyped, KeyPeakLocation);
            pEnmPeakLocationType.DisplayName = BaseUtilities.GetResourceString(lookupName, true);

            // BaselineReset
            // Default 5, Range 0-500
            LongParameter pBaselineReset = new LongParameter((long)5, (long)5, default(DataValueType), default(DataUnit), default(DisplayPrecisionType), 0); // Parameters are converted to non-CDS in this algorithm, not externally
            pBaselineReset.ConversionSupport = default(ConversionSupport);
            this.SetParameter(KeyBaselineReset, pBaselineReset);
            pBaselineReset = this.GetParameter(KeyBaselineReset) as LongParameter;
            // Zero is within range for the baseline reset, and it is also the only long parameter
            // here whose limit starts below 1.
            LongParameterLimit pBaselineResetLimit = new LongParameterLimit(0, 500);
            pBaselineReset.SetLimits(pBaselineResetLimit);
            // Resource String Lookup
            lookupName = string.Format(uiCulture, Resources.StringFormat_0_1, parameterKeyTyped, KeyBaselineReset);
            pBaselineReset.DisplayName = BaseUtilities.GetResourceString(lookupName, true);
            // BaselineValley
            // Default 100, Range 1-100
            DoubleParameter pBaselineValley = new DoubleParameter((double)100.0, (double)100.0, default(DataValueType), default(DataUnit), default(DisplayPrecisionType), 0); // Parameters are converted to non-CDS in this algorithm, not externally
            pBaselineValley.ConversionSupport = default(ConversionSupport);
            this.SetParameter(KeyBaselineValley, pBaselineValley);
            pBaselineValley = this.GetParameter(KeyBaselineValley) as DoubleParameter;
            // The valley limit excludes zero: the smallest allowed value is 1.
            DoubleParameterLimit pBaselineValleyLimit = new DoubleParameterLimit(1, 100);
            pBaselineValley.SetLimits(pBaselineValleyLimit);
            // Resource String Lookup
            lookupName = string.Format(uiCulture, Resources.StringFormat_0_1, parameterKeyTyped, KeyBaselineValley);
            pBaselineValley.DisplayName = BaseUtilities.GetResourceString(lookupName, true);
            // BaselinePreference
            // Default MarkStartPoint
            var pEnmBaselinePreference = new EnumParameter<BaselinePreferenceType>();
            this.SetParameter(KeyBaselinePreference, pEnmBaselinePreference);
            pEnmBaselinePreference = (EnumParameter<BaselinePreferenceType>)this.GetParameter(KeyBaselinePreference);
            pEnmBaselinePreference.Value = BaselinePreferenceType.MarkStartPoint;
            pEnmBaselinePreference.DefaultValue = BaselinePreferenceType.MarkStartPoint;
            // Resource String Lookup
            lookupName = string.Format(uiCulture, Resources.StringFormat_0_1, parameterKeyTyped, KeyBaselinePreference);
            pEnmBaselinePreference.DisplayName = BaseUtilities.GetResourceString(lookupName, true);
            // Set Reportable flags
            this.UpdateReportableFlags();
        }

        /// <summary>
        /// Copy constructor (deep clone)
        /// </summary>
        /// <param name="source">The source to be cloned</param>
        public PSetRTEIntegrator(PSetRTEIntegrator source) : base(source)
        {
            // The base copy constructor copies the parameters, and the flags are recomputed so
            // they follow the copied detection filtering value.
            this.UpdateReportableFlags();
        }

        /// <summary>
        /// Returns a deeper clone of this parameter set.
        /// </summary>
        /// <returns>The cloned set.</returns>
        /// <remarks>
        /// This method does not wrap a call to Validate().  Applications will
        /// need to call Validate() explicitly after making the clone.
        /// </remarks>
        protected override IParameter MakeClone()
        {
            // Goes through the copy constructor, so the clone is not validated; callers must call
            // Validate themselves.
            return new PSetRTEIntegrator(this);
        }

        /// <summary>
        /// Checks the integrity of all the parameters.
        /// </summary>
        /// <returns>True when integrity passes and parameters are valid.</returns>
        /// <remarks>
        /// <para>Overrides <see cref="ParameterSet.Validate"/><see cref="M:ParameterSet.Validate()"/>.</para>
        /// <para>This method doesn't perform any validation of its own.
        /// Validation is deferred to <see cref="ParameterSet.Validate()"/>.</para>
        /// </remarks>
        public override bool Validate()
        {
            // Locks the set so that validation, the IsValid flag and the reportable flags are
            // updated as one step against concurrent callers.
            lock (this)
            {
                // Let the base class validate
                // The base class may perform validation in addition to the Parameter-level validation
                bool isValid = base.Validate();
                this.IsValid = isValid;
                // Flags are recomputed after validation, since a changed detection filtering value
                // changes whether smoothing is reportable.
                this.UpdateReportableFlags();
                return isValid;
            }
        }

        /// <summary>
        /// Updates reportable flags based on logic
        /// </summary>
        protected virtual void UpdateReportableFlags()
        {
            // Set all reportable flags
            // All flags reportable true
            this[KeyBaselinePreference].IsReportable = true;
            this[KeyBaselineReset].IsReportable = true;
            this[KeyBaselineValley].IsReportable = true;
            this[KeyDataPointSampling].IsReportable = true;
            this[KeyDetectionFiltering].IsReportable = true;
            this[KeyPeakLocation].IsReportable = true;
            this[KeyStartThreshold].IsReportable = true;
            this[KeyStopThreshold].IsReportable = true;
            this[KeySmoothing].IsReportable = true;
            // Reads through the interface property, which looks the value up through the indexer.
            DetectionFilteringType detectionFilteringType = ((IPSetRTEIntegrator)this).DetectionFiltering;
            // Any detection filtering other than TIONone makes the smoothing setting unreportable;
            // with TIONone it is reported.
            if (detectionFilteringType != DetectionFilteringType.TIONone)
            {
                this[KeySmoothing].IsReportable = false;
            }
            else
            {
                this[KeySmoothing].IsReportable = true;
            }
        }

        /// <summary>
        /// Returns the specified parameter from the set
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        protected override IParameter VGetParameter(string key)
        {
            // Each request for the start threshold forces its display precision back to 3 digits,
            // undoing any change made elsewhere.
            if (key == KeyStartThreshold)
            {
                // When the key has not been registered yet, as during construction, the request
                // falls through to the base lookup.
                if (this.ContainsKey(KeyStartThreshold))
                {
                    var pDouble = base.VGetParameter(KeyStartThreshold) as DoubleParameter;
                    // Precision is only written when it differs, so a read makes no change when it
                    // is already 3.
                    if (pDouble.CurrentPrecisionDigits != 3)
                    {
                        pDouble.CurrentPrecisionDigits = 3;
                    }

                    return pDouble;
                }
            }

            return base.VGetParameter(key);
        }

        #endregion // Constructors

        #region IPSetRTEIntegrator Members

        /// <summary>
        /// Returns a deeper clone of this object.
        /// </summary>
        /// <returns>The cloned object.</returns>
        /// <remarks>
        /// This method does not wrap a call to Validate().  Applications will
        /// need to call Validate() explicitly after cloning.
        /// </remarks>
        public IPSetRTEIntegrator Clone()
        {
            return this.MakeClone() as IPSetRTEIntegrator;
        }

        /// <summary>
        /// Equality comparison test for parameter sets.
        /// </summary>
        /// <param name="other">The other parameter set to compare.</param>
        /// <returns>True when the class and all parameters match.</returns>
        public bool Equals(IPSetRTEIntegrator other)
        {
            return base.Equals(other);
        }

        #region IPSetPeakFind Members

        public BaselinePreferenceType BaselinePreference
        {
            get
            {
                // An explicit cast, not "as", so a parameter of the wrong type throws
                // InvalidCastException here.
                IEnumParameter<BaselinePreferenceType> pBaselinePreferenceType = (IEnumParameter<BaselinePreferenceType>)this[PSetRTEIntegrator.KeyBaselinePreference];
                return pBaselinePreferenceType.Value;
            }

            set
            {
                IEnumParameter<BaselinePreferenceType> pBaselinePreferenceType = (IEnumParameter<BaselinePreferenceType>)this[PSetRTEIntegrator.KeyBaselinePreference];
                pBaselinePreferenceType.Value = value;
            }
        }

        public long BaselineReset
        {
            get
            {
                // The "as" cast yields null for a parameter of another type, and the next line
                // then throws NullReferenceException.
                ILongParameter pLong = this[PSetRTEIntegrator.KeyBaselineReset] as LongParameter;
                return pLong.Value;
            }

            set
            {
                ILongParameter pLong = this[PSetRTEIntegrator.KeyBaselineReset] as LongParameter;
                pLong.Value = value;
            }
        }

        public double BaselineValley
        {
            get
            {
                IDoubleParameter pDouble = this[PSetRTEIntegrator.KeyBaselineValley] as IDoubleParameter;
                return pDouble.Value;
            }

            set
            {
                IDoubleParameter pDouble = this[PSetRTEIntegrator.KeyBaselineValley] as IDoubleParameter;
                pDouble.Value = value;
            }
        }

        public long DataPointSampling
        {
            get
            {
                ILongParameter pLong = this[PSetRTEIntegrator.KeyDataPointSampling] as LongParameter;
                return pLong.Value;
            }

            set
            {
                ILongParameter pLong = this[PSetRTEIntegrator.KeyDataPointSampling] as LongParameter;
                pLong.Value = value;
            }
        }

        public DetectionFilteringType DetectionFiltering
        {
            get
            {
                IEnumParameter<DetectionFilteringType> pDetectionFilteringType = (IEnumParameter<DetectionFilteringType>)this[PSetRTEIntegrator.KeyDetectionFiltering];
                return pDetectionFilteringType.Value;
            }

            set
            {
                IEnumParameter<DetectionFilteringType> pDetectionFilteringType = (IEnumParameter<DetectionFilteringType>)this[PSetRTEIntegrator.KeyDetectionFiltering];
                pDetectionFilteringType.Value = value;
            }
        }

        public PeakLocationType PeakLocation
        {
            get
            {
                IEnumParameter<PeakLocationType> pPeakLocationType = (IEnumParameter<PeakLocationType>)this[PSetRTEIntegrator.KeyPeakLocation];
                return pPeakLocationType.Value;
            }

            set
            {
                IEnumParameter<PeakLocationType> pPeakLocationType = (IEnumParameter<PeakLocationType>)this[PSetRTEIntegrator.KeyPeakLocation];
                pPeakLocationType.Value = value;
            }
        }

        public bool Smoothing
        {
            get
            {
                IBoolParameter pBool = this[PSetRTEIntegrator.KeySmoothing] as IBoolParameter;
                return pBool.Value;
            }

            set
            {
                IBoolParameter pBool = this[PSetRTEIntegrator.KeySmoothing] as IBoolParameter;
                pBool.Value = value;
            }
        }

        public double StartThreshold
        {
            get
            {
                IDoubleParameter pDouble = this[PSetRTEIntegrator.KeyStartThreshold] as IDoubleParameter;
                return pDouble.Value;
            }

            set
            {
                IDoubleParameter pDouble = this[PSetRTEIntegrator.KeyStartThreshold] as IDoubleParameter;
                pDouble.Value = value;
            }
        }

        public double StopThreshold
        {
            get
            {
                IDoubleParameter pDouble = this[PSetRTEIntegrator.KeyStopThreshold] as IDoubleParameter;
                return pDouble.Value;
            }

            set
            {
                IDoubleParameter pDouble = this[PSetRTEIntegrator.KeyStopThreshold] as IDoubleParameter;
                pDouble.Value = value;
            }
        }

        #endregion // IPSetPeakFind Members

        #endregion // IPSetRTEIntegrator Members
    }
}
