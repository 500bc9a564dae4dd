namespace Agilent.MassSpectrometry.DataAnalysis
{
  using System.Diagnostics.CodeAnalysis;

  /// <summary>
  /// ParameterSet containing the options of exporting profile spectra
  /// </summary>
  [System.Serializable]
  [SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix", Justification = "PSet is the recommended suffix for parameter sets - according to Agilent naming conventions")]
  public class PSetMzDataExportOptions : ParameterSet, IPSetMzDataExportOptions
  {
    /// <summary>
    /// The usagekey for the Mass spectral level which should be used while exporting spectra
    /// </summary>
    public static readonly string KeyMSLevelType = "MSLevelType";

    /// <summary>
    /// The usagekey for the mass storage mode used while exporting spectra
    /// </summary>
    public static readonly string KeyMSStorageModeToUse = "MSStorageModeToUse";

    /// <summary>
    /// Usagekey for the flag indicating whether to generate and export deisotoped data along with de-isotoped package
    /// </summary>
    public static readonly string KeyComputeDeisotope = "ComputeDeisotope";

    /// <summary>
    /// Version of this filter
    /// </summary>
    private readonly int m_version;

    /// <summary>
    /// Initializes a new instance of the class
    /// </summary>
    public PSetMzDataExportOptions()
    {
      // Each parameter is registered first and then read back through GetParameter, so the
      // settings below go to the instance the set actually holds, whether or not SetParameter
      // stores the passed object.
      var mslevel = new EnumParameter<MSLevel>();
      SetParameter(KeyMSLevelType, mslevel);
      var msLevelTypeParam = (this.GetParameter(KeyMSLevelType) as IEnumParameter<MSLevel>);
      msLevelTypeParam.DisplayName = Resources.PSetMzDataExportOptions_MSLevelType;
      msLevelTypeParam.Value = MSLevel.MS;
      msLevelTypeParam.DefaultValue = MSLevel.MS;

      var storageMode = new EnumParameter<MSStorageMode>();
      SetParameter(KeyMSStorageModeToUse, storageMode);
      var msStorageMode = (this.GetParameter(KeyMSStorageModeToUse) as IEnumParameter<MSStorageMode>);
      msStorageMode.DisplayName = Resources.PSetMzDataExportOptions_MSStorageModeToUse;
      // Only profile and peak-centroid storage can be chosen; with RestrictValueToChoices set, the
      // parameter limits the value to these two modes.
      msStorageMode.ValueChoices = new MSStorageMode[2] { MSStorageMode.ProfileSpectrum, MSStorageMode.PeakCentroidsRequired };
      msStorageMode.RestrictValueToChoices = true;
      // Value and DefaultValue are both set, so a new set starts in the same state that a reset to
      // defaults gives back.
      msStorageMode.Value = MSStorageMode.ProfileSpectrum;
      msStorageMode.DefaultValue = MSStorageMode.ProfileSpectrum;

      var computeDeisotope = new BoolParameter(false);
      SetParameter(KeyComputeDeisotope, computeDeisotope);
      var deisotopeParameter = (this.GetParameter(KeyComputeDeisotope) as IBoolParameter);
      deisotopeParameter.DisplayName = Resources.PSetMzDataExportOptions_ComputeDeisotope;
      deisotopeParameter.Value = false;
      deisotopeParameter.DefaultValue = false;
      // This runs last because it reads MSStorageModeToUse, which must hold its value before the
      // deisotope flag is marked reportable or not.
      UpdateReportableFlags();
    }

    /// <summary>
    /// Initializes a new instance of the class as a copy of the specified parameter set.
    /// </summary>
    /// <param name="source">The source parameter set.</param>
    public PSetMzDataExportOptions(PSetMzDataExportOptions source)
      : base(source)
    {
      // The reportable flags are worked out again from the copied storage mode, so they match the
      // values brought in by the base copy.
      UpdateReportableFlags();
    }

    /// <summary>
    /// Utility this PSet provides for clone
    /// </summary>
    /// <returns>cloned copy of this pset</returns>
    protected override IParameter MakeClone()
    {
      return new PSetMzDataExportOptions(this);
    }

    /// <summary>
    /// Validate this pset
    /// </summary>
    /// <returns>validity</returns>
    public override bool Validate()
    {
      // The lock keeps IsValid and the reportable flags in step with the result of this validation
      // when two threads validate at once.
      lock (this)
      {
        var isValid = base.Validate();
        this.IsValid = isValid;
        // A storage-mode change only shows up in the reportable flags after Validate or
        // construction; the setter does not update them.
        UpdateReportableFlags();
        return isValid;
      }
    }

    /// <summary>
    /// Clone this instance of PSetMzData
    /// </summary>
    /// <returns>cloned copy of this pset</returns>
    public IPSetMzDataExportOptions Clone()
    {
      return MakeClone() as IPSetMzDataExportOptions;
    }

    /// <summary>
    /// Utility method for equality
    /// </summary>
    /// <param name="other">other param to be checked against</param>
    /// <returns>true if equal</returns>
    public bool Equals(IPSetMzDataExportOptions other)
    {
      // Equality is left wholly to the base parameter-set comparison of the held parameters.
      return base.Equals((IParameterSet)other);
    }

    /// <summary>
    /// Gets/Sets the MSLevelType property.
    /// </summary>
    public MSLevel MSLevelType
    {
      get
      {
        // The cast yields null if the stored parameter under this key is not an enum parameter of
        // MSLevel, and the next line would then throw.
        var tmpParam = this[KeyMSLevelType] as IEnumParameter<MSLevel>;
        return tmpParam.Value;
      }

      set
      {
        var tmpParam = this[KeyMSLevelType] as IEnumParameter<MSLevel>;
        tmpParam.Value = value;
      }
    }

    /// <summary>
    /// Gets/Sets the MSStorageModeToUse property.
    /// </summary>
    public MSStorageMode MSStorageModeToUse
    {
      get
      {
        var tmpParam = this[KeyMSStorageModeToUse] as IEnumParameter<MSStorageMode>;
        return tmpParam.Value;
      }

      set
      {
        var tmpParam = this[KeyMSStorageModeToUse] as IEnumParameter<MSStorageMode>;
        tmpParam.Value = value;
      }
    }

    /// <summary>
    /// Gets/Sets the value for the flag for computing Deisotope
    /// </summary>
    public bool ComputeDeisotope
    {
      get
      {
        var tmpParam = this[KeyComputeDeisotope] as IBoolParameter;
        return tmpParam.Value;
      }

      set
      {
        var tmpParam = this[KeyComputeDeisotope] as IBoolParameter;
        tmpParam.Value = value;
      }
    }

    /// <summary>
    /// All three options are reported, except that the deisotope flag is hidden whenever peak
    /// centroids are required, since it is not reported with centroided storage.
    /// </summary>
    private void UpdateReportableFlags()
    {
      this[KeyMSLevelType].IsReportable = true;
      this[KeyMSStorageModeToUse].IsReportable = true;
      this[KeyComputeDeisotope].IsReportable = true;

      if (this.MSStorageModeToUse == MSStorageMode.PeakCentroidsRequired)
      {
        this[KeyComputeDeisotope].IsReportable = false;
      }
    }
  }
}
