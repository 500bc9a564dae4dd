/*
 * Holds the compound report options as named parameters in a ParameterSet. Each option has a typed
 * property that reads or writes the stored parameter's Value under its key. The default
 * constructor builds every parameter with its value, default and display name, plus limits for the
 * two zoom paddings and a fixed choice list for the sort field, and then applies the standard
 * preset. Construction, copying, Validate and every preset end by calling UpdateReportableFlags.
 * Plain property setters do not, so reportable flags keep their old state until one of those runs.
 * A set lacking the exclusion switch gets it created on lookup through VGetParameter.
 */
using System;
using System.Security.Permissions;

namespace Agilent.MassSpectrometry.DataAnalysis
{
  [Serializable]
  public class PSetCompoundReportSettings : ParameterSet, IPSetCompoundReportSettings
  {
    readonly int m_version;

//---PUBLIC CONSTANTS---
// ReSharper disable InconsistentNaming
    public static readonly string KeyShowCompoundTable = "ShowCompoundTable";
    public static readonly string KeySortCpdTableBy = "SortCpdTableBy";
    public static readonly string KeySortIncreasing = "SortIncreasing";
    public static readonly string KeyShowCpdChroms = "ShowCpdChroms";
    public static readonly string KeyOverlayCpdChroms = "OverlayCpdChroms";
    public static readonly string KeyShowFullMSSpectrum = "ShowFullMSSpectrum";
    public static readonly string KeyShowLibrarySpectrum = "ShowLibrarySpectrum";
    public static readonly string KeyShowDifferenceSpectrum = "ShowDifferenceSpectrum";
    public static readonly string KeyShowMSPeakTable = "ShowMSPeakTable";
    public static readonly string KeyShowPredictedIsotopeTable = "ShowPredictedIsotopeTable";
    public static readonly string KeyShowZoomedInMSSpectrum = "ShowZoomedInMSSpectrum";
    public static readonly string KeyLeftZoomPadding = "LeftZoomPadding";
    public static readonly string KeyRightZoomPadding = "RightZoomPadding";
    public static readonly string KeyOverlayIsotopePredictions = "OverlayIsotopePredictions";
    public static readonly string KeyShowFullMSMSSpectrum = "ShowFullMSMSSpectrum";
    public static readonly string KeyShowMSMSPeakTable = "ShowMSMSPeakTable";
    public static readonly string KeyShowUserChromatograms = "ShowUserChromatograms";
    public static readonly string KeyExcludeUnIdentifiedCompoundsDetails = "ExcludeUnIdentifiedCompoundsDetails";
// ReSharper restore InconsistentNaming

//---CTORs & DTOR---
    public PSetCompoundReportSettings()
    {
      //SETUP DEFAULT PARAMETERS
      {
        BoolParameter boolParam;

        //Show Compound Table
        boolParam = new BoolParameter();
        // The parameter is stored first and then read back with GetParameter. Value, default and
        // display name are set on the object read back, so they land on whatever instance the set
        // returns for this key, not only on the local one.
        SetParameter(KeyShowCompoundTable, boolParam);
        boolParam = GetParameter(KeyShowCompoundTable) as BoolParameter;
        // Value and DefaultValue start equal for every switch here. PresetStandardSelections, run
        // at the end of the constructor, writes these Values again.
        boolParam.Value = true;
        boolParam.DefaultValue = true;
        boolParam.DisplayName = Resources.PSetCpdReportSettings_CpdTable;

        //Sort Increasing
        boolParam = new BoolParameter();
        SetParameter(KeySortIncreasing, boolParam);
        boolParam = GetParameter(KeySortIncreasing) as BoolParameter;
        boolParam.Value = true;
        boolParam.DefaultValue = true;
        boolParam.DisplayName = Resources.PSetCpdReportSettings_SortCpdTableInIncreasing;

        //Show User Chromatograms
        boolParam = new BoolParameter();
        SetParameter(KeyShowUserChromatograms, boolParam);
        boolParam = GetParameter(KeyShowUserChromatograms) as BoolParameter;
        // User chromatograms start off. The standard preset also leaves them off, and only the
        // detailed preset turns them on.
        boolParam.Value = false;
        boolParam.DefaultValue = false;
        boolParam.DisplayName = Resources.PSetCpdReportSettings_ShowUserChrom;

        //Show Compound Chromatograms
        boolParam = new BoolParameter();
        SetParameter(KeyShowCpdChroms, boolParam);
        boolParam = GetParameter(KeyShowCpdChroms) as BoolParameter;
        boolParam.Value = true;
        boolParam.DefaultValue = true;
        boolParam.DisplayName = Resources.PSetCpdReportSettings_ShowCpdChrom;

        //Overlay Compound Chromatograms
        boolParam = new BoolParameter();
        SetParameter(KeyOverlayCpdChroms, boolParam);
        boolParam = GetParameter(KeyOverlayCpdChroms) as BoolParameter;
        boolParam.Value = false;
        boolParam.DefaultValue = false;
        boolParam.DisplayName = Resources.PSetCpdReportSettings_OverlayCpdChrom;

        //Show Full MS Spectrum
        boolParam = new BoolParameter();
        SetParameter(KeyShowFullMSSpectrum, boolParam);
        boolParam = GetParameter(KeyShowFullMSSpectrum) as BoolParameter;
        boolParam.Value = true;
        boolParam.DefaultValue = true;
        boolParam.DisplayName = Resources.PSetCpdReportSettings_ShowMSSpec;

        //Show Library Spectrum
        boolParam = new BoolParameter();
        SetParameter(KeyShowLibrarySpectrum, boolParam);
        boolParam = GetParameter(KeyShowLibrarySpectrum) as BoolParameter;
        boolParam.Value = false;
        boolParam.DefaultValue = false;
        boolParam.DisplayName = Resources.PSetCpdReportSettings_ShowLibrarySpectrum;

        //Show Difference Spectrum
        boolParam = new BoolParameter();
        SetParameter(KeyShowDifferenceSpectrum, boolParam);
        boolParam = GetParameter(KeyShowDifferenceSpectrum) as BoolParameter;
        boolParam.Value = false;
        boolParam.DefaultValue = false;
        boolParam.DisplayName = Resources.PSetCpdReportSettings_ShowDiffSpectrum;

        //Show MS Peak Table
        boolParam = new BoolParameter();
        SetParameter(KeyShowMSPeakTable, boolParam);
        boolParam = GetParameter(KeyShowMSPeakTable) as BoolParameter;
        boolParam.Value = true;
        boolParam.DefaultValue = true;
        boolParam.DisplayName = Resources.PSetCpdReportSettings_ShowMSPeakTable;

        //Show Predicted Isotope Table
        boolParam = new BoolParameter();
        SetParameter(KeyShowPredictedIsotopeTable, boolParam);
        boolParam = GetParameter(KeyShowPredictedIsotopeTable) as BoolParameter;
        boolParam.Value = false;
        boolParam.DefaultValue = false;
        boolParam.DisplayName = Resources.PSetCpdReportSettings_ShowPredicted;

        //Show Zoomed In MS Spectrum
        boolParam = new BoolParameter();
        SetParameter(KeyShowZoomedInMSSpectrum, boolParam);
        boolParam = GetParameter(KeyShowZoomedInMSSpectrum) as BoolParameter;
        boolParam.Value = true;
        boolParam.DefaultValue = true;
        boolParam.DisplayName = Resources.PSetCpdReportSettings_ShowMSSpec_Zoom;

        //Overlay Isotope Predictions
        boolParam = new BoolParameter();
        SetParameter(KeyOverlayIsotopePredictions, boolParam);
        boolParam = GetParameter(KeyOverlayIsotopePredictions) as BoolParameter;
        boolParam.Value = true;
        boolParam.DefaultValue = true;
        boolParam.DisplayName = Resources.PSetCpdReportSettings_OverlayPredicted;

        //Show Full MSMS Spectrum
        boolParam = new BoolParameter();
        SetParameter(KeyShowFullMSMSSpectrum, boolParam);
        boolParam = GetParameter(KeyShowFullMSMSSpectrum) as BoolParameter;
        boolParam.Value = true;
        boolParam.DefaultValue = true;
        boolParam.DisplayName = Resources.PSetCpdReportSettings_ShowMSMSSpec;

        //Show MSMS Peak Table
        boolParam = new BoolParameter();
        SetParameter(KeyShowMSMSPeakTable, boolParam);
        boolParam = GetParameter(KeyShowMSMSPeakTable) as BoolParameter;
        boolParam.Value = true;
        boolParam.DefaultValue = true;
        boolParam.DisplayName = Resources.PSetCpdReportSettings_ShowMSMSPeak;

        //Left Zoom Padding
        DoubleParameter dblParam = new DoubleParameter(30.0, 30.0, DataValueType.MassToCharge, DataUnit.Thomsons, DisplayPrecisionType.Low, 1);
        SetParameter(KeyLeftZoomPadding, dblParam);
        dblParam = GetParameter(KeyLeftZoomPadding) as DoubleParameter;
        // The range is inclusive from 0.0 to double.MaxValue, so zero padding lies inside the
        // limit and any negative padding lies outside it.
        var limit = new DoubleParameterLimit(0.0, double.MaxValue, LimitType.Inclusive, LimitType.Inclusive);
        dblParam.ConversionSupport = ConversionSupport.Never;
        dblParam.DisplayName = Resources.PSetCpdReportSettings_Left_Zoom_Limit;
        dblParam.SetLimits(limit);

        //Right Zoom Padding
        dblParam = new DoubleParameter(30.0, 30.0, DataValueType.MassToCharge, DataUnit.Thomsons, DisplayPrecisionType.Low, 1);
        SetParameter(KeyRightZoomPadding, dblParam);
        // Here the limit object is built before the read-back, unlike the left padding. The order
        // does not matter, because the limit only takes effect through SetLimits below.
        limit = new DoubleParameterLimit(0.0, double.MaxValue, LimitType.Inclusive, LimitType.Inclusive);
        dblParam = GetParameter(KeyRightZoomPadding) as DoubleParameter;
        dblParam.ConversionSupport = ConversionSupport.Never;
        dblParam.DisplayName = Resources.PSetCpdReportSettings_Right_Zoom_Limit;
        dblParam.SetLimits(limit);

        //Default Sort Order for Compound Table
        EnumParameter<ResultAttribute> eunParam = new EnumParameter<ResultAttribute>();
        SetParameter(KeySortCpdTableBy, eunParam);
        eunParam = GetParameter(KeySortCpdTableBy) as EnumParameter<ResultAttribute>;
        // RestrictValueToChoices is turned on before the choice list and Value are assigned.
        // Score, the value given, is one of the five listed attributes.
        eunParam.RestrictValueToChoices = true;
        eunParam.ValueChoices = new[]
                                {
                                    ResultAttribute.MzMeasured, ResultAttribute.EntryId, ResultAttribute.Score,
                                    ResultAttribute.Height, ResultAttribute.RetentionTimeMeasured
                                };
        eunParam.Value = ResultAttribute.Score;
        eunParam.DefaultValue = ResultAttribute.Score;
        eunParam.DisplayName = Resources.PSetCpdReportSettings_SortCpdTable;

        //Exclude Compounds Details 

        CreateExcludeUnIdentifiedCompoundsDetails();
      }

      // The standard preset writes the same switch Values the defaults above already hold, so a
      // new set starts in the standard state. The preset refreshes flags itself, and the call
      // after it refreshes them once more.
      PresetStandardSelections();
      UpdateReportableFlags();
    }

