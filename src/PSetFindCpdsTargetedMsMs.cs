/*
 * Holds the targeted MS/MS compound-finding settings as eight named parameters in a ParameterSet,
 * each read and written through a property cast to its parameter interface. The default
 * constructor creates six of them through private Create helpers and the compound-limit pair
 * inline, then sets reportable flags. VGetParameter reuses those same six helpers to add any of
 * them missing from a set on lookup, so the defaults in each helper serve both paths.
 * VUpdateReportableFlags runs after construction, copying and Validate. It picks which of the
 * limit pair is reportable and whether the per-CE option is.
 */
using System;

using System.Security.Permissions;
using Agilent.MassSpectrometry.DataAnalysis;


#pragma warning disable 1591

namespace Agilent.MassSpectrometry.DataAnalysis
{
  [Serializable]
  public class PSetFindCpdsTargetedMsMs : ParameterSet, IPSetFindCpdsTargetedMsMs
  {
    readonly int m_version;

//---PUBLIC CONSTANTS---
// ReSharper disable InconsistentNaming
    public static readonly string KeyLimitCompounds = "LimitNoOfCompounds";
    public static readonly string KeyMaxCompounds = "MaxNoOfCompounds";
    public static readonly string KeyExtractMsMsChrom = "ExtractMsMsChromatogram";
    public static readonly string KeyExtractMsMsSpec = "ExtractMsMsSpectrum";
    public static readonly string KeyExtractMSSpec = "ExtractMsSpectrum";
    public static readonly string KeyMaximumChromPeakWidth = "MaximumChromPeakWidth";
    public static readonly string KeyExtractMsMsSpectrumPerCE = "ExtractMsMsSpectrumPerCE";
    public static readonly string KeyGenerateLibrarySpectra = "GenerateLibrarySpectra";

// ReSharper restore InconsistentNaming

//---CTORs---
    public PSetFindCpdsTargetedMsMs()
    {
      CreateMaxChromPeakWidthParam();
     
      //These are necessary because the resodtaplanting and param editor don't seem to work when there are only 
      //clones --- userr defined parameter types - so put some generic types into the parameters.
      BoolParameter param = new BoolParameter(false);
      // Like the other parameters, the switch is stored first and then configured on the instance
      // GetParameter returns.
      base.SetParameter(PSetFindCpdsTargetedMsMs.KeyLimitCompounds, param);
      param = this.GetParameter(PSetFindCpdsTargetedMsMs.KeyLimitCompounds) as BoolParameter;
      param.Value = false;
      param.DefaultValue = false;
      param.DisplayName = Resources.PSetFindCpdsTargetedMSMS_LimitToLargest;

      LongParameter lparam = new LongParameter(50, 50, DataValueType.Unknown, DataUnit.Other, DisplayPrecisionType.Low, 0);
      // ConversionSupport.Never is set before storing here, while the other parameters set it on
      // the instance read back.
      lparam.ConversionSupport = ConversionSupport.Never;
      base.SetParameter(PSetFindCpdsTargetedMsMs.KeyMaxCompounds, lparam);
      lparam = this.GetParameter(PSetFindCpdsTargetedMsMs.KeyMaxCompounds) as LongParameter;
      // The lower bound is 1, inclusive, so a maximum of zero compounds falls outside the limit.
      // The upper side is LimitType.None, with 0 passed as its value.
      LongParameterLimit limit = new LongParameterLimit(1, 0, LimitType.Inclusive, LimitType.None);
      lparam.SetLimits(limit);
      lparam.DisplayName = Resources.PSetFindCpdsTargetedMSMS_MaxCpds;

      CreateMsMSChromParam();
      CreateMsMsSpecParam();
      CreateMsSpecParam();
      CreateExtractMsMsSpectrumPerCEParameter();
      CreateGenerateLibrarySpectraParameter();
      // This is a virtual call from the constructor, so an override in a derived class runs before
      // that class's own constructor body.
      VUpdateReportableFlags();
    }
    /// <summary>
    /// Receives its parameters from source through the base constructor and recomputes reportable
    /// flags from them without recreating defaults.
    /// </summary>
    public PSetFindCpdsTargetedMsMs(PSetFindCpdsTargetedMsMs source)
      : base(source)
    {
      VUpdateReportableFlags();
    }

    #region IPSetFindCpdsTargetedMsMs Members

    /// <summary>
    /// MakeClone returns this class through the copy constructor, so the interface cast succeeds.
    /// </summary>
    public IPSetFindCpdsTargetedMsMs Clone()
    {
      return this.MakeClone() as IPSetFindCpdsTargetedMsMs;
    }

    public bool Equals(IPSetFindCpdsTargetedMsMs other)
    {
      return base.Equals(other);
    }

