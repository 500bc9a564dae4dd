using System.Diagnostics.CodeAnalysis;
using Agilent.MassSpectrometry.DataAnalysis;
using System;
using System.Security;

namespace Agilent.MassSpectrometry.DataAnalysis
{
  /// <summary>
  /// Defines the settings used to configure general algorithms.
  /// </summary>
  /// <threadsafety static="true" instance="false"/>
  /// <seealso cref="MassErrorCalculation"/>
  [Serializable]
  [SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix")]
  public class PSetAlgorithmConfiguration
    : ParameterSet,
      IPSetAlgorithmConfiguration
  {
    /// <summary>
    /// Key for <see cref="MassErrorCalculation"/>.
    /// </summary>
    public readonly static string KeyMassErrorCalculation = "MassErrorCalculation";

    private readonly int m_version = 0;

    /// <summary>
    /// Default constructor.
    /// </summary>
    public PSetAlgorithmConfiguration()
    {
      EnumParameter<MassErrorCalculation> enumParam = new EnumParameter<MassErrorCalculation>();
      // The parameter is read back by key after SetParameter, and the returned instance is
      // configured, so the settings land on the object the set stores.
      SetParameter(KeyMassErrorCalculation, enumParam);
      enumParam = this.GetParameter(KeyMassErrorCalculation) as EnumParameter<MassErrorCalculation>;
      // Relative error is both the starting value and the default, so a fresh set counts as
      // unchanged.
      enumParam.ValueChoices = new MassErrorCalculation[] { MassErrorCalculation.RelativeError, MassErrorCalculation.AbsoluteError };
      enumParam.Value = MassErrorCalculation.RelativeError;
      enumParam.DefaultValue = MassErrorCalculation.RelativeError;
      enumParam.DisplayName = BaseUtilities.GetResourceString("PSetAlgorithmConfiguation_MassErrorCalculation", true);

      // Called by both constructors, so copies made through MakeClone also report the mass error
      // calculation setting.
      UpdateReportableFlags();
    }

    /// <summary>
    /// Copy constructor.
    /// </summary>
    public PSetAlgorithmConfiguration(PSetAlgorithmConfiguration source)
      : base(source)
    {
      // The base copy carries the parameters, and the reportable flag is set on the copied
      // parameter as well.
      UpdateReportableFlags();
    }

    /// <summary>
    /// Indicates whether any files are open - if true, file names of certain
    /// parameters cannot be changed by the user.
    /// </summary>
    public bool AnyFilesOpen { get; set; }

    /// <summary>
    /// Gets or sets the mass error calculation.
    /// </summary>
    /// <value>The mass error calculation.</value>
    public MassErrorCalculation MassErrorCalculation
    {
      // Throws a null reference if the stored parameter is missing or is not an enum parameter of
      // this type.
      get
      {
        IEnumParameter<MassErrorCalculation> enumParameter = this[KeyMassErrorCalculation] as IEnumParameter<MassErrorCalculation>;
        return enumParameter.Value;
      }
      set
      {
        IEnumParameter<MassErrorCalculation> enumParameter = this[KeyMassErrorCalculation] as IEnumParameter<MassErrorCalculation>;
        enumParameter.Value = value;
      }
    }

    #region ParameterSet

    /// <summary>
    /// Creates a copy of the set.
    /// </summary>
    /// <returns>New ParameterSet is a copy of the set.</returns>
    protected override IParameter MakeClone()
    {
      return new PSetAlgorithmConfiguration(this);
    }

    #endregion ParameterSet

    #region IParameter

    /// <summary>
    /// Perform consistency checking on the set.
    /// </summary>
    /// <returns>True if the set is valid; false if the set is invalid.</returns>
    public override bool Validate()
    {
      // Validity is computed and stored under the same lock, so IsValid matches the result
      // returned.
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
      this[KeyMassErrorCalculation].IsReportable = true;
    }
    #endregion Private Implementation

    #region IPSetAlgorithmConfiguration Members

    /// <summary>
    /// Returns a typed copy of this paramterset.
    /// Returns new instance that is a copy of this instance.
    /// </summary>
    /// <returns>New instance that is a copy of this instance.</returns>
    public IPSetAlgorithmConfiguration Clone()
    {
      return this.MakeClone() as IPSetAlgorithmConfiguration;
    }

    /// <summary>
    /// Finds out if the other object is equal to this one.
    /// </summary>
    /// <param name="other">Other ParameterSet to compare with.</param>
    /// <returns>True iff the other object is equal to this one.</returns>
    public bool Equals(IPSetAlgorithmConfiguration other)
    {
      return base.Equals(other);
    }
    #endregion
  }
}
