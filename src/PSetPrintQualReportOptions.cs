/*
 * Holds the options for printing and saving a qualitative report: printing, printer, preview,
 * Excel or PDF saving, saving inside the data file or in a specified directory, overwriting and
 * per-file splitting. The report style and the worklist flag are plain fields, so VCopyFrom,
 * Equals, SetToDefault and the XML overrides carry them separately. UpdateReportableFlags
 * recomputes which parameters are reportable from the current values. The constructors, Validate
 * and B.04 ReportType assignments call it. Validate forbids saving inside the data file for B.04
 * styles and checks the specified directory when saving elsewhere.
 */
using System;
using System.Text;
using System.Xml;
using System.Globalization;

using Agilent.MassSpectrometry.DataAnalysis;

namespace Agilent.MassSpectrometry.DataAnalysis
{
  /// <summary>
  /// Class that holds properties for printing and saving qualitative reports.
  /// </summary>
  [Serializable]
  public class PSetPrintQualReportOptions : ParameterSet, IPSetPrintQualReportOptions
  {
    /// <summary>
    /// Keys for the parameters created in the default constructor; each typed property below looks
    /// its parameter up by key.
    /// </summary>
    public static readonly string KeyContentToInclude = "ContentToInclude";
    public static readonly string KeyPrintReport = "PrintReport";
    public static readonly string KeyPrinterName = "PrinterName";
    public static readonly string KeyPrintPreview = "PrintPreview";
    public static readonly string KeySaveReport = "SaveReport";
    public static readonly string KeySaveReportToPDF = "SaveReportToPDF";
    public static readonly string KeySaveReportInsideDataFile = "SaveReportInsideDataFile";
    public const string KeySpecifiedReportDirectory = "SpecifiedReportDirectory";
    public static readonly string KeyOverwriteExistingReport = "OverwriteExistingReport";
    public static readonly string KeySeparateReportPerDataFile = "SeparateReportPerDataFile";
    private readonly int m_version;

