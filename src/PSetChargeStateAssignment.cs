using System;
using System.Xml;

using Agilent.MassSpectrometry;

namespace Agilent.MassSpectrometry.DataAnalysis
{
  /// <summary>
  /// Parameter set for defining parameter options for the charge state assignment
  /// algorithm.
  /// </summary>
  [Serializable]
  public partial class PSetChargeStateAssignment : ParameterSet, IPSetChargeStateAssignment
  {
    private readonly int m_version;

    #region Constructors

    /// <summary>
    /// Standard constructor for the PSetChargeStateAssignment class. 
    /// </summary>
    public PSetChargeStateAssignment() : base()
    {
      // The first entry in this list is a "default" mass tolerance.
      // This is assumed to be an absolute tolerance.
      DoubleParameter p = new DoubleParameter(0.0025, 0.0025, DataValueType.Float, DataUnit.mmu, default(DisplayPrecisionType), 4);
      p.ConversionSupport = ConversionSupport.None;
      this.SetParameter(KeyAbsoluteTolerance, p);
      // The set stores its own instance, so the parameter is fetched back before limits and
      // display name are applied to the stored one.
      p = (DoubleParameter)this.GetParameter(KeyAbsoluteTolerance);
      // Absolute tolerance is kept between 0 and 0.5 inclusive; the default 0.0025 sits well
      // inside.
      DoubleParameterLimit limit = new DoubleParameterLimit(0.0, 0.5, LimitType.Inclusive, LimitType.Inclusive);
      p.SetLimits(limit);
      p.DisplayName = Resources.PSetChargeState_IsotopeSpacingTolerance;

      // Number of PPM to use as tolerance when trying to figure out the charge
      // state based on isotope distribution.
      p = new DoubleParameter(7.0, 7.0, default(DataValueType), default(DataUnit), default(DisplayPrecisionType), 1);
      p.ConversionSupport = ConversionSupport.None;
      this.SetParameter(KeyRelativeTolerance, p);
      p = (DoubleParameter)this.GetParameter(KeyRelativeTolerance);
      // Relative tolerance in ppm is limited to 0 to 200 inclusive, default 7.
      limit = new DoubleParameterLimit(0, 200, LimitType.Inclusive, LimitType.Inclusive);
      p.SetLimits(limit);
      p.DisplayName = Resources.PSetChargeState_IsotopeSpacingTolerance_PPM;

      // Different parameters that define behavior.
      BoolParameter bp = new BoolParameter(false);
      this.SetParameter(KeyDeisotope, bp);
      bp = (BoolParameter)this.GetParameter(KeyDeisotope);
      bp.Value = false;
      bp.DefaultValue = false;
      bp.DisplayName = Resources.PSetChargeState_RemoveHighIsotopes;

      bp = new BoolParameter(true);
      this.SetParameter(KeyRecomputeOnChangedPeakList, bp);
      bp = (BoolParameter)this.GetParameter(KeyRecomputeOnChangedPeakList);
      bp.Value = true;
      bp.DefaultValue = true;
      bp.DisplayName = Resources.PSetChargeState_Recompute;

      LongParameter lp = new LongParameter(2, 2);
      lp.ConversionSupport = ConversionSupport.None;
      this.SetParameter(KeyMaximumChargeState, lp);
      lp = (LongParameter)this.GetParameter(KeyMaximumChargeState);
      // This legacy maximum-charge parameter allows 1 to 99, but the MaximumChargeState property
      // reads and writes ChargeStateRange, not this entry.
      LongParameterLimit limitl = new LongParameterLimit(1, 99, LimitType.Inclusive, LimitType.Inclusive);
      lp.SetLimits(limitl);
      lp.DisplayName = Resources.PSetChargeState_MaxChargeStates;

      // These items are added by methods so that accessing the parameter set will
      // create them as and if needed.
      CreateMinimumChargeStateParam();
      CreateLimitChargeStatesParam();
      CreateIsotopeModelParam();
      CreateTreatUnknownAsSinglyChargedParam();
      CreateSumAbundancesParam();
      CreateIonCountThresholdParam();
      // Passing null seeds the range with the 1 to 2 default.
      CreateChargeStateRangeParameter(null);
      CreateLimitComponentPeakParam();
      CreateLimitLargestPeakParam();
      CreateLargestPeakParam();
      // UpdateReportableFlags indexes every key it touches, so all of these must exist before it
      // runs.
      CreatePeptideAdductParam();
      // set what will show in the ParameterSetView
      UpdateReportableFlags();

      // Make sure settings match project's product goal feature requirements
      InitializeForAppFeatureConfiguration();
    }

