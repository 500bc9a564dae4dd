/*
 * Holds the chromatogram alignment settings as typed parameters stored by string key in the base
 * parameter set. Each property reads or writes through the key indexer and casts the entry to the
 * matching parameter interface. The default constructor builds every parameter with its starting
 * value and default, and for some also limits. The copy constructor leaves the stored parameters
 * to the base and carries over only the logging flag. Before any lookup, VGetParameter either
 * recreates a missing entry or reapplies the default on an existing one, then returns what the
 * base finds. Validation holds the instance lock while the base checks the parameters.
 */
using System.Collections.Generic;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Interface <see cref="IPSetChromAlignment"/> defines interface for chromatogram alignment setting 
    /// </summary>
    [System.Serializable]
    public partial class PSetChromAlignment : ParameterSet, IPSetChromAlignment
    {
        private readonly int m_version;

        private List<double> m_TimeShiftParams = new List<double>();
        /// <summary>
        /// Detail-logging switch kept outside the parameter dictionary, which is why the copy
        /// constructor assigns it by hand.
        /// </summary>
        private bool m_doDetailLogging;

        #region Public fields

        /// <summary>
        /// Keys under which each setting is stored. The properties, the Create methods and
        /// VGetParameter all look entries up by these strings, so changing one string changes which
        /// stored entry is found. The peak height key's string is PeakHeightThreshold, not its
        /// field name.
        /// </summary>
        public static readonly string KeyAlignmentModeDBSource = "AlignmentModeDBSource";
        public static readonly string KeyAlignmentModeDataFileSource = "AlignmentModeDataFileSource";
        public static readonly string KeyUseAlignmentTimeRange = "UseAlignmentTimeRange";
        public static readonly string KeyAlignmentTimeRangeMin = "AlignmentTimeRangeMin";
        public static readonly string KeyAlignmentTimeRangeMax = "AlignmentTimeRangeMax";
        public static readonly string KeyAlignmentPeakHeightThreshold = "PeakHeightThreshold";
        public static readonly string KeyIsotopoModel = "IsotopoModel";
        public static readonly string KeyTimeShiftParams = "TimeShiftParams";
        public static readonly string KeyUseUserStandard = "UseUserStandard";
        public static readonly string KeyMaxTimeShiftinMinute = "MaxTimeShiftinMinute";
        public static readonly string KeyMaxTimeShiftinPercent = "MaxTimeShiftinPercent";
        public static readonly string KeyUseCeSpecicModel = "UseCeSpecicModel";

        #endregion

        #region Constructors

        /// <summary>
        /// Registers all twelve settings with their starting values. Strings start empty, the four
        /// bools start true, the range runs 0 to 1000, the peak threshold is 1000, both maximum
        /// shifts are 20, the isotope model is Normal and TimeShiftParams is an empty list.
        /// </summary>
        public PSetChromAlignment()
        {
            m_doDetailLogging = false;
            // Passing null tells each Create method to build a new parameter and store it, rather
            // than reapply defaults to an existing entry.
            CreateAlignmentModeDBSource(null);
            CreateAlignmentModeDataFileSource(null);
            CreateUseUserStandard(null);
            CreateUseAlignmentTimeRange(null);
            CreateAlignmentTimeRangeMin(null);
            CreateAlignmentTimeRangeMax(null);
            CreatePeakHeightThreshold(null);
            CreateIsotopoModel(null);
            CreateTimeShiftParams();
            CreateMaxTimeShiftinMinute(null);
            CreateMaxTimeShiftinPercent(null);
            CreateUseCeSpecicModel(null);
            UpdateReportableFlags();
        }

        /// <summary>
        /// The Create methods are not rerun here. Values, defaults and limits come from the source
        /// as far as the base copy carries them.
        /// </summary>
        public PSetChromAlignment(PSetChromAlignment source)
            : base(source)
        {
            m_doDetailLogging = source.m_doDetailLogging;
        }

        /// <summary>
        /// Each property fetches the stored parameter by key and casts it with as. If the key holds
        /// a parameter of another type, the cast gives null and the access throws
        /// NullReferenceException.
        /// </summary>
        public bool UseUserStandard
        {
            get
            {
                IBoolParameter p = this[KeyUseUserStandard] as IBoolParameter;
                return p.Value;
            }
            set
            {
                IBoolParameter p = this[KeyUseUserStandard] as IBoolParameter;
                p.Value = value;
            }
        }

        /// <summary>
        /// The getter hands back the list object held by the parameter, and the setter replaces it.
        /// A fresh set returns an empty list.
        /// </summary>
        public ICoreList<double> TimeShiftParams
        {
            get
            {
                IDoubleListParameter p = this[KeyTimeShiftParams] as IDoubleListParameter;
                return p.Value;
            }

            set
            {
                IDoubleListParameter p = this[KeyTimeShiftParams] as IDoubleListParameter;
                p.Value = value;
            }
        }

        /// <summary>
        /// Starts as an empty string with an empty default. An existing entry gets its default
        /// reset to empty on lookup.
        /// </summary>
        public string AlignmentModeDBSource
        {
            get
            {
                IStringParameter p = this[KeyAlignmentModeDBSource] as IStringParameter;
                return p.Value;
            }
            set
            {
                IStringParameter p = this[KeyAlignmentModeDBSource] as IStringParameter;
                p.Value = value;
            }
        }

        public string AlignmentModeDataFileSource
        {
            get
            {
                IStringParameter p = this[KeyAlignmentModeDataFileSource] as IStringParameter;
                return p.Value;
            }
            set
            {
                IStringParameter p = this[KeyAlignmentModeDataFileSource] as IStringParameter;
                p.Value = value;
            }
        }
        /// <summary>
        /// Starts true. Its default is set back to true on every lookup of this key.
        /// </summary>
        public bool UseAlignmentTimeRange
        {
            get
            {
                IBoolParameter p = this[KeyUseAlignmentTimeRange] as IBoolParameter;
                return p.Value;
            }
            set
            {
                IBoolParameter p = this[KeyUseAlignmentTimeRange] as IBoolParameter;
                p.Value = value;
            }
        }
        /// <summary>
        /// Starts at 1000. The stored key string is PeakHeightThreshold, so saved data must use
        /// that name.
        /// </summary>
        public double AlignmentPeakHeightThreshold
        {
            get
            {
                IDoubleParameter p = this[KeyAlignmentPeakHeightThreshold] as IDoubleParameter;
                return p.Value;
            }
            set
            {
                IDoubleParameter p = this[KeyAlignmentPeakHeightThreshold] as IDoubleParameter;
                p.Value = value;
            }
        }

        /// <summary>
        /// Value and default both start as IsotopeModelType.Normal.
        /// </summary>
        public IsotopeModelType IsotopoModel
        {
            get
            {
                IEnumParameter<IsotopeModelType> p = this[KeyIsotopoModel] as IEnumParameter<IsotopeModelType>;
                return p.Value;
            }
            set
            {
                IEnumParameter<IsotopeModelType> p = this[KeyIsotopoModel] as IEnumParameter<IsotopeModelType>;
                p.Value = value;
            }
        }
        /// <summary>
        /// A fresh parameter has value 20, inclusive limits 0 to 1000, and DefaultValue 99.
        /// </summary>
        public double MaxTimeShiftinMinute
        {
            get
            {
                IDoubleParameter p = this[KeyMaxTimeShiftinMinute] as IDoubleParameter;
                return p.Value;
            }
            set
            {
                IDoubleParameter p = this[KeyMaxTimeShiftinMinute] as IDoubleParameter;
                p.Value = value;
            }
        }
        /// <summary>
        /// A fresh parameter has value 20, inclusive limits 0 to 1000, and DefaultValue 99, the
        /// same as the minute setting.
        /// </summary>
        public double MaxTimeShiftinPercent
        {
            get
            {
                IDoubleParameter p = this[KeyMaxTimeShiftinPercent] as IDoubleParameter;
                return p.Value;
            }
            set
            {
                IDoubleParameter p = this[KeyMaxTimeShiftinPercent] as IDoubleParameter;
                p.Value = value;
            }
        }
        public bool UseCeSpecicModel
        {
            get
            {
                IBoolParameter p = this[KeyUseCeSpecicModel] as IBoolParameter;
                return p.Value;
            }
            set
            {
                IBoolParameter p = this[KeyUseCeSpecicModel] as IBoolParameter;
                p.Value = value;
            }
        }
        /// <summary>
        /// Starts at 0, paired with AlignmentTimeRangeMax at 1000.
        /// </summary>
        public double AlignmentTimeRangeMin
        {
            get
            {
                IDoubleParameter p = this[KeyAlignmentTimeRangeMin] as IDoubleParameter;
                return p.Value;
            }
            set
            {
                IDoubleParameter p = this[KeyAlignmentTimeRangeMin] as IDoubleParameter;
                p.Value = value;
            }
        }
        public double AlignmentTimeRangeMax
        {
            get
            {
                IDoubleParameter p = this[KeyAlignmentTimeRangeMax] as IDoubleParameter;
                return p.Value;
            }
            set
            {
                IDoubleParameter p = this[KeyAlignmentTimeRangeMax] as IDoubleParameter;
                p.Value = value;
            }
        }

        #endregion

        /// <summary>
        /// Gets a parameter based on the specified key.
        /// </summary>
        /// <param name="key">parameter key.</param>
        /// <returns>Parameter object assoiciated with the specified key, null is no match can be found.</returns>
        protected override IParameter VGetParameter(string key)
        {
            // Each branch repairs one key before the base lookup. A missing entry is created with
            // its starting value. An existing entry is passed to its Create method, which
            // reapplies its DefaultValue. For the two range bounds and the peak height threshold,
            // the Create method does nothing with an existing entry.
            if(key == KeyAlignmentModeDBSource)
            {
                if(!ContainsKey(key))
                {
                    CreateAlignmentModeDBSource(null);
                }
                else
                {
                    // If the stored entry is not a StringParameter, the as cast yields null. The
                    // Create method then treats it as missing and stores a fresh parameter over
                    // it.
                    StringParameter p = GetParameter(KeyAlignmentModeDBSource) as StringParameter;
                    CreateAlignmentModeDBSource(p);
                }
            }
            else if(key == KeyAlignmentModeDataFileSource)
            {
                if(!ContainsKey(key))
                {
                    CreateAlignmentModeDataFileSource(null);
                }
                else
                {
                    StringParameter p = GetParameter(KeyAlignmentModeDataFileSource) as StringParameter;
                    CreateAlignmentModeDataFileSource(p);
                }
            }
            else if(key == KeyUseUserStandard)
            {
                if(!ContainsKey(key))
                {
                    CreateUseUserStandard(null);
                }
                else
                {
                    // Like the string branches, a wrongly typed entry casts to null and is
                    // replaced with a new BoolParameter set to true.
                    BoolParameter p = GetParameter(KeyUseUserStandard) as BoolParameter;
                    CreateUseUserStandard(p);
                }
            }
            else if(key == KeyUseAlignmentTimeRange)
            {
                if(!ContainsKey(key))
                {
                    CreateUseAlignmentTimeRange(null);
                }
                else
                {
                    BoolParameter p = GetParameter(KeyUseAlignmentTimeRange) as BoolParameter;
                    CreateUseAlignmentTimeRange(p);
                }
            }
            else if(key == KeyAlignmentPeakHeightThreshold)
            {
                if(!ContainsKey(key))
                {
                    CreatePeakHeightThreshold(null);
                }
                else
                {
                    // For the double settings without limits, an existing value and default are
                    // left as they are. Only a missing or wrongly typed entry is rebuilt.
                    DoubleParameter p = GetParameter(KeyAlignmentPeakHeightThreshold) as DoubleParameter;
                    CreatePeakHeightThreshold(p);
                }
            }
            else if(key == KeyIsotopoModel)
            {
                if(!ContainsKey(key))
                {
                    CreateIsotopoModel(null);
                }
                else
                {
                    EnumParameter<IsotopeModelType> p = GetParameter(KeyIsotopoModel) as EnumParameter<IsotopeModelType>;
                    CreateIsotopoModel(p);
                }
            }
            else if(key == KeyMaxTimeShiftinMinute)
            {
                if(!ContainsKey(key))
                {
                    CreateMaxTimeShiftinMinute(null);
                }
                else
                {
                    // An existing entry keeps its value and limits, but its DefaultValue is set to
                    // 99 each time this key is looked up.
                    DoubleParameter p = GetParameter(KeyMaxTimeShiftinMinute) as DoubleParameter;
                    CreateMaxTimeShiftinMinute(p);
                }
            }
            else if(key == KeyMaxTimeShiftinPercent)
            {
                if(!ContainsKey(key))
                {
                    CreateMaxTimeShiftinPercent(null);
                }
                else
                {
                    DoubleParameter p = GetParameter(KeyMaxTimeShiftinPercent) as DoubleParameter;
                    CreateMaxTimeShiftinPercent(p);
                }
            }
            else if(key == KeyUseCeSpecicModel)
            {
                if(!ContainsKey(key))
                {
                    CreateUseCeSpecicModel(null);
                }
                else
                {
                    BoolParameter p = GetParameter(KeyUseCeSpecicModel) as BoolParameter;
                    CreateUseCeSpecicModel(p);
                }
            }
            else if(key == KeyAlignmentTimeRangeMin)
            {
                if (!ContainsKey(key))
                {
                    CreateAlignmentTimeRangeMin(null);
                }
                else
                {
                    DoubleParameter p = GetParameter(KeyAlignmentTimeRangeMin) as DoubleParameter;
                    CreateAlignmentTimeRangeMin(p);
                }
            }
            else if (key == KeyAlignmentTimeRangeMax)
            {
                if (!ContainsKey(key))
                {
                    CreateAlignmentTimeRangeMax(null);
                }
                else
                {
                    DoubleParameter p = GetParameter(KeyAlignmentTimeRangeMax) as DoubleParameter;
                    CreateAlignmentTimeRangeMax(p);
                }
            }
            
            // KeyTimeShiftParams and any unknown key have no branch above, so they go straight to
            // the base lookup with no repair.
            return base.VGetParameter(key);
        }

        /// <summary>
        /// The clone method to create an exact matched copy of this instance.
        /// </summary>
        /// <returns>Clone parameter.</returns>
        protected override IParameter MakeClone()
        {
            // Cloning runs through the copy constructor, so the clone holds whatever the base copy
            // gives plus the logging flag.
            return new PSetChromAlignment(this);
        }

        /// <summary>
        /// Makes a deep clone of the current instance.
        /// </summary>
        /// <returns>The clone object.</returns>
        public IPSetChromAlignment Clone()
        {
            // Typed wrapper over MakeClone, so callers get the interface without casting.
            return MakeClone() as IPSetChromAlignment;
        }

        /// <summary>
        /// Evaluates if two parameter sets are equal.
        /// </summary>
        /// <param name="other">The parameter set to compare to.</param>
        /// <returns>True if the parameter sets are equal, false otherwise.</returns>
        public bool Equals(IPSetChromAlignment other)
        {
            // The cast picks the base overload that takes IParameterSet, so equality is decided by
            // the base comparison of the stored parameters.
            return base.Equals((IParameterSet)other);
        }

        #region Validation

        /// <summary>
        /// Validates the parameters in this collection.
        /// </summary>
        /// <returns>Returns true if in a valid state. Otherwise, returns false.</returns>
        public override bool Validate()
        {
            bool returnValue;

            // Locks on the instance, so validation does not interleave with other code that locks
            // the same object.
            lock(this)
            {
                returnValue = base.Validate();
              
            }
            return returnValue;
        }
        #region Update Reportable Flags

        private void UpdateReportableFlags()
        {
            
        }

        #endregion
        #endregion

        #region Private Methods

        /// <summary>
        /// With null, stores a new parameter whose value and default are Normal. With an existing
        /// entry, only the DefaultValue is reset to Normal and the current value is kept.
        /// </summary>
        private void CreateIsotopoModel(EnumParameter<IsotopeModelType> isotopoModel)
        {
            if (isotopoModel == null)
            {
                SetParameter(KeyIsotopoModel, new EnumParameter<IsotopeModelType>(IsotopeModelType.Normal, IsotopeModelType.Normal));
                // Re-reads the entry so that the default is set on the object the set now holds
                // under the key, whether or not SetParameter kept the passed instance.
                isotopoModel = GetParameter(KeyIsotopoModel) as EnumParameter<IsotopeModelType>;
            }
            isotopoModel.DefaultValue = IsotopeModelType.Normal;
        }

        /// <summary>
        /// Same shape as the other string and bool Create methods. Null builds, stores, re-reads
        /// and sets the Value. DefaultValue is set in both cases, so an existing entry keeps its
        /// value but gets the standard default.
        /// </summary>
        private void CreateAlignmentModeDBSource(StringParameter alignmentModeDBSource)
        {
            if(alignmentModeDBSource == null)
            {
                alignmentModeDBSource = new StringParameter();
                SetParameter(KeyAlignmentModeDBSource, alignmentModeDBSource);
                alignmentModeDBSource = GetParameter(KeyAlignmentModeDBSource) as StringParameter;

                alignmentModeDBSource.Value = string.Empty;
            }
            alignmentModeDBSource.DefaultValue = string.Empty;
        }

        private void CreateAlignmentModeDataFileSource(StringParameter alignmentModeDataFileSource)
        {
            if(alignmentModeDataFileSource == null)
            {
                alignmentModeDataFileSource = new StringParameter();
                SetParameter(KeyAlignmentModeDataFileSource, alignmentModeDataFileSource);
                alignmentModeDataFileSource = GetParameter(KeyAlignmentModeDataFileSource) as StringParameter;

                alignmentModeDataFileSource.Value = string.Empty;
            }
            alignmentModeDataFileSource.DefaultValue = string.Empty;
        }

        /// <summary>
        /// New entries start true. An existing entry keeps its value and only has its default
        /// forced to true.
        /// </summary>
        private void CreateUseUserStandard(BoolParameter useUserStandard)
        {
            if(useUserStandard == null)
            {
                useUserStandard = new BoolParameter();
                SetParameter(KeyUseUserStandard, useUserStandard);
                useUserStandard = GetParameter(KeyUseUserStandard) as BoolParameter;

                useUserStandard.Value = true;
            }
            useUserStandard.DefaultValue = true;
        }
        /// <summary>
        /// Unlike the string and bool Create methods, this leaves an existing entry untouched, so a
        /// value and default loaded from elsewhere survive a lookup.
        /// </summary>
        private void CreateAlignmentTimeRangeMin(DoubleParameter alignmentTimeRangeMin)
        {
            if (alignmentTimeRangeMin == null)
            {
                // Constructed with value 0 and default 1000; both are set to 0 below.
                alignmentTimeRangeMin = new DoubleParameter(0, 1000, DataValueType.TwoBytes, DataUnit.None, DisplayPrecisionType.Whole, 2);
                SetParameter(KeyAlignmentTimeRangeMin, alignmentTimeRangeMin);
                alignmentTimeRangeMin = GetParameter(KeyAlignmentTimeRangeMin) as DoubleParameter;
                // Minimum starts at 0 and maximum at 1000, so the default range covers the whole span.
                alignmentTimeRangeMin.Value = 0;
                alignmentTimeRangeMin.DefaultValue = 0;
            }
         
        }
        /// <summary>
        /// A new max bound starts at 1000 for both value and default. Together with the min bound,
        /// a fresh set spans 0 to 1000.
        /// </summary>
        private void CreateAlignmentTimeRangeMax(DoubleParameter alignmentTimeRangeMax)
        {
            if (alignmentTimeRangeMax == null)
            {
                alignmentTimeRangeMax = new DoubleParameter(0, 1000, DataValueType.TwoBytes, DataUnit.None, DisplayPrecisionType.Whole, 2);
                SetParameter(KeyAlignmentTimeRangeMax, alignmentTimeRangeMax);
                alignmentTimeRangeMax = GetParameter(KeyAlignmentTimeRangeMax) as DoubleParameter;
                alignmentTimeRangeMax.Value = 1000;
                alignmentTimeRangeMax.DefaultValue = 1000;
            }

        }
        /// <summary>
        /// New entries start true. The DefaultValue is set to true for new and existing entries
        /// alike.
        /// </summary>
        private void CreateUseAlignmentTimeRange(BoolParameter alignmentTimeRange)
        {
            if(alignmentTimeRange == null)
            {
                alignmentTimeRange = new BoolParameter();
                SetParameter(KeyUseAlignmentTimeRange, alignmentTimeRange);
                alignmentTimeRange = GetParameter(KeyUseAlignmentTimeRange) as BoolParameter;

                alignmentTimeRange.Value = true;
            }
            alignmentTimeRange.DefaultValue = true;
        }

        /// <summary>
        /// A new threshold starts at 1000 for value and default. An existing one is not changed.
        /// </summary>
        private void CreatePeakHeightThreshold(DoubleParameter peakHeightThreshold)
        {
            if (peakHeightThreshold == null)
            {
                peakHeightThreshold = new DoubleParameter(0, 1000, DataValueType.TwoBytes, DataUnit.None, DisplayPrecisionType.Whole, 2);
                SetParameter(KeyAlignmentPeakHeightThreshold, peakHeightThreshold);
                peakHeightThreshold = GetParameter(KeyAlignmentPeakHeightThreshold) as DoubleParameter;
                peakHeightThreshold.Value = 1000;
                peakHeightThreshold.DefaultValue = 1000;
            }

        }
        /// <summary>
        /// A new entry gets value 20 and inclusive limits 0 to 1000. The DefaultValue of 99 is
        /// applied to new and existing entries alike, so a fresh entry's value and default differ.
        /// </summary>
        private void CreateMaxTimeShiftinMinute(DoubleParameter maxTimeShiftinMinute)
        {
            if (maxTimeShiftinMinute == null)
            {
                maxTimeShiftinMinute = new DoubleParameter(0, 1000, DataValueType.TwoBytes, DataUnit.None, DisplayPrecisionType.Whole, 2);
                SetParameter(KeyMaxTimeShiftinMinute, maxTimeShiftinMinute);
                maxTimeShiftinMinute = GetParameter(KeyMaxTimeShiftinMinute) as DoubleParameter;
                maxTimeShiftinMinute.Value = 20;
                DoubleParameterLimit limit = new DoubleParameterLimit(0, 1000, LimitType.Inclusive, LimitType.Inclusive);
                maxTimeShiftinMinute.SetLimits(limit);
            }
            maxTimeShiftinMinute.DefaultValue = 99;
        }
        /// <summary>
        /// Built like MaxTimeShiftinMinute: value 20, inclusive limits 0 to 1000 and DefaultValue
        /// 99. Only the first two constructor arguments differ, 0 and 100 here.
        /// </summary>
        private void CreateMaxTimeShiftinPercent(DoubleParameter maxTimeShiftinPercent)
        {
            if (maxTimeShiftinPercent == null)
            {
                maxTimeShiftinPercent = new DoubleParameter(0, 100, DataValueType.TwoBytes, DataUnit.None, DisplayPrecisionType.Whole, 2);
                SetParameter(KeyMaxTimeShiftinPercent, maxTimeShiftinPercent);
                maxTimeShiftinPercent = GetParameter(KeyMaxTimeShiftinPercent) as DoubleParameter;
                maxTimeShiftinPercent.Value = 20;
                DoubleParameterLimit limit = new DoubleParameterLimit(0, 1000, LimitType.Inclusive, LimitType.Inclusive);
                maxTimeShiftinPercent.SetLimits(limit);
            }
            maxTimeShiftinPercent.DefaultValue = 99;
        }
        /// <summary>
        /// New entries start true. The default is forced to true on new and existing entries.
        /// </summary>
        private void CreateUseCeSpecicModel(BoolParameter useCeSpecicModel)
        {
            if (useCeSpecicModel == null)
            {
                useCeSpecicModel = new BoolParameter();
                SetParameter(KeyUseCeSpecicModel, useCeSpecicModel);
                useCeSpecicModel = GetParameter(KeyUseCeSpecicModel) as BoolParameter;

                useCeSpecicModel.Value = true;
            }
            useCeSpecicModel.DefaultValue = true;
        }

        /// <summary>
        /// Unlike the other Create methods, this takes no argument and always stores a new list
        /// parameter, replacing any entry already under the key.
        /// </summary>
        private void CreateTimeShiftParams()
        {
            // The same empty list object is passed as both value and default, so both start empty.
            ICoreList<double> DefaultParameters = new CoreList<double>();
            IDoubleListParameter p = new DoubleListParameter(DefaultParameters, DefaultParameters, DataValueType.TwoBytes, DataUnit.Unspecified, DisplayPrecisionType.Whole, 2);
            SetParameter(KeyTimeShiftParams, p);
            // Later settings are applied to the entry re-read from the set, not to the local
            // object built above.
            p = this.GetParameter(KeyTimeShiftParams) as IDoubleListParameter;
            p.ConversionSupport = ConversionSupport.ConversionNotSupported;
            // The lower side is 0 and inclusive. The upper side pairs double.MaxValue with
            // LimitType.Invalid.
            DoubleParameterLimit limit = new DoubleParameterLimit(0, double.MaxValue, LimitType.Inclusive, LimitType.Invalid);
            p.SetLimits(limit);
            p.DisplayName = Resources.PSetFindCpdsAutoMsMs_FragmentMass;
        }

        #endregion
    }
}
