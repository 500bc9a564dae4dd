using System.Diagnostics.CodeAnalysis;
using Agilent.MassSpectrometry.DataAnalysis;
using System;
using System.Security;

namespace Agilent.MassSpectrometry.DataAnalysis
{
  /// <summary>
  /// Configures a reporting scheme and parameters, according to which a report is to be generated upon completion of a batch component.
  /// </summary>
  /// <threadsafety static="true" instance="false"/>
  [Serializable]
  [SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix")]
  public class PSetReportingType
    : ParameterSet,
      IPSetReportingType
  {
    /// <summary>
    /// Key for <see cref="Engine"/>.
    /// </summary>
    public const string KeyEngine = "Engine";

    /// <summary>
    /// Key for Application Configuration parameter that, if specified, overrides <see cref="Engine"/> default.
    /// </summary>
    public const string ReportTemplateEngineKey = "DefaultReportTemplateEngine";

    /// <summary>
    /// The DefaultReportTemplateEngine, if not set in app.config, defaults to InfoPath.
    /// </summary>
    public const ReportTemplateEngine DefaultReportTemplateEngine = ReportTemplateEngine.InfoPath;

    private readonly int m_version = 0;

    /// <summary>
    /// Read once per process by the static constructor; changing the config setting later does not
    /// change new sets.
    /// </summary>
    static protected ReportTemplateEngine s_engineDefault;

    static PSetReportingType()
    {
      // The config setting overrides the built-in InfoPath default; without the setting, InfoPath
      // is used.
      s_engineDefault = BaseUtilities.GetAppConfigSetting<ReportTemplateEngine>(ReportTemplateEngineKey, DefaultReportTemplateEngine);
    }

    /// <summary>
    /// Default constructor.  Initialized with select domain parameters, and their default values.
    /// </summary>
    public PSetReportingType()
    {
      EnumParameter<ReportTemplateEngine> enumParam = new EnumParameter<ReportTemplateEngine>();
      SetParameter(KeyEngine, enumParam);
      enumParam = this.GetParameter(KeyEngine) as EnumParameter<ReportTemplateEngine>;

      // None, PdfReport and InfoPath are offered. The value is not limited to these choices.
      enumParam.ValueChoices = new ReportTemplateEngine[]
                                  {
                                    ReportTemplateEngine.None,
                                    ReportTemplateEngine.PdfReport,
                                    ReportTemplateEngine.InfoPath
                                  };
      // The config default becomes both the value and the default, so a new set matches the
      // configured engine and counts as unchanged.
      enumParam.Value = s_engineDefault;
      enumParam.DefaultValue = s_engineDefault;
      enumParam.DisplayName = Resources.PSetReportingType_Engine;
      UpdateReportableFlags();
    }

    /// <summary>
    /// Copy constructor.
    /// </summary>
    public PSetReportingType(PSetReportingType source)
      : base(source)
    {
      UpdateReportableFlags();
    }

    /// <summary>
    /// Specify the kind of reporting scheme to apply.
    /// </summary>
    public ReportTemplateEngine Engine
    {
      get
      {
        IEnumParameter<ReportTemplateEngine> enumParameter = this[KeyEngine] as IEnumParameter<ReportTemplateEngine>;
        return enumParameter.Value;
      }
      set
      {
        IEnumParameter<ReportTemplateEngine> enumParameter = this[KeyEngine] as IEnumParameter<ReportTemplateEngine>;
        enumParameter.Value = value;
      }
    }

    #region IParameter

    #region ParameterSet

    /// <summary>
    /// Creates a copy of the set.
    /// </summary>
    /// <returns>New ParameterSet is a copy of the set.</returns>
    protected override IParameter MakeClone()
    {
      return new PSetReportingType(this);
    }


    #endregion ParameterSet

    #endregion IParameter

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

    #region Private Implementation

    private void UpdateReportableFlags()
    {
      this[KeyEngine].IsReportable = true;
    }

    #endregion Private Implementation

    #region IPSetReportingType Members

    /// <summary>
    /// Returns a typed copy of this paramterset.
    /// Returns new instance that is a copy of this instance.
    /// </summary>
    /// <returns>New instance that is a copy of this instance.</returns>
    /// <remarks>This is a (CLS-Compliant) adaptor to the ICloneable() member.</remarks>
    public IPSetReportingType Clone()
    {
      return this.MakeClone() as IPSetReportingType;
    }

    /// <summary>
    /// Finds out if the other object is equal to this one.
    /// </summary>
    public bool Equals(IPSetReportingType other)
    {
      return base.Equals(other);
    }
    #endregion
  }
}
