/*
 * Holds plot report settings as a parameter set of keyed parameters, plus two integer arrays kept
 * outside the parameter dictionary. The typed properties read and write parameters by key. The
 * visible and available item arrays get their own handling in equality, copying, XML reading and
 * writing, and the reset to defaults, so any change to how they are stored must touch all of these
 * together. The predicted-isotopes parameter is created on first lookup when the set does not yet
 * contain it. Validation and cloning defer to the base set.
 */
using System;
using System.Text;
using System.Xml;

using Agilent.MassSpectrometry.DataAnalysis;
using System.Globalization;

namespace Agilent.MassSpectrometry.DataAnalysis
{
  /// <summary>
  /// Class that holds properties for printing and saving qualitative reports.
  /// </summary>
  [Serializable]
  public class PSetPlotReportSettings : ParameterSet, IPSetPlotReportSettings
  {
    /// <summary>
    /// Keys under which the typed properties below look up their parameters. Each property casts
    /// what it finds to the type it expects; with `as`, a parameter of another type yields null and
    /// the access throws NullReferenceException.
    /// </summary>
    public static readonly string KeyResultsToInclude = "ResultsToInclude";
    public static readonly string KeyShowOverlayedSignals = "ShowOverlayedSignals";
    public static readonly string KeyShowCompoundOverlaidSignals = "ShowCompoundOverlaidSignals";
    public static readonly string KeyUseBlockingCall = "UseBlockingCall";
    public static readonly string KeyReportContents = "ReportContents";
    public static readonly string KeyReportDestination = "ReportDestination";
    public static readonly string KeyShowPlotsPerPage = "ShowPlotsPerPage";
    public static readonly string KeyDestinationPath = "DestinationPath";
    /// <summary>
    /// A constant rather than a static field; it is also the key that VGetParameter watches in
    /// order to create the parameter on demand.
    /// </summary>
    public const string KeyShowPredictedIsotopes = "ShowPredictedIsotopes";

    /// <summary>
    /// Item ids kept outside the parameter dictionary, so this class carries them itself in
    /// VCopyFrom, Equals, ReadSubClassXml, WriteSubClassXml and SetToDefault. Either may be null or
    /// empty, and VCopyFrom and SetToDefault leave them empty rather than null.
    /// </summary>
    private int[] m_visibleDataItems;
    private int[] m_availableDataItems;

    /// <summary>
    /// Adds the predicted-isotopes flag, defaulting to false, under its key; VGetParameter calls
    /// this only when the key is missing.
    /// </summary>
    private void CreateShowPredictedIsotopes()
    {
      BoolParameter bpShowPredIso = new BoolParameter(false);
      // The parameter is stored before it is fetched back and configured, so from here on
      // ContainsKey is true and VGetParameter will not create it a second time.
      SetParameter(KeyShowPredictedIsotopes, bpShowPredIso);
      bpShowPredIso = this.GetParameter(KeyShowPredictedIsotopes) as BoolParameter;
      bpShowPredIso.DisplayName = Resources.PSetPlotReportSettings_ShowPredictedIsotopes;
      bpShowPredIso.DefaultValue = false;
    }

    public PSetPlotReportSettings(PSetPlotReportSettings source)
      : base(source)
    {
    }

    protected override IParameter MakeClone()
    {
      return new PSetPlotReportSettings(this);
    }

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

    /// <summary>
    /// Equal only when the item arrays match and the base parameters match. When all four arrays
    /// are null, the base comparison decides. Otherwise both sides need non-null arrays of equal
    /// length, compared element by element. A null array never equals an empty one, so a set after
    /// SetToDefault (empty arrays) differs from one whose arrays were never set (null), even if
    /// their parameters agree.
    /// </summary>
    public override bool Equals(IParameter other)
    {
      PSetPlotReportSettings item = other as PSetPlotReportSettings;
      if (item != null)
      {
        if (m_visibleDataItems == null && item.m_visibleDataItems == null
          && m_availableDataItems == null && item.m_availableDataItems == null)
        {
          return base.Equals(other);
        }
        else if (m_visibleDataItems != null && item.m_visibleDataItems != null
          && m_visibleDataItems.Length == item.m_visibleDataItems.Length
          && m_availableDataItems != null && item.m_availableDataItems != null
          && m_availableDataItems.Length == item.m_availableDataItems.Length)
        {
          bool ret = true;
          // Order matters: {1,2} and {2,1} are not equal.
          for (int i = 0; i < m_visibleDataItems.Length; ++i)
          {
            if (m_visibleDataItems[i] != item.m_visibleDataItems[i])
            {
              ret = false;
              break;
            }
          }
          for (int i = 0; i < m_availableDataItems.Length; ++i)
          {
            if (m_availableDataItems[i] != item.m_availableDataItems[i])
            {
              ret = false;
              break;
            }
          }
          // Reached as true only when neither loop found a mismatch; a mismatch falls through to
          // return false.
          if (ret)
          {
            return base.Equals(other);
          }
        }
      }
      return false;
    }

