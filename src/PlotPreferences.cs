/*
 * Extends the display preferences with what is needed to draw a plot: axis labels and units, zoom
 * ranges, peak and baseline drawing flags, annotation styles, precision, named lists of plot
 * symbols and an annotation list. Instances are binary-serialized. The OnDeserializing and
 * OnDeserialized hooks fill fields missing from older streams, then upgrade by the stored
 * m_version. ConvertUnits moves the X axis between retention-time units and the Y axis between
 * intensity units, rewriting zoom range, bold regions, labels and annotation positions. It then
 * calls UpdatePrecision to bring stored precision, the zoom range, bold regions and caliper
 * annotations into line with the new units.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;

namespace Agilent.MassSpectrometry.DataAnalysis
{

  using PlotSymbolListList = System.Collections.Generic.List<System.Collections.Generic.List<IPlotSymbol>>;
  /// <summary>
  /// Represents GUI preferences of a Chromatogram or MSSpectrum that needs to be
  /// persisted to the file.
  /// </summary>
  /// <remarks>
  /// Inherits all the preferences from DisplayPreferences interface. This
  /// class is created to hold preferences specific to spectrum and
  /// chromatogram.
  /// </remarks>
  [Serializable]
  public class PlotPreferences : DisplayPreferences, IPlotPreferences, IConvertibleValueContainer
  {
    #region Private Data Members
    private bool m_SuppressNegative;
    private bool m_fillPeaks;
    private bool m_drawBaselines;
    private bool m_identifyPeakStartEnd;
    private bool m_identifyBaselineCalcPoints;
    private bool m_showSecondTitle;
    private string m_xAxisLabel;
    private string m_yAxisLabel;
    private string m_xAxisUnitLabel;
    private string m_yAxisUnitLabel;
    private IRange m_xZoomRange;
    private IRange m_yZoomRange;
    private DrawingMode m_DrawingMode;
    private TimeSegmentAnnotations m_timeSegmentAnnotations;
    private Color m_timeSegmentAnnotationColor;
    private PeakHighlightAnnotations m_peakHighlightAnnotations;
    private Color m_peakHighlightColor;
    private RangeCollection m_boldXRegions;
    private DisplayPrecisionType m_precisionType;
    private long m_precisionDigits;
    private bool m_anchored;
    /// <summary>
    /// Single symbol list found only in version-0 streams; OnDeserialized moves it into the keyed
    /// lists and clears it.
    /// </summary>
    private System.Collections.Generic.List<IPlotSymbol> m_plotSymbolCol;
    /// <summary>
    /// Parallel to m_plotSymbolKeyList: the list at index i belongs to the key at index i, and
    /// every add or remove in this class touches both lists at the same index.
    /// </summary>
    [OptionalField(VersionAdded = 2)]
    private PlotSymbolListList m_plotSymbolListList;
    [OptionalField(VersionAdded = 2)]
    private System.Collections.Generic.List<string> m_plotSymbolKeyList;
    [OptionalField(VersionAdded = 2)]
    private IUnitsAndPrecision m_xUnitsAndPrecision;
    [OptionalField(VersionAdded = 2)]
    private IUnitsAndPrecision m_yUnitsAndPrecision;
    [OptionalField(VersionAdded = 2)]
    private PeakFillStyle m_peakFillStyle;
    [OptionalField(VersionAdded = 3)]
    private bool m_showStructure;
    [OptionalField(VersionAdded = 3)]
    private Color m_structureColor;
    [OptionalField(VersionAdded = 3)]
    private bool m_UsePlotColorForStrcture;
    private IAnnotationList m_annotationList;
    #endregion Private Data Members

    /// <summary>
    /// Key under which version-0 symbol data is filed when an old stream is upgraded.
    /// </summary>
    public static readonly string KeyPlotSymbol_Precursors = "P";
    public static readonly string KeyPlotSymbol_IsotopeAbundance = "I";

    public IAnnotationList AnnotationList
    {
      get => m_annotationList;
      set => m_annotationList = value;
    }

    /// <summary>
    /// Runs before field values are read from the stream, so fields an older stream lacks keep
    /// these values instead of null; fields present in the stream overwrite them.
    /// </summary>
    [OnDeserializing()]
    private void OnDeserializing(System.Runtime.Serialization.StreamingContext context)
    {
      m_xUnitsAndPrecision = null;
      m_yUnitsAndPrecision = null;
      m_peakFillStyle = PeakFillStyle.Normal;
      m_plotSymbolListList = new PlotSymbolListList();
      m_plotSymbolKeyList = new System.Collections.Generic.List<string>();
      m_annotationList = new AnnotationList();
    }

    [OnDeserialized()]
    private void OnDeserialized(System.Runtime.Serialization.StreamingContext context)
    {
      // Example: a version-0 stream with three symbols in m_plotSymbolCol ends with key list
      // ["P"], one list of those three symbols at index 0, and m_plotSymbolCol null. A null or
      // empty old list adds nothing.
      if (m_version == 0)
      {
        if (m_plotSymbolCol != null && m_plotSymbolCol.Count > 0)
        {
          m_plotSymbolKeyList.Add(KeyPlotSymbol_Precursors);
          m_plotSymbolListList.Add(m_plotSymbolCol);
          m_plotSymbolCol = null;
        }
      }
      // Streams from before version 3 had no structure fields, so they get the same defaults
      // Initialize gives a new object.
      if (m_version <= 2)
      {
        m_showStructure = true;
        m_structureColor = Color.Blue;
        m_UsePlotColorForStrcture = true;
      }
    }
  

    #region Constructors

    /// <summary>
    /// Stored with each serialized instance; OnDeserialized compares the value read from the stream
    /// against 0 and 2 to pick which upgrades to apply.
    /// </summary>
    private readonly int m_version = 4;

    public PlotPreferences()
    {
      Initialize();
    }

    /// <summary>
    /// The base constructor calls the virtual CopyFrom, which reaches the override here, so the
    /// plot fields are copied before this body runs; Initialize is not called on this path.
    /// </summary>
    public PlotPreferences(PlotPreferences source) : base(source)
    {
    }
    /// <summary>
    /// A source that is a DisplayPreferences but not an IPlotPreferences copies its base fields and
    /// then gets the Initialize defaults, because CopyOnlyPlotPreferences receives null from the
    /// cast.
    /// </summary>
    public PlotPreferences(IDisplayPreferences source) : base(source, false)
    {
    }
    private PlotPreferences(IPlotPreferences source, bool asReadOnlyWrapper) : base(source, asReadOnlyWrapper)
    {
    }

    /// <summary>
    /// Default state for a new plot: no peak filling or baselines, stairs drawing, generic axis
    /// labels, empty unit labels, two decimal places and empty symbol and annotation lists. Also
    /// the fallback when CopyOnlyPlotPreferences gets a null source.
    /// </summary>
    void Initialize()
    {
      m_SuppressNegative = false;
      m_fillPeaks = false;
      m_drawBaselines = false;
      m_identifyPeakStartEnd = false;
      m_identifyBaselineCalcPoints = false;
      m_DrawingMode = DrawingMode.Stairs;
      m_xAxisLabel = "X Values";
      m_yAxisLabel = "Y Values";
      m_xAxisUnitLabel = string.Empty;
      m_yAxisUnitLabel = string.Empty;
      m_timeSegmentAnnotations = TimeSegmentAnnotations.Shaded;
      m_timeSegmentAnnotationColor = Color.Gray;
      m_peakHighlightAnnotations = PeakHighlightAnnotations.Caption | PeakHighlightAnnotations.Cursor | PeakHighlightAnnotations.YAxis;
      m_peakHighlightColor = Color.Red;
      m_xZoomRange = new MinMaxRange();
      m_yZoomRange = new MinMaxRange();
      m_precisionType = DisplayPrecisionType.DecimalPlaces;
      m_precisionDigits = 2; // Default precision is 2
      m_showSecondTitle = false;
      m_boldXRegions = null;
      m_plotSymbolCol = null;
      m_plotSymbolKeyList = new System.Collections.Generic.List<string>();
      m_plotSymbolListList = new PlotSymbolListList();
      m_xUnitsAndPrecision = null;
      m_yUnitsAndPrecision = null;
      m_peakFillStyle = PeakFillStyle.Normal;
      m_showStructure = true;
      m_structureColor = Color.Blue;
      m_UsePlotColorForStrcture = true;
      m_annotationList = new AnnotationList();
    }
    #endregion

    #region Internal Methods

    protected override void CopyFrom(IDisplayPreferences source)
    {
      base.CopyFrom(source);

      CopyOnlyPlotPreferences(source as IPlotPreferences);
    }

    /// <summary>
    /// Copies only the fields declared in this class and leaves the base fields alone; being
    /// public, it can also be called on its own to take plot settings from another object.
    /// </summary>
    public void CopyOnlyPlotPreferences(IPlotPreferences source)
    {
      if (null!=source)
      {
        // Since this is a copy equals operator we want to copy EVERYTHING including blank

        // PlotPreferences
        m_SuppressNegative = source.SuppressNegative;
        m_fillPeaks = source.FillPeaks;
        m_drawBaselines = source.DrawBaseline;
        m_identifyPeakStartEnd = source.IdentifyPeakStartEnd;
        m_identifyBaselineCalcPoints = source.IdentifyBaselineCalcPoints;
        m_DrawingMode = source.DrawingMode;
        m_xAxisLabel = source.XAxisLabel;
        m_yAxisLabel = source.YAxisLabel;
        m_xAxisUnitLabel = source.XAxisUnitLabel;
        m_yAxisUnitLabel = source.YAxisUnitLabel;
        // A null zoom range in the source leaves this object's own range in place; bold regions,
        // below, are cleared first, so a null source value does carry over for them.
        if (null != source.XZoomRange)
        {
          m_xZoomRange = source.XZoomRange.Clone();
        }
        if (null != source.YZoomRange)
        {
          m_yZoomRange = source.YZoomRange.Clone();
        }
        m_showSecondTitle = source.ShowSecondTitle;
        m_boldXRegions = null;
        if (null != source.BoldXRegions)
        {
          m_boldXRegions = source.BoldXRegions.Clone();
        }
        m_timeSegmentAnnotationColor = source.TimeSegmentAnnotationColor;
        m_timeSegmentAnnotations = source.TimeSegmentAnnotations;
        m_anchored = source.Anchored;
        m_peakHighlightAnnotations = source.PeakHighlightAnnotations;
        m_peakHighlightColor = source.PeakHighlightColor;
        // Keyed symbol lists are rebuilt as new lists holding the same symbol objects, so adding
        // or removing symbols on the copy does not alter the source's lists.
        m_plotSymbolKeyList = new System.Collections.Generic.List<string>();
        m_plotSymbolListList = new PlotSymbolListList();
        System.Collections.Generic.List<string> keys = source.PlotSymbolKeys;
        for (int i = 0; i < keys.Count; i++)
        {
          string key = keys[i];
          var newlist = new System.Collections.Generic.List<IPlotSymbol>(source.GetPlotSymbolList(key));

          m_plotSymbolKeyList.Add(key);
          m_plotSymbolListList.Add(newlist);
        }
        m_precisionDigits = source.PrecisionDigits;
        m_precisionType = source.PrecisionType;

        // These are whatever the source's getters return; for a PlotPreferences source those
        // getters already hand back fresh copies. The annotation list further down is cloned
        // through ICloneable rather than shared by reference.
        m_xUnitsAndPrecision = source.XUnitsAndPrecision;
        m_yUnitsAndPrecision = source.YUnitsAndPrecision;
        // Reads the raw field from a PlotPreferences source because its getter reports None
        // whenever FillPeaks is off, which would lose the chosen style.
        m_peakFillStyle = source is PlotPreferences plotSource ? plotSource.m_peakFillStyle : source.PeakFillStyle;
        // Version 3 added structure
        m_showStructure = source.ShowStructure;
        m_structureColor = source.StructureColor;
        m_UsePlotColorForStrcture = source.UsePlotColorForStrcture;
        // add annotations
        m_annotationList = (IAnnotationList)(source.AnnotationList as ICloneable).Clone();
      }
      else
      {
        Initialize();
      }
    }
    protected override IDisplayPreferences MakeClone()
    {
      return new PlotPreferences(this);
    }
    #endregion Internal Methods

    #region Public Methods and Properties

    #region IPlotPreferences region
    
    /// <summary>
    /// For handling User Range Request
    /// </summary>
    public RangeCollection BoldXRegions
    {
      get => m_boldXRegions;
      set
      {
        lock (m_myLock)
        {
          m_boldXRegions = value;
          MarkAsChanged();
        }
      }
    }

    public bool ShowSecondTitle
    {
      get => m_showSecondTitle;
      set
      {
        lock (m_myLock)
        {
          m_showSecondTitle = value;
          MarkAsChanged();
        }
      }
    }

    public string XAxisUnitLabel
    {
      get => m_xAxisUnitLabel;
      set
      {
        lock (m_myLock)
        {
          m_xAxisUnitLabel = value;
          MarkAsChanged();
        }
      }
    }

    public DrawingMode DrawingMode
    {
      get => m_DrawingMode;
      set
      {
        lock (m_myLock)
        {
          m_DrawingMode = value;
          MarkAsChanged();
        }
      }
    }

    public bool Anchored
    {
      get => m_anchored;
      set
      {
        lock (m_myLock)
        {
          m_anchored = value;
          MarkAsChanged();
        }
      }
    }

    public bool SuppressNegative
    {
      get => m_SuppressNegative;
      set
      {
        lock (m_myLock)
        {
          m_SuppressNegative = value;
          MarkAsChanged();
        }
      }
    }

    public string XAxisLabel
    {
      get => m_xAxisLabel;
      set
      {
        lock (m_myLock)
        {
          m_xAxisLabel = value;
          MarkAsChanged();
        }
      }
    }

    public string YAxisUnitLabel
    {
      get => m_yAxisUnitLabel;
      set
      {
        lock (m_myLock)
        {
          m_yAxisUnitLabel = value;
          MarkAsChanged();
        }
      }
    }

    public string YAxisLabel
    {
      get => m_yAxisLabel;
      set
      {
        lock (m_myLock)
        {
          m_yAxisLabel = value;
          MarkAsChanged();
        }
      }
    }

    public IRange XZoomRange
    {
      get => m_xZoomRange;
      set
      {
        lock (m_myLock)
        {
          m_xZoomRange = value;
          MarkAsChanged();
        }
      }
    }

    public IRange YZoomRange
    {
      get => m_yZoomRange;
      set
      {
        lock (m_myLock)
        {
          m_yZoomRange = value;
          MarkAsChanged();
        }
      }
    }

    public IUnitsAndPrecision XUnitsAndPrecision
    {
      // 8.0 parallel zooming changes added this, this is only special case, units and prevision are usually managed by cdf range

      get {

        // Returns a new UnitsAndPrecision built from the stored one, so editing the result does
        // not change this object. Null means no X units were set, and the X conversion and
        // precision code then fall back to the zoom range.
        if (null == m_xUnitsAndPrecision) return null;
        return new UnitsAndPrecision(m_xUnitsAndPrecision);
      }
      set
      {
        // Stores a new object built from value rather than the caller's instance; unlike most
        // setters here it takes no lock.
        m_xUnitsAndPrecision = new UnitsAndPrecision(value);
        MarkAsChanged();
      }
    }

    public IUnitsAndPrecision YUnitsAndPrecision
    {
      // 8.0 parallel zooming changes added this, this is only special case, units and prevision are usually managed by cdf range
      get {

        if (null == m_yUnitsAndPrecision) return null;
        return new UnitsAndPrecision(m_yUnitsAndPrecision);
      }
      set {

        m_yUnitsAndPrecision = new UnitsAndPrecision(value);
        MarkAsChanged();
      }


    }

    /// <summary>
    /// Reads and writes the colour inside the current LineDefinition, so the change goes through
    /// that object and not through a setter of this class.
    /// </summary>
    public Color LineColor
    { get { return PrimaryColor; } set { this.LineDefinition.Color = value; } }

    public bool FillPeaks
    {
      get => m_fillPeaks;
      set
      {
        lock (m_myLock)
        {
          m_fillPeaks = value;
          MarkAsChanged();
        }
      }
    }

    /// <summary>
    /// Example: setting Normal stores it and turns FillPeaks on. Setting FillPeaks to false
    /// afterwards makes this getter report None while Normal stays stored, and turning FillPeaks
    /// back on brings Normal back. Setting None turns FillPeaks off.
    /// </summary>
    public PeakFillStyle PeakFillStyle
    {
      get
      {
        if (!m_fillPeaks) return PeakFillStyle.None;
        return m_peakFillStyle;
      }
      set
      {
        lock (m_myLock)
        {
          m_peakFillStyle = value;
          m_fillPeaks = m_peakFillStyle != PeakFillStyle.None;
          MarkAsChanged();
        }
      }
    }

    public bool DrawBaseline
    {
      get => m_drawBaselines;
      set
      {
        lock (m_myLock)
        {
          m_drawBaselines = value;
          MarkAsChanged();
        }
      }
    }

    public bool IdentifyPeakStartEnd
    {
      get => m_identifyPeakStartEnd;
      set
      {
        lock (m_myLock)
        {
          m_identifyPeakStartEnd = value;
          MarkAsChanged();
        }
      }
    }

    public bool IdentifyBaselineCalcPoints
    {
      get => m_identifyBaselineCalcPoints;
      set
      {
        lock (m_myLock)
        {
          m_identifyBaselineCalcPoints = value;
          MarkAsChanged();
        }
      }
    }

    public TimeSegmentAnnotations TimeSegmentAnnotations
    {
      get => m_timeSegmentAnnotations;
      set
      {
        lock (m_myLock)
        {
          m_timeSegmentAnnotations = value;
          MarkAsChanged();
        }
      }
    }

    public Color TimeSegmentAnnotationColor
    {
      get => m_timeSegmentAnnotationColor;
      set
      {
        lock (m_myLock)
        {
          m_timeSegmentAnnotationColor = value;
          MarkAsChanged();
        }
      }
    }

    public PeakHighlightAnnotations PeakHighlightAnnotations
    {
      get => m_peakHighlightAnnotations;
      set
      {
        lock (m_myLock)
        {
          m_peakHighlightAnnotations = value;
          MarkAsChanged();
        }
      }
    }

    public Color PeakHighlightColor
    {
      get => m_peakHighlightColor;
      set
      {
        lock (m_myLock)
        {
          m_peakHighlightColor = value;
          MarkAsChanged();
        }
      }
    }

    public DisplayPrecisionType PrecisionType
    {
      get => m_precisionType;
      set
      {
        lock (m_myLock)
        {
          m_precisionType = value;
          MarkAsChanged();
        }
      }
    }

    public long PrecisionDigits
    {
      get => m_precisionDigits;
      set
      {
        lock (m_myLock)
        {
          m_precisionDigits = value;
          MarkAsChanged();
        }
      }
    }

    /// <summary>
    /// Returns a copy of the keys, so callers can iterate or alter it without affecting the stored
    /// order.
    /// </summary>
    public System.Collections.Generic.List<string> PlotSymbolKeys => new System.Collections.Generic.List<string>(m_plotSymbolKeyList);

    /// <summary>
    /// Returns the stored list itself, not a copy, so edits to it show in this object without
    /// MarkAsChanged; an unknown key gives null.
    /// </summary>
    public System.Collections.Generic.List<IPlotSymbol> GetPlotSymbolList(string key)
    {
      if (m_plotSymbolKeyList.Contains(key))
      {
        int index = m_plotSymbolKeyList.IndexOf(key);
        return m_plotSymbolListList[index];
      }
      else
      {
        return null;
      }
    }

    /// <summary>
    /// A null list removes the key and its list at the same index. A non-null list replaces the
    /// entry for an existing key or appends both at the end. Any non-null call counts as a change,
    /// even if the same list is passed again; removing an absent key does nothing.
    /// </summary>
    public void SetPlotSymbolList(string key, System.Collections.Generic.List < IPlotSymbol> list)
    {
      lock (m_myLock)
      {
        bool changed = false;

        if (null == list)
        {
          if (m_plotSymbolKeyList.Contains(key))
          {
            int index = m_plotSymbolKeyList.IndexOf(key);
            m_plotSymbolKeyList.RemoveAt(index);
            m_plotSymbolListList.RemoveAt(index);
            changed = true;
          }
        }
        else
        {
          if (m_plotSymbolKeyList.Contains(key))
          {
            int index = m_plotSymbolKeyList.IndexOf(key);
            m_plotSymbolListList[index] = list;
          }
          else
          {
            m_plotSymbolKeyList.Add(key);
            m_plotSymbolListList.Add(list);
          }
          changed = true;
        }

        if (changed)
        {
          MarkAsChanged();
        }
      }
    }

    /// <summary>
    /// Uses "%" as the Y unit label for the two normalized-to-maximum modes and an empty label for
    /// every other mode. Returns true only when the label text actually changed; it neither locks
    /// nor calls MarkAsChanged.
    /// </summary>
    public bool ChangeNormalization(NormalizationModes normMode)
    {
      bool changed = false;
      if ((normMode == NormalizationModes.NormalizedToMaxIntensityVisible) || (normMode==NormalizationModes.NormalizedToMaxIntensityOverAll))
      {
        if (m_yAxisUnitLabel != "%")
        {
          m_yAxisUnitLabel = "%";
          changed = true;
        }
      }
      else if (m_yAxisUnitLabel != string.Empty)
      {
        m_yAxisUnitLabel = string.Empty;
        changed = true;
      }
      return changed;
    }
    #region Structure and Compound

    /// <summary>
    /// These three structure setters neither lock nor call MarkAsChanged.
    /// </summary>
    public bool ShowStructure
    {
      get => m_showStructure;
      set => m_showStructure = value;
    }

    public System.Drawing.Color StructureColor
    {
      get => m_structureColor;
      set => m_structureColor = value;
    }

    public bool UsePlotColorForStrcture
    {
      get => m_UsePlotColorForStrcture;
      set => m_UsePlotColorForStrcture = value;
    }
    #endregion Structute and Compound


    #endregion

    #region ICloneable Support
    /// <summary>
    /// Hides the base Clone to return the plot interface; MakeClone here builds a PlotPreferences,
    /// so the cast succeeds for this class.
    /// </summary>
    public new IPlotPreferences Clone()
    {
      return MakeClone() as IPlotPreferences;
    }

    #endregion
    #endregion

    #region DMB Data Units Functions and Properties

    /// <summary>
    /// Both arguments are required. The bool |= always evaluates its right side, so the Y axis is
    /// converted even when X already changed. UpdatePrecision always runs afterwards, but its
    /// result is not added, so the return value reports only unit changes.
    /// </summary>
    public bool ConvertUnits(IPSetUnits units, IUnitsConverter converter)
    {
      if (null == units || null == converter)
      {
        throw new ArgumentNullException();
      }

      bool changed = ConvertXUnits(units, converter);
      changed |= ConvertYUnits(units, converter);

      UpdatePrecision();

      return changed;
    }


    /// <summary>
    /// Takes the current X type and unit from m_xUnitsAndPrecision when set, otherwise from the
    /// zoom range, and throws if either is Unknown. Only retention time is converted; any other
    /// value type returns false with nothing touched.
    /// </summary>
    private bool ConvertXUnits(IPSetUnits units, IUnitsConverter converter)
    {
      DataValueType valueType = DataValueType.Unknown;
      DataUnit dataUnit = DataUnit.Unknown;

      if (null != m_xUnitsAndPrecision)
      {
        valueType = m_xUnitsAndPrecision.DataValueType;
        dataUnit = m_xUnitsAndPrecision.DataUnit;
      }
      else
      {
        valueType = m_xZoomRange.DataValueType;
        dataUnit = m_xZoomRange.DataUnit;
      }

      if (DataValueType.Unknown == valueType) throw new ArgumentException("DataValueType is not specified!");
      if (DataUnit.Unknown == dataUnit) throw new ArgumentException("DataUnit is not specified!");

      // 1-14-19 peakExtract integration changes
      if (valueType != DataValueType.RetentionTime) return false; // force it off for msposition unit

      // gets the right unit for the valuetype - one per file for this valuetype
      DataUnit newDataUnit = units.GetUnits(valueType);
      bool changed = false;

      // Example: a zoom range in one time unit, with units.GetUnits returning another, converts
      // the bold regions, the zoom range bounds and unit, and the X unit label. It also moves the
      // X positions of generic annotations and the start and end of delta-mass calipers. Other
      // annotation types keep their positions.
      if ((DataUnit.Unknown != newDataUnit) && (dataUnit != newDataUnit))
      {
        // time
        (m_boldXRegions as IConvertibleValueContainer)?.ConvertUnits(units, converter);
        converter.Convert(dataUnit, newDataUnit, m_xZoomRange);

        m_xZoomRange.DataUnit = newDataUnit;
        m_xAxisUnitLabel = BaseUtilities.GetEnumString(newDataUnit);

        if (m_annotationList != null && m_annotationList.Annotations.Count > 0)
        {
          foreach (var annotation in m_annotationList.Annotations) // V10 - bug fix let the Ranges and XDC Values convert with auto
          {
            if (annotation is GenericAnnotation) // simple 
            {
              GenericAnnotation ga = annotation as GenericAnnotation;
              ga.BodyXDC = converter.Convert(dataUnit,newDataUnit, ga.BodyXDC);
              ga.AnchoredProperties.TipDataX =( converter.Convert(dataUnit, newDataUnit, ga.AnchoredProperties.TipDataX));
            }
            else if (annotation is DeltaMassCaliper) // range
            {
              DeltaMassCaliper dmc = annotation as DeltaMassCaliper;
              dmc.StartDataX = (converter.Convert(dataUnit, newDataUnit, dmc.StartDataX));
              dmc.EndDataX = (converter.Convert(dataUnit, newDataUnit, dmc.EndDataX));
            }
          }

        }


        changed = true;
      }

      // exception for 8.0 when we zoom we may make xunits for the display not exist when is not set externally
      if (changed ||null == m_xUnitsAndPrecision)
      {
        // When no X units object exists yet, one is created with one decimal place and the target
        // unit, so later calls read the type from it instead of the zoom range; an existing one
        // has its unit updated only after a conversion.
        if (null == m_xUnitsAndPrecision)
        {
          m_xUnitsAndPrecision = new UnitsAndPrecision(valueType, newDataUnit, DisplayPrecisionType.DecimalPlaces,1);
        }
        m_xUnitsAndPrecision.DataUnit = newDataUnit;
      }

      // 8.0 end changes above
      
      return changed;
    }

    /// <summary>
    /// The Y axis converts only when Y units are set and the value type is Intensity; an Unknown
    /// type or unit throws, while any other known type returns false.
    /// </summary>
    private bool ConvertYUnits(IPSetUnits units, IUnitsConverter converter)
    {
      if (null == m_yUnitsAndPrecision) return false;

      DataValueType valueType = m_yUnitsAndPrecision.DataValueType;
      DataUnit dataUnit = m_yUnitsAndPrecision.DataUnit;

      if  (DataValueType.Unknown == valueType) throw new ArgumentException("DataValueType is not specified!");
      if  (DataUnit.Unknown == dataUnit) throw new ArgumentException("DataUnit is not specified!");

      // 8.0 only intensity is converted on the y axis
      if (valueType != DataValueType.Intensity) return false;

      DataUnit newDataUnit = units.GetUnits(valueType);

      bool changed = false;

      if ((DataUnit.Unknown != newDataUnit) && (dataUnit != newDataUnit))
      {
        // Replaces the Y axis label, not the unit label, with the upper-case name of the new unit.
        m_yAxisLabel = BaseUtilities.GetEnumString(newDataUnit,
          DataValueType.Unknown, StringType.Simple, StringCasing.UpperCase);
        m_yUnitsAndPrecision.DataUnit = newDataUnit;
        changed = true;
      }

      return changed;
    }


    /// <summary>
    /// Looks up precision for the Y units and for the X type and unit in PrecisionLibrary,
    /// defaulting to one decimal place when no entry is found. Returns true if any stored precision
    /// changed.
    /// </summary>
    public bool UpdatePrecision()
    {
      bool changed = false;

      // set the precision again in case the zoom range changed
      IPrecisionInfo precisionInfo = null;
      DisplayPrecisionType precisionType;
      long digits;

      // precision for the y axis
      if (null != m_yUnitsAndPrecision)
      {
        precisionInfo = PrecisionLibrary.GetPrecision(m_yUnitsAndPrecision.DataValueType, m_yUnitsAndPrecision.DataUnit);

        precisionType = DisplayPrecisionType.DecimalPlaces;
        digits = 1; // 4.2
        if (null != precisionInfo)
        {
          precisionType = precisionInfo.PrecisionType;
          digits = precisionInfo.Digits;
        }

        // The Y units object is always rewritten with the looked-up values; changed records only
        // whether they differed.
        changed = ((m_yUnitsAndPrecision.PrecisionType != precisionType) ||
                   (m_yUnitsAndPrecision.PrecisionDigits != digits));

        m_yUnitsAndPrecision.PrecisionType = precisionType;
        m_yUnitsAndPrecision.PrecisionDigits = digits;
      }

      // precision for the x axis
      DataValueType valueType = DataValueType.Unknown;
      DataUnit dataUnit = DataUnit.Unknown;

      if (null != m_xUnitsAndPrecision)
      {
        valueType = m_xUnitsAndPrecision.DataValueType;
        dataUnit = m_xUnitsAndPrecision.DataUnit;
      }
      else
      {
        valueType = m_xZoomRange.DataValueType;
        dataUnit = m_xZoomRange.DataUnit;
      }

      // X type and unit come from the same place as in ConvertXUnits, and either being Unknown
      // throws, so this fails on an object whose X axis was never given units.
      if (DataValueType.Unknown == valueType)
      {
        throw new ArgumentException(
          "Error--Plotpreference DataValueType for the XZoomRange is not specified!");
      }

      if (DataUnit.Unknown == dataUnit)
      {
        throw new ArgumentException("Error--PlotPreference DataUnit for the XZoomRange is not specified!"); // 4..2
      }

      precisionInfo = PrecisionLibrary.GetPrecision(valueType, dataUnit);
      precisionType = DisplayPrecisionType.DecimalPlaces;
      digits = 1; // 4.2
      if (null != precisionInfo)
      {
        precisionType = precisionInfo.PrecisionType;
        digits = precisionInfo.Digits;
      }

      // The zoom range is updated only together with a change to the stored field. Example: a
      // stored two decimal places and a library entry of four sets both m_precisionDigits and the
      // zoom range digits to 4 and returns true.
      if (precisionType != m_precisionType)
      {
        m_precisionType = precisionType;
        m_xZoomRange.PrecisionType = precisionType;
        changed = true;
      }

      if (digits != m_precisionDigits)
      {
        m_precisionDigits = digits;
        m_xZoomRange.PrecisionDigits = digits;
        changed = true;
      }

      // Make bold regions consistent with x values
      IConvertibleValueContainer boldRegions = m_boldXRegions;
      // Bold regions update their own precision and report whether they changed.
      if (null != boldRegions)
      {
        changed |= boldRegions.UpdatePrecision();
      }

      // maybe update overall annotation precision, delta mass caliper only one now 9.0 2-1-2018
      if (m_annotationList != null && m_annotationList.Annotations.Count > 0)
      {
        // Every delta-mass caliper gets the X precision, whether or not it changed; other
        // annotation types are left alone, and this step does not affect the return value.
        foreach (var annotation in m_annotationList.Annotations)
        {
          if (annotation is DeltaMassCaliper)
          {
            DeltaMassCaliper dmc = annotation as DeltaMassCaliper;
            dmc.CaliperPrecisionType=m_precisionType;
            dmc.CaliperPrecisionDigits=m_precisionDigits;
          }
        }

      }

      return changed;
    }

    #endregion DMB Data Units Functions and Properties
  }
}