    // Added parameter to store report style type.
    private ReportStyleType m_ReportType;
    /// <summary>
    /// Plain field outside the parameter dictionary; when true, UpdateReportableFlags keeps
    /// PrintPreview out of the report even when printing is on.
    /// </summary>
    private bool m_WorklistSettings;
    /// <summary>
    /// Element names written by WriteSubClassXml and matched as case labels in ReadSubClassXml,
    /// which needs them to be constants.
    /// </summary>
    private const string XML_KEY_REPORT_TYPE = "ReportType";
    private const string XML_KEY_WORKLISTSETTINGS = "WorklistSettings";
    /// <summary>
    /// Creates every parameter with its default. Each one is stored, then fetched back from the set
    /// before its value, default and display name are set, so the settings land on the object the
    /// set holds.
    /// </summary>
    public PSetPrintQualReportOptions()
    {
      // ContentToInclude
      EnumParameter<ContentToInclude> cti = new EnumParameter<ContentToInclude>();
      SetParameter(KeyContentToInclude, cti);
      cti = this.GetParameter(KeyContentToInclude) as EnumParameter<ContentToInclude>;
      cti.Value = ContentToInclude.AllComparisonResult;
      cti.DefaultValue = ContentToInclude.AllComparisonResult;
      // Resources
      cti.DisplayName = Resources.PSetPrintQualReportOptions_ContentToInclude;

      // PrintReport
      BoolParameter bpPrintReport = new BoolParameter();
      SetParameter(KeyPrintReport, bpPrintReport);
      bpPrintReport = this.GetParameter(KeyPrintReport) as BoolParameter;
      bpPrintReport.Value = true;
      bpPrintReport.DefaultValue = true;
      // Resources
      bpPrintReport.DisplayName = Resources.PSetPrintQualReportOptions_PrintReport;

      // PrinterName
      StringParameter spPrinter = new StringParameter();
      SetParameter(KeyPrinterName, spPrinter);
      spPrinter = this.GetParameter(KeyPrinterName) as StringParameter;
      spPrinter.Value = Resources.DefaultPrinter;
      spPrinter.DefaultValue = Resources.DefaultPrinter;
      // Resources
      spPrinter.DisplayName = Resources.PSetPrintQualReportOptions_PrinterName;

      // PrintPreview
      BoolParameter bpPrintPreview = new BoolParameter();
      SetParameter(KeyPrintPreview, bpPrintPreview);
      bpPrintPreview = this.GetParameter(KeyPrintPreview) as BoolParameter;
      bpPrintPreview.Value = true;
      bpPrintPreview.DefaultValue = true;
      // Resources
      bpPrintPreview.DisplayName = Resources.PSetPrintQualReportOptions_PrintPreview;

      // SaveReport
      BoolParameter bpSaveReport = new BoolParameter();
      SetParameter(KeySaveReport, bpSaveReport);
      bpSaveReport = this.GetParameter(KeySaveReport) as BoolParameter;
      bpSaveReport.Value = false;
      bpSaveReport.DefaultValue = false;
      // Resources
      bpSaveReport.DisplayName = Resources.PSetPrintQualReportOptions_SaveReportAsExcel;

      // SaveReportToPDF
      BoolParameter bpSaveReportToPDF = new BoolParameter();
      SetParameter(KeySaveReportToPDF, bpSaveReportToPDF);
      bpSaveReportToPDF = this.GetParameter(KeySaveReportToPDF) as BoolParameter;
      bpSaveReportToPDF.Value = false;
      bpSaveReportToPDF.DefaultValue = false;
      // Resources
      bpSaveReportToPDF.DisplayName = Resources.PSetPrintQualReportOptions_SaveReportAsPDF;

      // SeparateReportPerDataFile
      BoolParameter bpSeparateReport = new BoolParameter();
      SetParameter(KeySeparateReportPerDataFile, bpSeparateReport);
      bpSeparateReport = this.GetParameter(KeySeparateReportPerDataFile) as BoolParameter;
      bpSeparateReport.Value = false;
      bpSeparateReport.DefaultValue = false;
      // Resources
      bpSeparateReport.DisplayName = Resources.PSetPrintQualReportOptions_SeparateReportPerDataFile;

      // SaveReportInsideDataFile
      BoolParameter bpSaveRptInDataFile = new BoolParameter();
      SetParameter(KeySaveReportInsideDataFile, bpSaveRptInDataFile);
      bpSaveRptInDataFile = this.GetParameter(KeySaveReportInsideDataFile) as BoolParameter;
      // Saving inside the data file starts on, so Validate skips the specified-directory check
      // until this is turned off.
      bpSaveRptInDataFile.Value = true;
      bpSaveRptInDataFile.DefaultValue = true;
      // Resources
      bpSaveRptInDataFile.DisplayName = Resources.PSetPrintQualReportOptions_InsideDataFileReportDirectory;

      // SpecifiedReportLocation
      StringParameter spSpecLoc = new StringParameter();
      SetParameter(KeySpecifiedReportDirectory, spSpecLoc);
      spSpecLoc = this.GetParameter(KeySpecifiedReportDirectory) as StringParameter;
      // The default directory is stored as CoreUtilities returns it, without the generic-path
      // conversion that the SpecifiedReportDirectory setter applies.
      spSpecLoc.Value = CoreUtilities.GetDefaultReportDestinationPath();
      spSpecLoc.DefaultValue = spSpecLoc.Value;
      // Resources
      spSpecLoc.DisplayName = Resources.PSetPrintQualReportOptions_AtSpecifiedDirectory;

      // OverwriteExistingReport
      BoolParameter bpOverwriteReport = new BoolParameter();
      SetParameter(KeyOverwriteExistingReport, bpOverwriteReport);
      bpOverwriteReport = this.GetParameter(KeyOverwriteExistingReport) as BoolParameter;
      bpOverwriteReport.Value = false;
      bpOverwriteReport.DefaultValue = false;
      // Resources
      bpOverwriteReport.DisplayName = Resources.PSetPrintQualReportOptions_OverwriteExistingReport;


      // Must run after all parameters exist, because it indexes every key. With these defaults and
      // the worklist flag off, printer name and preview are reportable. The directory, overwrite
      // and inside-data-file options are not reportable, since neither save flag is on.
      UpdateReportableFlags();

    }
    public PSetPrintQualReportOptions(PSetPrintQualReportOptions source)
      : base(source)
    {
      // Recomputes the reportable flags from the values held by this new instance.
      UpdateReportableFlags();
    }

