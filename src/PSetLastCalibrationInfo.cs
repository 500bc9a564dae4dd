using System;
using System.Linq;

namespace Agilent.MassSpectrometry.DataAnalysis
{
  #region PSetLastCalibrationInfo
    /// <summary>
    /// Object for PSetLastCalibrationInfo.
    /// This object is used to record the information used by the last time the user did peak selection then recalibration using the selected peaks as reference.
    /// By having this object as part of the program state, we can preserve the setting between sessions.
    /// </summary>
    [Serializable]
    public class PSetLastCalibrationInfo : ParameterSet, IPSetLastCalibrationInfo
    {
      #region declaration
      private readonly int m_version;
      #endregion

    /// <summary>
    /// Key for this featured parameter.
    /// </summary>
    public static readonly string KeyLastUsedReferenceMassFilename = "LastUsedReferenceMassFilename";

    public static readonly string KeyLastUsedToleranceValue = "LastUsedToleranceValue";
    public static readonly string KeyUseHighlightedPeaks = "UseHighlightedPeaks";
    public static readonly string KeySelectedRanges = "SelectedRanges";
    public static readonly string KeyLastUsedReferenceMassList = "LastUsedRefMassList";
    public static readonly string KeyUseReferenceMassList = "UseRefMassList";
    #region ctor/init

    /// <summary>
    /// Constructor.
    /// </summary>
    public PSetLastCalibrationInfo()
    {
      StringParameter filename = new StringParameter();
      // Each parameter is fetched back after SetParameter and configured through that returned
      // reference, so the settings land on the instance the set actually holds.
      SetParameter(KeyLastUsedReferenceMassFilename, filename);
      filename = GetParameter(KeyLastUsedReferenceMassFilename) as StringParameter;
      filename.Value = string.Empty;
      filename.DefaultValue = string.Empty;

      StringParameter massList = new StringParameter();
      SetParameter(KeyLastUsedReferenceMassList, massList);
      massList = GetParameter(KeyLastUsedReferenceMassList) as StringParameter;
      massList.Value = string.Empty;
      massList.DefaultValue = string.Empty;

      // The tolerance starts at 50.0 for both value and default.
      DoubleParameter toleranceValue = new DoubleParameter(50.0, 50.0);
      SetParameter(KeyLastUsedToleranceValue, toleranceValue);
      toleranceValue = GetParameter(KeyLastUsedToleranceValue) as DoubleParameter;
      // Tolerance limits are 1 to 1000. How each bound is enforced depends on the LimitType
      // arguments.
      DoubleParameterLimit toleranceValueLimit = new DoubleParameterLimit(1, 1000, LimitType.Low, LimitType.Low);
      toleranceValue.SetLimits(toleranceValueLimit);
      toleranceValue.DisplayName =  Resources.PSetLastCalibrationInfo_Tolerance;

      BoolParameter useHighlightedPeaks = new BoolParameter();
      SetParameter(KeyUseHighlightedPeaks, useHighlightedPeaks);
      useHighlightedPeaks = GetParameter(KeyUseHighlightedPeaks) as BoolParameter;
      useHighlightedPeaks.Value = false;
      useHighlightedPeaks.DefaultValue = false;

      RangeCollectionParameter selectedRanges = new RangeCollectionParameter();
      SetParameter(KeySelectedRanges, selectedRanges);
      selectedRanges = GetParameter(KeySelectedRanges) as RangeCollectionParameter;
      // Range values are converted using display settings, with floating-point m/z values.
      selectedRanges.ConversionSupport = ConversionSupport.UseDisplay;
      RangeCollection ranges = selectedRanges.Value;
      ranges.DataValueType = DataValueType.ValueFloat;
      ranges.DataUnit = DataUnit.MassPerCharge;
      // The value and the default are configured separately. Only the default gets precision
      // settings, with 1 digit and exact-value display.
      RangeCollection defaultRange = selectedRanges.DefaultValue;
      defaultRange.DataValueType = DataValueType.ValueFloat;
      defaultRange.DataUnit = DataUnit.MassPerCharge;
      defaultRange.PrecisionDigits = 1;
      defaultRange.PrecisionType = DisplayPrecisionType.UseExactValue;
      // Range starts are limited to 0 to 100000.
      DoubleParameterLimit limitStart = new DoubleParameterLimit(0.0, 100000.0, LimitType.High, LimitType.Low);
      // The stop limit is 0 to 0 with no limit type on either side, so the stop of a range is not
      // checked.
      DoubleParameterLimit limitStop = new DoubleParameterLimit(0.0, 0.0, LimitType.None, LimitType.None); // Enforce Stop is ignored requirement
      RangeCollectionParameterLimit limit = new RangeCollectionParameterLimit(limitStart, limitStop);
      selectedRanges.SetLimits(limit);

      BoolParameter useReferenceMassList = new BoolParameter();
      SetParameter(KeyUseReferenceMassList, useReferenceMassList);
      useReferenceMassList = GetParameter(KeyUseReferenceMassList) as BoolParameter;
      // Unlike the highlighted-peaks flag, this flag defaults to true, so a fresh set recalibrates
      // against the reference mass list.
      useReferenceMassList.Value = true;
      useReferenceMassList.DefaultValue = true;

    }

