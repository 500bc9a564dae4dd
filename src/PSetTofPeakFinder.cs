using System;
using System.Text;
using System.ComponentModel;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Tof Peak finder parameter set.
    /// </summary>
    [Serializable]
    #pragma warning disable CA1710
    public class PSetTofPeakFinder : ParameterSet, IPSetTofPeakFinder
    {
        //For versioning of the object once checked in
        private readonly int m_version;
        #region parameter keys
        
        /// <summary>
        /// Key for the fast baseline parameter.
        /// </summary>
        public static readonly string KeyFastBaseline = "FastBaseline";

        /// <summary>
        /// Key for the baseline chunk size.
        /// </summary>
        public static readonly string KeyBaselineChunkSize = "BaselineChunkSize";
        /// <summary>
        /// Key for the baseline minimum chunks.
        /// </summary>
        public static readonly string KeyBaselineMinimumChunks = "BaselineMinimumChunks";
        /// <summary>
        /// Key for the baseline fraction skip.
        /// </summary>
        public static readonly string KeyBaselineFractionSkip = "BaselineFractionSkip";
        /// <summary>
        /// Key for the baseline fraction use.
        /// </summary>
        public static readonly string KeyBaselineFractionUse = "BaselineFractionUse";
        /// <summary>
        /// Key for the tolerance setting.
        /// </summary>
        public static readonly string KeyTolerance = "Tolerance";
        /// <summary>
        /// Key for the detect maximum number of spike widths setting.
        /// </summary>
        public static readonly string KeyDetectMaximumSpikeWidth = "DetectMaximumSpikeWidth";
        /// <summary>
        /// Key for the detect required valley setting.
        /// </summary>
        public static readonly string KeyDetectRequiredValley = "DetectRequiredValley";
        /// <summary>
        /// Key for the do restrict x settings.
        /// </summary>
        public static readonly string KeyDoRestrictXRange = "DoRestrictXRange";
        /// <summary>
        /// Key for the restricted X range settings.
        /// </summary>
        public static readonly string KeyRestrictedXRange = "RestrictedXRange";
        #endregion parameter keys

        /// <summary>
        /// Default constructor.
        /// </summary>
        public PSetTofPeakFinder()
        {
            // Each parameter is first stored with SetParameter and then read back with
            // GetParameter before limits and names are set, so those settings land on the instance
            // the set actually holds.
            LongParameter p1 = new LongParameter(4L, 4L, DataValueType.Unspecified, DataUnit.None, DisplayPrecisionType.Fixed, 0);
            p1.ConversionSupport = ConversionSupport.None;
            SetParameter(KeyBaselineChunkSize, p1);
           
            // Set up the baseline chunk size param
            p1 = (LongParameter)GetParameter(KeyBaselineChunkSize);
            // Chunk size must be at least 4, inclusive, with no upper limit; the 0 is unused
            // because the upper limit type is None.
            LongParameterLimit p2 = new LongParameterLimit(
                4L,
                0, 
                LimitType.Inclusive, 
                LimitType.None);
            p1.SetLimits(p2);
            p1.DisplayName = Resources.PSetTofPeakFinder_BaselineChunkSize;

            LongParameter p3 = new LongParameter(10L, 10L, DataValueType.Unspecified, DataUnit.None, DisplayPrecisionType.Fixed, 0);
            p3.ConversionSupport = ConversionSupport.None;
            SetParameter(KeyBaselineMinimumChunks, p3);
            // Set up the baseline minimum chunks param
            p3 = (LongParameter)GetParameter(KeyBaselineMinimumChunks);
            // Minimum chunks must be at least 1, with no upper limit.
            LongParameterLimit p4 = new LongParameterLimit(1L, 0, LimitType.Inclusive, LimitType.None);
            p3.SetLimits(p4);
            p3.DisplayName = Resources.PSetTofPeakFinder_BaselineMinChunk;

            DoubleParameter p5 = new DoubleParameter(0.02, 0.02, DataValueType.Unspecified, DataUnit.None, DisplayPrecisionType.Fixed, 3);
            p5.ConversionSupport = ConversionSupport.None;
            SetParameter(KeyBaselineFractionSkip, p5);
            // Set up the baseline FractionSkip param
            p5 = (DoubleParameter)GetParameter(KeyBaselineFractionSkip);
            // Skip and use are each limited to 0.01 through 0.999 inclusive; Validate also
            // requires that they sum to no more than 1.0.
            DoubleParameterLimit p6 = new DoubleParameterLimit(0.01, 0.999, LimitType.Inclusive, LimitType.Inclusive);
            p5.SetLimits(p6);
            p5.DisplayName = Resources.PSetTofPeakFinder_BaselineFractionSkip;

            DoubleParameter p7 = new DoubleParameter(0.05, 0.05, DataValueType.Unspecified, DataUnit.None, DisplayPrecisionType.Fixed, 3);
            p7.ConversionSupport = ConversionSupport.None;
            SetParameter(KeyBaselineFractionUse, p7);
            // Set up the baseline FractionUse pararm
            p7 = (DoubleParameter)GetParameter(KeyBaselineFractionUse);
            DoubleParameterLimit p8 = new DoubleParameterLimit(0.01, 0.999, LimitType.Inclusive, LimitType.Inclusive);
            p7.SetLimits(p8);
            p7.DisplayName = Resources.PSetTofPeakFinder_BaselineFractionUse;

            DoubleParameter p9 = new DoubleParameter(
                0.25, 
                0.25,
                DataValueType.Unspecified,
                DataUnit.None,
                DisplayPrecisionType.Fixed,
                3);
            p9.ConversionSupport = ConversionSupport.None;
            SetParameter(KeyTolerance, p9);
            // Set up the tolerance param
            p9 = (DoubleParameter)GetParameter(KeyTolerance);
            // Tolerance must be between 0.05 and 5000 inclusive; the default is 0.25.
            DoubleParameterLimit p10 = new DoubleParameterLimit(0.05, 5000, LimitType.Inclusive, LimitType.Inclusive);
            p9.SetLimits(p10);
            p9.DisplayName = Resources.PSetTofPeakFinder_Tolerance;

            LongParameter p11 = new LongParameter(2L, 2L, DataValueType.Unspecified, DataUnit.None, DisplayPrecisionType.Fixed, 0);
            p11.ConversionSupport = ConversionSupport.None;
            SetParameter(KeyDetectMaximumSpikeWidth, p11);
            // Set up the detect maximum spike width param
            p11 = (LongParameter)GetParameter(KeyDetectMaximumSpikeWidth);
            // Maximum spike width must be between 0 and 10 inclusive; the default is 2.
            LongParameterLimit p12 = new LongParameterLimit(
                0, 
                10,
                LimitType.Inclusive,
                LimitType.Inclusive);
            p11.SetLimits(p12);
            p11.DisplayName = Resources.PSetTofPeakFinder_MaxSpikeWidth;

            // Null means build the parameter from scratch rather than only resetting the default
            // of an existing one.
            CreateDetectReqValleyParameter(null);

            CreateDoRestrictX();

            CreateRestrictedXRange();

            CreateFastBaselineParameter();

            // Must run after every key has been created, because it indexes all ten keys.
            UpdateReportableFlags();
        }


        /// <summary>
        /// This constructor is used to construct clones and other copies
        /// </summary>
        /// <param name="source">The source.</param>
        public PSetTofPeakFinder(PSetTofPeakFinder source): base(source)
        {
            // The reportable flags are set again after copying, so a copy always has the fixed
            // flags even if the source's flags differ.
            UpdateReportableFlags();
        }
        /// <summary>
        /// Makeclone override
        /// </summary>
        /// <returns>A clone the PSetTofPeakFinder.</returns>
        protected override IParameter MakeClone()
        {
            return new PSetTofPeakFinder(this);
        }

        /// <summary>
        /// Check the validity.
        /// </summary>
        /// <returns>True if valid.</returns>
        public override bool Validate()
        {
            // Locks on this instance so checking the values and marking them invalid happen as one
            // step.
            lock (this)
            {
                bool valid = base.Validate();

                //Validate baseline skip + use.  They must be less than one.
                if (valid)
                {
                    double skip = this.BaselineFractionSkip;
                    double use = this.BaselineFractionUse;
                    // Example: 0.5 skip plus 0.6 use gives 1.1, so both parameters are marked
                    // invalid, even though each is within its own 0.01 to 0.999 limit; a sum of
                    // exactly 1.0 passes.
                    double sum = skip + use;
                    if (sum > 1.0)
                    {
                        valid = false;
                        //Create a validation message
                        StringBuilder sb = new StringBuilder();
                        sb.Append(Resources.PSetTofPeakFinder_ValidationMsg_1);

                        // Both parameters get the same message, because the fault belongs to the
                        // pair and not to either one alone.
                        this[KeyBaselineFractionSkip].IsValid = false;
                        this[KeyBaselineFractionSkip].ValidationMessage = sb.ToString();

                        this[KeyBaselineFractionUse].IsValid = false;
                        this[KeyBaselineFractionUse].ValidationMessage = sb.ToString();
                    }
                }

                // The cross-check only runs when the base validation passed, so its message never
                // replaces messages from the per-parameter limits.
                IsValid = valid;

                UpdateReportableFlags();

                return valid;
            }
        }

        /// <summary>
        /// Updates the flags that determine which params are to be seen in the data file
        /// </summary>
        private void UpdateReportableFlags()
        {
            //UI only
            //The following params are UI only.  The values of the params do not get sent back by FindTofPeaks.
            this[KeyBaselineChunkSize].IsReportable = false;
            // Only the spike width and required valley values are marked reportable; every other
            // key is for display only.
            this[KeyBaselineMinimumChunks].IsReportable = false;
            this[KeyBaselineFractionSkip].IsReportable = false;
            this[KeyBaselineFractionUse].IsReportable = false;
            this[KeyTolerance].IsReportable = false;
            this[KeyDoRestrictXRange].IsReportable = false;
            this[KeyRestrictedXRange].IsReportable = false;
            this[KeyDetectMaximumSpikeWidth].IsReportable = true;
            this[KeyDetectRequiredValley].IsReportable = true;
            this[KeyFastBaseline].IsReportable = false; //UI only
        }

        /// <summary>
        /// Lazy load the keyed parameter if it hasn't already been created.
        /// </summary>
        /// <param name="key">The parameter key.</param>
        /// <returns>The IParameter.</returns>
        protected override IParameter VGetParameter(string key)
        {
            //lazy load if needed
            if (key == KeyDoRestrictXRange)
            {
                // These four keys are created on demand, so a parameter set loaded without them
                // still has a value to return here instead of a missing entry.
                if (!ContainsKey(key))
                {
                    CreateDoRestrictX();
                }
            }
            
            else if (key == KeyRestrictedXRange)
            {
                if (!ContainsKey(key))
                {
                    CreateRestrictedXRange();
                }
            }
            
            else if (key == KeyFastBaseline)
            {
                if (!ContainsKey(key))
                {
                    CreateFastBaselineParameter();
                }
            }
            
            else if (key == KeyDetectRequiredValley)
            {
                if (!ContainsKey(key))
                {
                    CreateDetectReqValleyParameter(null);
                }
                else
                {
                    //Here we update the default when we load params from pre-existing method that may have old DetectReqValley default.
                    DoubleParameter detectReqValley = this.GetParameter(KeyDetectRequiredValley) as DoubleParameter;
                    CreateDetectReqValleyParameter(detectReqValley);
                }
            }

            return base.VGetParameter(key);
        }

        /// <summary>
        /// Makes a copy of the parameter set with deep copy semantics
        /// </summary>
        /// <returns>the cloned object</returns>
        public new IPSetTofPeakFinder Clone()
        {
            return this.MakeClone() as IPSetTofPeakFinder;
        }

        /// <summary>
        /// Tests object equivalence.
        /// </summary>
        /// <param name="other">Object to test for equivalence.</param>
        /// <returns>True if equivalent.</returns>
        public new bool Equals(IPSetTofPeakFinder other)
        {
            return base.Equals(other);
        }

        /// <summary>
        /// Do fast baseline?
        /// </summary>
        public bool FastBaseline
        {
            set
            {
                IBoolParameter vbp = this[KeyFastBaseline] as IBoolParameter;
                vbp.Value = value;
            }
            get
            {
                IBoolParameter vbp = this[KeyFastBaseline] as IBoolParameter;
                return vbp.Value;
            }
        }

        /// <summary>
        /// Baseline Params
        /// </summary>
        public long BaselineChunkSize
        {
            set
            {
                ILongParameter vp = this[KeyBaselineChunkSize] as ILongParameter;
                vp.Value = value;
            }
            get
            {
                ILongParameter vp = this[KeyBaselineChunkSize] as ILongParameter;
                return vp.Value;
            }
        }

        /// <summary>
        /// Baseline minimum chunks
        /// </summary>
        public long BaselineMinimumChunks
        {
            set
            {
                ILongParameter vp = this[KeyBaselineMinimumChunks] as ILongParameter;
                vp.Value = value;
            }
            get
            {
                ILongParameter vp = this[KeyBaselineMinimumChunks] as ILongParameter;
                return vp.Value;
            }
        }

        /// <summary>
        /// Baseline fraction skip
        /// </summary>
        public double BaselineFractionSkip
        {
            set
            {
                IDoubleParameter vp = this[KeyBaselineFractionSkip] as IDoubleParameter;
                vp.Value = value;
            }
            get
            {
                IDoubleParameter vp = this[KeyBaselineFractionSkip] as IDoubleParameter;
                return vp.Value;
            }
        }

        /// <summary>
        /// Baseline fraction use.
        /// </summary>
        public double BaselineFractionUse
        {
            set
            {
                IDoubleParameter vp = this[KeyBaselineFractionUse] as IDoubleParameter;
                vp.Value = value;
            }
            get
            {
                IDoubleParameter vp = this[KeyBaselineFractionUse] as IDoubleParameter;
                return vp.Value;
            }
        }

        /// <summary>
        /// Tolerance
        /// </summary>
        public double Tolerance
        {
            set
            {
                IDoubleParameter vp = this[KeyTolerance] as IDoubleParameter;
                vp.Value = value;
            }
            get
            {
                IDoubleParameter vp = this[KeyTolerance] as IDoubleParameter;
                return vp.Value;
            }
        }

        /// <summary>
        /// Detection maximum spike width
        /// </summary>
        public long DetectMaximumSpikeWidth
        {
            set
            {
                ILongParameter vp = this[KeyDetectMaximumSpikeWidth] as ILongParameter;
                vp.Value = value;
            }
            get
            {
                ILongParameter vp = this[KeyDetectMaximumSpikeWidth] as ILongParameter;
                return vp.Value;
            }
        }

        /// <summary>
        /// Detection required valley
        /// </summary>
        public double DetectRequiredValley
        {
            set
            {
                IDoubleParameter vp = this[KeyDetectRequiredValley] as IDoubleParameter;
                vp.Value = value;
            }
            get
            {
                IDoubleParameter vp = this[KeyDetectRequiredValley] as IDoubleParameter;
                return vp.Value;
            }
        }

        /// <summary>
        /// Boolean as to whether we'll limit our X range
        /// </summary>
        public bool DoRestrictXRange
        {
            get
            {
                IBoolParameter vp = this[KeyDoRestrictXRange] as IBoolParameter;
                return vp.Value;
            }

            set
            {
                IBoolParameter vp = this[KeyDoRestrictXRange] as IBoolParameter;
                vp.Value = value;
            }
        }

        /// <summary>
        /// Gets or Sets the restricted x range.
        /// </summary>
        /// <exception cref="SystemException">Throw if value is not a MinMaxRange</exception>
        public IRange RestrictedXRange
        {
            get
            {
                IRangeParameter vp = this[KeyRestrictedXRange] as IRangeParameter;
                return vp.Value;
            }

            set
            {
                // Only a MinMaxRange is stored; any other IRange throws SystemException and leaves
                // the range unchanged.
                if (value is MinMaxRange)
                {
                    IRangeParameter vp = this[KeyRestrictedXRange] as IRangeParameter;
                    vp.Value = value;
                }
                else
                {
                    throw new System.SystemException(Resources.Min_Max_Range_Is_Allowed);
                }
            }
        }

        /// <summary>
        /// Create the restricted XRange param
        /// </summary>
        private void CreateRestrictedXRange()
        {
            // One range object is used as both value and default, and its units are set after the
            // parameter is built; this depends on the parameter seeing those changes on the shared
            // object.
            IRange defaultRange = new MinMaxRange(0.0, 0.0);
            RangeParameter defaultRangeParam = new RangeParameter(defaultRange, defaultRange);

            //Ensure this parameter uses right units
            defaultRange.DataValueType = DataValueType.MsXValue;
            defaultRange.DataUnit = DataUnit.Daltons;
            defaultRange.PrecisionType = DisplayPrecisionType.Fixed;
            defaultRange.PrecisionDigits = 2;

            defaultRangeParam.ConversionSupport = ConversionSupport.MsX;
            
            SetParameter(KeyRestrictedXRange, defaultRangeParam);
            defaultRangeParam = GetParameter(KeyRestrictedXRange) as RangeParameter;
            defaultRangeParam.DisplayName = Resources.PSetTofPeakFinder_XRange;
            
            //Set up the RestrictedXRange
            DoubleParameterLimit min = new DoubleParameterLimit(0.0, 20000.0, LimitType.Inclusive, LimitType.Inclusive);
            DoubleParameterLimit max = new DoubleParameterLimit(0.0, 20000.0, LimitType.Inclusive, LimitType.Inclusive);
            RangeParameterLimit limit = new RangeParameterLimit(min, max);
            defaultRangeParam.SetLimits(limit);
        }

        /// <summary>
        /// Create the Do Restrict X params
        /// </summary>
        private void CreateDoRestrictX()
        {
            BoolParameter boolParam = new BoolParameter();
            boolParam.Value = false;
            boolParam.DefaultValue = false;

            SetParameter(KeyDoRestrictXRange, boolParam);
            boolParam = GetParameter(KeyDoRestrictXRange) as BoolParameter;
            boolParam.DisplayName = Resources.PSetTofPeakFinder_RestrictXRange;
        }

        /// <summary>
        /// Create the fast baseline params
        /// </summary>
        private void CreateFastBaselineParameter()
        {
            BoolParameter boolParam = new BoolParameter();
            boolParam.Value = true;
            boolParam.DefaultValue = true;

            SetParameter(KeyFastBaseline, boolParam);
            boolParam = GetParameter(KeyFastBaseline) as BoolParameter;
            boolParam.DisplayName = BaseUtilities.GetResourceString("PSetTofPeakFinder_FastBaseline", true);
        }

        /// <summary>
        /// Create (or update) the Detect Required Value parameter.
        /// </summary>
        /// <param name="detectReqValley">Will be null if we're creating param from scratch.
        /// Otherwise, this is an existing parameter and we're just changing the default value.</param>
        private void CreateDetectReqValleyParameter(DoubleParameter detectReqValley)
        {
            if (detectReqValley == null)
            {
                DoubleParameter p9 = new DoubleParameter(
                    0.7,
                    0.7,
                    DataValueType.Unspecified,
                    DataUnit.None,
                    DisplayPrecisionType.Fixed,
                    2);
                p9.ConversionSupport = ConversionSupport.None;
                this.SetParameter(KeyDetectRequiredValley, p9);
                // Set up the detect required valley param
                p9 = (DoubleParameter)this.GetParameter(KeyDetectRequiredValley);
                // The upper end is exclusive, so 1.0 is rejected while 0.0 is allowed.
                DoubleParameterLimit p10 = new DoubleParameterLimit(0.0, 1.0, LimitType.Inclusive, LimitType.Exclusive);
                p9.SetLimits(p10);
                p9.DisplayName = Resources.PSetTofPeakFinder_ReqdValley;
            }
            else
            {
                // Only the default changes, so a value the user saved is not overwritten.
                detectReqValley.DefaultValue = 0.7;
            }
        }
    }

}