    /// <summary>
    /// CopyFrom is a protected method that actually does the data copy.
    /// </summary>
    /// <param name="source">Source of copy.</param>
    /// <param name="fireChangedEvent">Indicates whether to fire a "Changed Event" after 
    /// a copy.</param>
    protected override void VCopyFrom(IParameterSet source, bool fireChangedEvent)
    {
      // Throws ArgumentException when the source is another type, before anything is copied.
      PSetPrintQualReportOptions pSource = source as PSetPrintQualReportOptions;
      if (pSource == null)
      {
        StringBuilder errstr = new StringBuilder();
        errstr.Append("Source parameter was not of type PSetPrintQualReportOptions.");
        throw new ArgumentException(errstr.ToString());
      }

      base.VCopyFrom(source, fireChangedEvent);
      // Set after the base copy and through the setter. For a B.04 style the setter turns
      // SaveReportInsideDataFile off; doing this before the base copy would let the source's
      // parameter value overwrite that reset.
      ReportType = pSource.ReportType;
      WorklistSettings = pSource.WorklistSettings;
    }

    protected override IParameter MakeClone()
    {
      return new PSetPrintQualReportOptions(this);
    }

    /// <summary>
    /// Runs the base checks, then two rules in order, each only while everything so far passes.
    /// First, a B.04 style may not save inside the data file. Second, when saving elsewhere, the
    /// specified directory must pass ProcessRptDestinationPath. A failure marks the offending
    /// parameter invalid with a message instead of throwing.
    /// </summary>
    public override bool Validate()
    {
      lock (this)
      {
        string resolvedPath;
        bool ret = base.Validate();

        // Validate that SaveReportInsideDataFile is not both set AND ReportStyleType is B.04.
        if (ret)
        {
          // The same three B.04 styles are tested in UpdateReportableFlags and the ReportType
          // setter; a new style must be added in all three places to behave alike.
          if ((ReportType == ReportStyleType.ReportStyleB04Enhanced)
            || (ReportType == ReportStyleType.ReportStyleB04Unknown) ||
            (ReportType == ReportStyleType.ReportStyleB04Intermediate))
          {
            // For example, ReportStyleB04Enhanced with SaveReportInsideDataFile true fails here,
            // and the message is attached to the SaveReportInsideDataFile parameter.
            if (SaveReportInsideDataFile)
            {
              ret = false;
              StringBuilder errstr = new StringBuilder();
              errstr.Append(Resources.PSetPrintQualReportOptions_ValidationMessage_1);
              this[PSetPrintQualReportOptions.KeySaveReportInsideDataFile].IsValid = false;
              this[PSetPrintQualReportOptions.KeySaveReportInsideDataFile].ValidationMessage = errstr.ToString();
            }
          }
        }

        if (ret)
        {
          if (SaveReportInsideDataFile) // No need to validate ReportDestination directory
          {
            // do nothing
          }
          else
          {
            // Validate ReportDestination
            StringParameter spDestPath = this[PSetPrintQualReportOptions.KeySpecifiedReportDirectory] as StringParameter;
            try
            {
              // Passes the value as stored, not through the SpecifiedReportDirectory getter, and
              // discards the resolved path. The method only returns or throws, so this catch is
              // what turns an invalid path or a read-only directory into a validation failure
              // carrying the exception's message.
              ProcessRptDestinationPath(spDestPath.Value, out resolvedPath);
            }
            catch (Exception ex)
            {
              ret = false;
              spDestPath.IsValid = false;
              spDestPath.ValidationMessage = ex.Message;
            }
          }
        }

        // returning
        IsValid = ret;
        // Runs on success and failure alike, so the flags follow the current values after every
        // validation.
        UpdateReportableFlags();
        return ret;
      }
    }

    /// <summary>
    /// Writes the two plain fields after the base content: the style as its enum member name, and
    /// the worklist flag as XmlConvert's lower-case true or false.
    /// </summary>
    protected override void WriteSubClassXml(XmlWriter writer)
    {
      base.WriteSubClassXml(writer);
      writer.WriteElementString(XML_KEY_REPORT_TYPE, Convert.ToString(ReportType, CultureInfo.InvariantCulture));
      writer.WriteElementString(XML_KEY_WORKLISTSETTINGS, XmlConvert.ToString(WorklistSettings));
    }