    /// <summary>
    /// Copy constructor for the PSetChargeStateAssignment object.
    /// </summary>
    /// <param name="source">The source PSetChargeStateAssignment object.</param>
    public PSetChargeStateAssignment(PSetChargeStateAssignment source)
      : base(source)
    {
      // set what will show in the ParameterSetView
      UpdateReportableFlags();
    }

    #endregion

    #region Object Overrides

    protected override IParameter MakeClone()
    {
      return new PSetChargeStateAssignment(this);
    }

    /// <summary>
    /// Validates the parameter set.
    /// </summary>
    /// <returns></returns>
    public override bool Validate()
    {
      // Validation and the flag refresh run under one lock so IsValid and the reportable flags
      // reflect the same state.
      lock (this)
      {
        bool retval = base.Validate();
        this.IsValid = retval;

        // set what will show in the ParameterSetView
        UpdateReportableFlags();

        return retval;
      }
    }

    #endregion

    /// <summary>
    /// Overridden to allow lazy instantiation of older parameters on the model so they
    /// may be referenced by the property mechanism.
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    protected override IParameter VGetParameter(string key)
    {
      // instantiate parameters that may not be present
      if (key == KeyLimitMaxChargeState && !this.ContainsKey(key))
        CreateLimitChargeStatesParam();
      if (key == KeyTreatUnknownAsSinglyCharged && !this.ContainsKey(key))
        CreateTreatUnknownAsSinglyChargedParam();
      if (key == KeyIsotopeModel && !this.ContainsKey(key))
        CreateIsotopeModelParam();
      if (key == KeySumAbundances && !this.ContainsKey(key))
        CreateSumAbundancesParam();
      if (key == KeyMinimumChargeState && !this.ContainsKey(key))
        CreateMinimumChargeStateParam();
      if (key == KeyIonCountThreshold && !this.ContainsKey(key))
        CreateIonCountThresholdParam();
      if (key == KeyChargeStateRange && !this.ContainsKey(key))
        CreateChargeStateRangeParameter(null);
      if (key == KeyLimitLargestPeak && !this.ContainsKey(key))
        CreateLimitLargestPeakParam();
      if (key == KeyLargestPeakPeak && !this.ContainsKey(key))
        CreateLargestPeakParam();
      if (key == KeyLimitComponentPeak && !this.ContainsKey(key))
        CreateLimitComponentPeakParam();
      if (key == KeyPeptideAdduct && !this.ContainsKey(key))
        CreatePeptideAdductParam();

      // KeyLimitMaxChargeState is checked above without a matching Create here for the other
      // legacy keys, which were always added by the constructor.
      return base.VGetParameter(key);
    }

    protected override void VReadObsoleteParameter(string paramUsageKey, XmlReader reader)
    {
      // The old RestrictToC13 flag is mapped onto IsotopeModel when read: true gives Carbon, false
      // gives Complete.
      if (paramUsageKey == KeyRestrictToC13)
      {
        BoolParameter p = new BoolParameter(true);
        // ReadSubtree confines reading to this element so the outer reader stays positioned for
        // the next parameter.
        p.ReadXml(reader.ReadSubtree());
        if (p.Value)
          this.IsotopeModel = IsotopeModelType.Carbon;
        else
          this.IsotopeModel = IsotopeModelType.Complete;
      }
    }