    /// <summary>
    /// Rejects any source that is not a PSetPlotReportSettings with an ArgumentException, before
    /// anything on this instance is touched.
    /// </summary>
    protected override void VCopyFrom(IParameterSet source, bool fireChangedEvent)
    {
      PSetPlotReportSettings pSource = source as PSetPlotReportSettings;
      if (pSource == null)
      {
        StringBuilder errstr = new StringBuilder();
        errstr.Append(Resources.SourceParameter_Not_Type_PSetPlotReportSettings);
        throw new ArgumentException(errstr.ToString());
      }

      // Copies into new arrays so the two sets never share one array. A null source array becomes
      // an empty one here, which Equals then treats as different from null.
      if (pSource.m_visibleDataItems != null)
      {
        m_visibleDataItems = new int[pSource.m_visibleDataItems.Length];
        Array.Copy(pSource.m_visibleDataItems, 0, m_visibleDataItems, 0, 
          pSource.m_visibleDataItems.Length);
      }
      else
        m_visibleDataItems = new int[0];

      if (pSource.m_availableDataItems != null)
      {
        m_availableDataItems = new int[pSource.m_availableDataItems.Length];
        Array.Copy(pSource.m_availableDataItems, 0, m_availableDataItems, 0,
          pSource.m_availableDataItems.Length);
      }
      else
        m_availableDataItems = new int[0];
      base.VCopyFrom(source, fireChangedEvent);
    }

    /// <summary>
    /// Runs the base reader first, then handles a VisibleItems or AvailableItems start element at
    /// the reader's current position. The content is a comma-separated list: "3,1,4" becomes
    /// {3,1,4}. Empty content gives an empty array.
    /// </summary>
    protected override void ReadSubClassXml(XmlReader reader)
    {
      base.ReadSubClassXml(reader);
      if (reader.NodeType == XmlNodeType.Element && reader.IsStartElement())
      {
        if (reader.LocalName == "VisibleItems")
        {
          string s = reader.ReadString();
          if (s == string.Empty)
          {
            m_visibleDataItems = new int[0];
          }
          else
          {
            string[] list = s.Split(new char[] { ',' });
            m_visibleDataItems = new int[list.Length];
            for (int i = 0; i < m_visibleDataItems.Length; ++i)
            {
              // Parsed with the current UI culture, matching how WriteSubClassXml formats the
              // numbers; a non-numeric entry throws FormatException.
              m_visibleDataItems[i] = Convert.ToInt32(list[i], CultureInfo.CurrentUICulture);
            }
          }
        }
        if (reader.LocalName == "AvailableItems")
        {
          string s = reader.ReadString();
          if (s == string.Empty)
          {
            m_availableDataItems = new int[0];
            return;
          }
          string[] list = s.Split(new char[] { ',' });
          m_availableDataItems = new int[list.Length];
          for (int i = 0; i < m_availableDataItems.Length; ++i)
          {
            m_availableDataItems[i] = Convert.ToInt32(list[i], CultureInfo.CurrentUICulture);
          }
        }
      }
    }

    /// <summary>
    /// Writes both elements every time, after the base content. Items are joined with commas and no
    /// trailing comma, so {3,1,4} gives "3,1,4". A null or empty array writes an empty element,
    /// which ReadSubClassXml reads back as an empty array, so null does not survive a write and
    /// read.
    /// </summary>
    protected override void WriteSubClassXml(XmlWriter writer)
    {
      base.WriteSubClassXml(writer);
      string s = string.Empty;
      if (m_visibleDataItems != null && m_visibleDataItems.Length != 0)
      {
        for (int i = 0; i < m_visibleDataItems.Length; ++i)
        {
          s += m_visibleDataItems[i].ToString(CultureInfo.CurrentUICulture);
          if (i + 1 != m_visibleDataItems.Length)
            s += ",";
        }
      }
      writer.WriteElementString("VisibleItems", s);

      s = string.Empty;
      if (m_availableDataItems != null && m_availableDataItems.Length != 0)
      {
        for (int i = 0; i < m_availableDataItems.Length; ++i)
        {
          s += m_availableDataItems[i].ToString(CultureInfo.CurrentUICulture);
          if (i + 1 != m_availableDataItems.Length)
            s += ",";
        }
      }
      writer.WriteElementString("AvailableItems", s);
    }

    /// <summary>
    /// After the base reset, the arrays become empty, not null; this matters to Equals.
    /// </summary>
    public override void SetToDefault()
    {
      base.SetToDefault();
      m_visibleDataItems = new int[0];
      m_availableDataItems = new int[0];
    }

    /// <summary>
    /// Creates the predicted-isotopes parameter the first time it is looked up on a set that lacks
    /// it, for example one read from XML without that key, so the ShowPredictedIsotopes property
    /// finds a parameter. Other keys go straight to the base lookup.
    /// </summary>
    protected override IParameter VGetParameter(string key)
    {
      if (key == KeyShowPredictedIsotopes)
      {
        if (!ContainsKey(KeyShowPredictedIsotopes))
        {
          // The parameter doesn't exist so it is created here; no version stamp change is needed
          CreateShowPredictedIsotopes();
        }
      }
      return base.VGetParameter(key);
    }
    #region Class IPSetPlotReportSettings
    #region IPSetPlotReportSettings Members