    /// <summary>
    /// Handles at most one of the two elements per call, at the reader's current position.
    /// ReportType goes through its setter, so loading a B.04 style also turns
    /// SaveReportInsideDataFile off and refreshes the flags.
    /// </summary>
    protected override void ReadSubClassXml(XmlReader reader)
    {
      base.ReadSubClassXml(reader);
      if (reader.NodeType == XmlNodeType.Element && reader.IsStartElement())
      {
        switch (reader.LocalName)
        {
          case XML_KEY_REPORT_TYPE:
            // Enum.Parse matches member names case-sensitively and throws ArgumentException for a
            // name that is not a ReportStyleType member.
            ReportType = (ReportStyleType)Enum.Parse(typeof(ReportStyleType), reader.ReadString());
            break;
          case XML_KEY_WORKLISTSETTINGS:
            // XmlConvert.ToBoolean accepts true, false, 1 and 0, and throws FormatException for
            // anything else.
            WorklistSettings = XmlConvert.ToBoolean(reader.ReadString());
            break;
        }
      }
    }

    private void UpdateReportableFlags()
    {
      if ((ReportType == ReportStyleType.ReportStyleB04Enhanced)
            || (ReportType == ReportStyleType.ReportStyleB04Unknown) || (ReportType == ReportStyleType.ReportStyleB04Intermediate))
      {
        // B.04 styles leave content selection and per-file splitting out of the report.
        this[PSetPrintQualReportOptions.KeyContentToInclude].IsReportable = false;
        this[PSetPrintQualReportOptions.KeySeparateReportPerDataFile].IsReportable = false;
      }
      else
      {
        this[PSetPrintQualReportOptions.KeyContentToInclude].IsReportable = true;
        this[PSetPrintQualReportOptions.KeySeparateReportPerDataFile].IsReportable = true;
      }

      // Baseline flags. PrinterName, PrintPreview, SaveReportInsideDataFile,
      // SpecifiedReportDirectory and OverwriteExistingReport are assigned again below, so their
      // final values come from those lines.
      this[PSetPrintQualReportOptions.KeyPrintReport].IsReportable = true;
      this[PSetPrintQualReportOptions.KeyPrinterName].IsReportable = true;
      this[PSetPrintQualReportOptions.KeyPrintPreview].IsReportable = true;
      this[PSetPrintQualReportOptions.KeySaveReport].IsReportable = true;
      this[PSetPrintQualReportOptions.KeySaveReportToPDF].IsReportable = true;
      this[PSetPrintQualReportOptions.KeySaveReportInsideDataFile].IsReportable = true;
      this[PSetPrintQualReportOptions.KeySpecifiedReportDirectory].IsReportable = false;
      this[PSetPrintQualReportOptions.KeyOverwriteExistingReport].IsReportable = false;

      // With PrintReport and WorklistSettings both true, the printer name is reported but preview
      // is not. With SaveReport false, SaveReportToPDF true and SaveReportInsideDataFile false,
      // the directory, overwrite and inside-data-file options are all reported; turning
      // SaveReportInsideDataFile on drops only the directory.
      this[PSetPrintQualReportOptions.KeyPrinterName].IsReportable = PrintReport;
      this[PSetPrintQualReportOptions.KeyPrintPreview].IsReportable = PrintReport && !WorklistSettings;
      this[PSetPrintQualReportOptions.KeySpecifiedReportDirectory].IsReportable = !SaveReportInsideDataFile && (SaveReport || SaveReportToPDF);
      this[PSetPrintQualReportOptions.KeyOverwriteExistingReport].IsReportable = (SaveReport || SaveReportToPDF);
      this[PSetPrintQualReportOptions.KeySaveReportInsideDataFile].IsReportable = (SaveReport || SaveReportToPDF);
    }