    /// <summary>
    /// Update flags to indicate which parameters are reportable for audit trails, etc.
    /// </summary>
    private void UpdateReportableFlags()
    {
      this[KeyMinimumChargeState].IsReportable = false;
      this[KeyAbsoluteTolerance].IsReportable = true;
      this[KeyRelativeTolerance].IsReportable = true;
      this[KeyDeisotope].IsReportable = false;
      this[KeyRecomputeOnChangedPeakList].IsReportable = false;
      this[KeyLimitMaxChargeState].IsReportable = true;
      this[KeyMaximumChargeState].IsReportable = true;
      this[KeyTreatUnknownAsSinglyCharged].IsReportable = true;
      this[KeyIsotopeModel].IsReportable = true;
      this[KeySumAbundances].IsReportable = false;
      this[KeyIonCountThreshold].IsReportable = false;

      // These later assignments override the fixed values set above, so maximum charge and range
      // are reportable only while LimitMaxChargeState is true.
      this[KeyMaximumChargeState].IsReportable = this.LimitMaxChargeState;
      this[KeyChargeStateRange].IsReportable = this.LimitMaxChargeState;
      this[KeyLimitComponentPeak].IsReportable = this.LimitComponentPeak;
      // LimitLargestPeak is reported only when it is switched on, while its threshold is always
      // reported.
      this[KeyLimitLargestPeak].IsReportable = this.LimitLargestPeakPeak;
      this[KeyLargestPeakPeak].IsReportable = true;
      this[KeyPeptideAdduct].IsReportable = true;
    }

    #region IPSetChargeStateAssignment Members

    public IPSetChargeStateAssignment Clone()
    {
      return this.MakeClone() as IPSetChargeStateAssignment;
    }

    public bool Equals(IPSetChargeStateAssignment other)
    {
      return base.Equals((IParameterSet)other);
    }

    public IRange ChargeStateRange
    {
      get
      {
        IRangeParameter crParam = this[KeyChargeStateRange] as IRangeParameter;
        return crParam.Value;
      }
      set
      {
        // Only MinMaxRange values are accepted; any other IRange throws.
        if (value is MinMaxRange)
        {
          IRangeParameter crParam = this[KeyChargeStateRange] as IRangeParameter;
          crParam.Value = value;
          // The change event is raised here only; the other setters leave notification to the
          // parameter itself.
          this.FireParameterChangedEvent(new ParameterChangedEventArgs(KeyChargeStateRange));
        }
        else
        {
          throw new SystemException(Resources.Min_Max_Range_Is_Allowed);
        }
      }
    }

    public double AbsoluteTolerance
    {
      get
      {
        IDoubleParameter p = this[KeyAbsoluteTolerance] as IDoubleParameter;
        return p.Value;
      }
      set
      {
        IDoubleParameter p = this[KeyAbsoluteTolerance] as IDoubleParameter;
        p.Value = value;
      }
    }

    public double RelativeTolerance
    {
      get
      {
        IDoubleParameter p = this[KeyRelativeTolerance] as IDoubleParameter;
        return p.Value;
      }
      set
      {
        IDoubleParameter p = this[KeyRelativeTolerance] as IDoubleParameter;
        p.Value = value;
      }
    }

    public bool LimitMaxChargeState
    {
      get
      {
        IBoolParameter p = this[KeyLimitMaxChargeState] as IBoolParameter;
        return p.Value;
      }
      set
      {
        IBoolParameter p = this[KeyLimitMaxChargeState] as IBoolParameter;
        p.Value = value;
      }
    }

    public long MaximumChargeState
    {
      get
      {
        // The maximum comes from the range end, truncated to long; with the default range 1 to 2
        // this returns 2.
        return (long)this.ChargeStateRange.End;
      }
      set
      {
        long minCharge = (long)this.ChargeStateRange.Start;
        // The current start is kept; e.g. range 1 to 2 with value 5 becomes 1 to 5.
        IRange range = new MinMaxRange(minCharge, value);
        this.ChargeStateRange = range;
      }
    }

    public long MinimumChargeState
    {
      get
      {
        return (long)this.ChargeStateRange.Start;
      }
      set
      {
        long maxCharge = (long)this.ChargeStateRange.End;
        // The current end is kept and only the start is replaced.
        IRange range = new MinMaxRange(value, maxCharge);
        this.ChargeStateRange = range;
      }
    }