    #endregion
    /// <summary>
    /// These properties cast to parameter interfaces. A stored parameter of another kind makes the
    /// cast null, and the access then throws NullReferenceException.
    /// </summary>
    public bool LimitCompounds
    {
      get
      {
        IBoolParameter param = this[KeyLimitCompounds] as IBoolParameter;

        return param.Value;
      }

      set
      {
        IBoolParameter param = this[KeyLimitCompounds] as IBoolParameter;
        param.Value = value;
      }
    }

    /// <summary>
    /// This value is only marked reportable while LimitCompounds is true.
    /// </summary>
    public long MaxCompounds
    {
      get
      {
        ILongParameter param = this[KeyMaxCompounds] as ILongParameter;

        return param.Value;
      }

      set
      {
        ILongParameter param = this[KeyMaxCompounds] as ILongParameter;
        param.Value = value;
      }
    }

    public bool ExtractMsMsChromatogram
    {
      get
      {
        var parameter = this[KeyExtractMsMsChrom] as IBoolParameter;

        return parameter.Value;
      }
      set
      {
        var parameter = this[KeyExtractMsMsChrom] as IBoolParameter;
        parameter.Value = value;
      }
    }

    /// <summary>
    /// Its value decides, at the next flag refresh, whether the per-CE option is marked reportable.
    /// </summary>
    public bool ExtractMsMsSpectrum
    {
      get
      {
        var parameter = this[KeyExtractMsMsSpec] as IBoolParameter;

        return parameter.Value;
      }
      set
      {
        var parameter = this[KeyExtractMsMsSpec] as IBoolParameter;
        parameter.Value = value;
      }
    }

    public bool ExtractMsSpectrum
    {
      get
      {
        var parameter = this[KeyExtractMSSpec] as IBoolParameter;

        return parameter.Value;
      }
      set
      {
        var parameter = this[KeyExtractMSSpec] as IBoolParameter;
        parameter.Value = value;
      }
    }

    /// <summary>
    /// The maximum width of a chromatographic peak (in minutes) that may be used in 
    /// identifying a compound or reporting a result.
    /// The value entered will be treated as a peak width at half the peak height. 
    /// </summary>
    public double MaximumChromPeakWidth
    {
      get
      {
        IDoubleParameter prm = this[KeyMaximumChromPeakWidth] as IDoubleParameter;

        return prm.Value;
      }

      set
      {
        IDoubleParameter prm =this[KeyMaximumChromPeakWidth] as IDoubleParameter;
        prm.Value = value;
      }
    }

    /// <summary>
    /// An indicator showing if MSMS spectra should be extracted for each CE
    /// </summary>
    public bool ExtractMsMsSpectrumPerCE
    {
      get
      {
        var parameter = this[KeyExtractMsMsSpectrumPerCE] as IBoolParameter;

        return parameter.Value;
      }

      set
      {
        var parameter = this[KeyExtractMsMsSpectrumPerCE] as IBoolParameter;
        parameter.Value = value;
      }

    }

    /// <summary>
    /// An indicator showing if spectra just extracted should be acummulated to create library spectra
    /// </summary>
    public bool GenerateLibrarySpectra
    {
      get
      {
        var parameter = this[KeyGenerateLibrarySpectra] as IBoolParameter;

        return parameter.Value;
      }

      set
      {
        var parameter = this[KeyGenerateLibrarySpectra] as IBoolParameter;
        parameter.Value = value;
      }

    }

    #region VIRTUAL
    //---INHERITED VIRTUAL METHODS---
    protected override IParameter MakeClone()
    {
      return new PSetFindCpdsTargetedMsMs(this);
    }

    public override bool Validate()
    {
      // Base validation, the IsValid update and the flag refresh run together under a lock on this
      // instance. Flags are refreshed even when validation fails.
      lock (this)
      {
        bool validateResult = base.Validate();

        this.IsValid = validateResult;

        this.VUpdateReportableFlags();

        return validateResult;
      }
    }

    //---VIRTUAL METHODS---
    protected virtual void VUpdateReportableFlags()
    {
      //Set LimitCompounds KeyMaxCompounds
      if (this.LimitCompounds == true)
      {
        // With limiting on, the maximum is marked reportable and the switch is not. With it off,
        // the switch is marked and the unused maximum is not. Example: LimitCompounds true with
        // MaxCompounds 50 leaves only MaxCompounds reportable.
        this[KeyLimitCompounds].IsReportable = false;
        this[KeyMaxCompounds].IsReportable = true;
      }
      else
      {
        this[KeyLimitCompounds].IsReportable = true;
        this[KeyMaxCompounds].IsReportable = false;
      }
      //Set Extraction Flags
      this[KeyExtractMsMsChrom].IsReportable = true;
      this[KeyExtractMsMsSpec].IsReportable = true;
      this[KeyExtractMSSpec].IsReportable = true;

      this[KeyMaximumChromPeakWidth].IsReportable = true;

      // Per-CE extraction is only reported while MS/MS spectra are extracted. The
      // GenerateLibrarySpectra flag is not set here.
      if(ExtractMsMsSpectrum)
      {
        this[KeyExtractMsMsSpectrumPerCE].IsReportable = true;
      }
      else
      {
        this[KeyExtractMsMsSpectrumPerCE].IsReportable = false;
      }
    }