    /// <summary>
    /// Resets the plain fields after the base reset. ReportStyle65 is not a B.04 style, so the
    /// ReportType setter does not refresh the reportable flags here; they catch up at the next
    /// Validate.
    /// </summary>
    public override void SetToDefault()
    {
      base.SetToDefault();
      ReportType = ReportStyleType.ReportStyle65;
      WorklistSettings = false;
    }
    #region Class IPSetPrintQualReportOptions
    #region IPSetPrintQualReportOptions Members

    /// <summary>
    /// Clone this instance and return the clone.
    /// </summary>
    /// <returns>Cloned instance.</returns>
    public IPSetPrintQualReportOptions Clone()
    {
      // MakeClone builds the copy through the copy constructor, so the result carries this type's
      // interface.
      return MakeClone() as IPSetPrintQualReportOptions;
    }

    /// <summary>
    /// Specifies whether the parameters in this set are equal to the passed object's parameters.
    /// This comparator compares just the root leaf types and not the container types. So all Container and ParameterSet 
    /// Types are ignored during comparison.
    /// </summary>
    /// <param name="other">The object to compare the current Parameter SetTo.</param>
    /// <returns>Whether the passed in Parameter SetTo are equal to this instance.</returns>
    public bool Equals(IPSetPrintQualReportOptions other)
    {
      // The plain fields are compared first, and base.Equals runs only when they match. other must
      // not be null, since its members are read directly.
      return (ReportType == other.ReportType && WorklistSettings == other.WorklistSettings && base.Equals(other));
    }
    
    /// <summary>
    /// Content to print or save along with qualitative report
    /// </summary>
    public ContentToInclude ContentToInclude
    {
      get
      {
        // A parameter of another type under this key makes `as` return null, and the access then
        // throws NullReferenceException; the same holds for each property below.
        EnumParameter<ContentToInclude> ep = this[KeyContentToInclude] as EnumParameter<ContentToInclude>;
        return ep.Value;
      }
      set
      {
        EnumParameter<ContentToInclude> ep = this[KeyContentToInclude] as EnumParameter<ContentToInclude>;
        ep.Value = value;
      }
    }

    /// <summary>
    /// Print the qualitative report
    /// </summary>
    public bool PrintReport
    {
      get
      {
        BoolParameter bp = this[KeyPrintReport] as BoolParameter;
        return bp.Value;
      }
      set
      {
        BoolParameter bp = this[KeyPrintReport] as BoolParameter;
        bp.Value = value;
      }
    }

    /// <summary>
    /// Printer name where the report is to be printed
    /// </summary>
    public string PrinterName
    {
      get
      {
        StringParameter sp = this[KeyPrinterName] as StringParameter;
        return sp.Value;
      }
      set
      {
        StringParameter sp = this[KeyPrinterName] as StringParameter;
        sp.Value = value;
      }
    }

    /// <summary>
    /// Show Print Preview window instead of direct printing
    /// </summary>
    public bool PrintPreview
    {
      get
      {
        BoolParameter bp = this[KeyPrintPreview] as BoolParameter;
        return bp.Value;
      }
      set
      {
        BoolParameter bp = this[KeyPrintPreview] as BoolParameter;
        bp.Value = value;
      }
    }

    /// <summary>
    /// Save the qualitative result
    /// </summary>
    public bool SaveReport
    {
      get
      {
        BoolParameter bp = this[KeySaveReport] as BoolParameter;
        return bp.Value;
      }
      set
      {
        BoolParameter bp = this[KeySaveReport] as BoolParameter;
        bp.Value = value;
      }
    }

    /// <summary>
    /// Save the qualitative result in PDF format
    /// </summary>
    public bool SaveReportToPDF
    {
      get
      {
        BoolParameter bp = this[KeySaveReportToPDF] as BoolParameter;
        return bp.Value;
      }
      set
      {
        BoolParameter bp = this[KeySaveReportToPDF] as BoolParameter;
        bp.Value = value;
      }
    }

    /// <summary>
    /// Save the qualitative result in data file
    /// </summary>
    public bool SaveReportInsideDataFile
    {
      get
      {
        BoolParameter bp = this[KeySaveReportInsideDataFile] as BoolParameter;
        return bp.Value;
      }
      set
      {
        BoolParameter bp = this[KeySaveReportInsideDataFile] as BoolParameter;
        // Setting this does not refresh the reportable flags; UpdateReportableFlags picks the
        // change up at the next Validate.
        bp.Value = value;
      }
    }