    /// <summary>
    /// Copy constructor.
    /// </summary>
    /// <param name="source"></param>
    public PSetLastCalibrationInfo(PSetLastCalibrationInfo source) : base(source)
    {
    }

    /// <summary>
    /// Create a new instance.
    /// </summary>
    /// <returns></returns>
    protected override IParameter MakeClone()
    {
      return new PSetLastCalibrationInfo(this);
    }
    #endregion

    #region

    /// <summary>
    /// The result of base validation is also stored in IsValid, so callers can read the outcome
    /// later without validating again.
    /// </summary>
    public override bool Validate()
    {
      // Validation locks on the instance itself. Any other code that locks the same object will
      // contend with it.
      lock (this)
      {
        bool isValid = base.Validate();
        IsValid = isValid;
        return isValid;
      }
    }

    #endregion

    #region Clone
    /// <summary>
    /// Clone.
    /// </summary>
    /// <returns></returns>
    public IPSetLastCalibrationInfo Clone()
    {
      // If MakeClone were overridden to return a type that does not implement
      // IPSetLastCalibrationInfo, this cast would return null.
      return MakeClone() as IPSetLastCalibrationInfo;
    }
    #endregion

    #region Equals
    /// <summary>
    /// Test two instances of the parameter set for equality.
    /// Two instances are considered to be equal if:
    ///   1. Both are null
    ///   2. The classes of the instances are equal
    ///   3. All children are of equal value
    /// </summary>
    /// <param name="other"></param>
    /// <returns></returns>
    public bool Equals(IPSetLastCalibrationInfo other)
    {
      return base.Equals(other);
    }
    #endregion


    #region properties

    /// <summary>
    /// Set the field that controls the usage of highlighted peaks
    /// To recalibrate the data.
    /// </summary>
    public bool UseHighlightedPeaks
    {
      get
      {
        // Every accessor casts the indexer result without a null check. A missing key or a
        // parameter of a different type throws NullReferenceException.
        IBoolParameter param = this[KeyUseHighlightedPeaks] as IBoolParameter;
        return param.Value;
      }
      set
      {
        IBoolParameter param = this[KeyUseHighlightedPeaks] as IBoolParameter;
        param.Value = value;
      }
    }

    /// <summary>
    /// Get and set the latest recalibration tolerance value.
    /// </summary>
    public double LastUsedToleranceValue
    {
      get
      {
        IDoubleParameter param = this[KeyLastUsedToleranceValue] as IDoubleParameter;
        return param.Value;
      }
      set
      {
        IDoubleParameter param = this[KeyLastUsedToleranceValue] as IDoubleParameter;
        // Whether an out-of-range tolerance is rejected or clamped is decided by the parameter and
        // the limits set in the constructor.
        param.Value = value;
      }
    }

    /// <summary>
    /// Get and set the filename of the last user reference mass list used as the reference for calibration in the peak selection and recalibration dialog.
    /// </summary>
    /// <string>The last ser reference mass list filename.</string>>
    public string LastUsedReferenceMassFilename
    {
      get
      {
        IStringParameter param = this[KeyLastUsedReferenceMassFilename] as IStringParameter;
        return param.Value;
      }
      set
      {
        IStringParameter param = this[KeyLastUsedReferenceMassFilename] as IStringParameter;
        param.Value = value;
      }
    }

    /// <summary>
    /// Get and set the contents of the last user reference mass list file that was used in the peak selection and recalibration dialog.
    /// </summary>
    /// <string>The last user reference mass list contents.</string>
    public string LastUsedReferenceMassList
    {
      get
      {
        IStringParameter param = this[KeyLastUsedReferenceMassList] as IStringParameter;
        return param.Value;
      }
      set
      {
        IStringParameter param = this[KeyLastUsedReferenceMassList] as IStringParameter;
        // This holds the file contents, not the filename. The two are stored independently and
        // nothing here keeps them consistent.
        param.Value = value;
      }
    }

    /// <summary>
    /// Get and set the selected over ranges from the peak picker.
    /// </summary>
    public RangeCollection SelectedRanges
    {
      get
      {
        IRangeCollectionParameter param = this[KeySelectedRanges] as IRangeCollectionParameter;
        return param.Value;
      }
      set
      {
        IRangeCollectionParameter param = this[KeySelectedRanges] as IRangeCollectionParameter;
        // The assigned collection replaces the value as a whole. Unit and type settings made in
        // the constructor may not carry over to it.
        param.Value = value;
      }
    }

    /// <summary>
    /// Set the field that controls the usage of reference mass list
    /// when recalibrating the data.
    /// </summary>
    public bool UseReferenceMassList
    {
      get
      {
        IBoolParameter param = this[KeyUseReferenceMassList] as IBoolParameter;
        return param.Value;
      }
      set
      {
        IBoolParameter param = this[KeyUseReferenceMassList] as IBoolParameter;
        param.Value = value;
      }
    }

    #endregion

   }
  #endregion
}