    /// <summary>
    /// Builds the exclusion switch with Value and default false. The constructor calls it, and so
    /// does VGetParameter when a set lacks this key, so both paths give the parameter the same
    /// setup.
    /// </summary>
    private void CreateExcludeUnIdentifiedCompoundsDetails()
    {
         var boolParam = new BoolParameter();
      
        SetParameter(KeyExcludeUnIdentifiedCompoundsDetails, boolParam);
        boolParam = GetParameter(KeyExcludeUnIdentifiedCompoundsDetails) as BoolParameter;
        boolParam.Value = false;
        boolParam.DefaultValue = false;
        boolParam.DisplayName = Resources.PSetCpdReportSettings_ExcludeDetails;
   

    }

    /// <summary>
    /// Receives its parameters through the base constructor from source and does not rerun the
    /// defaults or any preset. Reportable flags are then recomputed from the values this instance
    /// holds.
    /// </summary>
    public PSetCompoundReportSettings(PSetCompoundReportSettings source)
      : base(source)
    {
      UpdateReportableFlags();
    }

    /// <summary>
    /// Clone goes through this override, so every clone is built by the copy constructor above.
    /// </summary>
    protected override IParameter MakeClone()
    {
      return new PSetCompoundReportSettings(this);
    }

    /// <summary>
    /// Holds a lock on this instance so that the base check, the IsValid update and the flag
    /// refresh run as one step against other code locking the same object.
    /// </summary>
    public override bool Validate()
    {
      lock (this)
      {
        bool validateResult = base.Validate();

        // IsValid mirrors the base result, and flags are refreshed whether validation passed or
        // failed.
        IsValid = validateResult;

        UpdateReportableFlags();

        return validateResult;
      }
    }