    public bool RestrictToC13
    {
      get
      {
        // Only if this indicates it's only Carbon de-isotoped
        return this.IsotopeModel.Equals( IsotopeModelType.Carbon ) ;
      }
      set
      {
        // since this parameter will be depricated in future, internally set new property
        // to indicate only want Carbon.
        if (value)
      this.IsotopeModel = IsotopeModelType.Carbon ;
        else
          this.IsotopeModel = IsotopeModelType.LowColumbicChargeState;
      }
    }

    public bool Deisotope
    {
      get
      {
        IBoolParameter p = this[KeyDeisotope] as IBoolParameter;
        return p.Value;
      }
      set
      {
        IBoolParameter p = this[KeyDeisotope] as IBoolParameter;
        p.Value = value;
      }
    }

    public bool RecomputeOnChangedPeakList
    {
      get
      {
        IBoolParameter p = this[KeyRecomputeOnChangedPeakList] as IBoolParameter;
        return p.Value;
      }
      set
      {
        IBoolParameter p = this[KeyRecomputeOnChangedPeakList] as IBoolParameter;
        p.Value = value;
      }
    }

    public bool TreatUnknownAsSinglyCharged
    {
      get
      {
        IBoolParameter p = this[KeyTreatUnknownAsSinglyCharged] as IBoolParameter;
        return p.Value;
      }
      set
      {
        IBoolParameter p = this[KeyTreatUnknownAsSinglyCharged] as IBoolParameter;
        p.Value = value;
      }
    }

    public IsotopeModelType IsotopeModel
    {
      get
      {
        EnumParameter<IsotopeModelType> p = this[KeyIsotopeModel] as EnumParameter<IsotopeModelType>;
        return p.Value;
      }
      set
      {
        EnumParameter<IsotopeModelType> p = this[KeyIsotopeModel] as EnumParameter<IsotopeModelType>;
        p.Value = value;
      }
    }

    public bool SumDeisotopedAbundances
    {
      get
      {
        IBoolParameter p = this[KeySumAbundances] as IBoolParameter;
        return p.Value;
      }
      set
      {
        IBoolParameter p = this[KeySumAbundances] as IBoolParameter;
        p.Value = value;
      }
    }

    public long IonCountThreshold
    {
      get
      {
        ILongParameter p = this[KeyIonCountThreshold] as ILongParameter;
        return p.Value;
      }
      set
      {
        ILongParameter p = this[KeyIonCountThreshold] as ILongParameter;
        p.Value = value;
      }
    }

    public bool LimitComponentPeak
    {
      get
      {
        IBoolParameter p = this[KeyLimitComponentPeak] as IBoolParameter;
        return p.Value;
      }
      set
      {
        IBoolParameter p = this[KeyLimitComponentPeak] as IBoolParameter;
        p.Value = value;
      }
    }

    public bool LimitLargestPeakPeak
    {
      get
      {
        IBoolParameter p = this[KeyLimitLargestPeak] as IBoolParameter;
        return p.Value;
      }
      set
      {
        IBoolParameter p = this[KeyLimitLargestPeak] as IBoolParameter;
        p.Value = value;
      }
    }

    public double LargestPeakPeak
    {
      get
      {
        IDoubleParameter p = this[KeyLargestPeakPeak] as IDoubleParameter;
        return p.Value;
      }
      set
      {
        IDoubleParameter p = this[KeyLargestPeakPeak] as IDoubleParameter;
        p.Value = value;
      }
    }

    public PeptideAdduct PeptideAdduct
    {
      get
      {
        EnumParameter<PeptideAdduct> p = this[KeyPeptideAdduct] as EnumParameter<PeptideAdduct>;
        return p.Value;
      }
      set
      {
        EnumParameter<PeptideAdduct> p = this[KeyPeptideAdduct] as EnumParameter<PeptideAdduct>;
        p.Value = value;
      }
    }


    #endregion

    #region Parameter keys

