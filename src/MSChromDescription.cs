#region Using directives

using System;
using System.Xml;
using System.Runtime.Serialization;

#endregion

namespace Agilent.MassSpectrometry.DataAnalysis
{
	/// <summary>
	/// Description that is common to mass chromatograms (in general) on mass spectrometers.
	/// </summary>
	[Serializable]
	public class MSChromDescription : SpectralChromDescription, IMSChromDescription
	{
		#region Private members

		IMSDetails m_MSDetails;
		bool m_mzRegionsExcluded;
		IRange m_scanRange;
		IRange m_scanSegmentNumber;
		IRange m_timeSegmentNumber;
		/// <summary>
		/// Stored with the object so a deserialized instance can tell which optional fields its
		/// stream could have held.
		/// </summary>
		private readonly int m_version = 2;

		[OptionalField(VersionAdded = 2)]
		private IRange m_driftTimeRange;
		[OptionalField(VersionAdded = 2)]
		private FrameRegionShape m_frameRegionShape;

		/// <summary>
		/// Runs after the formatter fills the fields. m_version is readonly with an initializer, so
		/// its value here comes from the stream when one was stored.
		/// </summary>
		[OnDeserialized()]
		private void OnDeserialized(StreamingContext context)
		{
			// Older streams carry no drift time data, so the shape is forced to Unknown rather
			// than left at the enum default, which may mean something else.
			if (m_version < 2)
			{
				m_driftTimeRange = null;
				m_frameRegionShape = FrameRegionShape.Unknown;
			}
		}

		#endregion

		#region Constructors

		/// <summary>
		/// Construct a new MS chrom event description.
		/// </summary>
		public MSChromDescription()
		{
			m_MSDetails = new MSDetails();
			m_mzRegionsExcluded = false;
			m_scanRange = new MinMaxRange();
			m_scanSegmentNumber = new CenterWidthRange();
			m_timeSegmentNumber = new CenterWidthRange();
			// Null drift time means the description was not filtered on drift time, and
			// WriteSubClassXml then skips both drift time and region shape.
			m_driftTimeRange = null;
			m_frameRegionShape = Agilent.MassSpectrometry.DataAnalysis.FrameRegionShape.NotApplicable;
		}

        /// <summary>
        /// Create a MSChromDescription by copying an existing one.
        /// </summary>
        /// <param name="source">Source MS chrom description.</param>
        public MSChromDescription(IMSChromDescription source) : base(source)
        {

            if (source == null)
            {
                throw new ArgumentNullException("The source object for the copy constructor is null.");
            }

            // Call the copying method
            CopyFrom(source);

            // Mark this as having been changed since the copying don't count
            MarkAsChanged();
        }


        /// <summary>
        /// Copy from an existing object to the current object.
        /// </summary>
        /// <param name="source">Source object to be copied.</param>
        private void CopyFrom(IDescription source)
        {
            // Cleared first so a source without a drift range never leaves a stale one behind. The
            // other fields keep their current values when the source value is null.
            m_driftTimeRange = null;

            // The parameter is typed IDescription, so a source of another kind copies nothing here
            // and only the base class data is taken.
            if (source is IMSChromDescription src)
            {
                if (src.MSDetails != null)
                {
                    // Each range and the details are cloned so later edits to the source do not
                    // show through in the copy.
                    m_MSDetails = src.MSDetails.Clone();
                }

                m_mzRegionsExcluded = src.MzRegionsWereExcluded;

                if (src.ScanRange != null)
                {
                    m_scanRange = src.ScanRange.Clone();
                }

                if (src.ScanSegmentNumber != null)
                {
                    m_scanSegmentNumber = src.ScanSegmentNumber.Clone();
                }

                if (src.TimeSegmentNumber != null)
                {
                    m_timeSegmentNumber= src.TimeSegmentNumber.Clone();
                }

                if (src.DriftTimeRange != null)
                {
                    m_driftTimeRange = src.DriftTimeRange.Clone();
                }

                m_frameRegionShape = src.FrameRegionShape;
            }
        }

        /// <summary>
        /// With asReadOnlyWrapper true, this object shares the source's range instances instead of
        /// copying them, and its getters forward to WriteableObject. Otherwise it is an ordinary
        /// deep copy.
        /// </summary>
        protected MSChromDescription(MSChromDescription source, bool asReadOnlyWrapper) : base(source, asReadOnlyWrapper)
        {
			if (source == null)
			{
				throw new ArgumentNullException("The source object for the copy constructor is null.");
			}

			if (asReadOnlyWrapper)
			{
                m_mzRegionsExcluded = source.m_mzRegionsExcluded;
                // MSDetails gets its own read-only view, so it cannot be changed through this
                // wrapper. The shared ranges have no such view.
                m_MSDetails = ((IReadOnly)source.m_MSDetails).ReadOnly() as IMSDetails;
                m_scanRange = source.m_scanRange;
                m_scanSegmentNumber = source.m_scanSegmentNumber;
                m_timeSegmentNumber = source.m_timeSegmentNumber;
                m_driftTimeRange = source.m_driftTimeRange;
                m_frameRegionShape = source.m_frameRegionShape;
            }
            else
            {
                // Call the copying method
                CopyFrom(source);

                // Mark this as having been changed since the copying don't count
                MarkAsChanged();
            }
        }

