/*
 * Holds the settings of a chromatogram peak filter as a keyed parameter set: a peak width choice,
 * on/off flags for the height, absolute intensity, percent intensity and peak count criteria, a
 * threshold for each of the last three, and a peak significance and an uncertainty multiplier.
 * Each parameter is built by a private Create method that registers it under one of the static
 * keys and then sets its default, choices or limits. The typed properties read and write those
 * parameters through the indexer. The default constructor builds eight parameters, and
 * VGetParameter builds any of the ten known ones that is still missing when its key is looked up.
 * UpdateReportableFlags ties each threshold's reportability to its allow flag and runs on
 * construction, on copying and in Validate.
 */
using System;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    [Serializable]
    public class PSetPModChromPeakFilter : ParameterSet, IPSetPModChromPeakFilter
    {
        /// <summary>
        /// Keys under which each parameter is stored. The properties, VGetParameter and
        /// UpdateReportableFlags all find their entries by these exact strings, so changing a key's
        /// text changes which stored entry is found.
        /// </summary>
        public static readonly string KeyPModPeakWidthOption = "PModPeakWidthOption";
        public static readonly string KeyAllowHeight = "AllowHeight";
        public static readonly string KeyAllowAbsoluteIntensity = "AllowAbsoluteIntensity";
        public static readonly string KeyPeakIntensityAbsThreshold = "PeakIntensityAbsThreshold";
        public static readonly string KeyAllowPctIntensity = "AllowPctIntensity";
        public static readonly string KeyPeakIntensityPctThreshold = "PeakIntensityPctThreshold";
        public static readonly string KeyAllowPeakCount = "AllowPeakCount";
        public static readonly string KeyMaximumPeakCount = "MaximumPeakCount";
        public static readonly string KeyPeakSignificance = "PeakSignificance";
        public static readonly string KeyUncertaintyMultiplier = "UncertaintyMultiplier";

        private readonly int m_version;


        /// <summary>
        /// Initializes a new instance of the <see cref="PSetPModChromPeakFilter"/> class.
        /// </summary>
        public PSetPModChromPeakFilter()
        {
            // Builds eight of the ten parameters. PeakSignificance and UncertaintyMultiplier are
            // not built here; VGetParameter creates them when their key is requested and they are
            // missing.
            CreatePModPeakWidthOption();
            CreateAllowHeight();
            CreateAllowAbsoluteIntensity();
            CreatePeakIntensityAbsoluteThreshold();
            CreateAllowPctIntensity();
            CreatePeakIntensityPctThreshold();
            CreateAllowPeakCount();
            CreateMaxPeakCount();
       
            // Runs after every Create call because it reads the allow flags just created and sets
            // IsReportable on all ten keys.
            UpdateReportableFlags();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PSetPModChromPeakFilter"/> class.
        /// </summary>
        /// <param name="source">The source.</param>
        public PSetPModChromPeakFilter(PSetPModChromPeakFilter source)
            : base(source)
        {
            // After base(source) has run, recomputes the reportable flags from this instance's own
            // allow flags. A copy therefore gets flags that match its values, even if allow flags
            // were changed through the setters, which do not refresh them.
            UpdateReportableFlags();
        }

        #region PModPeakWidthOption

        /// <summary>
        /// Creates the p mod peak width option.
        /// </summary>
        private void CreatePModPeakWidthOption()
        {
            // The parameter is registered first and then fetched back by key, so the choices and
            // defaults below are applied to the instance the set returns for that key, not only to
            // the local object. Every Create method in this class follows this
            // register-then-refetch order.
            EnumParameter<PeakWidthOption> enumParam = new EnumParameter<PeakWidthOption>();
            SetParameter(KeyPModPeakWidthOption, enumParam);
            enumParam = GetParameter(KeyPModPeakWidthOption) as EnumParameter<PeakWidthOption>;
            // Restricts the choice to three widths. Medium is both the starting value and the
            // default, so a fresh set already holds its default width.
            enumParam.ValueChoices = new PeakWidthOption[] {
                            PeakWidthOption.NarrowTwoPointTwo,
                            PeakWidthOption.MediumSevenPointFive,
                            PeakWidthOption.WideTwentyTwoPointFive };
            enumParam.Value = PeakWidthOption.MediumSevenPointFive;
            enumParam.DefaultValue = PeakWidthOption.MediumSevenPointFive;
        }

        /// <summary>
        /// Gets or sets the peak width option.
        /// </summary>
        public PeakWidthOption PModPeakWidthOption
        {
            get
            {
                // The as-cast yields null if the entry under this key is not an
                // EnumParameter<PeakWidthOption>, and reading Value then throws
                // NullReferenceException. Every typed property in this class has the same pattern
                // for its own parameter type.
                var enumParam = this[KeyPModPeakWidthOption] as EnumParameter<PeakWidthOption>;
                return enumParam.Value;
            }
            set
            {
                var enumParam = this[KeyPModPeakWidthOption] as EnumParameter<PeakWidthOption>;
                enumParam.Value = value;
            }
        }

        #endregion
        #region Height

        /// <summary>
        /// Creates the height criterion.
        /// </summary>
        private void CreateAllowHeight()
        {
            // Height is the only criterion flag that starts on; the absolute intensity, percent
            // intensity and peak count flags start off. Unlike those three, it is given no display
            // name here.
            BoolParameter boolParam = new BoolParameter();
            SetParameter(KeyAllowHeight, boolParam);
            boolParam = GetParameter(KeyAllowHeight) as BoolParameter;
            boolParam.DefaultValue = true;
            boolParam.Value = true;
        }

        /// <summary>
        /// Gets or sets a value indicating whether [height].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [height]; otherwise, <c>false</c>.
        /// </value>
        public bool AllowHeight
        {
            get
            {
                var boolParam = this[KeyAllowHeight] as IBoolParameter;
                return boolParam.Value;
            }
            set
            {
                var boolParam = this[KeyAllowHeight] as IBoolParameter;
                boolParam.Value = value;
            }
        }

        #endregion
        #region AbsoluteIntensity

        /// <summary>
        /// Creates the absolute intensity.
        /// </summary>
        private void CreateAllowAbsoluteIntensity()
        {
            // Starts off, so on a fresh set UpdateReportableFlags leaves the absolute threshold
            // unreportable. The display name is read from resources under the given name.
            BoolParameter boolParam = new BoolParameter();
            SetParameter(KeyAllowAbsoluteIntensity, boolParam);
            boolParam = GetParameter(KeyAllowAbsoluteIntensity) as BoolParameter;
            boolParam.DefaultValue = false;
            boolParam.Value = false;
            boolParam.DisplayName = BaseUtilities.GetResourceString("PSetPModChromPeakFilter_AllowAbsoluteIntensity", true);
        }

        /// <summary>
        /// Creates the absolute intensity threshold.
        /// </summary>
        private void CreatePeakIntensityAbsoluteThreshold()
        {
            // Both leading constructor arguments are 10000.0. Display precision is zero digits
            // after the decimal point, so the threshold is shown as a whole number such as 10000.
            DoubleParameter dblParam = new DoubleParameter(10000.0, 10000.0, DataValueType.ValueNotSet,
                                                                DataUnit.ValueNotSet,
                                                                DisplayPrecisionType.NumberOfDigitsAfterDecimal, 0);
            SetParameter(KeyPeakIntensityAbsThreshold, dblParam);
            dblParam = GetParameter(KeyPeakIntensityAbsThreshold) as DoubleParameter;
            // Marks the value as not subject to unit conversion; its DataUnit is also ValueNotSet.
            // Every numeric parameter in this class gets the same setting.
            dblParam.ConversionSupport = ConversionSupport.NoConversion;
            // The lower side is inclusive at 0.0 and the upper side is NoneUpper. Under this
            // limit, 0 and any positive intensity fit, while -1 does not.
            DoubleParameterLimit paramLimit = new DoubleParameterLimit(0.0, 0.0,
                                                                       LimitType.InclusiveLowerValue, LimitType.NoneUpper);
            dblParam.SetLimits(paramLimit);
        }

        /// <summary>
        /// Gets or sets a value indicating whether [peak intensity absolute].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [peak intensity absolute]; otherwise, <c>false</c>.
        /// </value>
        public bool AllowAbsoluteIntensity
        {
            get
            {
                var boolParam = this[KeyAllowAbsoluteIntensity] as IBoolParameter;
                return boolParam.Value;
            }
            // Setting this flag does not update the threshold's IsReportable. The threshold
            // becomes reportable only at the next Validate, or when the set is copied.
            set
            {
                var boolParam = this[KeyAllowAbsoluteIntensity] as IBoolParameter;
                boolParam.Value = value;
            }
        }

        /// <summary>
        /// Gets or sets the absolute intensity threshold.
        /// </summary>
        /// <value>The absolute intensity threshold.</value>
        public double PeakIntensityAbsThreshold
        {
            get
            {
                var dblParam = this[KeyPeakIntensityAbsThreshold] as IDoubleParameter;
                return dblParam.Value;
            }
            set
            {
                var dblParam = this[KeyPeakIntensityAbsThreshold] as IDoubleParameter;
                dblParam.Value = value;
            }
        }

        #endregion
        #region Pct Intensity

        /// <summary>
        /// Creates the percentage intensity option.
        /// </summary>
        private void CreateAllowPctIntensity()
        {
            BoolParameter boolParam = new BoolParameter();
            SetParameter(KeyAllowPctIntensity, boolParam);
            boolParam = GetParameter(KeyAllowPctIntensity) as BoolParameter;
            boolParam.DefaultValue = false;
            boolParam.Value = false;
            boolParam.DisplayName = BaseUtilities.GetResourceString("PSetPModChromPeakFilter_AllowPctIntensity", true);
        }

        /// <summary>
        /// Creates the percent intensity threshold.
        /// </summary>
        private void CreatePeakIntensityPctThreshold()
        {
            // Both leading arguments are 5.0, and three digits after the decimal point are shown,
            // so the default reads as 5.000.
            DoubleParameter dblParam = new DoubleParameter(5.00, 5.0, DataValueType.ValueNotSet,
                                                                DataUnit.ValueNotSet,
                                                                DisplayPrecisionType.NumberOfDigitsAfterDecimal, 3);
            SetParameter(KeyPeakIntensityPctThreshold, dblParam);
            dblParam = GetParameter(KeyPeakIntensityPctThreshold) as DoubleParameter;
            dblParam.ConversionSupport = ConversionSupport.NoConversion;
            // Both ends are inclusive, so 0.0 and 100.0 lie within the limit and 100.5 does not.
            // The value is on a 0 to 100 percent scale rather than a 0 to 1 fraction.
            DoubleParameterLimit paramLimit = new DoubleParameterLimit(0.0, 100.00,
                                                                       LimitType.InclusiveLowerValue, LimitType.InclusiveUpperValue);
            dblParam.SetLimits(paramLimit);

        }

        /// <summary>
        /// Gets or sets a value indicating whether [peak intensity pct].
        /// </summary>
        public bool AllowPctIntensity
        {
            get
            {
                var boolParam = this[KeyAllowPctIntensity] as IBoolParameter;
                return boolParam.Value;
            }
            // As with AllowAbsoluteIntensity, flipping this flag leaves
            // PeakIntensityPctThreshold's reportability unchanged until the next Validate or copy.
            set
            {
                var boolParam = this[KeyAllowPctIntensity] as IBoolParameter;
                boolParam.Value = value;
            }
        }

        /// <summary>
        /// Gets or sets the percent intensity threshold.
        /// </summary>
        /// <value>The percent intensity threshold.</value>
        public double PeakIntensityPctThreshold
        {
            get
            {
                var dblParam = this[KeyPeakIntensityPctThreshold] as IDoubleParameter;
                return dblParam.Value;
            }
            set
            {
                var dblParam = this[KeyPeakIntensityPctThreshold] as IDoubleParameter;
                dblParam.Value = value;
            }
        }
        #endregion
        #region Peak Count

        /// <summary>
        /// Creates the maximum peak count option.
        /// </summary>
        private void CreateAllowPeakCount()
        {
            // Starts off, so MaximumPeakCount is not reportable on a fresh set.
            BoolParameter boolParam = new BoolParameter();
            SetParameter(KeyAllowPeakCount, boolParam);
            boolParam = GetParameter(KeyAllowPeakCount) as BoolParameter;
            boolParam.DefaultValue = false;
            boolParam.Value = false;
            boolParam.DisplayName = BaseUtilities.GetResourceString("PSetPModChromPeakFilter_AllowPeakCount", true);
        }

        /// <summary>
        /// Creates the max peak count.
        /// </summary>
        private void CreateMaxPeakCount()
        {

            // Both constructor arguments are 100.
            LongParameter longParam = new LongParameter(100, 100);
            SetParameter(KeyMaximumPeakCount, longParam);
            longParam = GetParameter(KeyMaximumPeakCount) as LongParameter;
            longParam.ConversionSupport = ConversionSupport.NoConversion;
            // The lower bound 0 is exclusive and there is no upper side. Under this limit 0 falls
            // outside, while 1 and anything above fit, so a valid count is at least one.
            LongParameterLimit paramLimit = new LongParameterLimit(0, 0,
                                                                   LimitType.ExclusiveLowerValue, LimitType.NoneUpper);
            longParam.SetLimits(paramLimit);
        }

        /// <summary>
        /// Gets or sets a value indicating whether [peak count].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [peak count]; otherwise, <c>false</c>.
        /// </value>
        public bool AllowPeakCount
        {
            get
            {
                var boolParam = this[KeyAllowPeakCount] as IBoolParameter;
                return boolParam.Value;
            }
            set
            {
                var boolParam = this[KeyAllowPeakCount] as IBoolParameter;
                boolParam.Value = value;
            }
        }
        /// <summary>
        /// Gets or sets the maximum peak count.
        /// </summary>
        /// <value>The maximum peak count.</value>
        public long MaximumPeakCount
        {
            get
            {
                // The count is a long to match LongParameter; limits and display settings come
                // only from CreateMaxPeakCount.
                var longParam = this[KeyMaximumPeakCount] as ILongParameter;
                return longParam.Value;
            }
            set
            {
                var longParam = this[KeyMaximumPeakCount] as ILongParameter;
                longParam.Value = value;
            }
        }
        #endregion
        #region peak significance

        /// <summary>
        /// Creates the peak significance.
        /// </summary>
        private void CreatePeakSignificance()
        {
            // Not called by the default constructor; it is reached only through VGetParameter when
            // the key is requested and missing. Both constructor arguments are 30.0.
            DoubleParameter dblParam = new DoubleParameter(30.0, 30.00);
            SetParameter(KeyPeakSignificance, dblParam);
            dblParam = GetParameter(KeyPeakSignificance) as DoubleParameter;
            dblParam.ConversionSupport = ConversionSupport.NoConversion;
            // The lower bound is exclusive and the upper bound inclusive. Under this limit 0.0 is
            // outside, while 0.001 and 100.0 are inside.
            DoubleParameterLimit paramLimit = new DoubleParameterLimit(0.0, 100.0,
                                                                       LimitType.ExclusiveLowerValue, LimitType.InclusiveUpperValue);
            dblParam.SetLimits(paramLimit);

        }

        /// <summary>
        /// Gets or sets the peak significance.
        /// </summary>
        /// <value>The peak significance.</value>
        public double PeakSignificance
        {
            get
            {
                var dblParam = this[KeyPeakSignificance] as IDoubleParameter;
                return dblParam.Value;
            }
            set
            {
                var dblParam = this[KeyPeakSignificance] as IDoubleParameter;
                dblParam.Value = value;
            }
        }
        #endregion
        #region uncertainty multiplier
        /// <summary>
        /// Creates the uncertainty multiplier.
        /// </summary>
        private void CreateUncertaintyMultiplier()
        {
            // Like CreatePeakSignificance, this is reached only through VGetParameter. Both
            // constructor arguments are 10.0.
            DoubleParameter dblParam = new DoubleParameter(10.0, 10.00);
            SetParameter(KeyUncertaintyMultiplier, dblParam);
            dblParam = GetParameter(KeyUncertaintyMultiplier) as DoubleParameter;
            dblParam.ConversionSupport = ConversionSupport.NoConversion;
            // Both ends are inclusive, so the multiplier may range from 1.0 to 1000.0. Values
            // below 1, such as 0.5, fall outside the limit.
            DoubleParameterLimit paramLimit = new DoubleParameterLimit(1.0, 1000.0,
                                                                       LimitType.InclusiveLowerValue, LimitType.InclusiveUpperValue);
            dblParam.SetLimits(paramLimit);

        }

        /// <summary>
        /// Gets or sets the uncertainty multiplier.
        /// </summary>
        /// <value>The uncertainty multiplier.</value>
        public double UncertaintyMultiplier
        {
            get
            {
                var dblParam = this[KeyUncertaintyMultiplier] as IDoubleParameter;
                return dblParam.Value;
            }
            set
            {
                var dblParam = this[KeyUncertaintyMultiplier] as IDoubleParameter;
                dblParam.Value = value;
            }
        }
        #endregion

        #region Clone

        /// <summary>
        /// Clone this instance.
        /// </summary>
        /// <returns>
        /// IPSetPModChromPeakFilter
        /// </returns>
        public new IPSetPModChromPeakFilter Clone()
        {
            // Hides the base Clone so that it returns the interface type. With this class's own
            // MakeClone, the result is a PSetPModChromPeakFilter, which implements
            // IPSetPModChromPeakFilter, so the as-cast does not produce null.
            return MakeClone() as IPSetPModChromPeakFilter;
        }
        #endregion

        #region Equals

        /// <summary>
        /// Equalses the specified other.
        /// </summary>
        /// <param name="other">The other.</param>
        public bool Equals(IPSetPModChromPeakFilter other)
        {
            // Delegates entirely to the base comparison; this method adds no comparison of its
            // own.
            return base.Equals(other);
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
            // Called by Clone. Builds the copy through the copy constructor, which recomputes the
            // reportable flags after the base copy.
            return new PSetPModChromPeakFilter(this);
        }

        /// <summary>
        /// Validates this instance
        /// </summary>
        /// <returns>
        /// True if valid
        /// </returns>
        public override bool Validate()
        {
            // Locks on the instance so that validation, the IsValid update and the flag refresh
            // form one step with respect to other code that locks on the same object.
            lock (this)
            {
                var retVal = base.Validate();
                IsValid = retVal;

                // Refreshing here is what brings threshold reportability in line with allow flags
                // changed since the last refresh. For example, after AllowPeakCount is set to
                // true, MaximumPeakCount becomes reportable only from this call on.
                UpdateReportableFlags();

                return retVal;
            }
        }

        /// <summary>
        /// Updates the reportable flags.
        /// </summary>
        private void UpdateReportableFlags()
        {
            this[KeyPModPeakWidthOption].IsReportable = true;
            this[KeyAllowHeight].IsReportable = true;
            this[KeyAllowAbsoluteIntensity].IsReportable = true;
            this[KeyAllowPctIntensity].IsReportable = true;
            this[KeyAllowPeakCount].IsReportable = true;
            // Each threshold is reportable only while its allow flag is on. With the default
            // flags, none of the three thresholds is reportable. The five flag and option entries
            // and the two tuning values are always reportable, and AllowHeight has no threshold of
            // its own.
            this[KeyPeakIntensityAbsThreshold].IsReportable = AllowAbsoluteIntensity;
            this[KeyPeakIntensityPctThreshold].IsReportable = AllowPctIntensity;
            this[KeyMaximumPeakCount].IsReportable = AllowPeakCount;
            this[KeyPeakSignificance].IsReportable = true;
            this[KeyUncertaintyMultiplier].IsReportable = true;
        
        }

        #endregion
        #region internal API

        /// <summary>
        /// Gets the nested parameter.
        /// </summary>
        protected override IParameter VGetParameter(string key)
        {
            // Before delegating to the base lookup, creates the parameter for any of the ten known
            // keys that the set does not yet contain. For example, a set that lacks
            // PeakSignificance gets it at 30.0 on first request. Unknown keys go straight to the
            // base lookup.
            if (key == KeyPModPeakWidthOption)
            {
                if (!ContainsKey(key))
                    CreatePModPeakWidthOption();
            }
            else if (key == KeyAllowHeight)
            {
                if (!ContainsKey(key))
                    CreateAllowHeight();
            }
            else if (key == KeyAllowAbsoluteIntensity)
            {
                if (!ContainsKey(key))
                    CreateAllowAbsoluteIntensity();
            }
            else if (key == KeyPeakIntensityAbsThreshold)
            {
                if (!ContainsKey(key))
                    CreatePeakIntensityAbsoluteThreshold();
            }
            else if (key == KeyAllowPctIntensity)
            {
                if (!ContainsKey(key))
                    CreateAllowPctIntensity();
            }
            else if (key == KeyPeakIntensityPctThreshold)
            {
                if (!ContainsKey(key))
                    CreatePeakIntensityPctThreshold();
            }
            else if (key == KeyAllowPeakCount)
            {
                if (!ContainsKey(key))
                    CreateAllowPeakCount();
            }
            else if (key == KeyMaximumPeakCount)
            {
                if (!ContainsKey(key))
                    CreateMaxPeakCount();
            }
            else if (key == KeyPeakSignificance)
            {
                if (!ContainsKey(key))
                    CreatePeakSignificance();
            }
            else if (key == KeyUncertaintyMultiplier)
            {
                if (!ContainsKey(key))
                    CreateUncertaintyMultiplier();
            }



            return base.VGetParameter(key);
        }

        #endregion
    }
}