    /// <summary>
    /// Destination path where the Qual Report and Compound Report are stored
    /// </summary>
    public string DestinationPath
    {
      get
      {
        IStringParameter sp = this[KeyDestinationPath] as IStringParameter;
        // Returns the stored string unchanged; no generic-to-absolute path conversion is applied
        // here.
        return sp.Value;
      }
      set
      {
        IStringParameter sp = this[KeyDestinationPath] as IStringParameter;
        sp.Value = value;
      }
    }

    /// <summary>
    /// Enum to specify contents to be printed or saved
    /// </summary>
    public ContentToInclude ResultsToInclude
    {
      get
      {
        // A direct cast: a parameter of another type throws InvalidCastException, instead of
        // yielding null as the `as` casts in the boolean properties do.
        IEnumParameter<ContentToInclude> ep = (IEnumParameter<ContentToInclude>)this[KeyResultsToInclude];
        return ep.Value;
      }
      set
      {
        IEnumParameter<ContentToInclude> ep = (IEnumParameter<ContentToInclude>)this[KeyResultsToInclude];
        ep.Value = value;
      }
    }

    public ReportContents SelectedContents
    {
      get
      {
        IEnumParameter<ReportContents> ep = (IEnumParameter<ReportContents>)this[KeyReportContents];
        return ep.Value;
      }
      set
      {
        IEnumParameter<ReportContents> ep = (IEnumParameter<ReportContents>)this[KeyReportContents];
        ep.Value = value;
      }
    }

    public ReportDestination SelectedDestination
    {
      get
      {
        IEnumParameter<ReportDestination> ep = (IEnumParameter<ReportDestination>)this[KeyReportDestination];
        return ep.Value;
      }
      set
      {
        IEnumParameter<ReportDestination> ep = (IEnumParameter<ReportDestination>)this[KeyReportDestination];
        ep.Value = value;
      }
    }

    public bool ShowOnePlotPerPage
    {
      get
      {
        // Backed by the ShowPlotsPerPage key; the property name and the key differ.
        IBoolParameter bp = this[KeyShowPlotsPerPage] as IBoolParameter;
        return bp.Value;
      }
      set
      {
        IBoolParameter bp = this[KeyShowPlotsPerPage] as IBoolParameter;
        bp.Value = value;
      }
    }

    public bool ShowOverlayedSignals
    {
      get
      {
        IBoolParameter bp = this[KeyShowOverlayedSignals] as IBoolParameter;
        return bp.Value;
      }
      set
      {
        IBoolParameter bp = this[KeyShowOverlayedSignals] as IBoolParameter;
        bp.Value = value;
      }
    }

    public bool ShowCompoundOverlaidSignals
    {
      get
      {
        IBoolParameter bp = this[KeyShowCompoundOverlaidSignals] as IBoolParameter;
        return bp.Value;
      }
      set
      {
        IBoolParameter bp = this[KeyShowCompoundOverlaidSignals] as IBoolParameter;
        bp.Value = value;
      }
    }

    public bool ShowPredictedIsotopes
    {
      get
      {
        IBoolParameter bp = this[KeyShowPredictedIsotopes] as IBoolParameter;
        return bp.Value;
      }
      set
      {
        IBoolParameter bp = this[KeyShowPredictedIsotopes] as IBoolParameter;
        bp.Value = value;
      }
    }

    public bool UseBlockingCall
    {
      get
      {
        IBoolParameter bp = this[KeyUseBlockingCall] as IBoolParameter;
        return bp.Value;
      }
      set
      {
        IBoolParameter bp = this[KeyUseBlockingCall] as IBoolParameter;
        bp.Value = value;
      }
    }

    /// <summary>
    /// Clone this instance and return the clone.
    /// </summary>
    /// <returns>Cloned instance.</returns>
    public IPSetPlotReportSettings Clone()
    {
      // MakeClone builds the copy through the copy constructor, and that object implements
      // IPSetPlotReportSettings, so the `as` cast does not yield null.
      return MakeClone() as IPSetPlotReportSettings;
    }

    /// <summary>
    /// Specifies whether the parameters in this set are equal to the passed object's parameters.
    /// This comparator compares just the root leaf types and not the container types. So all Container and ParameterSet 
    /// Types are ignored during comparison.
    /// </summary>
    /// <param name="other">The object to compare the current Parameter SetTo.</param>
    /// <returns>Whether the passed in Parameter SetTo are equal to this instance.</returns>
    public bool Equals(IPSetPlotReportSettings other)
    {
      return base.Equals(other);
    }
    #endregion
    #endregion
    #region Properties
    /// <summary>
    /// Hands out and stores the array reference itself, with no copy, so later changes a caller
    /// makes to the array change this set's equality and XML output.
    /// </summary>
    public int[] VisibleDataItems
    {
      get
      {
        return m_visibleDataItems;
      }
      set
      {
        m_visibleDataItems = value;
      }
    }
    public int[] AvailableDataItems
    {
      get
      {
        return m_availableDataItems;
      }
      set
      {
        m_availableDataItems = value;
      }
    }
    #endregion
  }
}