    /// <summary>
    /// Specified directory where the Qual Report and Compound Report are stored
    /// </summary>
    public string SpecifiedReportDirectory
    {
      get
      {
        StringParameter sp = this[KeySpecifiedReportDirectory] as StringParameter;
        // Stored in generic form and turned into an absolute path on every read.
        return CoreUtilities.ConvertGenericPathToAbsolutePath(sp.Value);
      }
      set
      {
        string resolvedPath;
        // ProcessRptDestinationPath throws for an invalid path, or for an existing read-only
        // directory while saving elsewhere, so an unusable path is not stored. It reads the save
        // flags as they are now, so the read-only test applies only if saving is already on when
        // this is set.
        if (!ProcessRptDestinationPath(value, out resolvedPath))
          return;

        StringParameter sp = this[KeySpecifiedReportDirectory] as StringParameter;
        sp.Value = CoreUtilities.ConvertAbsolutePathToGenericPath(resolvedPath);
      }
    }

    /// <summary>
    /// Overwrite the existing qualitative result
    /// </summary>
    public bool OverwriteExistingReport
    {
      get
      {
        BoolParameter bp = this[KeyOverwriteExistingReport] as BoolParameter;
        return bp.Value;
      }
      set
      {
        BoolParameter bp = this[KeyOverwriteExistingReport] as BoolParameter;
        bp.Value = value;
      }
    }

    /// <summary>
    /// Save separate Qual Report per Data file
    /// </summary>
    public bool SeparateReportPerDataFile
    {
      get
      {
        BoolParameter bp = this[KeySeparateReportPerDataFile] as BoolParameter;
        return bp.Value;
      }
      set
      {
        BoolParameter bp = this[KeySeparateReportPerDataFile] as BoolParameter;
        bp.Value = value;
      }
    }

    /// <summary>
    /// Plain field, not a parameter. Assigning a B.04 style forces SaveReportInsideDataFile off and
    /// refreshes the reportable flags; any other style only stores the value.
    /// </summary>
    public ReportStyleType ReportType
    {
      get
      {
        return m_ReportType;
      }
      set
      {
        m_ReportType = value;
        if ((m_ReportType == ReportStyleType.ReportStyleB04Enhanced)
            || (m_ReportType == ReportStyleType.ReportStyleB04Unknown) || 
            (m_ReportType == ReportStyleType.ReportStyleB04Intermediate))
        {
          SaveReportInsideDataFile = false;
          UpdateReportableFlags();
        }
      }
    }

    /// <summary>
    /// Returns true or throws. It throws ArgumentException when CoreUtilities.ValidatePath rejects
    /// the path. It throws InvalidOperationException when saving as Excel or PDF outside the data
    /// file and the resolved directory exists with the ReadOnly attribute. A directory that does
    /// not exist yet passes.
    /// </summary>
    private bool ProcessRptDestinationPath(string rptDestPath, out string resolvedPath)
    {
      if (!CoreUtilities.ValidatePath(rptDestPath, out resolvedPath))
        throw new ArgumentException(Resources.Invalid_Report_Destination_Path);

      // Throw exception if Save + Save to specified directory is specified and the 
      // specified directory has "ReadOnly" attribute
      if (SaveReport || SaveReportToPDF)
      {
        if (!SaveReportInsideDataFile)
        {
          System.IO.DirectoryInfo dInfo = new System.IO.DirectoryInfo(resolvedPath);
          if (dInfo.Exists
            && ((dInfo.Attributes & System.IO.FileAttributes.ReadOnly) == System.IO.FileAttributes.ReadOnly))
          {
            throw new InvalidOperationException(Resources.ReadOnly_Directory);
          }
        }
      }
      return true;

    }

    /// <summary>
    /// Plain field carried by VCopyFrom, Equals and the XML overrides; changing it does not refresh
    /// the reportable flags until the next Validate or B.04 ReportType assignment.
    /// </summary>
    public bool WorklistSettings
    {
      get
      {
        return m_WorklistSettings;
      }
      set
      {
        m_WorklistSettings = value;
      }
    }
    #endregion
    #endregion
  }
}