    /// <summary>
    /// Works in two passes. First it marks seventeen parameters reportable, then it overwrites five
    /// of them to follow a parent switch. The second pass must come after the first, or the blanket
    /// true would undo the dependency. Example: with ShowCompoundTable true and
    /// ShowZoomedInMSSpectrum false, both sort parameters end reportable, while both paddings and
    /// OverlayIsotopePredictions end unreportable. The exclusion switch's flag is not touched here.
    /// </summary>
    private void UpdateReportableFlags()
    {
      //Selections That Are Reportable no matter what - these selections are part of the Sticky Preset Selections 
      this[KeyShowCompoundTable].IsReportable = true;
      this[KeySortCpdTableBy].IsReportable = true;
      this[KeySortIncreasing].IsReportable = true;
      this[KeyShowUserChromatograms].IsReportable = true;
      this[KeyShowCpdChroms].IsReportable = true;
      this[KeyOverlayCpdChroms].IsReportable = true;
      this[KeyShowFullMSSpectrum].IsReportable = true;
      this[KeyShowMSPeakTable].IsReportable = true;
      this[KeyShowPredictedIsotopeTable].IsReportable = true;
      this[KeyShowZoomedInMSSpectrum].IsReportable = true;
      this[KeyLeftZoomPadding].IsReportable = true;
      this[KeyRightZoomPadding].IsReportable = true;
      this[KeyOverlayIsotopePredictions].IsReportable = true;
      this[KeyShowFullMSMSSpectrum].IsReportable = true;
      this[KeyShowMSMSPeakTable].IsReportable = true;
      this[KeyShowDifferenceSpectrum].IsReportable = true;
      this[KeyShowLibrarySpectrum].IsReportable = true;

      //Additional selections with Reportable visibility based on the base reportable selections  
      this[KeySortCpdTableBy].IsReportable = ShowCompoundTable;
      this[KeySortIncreasing].IsReportable = ShowCompoundTable;
      // The paddings and the isotope overlay only apply to the zoomed spectrum, so they follow
      // ShowZoomedInMSSpectrum.
      this[KeyLeftZoomPadding].IsReportable = ShowZoomedInMSSpectrum;
      this[KeyRightZoomPadding].IsReportable = ShowZoomedInMSSpectrum;
      this[KeyOverlayIsotopePredictions].IsReportable = ShowZoomedInMSSpectrum;
    }

