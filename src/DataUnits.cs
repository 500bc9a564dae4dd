namespace Agilent.MassSpectrometry.DataAnalysis
{
    using System;

    /// <summary>
    /// Implements IDataUnits
    /// </summary>
    [Serializable]
    public class DataUnits : ConsistencyBase, IDataUnits
    {
        /// <summary>
        /// Version number
        /// </summary>
        private readonly int m_version;
        /// <summary>
        /// Specifies what the units are for the X-axis of the chromatogram as stored on disk.
        /// </summary>
        private DataUnit m_XUnit;

        /// <summary>
        /// Specifies what the units are for the Y-axis of the chromatogram as stored on disk.
        /// </summary>
        private DataUnit m_YUnit;

        /// <summary>
        /// Specifies how X-axis values should be interpreted, e.g., as simple scalar values (default) or nominal masses.
        /// </summary>
        private DataValueType m_XValueType;

        /// <summary>
        /// Specifies how Y-axis values should be interpreted, e.g., as simple scalar values (default) or nominal masses.
        /// </summary>
        private DataValueType m_YValueType;

        /// <summary>
        /// No Argument Constructor
        /// </summary>
        public DataUnits()
        {
            // Both units and both value types start as None.
            m_XValueType = DataValueType.None;
            m_YValueType = DataValueType.None;
            m_XUnit = DataUnit.None;
            m_YUnit = DataUnit.None;
        }

        /// <summary>
        /// Construct a copy of the object from the supplied source.
        /// </summary>
        /// <param name="source">The source from which to copy.</param>
        public DataUnits(IDataUnits source)
        {
            // A null source is refused before any field is read.
            if (source == null)
            {
                throw  new System.ArgumentNullException("The source object for copy constructor is null.");
            }
            this.CopyFrom(source);
        }
        /// <summary>
        /// protected Constructor for use by wrappers.
        /// </summary>
        /// <param name="source">The IDataUnits interface to copy from</param>
        /// <param name="asReadOnlyWrapper">a value indicating whether the caller is a read only wrapper.</param>
        public DataUnits(IDataUnits source, bool asReadOnlyWrapper)
        {
            // The asReadOnlyWrapper flag is ignored; this constructor is public and makes a full
            // copy, the same as the single-argument one.
            if (source == null)
            {
                throw new System.ArgumentNullException("The source object for copy constructor is null.");
            }
            this.CopyFrom(source);
        }

        /// <summary>
        /// Copy properties from the specified interface reference.
        /// </summary>
        /// <param name="source">The IDataUnits reference from which to copy.</param>
        private void CopyFrom(IDataUnits source)
        {
            // All four values are enums, so the copy shares no state with the source.
            m_XUnit = source.XUnit;
            m_YUnit = source.YUnit;
            m_XValueType = source.XValueType;
            m_YValueType = source.YValueType;
        }
        /// <summary>
        /// Specifies what the units are for the X-axis of the mass spectrum as stored on disk.
        /// </summary>
        /// <value>Unit of measurement for the X-axis.</value>
        public DataUnit XUnit
        {
            get
            {
                return m_XUnit;
            }
            set
            {
                // Setters lock on the instance itself, not on a private object, unlike the data
                // source classes; outside code that locks this object will block them.
                lock (this)
                {
                    m_XUnit = value;
                    this.MarkAsChanged();
                }
            }
        }
        /// <summary>
        /// How Y-axis values should be interpreted.
        /// </summary>
        /// <value></value>
        public DataValueType YValueType
        {
            get
            {
                return m_YValueType;
            }
            set
            {
                lock (this)
                {
                    m_YValueType = value;
                    this.MarkAsChanged();
                }
            }
        }
        /// <summary>
        /// How X-axis values should be interpreted (ie nominal or exact mass).
        /// </summary>
        /// <value></value>
        public DataValueType XValueType
        {
            get
            {
                return m_XValueType;
            }
            set
            {
                lock (this)
                {
                    m_XValueType = value;
                    this.MarkAsChanged();
                }
            }
        }
        /// <summary>
        /// Specifies what the units are for the Y-axis of the chromatogram as stored on disk.
        /// </summary>
        /// <value>Unit of measurement for the Y-axis.</value>
        public DataUnit YUnit
        {
            get
            {
                return m_YUnit;
            }
            set
            {
                lock (this)
                {
                    m_YUnit = value;
                    this.MarkAsChanged();
                }
            }
        }

        /// <summary>
        /// Override VHasChanged to update dependent properties, which are part of this object's state to be persisted
        /// </summary>
        protected override bool VHasChanged
        {
            get
            {
                return base.VHasChanged;
            }
        }

        /// <summary>
        /// Override VMakeConsistent
        /// </summary>
        protected override void VMakeConsistent()
        {
            // There are no derived fields here, so this only clears the changed state under the
            // same instance lock.
            lock (this)
            {
                // Then make ourselves consistent.
                base.VMakeConsistent();
            }
        }
        #region ICloneable Members

        /// <summary>
        /// Clones and returns new instance of the object.
        /// </summary>
        /// <returns>Newly cloned instance.</returns>
        public IDataUnits Clone()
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
        protected virtual DataUnits MakeClone()
        {
            lock (this)
            {
                // Cloning holds the instance lock, so the copy sees all four fields from the same
                // moment.
                DataUnits retVal = new DataUnits(this);
                return retVal;
            }
        }

        #endregion
    }
}