        /// <summary>
        /// Builds a read-only wrapper around this instance instead of a copy, so it keeps showing
        /// later changes to the writeable object.
        /// </summary>
        protected override IReadOnly VMakeReadOnly()
        {
            return new MSChromDescription(this, true);
        }

        #endregion


        #region Public Properties

		//*******************************
		// DriftTimeRange
		//*******************************
		public IRange DriftTimeRange
		{
			get
			{
				if (IsReadOnly)
				{
					// This casts to IMassSpecDescription, not IMSChromDescription, so
					// WriteableObject must implement that interface or the cast throws.
					return ((IMassSpecDescription)WriteableObject).DriftTimeRange;
				}
				else
				{
					return m_driftTimeRange;
				}
			}
			set
			{
				// Taken under the base lock so the read-only check and the write cannot interleave
				// with a concurrent MakeReadOnly or MakeConsistent.
				lock (m_myLock)
				{
					if (BaseIsReadOnly)
					{
						throw new NotSupportedException("Object is read only.");
					}
					m_driftTimeRange = value;
					// Every setter marks the object changed, so consumers know to call
					// MakeConsistent before reading derived state.
					MarkAsChanged();
				}
			}
		}

		//*******************************
		// FrameRegionShape
		//*******************************
		public FrameRegionShape FrameRegionShape
		{
			get
			{
				if (IsReadOnly)
				{
					return ((IMassSpecDescription)WriteableObject).FrameRegionShape;
				}
				else
				{
					return m_frameRegionShape;
				}
			}
			set
			{
				lock (m_myLock)
				{
					if (BaseIsReadOnly)
					{
						throw new NotSupportedException("Object is read only.");
					}
					m_frameRegionShape = value;
					MarkAsChanged();
				}
			}
		}


        /// <summary>
        /// Gets/sets the MS Details.
        /// </summary>
        public IMSDetails MSDetails
        {
            get
            {
                if (IsReadOnly)
                {
                    return ((IMSChromDescription)WriteableObject).MSDetails;
                }
                else
                {
                    return m_MSDetails;
                }
            }
            set
            {
                lock (m_myLock)
                {
                    if (BaseIsReadOnly)
                    {
						throw new NotSupportedException("Object is read only.");

					}
					m_MSDetails = value;
                    MarkAsChanged();
                }
            }
        }


		/// <summary>
		/// Gets/sets whether or not m/z regions were excluded.
		/// </summary>
		public bool MzRegionsWereExcluded
		{
			get
			{
				if (IsReadOnly)
				{
					return ((IMSChromDescription)WriteableObject).MzRegionsWereExcluded;
				}
				else
				{
					return m_mzRegionsExcluded;
				}
			}
			set
			{
				lock (m_myLock)
				{
                    if (BaseIsReadOnly)
                    {
						throw new NotSupportedException("Object is read only.");
					}
					m_mzRegionsExcluded = value;
					MarkAsChanged();
				}
			}
		}


		/// <summary>
		/// Gets/sets the scan range.
		/// </summary>
		public IRange ScanRange
		{
			get
			{
				if (IsReadOnly)
				{
					return ((IMSChromDescription)WriteableObject).ScanRange;
				}
				else
				{
					return m_scanRange;
				}
			}
			set
			{
				lock (m_myLock)
				{
                    if (BaseIsReadOnly)
                    {
						throw new NotSupportedException("Object is read only.");

					}
					m_scanRange = value;
					MarkAsChanged();
				}
			}
		}


		/// <summary>
		/// Gets/sets the scan segment number.
		/// </summary>
		public IRange ScanSegmentNumber
		{
			get
			{
				if (IsReadOnly)
				{
					return ((IMSChromDescription)WriteableObject).ScanSegmentNumber;
				}
				else
				{
					return m_scanSegmentNumber;
				}
			}
			set
			{
				lock (m_myLock)
				{
                    if (BaseIsReadOnly)
                    {
						throw new NotSupportedException("Object is read only.");

					}
					m_scanSegmentNumber = value;
					MarkAsChanged();
				}
			}
		}


