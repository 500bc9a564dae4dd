namespace Agilent.MassSpectrometry.DataAnalysis
{
    using System;
    using System.IO;
    using System.Runtime.Serialization;
    using System.Text;
    using System.Xml;

    /// <summary>
    /// Implements IDescription
    /// </summary>
    [Serializable]
    public class DataDescription : ConsistencyBase, IDescription, IConvertibleValueContainer
    {
        /// <summary>
        /// Is this a read-only wrapper (not an instance).
        /// </summary>
        private bool m_isReadOnly;
        /// <summary>
        /// return writeable object.
        /// </summary>
        private IDescription m_WriteableObject;
        /// <summary>
        /// Data Source Interface
        /// </summary>
        private IDataSource m_dataSource;

        /// <summary>
        /// Used for timed events and Subset selection
        /// For now this is only used for Merged Subsets Set Records -
        /// and always contains the 0 value.
        /// </summary>
        protected double m_delayTime;

        /// <summary>
        /// This field was added in version 2 of the serialized form; older streams lack it, so it
        /// is set to NotSet during deserialization.
        /// </summary>
        [OptionalField(VersionAdded = 2)]
        private CpdMiningAlgorithm m_cpdMiningAlgorithm;
        /// <summary>
        /// Method to set default value to new property when deserializing a previous version of Data File.
        /// </summary>
        /// <param name="context">Serialization context</param>
        [OnDeserializing]
        void OnDeserializing(StreamingContext context)
        {
            // This runs before the fields are filled in, so a newer stream overwrites the default
            // and an older stream keeps NotSet.
            m_cpdMiningAlgorithm = CpdMiningAlgorithm.NotSet;
        }

        /// <summary>
        /// Method to recompute property default value when deserializing a previous version of Data File.
        /// Do nothing, CpdMiningAlgorithm property may have been set manually by user.
        /// </summary>
        /// <param name="context">Serialization context</param>
        [OnDeserialized]
        void OnDeserialized(StreamingContext context)
        {
        }

        /// <summary>
        /// Version number
        /// </summary>
        readonly private int m_version = 2;
        /// <summary>
        /// Lock Object
        /// </summary>
        protected object m_myLock = new object();

        /// <summary>
        /// Construct default object
        /// </summary>
        public DataDescription()
        {
            m_WriteableObject = this;
            m_isReadOnly = false;
            // A default description always holds a DataSource, so WriteXml and the consistency
            // checks have a non-null source to use.
            m_dataSource = new DataSource();
            m_delayTime = 0;
            m_cpdMiningAlgorithm = CpdMiningAlgorithm.NotSet;
            MarkAsChanged();
        }
        /// <summary>
        /// Construct a copy of the object from the supplied source.
        /// </summary>
        /// <param name="source">The source from which to copy.</param>
        public DataDescription(IDescription source)
        {
            if (source == null)
            {
                throw new System.ArgumentNullException("The source object for the copy constructor is null.");
            }

            // When the source is not a DataDescription, nothing is copied, and the data source
            // stays null.
            CopyFrom(source);
            m_isReadOnly = false;
            // These are set after CopyFrom, so a copy of a read-only wrapper still becomes
            // writable and its own writeable object.
            m_WriteableObject = this;

        }
        /// <summary>
        /// protected Constructor for use by wrappers.
        /// </summary>
        /// <param name="source">The IDescription interface to copy from</param>
        /// <param name="asReadOnlyWrapper">a value indicating whether the caller is a read only wrapper.</param>
        protected DataDescription(IDescription source, bool asReadOnlyWrapper)
        {
            if (source == null)
            {
                throw new System.ArgumentNullException("The source object for the copy constructor is null.");
            }
            if (asReadOnlyWrapper)
            {
                // The wrapper holds none of the fields itself; every read is passed on to the
                // source through m_WriteableObject.
                m_isReadOnly = true;
                // We are asked to setup as a wrapper 
                // We still have to contain references to each aggregate member that is
                // also returned as ReadOnly
                if (source.DataSource != null)
                {
                    // This assumes the source's DataSource implements IReadOnly; if it does not,
                    // the cast gives null and a NullReferenceException follows.
                    m_dataSource = ((source.DataSource) as IReadOnly).ReadOnly() as IDataSource;
                }
                // Make our interfaces be source's, 
                m_WriteableObject = source;
                // if we are a readonly wrapper the writable interface returns the source
            }
            else
            {
                CopyFrom(source);
                m_isReadOnly = false;
                m_WriteableObject = this;
            }
        }

        /// <summary>
        /// Copy properties from the specified interface reference.
        /// </summary>
        /// <param name="source">The IDescription reference from which to copy.</param>
        private void CopyFrom(IDescription source)
        {
            DataDescription ddSource = source as DataDescription;
            if (ddSource != null && ddSource.m_isReadOnly)
                ddSource = ddSource.m_WriteableObject as DataDescription;

            if (ddSource != null)
            {
                m_delayTime = ddSource.m_delayTime;

                // The data source is shared by reference, not cloned, so a change made through one
                // description is seen by the copy as well.
                m_dataSource = ddSource.m_dataSource;
                // The read-only flag is copied, but the constructors reset it to false afterwards.
                m_isReadOnly = ddSource.m_isReadOnly;
                m_cpdMiningAlgorithm = ddSource.m_cpdMiningAlgorithm;
                MarkAsChanged();
            }
        }

        /// <summary>
        /// Returns the writeable interface to the object depending on whether this is a wrapper/delegate
        /// </summary>
        protected IDescription WriteableObject
        {
            get
            {
                return m_WriteableObject;
            }
        }
        /// <summary>
        /// Implements helper function to check the readonly status
        /// </summary>
        protected bool BaseIsReadOnly
        {
            get
            {
                return m_isReadOnly;
            }
        }

        /// <summary>
        /// Handles string formatting of range types.
        /// </summary>
        /// <param name="range">The range whose text will be returned.</param>
        /// <returns>A string holding a text formatted range.</returns>
        protected internal string RangeValueString(IRange range)
        {
            if (range == null)
            {
                return "";
            }
            StringBuilder buf = new StringBuilder();

            // The concrete classes are tested here, so subclasses of them are formatted the same
            // way and other IRange types give an empty string.
            if (range is MinMaxRange)
            {
                MinMaxRange tRange = range as MinMaxRange;
                // Exact equality is used here; for example 1.0 to 1.0 prints "1.00", and 1.0 to
                // 2.5 prints "1.00-2.50".
                if (tRange.Start == tRange.End)
                {
                    // The format uses the current culture, so the decimal separator follows the
                    // thread's culture.
                    buf.AppendFormat("{0:F2}", tRange.Start);
                }
                else
                {
                    buf.AppendFormat("{0:F2}-{1:F2}", tRange.Start, tRange.End);
                }
            }
            else if (range is CenterWidthRange)
            {
                buf.AppendFormat("{0:F2}", ((CenterWidthRange)range).Center);
            }
            else if (range is CenterWidthPctRange)
            {
                buf.AppendFormat("{0:F2}", ((CenterWidthPctRange)range).Center);
            }
            else if (range is CenterWidthPpmRange)
            {
                buf.AppendFormat("{0:F2}", ((CenterWidthPpmRange)range).Center);
            }
            else if (range is AsymmetricRange)
            {
                buf.AppendFormat("{0:F2}", ((AsymmetricRange)range).Center);
            }

            return buf.ToString();
        }
        /// <summary>
        /// Specifies the CpdMiningAlgorithm used to produce this interface.
        /// </summary>
        /// <value></value>
        public CpdMiningAlgorithm CpdMiningAlgorithm
        {
            get
            {
                // A wrapper reads the live source, so changes made to the source later are still
                // seen through the wrapper.
                if (m_isReadOnly)
                {
                    // Get source object
                    return m_WriteableObject.CpdMiningAlgorithm;
                }

                if (this.VHasChanged)
                    this.VMakeConsistent();

                return m_cpdMiningAlgorithm;
            }
            set
            {
                lock (m_myLock)
                {
                    // The check is made inside the lock, so a wrapper always throws instead of
                    // writing.
                    if (m_isReadOnly)
                    {
                        throw new System.NotSupportedException(Resources.Object_Is_Read_Only);
                    }
                    m_cpdMiningAlgorithm = value;

                    MarkAsChanged();
                }
            }
        }
        /// <summary>
        /// Specifies how many minutes this XxxDataDescription is displaced, in time, from the
        /// UV chromatogram corresponding to the first record of the data file.
        /// </summary>
        /// <value></value>
        public double DelayTime
        {
            get
            {
                // DelayTime has no setter here; subclasses change it through the protected field.
                if (m_isReadOnly)
                {
                    return m_WriteableObject.DelayTime;
                }
                return m_delayTime;
            }
        }
        /// <summary>
        /// Specifies the source of the data within this data file.
        /// </summary>
        /// <value></value>
        public IDataSource DataSource
        {
            get
            {
                if (m_isReadOnly)
                {
                    // A wrapper returns the read-only DataSource stored when the wrapper was built.
                    return m_dataSource;
                }
                //Check state and make consistent if necessary.
                if (this.VHasChanged)
                    this.VMakeConsistent();

                return m_dataSource;
            }
            set
            {
                lock (m_myLock)
                {
                    if (m_isReadOnly)
                    {
                        throw new System.NotSupportedException(Resources.Object_Is_Read_Only);
                    }
                    // A null value is accepted here, but later WriteXml and VHasChanged calls on
                    // this object would then fail.
                    m_dataSource = value;

                    MarkAsChanged();
                }
            }
        }
        /// <summary>
        /// Writes public members in as XML and calls optional WriteSubClassXml implementation when present.
        /// </summary>
        /// <param name="writer">The XMLWriter used by the calling method.</param>
        public virtual void WriteXml(XmlWriter writer)
        {
            // WriteXml does not check the writer for null, and it reads m_dataSource directly, so
            // a read-only wrapper whose source had no DataSource fails here.
            writer.WriteStartElement("Description");
            Type type = GetType();
            string name = type.Name;
            // The attribute is the runtime type name, so subclasses write their own class name.
            writer.WriteAttributeString("class", name);
            m_dataSource.WriteXml(writer);
            WriteSubClassXml(writer);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Helper method to write out the sub-class details.
        /// </summary>
        /// <param name="writer">The XmlWriter object constructed by the Upper layer implementer.</param>
        protected virtual void WriteSubClassXml(XmlWriter writer)
        {
        }

        /// <summary>
        /// Override VHasChanged to include dependent properties
        /// </summary>
        protected override bool VHasChanged
        {
            get
            {
                // If the object is a read-only wrapper, m_WriteableObject is the source of data.
                if (m_WriteableObject == this)
                    return base.VHasChanged || ((IConsistency)m_dataSource).HasChanged;
                else
                    return ((IConsistency)m_WriteableObject).HasChanged;
            }
        }

        /// <summary>
        /// Override VMakeConsistent to include recalc of dependent properties
        /// </summary>
        protected override void VMakeConsistent()
        {
            lock (m_myLock)
            {
                // If the object is a read-only wrapper, m_WriteableObject is the source of data.
                if (m_WriteableObject == this)
                {
                    // Then make ourselves consistent.
                    base.VMakeConsistent();

                    ((IConsistency)m_dataSource).MakeConsistent();
                }
                else
                    ((IConsistency)m_WriteableObject).MakeConsistent();
            }
        }

        #region ICloneable Members

        /// <summary>
        /// Clones and returns new instance of the object.
        /// </summary>
        /// <returns>Newly cloned instance.</returns>
        public IDescription Clone()
        {
            return MakeClone();

        }
        object ICloneable.Clone()
        {
            return MakeClone();
        }

        /// <summary>
        /// Make a clone of this instance.
        /// </summary>
        /// <returns></returns>
        protected virtual DataDescription MakeClone()
        {
            lock (m_myLock)
            {
                // The clone shares the data source reference with this object, not a copy of it.
                DataDescription retVal = new DataDescription(this);
                return retVal;
            }
        }

        #endregion
        #region IConvertibleValueContainer Members
        /// <summary>
        /// Update the precision and accuracy from units
        /// </summary>
        /// <returns></returns>
        public virtual bool UpdatePrecision()
        {
            // The base class has no values to convert, so both conversion calls report that
            // nothing was done.
            return false;
        }
        /// <summary>
        /// Convert all appropriate units to those specified and do unit conversions on the data
        /// </summary>
        /// <param name="units">Specified IPSetUnits</param>
        /// <param name="converter">Specified converter to use</param>
        /// <returns>Success</returns>
        public virtual bool ConvertUnits(IPSetUnits units, IUnitsConverter converter)
        {
            return false;
        }
        #endregion
        #region IReadOnly Members
        /// <summary>
        /// Implementation for this property.
        /// </summary>
        bool IReadOnly.IsReadOnly
        {
            get
            {
                return m_isReadOnly;
            }
        }
        /// <summary>
        /// Returns a read-only version of this (or the same) object. The 
        /// returned object behaves as tho it were a copy of this at the time of the
        /// call; subsequent changes to this object are not seen or returned in the
        /// read-only object.
        /// </summary>
        /// <returns>Returns this object if this is already read-only, otherwise
        /// returns a read-only wrapper for the object; in this case it is suggested
        /// that any resources associated with this object be released as they will not
        /// updated in the wrapper.</returns>
        IReadOnly IReadOnly.ReadOnly()
        {
            // A wrapper returns itself, so wrapping twice does not nest one wrapper inside
            // another.
            if (((IReadOnly)this).IsReadOnly)
            {
                return this;
            }
            return this.VMakeReadOnly();
        }

        /// <summary>
        /// Create a read-only wrapper for this object.
        /// </summary>
        /// <returns></returns>
        protected virtual IReadOnly VMakeReadOnly()
        {
            // The wrapper delegates reads to this object, so later changes here do show through
            // the wrapper.
            return new DataDescription(this, true);
        }
        #endregion

    }
}
