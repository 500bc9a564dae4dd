using System;
using System.Globalization;
using System.Runtime.Serialization;
using System.Xml;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A collection of information about a particular type of mass spectrum.
    /// </summary>
    [Serializable]
    public class MassSpecDescription : SpecDescription, IMassSpecDescription
    {
        #region Fields

        /// <summary>The MS Details.</summary>
        private IMSDetails m_MSDetails;

        /// <summary>A list of the scans, as Table Scan Ids.</summary>
        private ICoreList<int> m_scanIDs;

        /// <summary>Drift time range (PA1 only)</summary>
        [System.Runtime.Serialization.OptionalField(VersionAdded = 2)]
        private IRange m_driftTimeRange;

        /// <summary>Frame region shape (PA1 only)</summary>
        [System.Runtime.Serialization.OptionalField(VersionAdded = 2)]
        private FrameRegionShape m_frameRegionShape;

        /// <summary>
        /// OnDeserialization method to flag right defaults loaded for older deserialized objects 
        /// </summary>
        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            // flag right defaults loaded for older deserialized objects 
            if(m_version < 2)
            {
                m_driftTimeRange = null;
                m_frameRegionShape = FrameRegionShape.Unknown;
            }   
        }

        #endregion

        /// <summary>The next version number to be used for XML persistence.</summary>
        private readonly int m_version = 2;

        /// <summary>Constructor.</summary>
        public MassSpecDescription()
        {
            m_MSDetails = new MSDetails();
            // Scan IDs and details are never null after construction. Drift range stays null until
            // it is set, and null means it does not apply.
            m_scanIDs = new CoreList<int>();
            m_driftTimeRange = null;
            m_frameRegionShape = FrameRegionShape.Unknown;
            base.MarkAsChanged();
        }

        #region public copy constructor for writable objects

        /// <summary>
        /// Copy Constructor; creates a new object that is a copy the current instance.
        /// If the IMassSpecDescription object's members are all read-only, this constructor
        /// will make the new object read-only, otherwise the new object will be writable.
        /// </summary>
        /// <param name="source">IMassSpecDescription cloned from</param>
        public MassSpecDescription(IMassSpecDescription source)
            : base(source)
        {
            if (source == null)
            {
                throw new ArgumentNullException("The source object for the copy constructor is null.");
            }

            this.CopyFrom(source);
            this.MarkAsChanged();
        }

        #endregion

        #region private CopyFrom()

        /// <summary>Copy Constructor implemementation.</summary>
        /// <param name="source">IMassSpecDescription cloned from</param>
        private void CopyFrom(IDescription source)
        {
            IMassSpecDescription msdSource = source as IMassSpecDescription;
            if (msdSource != null)
            {
                // Both MSDetails and ScanIDs are cloned without a null check, so a source with
                // either one null throws here.
                m_MSDetails = msdSource.MSDetails.Clone();
                // If the cloned list is not a CoreList<int>, the "as" cast gives null and
                // m_scanIDs ends up null.
                m_scanIDs = (msdSource.ScanIDs.Clone()) as CoreList<int>;
                m_frameRegionShape = msdSource.FrameRegionShape;
                // The drift range is reset first, so a null source range gives a null range in the
                // copy and not a stale one.
                m_driftTimeRange = null;
                if(msdSource.DriftTimeRange != null)
                {
                    m_driftTimeRange = msdSource.DriftTimeRange.Clone();
                }
            }
        }

        #endregion

        #region protected copy constructor for creating read-only wrapper.

        /// <summary>
        /// Copy Constructor; creates a new object that is a copy the current instance.
        /// new object members will refer to source object members if source object is read-only
        /// </summary>
        /// <param name="source">IMassSpecDescription cloned from</param>
        /// <param name="asReadOnlyWrapper">Indicates wheter create read-only wrapper or not</param>
        protected MassSpecDescription(MassSpecDescription source, bool asReadOnlyWrapper)
            : base(source, asReadOnlyWrapper)
        {
            if (source == null)
            {
                throw new ArgumentNullException("The source object for the copy constructor is null.");
            }

            if (asReadOnlyWrapper)
            {
                // wrap the new object directly around the existing read-only member objects.
                this.m_MSDetails = source.m_MSDetails.ReadOnly() as IMSDetails;
                this.m_scanIDs = source.m_scanIDs;
                this.m_driftTimeRange = source.m_driftTimeRange;
                this.m_frameRegionShape = source.m_frameRegionShape;
            }
            else
            {
                this.CopyFrom(source);
                this.MarkAsChanged();
            }
        }

        #endregion

        /// <summary>Makes the object read only.</summary>
        /// <returns></returns>
        protected override IReadOnly VMakeReadOnly()
        {
            return new MassSpecDescription(this, true);
        }

        /// <summary>
        /// The change state includes the details, which track their own changes separately from
        /// this object's flag.
        /// </summary>
        protected override bool VHasChanged
        {
            get
            {
                if (this.IsReadOnly)
                {
                    // Pass the value through to the nonvolatile object.
                    return ((IMassSpecDescription)(this.WriteableObject)).HasChanged;
                }
                else
                {
                    // A change made only inside MSDetails still makes the description report that
                    // it has changed.
                    return (base.VHasChanged || m_MSDetails.HasChanged);
                }
            }
        }

        protected override void VMakeConsistent()
        {
            lock (this.m_myLock)
            {
                if (this.IsReadOnly)
                {
                    // Pass the value through to the nonvolatile object.
                    ((IMassSpecDescription)(this.WriteableObject)).MakeConsistent();
                }
                else
                {
                    // The details are cleared after the base, so both flags are reset in one call
                    // under the lock.
                    base.VMakeConsistent();

                    m_MSDetails.MakeConsistent();
                }
            }
        }

        #region IMassSpecDescription Members

        /// <summary>Drift time range</summary>
        public IRange DriftTimeRange
        {
            get
            {
                if (this.IsReadOnly)
                {
                    // Pass the value through to the nonvolatile object.
                    return ((IMassSpecDescription)(this.WriteableObject)).DriftTimeRange;
                }
                else
                {
                    return this.m_driftTimeRange;
                }
            }

            set
            {
                lock (this.m_myLock)
                {
                    if (this.BaseIsReadOnly)
                    {
                        throw new NotSupportedException("Object is read only.");
                    }

                    // Null is accepted here and means no drift range; the region shape is then
                    // left out of the XML.
                    this.m_driftTimeRange = value;
                    this.MarkAsChanged();
                }
            }
        }

        /// <summary>Region shape - Rectangular or Polygonal</summary>
        public FrameRegionShape FrameRegionShape
        {
            get
            {
                if (this.IsReadOnly)
                {
                    // Pass the value through to the nonvolatile object.
                    return ((IMassSpecDescription)(this.WriteableObject)).FrameRegionShape;
                }
                else
                {
                    return this.m_frameRegionShape;
                }
            }

            set
            {
                lock (this.m_myLock)
                {
                    if (this.BaseIsReadOnly)
                    {
                        throw new NotSupportedException("Object is read only.");
                    }

                    this.m_frameRegionShape = value;
                    this.MarkAsChanged();
                }
            }
        }

        /// <summary>The MS Details.</summary>
        public IMSDetails MSDetails
        {
            get
            {
                if (this.IsReadOnly)
                {
                    // Pass the value through to the nonvolatile object.
                    return ((IMassSpecDescription)(this.WriteableObject)).MSDetails;
                }
                else
                {
                    return this.m_MSDetails;
                }
            }

            set
            {
                lock (this.m_myLock)
                {
                    if (this.BaseIsReadOnly)
                    {
                        throw new NotSupportedException("Object is read only.");
                    }

                    this.m_MSDetails = value;
                    this.MarkAsChanged();
                }
            }
        }

        /// <summary>A list of the scans, as Table Scan Ids.</summary>
        public ICoreList<int> ScanIDs
        {
            get
            {
                if (this.IsReadOnly)
                {
                    // Pass the value through to the nonvolatile object.
                    return ((IMassSpecDescription)(this.WriteableObject)).ScanIDs;
                }
                else
                {
                    return this.m_scanIDs;
                }
            }

            set
            {
                lock (this.m_myLock)
                {
                    if (this.BaseIsReadOnly)
                    {
                        throw new NotSupportedException("Object is read only.");
                    }

                    this.m_scanIDs = value;
                    this.MarkAsChanged();
                }
            }
        }

        #endregion

        #region internal methods

        /// <summary>
        /// Writes the subclass xml to XmlWriter
        /// </summary>
        /// <param name="writer">XmlWriter</param>
        protected override void WriteSubClassXml(XmlWriter writer)
        {
            // write out the data source.
            if (m_MSDetails != null)
            {
                m_MSDetails.WriteXml(writer);
            }

            writer.WriteStartElement("ScanIDs");
            // The ID elements are written in list order, and an empty list writes an empty ScanIDs
            // element.
            for (int i = 0; i < m_scanIDs.Count; i++)
            {
                writer.WriteElementString("ID", m_scanIDs[i].ToString(CultureInfo.InvariantCulture));
            }

            writer.WriteEndElement();

            // Write out the position ranges.
            if(m_driftTimeRange != null)
            {
                writer.WriteStartElement("DriftTimeRange");
                m_driftTimeRange.WriteXml(writer);
                writer.WriteEndElement();
                writer.WriteElementString("RegionShape", m_frameRegionShape.ToString());
            }

            base.WriteSubClassXml(writer);
        }

        #endregion

        #region ICloneable

        /// <summary>
        /// Make a clone of IMassSpecDescription object.
        /// </summary>
        /// <returns>A clone (deep copy) of the current instance.</returns>
        public new IMassSpecDescription Clone()
        {
            return this.MakeClone() as IMassSpecDescription;
        }

        /// <summary>
        /// Make a clone of IMassSpecDescription object.
        /// </summary>
        /// <returns>A clone (deep copy) of the current instance.</returns>
        protected override DataDescription MakeClone()
        {
            lock (this.m_myLock)
            {
                MassSpecDescription msd = new MassSpecDescription(this);
                return msd;
            }
        }

        /// <summary>
        /// Update collection items precision.
        /// </summary>
        /// <returns>true if any changes, false otherwise.</returns>
        public override bool UpdatePrecision()
        {
            // m/z precision is updated before the base time ranges. Both calls always run and
            // their results are combined.
            bool modified = m_MSDetails.MZOfInterest.UpdatePrecision();
            bool modified2 = base.UpdatePrecision();
            return modified | modified2;
        }

        #endregion
    }
}
