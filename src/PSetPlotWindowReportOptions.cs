using System;

using Agilent.MassSpectrometry.DataAnalysis;

namespace Agilent.MassSpectrometry.DataAnalysis
{
  /// <summary>
  /// Class that holds properties for printing and saving plot window reports.
  /// </summary>
  [Serializable]
  public class PSetPlotWindowReportOptions : ParameterSet, IPSetPlotWindowReportOptions
  {
    /// <summary>
    /// The parameter values are always reached through the string keys in this block, so a renamed
    /// key no longer matches parameters read from older saved sets.
    /// </summary>
    public static readonly string KeyIncludeHeader = "IncludeHeader";
    public static readonly string KeyIncludeFooter = "IncludeFooter";
        public static readonly string KeyXPages = "XPages";
        public static readonly string KeyYPages = "YPages";

        public static readonly string KeyOrientation = "Orientation";

        private static readonly string m_dispXPagesWide = @"Pages wide";
        private static readonly string m_dispYPagesTall = @"Pages tall";

        private readonly int m_version;

    /// <summary>
    /// Header and footer default to on and orientation to portrait. Each parameter is fetched back
    /// after SetParameter so the defaults land on the stored instance.
    /// </summary>
    public PSetPlotWindowReportOptions()
    {
      // IncludeHeader
      BoolParameter bp = new BoolParameter();
      SetParameter(KeyIncludeHeader, bp);
      bp = this.GetParameter(KeyIncludeHeader) as BoolParameter;
      bp.Value = true;
      bp.DefaultValue = true;
      bp.DisplayName = Resources.PSetPlotWindowReportOptions_IncludeHeader;

      // IncludeFooter
      BoolParameter bp1 = new BoolParameter();
      SetParameter(KeyIncludeFooter, bp1);
      bp1 = this.GetParameter(KeyIncludeFooter) as BoolParameter;
      bp1.Value = true;
      bp1.DefaultValue = true;
      bp1.DisplayName = Resources.PSetPlotWindowReportOptions_IncludeFooter;

      // Orientation
      EnumParameter<ReportOrientationType> ip = new EnumParameter<ReportOrientationType>();
      SetParameter(KeyOrientation, ip);
      ip = this.GetParameter(KeyOrientation) as EnumParameter<ReportOrientationType>;
      ip.Value = ReportOrientationType.Portrait;
      // The current value is copied so the default always matches the initial portrait setting.
      ip.DefaultValue = ip.Value;
    }
    public PSetPlotWindowReportOptions(PSetPlotWindowReportOptions source)
      : base(source)
    {
    }

    protected override IParameter MakeClone()
    {
      return new PSetPlotWindowReportOptions(this);
    }

    /// <summary>
    /// Adds no checks of its own; it only records the base result in IsValid under the lock.
    /// </summary>
    public override bool Validate()
    {
      lock (this)
      {
        bool ret = base.Validate();

        // returning
        IsValid = ret;
        return ret;
      }
    }

    #region Class IPSetPlotWindowReportOptions
    #region IPSetPlotWindowReportOptions Members

    /// <summary>
    /// Clone this instance and return the clone.
    /// </summary>
    /// <returns>Cloned instance.</returns>
    public IPSetPlotWindowReportOptions Clone()
    {
      return MakeClone() as IPSetPlotWindowReportOptions;
    }

    /// <summary>
    /// Specifies whether the parameters in this set are equal to the passed object's parameters.
    /// This comparator compares just the root leaf types and not the container types. So all Container and ParameterSet 
    /// Types are ignored during comparison.
    /// </summary>
    /// <param name="other">The object to compare the current Parameter SetTo.</param>
    /// <returns>Whether the passed in Parameter SetTo are equal to this instance.</returns>
    public bool Equals(IPSetPlotWindowReportOptions other)
    {
      return base.Equals(other);
    }

    /// <summary>
    /// Header, footer and orientation each read and write the parameter stored under its key; these
    /// sets hold no other state.
    /// </summary>
    public bool IncludeFooter
    {
      get
      {
        BoolParameter bp = this[KeyIncludeFooter] as BoolParameter;
        return bp.Value;
      }
      set
      {
        BoolParameter bp = this[KeyIncludeFooter] as BoolParameter;
        bp.Value = value;
      }
    }

    public bool IncludeHeader
    {
      get
      {
        BoolParameter bp = this[KeyIncludeHeader] as BoolParameter;
        return bp.Value;
      }
      set
      {
        BoolParameter bp = this[KeyIncludeHeader] as BoolParameter;
        bp.Value = value;
      }
    }

    public ReportOrientationType ReportOrientation
    {
      get
      {
          EnumParameter<ReportOrientationType> ip = this[KeyOrientation] as EnumParameter<ReportOrientationType>;
        return ip.Value;
      }
      set
      {
          EnumParameter<ReportOrientationType> ip = this[KeyOrientation] as EnumParameter<ReportOrientationType>;
        ip.Value = value;
      }
    }

    #endregion
    #endregion
  }
}
