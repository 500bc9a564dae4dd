/*
 * Holds the display state of one plotted item: line colour and style, highlight, validation and
 * icon status, grouping and visibility. It also keeps a description and a check mark for each
 * DataView, read and written through whichever view is set as ActiveDataView. Every property
 * setter takes m_myLock and calls MarkAsChanged so the consistency tracking in the base class sees
 * each edit; getters read without locking. Copies go through the virtual CopyFrom and clones
 * through the virtual MakeClone, so a derived class can extend both without replacing the
 * constructors.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml.Serialization;

namespace Agilent.MassSpectrometry.DataAnalysis
{
  [Serializable]
  public class DisplayPreferences : ConsistencyBase, IDisplayPreferences, IConsistency, ICloneable, IDataViewDependent
  {
    #region Private Data Members
    private readonly int m_version;
    private bool m_highlighted;
    private ILineDefinition m_lineDefinition = new LineDefinition();
    private bool m_exhibit;
    /// <summary>
    /// Marked NonSerialized, so it is not written out; a deserialized instance does not run the
    /// constructor and holds false here until Visible is set.
    /// </summary>
    [NonSerialized] private bool m_visible;
    private ValidationStatus m_validationStatus;
    private IconStatus m_iconStatus;
    private DataView m_activeDataView;
    private int m_displayGroup;
    /// <summary>
    /// Keyed by DataView; Description and CheckMarkStatus index these with ActiveDataView, so the
    /// key must exist or the lookup throws KeyNotFoundException.
    /// </summary>
    private Dictionary<DataView, string> m_description = new Dictionary<DataView, string>();
    private Dictionary<DataView, CheckMarkStatus> m_checkMarkStatus = new Dictionary<DataView, CheckMarkStatus>();
    /// <summary>
    /// Shared with derived classes so their setters serialize each field write together with its
    /// MarkAsChanged call.
    /// </summary>
    protected object m_myLock = new object();
    #endregion Private Data Members


    #region Constructors

    public DisplayPreferences()
    {
      m_highlighted = false;
      InitializeDataViewDependentMembers();
      m_lineDefinition.Color = Color.Black;
      m_validationStatus = ValidationStatus.Unknown;
      m_iconStatus = IconStatus.NoIcon;
      m_exhibit = true;
      m_displayGroup = 0;
      m_visible = true;
    }

    /// <summary>
    /// Puts an entry for every value of the DataView enum into both per-view dictionaries, so the
    /// indexed getters work for any defined view before anything has been set.
    /// </summary>
    private void InitializeDataViewDependentMembers()
    {
      // Set default values for dictionary description.
      var array = Enum.GetValues(typeof(DataView));
      for (int i = 0; i < array.Length; i++)
      {
        DataView dataView = (DataView)array.GetValue(i);
        m_description[dataView] = string.Empty;
        m_checkMarkStatus[dataView] = CheckMarkStatus.None;
      }
    }

    public DisplayPreferences(DisplayPreferences source)
    {
      if (null == source)
      {
        throw new ArgumentNullException("The source object for the copy constructor is null.");
      }
      // CopyFrom is virtual, so this runs the most derived override; a derived copy constructor
      // that passes source to base(...) gets its own fields copied as well.
      CopyFrom(source);
    }

    /// <exception cref="ArgumentNullException"></exception>
    protected DisplayPreferences(IDisplayPreferences source, bool asReadOnlyWrapper)
    {
      if (null == source)
      {
        throw new ArgumentNullException("The source object for the copy constructor is null.");
      }

      CopyFrom(source);
    }

    protected IDisplayPreferences WriteableObject => this;

    #endregion Constructors


    #region Internal Methods

    protected virtual void CopyFrom(IDisplayPreferences source)
    {
      // A null source leaves the object untouched.
      if (null != source)
      {
        // Since this is a copy equals operator we want to copy EVERYTHING including blank

        var dp = source as DisplayPreferences;
        // The per-view dictionaries are private to this class, so a source that only implements
        // the interface is rejected with ArgumentException instead of being copied partly.
        if (null == dp)
        {
          throw new ArgumentException("source must be of type DiaplayPreferences");
        }

        ActiveDataView = dp.ActiveDataView;
        // New dictionaries are built from the source's entries, so later edits to one object's
        // views do not show in the other.
        m_description = new Dictionary<DataView, string>(dp.m_description);
        m_checkMarkStatus = new Dictionary<DataView, CheckMarkStatus>(dp.m_checkMarkStatus);

        // DisplayPreferences
        m_highlighted = source.Highlighted;
        // Without a source line definition the current one is kept; from the copy constructors
        // that is the fresh default from the field initializer.
        if (null != source.LineDefinition)
        {
          m_lineDefinition = source.LineDefinition.Clone();
        }
        
        m_validationStatus = source.ValidationStatus;
        m_iconStatus = source.IconStatus;
        m_displayGroup = source.DisplayGroup;
        m_exhibit = source.Exhibit;
        m_visible = source.Visible;
      }
    }

    /// <summary>
    /// Clone and ICloneable.Clone both come here, so an override returns the derived type from
    /// either entry point.
    /// </summary>
    protected virtual IDisplayPreferences MakeClone()
    {
      return new DisplayPreferences(this);
    }
    #endregion Internal Methods

    #region Public Methods and Properties

    #region ISourceDataDisplayPreferences region

    public CheckMarkStatus CheckMarkStatus
    {
      // Reads the entry for the current view; switching ActiveDataView changes what this returns
      // without touching the stored values.
      get => m_checkMarkStatus[ActiveDataView];
      set
      {
        lock (m_myLock)
        {
          m_checkMarkStatus[ActiveDataView] = value;
          MarkAsChanged();
        }
      }
    }

    public bool Exhibit
    {
      get => m_exhibit;
      set
      {
        lock (m_myLock)
        {
          m_exhibit = value;
          MarkAsChanged();
        }
      }
    }

    public string Description
    {
      get => m_description[ActiveDataView];
      set
      {
        lock (m_myLock)
        {
          m_description[ActiveDataView] = value;
          MarkAsChanged();
        }
      }
    }

    public bool Highlighted
    {
      get => m_highlighted;
      set
      {
        lock (m_myLock)
        {
          m_highlighted = value;
          MarkAsChanged();
        }
      }
    }

    public Color PrimaryColor => m_lineDefinition.Color;

    public ILineDefinition LineDefinition
    {
      get => m_lineDefinition;
      set
      {
        lock (m_myLock)
        {
          m_lineDefinition = value;
          MarkAsChanged();
        }
      }
    }

    /// <summary>
    /// set by service
    /// </summary>
    public ValidationStatus ValidationStatus
    {
      get => m_validationStatus;
      set
      {
        lock (m_myLock)
        {
          m_validationStatus = value;
          MarkAsChanged();
        }
      }
    }

    #endregion IDisplayPreferences region

    #region ICloneable Support
    /// <summary>
    /// Clone the display preferences object
    /// </summary>
    public IDisplayPreferences Clone()
    {
      return MakeClone();
    }
    #endregion

    public IconStatus IconStatus
    {
      get => m_iconStatus;
      set
      {
        lock (m_myLock)
        {
          m_iconStatus = value;
          MarkAsChanged();
        }
      }
    }

    public int DisplayGroup
    {
      get => m_displayGroup;
      set
      {
        lock (m_myLock)
        {
          m_displayGroup = value;
          MarkAsChanged();
        }
      }
    }

    /// <summary>
    /// user preference
    /// </summary>
    public bool Visible
    {
      get => m_visible;
      set
      {
        lock (m_myLock)
        {
          m_visible = value;
          MarkAsChanged();
        }
      }
    }

    #endregion

    #region ICloneable Members

    object ICloneable.Clone()
    {
      return MakeClone();
    }

    #endregion
    #region IConsistency Members

    protected override bool VHasChanged => base.VHasChanged;

    /// <summary>
    /// Runs the base consistency reset under the same lock as the setters, so it cannot interleave
    /// with a property change.
    /// </summary>
    protected override void VMakeConsistent()
    {
      lock (m_myLock)
      {
        base.VMakeConsistent();
      }
    }

    #endregion

    #region IDataViewDependent Members

    /// <summary>
    /// Changing the view takes no lock and does not call MarkAsChanged; it only selects which
    /// stored description and check mark are exposed.
    /// </summary>
    public DataView ActiveDataView
    {
      get { return m_activeDataView; }
      set { m_activeDataView = value; }
    }

    public bool IsVisibleInActiveDataView => Visible;

    #endregion
  }
}