    #region IPSetCompoundReportSettings Members

    /// <summary>
    /// With this class's MakeClone the result is a PSetCompoundReportSettings, so the as cast to
    /// the interface succeeds.
    /// </summary>
    public IPSetCompoundReportSettings Clone()
    {
      return MakeClone() as IPSetCompoundReportSettings;
    }

    /// <summary>
    /// Passes the comparison to the base Equals, and no member of this class is compared
    /// separately.
    /// </summary>
    public bool Equals(IPSetCompoundReportSettings other)
    {
      return base.Equals(other);
    }

    #endregion

    /// <summary>
    /// Only the exclusion key is created on demand. If it is absent, it is added with default false
    /// before the base lookup, so the base finds it. Every other key goes straight to the base
    /// unchanged.
    /// </summary>
    protected override IParameter VGetParameter(string key)
    {
      //handles the situation when legacy projects may fail to digg out the new settings from the project
      if(key == KeyExcludeUnIdentifiedCompoundsDetails && !ContainsKey(key))
      {
        CreateExcludeUnIdentifiedCompoundsDetails();
      }

      return base.VGetParameter(key);
    }

  
    /// <summary>
    /// Every property below looks its parameter up by key, casts it with as, and reads or writes
    /// Value. If the stored parameter has another type, the cast gives null and the access throws
    /// NullReferenceException. Setting a property does not refresh reportable flags.
    /// </summary>
    public bool ShowCompoundTable
    {
      get
      {
        var parameter = this[KeyShowCompoundTable] as BoolParameter;

        return parameter.Value;
      }
      set
      {
        var parameter = this[KeyShowCompoundTable] as BoolParameter;
        parameter.Value = value;
      }
    }

