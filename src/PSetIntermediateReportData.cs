using System;


namespace Agilent.MassSpectrometry.DataAnalysis
{
  /// <summary>
  /// Class that holds properties for Intermediate Report.
  /// </summary>
  [Serializable]
  public class PSetIntermediateReportData : ParameterSet, IPSetIntermediateReportData
  {
    public static readonly string KeyKeepIntermediateReportDirectories = "KeepIntermediateReportDirectories";
    public static readonly string KeyIntermediateDataLocation = "IntermediateDataLocation";
    private readonly int m_version;

    public PSetIntermediateReportData()
    {
      // KeepIntermediateReportDirectories
      BoolParameter bpRptLocInside = new BoolParameter();
      // SetParameter may keep its own instance, so the parameter is fetched back by key and the
      // defaults are set on the stored object.
      SetParameter(KeyKeepIntermediateReportDirectories, bpRptLocInside);
      bpRptLocInside = this.GetParameter(KeyKeepIntermediateReportDirectories) as BoolParameter;
      bpRptLocInside.Value = false;
      bpRptLocInside.DefaultValue = false;
      // Resources call for Intermediate Report
      bpRptLocInside.DisplayName = Resources.PSetIntermediateReportData_KeepInterReportDirectories;

      // IntermediateDataLocation
      StringParameter spDestinationPath = new StringParameter();
      SetParameter(KeyIntermediateDataLocation, spDestinationPath);
      spDestinationPath = this.GetParameter(KeyIntermediateDataLocation) as StringParameter;
      // Default is a "temp" folder under the default report path; the separator is added only when
      // the path does not already end with one, so "C:\Reports\" and "C:\Reports" both give
      // "C:\Reports\temp".
      string currentDir = CoreUtilities.GetDefaultReportDestinationPath();
      if (currentDir.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
        currentDir += "temp";
      else
        currentDir = currentDir + System.IO.Path.DirectorySeparatorChar.ToString() + "temp";

      spDestinationPath.Value = currentDir;
      spDestinationPath.DefaultValue = spDestinationPath.Value;
      // Resources
      spDestinationPath.DisplayName = Resources.PSetIntermediateReportData_InterDataLocation;

      // Both parameters are always reportable; the copy constructor and Validate set the same
      // flags again.
      UpdateReportableFlags();
    }

    public PSetIntermediateReportData(PSetIntermediateReportData source)
      : base(source)
    {
      // Flags are set again after the base copy so the clone ends up with the same reportable
      // state as a new instance.
      UpdateReportableFlags();
    }

    protected override IParameter MakeClone()
    {
      return new PSetIntermediateReportData(this);
    }

    /// <summary>
    /// Marks only the location parameter invalid, using the exception message as its validation
    /// text, and folds that into the set's overall result.
    /// </summary>
    public override bool Validate()
    {
      lock (this)
      {
        bool ret = base.Validate();
        // Validate IntermediateDataLocation
        StringParameter spIntermediateDataLocation = this[PSetIntermediateReportData.KeyIntermediateDataLocation] as StringParameter;
        string location;
        try
        {
          // The resolved path is discarded; only whether the call throws matters here.
          ProcessIntermediateDataLocation(spIntermediateDataLocation.Value, out location);
          spIntermediateDataLocation.IsValid = true;
          spIntermediateDataLocation.ValidationMessage = string.Empty;
        }
        catch (Exception ex)
        {
          ret = false;
          spIntermediateDataLocation.IsValid = false;
          spIntermediateDataLocation.ValidationMessage = ex.Message;
        }

        // returning
        IsValid = ret;
        UpdateReportableFlags();
        return ret;
      }
    }

    private void UpdateReportableFlags()
    {
      this[KeyIntermediateDataLocation].IsReportable = true;
      this[KeyKeepIntermediateReportDirectories].IsReportable = true;
    }

    #region Class IPSetIntermediateReportData
    #region IPSetIntermediateReportData Members

    /// <summary>
    /// Clone this instance and return the clone.
    /// </summary>
    /// <returns>Cloned instance.</returns>
    public IPSetIntermediateReportData Clone()
    {
      return MakeClone() as IPSetIntermediateReportData;
    }

    /// <summary>
    /// Specifies whether the parameters in this set are equal to the passed object's parameters.
    /// This comparator compares just the root leaf types and not the container types. So all Container and ParameterSet 
    /// Types are ignored during comparison.
    /// </summary>
    /// <param name="other">The object to compare the current Parameter SetTo.</param>
    /// <returns>Whether the passed in Parameter SetTo are equal to this instance.</returns>
    public bool Equals(IPSetIntermediateReportData other)
    {
      return base.Equals(other);
    }

    /// <summary>
    /// Destination path for the Intermediate Report
    /// </summary>
    public string IntermediateDataLocation
    {
      get
      {
        StringParameter sp = this[KeyIntermediateDataLocation] as StringParameter;
        // The stored value is kept in generic form and is converted to an absolute path on every
        // read.
        return CoreUtilities.ConvertGenericPathToAbsolutePath(sp.Value);
      }
      set
      {
        string resolvedPath;
        // An invalid path throws rather than returning false, so the setter either stores the
        // value or raises; the early return is never reached with the shown helper.
        if (!ProcessIntermediateDataLocation(value, out resolvedPath))
          return;

        StringParameter sp = this[KeyIntermediateDataLocation] as StringParameter;
        // Stored in generic form so the saved setting is independent of the absolute location it
        // was resolved from.
        sp.Value = CoreUtilities.ConvertAbsolutePathToGenericPath(resolvedPath);
      }
    }

    /// <summary>
    /// Keep the Intermediate Report Directories
    /// </summary>
    public bool KeepIntermediateReportDirectories
    {
      get
      {
        BoolParameter bp = this[KeyKeepIntermediateReportDirectories] as BoolParameter;
        return bp.Value;
      }
      set
      {
        BoolParameter bp = this[KeyKeepIntermediateReportDirectories] as BoolParameter;
        bp.Value = value;
      }
    }

    /// <summary>
    /// Throws ArgumentException when the path does not validate, and InvalidOperationException when
    /// directories are kept and the target already exists as a read-only directory; a directory
    /// that does not exist yet passes.
    /// </summary>
    private bool ProcessIntermediateDataLocation(string destPath, out string resolvedPath)
    {
      if (!CoreUtilities.ValidatePath(destPath, out resolvedPath))
        throw new ArgumentException(Resources.Invalid_Inter_Report_Data_Location);

      // Throw exception if Save + Save to specified directory is specified and the 
      // specified directory has "ReadOnly" attribute
      if (KeepIntermediateReportDirectories)
      {
        System.IO.DirectoryInfo dInfo = new System.IO.DirectoryInfo(resolvedPath);
        if (dInfo.Exists
          && ((dInfo.Attributes & System.IO.FileAttributes.ReadOnly) == System.IO.FileAttributes.ReadOnly))
        {
          throw new InvalidOperationException(Resources.PSetIntermediateReportData_Message_1);
        }
      }
      return true;
    }
    #endregion
    #endregion
  }
}