    /// <summary>
    /// Key to the parameter that specifies the peptide adduct.
    /// </summary>
    public const string KeyPeptideAdduct = "KeyPeptideAdduct";

    /// <summary>
    /// Key to the parameter that specifies the isotope spacing tolerance in mass units.
    /// </summary>
    public static readonly string KeyAbsoluteTolerance = "AbsoluteTolerance";

    /// <summary>
    /// Key to the parameter that specifies the relative isotope spacing tolerance
    /// in parts per million.
    /// </summary>
    public static readonly string KeyRelativeTolerance = "RelativeTolerance";

    /// <summary>
    /// Internal key to the parameter that specifies whether or not the solution is
    /// restricted to low mass isotopes. Replaced by IsotopeModelType.
    /// </summary>
    private static readonly string KeyRestrictToC13 = "RestrictToC13";

    /// <summary>
    /// Key to the parameter that indicates whether the results from this algorithm
    /// should be used to de-isotope the sample peak centroids.
    /// </summary>
    public static readonly string KeyDeisotope = "Deisotope";

    /// <summary>
    /// Key to the parameter that specifies the maximum charge state for which proposals
    /// are to be made.
    /// </summary>
    public static readonly string KeyMaximumChargeState = "MaximumChargeState";

    /// <summary>
    /// Key to the parameter that specifies the minimum charge state for which proposals
    /// are to be made.
    /// </summary>
    public static readonly string KeyMinimumChargeState = "MinimumChargeState";

    /// <summary>
    /// Key to the parameter that specifies whether or not to recompute results of this
    /// algorithm when the peak list changes.
    /// </summary>
    public static readonly string KeyRecomputeOnChangedPeakList = "RecomputeOnChangedPeakList";

    /// <summary>
    /// Key to the parameter that specifies whether to limit the maximum charge state
    /// for which proposals are to be made.
    /// </summary>
    public static readonly string KeyLimitMaxChargeState = "LimitMaxChargeState";

    /// <summary>
    /// Key to the parameter that specifies whether peaks which do not resolve on 
    /// C13 isotopic spacing should still be treated as singly-charge species.
    /// </summary>
    public static readonly string KeyTreatUnknownAsSinglyCharged = "TreatUnknownAsSinglyCharged";

    /// <summary>
    /// Key to the parameter that specifies how the isotopology of the peptide is determined.
    /// </summary>
    public static readonly string KeyIsotopeModel = "IsotopeModel";

    /// <summary>
    /// Key to the parameter that specifies whether or not the de-isotoped abundance should
    /// be summed instead of the most abundant isotope taken.
    /// </summary>
    public static readonly string KeySumAbundances = "SumAbundances";

    /// <summary>
    /// Key to the parameter that specifies the ion count limit to use during automated
    /// selection and isotope fitting.
    /// </summary>
    public static readonly string KeyIonCountThreshold = "IonCountThreshold";

    /// <summary>
    /// Key to the parameter that specifies the range of charge states that should be examined
    /// when investigating isotopes.
    /// </summary>
    public static readonly string KeyChargeStateRange = "ChargeStateRange";

    /// <summary>
    /// Key to the parameter that controls whether peaks with amplitude less than the largest
    /// peak in the spectrum should be considered as valid component peaks or not
    /// </summary>
    public static readonly string KeyLimitLargestPeak = "LimitLargestPeak";

    /// <summary>
    /// Key to the parameter that controls whether peaks with amplitude less than a threshold
    /// should be considered as valid component peaks or not
    /// </summary>
    public static readonly string KeyLimitComponentPeak = "LimitComponentPeak";

    /// <summary>
    /// Key to the parameter that defines the threshold below which peaks will not be considered
    /// as valid component peaks if LimitComponentPeak is set to true
    /// </summary>
    public static readonly string KeyLargestPeakPeak = "LargestPeakPeak";
    #endregion

    #region Private methods