    public ResultAttribute SortCpdTableBy
    {
      get
      {
        var parameter = this[KeySortCpdTableBy] as EnumParameter<ResultAttribute>;

        return parameter.Value;
      }
      set
      {
        var parameter = this[KeySortCpdTableBy] as EnumParameter<ResultAttribute>;
        parameter.Value = value;
      }
    }

    public bool SortIncreasing
    {
      get
      {
        var parameter = this[KeySortIncreasing] as BoolParameter;

        return parameter.Value;
      }
      set
      {
        var parameter = this[KeySortIncreasing] as BoolParameter;
        parameter.Value = value;
      }
    }

    public bool ShowUserChromatograms
    {
      get
      {
        var parameter = this[KeyShowUserChromatograms] as BoolParameter;

        return parameter.Value;
      }
      set
      {
        var parameter = this[KeyShowUserChromatograms] as BoolParameter;
        parameter.Value = value;
      }
    }

    public bool ShowCpdChroms
    {
      get
      {
        var parameter = this[KeyShowCpdChroms] as BoolParameter;

        return parameter.Value;
      }
      set
      {
        var parameter = this[KeyShowCpdChroms] as BoolParameter;
        parameter.Value = value;
      }
    }

    public bool OverlayCpdChroms
    {
      get
      {
        var parameter = this[KeyOverlayCpdChroms] as BoolParameter;

        return parameter.Value;
      }
      set
      {
        var parameter = this[KeyOverlayCpdChroms] as BoolParameter;
        parameter.Value = value;
      }
    }

    public bool ShowFullMSSpectrum
    {
      get
      {
        var parameter = this[KeyShowFullMSSpectrum] as BoolParameter;

        return parameter.Value;
      }
      set
      {
        var parameter = this[KeyShowFullMSSpectrum] as BoolParameter;
        parameter.Value = value;
      }
    }

    public bool ShowMSPeakTable
    {
      get
      {
        var parameter = this[KeyShowMSPeakTable] as BoolParameter;

        return parameter.Value;
      }
      set
      {
        var parameter = this[KeyShowMSPeakTable] as BoolParameter;
        parameter.Value = value;
      }
    }

    public bool ShowPredictedIsotopeTable
    {
      get
      {
        var parameter = this[KeyShowPredictedIsotopeTable] as BoolParameter;

        return parameter.Value;
      }
      set
      {
        var parameter = this[KeyShowPredictedIsotopeTable] as BoolParameter;
        parameter.Value = value;
      }
    }

    /// <summary>
    /// Its value decides, at the next flag refresh, whether both paddings and
    /// OverlayIsotopePredictions are marked reportable.
    /// </summary>
    public bool ShowZoomedInMSSpectrum
    {
      get
      {
        var parameter = this[KeyShowZoomedInMSSpectrum] as BoolParameter;

        return parameter.Value;
      }
      set
      {
        var parameter = this[KeyShowZoomedInMSSpectrum] as BoolParameter;
        parameter.Value = value;
      }
    }

    /// <summary>
    /// The setter only writes Value. The 0.0 to double.MaxValue limit from the constructor is the
    /// only range attached to this parameter.
    /// </summary>
    public double LeftZoomPadding
    {
      get
      {
        var parameter = this[KeyLeftZoomPadding] as DoubleParameter;

        return parameter.Value;
      }
      set
      {
        var parameter = this[KeyLeftZoomPadding] as DoubleParameter;
        parameter.Value = value;
      }
    }

    public double RightZoomPadding
    {
      get
      {
        var parameter = this[KeyRightZoomPadding] as DoubleParameter;

        return parameter.Value;
      }
      set
      {
        var parameter = this[KeyRightZoomPadding] as DoubleParameter;
        parameter.Value = value;
      }
    }

    public bool OverlayIsotopePredictions
    {
      get
      {
        var parameter = this[KeyOverlayIsotopePredictions] as BoolParameter;

        return parameter.Value;
      }
      set
      {
        var parameter = this[KeyOverlayIsotopePredictions] as BoolParameter;
        parameter.Value = value;
      }
    }

