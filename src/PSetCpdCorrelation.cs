using System;
using System.Globalization;

namespace Agilent.MassSpectrometry.DataAnalysis
{
  /// <summary>
  /// A set of parameters which allow the user to align matrix and chromatogram data
  /// and do matrix normalization.
  /// </summary>

  [Serializable]
  public class PSetCpdCorrelation : ParameterSet, IPSetCpdCorrelation
  {
    #region construction - parameter keys - implicit resetting of validity

    /// <summary>
    /// version of this code
    /// </summary>
    readonly int m_version;

    /// <summary>
    /// Initializes a new instance of the <see cref="PSetCpdCorrelation"/> class.
    /// </summary>
    public PSetCpdCorrelation()
    {
      // Each parameter follows the same pattern: store it, read the stored instance back, then
      // configure that instance so that the settings land on the object the set holds.
      DoubleParameter isDp = new DoubleParameter(0.0, 0.0);
      SetParameter(KeyRelativeRTAlignWindow, isDp);
      isDp = GetParameter(KeyRelativeRTAlignWindow) as DoubleParameter;
      isDp.ConversionSupport = ConversionSupport.Unsupported;
      // The relative windows and tolerances are limited to 0–100 at both ends; the absolute ones
      // have a floor of 0 and no upper limit, even though 999 is supplied as the maximum.
      DoubleParameterLimit limit = new DoubleParameterLimit(0.0, 100.0, LimitType.Absolute, LimitType.Absolute);
      isDp.SetLimits(limit);
      isDp.DisplayName = Resources.PSetCpdCorrelation_RelativeRTAlignWindow;

      isDp = new DoubleParameter(0.3, 0.3);
      SetParameter(KeyAbsoluteRTAlignWindow, isDp);
      isDp = GetParameter(KeyAbsoluteRTAlignWindow) as DoubleParameter;
      isDp.ConversionSupport = ConversionSupport.Unsupported;
      limit = new DoubleParameterLimit(0.0, 999.0, LimitType.Absolute, LimitType.Unlimited);
      isDp.SetLimits(limit);
      isDp.DisplayName = Resources.PSetCpdCorrelation_AbsoluteRTAlignWindow;

      isDp = new DoubleParameter(2.0, 2.0);
      SetParameter(KeyRelativeMassAlignWindow, isDp);
      isDp = GetParameter(KeyRelativeMassAlignWindow) as DoubleParameter;
      isDp.ConversionSupport = ConversionSupport.Unsupported;
      limit = new DoubleParameterLimit(0.0, 100.0, LimitType.Absolute, LimitType.Absolute);
      isDp.SetLimits(limit);
      isDp.DisplayName = Resources.PSetCpdCorrelation_RelativeMassAlignWindow;

      isDp = new DoubleParameter(5.0, 5.0);
      SetParameter(KeyAbsoluteMassAlignWindow, isDp);
      isDp = GetParameter(KeyAbsoluteMassAlignWindow) as DoubleParameter;
      isDp.ConversionSupport = ConversionSupport.Unsupported;
      limit = new DoubleParameterLimit(0.0, 999.0, LimitType.Absolute, LimitType.Unlimited);
      isDp.SetLimits(limit);
      isDp.DisplayName = Resources.PSetCpdCorrelation_AbsoluteMassAlignWindow;

      BoolParameter isBp = new BoolParameter();
      SetParameter(KeyDoRTCorrection, isBp);
      isBp = GetParameter(KeyDoRTCorrection) as BoolParameter;
      isBp.DefaultValue = true;
      isBp.Value = true;
      isBp.DisplayName = Resources.PSetCpdCorrelation_DoRTCorrection;

      isDp = new DoubleParameter(0.5, 0.5);
      SetParameter(KeyRelativeRTTolerance, isDp);
      isDp = GetParameter(KeyRelativeRTTolerance) as DoubleParameter;
      isDp.ConversionSupport = ConversionSupport.Unsupported;
      limit = new DoubleParameterLimit(0.0, 100.0, LimitType.Absolute, LimitType.Absolute);
      isDp.SetLimits(limit);
      isDp.DisplayName = Resources.PSetCpdCorrelation_RelativeRTTolerance;

      isDp = new DoubleParameter(0.5, 0.5);
      SetParameter(KeyAbsoluteRTTolerance, isDp);
      isDp = GetParameter(KeyAbsoluteRTTolerance) as DoubleParameter;
      isDp.ConversionSupport = ConversionSupport.Unsupported;
      limit = new DoubleParameterLimit(0.0, 999.0, LimitType.Absolute, LimitType.Unlimited);
      isDp.SetLimits(limit);
      isDp.DisplayName = Resources.PSetCpdCorrelation_AbsoluteRTTolerance;

      isBp = new BoolParameter();
      SetParameter(KeyUseStdsForRTCorrection, isBp);
      isBp = GetParameter(KeyUseStdsForRTCorrection) as BoolParameter;
      isBp.DefaultValue = true;
      isBp.Value = true;
      isBp.DisplayName = Resources.PSetCpdCorrelation_UseStdsForRTCorrection;

      isBp = new BoolParameter();
      SetParameter(KeyDoAbundNormalization, isBp);
      isBp = GetParameter(KeyDoAbundNormalization) as BoolParameter;
      isBp.DefaultValue = true;
      isBp.Value = true;
      isBp.DisplayName = Resources.PSetCpdCorrelation_DoAbundNormalization;

      isBp = new BoolParameter();
      SetParameter(KeyUseStdsForNormalization, isBp);
      isBp = GetParameter(KeyUseStdsForNormalization) as BoolParameter;
      isBp.DefaultValue = false;
      isBp.Value = false;
      isBp.DisplayName = Resources.PSetCpdCorrelation_UseStdsForNormalization;

      isDp = new DoubleParameter(0.5, 0.5);
      SetParameter(KeyNormStdMass, isDp);
      isDp = GetParameter(KeyNormStdMass) as DoubleParameter;
      isDp.ConversionSupport = ConversionSupport.Unsupported;
      // The normalization standard values use a non-negative lower bound instead of an absolute
      // one, and have no upper bound.
      limit = new DoubleParameterLimit(0.0, 999.0, LimitType.NonNegative, LimitType.Unlimited);
      isDp.SetLimits(limit);
      isDp.DisplayName = Resources.PSetCpdCorrelation_NormStdMass;

      isDp = new DoubleParameter(1.0, 1.0);
      SetParameter(KeyNormStdRT, isDp);
      isDp = GetParameter(KeyNormStdRT) as DoubleParameter;
      isDp.ConversionSupport = ConversionSupport.Unsupported;
      limit = new DoubleParameterLimit(0.0, 999.0, LimitType.NonNegative, LimitType.Unlimited);
      isDp.SetLimits(limit);
      isDp.DisplayName = Resources.PSetCpdCorrelation_NormStdRT;

      // The standards list is created after the scalar parameters; it is not in
      // UpdateReportableFlags, so it stays non-reportable.
      CreateRTCorrStdListParameter();

      //Set Reportable flag.
      UpdateReportableFlags();
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="T:PSetCpdCorrelation"/> class.
    /// </summary>
    /// <param name="source">The source.</param>
    public PSetCpdCorrelation(PSetCpdCorrelation source)
      : base(source)
    {
      // The reportable flags are set again after copying, so a clone always reports these twelve
      // parameters whatever the state of the source.
      UpdateReportableFlags();
    }

    #endregion construction - parameter keys - implicit resetting of validity

    #region Interface IPSetCpdCorrelation

    /// <summary>
    /// Gets or sets the relative RT align window.
    /// </summary>
    /// <value>The relative RT align window.</value>
    public double RelativeRTAlignWindow
    {
      get
      {
        // All these accessors rely on the parameter having been made in the constructor; a missing
        // key or a different type throws NullReferenceException through the "as" cast.
        var param = this[KeyRelativeRTAlignWindow] as IDoubleParameter;
        return param.Value;
      }
      set
      {
        var param = this[KeyRelativeRTAlignWindow] as IDoubleParameter;
        param.Value = value;
      }
    }

    /// <summary>
    /// Gets or sets the absolute RT align window.
    /// </summary>
    /// <value>The absolute RT align window.</value>
    public double AbsoluteRTAlignWindow
    {
      get
      {
        var param = this[KeyAbsoluteRTAlignWindow] as IDoubleParameter;
        return param.Value;
      }
      set
      {
        var param = this[KeyAbsoluteRTAlignWindow] as IDoubleParameter;
        param.Value = value;
      }
    }

    /// <summary>
    /// Gets or sets the relative mass align window.
    /// </summary>
    /// <value>The relative mass align window.</value>
    public double RelativeMassAlignWindow
    {
      get
      {
        var param = this[KeyRelativeMassAlignWindow] as IDoubleParameter;
	      return param.Value;
      }
      set
      {
        var param = this[KeyRelativeMassAlignWindow] as IDoubleParameter;
        param.Value = value;
      }
    }


    /// <summary>
    /// Gets or sets the absolute mass align window.
    /// </summary>
    /// <value>The absolute mass align window.</value>
    public double AbsoluteMassAlignWindow
    {
      get
      {
        var param = this[KeyAbsoluteMassAlignWindow] as IDoubleParameter;
        return param.Value;
      }
      set
      {
        var param = this[KeyAbsoluteMassAlignWindow] as IDoubleParameter;
        param.Value = value;
      }
    }

    /// <summary>
    /// Gets or sets the DoRTCorrection flag.
    /// </summary>
    /// <value>The DoRTCorrection flag.</value>
    public bool DoRTCorrection
    {
      get
      {
        var param = this[KeyDoRTCorrection] as IBoolParameter;
        return param.Value;
      }
      set
      {
        var param = this[KeyDoRTCorrection] as IBoolParameter;
        param.Value = value;
      }
    }

    /// <summary>
    /// Gets or sets the relative RT tolerance.
    /// </summary>
    /// <value>The relative RT tolerance.</value>
    public double RelativeRTTolerance
    {
      get
      {
        var param = this[KeyRelativeRTTolerance] as IDoubleParameter;
        return param.Value;
      }
      set
      {
        var param = this[KeyRelativeRTTolerance] as IDoubleParameter;
        param.Value = value;
      }
    }

    /// <summary>
    /// Gets or sets the absolute RT tolerance.
    /// </summary>
    /// <value>The absolute RT tolerance.</value>
    public double AbsoluteRTTolerance
    {
      get
      {
        var param = this[KeyAbsoluteRTTolerance] as IDoubleParameter;
        return param.Value;
      }
      set
      {
        var param = this[KeyAbsoluteRTTolerance] as IDoubleParameter;
        param.Value = value;
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether [use STDS for RT correction].
    /// </summary>
    /// <value>
    /// 	<c>true</c> if [use STDS for RT correction]; otherwise, <c>false</c>.
    /// </value>
    public bool UseStdsForRTCorrection
    {
      get
      {
        var stdsForRTCorrection = this[KeyUseStdsForRTCorrection] as IBoolParameter;
        return stdsForRTCorrection.Value;
      }
      set
      {
        var stdsForRTCorrection = this[KeyUseStdsForRTCorrection] as IBoolParameter;
        stdsForRTCorrection.Value = value;
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether [do abund normalization].
    /// </summary>
    /// <value><c>true</c> if [do abund normalization]; otherwise, <c>false</c>.</value>
    public bool DoAbundNormalization
    {
      get
      {
        var doAbundNormalization = this[KeyDoAbundNormalization] as IBoolParameter;
        return doAbundNormalization.Value;
      }
      set
      {
        var doAbundNormalization = this[KeyDoAbundNormalization] as IBoolParameter;
        doAbundNormalization.Value = value;
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether [use STDS for normalization].
    /// </summary>
    /// <value>
    /// 	<c>true</c> if [use STDS for normalization]; otherwise, <c>false</c>.
    /// </value>
    public bool UseStdsForNormalization
    {
      get
      {
        var stdsForNormalization = this[KeyUseStdsForNormalization] as IBoolParameter;
        return stdsForNormalization.Value;
      }
      set
      {
        var stdsForNormalization = this[KeyUseStdsForNormalization] as IBoolParameter;
        stdsForNormalization.Value = value;
      }
    }

    /// <summary>
    /// Gets or sets the norm std mass.
    /// </summary>
    /// <value>The norm std mass.</value>
    public double NormStdMass
    {
      get
      {
        var normStdMass = this[KeyNormStdMass] as IDoubleParameter;

        return normStdMass.Value;
      }
      set
      {
        var normStdMass = this[KeyNormStdMass] as IDoubleParameter;
        normStdMass.Value = value;
      }
    }

    /// <summary>
    /// Gets or sets the norm std RT.
    /// </summary>
    /// <value>The norm std RT.</value>
    public double NormStdRT
    {
      get
      {
        var normStdRT = this[KeyNormStdRT] as IDoubleParameter;
        return normStdRT.Value;
      }
      set
      {
        var normStdRT = this[KeyNormStdRT] as IDoubleParameter;
        normStdRT.Value = value;
      }
    }

    /// <summary>
    /// Get mass rt for correction.
    /// </summary>
    public ICoreList<T> GetMassRTs<T>() where T:IPSetMassRT
    {
      var rtCorrStdListParameter = this[KeyRTCorrStdList] as CollectionParameter<PSetMassRT>;

      // The stored list is of PSetMassRT; a T whose list type does not match gives null.
      return rtCorrStdListParameter.Value as ICoreList<T>;
    }

    /// <summary>
    /// Sets the mass RTs.
    /// </summary>
    /// <param name="rTCorrStdListList">The R T corr STD list list.</param>
    public void SetMassRTs<T>(ICoreList<T> rTCorrStdListList) where T : IPSetMassRT
    {
      var rtCorrStdListParameter = this[KeyRTCorrStdList] as CollectionParameter<PSetMassRT>;

      // A list of another element type turns into null on the "as" cast, and null is stored.
      rtCorrStdListParameter.Value = rTCorrStdListList as ICoreList<PSetMassRT>;
    }

    #endregion Interface IPSetCpdCorrelation

    #region Implementation

    /// <summary>
    /// Create a new copy.
    /// </summary>
    /// <returns></returns>
    protected override IParameter MakeClone()
    {
      return new PSetCpdCorrelation(this);
    }

    /// <summary>
    /// Validate this.
    /// </summary>
    /// <returns>true if it is valid.</returns>
    public override bool Validate()
    {
      // The lock makes validation and the update of IsValid one step, so another thread never sees
      // a result that IsValid has not yet recorded.
      lock (this)
      {
        bool result = base.Validate();  // Validate all the parameters in the set.
        IsValid = result; // Update the valid flag for this set in the base class.
        return result;
      }
    }

    private void UpdateReportableFlags()
    {
      this[KeyRelativeRTAlignWindow].IsReportable = true;
      this[KeyAbsoluteRTAlignWindow].IsReportable = true;
      this[KeyRelativeMassAlignWindow].IsReportable = true;
      this[KeyAbsoluteMassAlignWindow].IsReportable = true;
      this[KeyDoRTCorrection].IsReportable = true;
      this[KeyRelativeRTTolerance].IsReportable = true;
      this[KeyAbsoluteRTTolerance].IsReportable = true;
      this[KeyUseStdsForRTCorrection].IsReportable = true;
      this[KeyDoAbundNormalization].IsReportable = true;
      this[KeyUseStdsForNormalization].IsReportable = true;
      this[KeyNormStdMass].IsReportable = true;
      this[KeyNormStdRT].IsReportable = true;
    }

    #endregion Implementation

    #region Public Methods

    #region IPSetCpdCorrelation Members

    /// <summary>
    /// Create a new copy.
    /// </summary>
    /// <returns></returns>
    public IPSetCpdCorrelation Clone()
    {
      return MakeClone() as IPSetCpdCorrelation;
    }

    /// <summary>
    /// Check for value equality.
    /// </summary>
    /// <param name="other"></param>
    /// <returns></returns>
    public bool Equals(IPSetCpdCorrelation other)
    {
      // Equality is delegated to the generic parameter-set comparison; a null or a non-set
      // argument is passed through as it is.
      return base.Equals((IParameterSet)other);
    }
    #endregion IPSetCpdCorrelation Members

    #endregion Public Methods

    #region Parameter Keys

    /// <summary>
    /// Relative RT align window.
    /// </summary>
    public static readonly string KeyRelativeRTAlignWindow = "RelativeRTAlignWindow";

    /// <summary>
    /// Absolute RT align window.
    /// </summary>
    public static readonly string KeyAbsoluteRTAlignWindow = "AbsoluteRTAlignWindow";

    /// <summary>
    /// Relative mass align window.
    /// </summary>
    public static readonly string KeyRelativeMassAlignWindow = "RelativeMassAlignWindow";

    /// <summary>
    /// Absolute mass align window.
    /// </summary>
    public static readonly string KeyAbsoluteMassAlignWindow = "AbsoluteMassAlignWindow";

    /// <summary>
    /// DoRTCorrection flag.
    /// </summary>
    public static readonly string KeyDoRTCorrection = "DoRTCorrection";

    /// <summary>
    /// Relative RT tolerance.
    /// </summary>
    public static readonly string KeyRelativeRTTolerance = "RelativeRTTolerance";

    /// <summary>
    /// Absolute RT tolerance.
    /// </summary>
    public static readonly string KeyAbsoluteRTTolerance = "AbsoluteRTTolerance";

    /// <summary>
    /// Use stds for RT correction flag.
    /// </summary>
    public static readonly string KeyUseStdsForRTCorrection = "UseStdsForRTCorrection";

    /// <summary>
    /// Do abund normalization flag.
    /// </summary>
    public static readonly string KeyDoAbundNormalization = "DoAbundNormalization";

    /// <summary>
    /// UseStdsForNormalization flag.
    /// </summary>
    public static readonly string KeyUseStdsForNormalization = "UseStdsForNormalization";

    /// <summary>
    /// NormStdMass parameter.
    /// </summary>
    public static readonly string KeyNormStdMass = "NormStdMass";

    /// <summary>
    /// NormStdRT parameter.
    /// </summary>
    public static readonly string KeyNormStdRT = "NormStdRT";

    /// <summary>
    /// RTCorrStdList parameter.
    /// </summary>
    public static readonly string KeyRTCorrStdList = "RTCorrStdList";

    #endregion Parameter Keys

    #region Non Interface members

    #region Plot Setting

    /// <summary>
    /// Creates the R T corr STD list parameter.
    /// </summary>
    private void CreateRTCorrStdListParameter()
    {
      var isDp = new CollectionParameter<PSetMassRT>();
      SetParameter(KeyRTCorrStdList, isDp);
      // Read back after storing for the same reason as the scalar parameters: DisplayName must be
      // set on the instance the set holds.
      isDp = GetParameter(KeyRTCorrStdList) as CollectionParameter<PSetMassRT>;
      isDp.DisplayName = Resources.PSetCpdCorrelation_RTCorrStdList;
    }


    /// <summary>
    /// Add a new PSetMassRT to the list.
    /// </summary>
    /// <param name="psetIE">The PSet IE.</param>
    /// <returns></returns>
    public int AddNewMassRT(PSetMassRT psetIE)
    {
      ICoreList<PSetMassRT> rTCorrStdListList = GetMassRTs<PSetMassRT>();

      if (psetIE == null)
        psetIE = new PSetMassRT();

      // Keys count from 1 for each instance and are not carried over to copies, so entries added
      // to a clone can repeat keys already used in the source.
      psetIE.UsageKey = GetNextEventKey().ToString(CultureInfo.CurrentUICulture);

      psetIE.ValueChangedEvent += (MassRT_ValueChangedEvent);
      rTCorrStdListList.Add(psetIE);

      // Parsing with the same culture used for formatting gives back exactly the key that was just
      // assigned.
      return int.Parse(psetIE.UsageKey, CultureInfo.CurrentUICulture);
    }

    /// <summary>
    /// Gets the next event key.
    /// </summary>
    /// <returns></returns>
    int GetNextEventKey()
    {
      m_EventKey++;
      return m_EventKey;
    }

    /// <summary>
    /// Value change handler for the mass RT entries.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="args">The <see cref="Agilent.MassSpectrometry.DataAnalysis.ValueChangeEventArgs"/> instance containing the event data.</param>
    private void MassRT_ValueChangedEvent(object sender, ValueChangeEventArgs args)
    {
      RaiseValueChangeEvent();
    }
    #endregion

    #endregion

    int m_EventKey;
  }
}