    /// <summary>
    /// Six of the eight keys are created with their helper's defaults when missing. LimitCompounds
    /// and MaxCompounds have no such fallback. Every key then goes to the base lookup.
    /// </summary>
    protected override IParameter VGetParameter(string key)
    {
      if(key == KeyExtractMsMsChrom)
      {
        if(this.ContainsKey(key) == false)
          CreateMsMSChromParam();
      }
      else if(key == KeyExtractMsMsSpec)
      {
        if(this.ContainsKey(key) == false)
          CreateMsMsSpecParam();
      }
      else if(key == KeyExtractMSSpec)
      {
        if (this.ContainsKey(key) == false)
          CreateMsSpecParam();
      }
      else if (key == KeyMaximumChromPeakWidth)
      {
        if (this.ContainsKey(key) == false)
          CreateMaxChromPeakWidthParam();
      }
      else if (key == KeyExtractMsMsSpectrumPerCE)
      {
        if (this.ContainsKey(key) == false)
          CreateExtractMsMsSpectrumPerCEParameter();
      }
      else if (key == KeyGenerateLibrarySpectra)
      {
        if (this.ContainsKey(key) == false)
          CreateGenerateLibrarySpectraParameter();
      }
       
      return base.VGetParameter(key);
    }
    #endregion

    /// <summary>
    /// Each helper stores a fresh parameter under its key and configures the instance read back.
    /// The constructor and VGetParameter share the helpers, so defaults change in one place.
    /// </summary>
    private void CreateMsMSChromParam()
    {
      var parameter = new BoolParameter(true);
      SetParameter(KeyExtractMsMsChrom, parameter);
      parameter = GetParameter(KeyExtractMsMsChrom) as BoolParameter;
      parameter.Value = true;
      parameter.DefaultValue = true;
      parameter.DisplayName = Resources.PSetFindCpdsTargetedMSMS_ExtractMSMSChrom;
    }

    private void CreateMsMsSpecParam()
    {
      var parameter = new BoolParameter(true);
      SetParameter(KeyExtractMsMsSpec, parameter);
      parameter = GetParameter(KeyExtractMsMsSpec) as BoolParameter;
      parameter.Value = true;
      parameter.DefaultValue = true;
      parameter.DisplayName = Resources.PSetFindCpdsTargetedMSMS_ExtractMSMSSpec;
    }

    private void CreateMsSpecParam()
    {
      var parameter = new BoolParameter(false);
      SetParameter(KeyExtractMSSpec, parameter);
      parameter = GetParameter(KeyExtractMSSpec) as BoolParameter;
      parameter.Value = false;
      parameter.DefaultValue = false;
      parameter.DisplayName = Resources.PSetFindCpdsTargetedMSMS_ExtractMSSpec;
    }

    private void CreateMaxChromPeakWidthParam()
    {
      var dblPrm = new DoubleParameter(0.25, 0.25, DataValueType.Unknown, DataUnit.Other, DisplayPrecisionType.Low, 2); // set the max chrom peak width off the bat to 0.25
      dblPrm.ConversionSupport = ConversionSupport.Never;
      
      SetParameter(KeyMaximumChromPeakWidth, dblPrm);
      dblPrm = GetParameter(KeyMaximumChromPeakWidth) as DoubleParameter;
      // The lower bound of 0.0 is exclusive and the upper side is LimitType.None, so any width
      // above zero is inside the limit and 0.0 itself is not.
      DoubleParameterLimit limit = new DoubleParameterLimit(0.0, 0.0, LimitType.Exclusive, LimitType.None);
      dblPrm.SetLimits(limit);
     
      
      dblPrm.DisplayName = Resources. PSetFindCpdsTargetedMSMS_MaxChromPeakWidth;
    }

    private void CreateExtractMsMsSpectrumPerCEParameter()
    {
      var parameter = new BoolParameter();
      SetParameter(KeyExtractMsMsSpectrumPerCE, parameter);
      parameter = GetParameter(KeyExtractMsMsSpectrumPerCE) as BoolParameter;
      // DefaultValue is set before Value here, the reverse of the other helpers, and both are
      // true.
      parameter.DefaultValue = true;
      parameter.Value = true;
      parameter.DisplayName = Resources.PSetFindCpdsTargetedMsMs_ExtractMsMsSpectrumPerCE;
    }

    private void CreateGenerateLibrarySpectraParameter()
    {
      var parameter = new BoolParameter();
      SetParameter(KeyGenerateLibrarySpectra, parameter);
      parameter = GetParameter(KeyGenerateLibrarySpectra) as BoolParameter;
      // Library spectrum generation starts off, both as default and as value.
      parameter.DefaultValue = false;
      parameter.Value = false;
      parameter.DisplayName = Resources.PSetFindCpdsTargetedMsMs_GenerateLibrarySpectra;
    }
  }
}

#pragma warning restore 1591