    public bool ShowFullMSMSSpectrum
    {
      get
      {
        var parameter = this[KeyShowFullMSMSSpectrum] as BoolParameter;

        return parameter.Value;
      }
      set
      {
        var parameter = this[KeyShowFullMSMSSpectrum] as BoolParameter;
        parameter.Value = value;
      }
    }

    public bool ShowMSMSPeakTable
    {
      get
      {
        var parameter = this[KeyShowMSMSPeakTable] as BoolParameter;

        return parameter.Value;
      }
      set
      {
        var parameter = this[KeyShowMSMSPeakTable] as BoolParameter;
        parameter.Value = value;
      }
    }

    /// <summary>
    /// A set built by the default constructor always has this parameter. For a set missing it,
    /// VGetParameter is the path that adds it.
    /// </summary>
    public bool ExcludeUnIdentifiedCompoundsDetails
    {
      get
      {
        var parameter = this[KeyExcludeUnIdentifiedCompoundsDetails] as BoolParameter;

        return parameter.Value;
      }
      set
      {
        var parameter = this[KeyExcludeUnIdentifiedCompoundsDetails] as BoolParameter;
        parameter.Value = value;
      }
    
    }

    public bool ShowLibrarySpectrum
    {
      get
      {
        var parameter = this[KeyShowLibrarySpectrum] as BoolParameter;

        return parameter.Value;
      }
      set
      {
        var parameter = this[KeyShowLibrarySpectrum] as BoolParameter;
        parameter.Value = value;
      }
    }

    public bool ShowDifferenceSpectrum
    {
      get
      {
        var parameter = this[KeyShowDifferenceSpectrum] as BoolParameter;

        return parameter.Value;
      }
      set
      {
        var parameter = this[KeyShowDifferenceSpectrum] as BoolParameter;
        parameter.Value = value;
      }
    }



    /// <summary>
    /// Differs from the standard preset by turning ShowZoomedInMSSpectrum off. The final refresh
    /// therefore marks both paddings and OverlayIsotopePredictions unreportable, even though
    /// OverlayIsotopePredictions itself stays true. OverlayCpdChroms is not written and keeps its
    /// current value.
    /// </summary>
    public void PresetSimpleSelections()
    {
      ShowCompoundTable = true;
      ShowCpdChroms = true;
      ShowFullMSSpectrum = true;
      ShowMSPeakTable = true;
      ShowPredictedIsotopeTable = false;
      ShowZoomedInMSSpectrum = false;
      OverlayIsotopePredictions = true;
      ShowFullMSMSSpectrum = true;
      ShowMSMSPeakTable = true;
      ShowUserChromatograms = false;
      ShowLibrarySpectrum = false;
      ShowDifferenceSpectrum = false;
      UpdateReportableFlags();
    }

    /// <summary>
    /// Writes the same values the constructor gives as defaults. No preset writes the sort options,
    /// the paddings or the exclusion switch.
    /// </summary>
    public void PresetStandardSelections()
    {
      ShowCompoundTable = true;
      ShowCpdChroms = true;
      OverlayCpdChroms = false;
      ShowFullMSSpectrum = true;
      ShowMSPeakTable = true;
      ShowPredictedIsotopeTable = false;
      ShowZoomedInMSSpectrum = true;
      OverlayIsotopePredictions = true;
      ShowFullMSMSSpectrum = true;
      ShowMSMSPeakTable = true;
      ShowUserChromatograms = false;
      ShowLibrarySpectrum = false;
      ShowDifferenceSpectrum = false;
      UpdateReportableFlags();
    }

    /// <summary>
    /// Adds ShowPredictedIsotopeTable and ShowUserChromatograms to the standard choices.
    /// ShowLibrarySpectrum and ShowDifferenceSpectrum are not written, so they keep whatever the
    /// set held before.
    /// </summary>
    public void PresetDetailedSelections()
    {
      ShowCompoundTable = true;
      ShowCpdChroms = true;
      OverlayCpdChroms = false;
      ShowFullMSSpectrum = true;
      ShowMSPeakTable = true;
      ShowPredictedIsotopeTable = true;
      ShowZoomedInMSSpectrum = true;
      OverlayIsotopePredictions = true;
      ShowFullMSMSSpectrum = true;
      ShowMSMSPeakTable = true;
      ShowUserChromatograms = true;
      UpdateReportableFlags();
    }
  }
}
