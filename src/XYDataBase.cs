using System;
using System.Text;
using System.Runtime.Serialization;
using Agilent.MassSpectrometry.DataAnalysis;
using System.Xml;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    //-------------------------------------------------
    //
    //          XYDataBase
    //
    //-------------------------------------------------
    /// <summary>
    /// XY Data base
    /// </summary>
    [Serializable]
    abstract public class XYDataBase :
        ConsistencyBase, ICloneable, IConvertibleValueContainer, IUnitsConverter, IUnitsConverterDelayed
    {
        // IMPORTANT: This version field is needed for reasons specified below regarding the version attribute.
        // Due to funky ordering of serialization and deserialization events, this must be set in a constructor
        readonly private int m_version = 3;      // Version flag used for serialization



        #region interface IConvertibleValueContainer

        public void ConvertToXUnit(IConvertibleValueContainer valueContainer)
        {
            // The base CreatePSetUnits returns null, so this method always throws unless a derived
            // class overrides it.
            IPSetUnits units = CreatePSetUnits();
            if( units != null )
            {
                IUnitsConverter converter = this;
                // This object's delay is swapped into the converter only for the length of the
                // conversion. The finally block restores the saved value even if the conversion
                // throws, so the converter is never left holding this object's delay.
                double saveDelayValue = FXDataBase.UnitConverterDelayChange(ref converter, m_delayTime);
                try
                {
                    valueContainer.ConvertUnits(units, converter);
                }
                finally
                {
                    FXDataBase.UnitConverterDelayRestore(converter, saveDelayValue);
                }
            }
            else
            {
                throw (new ArgumentNullException("Null reference found in either PSetUnits or PSetPrecision."));
            }
        }

        public virtual IPSetUnits CreatePSetUnits()
        {
            return null;
        }

        public virtual IPSetPrecision CreatePSetPrecision()
        {
            return null;
        }

        public void WriteFile(String filePath, String delimitor, Boolean appendData)
        {
            throw (new NotImplementedException("Not Implemented for the class!"));
        }

        public void WriteXML(XmlWriter writer)
        {
            throw (new NotImplementedException("Not Implemented for the class!"));
        }


        #endregion interface IConvertibleValueContainer


        #region interface IUnitsConverter

        virtual public bool ConvertUnits(IPSetUnits units, IUnitsConverter converter)
        {
            // Same swap-and-restore of the delay as in ConvertToXUnit. The converter reference may
            // be replaced through ref, so the restore is given the possibly new reference.
            double saveDelayValue = FXDataBase.UnitConverterDelayChange(ref converter, m_delayTime);
            try
            {
                // A store must be assigned; it starts as null.
                IConvertibleValueContainer myXYData =  m_XYStore;
                return myXYData.ConvertUnits(units, converter);
            }
            finally
            {
                FXDataBase.UnitConverterDelayRestore(converter, saveDelayValue);
            }
        }

        virtual public bool UpdatePrecision()
        {
            return m_XYStore.UpdatePrecision();
        }

        #endregion interface IUnitsConverter

        #region interface XYDataBase

        #region protected interface XYDataBase

        #region new protected section

        /// <summary>
        /// Each concrete class makes its own copy. Both Clone methods and the Spectrum Clone go
        /// through this method.
        /// </summary>
        protected abstract XYDataBase VMakeClone();

        //BaseLimits
        virtual protected IXYLimits BaseLimits
        {
          get { return m_XYStore.Limits; }
        }

        protected IXYStore BaseXYStore
        {
          get
          {
            lock (m_myLock)
            {
              return m_XYStore;
            }
          }
          set
          {
            lock (m_myLock)
            {
              m_XYStore = value;
              // If the derived class changes the store member from the default
              // we need to notify the new store that its min should be 0.
              BaseXYArrayStore theArrayStore = value as BaseXYArrayStore;
              // The new store gets ForcedZeroYMin to match the current drawing mode. Bar data then
              // always keeps a zero y baseline, whichever store is assigned.
              if( theArrayStore != null )
              { 
                theArrayStore.ForcedZeroYMin = m_defaultDrawingMode == DrawingMode.Bar;
              }
              // Marking the object as changed makes the next Title or ToString call rebuild the
              // titles.
              MarkAsChanged();
            }
          }
        }


        #endregion new protected section



        #region cloned from ConsistencyRoot
        /// <summary>
        /// Copy from the given source
        /// </summary>
        /// <param name="source"></param>
        protected XYDataBase(XYDataBase source)
        {
            if (source == null)
            {
                throw new ArgumentNullException(
                    "The source object for the copy constructor is null.");
            }

            //Copy
            CopyFrom(source);
            //Update
            MarkAsChanged();
        }

        /// <summary>
        /// Copy from the given source
        /// </summary>
        /// <param name="source"></param>
        protected XYDataBase(XYDataBase source, bool asReadOnlyWrapper)
        {
            if (source == null)
            {
                throw new ArgumentNullException(
                    "The source object for the copy constructor is null.");
            }

            //Copy
            CopyFrom(source);
            //Update
            MarkAsChanged();
        }


        #endregion cloned from ConsistencyRoot


        #endregion protected interface XYDataBase

        #region private interface XYDataBase

        private void Initialize()
        {
            // The store stays null until a derived class assigns one through BaseXYStore. Most
            // members read the store without checking for null.
            m_XYStore                   = null;
            m_title                     = string.Empty;
            m_shortTitle                = string.Empty;
            m_defaultDrawingMode        = DrawingMode.Line;
            m_defaultSuppressNegative   = false;
            m_acqMetaData               = new AcquisitionMetaData();
            m_subYValueLabel            = string.Empty;
            m_lastTitleUpdate           = System.DateTime.MinValue;
            m_compoundLabel             = string.Empty;
            m_delayTime                 = 0.0;
            m_reportTitle1              = null;
            m_reportTitle2              = null;
            MarkAsChanged();
        }


        /// <summary>
        /// Copy from the given source
        /// </summary>
        /// <param name="source"></param>
        private void CopyFrom(XYDataBase source)
        {
            //Spectrum type
            if (source.BaseXYStore != null)
            {
                // The store is cloned, so the copy's data can change without touching the source.
                m_XYStore = source.BaseXYStore.Clone();//The xydata
            }
            // This must come after the store copy, because the DataUnits setter writes into
            // m_XYStore. A source with non-null DataUnits always has a store, since DataUnits is
            // read from it.
            if( source.DataUnits != null )
            {
              this.DataUnits = source.DataUnits.Clone();
            }
            m_title             = source.m_title;
            m_shortTitle        = (source.m_shortTitle);
            m_defaultDrawingMode = source.m_defaultDrawingMode;
            m_defaultSuppressNegative = source.m_defaultSuppressNegative;

            //AcquisitionMetaData is immutable, so we just reference
            if (null != source.m_acqMetaData)
            {
                // The metadata is shared by reference, not copied. If the source has none, this
                // object keeps its field default, which is null, because the copy constructors do
                // not call Initialize.
                m_acqMetaData = source.m_acqMetaData;
            }
            // MinValue forces the titles to be rebuilt on first access instead of reusing the
            // source's titles.
            m_lastTitleUpdate   = System.DateTime.MinValue;
            m_compoundLabel     = source.m_compoundLabel;
            m_subYValueLabel    = source.m_subYValueLabel;
            m_delayTime         = source.m_delayTime;
            m_reportTitle1      = source.m_reportTitle1;
            m_reportTitle2      = source.m_reportTitle2;

        }



        /// <summary>
        /// Updates Titles
        /// </summary>
        virtual protected void VUpdateTitles()
        {
            BaseSetTitles("XY Data", "XY Data");
        }



        /// <summary>
        /// Sets titles
        /// </summary>
        /// <param name="title">Long title</param>
        /// <param name="shortTitle">Short title</param>
        protected void BaseSetTitles(string title, string shortTitle)
        {
            m_title             = (title);
            m_shortTitle        = (shortTitle);
            // This timestamp is compared with PlotTitlePolicy.LastModificationTime to decide when
            // titles are stale.
            m_lastTitleUpdate   = System.DateTime.Now;
        }

        #region On de-serialization section

        /// <summary>
        /// Clean up stuff on object deserialization
        /// </summary>
        /// <param name="context"></param>
        [OnDeserializing()]
        private void OnDeserializing(StreamingContext context)
        {
            // Version 0 and 1 stored values without the y=0 baseline in the store
            // (it was added when it was needed by adding a +0 to each y value).
            // Now a default setting must be given after deserialization
            // to prevent negative y-axis labels from appearing
            m_lastTitleUpdate = System.DateTime.MinValue;
            // The OnDeserializing callback runs before the serialized field values are restored
            // into the object.
            if (m_version == 0)
            {
                BaseXYArrayStore ourXYStore = m_XYStore as BaseXYArrayStore;
                if (ourXYStore != null)
                {
                    ourXYStore.ForcedZeroYMin = m_defaultDrawingMode == DrawingMode.Bar;
                }
            }
            // Reporting titles are NonSerialized. Clearing them means a restored object shows its
            // own titles.
            m_reportTitle1 = null;
            m_reportTitle2 = null;
            
        }


        #endregion


        #endregion private interface XYDataBase


        #region XYDataBase overrides

        /// <summary>
        /// Returns true if the object has changed and dependent titles
        /// need to be updated; false if not.
        /// </summary>
        override protected bool VHasChanged
        {
            get
            {
                lock (m_myLock)
                {
                    // A change in the store counts as a change of this object, so store edits also
                    // trigger a title refresh.
                    return base.VHasChanged || m_XYStore.HasChanged;
                }
            }
        }

        /// <summary>
        /// Update the consistency
        /// </summary>
        override protected void VMakeConsistent()
        {
            lock (m_myLock)
            {
                lock (m_myLock)
                {
                    base.VMakeConsistent();
                    // After the base state, the store and then its units are made consistent. Both
                    // need a store to be present.
                    m_XYStore.MakeConsistent();
                    DataUnits.MakeConsistent();
                    return;
                }
            }
        }

        #endregion XYDataBase overrides



        #region Explicit IXYData support

        //Returns a clone of this object that is writable.
        object ICloneable.Clone()
        {
            // Both clone paths return a new object from VMakeClone. The typed Clone gives null if
            // that object is not IXYData.
            return VMakeClone();
        }

        //Returns a clone of IXYData type.
        public IXYData Clone()
        {
          return VMakeClone() as IXYData;
        }


        #endregion Explicit IXYData support

        #endregion interface XYDataBase

        protected XYDataBase()
            : base()
        {
            Initialize();
        }

        protected object m_myLock = new object();        // Object for locking other accesses

        #region interface Spectrum

        /// <summary>
        /// Convert to string
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            lock (m_myLock)
            {
                //Update if needed.
                UpdateTitlesIfNeeded();
                // ToString returns the short title, refreshed first if it is stale.
                return m_shortTitle; //NOTE: Currently uses short title
            }
        }


        protected XYDataBase WriteableObject
        {
            get { return (XYDataBase)this; }
        }


        #region Member Variables

        //--------------- Member vars ----------------
        [NonSerialized]
        protected string m_reportTitle1 = null;
        [NonSerialized]
        protected string m_reportTitle2 = null;

        private string m_title;
        private string m_shortTitle;

        //Title, normally public
        /// <summary>
        /// Gets or sets spectrum title of string data type
        /// </summary>
        public string Title
        {
            get
            {
                lock (m_myLock)
                {
                    // A reporting title set through IRptFXData takes priority and skips the title
                    // refresh.
                    if( m_reportTitle1 != null )
                    {
                      return m_reportTitle1;
                    }

                    UpdateTitlesIfNeeded();
                    return m_title;
                }
            }
        }

        /// <summary>
        /// OptionalField lets streams written before this field existed still deserialize. The
        /// field is then left at its default.
        /// </summary>
        [OptionalField(VersionAdded = 3)]
        private string m_compoundLabel = String.Empty;

        public string Compoundlabel
        {
          get { lock (m_myLock) { return m_compoundLabel; } }
          set { lock (m_myLock) { m_compoundLabel = value; MarkAsChanged(); } }
        }

        private DrawingMode m_defaultDrawingMode;
        /// <summary>
        /// Gets or sets DefaultDrawingMode property of enum Drawing mode
        /// </summary>
        public DrawingMode DefaultDrawingMode
        {
          get { lock (m_myLock) { return m_defaultDrawingMode; } }

          set
          {
            lock (m_myLock)
            {
                m_defaultDrawingMode = value;
              // Since we've got bar charted data now, we need to notify the store that
              // it's going to be displayed as bar data...
              BaseXYArrayStore theArrayStore = m_XYStore as BaseXYArrayStore;
              if( theArrayStore != null )
              {
                // Bar mode forces a zero y minimum in an array store; any other mode removes it.
                // Other store types are left unchanged.
                theArrayStore.ForcedZeroYMin = value == DrawingMode.Bar;
              }
              MarkAsChanged();
            }
          }
        }

        private bool m_defaultSuppressNegative;
        /// <summary>
        /// Gets or sets setting for the suppression of negative y values in this data.
        /// </summary>
        public bool DefaultSuppressNegativeYValues
        {
          get { lock (m_myLock) { return m_defaultSuppressNegative; } }
          set { lock (m_myLock) { m_defaultSuppressNegative = value; MarkAsChanged(); } }
        }



        /// <summary>
        /// this sets the axis labels for the given plot preferences object
        /// based upon this object's units.
        /// </summary>
        /// <param name="prefs"></param>
        public void InitializePlotAxisLabels(IPlotPreferences prefs)
        {
            prefs.XAxisUnitLabel = BaseUtilities.GetEnumString(this.DataUnits.XUnit, DataValueType.None, StringType.INFO, StringCasing.None);

            prefs.XAxisLabel = BaseUtilities.GetEnumString(this.DataUnits.XValueType, DataValueType.None, StringType.GENERAL, StringCasing.Upper);

            // When a y value type is set, the label comes from the y unit. Otherwise
            // SubYValueLabel must already be set, or an empty label throws.
            if (this.DataUnits.YValueType != DataValueType.None)
            {
                // its a vector normalized data, call toString on both and done!
                prefs.YAxisLabel = BaseUtilities.GetEnumString(this.DataUnits.YUnit, DataValueType.None, StringType.GENERAL, StringCasing.Upper);
            }
            else
            {
                // this is assumed to have setYLabel called, we will use the value it has as the units
                // somthing like "Confidence" or "AromaticIndex"
                if (m_subYValueLabel == string.Empty)
                    throw new ArgumentException("The data object is expected to have SubYValueLabel set.");

                prefs.YAxisLabel = m_subYValueLabel;
            }
            // The y unit label is always cleared.
            prefs.YAxisUnitLabel = string.Empty;
        }


        /// <summary>
        /// this initializes the given Plotting Prefs.  This is normally called
        /// when the data is initialized into a display.  It may be called over
        /// again, so be warned that is may reset the values of the prefs to 
        /// their defaults, ignoring any current changes a user may have made.
        /// </summary>
        /// <param name="prefs"></param>
        public virtual void InitializePlotPreferences(IPlotPreferences prefs)
        {
            // This overwrites whatever the preferences held, including user changes, with this
            // object's defaults.
            prefs.DrawingMode = m_defaultDrawingMode;     // Initial setting
            prefs.SuppressNegative = m_defaultSuppressNegative;  // This defaults to true in spectra and false in xy data and chromatograms

            InitializePlotAxisLabels(prefs);

            // The zoom ranges take the store's x and y value types and units, so zoom values use
            // the same units as the data.
            IUnitsAndPrecision theXInfo = m_XYStore.XUnitsAndPrecision;
            prefs.XUnitsAndPrecision = theXInfo;
            prefs.XZoomRange.DataValueType = theXInfo.DataValueType;
            prefs.XZoomRange.DataUnit = theXInfo.DataUnit;

            IUnitsAndPrecision theYInfo = m_XYStore.YUnitsAndPrecision;
            prefs.YUnitsAndPrecision = theYInfo;
            prefs.YZoomRange.DataValueType = theYInfo.DataValueType;
            prefs.YZoomRange.DataUnit = theYInfo.DataUnit;
        }



        /// <summary>
        /// DataUnits property
        /// </summary>
        public IDataUnits DataUnits
        {
            get
            {
                lock (m_myLock)
                {
                    return m_XYStore.DataUnits;
                }
            }
            set
            {
                lock (m_myLock)
                {
                    // A clone is stored, so later changes to the caller's object do not reach this
                    // data. A null value throws.
                    m_XYStore.DataUnits = value.Clone();
                    MarkAsChanged();
                }
            }
        }

        /// <summary>
        /// XUnitInfo property
        /// </summary>
        public IUnitsAndPrecision XUnitsAndPrecision
        {
            get
            {
                return m_XYStore.XUnitsAndPrecision;
            }
        }


        /// <summary>
        /// YUnitInfo property
        /// </summary>
        public IUnitsAndPrecision YUnitsAndPrecision
        {
            get
            {
              return m_XYStore.YUnitsAndPrecision;
            }
        }


        /// <summary>
        /// Gets or sets precision type property of enum display precision types
        /// </summary>
      public DisplayPrecisionType PrecisionType
        {
            get
            {
                lock (m_myLock)
                {
                    return m_XYStore.PrecisionType;
                }
            }
            set
            {
                lock (m_myLock)
                {
                    m_XYStore.PrecisionType = value;
                    MarkAsChanged();
                }
            }
        }


        /// <summary>
        /// Gets or sets precision digits property of long integer data type
        /// </summary>
        public long PrecisionDigits
        {
            get
            {
                lock (m_myLock)
                {
                    return m_XYStore.PrecisionDigits;
                }
            }
            set
            {
                lock (m_myLock)
                {
                    m_XYStore.PrecisionDigits = value;
                    MarkAsChanged();
                }
            }
        }

        #endregion Member Variables

        #region UnitConversion stuff

        /// <summary>
        /// Converts all units in the value array to the new units
        /// </summary>
        /// <param name="currentUnit">The current unit represented in the value.</param>
        /// <param name="newUnit">New unit to represent in the value.</param>
        /// <param name="theRange">IRange collection to be converted</param>
        /// <remarks>conversion is in place - the values in the value array are altered to 
        /// reflect the new units.  If complex conversions from one unit family to another are
        /// needed this function is normally overloaded and called from within the 
        /// overloaded function.
        /// </remarks>
        public virtual void Convert(DataUnit currentUnit, DataUnit newUnit, RangeCollection theCollection)
        {
            // Every Convert and Interpolate overload hands the work to the acquisition metadata.
            // Each one throws ArgumentNullException when no metadata is set.
            if (m_acqMetaData == null)
                throw new ArgumentNullException("AcquisitionMetaData is null, no units conversion.");

            m_acqMetaData.Convert(currentUnit, newUnit, theCollection);
        }

        /// <summary>
        /// Converts a single IRange to the new units
        /// </summary>
        /// <param name="currentUnit">The current unit represented by the values in the range.</param>
        /// <param name="newUnit">New unit to represent in the range.</param>
        /// <param name="theRange">IRange collection to convert</param>
        /// <remarks>conversion is in place - the values in the range are altered to 
        /// reflect the new units.  If complex conversions from one unit family to another are
        /// needed this function is normally overloaded and called from within the 
        /// overloaded function.
        /// </remarks> 
        public virtual void Convert(DataUnit currentUnit, DataUnit newUnit, IRange theRange)
        {
            if (m_acqMetaData == null)
                throw new ArgumentNullException("AcquisitionMetaData is null, no units conversion.");

            m_acqMetaData.Convert(currentUnit, newUnit, theRange);
        }

        /// <summary>
        /// Converts a double value from one unit type to another
        /// </summary>
        /// <param name="oldUnit">The unit the doubles are stored in.</param>
        /// <param name="newUnit">The new unit to convert to.</param>
        /// <param name="value">Double to be converted.</param>
        /// <returns>New unit of the double.</returns>
        /// <remarks>converstion is in place - the double value is altered to 
        /// reflect the new units.  If complex conversions from one unit family to another are
        /// needed this function is normally overloaded and called from within the 
        /// overloaded function.
        /// </remarks>
        public virtual void Convert(DataUnit oldUnit, DataUnit newUnit, double[] values)
        {
            if (m_acqMetaData == null)
                throw new ArgumentNullException("AcquisitionMetaData is null, no units conversion.");

            m_acqMetaData.Convert(oldUnit, newUnit, values);
        }

        /// <summary>
        /// Converts a double value from one unit type to another
        /// </summary>
        /// <param name="oldUnit">The unit the doubles are stored in.</param>
        /// <param name="newUnit">The new unit to convert to.</param>
        /// <param name="value">Double to be converted.</param>
        /// <returns>New unit of the double.</returns>
        /// <remarks>converstion is in place - the double value is altered to 
        /// reflect the new units.  If complex conversions from one unit family to another are
        /// needed this function is normally overloaded and called from within the 
        /// overloaded function.
        /// </remarks>
        public virtual double Convert(DataUnit oldUnit, DataUnit newUnit, double value)
        {
            if (m_acqMetaData == null)
                throw new ArgumentNullException("AcquisitionMetaData is null, no units conversion.");

            return m_acqMetaData.Convert(oldUnit, newUnit, value);
        }

        /// <summary>
        /// Converts a double value from one unit type to another
        /// </summary>
        /// <param name="oldUnit">The unit the doubles are stored in.</param>
        /// <param name="newUnit">The new unit to convert to.</param>
        /// <param name="value">Double to be converted.</param>
        /// <returns>New unit of the double.</returns>
        /// <remarks>converstion is in place - the long value is altered to 
        /// reflect the new units.  If complex conversions from one unit family to another are
        /// needed this function is normally overloaded and called from within the 
        /// overloaded function.
        /// </remarks>
        public virtual long Convert(DataUnit oldUnit, DataUnit newUnit, long value)
        {
            if (m_acqMetaData == null)
                throw new ArgumentNullException("AcquisitionMetaData is null, no units conversion.");

            return m_acqMetaData.Convert(oldUnit, newUnit, value);
        }

        /// <summary>
        /// Converts a double value from one unit type to another
        /// </summary>
        /// <param name="oldUnit">The unit the ints are stored in.</param>
        /// <param name="newUnit">The new unit to convert to.</param>
        /// <param name="values">Array of ints to be converted.</param>
        /// <returns>New unit of the long.</returns>
        /// <remarks>converstion is in place - the int value is altered to 
        /// reflect the new units.  If complex conversions from one unit family to another are
        /// needed this function is normally overloaded and called from within the 
        /// overloaded function.
        /// </remarks>
        public virtual void Convert(DataUnit oldUnit, DataUnit newUnit, int[] values)
        {
            if (m_acqMetaData == null)
                throw new ArgumentNullException("AcquisitionMetaData is null, no units conversion.");

            m_acqMetaData.Convert(oldUnit, newUnit, values);
        }

        /// <summary>
        /// Converts a int value from one unit type to another
        /// </summary>
        /// <param name="oldUnit">The unit the ints are stored in.</param>
        /// <param name="newUnit">The new unit to convert to.</param>
        /// <param name="value">Int to be converted.</param>
        /// <returns>New unit of the int.</returns>
        /// <remarks>converstion is in place - the int value is altered to 
        /// reflect the new units.  If complex conversions from one unit family to another are
        /// needed this function is normally overloaded and called from within the 
        /// overloaded function.
        /// </remarks>
        public virtual int Convert(DataUnit oldUnit, DataUnit newUnit, int value)
        {
            if (m_acqMetaData == null)
                throw new ArgumentNullException("AcquisitionMetaData is null, no units conversion.");

            return m_acqMetaData.Convert(oldUnit, newUnit, value);
        }

        /// <summary>
        /// Converts a double value from one unit type to another
        /// </summary>
        /// <param name="oldUnit">The unit the longs are stored in.</param>
        /// <param name="newUnit">The new unit to convert to.</param>
        /// <param name="values">Array of longs to be converted.</param>
        /// <returns>New unit of the long.</returns>
        /// <remarks>converstion is in place - the long value is altered to 
        /// reflect the new units.  If complex conversions from one unit family to another are
        /// needed this function is normally overloaded and called from within the 
        /// overloaded function.
        /// </remarks>
        public virtual void Convert(DataUnit oldUnit, DataUnit newUnit, long[] values)
        {
            if (m_acqMetaData == null)
                throw new ArgumentNullException("AcquisitionMetaData is null, no units conversion.");

            m_acqMetaData.Convert(oldUnit, newUnit, values);
        }

        /// <summary>
        /// Converts a double value from one unit type to another using interpolation.
        /// </summary>
        /// <param name="oldUnit">The unit the doubles are stored in.</param>
        /// <param name="newUnit">The new unit to convert to.</param>
        /// <param name="value">Double array to be converted.</param>
        /// <returns>New unit of the double.</returns>
        /// <remarks>converstion is in place - the double value is altered to 
        /// reflect the new units.  If complex conversions from one unit family to another are
        /// needed this function is normally overloaded and called from within the 
        /// overloaded function.
        /// </remarks>
        public virtual double Interpolate(DataUnit oldUnit, DataUnit newUnit, double value)
        {
            if (m_acqMetaData == null)
                throw new ArgumentNullException("AcquisitionMetaData is null, no units conversion.");

            return m_acqMetaData.Interpolate(oldUnit, newUnit, value);
        }

        /// <summary>
        /// Converts a double value from one unit type to another using interpolation.
        /// </summary>
        /// <param name="oldUnit">The unit the doubles are stored in.</param>
        /// <param name="newUnit">The new unit to convert to.</param>
        /// <param name="value">Double array to be converted.</param>
        /// <returns>New unit of the double.</returns>
        /// <remarks>converstion is in place - the double value is altered to 
        /// reflect the new units.  If complex conversions from one unit family to another are
        /// needed this function is normally overloaded and called from within the 
        /// overloaded function.
        /// </remarks>
        public void Interpolate(DataUnit oldUnit, DataUnit newUnit, double[] values)
        {
            if (m_acqMetaData == null)
                throw new ArgumentNullException("AcquisitionMetaData is null, no units conversion.");

            m_acqMetaData.Interpolate(oldUnit, newUnit, values);
        }

        /// <summary>
        /// Converts a double value from one unit type to another using interpolation.
        /// </summary>
        /// <param name="oldUnit">The unit the doubles are stored in.</param>
        /// <param name="newUnit">The new unit to convert to.</param>
        /// <param name="value">Double array to be converted.</param>
        /// <returns>New unit of the double.</returns>
        /// <remarks>converstion is in place - the double value is altered to 
        /// reflect the new units.  If complex conversions from one unit family to another are
        /// needed this function is normally overloaded and called from within the 
        /// overloaded function.
        /// </remarks>
        public virtual void Interpolate(DataUnit oldUnit, DataUnit newUnit, IRange theRange)
        {
            if (m_acqMetaData == null)
                throw new ArgumentNullException("AcquisitionMetaData is null, no units conversion.");

            m_acqMetaData.Interpolate(oldUnit, newUnit, theRange);
        }

        #endregion UnitConversion stuff


        #region Private member vars

        private IXYStore m_XYStore;

        [OptionalField(VersionAdded = 2)]
        private DateTime m_lastTitleUpdate;      //Time the title was last updated, to determine if we need to update based on modification time.
        private IAcqMetaData m_acqMetaData;                 // Collection of acq params
        private string m_subYValueLabel;
        


        #endregion Private member vars

        /// <summary>
        ///  gets the current delay time of this object in min.
        /// </summary>
        public virtual double CurrentDelayTime
        {
            // NOTE: I'm tying this to the abstraction level for backwards compatibility,
            // but the acq meta data should really be contained in the XYData abstraction.
            // If that's done, then this'll just move up to the ConsistencyRoot or the
            // holder of our interfaces.
            get
            {
                if (m_acqMetaData == null)
                    throw new ArgumentNullException("AcquisitionMetaData is null, no units conversion.");

                // The delay is kept in the metadata, which must implement IUnitsConverterDelayed;
                // otherwise NotSupportedException is thrown.
                IUnitsConverterDelayed amd = m_acqMetaData as IUnitsConverterDelayed;
                if (amd == null)
                    throw new NotSupportedException("XYDataBase's AcquisitionMetaData must support IUnitsConverterDelayed for this call");

                return amd.CurrentDelayTime;
            }
            set
            {
                if (m_acqMetaData == null)
                    throw new ArgumentNullException("AcquisitionMetaData is null, no units conversion.");

                IUnitsConverterDelayed amd = m_acqMetaData as IUnitsConverterDelayed;
                if (amd == null)
                    throw new NotSupportedException("XYDataBase's AcquisitionMetaData must support IUnitsConverterDelayed for this call");

                amd.CurrentDelayTime = value;
            }
        }

        /// <summary>
        /// This per-object delay is separate from the metadata's CurrentDelayTime. It is what
        /// ConvertUnits and ConvertToXUnit swap into the converter.
        /// </summary>
        [OptionalField(VersionAdded = 4)]
        private double m_delayTime;                         // Time delay associated with this data. Shouldn't be part of object.


        /// <summary>
        /// Get or sets acquisition meta data property
        /// </summary>
        public IAcqMetaData AcquisitionMetaData
        {
            get
            {
                lock (m_myLock)
                {
                    return m_acqMetaData;
                }
            }
            set
            {
                lock (m_myLock)
                {
                    // The reference is stored as given, and copies made later share it.
                    m_acqMetaData = value;
                    MarkAsChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets Sub Y value label string property.
        /// </summary>
        public string SubYValueLabel
        {
            get
            {
                return m_subYValueLabel;
            }
            set
            {
                // This setter does not call MarkAsChanged, so a new label does not by itself
                // trigger a title refresh.
                m_subYValueLabel = value;
            }
        }

        /// <summary>
        /// Updates titles if the underlying XYData objects have changed
        /// since last update.
        /// </summary>
        private void UpdateTitlesIfNeeded()
        {
            bool storeHasChanged = VHasChanged;
            // Titles are rebuilt when this object changed or when the title policy was modified
            // after the last rebuild. A MinValue timestamp always forces a rebuild.
            if (storeHasChanged || m_lastTitleUpdate.CompareTo(PlotTitlePolicy.LastModificationTime) < 0)
            {
                if (storeHasChanged)
                {
                    // The store is made consistent first, so VUpdateTitles reads current data.
                    m_XYStore.MakeConsistent();
                }
                VUpdateTitles();
            }
        }

        // Centralized routine for checking the given new delay against the currenct delay stored in this base class.
        // If a value is given that is different, then that value is stored and true is returned.
        protected bool BaseAdjustToDelay(double newDelay)
        {
            // The comparison is exact floating-point equality, so any difference counts as a new
            // delay. For example, 0.5 then 0.5 returns false, and 0.5 then 0.50001 returns true.
            if (newDelay == m_delayTime)
            {
                return false;
            }

            m_delayTime = newDelay;
            return true;
        }

        #endregion interface Spectrum

    }
}