    /// <summary>
    /// Adds the MinimumChargeState parameter to the parameters that define the
    /// charge states to be considered.
    /// </summary>
    private void CreateMinimumChargeStateParam()
    {
      // Minimum charge may be 0, unlike the maximum, whose lower limit is 1.
      LongParameter lp = new LongParameter(0, 0);
      lp.ConversionSupport = ConversionSupport.None;
      this.SetParameter(KeyMinimumChargeState, lp);
      lp = (LongParameter)this.GetParameter(KeyMinimumChargeState);
      LongParameterLimit limitl = new LongParameterLimit(0, 99, LimitType.Inclusive, LimitType.Inclusive);
      lp.SetLimits(limitl);
      lp.DisplayName = Resources.PSetChargeState_MinChargeStates;  
    }

    /// <summary>
    /// Adds the LimitMaxChargeState parameter to the parameters that define the
    /// charge states to be considered.
    /// </summary>
    private void CreateLimitChargeStatesParam()
    {
      BoolParameter bp = new BoolParameter();
      bp.Value = true;
      bp.DefaultValue = true;
      this.SetParameter(KeyLimitMaxChargeState, bp);
      bp = (BoolParameter)this.GetParameter(KeyLimitMaxChargeState);
      bp.DisplayName = Resources.PSetChargeState_LimitChargeStateToMax;
    }

    /// <summary>
    /// Adds the TreatUnknownAsSinglyCharged parameter to the parameters that define the
    /// charge states to be considered.
    /// </summary>
    private void CreateTreatUnknownAsSinglyChargedParam()
    {
      BoolParameter bp = new BoolParameter();
      bp.Value = false;
      bp.DefaultValue = false;
      this.SetParameter(KeyTreatUnknownAsSinglyCharged, bp);
      bp = (BoolParameter)this.GetParameter(KeyTreatUnknownAsSinglyCharged);
      bp.DisplayName = Resources.PSetChargeState_TreatIons;
    }

    /// <summary>
    /// Adds the SumAbundance parameter to the parameters that define the
    /// charge states to be considered.
    /// </summary>
    private void CreateSumAbundancesParam()
    {
      BoolParameter bp = new BoolParameter();
      bp.Value = true;
      bp.DefaultValue = true;
      this.SetParameter(KeySumAbundances, bp);
      bp = (BoolParameter)this.GetParameter(KeySumAbundances);
      bp.DisplayName = Resources.PSetChargeState_SumAbundance;
    }

    /// <summary>
    /// Adds the IonCountThreshold parameter to the parameters that define the
    /// behavior of the automated charge state selection algorithm.
    /// </summary>
    private void CreateIonCountThresholdParam()
    {
      LongParameter lp = new LongParameter(5, 5);
      lp.ConversionSupport = ConversionSupport.None;
      this.SetParameter(KeyIonCountThreshold, lp);
      lp = (LongParameter)this.GetParameter(KeyIonCountThreshold);
      // Ion count threshold is limited to 1 to 1000 inclusive, default 5.
      LongParameterLimit limitl = new LongParameterLimit(1, 1000, LimitType.Inclusive, LimitType.Inclusive);
      lp.SetLimits(limitl);
      lp.DisplayName = Resources.PSetChargeState_IonCountThreshold;
    }