		/// <summary>
		/// Gets/sets the time segment number.
		/// </summary>
		public IRange TimeSegmentNumber
		{
			get
			{
				if (IsReadOnly)
				{
					return ((IMSChromDescription)WriteableObject).TimeSegmentNumber;
				}
				else
				{
					return m_timeSegmentNumber;
				}
			}
			set
			{
				lock (m_myLock)
				{
                    if (BaseIsReadOnly)
                    {
						throw new NotSupportedException("Object is read only.");

					}
					m_timeSegmentNumber = value;
					MarkAsChanged();
				}
			}
		}

		#endregion


		#region IConsistency Members

		/// <summary>
		/// Property to see if the object has changed since the last
		/// MakeConsistent() call
		/// </summary>
		protected override bool VHasChanged
		{
			get
			{
				lock (m_myLock)
				{
					if (IsReadOnly)
					{
						return ((IConsistency)WriteableObject).HasChanged;
					}
					else
					{
						// Changes made directly on the MSDetails instance count as well, even when
						// none of this object's setters were called. This throws if MSDetails was
						// set to null.
						return base.VHasChanged || m_MSDetails.HasChanged;
					}
				}
			}
		}


		/// <summary>
		/// Makes the internal state consistent. This method
		/// should be called after the changes have been made to the object
		/// and before the getting any properties
		/// </summary>
		protected override void VMakeConsistent()
		{
			lock (m_myLock)
			{
				if (IsReadOnly)
				{
					((IConsistency)WriteableObject).MakeConsistent();
				}
				else
				{
					base.VMakeConsistent();
					// The base is made consistent before MSDetails. Like VHasChanged, this needs a
					// non-null m_MSDetails.
					m_MSDetails.MakeConsistent();
				}
			}
		}

		#endregion

        /// <summary>
        /// Clone the object.
        /// </summary>
        /// <returns>A new object that is a copy of this object.</returns>
        public new IMSChromDescription Clone()
        {
            return MakeClone() as IMSChromDescription;
        }

        //*********************************
        // MakeClone
        //*********************************
        protected override DataDescription MakeClone()
        {
            lock (m_myLock)
            {
                MSChromDescription newObj;

                // The copy constructor marks the clone as changed, so the caller must call
                // MakeConsistent on it before use.
                newObj = new MSChromDescription(this);
                return newObj;
            }
        }

		/// <summary>
		/// Write out the contents of this object as Xml.
		/// </summary>
		/// <remarks>
		/// When writing out attribute values it's important to make 
		/// sure there are no spaces in the written out value. Otherwise
		/// recreating the object from its Xml file will not be possible
		/// because the parsing will be confused.
		/// </remarks>
		/// <param name="writer">Xml writer to use.</param>
		protected override void WriteSubClassXml(XmlWriter writer)
		{
			// Write out the MS details
			if (m_MSDetails != null)
			{
				m_MSDetails.WriteXml(writer);
			}

			// The region excluded flag
			writer.WriteElementString("MZRegionsExcluded", m_mzRegionsExcluded.ToString());

			// Write out the scan range
			writer.WriteStartElement("ScanRange");
			if (m_scanRange != null)
			{
				m_scanRange.WriteXml(writer);
			}
			writer.WriteEndElement();

			// The scan segment number
			writer.WriteStartElement("ScanSegmentRange");
			if (m_scanSegmentNumber != null)
			{
				m_scanSegmentNumber.WriteXml(writer);
			}
			writer.WriteEndElement();

			// The time segment number
			writer.WriteStartElement("TimeSegmentRange");
			if (m_timeSegmentNumber != null)
			{
				m_timeSegmentNumber.WriteXml(writer);
			}
			writer.WriteEndElement();

			// RegionShape is written only together with DriftTimeRange. A reader that finds no
			// drift element should treat the shape as not applicable.
			if (m_driftTimeRange != null)
			{
				// The drift time range
				writer.WriteStartElement("DriftTimeRange");
				m_driftTimeRange.WriteXml(writer);
				writer.WriteEndElement(); // DriftTimeRange

				// The region shape
				writer.WriteElementString("RegionShape", m_frameRegionShape.ToString());
			}
			// Subclass elements come before the base ones, so a reader has to take them in this
			// same order.
			base.WriteSubClassXml(writer);
		}

		public override bool UpdatePrecision()
		{
			// Both sides are evaluated on purpose, with no short-circuit, so precision is updated
			// in MSDetails and in the base even when the first call reports an edit. This throws
			// if MSDetails or MZOfInterest is null.
			bool edited = m_MSDetails.MZOfInterest.UpdatePrecision();
			bool specEdited = base.UpdatePrecision();
			edited |= specEdited;
			return edited;
		}
	}
}
