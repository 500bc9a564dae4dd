using System.Diagnostics.CodeAnalysis;
using Agilent.MassSpectrometry.DataAnalysis;
using System;
using System.Security;

namespace Agilent.MassSpectrometry.DataAnalysis
{
  /// <summary>
  /// Defines the settings used for peptide deconvolution.
  /// </summary>
  /// <threadsafety static="true" instance="false"/>
  [Serializable]
  [SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix")]
  public class PSetPeptideDeconvolution
    : ParameterSet,
      IPSetPeptideDeconvolution
  {
    private readonly int m_version = 0;

    /// <summary>
    /// Key for <see cref="IncludeMS1OnlyFeatures"/>.
    /// </summary>
    public const string KeyIncludeMS1OnlyFeatures = "IncludeMS1OnlyFeatures";

    /// <summary>
    /// Key for <see cref="MSMSDataIsolationWidth"/>.
    /// </summary>
    public const string KeyMSMSDataIsolationWidth = "MSMSDataIsolationWidth";

    /// <summary>
    /// Key for <see cref="UseAbsoluteAbundanceFilter"/>.
    /// </summary>
    public const string KeyUseAbsoluteAbundanceFilter = "UseAbsoluteAbundanceFilter";

    /// <summary>
    /// Key for <see cref="AbsoluteAbundanceFilter"/>.
    /// </summary>
    public const string KeyAbsoluteAbundanceFilter = "AbsoluteAbundanceFilter";

    /// <summary>
    /// Key for <see cref="RelativeAbundanceFilter"/>.
    /// </summary>
    public const string KeyRelativeAbundanceFilter = "RelativeAbundanceFilter";

    /// <summary>
    /// Default constructor.
    /// </summary>
    public PSetPeptideDeconvolution()
    {
      BoolParameter booleanParameter = new BoolParameter();
      SetParameter(KeyIncludeMS1OnlyFeatures, booleanParameter);
      booleanParameter = this.GetParameter(KeyIncludeMS1OnlyFeatures) as BoolParameter;
      // Default and value are both false, so MS1-only features are left out unless enabled.
      booleanParameter.DefaultValue = false;
      booleanParameter.Value = false;
      booleanParameter.DisplayName = Resources.PSetPeptideDeconvolution_IncludeMS1OnlyFeatures;

      // The other four parameters are built by the same helpers that VGetParameter uses, so a new
      // set and a lazily completed old one get identical settings.
      CreateMSMSDataIsolationWidth();
      CreateUseAbsoluteAbundanceFilter();
      CreateAbsoluteAbundanceFilter();
      CreateRelativeAbundanceFilter();

      UpdateReportableFlags();
    }

    /// <summary>
    /// Copy constructor.
    /// </summary>
    public PSetPeptideDeconvolution(PSetPeptideDeconvolution source)
      : base(source)
    {
      UpdateReportableFlags();
    }


    /// <summary>
    /// Indicates whether MS1 only features should be included in the results.
    /// </summary>
    public bool IncludeMS1OnlyFeatures
    {
      get
      {
        IBoolParameter boolParameter = this[KeyIncludeMS1OnlyFeatures] as IBoolParameter;
        return boolParameter.Value;
      }
      set
      {
        IBoolParameter boolParameter = this[KeyIncludeMS1OnlyFeatures] as IBoolParameter;
        boolParameter.Value = value;
      }
    }

    /// <summary>
    /// Gets or sets the MSMSData Isolation Width property.
    /// </summary>
    public DataIsolationWidth MSMSDataIsolationWidth
    {
      get
      {
        EnumParameter<DataIsolationWidth> enumParameter = this[KeyMSMSDataIsolationWidth] as EnumParameter<DataIsolationWidth>;
        return enumParameter.Value;
      }
      set
      {
        EnumParameter<DataIsolationWidth> enumParameter = this[KeyMSMSDataIsolationWidth] as EnumParameter<DataIsolationWidth>;
        enumParameter.Value = value;
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether to use the absolute abundance filter.
    /// </summary>
    public bool UseAbsoluteAbundanceFilter
    {
      get
      {
        IBoolParameter boolParameter = this[KeyUseAbsoluteAbundanceFilter] as IBoolParameter;
        return boolParameter.Value;
      }
      set
      {
        IBoolParameter boolParameter = this[KeyUseAbsoluteAbundanceFilter] as IBoolParameter;
        boolParameter.Value = value;
      }
    }

    /// <summary>
    /// Gets or sets the absolute abundance filter.
    /// </summary>
    /// <value>The absolute abundance filter.</value>
    public double AbsoluteAbundanceFilter
    {
      get
      {
        IDoubleParameter doubleParameter = this[KeyAbsoluteAbundanceFilter] as IDoubleParameter;
        return doubleParameter.Value;
      }
      set
      {
        IDoubleParameter doubleParameter = this[KeyAbsoluteAbundanceFilter] as IDoubleParameter;
        doubleParameter.Value = value;
      }
    }

    /// <summary>
    /// Gets or sets the relative abundance filter percentage.
    /// </summary>
    public double RelativeAbundanceFilter
    {
      get
      {
        IDoubleParameter doubleParameter = this[KeyRelativeAbundanceFilter] as IDoubleParameter;
        return doubleParameter.Value;
      }
      set
      {
        IDoubleParameter doubleParameter = this[KeyRelativeAbundanceFilter] as IDoubleParameter;
        doubleParameter.Value = value;
      }
    }

    #region ParameterSet

    /// <summary>
    /// Creates a copy of the set.
    /// </summary>
    /// <returns>New ParameterSet is a copy of the set.</returns>
    protected override IParameter MakeClone()
    {
      return new PSetPeptideDeconvolution(this);
    }

    #endregion ParameterSet

    #region IParameter

    /// <summary>
    /// Perform consistency checking on the set.
    /// </summary>
    /// <returns>True if the set is valid; false if the set is invalid.</returns>
    public override bool Validate()
    {
      lock (this)
      {
        bool valid = base.Validate();
        base.IsValid = valid;
        return valid;
      }
    }
    #endregion IParameter

    #region Private Implementation

    private void UpdateReportableFlags()
    {
      this[KeyIncludeMS1OnlyFeatures].IsReportable = true;
      this[KeyMSMSDataIsolationWidth].IsReportable = true;
      this[KeyUseAbsoluteAbundanceFilter].IsReportable = true;
      this[KeyAbsoluteAbundanceFilter].IsReportable = true;
      this[KeyRelativeAbundanceFilter].IsReportable = true;
    }

    /// <summary>
    /// Backwards compatibility: the following parameters were added after a release,
    /// so they might not yet exist in the deserialized set; such parameters will have to be lazy-created when referenced.
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    protected override IParameter VGetParameter(string key)
    {
      if (key == KeyMSMSDataIsolationWidth)
      {
        if (!this.ContainsKey(key))
        {
          CreateMSMSDataIsolationWidth();
        }
      }
      else if (key == KeyUseAbsoluteAbundanceFilter)
      {
        if (!this.ContainsKey(key))
        {
          CreateUseAbsoluteAbundanceFilter();
        }
      }
      else if (key == KeyAbsoluteAbundanceFilter)
      {
        if (!this.ContainsKey(key))
        {
          CreateAbsoluteAbundanceFilter();
        }
      }
      else if (key == KeyRelativeAbundanceFilter)
      {
        if (!this.ContainsKey(key))
        {
          CreateRelativeAbundanceFilter();
        }
      }
      // By this point the parameter is present, so the base lookup finds it.
      return base.VGetParameter(key);
    }

    #endregion Private Implementation

    #region IPSetPeptideDeconvolution Members

    /// <summary>
    /// Returns a typed copy of this paramterset.
    /// Returns new instance that is a copy of this instance.
    /// </summary>
    /// <returns>New instance that is a copy of this instance.</returns>
    /// <remarks>This is a (CLS-Compliant) adaptor to the ICloneable() member.</remarks>
    public IPSetPeptideDeconvolution Clone()
    {
      return this.MakeClone() as IPSetPeptideDeconvolution;
    }


    /// <summary>
    /// Finds out if the other object is equal to this one.
    /// </summary>
    public bool Equals(IPSetPeptideDeconvolution other)
    {
      return base.Equals(other);
    }

    #endregion

    private void CreateMSMSDataIsolationWidth()
    {
      EnumParameter<DataIsolationWidth> enumParameter = new EnumParameter<DataIsolationWidth>();
      SetParameter(KeyMSMSDataIsolationWidth, enumParameter);
      enumParameter = this.GetParameter(KeyMSMSDataIsolationWidth) as EnumParameter<DataIsolationWidth>;
      enumParameter.ValueChoices = new DataIsolationWidth[] { DataIsolationWidth.Narrow, DataIsolationWidth.Medium, DataIsolationWidth.Wide };
      // Only Narrow, Medium and Wide may be stored. Narrow is the default.
      enumParameter.RestrictValueToChoices = true;
      enumParameter.DefaultValue = DataIsolationWidth.Narrow;
      enumParameter.Value = DataIsolationWidth.Narrow;
      enumParameter.DisplayName = Resources.PSetPeptideDeconvolution_MSMSDataIsolationWidth;
    }

    private void CreateUseAbsoluteAbundanceFilter()
    {
      // The absolute filter is on by default, so a set missing this key behaves as filtering.
      BoolParameter booleanParameter = new BoolParameter(true);
      SetParameter(KeyUseAbsoluteAbundanceFilter, booleanParameter);
      booleanParameter = this.GetParameter(KeyUseAbsoluteAbundanceFilter) as BoolParameter;
      booleanParameter.Value = true;
      booleanParameter.DefaultValue = true;
      booleanParameter.DisplayName = Resources.PSetPeptideDeconvolution_UseAbsoluteAbundanceFilter;
    }

    private void CreateAbsoluteAbundanceFilter()
    {
      // Default and starting value are 1000. Unit conversion is off, and the limits run from 0 to
      // 100,000,000 inclusive.
      DoubleParameter doubleParameter = new DoubleParameter(1000.0, 1000.0);
      SetParameter(KeyAbsoluteAbundanceFilter, doubleParameter);
      doubleParameter = this.GetParameter(KeyAbsoluteAbundanceFilter) as DoubleParameter;
      doubleParameter.ConversionSupport = ConversionSupport.None;
      DoubleParameterLimit doubleParameterLimit = new DoubleParameterLimit(0.0, 100000000.0, LimitType.InclusiveLimit, LimitType.InclusiveLimit);
      doubleParameter.SetLimits(doubleParameterLimit);
      doubleParameter.DisplayName = Resources.PSetPeptideDeconvolution_AbsoluteAbundanceFilter;
    }

    private void CreateRelativeAbundanceFilter()
    {
      // Percent value with default 10, kept from 0 to 100 inclusive; conversion is off so the
      // number is always the percent itself.
      DoubleParameter doubleParameter = new DoubleParameter(10.0, 10.0, DataValueType.Percent, DataUnit.Percent);
      SetParameter(KeyRelativeAbundanceFilter, doubleParameter);
      doubleParameter = this.GetParameter(KeyRelativeAbundanceFilter) as DoubleParameter;
      doubleParameter.ConversionSupport = ConversionSupport.None;
      DoubleParameterLimit doubleParameterLimit = new DoubleParameterLimit(0.0, 100.0, LimitType.InclusiveLimit, LimitType.InclusiveLimit);
      doubleParameter.SetLimits(doubleParameterLimit);
      doubleParameter.DisplayName = Resources.PSetPeptideDeconvolution_RelativeAbundanceFilter;
    }
  }
}