    /// <summary>
    /// Adds the ChargeStateRange parameter to the parameters that define behavior
    /// of the algorithm.
    /// </summary>
    /// <param name="rc">A RangeCollection object that can be used to seed the new
    /// range parameter with. Can be null, in which case the legacy direct ranges
    /// will be used.</param>
    private void CreateChargeStateRangeParameter(RangeCollection rc)
    {
      IRange defaultVal = new MinMaxRange(1.0, 2.0);
      // Only the first range in the collection is used; the collection must then hold at least one
      // entry.
      if (rc != null)
        defaultVal = rc[0];
      // The same range object serves as value and default, and the unit settings below are applied
      // to it after construction.
      RangeParameter crParam = new RangeParameter(defaultVal, defaultVal);
      ((IUnitsAndPrecision)defaultVal).DataValueType = DataValueType.Integer;
      ((IUnitsAndPrecision)defaultVal).DataUnit = DataUnit.Charge;
      ((IUnitsAndPrecision)defaultVal).PrecisionType = default(DisplayPrecisionType);
      ((IUnitsAndPrecision)defaultVal).PrecisionDigits = 0;
      crParam.ConversionSupport = ConversionSupport.None;
      this.SetParameter(KeyChargeStateRange, crParam);
      crParam = (RangeParameter)this.GetParameter(KeyChargeStateRange);
      crParam.DisplayName = Resources.PSetChargeState_ChargeStateRange;
      // Start and end are each limited to 1 to 1000, so a charge state of 0 cannot appear in the
      // range.
      DoubleParameterLimit limit = new DoubleParameterLimit( 1.0, 1000.0, LimitType.Inclusive, LimitType.Inclusive );
      DoubleParameterLimit limit2 = new DoubleParameterLimit( 1.0, 1000.0, LimitType.Inclusive, LimitType.Inclusive );
      RangeParameterLimit limit3 = new RangeParameterLimit( limit, limit2 );
      crParam.SetLimits( limit3 );
    }

    /// <summary>
    /// Adds the IsotopeModel parameter, Normal by default.
    /// </summary>
    private void CreateIsotopeModelParam()
    {
      this.SetParameter(KeyIsotopeModel, new EnumParameter<IsotopeModelType>(IsotopeModelType.Normal, IsotopeModelType.Normal));
      this.GetParameter(KeyIsotopeModel).DisplayName = Resources.PSetChargeState_IsotopeModel;
    }

    /// <summary>
    /// Adds the PeptideAdduct parameter.
    /// </summary>
    private void CreatePeptideAdductParam()
    {
      this.SetParameter(KeyPeptideAdduct, new EnumParameter<PeptideAdduct>(PeptideAdduct.None, PeptideAdduct.None));
      this.GetParameter(KeyPeptideAdduct).DisplayName = Resources.PSetChargeState_PeptideAdduct;
    }

    /// <summary>
    /// Adds the LimitComponentPeak parameter to the parameters that define the
    /// charge state behavior of the algorithm.
    /// </summary>
    private void CreateLimitComponentPeakParam()
    {
      BoolParameter bp = new BoolParameter();
      bp.Value = true;
      bp.DefaultValue = true;
      this.SetParameter(KeyLimitComponentPeak, bp);
      bp = (BoolParameter)this.GetParameter(KeyLimitComponentPeak);
      // The display text depends on the application feature configuration at the time the
      // parameter is created.
      bp.DisplayName = AppFeatureConfig.IsBioconfirm() ? Resources.PSetChargeState_ComponentPeaks_BioConfirm : Resources.PSetChargeState_ComponentPeaks;
    }

    /// <summary>
    /// Adds the LimitPeaksToAmplitude parameter to the parameters that define the
    /// charge state behavior of the algorithm.
    /// </summary>
    private void CreateLimitLargestPeakParam()
    {
      BoolParameter bp = new BoolParameter();
      bp.Value = true;
      bp.DefaultValue = true;
      this.SetParameter(KeyLimitLargestPeak, bp);
      bp = (BoolParameter)this.GetParameter(KeyLimitLargestPeak);
      bp.DisplayName = Resources.PSetChargeState_LargestPeaks;
    }

    /// <summary>
    /// Adds the LimitAbsoluteAmplitude parameter to the parameters that define the
    /// charge state behavior of the algorithm.
    /// </summary>
    private void CreateLargestPeakParam()
    {
      DoubleParameter p = new DoubleParameter(0.1, 0.1);
      p.ConversionSupport = ConversionSupport.None;
      this.SetParameter(KeyLargestPeakPeak, p);
      p = (DoubleParameter)this.GetParameter(KeyLargestPeakPeak);
      // The threshold is allowed from 0 to 100 inclusive, default 0.1.
      DoubleParameterLimit limit = new DoubleParameterLimit(0.0, 100.0, LimitType.Inclusive, LimitType.Inclusive);
      p.SetLimits(limit);
      p.DisplayName = Resources.PSetChargeState_LargestPeaks;
    }

    #endregion
  }
}
