using System;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml;
using System.Text;

using Agilent.MassSpectrometry;

#pragma warning disable 1591
namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// This class holds the settings used for the MSPeakFilter
    /// class.
    /// </summary>
    [Serializable]
    public class PSetMSPeakFilter : ParameterSet, IPSetMsPeakFilter
    {
        #region fields

        private readonly int m_version = 3;

        private const bool DEFAULT_ALLOW_HEIGHT_FILTERS = true;

        // physically exists in the PSet table but is unused in this
        // version of the software.
        /// <summary>
        /// Controls whether peak height filters are applied
        /// </summary>
        [OptionalField(VersionAdded = 2)]
        private bool m_AllowHeightFilters = DEFAULT_ALLOW_HEIGHT_FILTERS;

        private const bool DEFAULT_ALLOW_AREA_FILTERS = false;

        /// <summary>
        /// Control whether peak area filters are applied
        /// </summary>
        [OptionalField(VersionAdded = 2)]
        private bool m_AllowAreaFilters = DEFAULT_ALLOW_AREA_FILTERS;

        private const bool DEFAULT_USED_FOR_FRAGMENT_FORMULA_ANNOTATION = false;

        /// <summary>
        /// Decides whether this peak filter is used for fragment formula annotation
        /// </summary>
        [OptionalField(VersionAdded = 3)]
        private bool m_UsedForFragmentFormulaAnnotation = DEFAULT_USED_FOR_FRAGMENT_FORMULA_ANNOTATION;
        #endregion

        #region keys
        /// <summary>
        /// Key for the PeakFilter parameter.
        /// </summary>
        public static readonly string KeyPeakFilter = "PeakFilter";

        /// <summary>
        /// Key for the MaximumPeakCount parameter
        /// </summary>
        public static readonly string KeyMaximumPeakCount = "MaximumPeakCount";

        /// <summary>
        /// Key for the DisplayThreshold parameter.
        /// </summary>
        public static readonly string KeyDisplayThreshold = "DisplayThreshold";

        /// <summary>
        /// Key for the SNRThreshold parameter.
        /// </summary>
        public static readonly string KeySnrThreshold = "SNRThreshold";

        /// <summary>
        /// Key for the PeakHeightAbsThreshold parameter
        /// </summary>
        public static readonly string KeyPeakHeightAbsThreshold = "PeakHeightAbsThreshold";

        /// <summary>
        /// Key for the PeakHeightPctThreshold parameter.
        /// </summary>
        public static readonly string KeyPeakHeightPctThreshold = "PeakHeightPctThreshold";

        /// <summary>
        /// Key for the PeakAreaAbsThreshold parameter.
        /// </summary>
        public static readonly string KeyPeakAreaAbsThreshold = "PeakAreaAbsThreshold";

        /// <summary>
        /// Key for the PeakAreaPctThreshold parameter.
        /// </summary>
        public static readonly string KeyPeakAreaPctThreshold = "PeakAreaPctUnits";

        /// <summary>
        /// Key for the InterimSumObjectCount parameter.
        /// </summary>
        public static readonly string KeyInterimSumObjectCount = "InterimSumObjectCount";

        /// <summary>
        /// Key for the FilterOnHeight parameter.
        /// </summary>
        public static readonly string KeyfilterOnHeight = "FilterOnHeight";

        /// <summary>
        /// Key for the EnableHtCorrections parameter.
        /// </summary>
        public static readonly string KeyEnableHtCorrections = "EnableHtCorrections";

        /// <summary>
        /// Key for the EnableAdvancedFilters parameter.
        /// </summary>
        public static readonly string KeyEnableAdvancedFilters = "EnableAdvancedFilters";

        /// <summary>
        /// Key for the PerformFragmentAnnotation parameter.
        /// </summary>
        public static readonly string KeyPerformFragmentAnnotation = "PerformFragmentAnnotation";

        /// <summary>
        /// Key for the PerformFormulaAnnotationForNonFragments parameter.
        /// </summary>
        public static readonly string KeyPerformFormulaAnnotationForNonFrags = "PerformFormulaAnnotationForNonFragments";
        #endregion

        #region xml keys

        private const string XML_KEY_HEIGHT_FILTER = "AllowHeightFilters";
        private const string XML_KEY_AREA_FILTER = "AllowAreaFilters";
        private const string XML_KEY_USED_FOR_FFA = "UsedForFragmentFormulaAnnotation";

        #endregion

        #region constructors

        /// <summary>
        /// Initializes a new instance of the MSPeakFilterSetting class.
        /// </summary>
        public PSetMSPeakFilter()
        {
            // Declare the peak filter type now, because it needs to 
            // exist in the following initializations to adjust their 
            // usage.
            EnumParameter<PeakFilterType> filterType = new EnumParameter<PeakFilterType>();
            // SetParameter may store its own instance rather than the one passed in, so the
            // parameter is fetched back by key before it is configured; changes made to the local
            // object after this call would otherwise be lost.
            SetParameter(KeyPeakFilter, filterType);
            // Every later setting on the filter type (choices, value, default) must go to the
            // stored instance returned here, not to the object created above.
            filterType = GetParameter(KeyPeakFilter) as EnumParameter<PeakFilterType>;
            filterType.RestrictValueToChoices = true;

            // Only these members may be chosen, because values are restricted to choices; the area
            // filter types are left out, so any other PeakFilterType is outside the allowed set.
            filterType.ValueChoices = new PeakFilterType[] { 
                PeakFilterType.NoFilter, 
                PeakFilterType.TopNAbundant, 
                PeakFilterType.AbsoluteHeight,
                PeakFilterType.PercentageHeight,
                PeakFilterType.SignalToNoise,
                PeakFilterType.DisplayThreshold
            };

            // The filter type is a flag combination, so both height filters are on together by
            // default; this default takes the place of the AllowHeightFilters field.
            filterType.Value = PeakFilterType.AbsoluteHeight | PeakFilterType.PercentageHeight; // replaces AllowHeightFilters
            // The default must match the initial value so that SetToDefault gives back the same
            // height-only filtering as a newly built set.
            filterType.DefaultValue = PeakFilterType.AbsoluteHeight | PeakFilterType.PercentageHeight;

            // set up the absolute height threshold
            DoubleParameter param = new DoubleParameter(10.0, 10.0,
                DataValueType.ActualValue,
                DataUnit.Unknown,
                DisplayPrecisionType.Unknown,
                0);
            // Each threshold is marked NeverConvertable so that no unit conversion is ever applied
            // to the raw value.
            param.ConversionSupport = ConversionSupport.NeverConvertable;
            SetParameter(KeyPeakHeightAbsThreshold, param);
            param = GetParameter(KeyPeakHeightAbsThreshold) as DoubleParameter;
            param.DisplayName = Resources.PSetMSPeakFilter_PeakHeightAbsThreshold;
            // The lower bound 0 is inclusive and there is no upper bound, so a threshold of 0 is
            // allowed and any positive height is accepted.
            DoubleParameterLimit paramLimit = new DoubleParameterLimit(0, 0, LimitType.InclusiveLimit, LimitType.NoLimit);
            param.SetLimits(paramLimit);
            // Absolute height is applicable from the start because it belongs to the default
            // filter type.
            param.Applicable = true;

            // set up the percentage height threshold parameter
            CreatePeakHtPctThresholdParam(null);

            // set up the maximum peak count
            LongParameter longParam = new LongParameter(100, 100,
                DataValueType.Unspecified,
                DataUnit.Unspecified,
                DisplayPrecisionType.Unknown,
                0);
            longParam.ConversionSupport = ConversionSupport.NeverConvertable;
            SetParameter(KeyMaximumPeakCount, longParam);
            longParam = GetParameter(KeyMaximumPeakCount) as LongParameter;
            longParam.DisplayName = Resources.PSetMSPeakFilter_MaximumPeakCount;
            // A peak count of 0 is allowed and there is no upper limit.
            LongParameterLimit longParamLimit = new LongParameterLimit(0, 0, LimitType.InclusiveLimit, LimitType.NoLimit);
            longParam.SetLimits(longParamLimit);
            longParam.Applicable = true;

            // set up the display threshold
            param = new DoubleParameter(0.0, 0.0,
                DataValueType.ActualValue,
                DataUnit.Unknown,
                DisplayPrecisionType.Unknown,
                2);
            param.ConversionSupport = ConversionSupport.NeverConvertable;
            SetParameter(KeyDisplayThreshold, param);
            param = GetParameter(KeyDisplayThreshold) as DoubleParameter;
            paramLimit = new DoubleParameterLimit(0, 0, LimitType.InclusiveLimit, LimitType.NoLimit);
            param.SetLimits(paramLimit);
            // The display threshold is created as not applicable, so it takes no part in filtering
            // until something turns it on.
            param.Applicable = false;

            // set up SNR Filter
            param = new DoubleParameter(5.0, 5.0,
                DataValueType.RatioValue,
                DataUnit.CountPerCount,
                DisplayPrecisionType.Unknown,
                1);
            param.ConversionSupport = ConversionSupport.NeverConvertable;
            SetParameter(KeySnrThreshold, param);
            param = GetParameter(KeySnrThreshold) as DoubleParameter;
            // The lower limit is exclusive, so the signal-to-noise threshold must be strictly
            // above 0; a value of 0 fails the limit.
            paramLimit = new DoubleParameterLimit(0, 0, LimitType.ExclusiveLimit, LimitType.NoLimit);
            param.SetLimits(paramLimit);
            param.Applicable = false;

            // set up the absolute area threshold
            param = new DoubleParameter(10000.0, 10000.0,
                DataValueType.ActualValue,
                DataUnit.Unknown,
                DisplayPrecisionType.Unknown,
                0);
            param.ConversionSupport = ConversionSupport.NeverConvertable;
            SetParameter(KeyPeakAreaAbsThreshold, param);
            param = GetParameter(KeyPeakAreaAbsThreshold) as DoubleParameter;
            paramLimit = new DoubleParameterLimit(0, 0, LimitType.InclusiveLimit, LimitType.NoLimit);
            param.SetLimits(paramLimit);
            param.Applicable = false;

            // set up the percentage area threshold
            param = new DoubleParameter(5.0, 5.0,
                DataValueType.ActualValue,
                DataUnit.Unknown,
                DisplayPrecisionType.Unknown,
                3);
            param.ConversionSupport = ConversionSupport.NeverConvertable;
            SetParameter(KeyPeakAreaPctThreshold, param);
            param = GetParameter(KeyPeakAreaPctThreshold) as DoubleParameter;
            // The area percentage is bounded on both sides, and 0 and 100 are both allowed.
            paramLimit = new DoubleParameterLimit(0.0, 100.0, LimitType.InclusiveLimit, LimitType.InclusiveLimit);
            param.SetLimits(paramLimit);
            param.Applicable = false;

            LongParameter interimSumCount = new LongParameter(1, 1,
                DataValueType.Unspecified,
                DataUnit.Unspecified,
                DisplayPrecisionType.Unknown,
                0);
            interimSumCount.ConversionSupport = ConversionSupport.NeverConvertable;
            SetParameter(KeyInterimSumObjectCount, interimSumCount);
            interimSumCount = GetParameter(KeyInterimSumObjectCount) as LongParameter;
            // At least one object must be summed, so the lower limit is an inclusive 1; the upper
            // bound is open.
            LongParameterLimit sumCountLimit = new LongParameterLimit(1, 0, LimitType.InclusiveLimit, LimitType.NoLimit);
            interimSumCount.SetLimits(sumCountLimit);
            interimSumCount.Applicable = false;
 
            // These five parameters are also created on demand by VGetParameter, which lets
            // settings saved before they existed load without errors; both paths must build them
            // the same way.
            AddFilterOnHeightParameter();
            AddEnableAdvancedFiltersParameter();
            AddEnableHtCorrectionsParameter();
            AddPerformFragmentAnnotation();
            AddPerformFAForNonFragments();

            // This must run last, because it reads the filter type and FilterOnHeight and writes
            // flags on every parameter created above.
            UpdateReportableFlags();
        } // constructor

        /// <summary>
        /// Initializes a new instance of the MSPeakFilterSetting class.
        /// </summary>
        public PSetMSPeakFilter(PSetMSPeakFilter source)
            : base(source)
        {
            // Reportable flags are worked out again from the copied values rather than trusted
            // from the source.
            UpdateReportableFlags();
        }

        #endregion

        /// <summary>
        /// Deserialize any of the settings introduced after the initial
        /// released version.
        /// </summary>
        [OnDeserializing]
        private void OnDeserializing(StreamingContext context)
        {
            // always just set the default value
            m_AllowHeightFilters = DEFAULT_ALLOW_HEIGHT_FILTERS;
            // Before deserializing, the optional fields are set to their defaults, so a stream
            // that lacks them (an older version) still leaves AllowHeightFilters true and the
            // other flags false.
            m_AllowAreaFilters = DEFAULT_ALLOW_AREA_FILTERS;
            m_UsedForFragmentFormulaAnnotation = DEFAULT_USED_FOR_FRAGMENT_FORMULA_ANNOTATION;
        }

        #region virtual methods
        /// <summary>
        /// Implementation of abstract method from ParameterSet.
        /// </summary>
        /// <param name="source">Source settings class used to copy
        /// from to the PSetMSPeakFilter.</param>
        protected override void VCopyFrom(IParameterSet source, bool fireChangedEvent)
        {
            // import variables that are not a part
            // of the parametersClass base class
            PSetMSPeakFilter typedSource = source as PSetMSPeakFilter;

            // Copying is only possible from the same concrete type, because the three plain fields
            // are not part of the base parameter collection.
            if (typedSource == null)
            {
                StringBuilder message = new StringBuilder();
                message.Append("Source parameter was not of type PSetMSPeakFilter.");
                throw new ArgumentException(message.ToString());
            }

            // Sets the objects equal to one another.
            m_AllowHeightFilters = typedSource.AllowHeightFilters;
            m_AllowAreaFilters = typedSource.AllowAreaFilters;
            // These fields are copied before the base copy, so they are already set by the time
            // any change event fires from the base.
            m_UsedForFragmentFormulaAnnotation = typedSource.m_UsedForFragmentFormulaAnnotation;

            // update the rest of the data members
            base.VCopyFrom(source, fireChangedEvent);
        }

        /// <summary>
        /// Implementation of abstract method from ParameterSet.
        /// </summary>
        /// <returns>PSetMSPeakFilter object that is a copy of the original object.</returns>
        protected override IParameter MakeClone()
        {
            // The copy constructor calls UpdateReportableFlags, so a clone has reportable flags
            // that match its own values.
            return new PSetMSPeakFilter(this);
        }

        /// <summary>
        /// Virtual method that allows code to determine if the parameter set is valid or not.
        /// </summary>
        /// <returns>True - if the object is a valid parameter.
        /// False - otherwise.</returns>
        public override bool Validate()
        {
            // Validation and the flag update run under one lock, so another thread cannot change
            // the flags between the two steps.
            lock (this)
            {
                bool valid = base.Validate();
                base.IsValid = valid;

                // Flags are updated on every validate, so they follow any changes made since the
                // last one.
                UpdateReportableFlags();

                return valid;
            }
        }

        /// <summary>
        /// Writes the subclass data of the xml file
        /// </summary>
        /// <param name="writer">XmlWriter used in writing the data.</param>
        protected override void WriteSubClassXml(XmlWriter writer)
        {
            // The base parameters are written first, and these elements come after them;
            // ReadSubClassXml looks at them one at a time.
            base.WriteSubClassXml(writer);

            // AllowHeightFilters is now unused, but because the original 
            // released versions used it, it must be serialized. Otherwise,
            // older versions will set it to false as part of their
            // deserialization and we need it to always be true.
            writer.WriteElementString(XML_KEY_HEIGHT_FILTER, XmlConvert.ToString(m_AllowHeightFilters));
            // Area and formula-annotation flags live outside the parameter collection, so they are
            // written out here by hand.
            writer.WriteElementString(XML_KEY_AREA_FILTER, XmlConvert.ToString(m_AllowAreaFilters));
            writer.WriteElementString(XML_KEY_USED_FOR_FFA, XmlConvert.ToString(m_UsedForFragmentFormulaAnnotation));
        }

        /// <summary>
        /// Reads the subclass data of the xml file
        /// </summary>
        /// <param name="reader">The XmlTextReader reading the source
        /// XML.</param>
        protected override void ReadSubClassXml(XmlReader reader)
        {
            base.ReadSubClassXml(reader);

            // Each call handles only the element at the current reader position; unknown element
            // names are skipped without error.
            if (reader.NodeType == XmlNodeType.Element &&
                 reader.IsStartElement())
            {
                switch(reader.LocalName)
                {
                    case XML_KEY_HEIGHT_FILTER:
                            // A value that is not a valid XML boolean makes XmlConvert throw, so
                            // the read fails.
                            m_AllowHeightFilters = XmlConvert.ToBoolean(reader.ReadString());
                            break;

                    case XML_KEY_AREA_FILTER:
                            m_AllowAreaFilters = XmlConvert.ToBoolean(reader.ReadString());
                            break;

                    case XML_KEY_USED_FOR_FFA:
                            m_UsedForFragmentFormulaAnnotation = XmlConvert.ToBoolean(reader.ReadString());
                            break;
                }
            }
        }

        /// <summary>
        /// Updates the setting flags PeakFilter, DisplayThreshold,
        /// InterimSumObject, and SNRThreshold to "applicable"
        /// or "not applicable" based on whether FilterOnHeight
        /// is true.  This call clears all set flags.
        /// </summary>
        private void UpdateReportableFlags()
        {
            // default all parameters to be non reportable. 
            this[KeyPeakFilter].IsReportable = false;
            // Every flag is cleared first, so that only the branches below decide what is
            // reportable; a parameter not set below stays hidden.
            this[KeyDisplayThreshold].IsReportable = false;
            this[KeyInterimSumObjectCount].IsReportable = false;
            this[KeySnrThreshold].IsReportable = false;
            this[KeyfilterOnHeight].IsReportable = false;
            this[KeyPeakHeightAbsThreshold].IsReportable = false;
            this[KeyPeakHeightPctThreshold].IsReportable = false;
            this[KeyPeakAreaAbsThreshold].IsReportable = false;
            this[KeyPeakAreaPctThreshold].IsReportable = false;
            this[KeyEnableHtCorrections].IsReportable = false;
            this[KeyEnableAdvancedFilters].IsReportable = false;

            // get the filter type
            PeakFilterType type = PeakFilter;

            // Determine reportability by whats currently selected. 
            if (FilterOnHeight)
            {
                // turn filter settings on height on
                this[KeyPeakHeightAbsThreshold].IsReportable = 
                    (type & PeakFilterType.AbsoluteHeight) > 0;
                // The height thresholds are reportable only when FilterOnHeight is on and their
                // own flag bit is set in the filter type.
                this[KeyPeakHeightPctThreshold].IsReportable =
                    (type & PeakFilterType.PercentageHeight) > 0;
            }

            // MaximumPeakCount is the only flag set outside the reset list above; it depends only
            // on the TopNAbundant bit and not on FilterOnHeight.
            this[KeyMaximumPeakCount].IsReportable = (type & PeakFilterType.TopNAbundant) > 0;
        }

        /// <summary>
        /// Resets the Peak Filter Setting object back to the default
        /// values.
        /// </summary>
        public override void SetToDefault()
        {
            base.SetToDefault();

            // AllowHeightFilters and AllowAreaFilters are plain fields, so the base reset does not
            // touch them; UsedForFragmentFormulaAnnotation is not reset here.
            AllowHeightFilters = DEFAULT_ALLOW_HEIGHT_FILTERS;
            AllowAreaFilters = DEFAULT_ALLOW_AREA_FILTERS;
        }


        /// <summary>
        /// Overrides the VGetParameter method to allow older and newer
        /// method calls of MSPeakFilter to always have access to a valid 
        /// parameter.
        /// </summary>
        /// <param name="key">Key identifying the parameter to get.</param>
        /// <returns></returns>
        protected override IParameter VGetParameter(string key)
        {
            // Settings saved before some parameters existed have no entry for them; here a missing
            // one is created with its defaults before the lookup, so old sets never return nothing
            // for these keys.
            if (!this.ContainsKey(key))
            {
                // check to see if this is a new entry
                if (key == KeyfilterOnHeight)
                {
                    AddFilterOnHeightParameter();
                }
                else if (key == KeyEnableHtCorrections)
                {
                    AddEnableHtCorrectionsParameter();
                }
                else if (key == KeyEnableAdvancedFilters)
                {
                    AddEnableAdvancedFiltersParameter();
                }
                else if (key == KeyPerformFragmentAnnotation)
                {
                    AddPerformFragmentAnnotation();
                }
                else if (key == KeyPerformFormulaAnnotationForNonFrags)
                {
                    AddPerformFAForNonFragments();
                }
                else if (key == KeyPeakHeightPctThreshold)
                {
                    // Passing null creates the parameter as well as setting its limits.
                    CreatePeakHtPctThresholdParam(null);
                }
            }

            return base.VGetParameter(key);
        }
        #endregion

        #region public properties
        /// <summary>
        /// Controls what peak filtering criteria will be used in peak detection.
        /// </summary>
        public PeakFilterType PeakFilter
        {
            get
            {
                // Read through the indexer, which goes through VGetParameter, so parameters
                // missing from older saved sets are created on first access.
                IEnumParameter<PeakFilterType> p = this[KeyPeakFilter] as IEnumParameter<PeakFilterType>;
                return p.Value;
            }
            set
            {
                IEnumParameter<PeakFilterType> p = this[KeyPeakFilter] as IEnumParameter<PeakFilterType>;
                p.Value = value;
            }
        }

        /// <summary>
        /// Maximum count of objects to report.
        /// </summary>
        public long MaximumPeakCount
        {
            get
            {
                ILongParameter p = this[KeyMaximumPeakCount] as ILongParameter;
                return p.Value;
            }
            set
            {
                ILongParameter p = this[KeyMaximumPeakCount] as ILongParameter;
                p.Value = value;
            }
        }

        /// <summary>
        /// The absolute minimum value of intensity that can be included in filter.
        /// </summary>
        public double DisplayThreshold
        {
            get
            {
                IDoubleParameter p = (IDoubleParameter)this[KeyDisplayThreshold];
                return p.Value;
            }
            set
            {
                IDoubleParameter p = this[KeyDisplayThreshold] as IDoubleParameter;
                // Negative values are stored as 0, so a display threshold of -3 is kept as 0.0.
                if (value < 0)
                {
                    p.Value = 0.0;
                }
                else
                {
                    p.Value = value;
                }
            }
        }

        /// <summary>
        /// The signal to noise ceiling that a peak must have to be included.
        /// </summary>
        public double SignalToNoiseThreshold
        {
            get
            {
                IDoubleParameter p = this[KeySnrThreshold] as IDoubleParameter;
                return p.Value;
            }
            set
            {
                IDoubleParameter p = this[KeySnrThreshold] as IDoubleParameter;
                p.Value = value;
            }
        }

        /// <summary>
        /// The absolute height ceiling that a peak must have to be included.
        /// </summary>
        public double PeakHeightAbsThreshold
        {
            get
            {
                IDoubleParameter p = (IDoubleParameter)this[KeyPeakHeightAbsThreshold];
                return p.Value;
            }
            set
            {
                IDoubleParameter p = (IDoubleParameter)this[KeyPeakHeightAbsThreshold];
                p.Value = value;
            }
        }

        /// <summary>
        /// The percent height ceiling that a peak must have to be included.
        /// </summary>
        public double PeakHeightPctThreshold
        {
            get
            {
                IDoubleParameter p = (IDoubleParameter)this[KeyPeakHeightPctThreshold];
                return p.Value;
            }
            set
            {
                IDoubleParameter p = (IDoubleParameter)this[KeyPeakHeightPctThreshold];
                p.Value = value;
            }
        }

        /// <summary>
        /// The absolute area ceiling that a peak must have to be included.
        /// </summary>
        public double PeakAreaAbsThreshold
        {
            get
            {
                IDoubleParameter p = (IDoubleParameter)this[KeyPeakAreaAbsThreshold];
                return p.Value;
            }
            set
            {
                IDoubleParameter p = (IDoubleParameter)this[KeyPeakAreaAbsThreshold];
                p.Value = value;
            }
        }

        /// <summary>
        /// The percentage area ceiling that a peak must have to be included.
        /// </summary>
        public double PeakAreaPctThreshold
        {
            get
            {
                IDoubleParameter p = (IDoubleParameter)this[KeyPeakAreaPctThreshold];
                return p.Value;
            }
            set
            {
                IDoubleParameter p = (IDoubleParameter)this[KeyPeakAreaPctThreshold];
                p.Value = value;
            }
        }

        /// <summary>
        /// The maximum count of objects that can be summed together to make a peak.
        /// </summary>
        public long InterimSumObjectCount
        {
            get
            {
                ILongParameter p = (ILongParameter)this[KeyInterimSumObjectCount];
                return p.Value;
            }
            set
            {
                ILongParameter p = this[KeyInterimSumObjectCount] as ILongParameter;
                p.Value = value;
            }
        }

        /// <summary>
        /// Turns the filter settings (PeakHeightAbsThreshold and PeakHeightPctThreshold)
        /// on the peak height on or off.
        /// </summary>
        /// <remarks>
        /// Set this to true because previously this MSPeakFilter class had this flag
        /// set to true all the time.
        /// </remarks>
        public bool FilterOnHeight
        {
            get
            {
                IBoolParameter p = this[KeyfilterOnHeight] as IBoolParameter;
                return p.Value;
            }
            set
            {
                IBoolParameter p = this[KeyfilterOnHeight] as IBoolParameter;
                p.Value = value;
            }
        }

        /// <summary>
        /// Indicates whether the provided filter type is enabled. Takes into
        /// account whether FilterOnHeight is true or not.
        /// </summary>
        /// <param name="filterType">peak filter type to check.</param>
        /// <returns>true if enabled, false if not</returns>
        public bool FilterTypeIsEnabled(PeakFilterType filterType)
        {
            // The requested bits are masked with the current filter type and matched against a
            // single flag; if a combined request matches no single flag it falls through to the
            // general check below.
            if (((this.PeakFilter & filterType) == PeakFilterType.AbsoluteArea) ||
                ((this.PeakFilter & filterType) == PeakFilterType.PercentageArea))
            {
                // Don't apply area filters because we do not establish
                // an area baseline. The area is zero for every peak.
                if ( this.FilterOnHeight == true )
                    return false;
                else
                    return true;
            }
            else if (((this.PeakFilter & filterType) == PeakFilterType.AbsoluteHeight) ||
                     ((this.PeakFilter & filterType) == PeakFilterType.PercentageHeight))
            {
                // only apply height filters when FilterOnHeight is true.
                if (this.FilterOnHeight == true)
                    return true;
                else
                    return false;
            }
            else if ((this.PeakFilter & filterType) == filterType)
            {
                // Any other type counts as enabled when all of its requested bits are set in the
                // filter type.
                return true;
            }

            return false;
        }

        /// <summary>
        /// A flag used to determine whether to run the Fragment Formula Annotation code right after the peaks have been found.
        /// </summary>
        public bool PerformFragmentAnnotation
        {
            get
            {
                // A stored parameter that is not a BoolParameter gives null here and throws on the
                // next line.
                IBoolParameter p = this[KeyPerformFragmentAnnotation] as BoolParameter;
                return p.Value;
            }
            set
            {
                IBoolParameter p = this[KeyPerformFragmentAnnotation] as IBoolParameter;
                p.Value = value;
            }
        }

        /// <summary>
        /// A flag used to determine whether to run the Formula Annotation code for Non Fragments right after the peaks have been found.
        /// This time the MS2 TK's FA can be applied to non fragment level (MS-only)
        /// </summary>
        public bool PerformFormulaAnnotationForNonFragments
        {
            get
            {
                IBoolParameter p = this[KeyPerformFormulaAnnotationForNonFrags] as BoolParameter;
                return p.Value;
            }
            set
            {
                IBoolParameter p = this[KeyPerformFormulaAnnotationForNonFrags] as IBoolParameter;
                p.Value = value;
            }
        }

        /// <summary>
        /// Controls whether the absolute and percent height filters are active.
        /// </summary>
        public bool AllowHeightFilters
        {
            get 
            {
                // This flag is stored and copied but does not take part in UpdateReportableFlags
                // or FilterTypeIsEnabled.
                return m_AllowHeightFilters;
            }
            set
            { 
                m_AllowHeightFilters = value;
            }
        }

        /// <summary>
        /// Controls whether the absolute and percent area filters are active
        /// </summary>
        public bool AllowAreaFilters
        {
            get
            {
                return m_AllowAreaFilters;
            }
            set
            {
                m_AllowAreaFilters = value;
            }
        }

        /// <summary>
        /// Determines whether this peak filter object is used for Fragment Formula Annotation procedure
        /// </summary>
        public bool UsedForFragmentFormulaAnnotation
        {
            get
            {
                return m_UsedForFragmentFormulaAnnotation;
            }
            set
            {
                m_UsedForFragmentFormulaAnnotation = value;
            }
        }

        /// <summary>
        /// Enables the height correction filters.
        /// </summary>
        public bool EnableHtCorrections
        {
            get
            {
                IBoolParameter p = this[KeyEnableHtCorrections] as IBoolParameter;
                return p.Value;
            }

            set
            {
                IBoolParameter p = this[KeyEnableHtCorrections] as IBoolParameter;
                p.Value = value;
            }
        }

        /// <summary>
        /// Enables advanced peak filtering options.
        /// </summary>
        public bool EnableAdvancedFilters
        {
            get
            {
                IBoolParameter p = this[KeyEnableAdvancedFilters] as IBoolParameter;
                return p.Value;
            }

            set
            {
                IBoolParameter p = this[KeyEnableAdvancedFilters] as IBoolParameter;
                p.Value = value;
            }
        }
        #endregion

        #region private methods
        /// <summary>
        /// Creates the peak height percent threshold parameter
        /// </summary>
        /// <param name="peakHtPctThreshold">Best attempts are made to bring in an
        /// existing PeakHeightPctThreshold</param>
        private void CreatePeakHtPctThresholdParam(DoubleParameter peakHtPctThreshold)
        {
            // if null then instantiate the object
            if (peakHtPctThreshold == null)
            {
                // set up the percentage height threshold
                peakHtPctThreshold = new DoubleParameter(0.1, 0.1,
                                                         DataValueType.ActualValue,
                                                         DataUnit.Unknown,
                                                         DisplayPrecisionType.Unknown,
                                                         3);
                // The parameter is stored first and then fetched back by key, so every later
                // setting goes to the stored instance.
                SetParameter(KeyPeakHeightPctThreshold, peakHtPctThreshold);                
                peakHtPctThreshold = this.GetParameter(KeyPeakHeightPctThreshold) as DoubleParameter;
                peakHtPctThreshold.ConversionSupport = ConversionSupport.NeverConvertable;
                peakHtPctThreshold.DisplayName = Resources.PSetMSPeakFilter_PeakHeightPctThreshold;
                peakHtPctThreshold.Applicable = true;
            }

            // Set specific limits based on BIOCONFIRM's application needs.
            DoubleParameterLimit paramLimit = new DoubleParameterLimit(0.0, 100.0,
                                                                       LimitType.InclusiveLimit,
                                                                       LimitType.ExclusiveLimit);

            // This data layer should not know about the var layer like this, so this is a hack. Problem is that
            // this function is also used to retrieve the default method settings in BioconfirmDataSource, which
            // is in a limbo between var and data layers. Caller of PSetMsPeakFilter is ideally the one which would
            // know about these features, not BioconfirmDataSource. Such a deep hack is necessitated by 
            // current architecture in the data layer.
            if (AppFeatureConfig.IsBioconfirm())
            {
                // When IsBioconfirm is true, 100 % is allowed as an upper bound.
                paramLimit = new DoubleParameterLimit(0.0, 100.0,
                                                      LimitType.InclusiveLimit,
                                                      LimitType.InclusiveLimit);
            }
            // Limits are set each time this runs, whether the parameter was passed in or just
            // created.
            peakHtPctThreshold.SetLimits(paramLimit);
        }
        #endregion

        #region helper methods
        /// <summary>
        /// Used to add a FilterOnHeight parameter to a PSetMSPeakFilter instance that
        /// does not have one already.
        /// </summary>
        private void AddFilterOnHeightParameter()
        {
            // FilterOnHeight defaults to true, so sets loaded without it keep height filtering
            // active.
            BoolParameter filterOnHeight = new BoolParameter(true);
            SetParameter(KeyfilterOnHeight, filterOnHeight);
            filterOnHeight = GetParameter(KeyfilterOnHeight) as BoolParameter;
            filterOnHeight.Value = true;
            filterOnHeight.DefaultValue = true;
        }

        /// <summary>
        /// Used to add the EnbleAdvancedFilters bool parameter to a PSetMSPeakFilter object
        /// that does not have one already.
        /// </summary>
        private void AddEnableAdvancedFiltersParameter()
        {
            // Advanced filters default to enabled but are not applicable.
            BoolParameter param = new BoolParameter(true);
            param.ConversionSupport = ConversionSupport.NeverConvertable;
            SetParameter(KeyEnableAdvancedFilters, param);
            param = GetParameter(KeyEnableAdvancedFilters) as BoolParameter;
            param.DefaultValue = true;
            param.Applicable = false;
        }

        /// <summary>
        /// Used to add the EnableHtCorrections bool parameter to a PSetMSPeakFilter object
        /// that does not have one already.
        /// </summary>
        private void AddEnableHtCorrectionsParameter()
        {
            BoolParameter param = new BoolParameter(true);
            param.ConversionSupport = ConversionSupport.NeverConvertable;
            SetParameter(KeyEnableHtCorrections, param);
            param = GetParameter(KeyEnableHtCorrections) as BoolParameter;
            param.DefaultValue = true;
            param.Applicable = false;
        }

        /// <summary>
        /// Used to add the Fragment Annotation Option bool parameter to a PSetMSPeakFilter object
        /// that does not have one already.
        /// </summary>
        private void AddPerformFragmentAnnotation()
        {
            // Formula annotation defaults to off, both for new sets and for upgraded ones.
            BoolParameter param = new BoolParameter(false);
            SetParameter(KeyPerformFragmentAnnotation, param);
            param = GetParameter(KeyPerformFragmentAnnotation) as BoolParameter;
            param.Value = false;
            param.DefaultValue = false;
            param.DisplayName = Agilent.MassSpectrometry.DataAnalysis.BaseUtilities.
                GetResourceString("AnnotateFragmentSpectrumPeaksWithFormulas", true);
        }

        /// <summary>
        /// Used to add the Formula Annotation for non Fragments parameter to a PSetMSPeakFilter object
        /// that does not have one already.
        /// </summary>
        private void AddPerformFAForNonFragments()
        {
            BoolParameter param = new BoolParameter(false);
            SetParameter(KeyPerformFormulaAnnotationForNonFrags, param);
            param = GetParameter(KeyPerformFormulaAnnotationForNonFrags) as BoolParameter;
            param.Value = false;
            param.DefaultValue = false;
            param.DisplayName = Agilent.MassSpectrometry.DataAnalysis.BaseUtilities.
                GetResourceString("AnnotateNonFragmentsWithFormulas", true);
        }
        #endregion

        #region convenience methods
        /// <summary>
        /// Returns a newly cloned object as an IPSetPeakFilter object, which
        /// allows the caller to only view the settings exposed on that interface,
        /// hiding all other settings.
        /// </summary>
        /// <returns></returns>
        public new IPSetPeakFilter Clone()
        {
            // MakeClone builds a PSetMSPeakFilter, which the caller sees only through the narrower
            // interface.
            return MakeClone() as IPSetPeakFilter;
        }
        
        /// <summary>
        /// Allows a caller to see if two IPSetPeakFilter objects are 
        /// the same.
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public bool Equals(IPSetPeakFilter other)
        {
            // The cast can throw when other does not implement IPSetMsPeakFilter.
            return this.Equals((IPSetMsPeakFilter) other);
        }

        /// <summary>
        /// Allows a caller to see if two IPSetMsPeakFilter objects
        /// are the same. AllowHeightFilters and AllowAreaFilters are
        /// compared in addition to the parameters.
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public bool Equals(IPSetMsPeakFilter other)
        {
            // UsedForFragmentFormulaAnnotation is not compared, so two sets that differ only in
            // that flag are equal.
            return this.AllowHeightFilters == other.AllowHeightFilters &&
                   this.AllowAreaFilters == other.AllowAreaFilters &&
                   base.Equals(other);
        }
        #endregion
    } // PSetMSPeakFilter

} // Agilent.MassSpectrometry.DataAnalysis
