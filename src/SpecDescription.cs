using System;
using System.Xml;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A collection of information about a particular type of spectrum.
    /// </summary>
    [Serializable]
    public class SpecDescription : DataDescription, ISpecDescription, IAdjustDelayTime
    {
        // A number used for version control.
        private readonly int m_version = 2;

        /// <summary>Spectrum type.</summary>
        private SpecType m_specType;

        /// <summary>Spectrum sub type.</summary>
        private SpecSubType m_specSubType;

        /// <summary>Specifies the overall time range actually sampled from MS.</summary>
        private IRange m_OverallAcqTimeRange;

        /// <summary>Specifies the TimeRanges. one collection item may have 0 or more range.</summary>
        private RangeCollection m_acqTimeRanges;

        /// <summary>Specifies corresponding compound id.</summary>
        private int m_compoundNumber;

        /// <summary>Specifies corresponding scan method id.</summary>
        private int m_scanMethodNumber;
        /// <summary>
        /// GroupID
        /// </summary>
        private int m_groupID;
        #region Revision 2 - Add Background Time Ranges

        // New in Version 2 - for caching background ranges in the sameple description so it
        // can be used for background subtraction.
        [System.Runtime.Serialization.OptionalField(VersionAdded = 2)]
        private RangeCollection m_bgTimeRanges;

        #endregion

        /// <summary>Constructor.</summary>
        public SpecDescription()
        {
            // The acquisition ranges and overall range are never null after this constructor.
            // UpdatePrecision and AdjustDelayTime depend on that, but background ranges start
            // null.
            m_acqTimeRanges = new RangeCollection();
            // This placeholder range from 0 to 0 has no unit set here. UpdatePrecision throws
            // unless its unit is Minutes and its value type is Time.
            m_OverallAcqTimeRange = new MinMaxRange(0.0, 0.0);
            base.MarkAsChanged();
        }

        #region public copy constructor for writable objects

        /// <summary>
        /// Copy Constructor; creates a new object that is a copy the current instance.
        /// If the ISpecDescription object's members are all read-only, this constructor
        /// will make the new object read-only, otherwise the new object will be writable.
        /// </summary>
        /// <param name="source">ISpecDescription cloned from</param>
        public SpecDescription(ISpecDescription source)
            : base(source)
        {
            if (source == null)
            {
                throw new ArgumentNullException("The source object for the copy constructor is null.");
            }

            // Runs after the base copy constructor, which copied the shared description state.
            this.CopyFrom(source);
            this.MarkAsChanged();
        }

        #endregion

        #region private CopyFrom()

        /// <summary>Copy Constructor implemementation.</summary>
        /// <param name="source">ISpecDescription cloned from</param>
        private void CopyFrom(IDescription source)
        {
            ISpecDescription sdSource = source as ISpecDescription;
            if (sdSource != null)
            {
                // make a copy of the non-scalar members pertaining to this level
                // i.e. members of this class members.
                m_specType = sdSource.SpecType;
                m_specSubType = sdSource.SpecSubType;
                // If the source range collection is null, the constructor-created empty collection
                // is kept and not replaced with null.
                if (sdSource.AcqTimeRanges != null)
                {
                    m_acqTimeRanges = sdSource.AcqTimeRanges.Clone();
                }

                if (sdSource.OverallAcqTimeRange != null)
                {
                    m_OverallAcqTimeRange = sdSource.OverallAcqTimeRange.Clone();
                }

                // Background ranges are reset first, so a null in the source stays null in the
                // copy.
                m_bgTimeRanges = null;
                if (sdSource.BackgroundTimeRanges != null)
                {
                    m_bgTimeRanges = sdSource.BackgroundTimeRanges.Clone();
                }

                this.m_compoundNumber = sdSource.CompoundNumber;
                this.m_scanMethodNumber = sdSource.ScanMethodNumber;
                this.m_groupID = sdSource.GroupID;
            }
        }

        #endregion

        #region protected copy constructor for creating read-only wrapper.

        /// <summary>
        /// Copy Constructor; creates a new object that is a copy the current instance.
        /// new object members will refer to source object members if source object is read-only
        /// </summary>
        /// <param name="source">ISpecDescription cloned from.</param>
        /// <param name="asReadOnlyWrapper">Indicates wheter create read-only wrapper or not</param>
        protected SpecDescription(SpecDescription source, bool asReadOnlyWrapper)
            : base(source, asReadOnlyWrapper)
        {
            if (source == null)
            {
                throw new ArgumentNullException("The source object for the copy constructor is null.");
            }

            // A wrapper shares the range objects, so delay or unit changes made to the source
            // ranges are visible through the wrapper.
            if (asReadOnlyWrapper)
            {
                // wrap the new object directly around the existing read-only member objects.
                this.m_specType = source.m_specType;
                this.m_specSubType = source.m_specSubType;
                this.m_OverallAcqTimeRange = source.m_OverallAcqTimeRange;
                this.m_acqTimeRanges = source.m_acqTimeRanges;
                this.m_bgTimeRanges = source.m_bgTimeRanges;
                this.m_compoundNumber = source.m_compoundNumber;
                this.m_scanMethodNumber = source.m_scanMethodNumber;
                this.m_groupID = source.m_groupID;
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
            return new SpecDescription(this, true);
        }

        #region ISpecDescription Members

        /// <summary>GroupID</summary>
        public int GroupID
        {
            get
            {
                if (this.IsReadOnly)
                {
                    // Pass the value through to the nonvolatile object.
                    return ((ISpecDescription)(this.WriteableObject)).GroupID;
                }
                else
                {
                    return this.m_groupID;
                }
            }
            set
            {
                // GroupID and ScanMethodNumber set without taking the lock, unlike the other
                // setters.
                if (this.BaseIsReadOnly)
                {
                    throw new NotSupportedException("Object is read only.");
                }

                m_groupID = value;
                this.MarkAsChanged();
            }
        }
        /// <summary>
        /// Used to match up the Summary data to the Profile data when doing Background Subtracton View
        /// </summary>
        public int ScanMethodNumber
        {
            get
            {
                if (this.IsReadOnly)
                {
                    // Pass the value through to the nonvolatile object.
                    return ((ISpecDescription)(this.WriteableObject)).ScanMethodNumber;
                }
                else
                {
                    return this.m_scanMethodNumber;
                }
            }
            set
            {
                if (this.BaseIsReadOnly)
                {
                    throw new NotSupportedException("Object is read only.");
                }
                m_scanMethodNumber = value;
                this.MarkAsChanged();
            }
        }

        /// <summary>Specifies the TimeRanges.</summary>
        public RangeCollection AcqTimeRanges
        {
            get
            {
                if (this.IsReadOnly)
                {
                    // Pass the value through to the nonvolatile object.
                    return ((ISpecDescription)(this.WriteableObject)).AcqTimeRanges;
                }
                else
                {
                    return this.m_acqTimeRanges;
                }
            }

            set
            {
                // The value is stored as given, including null. Later calls to ConvertUnits,
                // UpdatePrecision or AdjustDelayTime would then throw NullReferenceException.
                lock (this.m_myLock)
                {
                    if (this.BaseIsReadOnly)
                    {
                        throw new NotSupportedException("Object is read only.");
                    }

                    this.m_acqTimeRanges = value;
                    this.MarkAsChanged();
                }
            }
        }

        /// <summary>Specifies the background TimeRanges.</summary>
        public RangeCollection BackgroundTimeRanges
        {
            get
            {
                if (this.IsReadOnly)
                {
                    // Pass the value through to the nonvolatile object.
                    return ((ISpecDescription)(this.WriteableObject)).BackgroundTimeRanges;
                }
                else
                {
                    // Null means no background ranges are cached; every user of this field checks
                    // for null before using it.
                    return this.m_bgTimeRanges;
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

                    this.m_bgTimeRanges = value;
                    this.MarkAsChanged();
                }
            }
        }

        /// <summary>Spectrum type.</summary>
        public SpecType SpecType
        {
            get
            {
                if (this.IsReadOnly)
                {
                    // Pass the value through to the nonvolatile object.
                    return ((ISpecDescription)(this.WriteableObject)).SpecType;
                }
                else
                {
                    return this.m_specType;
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

                    this.m_specType = value;
                    this.MarkAsChanged();
                }
            }
        }

        /// <summary>Spectrum sub type.</summary>
        public SpecSubType SpecSubType
        {
            get
            {
                if (this.IsReadOnly)
                {
                    // Pass the value through to the nonvolatile object.
                    return ((ISpecDescription)(this.WriteableObject)).SpecSubType;
                }
                else
                {
                    return this.m_specSubType;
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

                    this.m_specSubType = value;
                    this.MarkAsChanged();
                }
            }
        }

        /// <summary>Specifies the overall time range actually sampled from MS.</summary>
        public IRange OverallAcqTimeRange
        {
            get
            {
                if (this.IsReadOnly)
                {
                    // Pass the value through to the nonvolatile object.
                    return ((ISpecDescription)(this.WriteableObject)).OverallAcqTimeRange;
                }
                else
                {
                    return this.m_OverallAcqTimeRange;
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

                    // Only minute-based ranges are accepted, because UpdatePrecision and delay
                    // adjustment assume minutes.
                    if (value.DataUnit != DataUnit.Minutes)
                    {
                        throw new ArgumentException("DataUnit for OverallAcqTimeRange should be Minutes.");
                    }

                    this.m_OverallAcqTimeRange = value;
                    this.MarkAsChanged();
                }
            }
        }

        /// <summary>Specifies corresponding compound id.</summary>
        public int CompoundNumber
        {
            get
            {
                if (this.IsReadOnly)
                {
                    // Pass the value through to the nonvolatile object.
                    return ((ISpecDescription)(this.WriteableObject)).CompoundNumber;
                }
                else
                {
                    return this.m_compoundNumber;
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

                    this.m_compoundNumber = value;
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
            writer.WriteElementString("SpecType", m_specType.ToString());
            writer.WriteElementString("SpecSubType", m_specSubType.ToString());
            if (m_OverallAcqTimeRange != null)
            {
                m_OverallAcqTimeRange.WriteXml(writer);
            }

            // The AcqTimeRanges element holds both the acquisition and background collections one
            // after the other, and is written even when both are null.
            writer.WriteStartElement("AcqTimeRanges");
            if (m_acqTimeRanges != null)
            {
                m_acqTimeRanges.WriteXml(writer);
            }

            if (m_bgTimeRanges != null)
            {
                m_bgTimeRanges.WriteXml(writer);
            }

            writer.WriteEndElement();
            // GroupID is not written, so it does not appear in this XML.
            writer.WriteElementString("CompoundNumber", this.m_compoundNumber.ToString(System.Globalization.CultureInfo.InvariantCulture));
            writer.WriteElementString("ScanMethodNumber", this.m_scanMethodNumber.ToString(System.Globalization.CultureInfo.InvariantCulture));

            base.WriteSubClassXml(writer);
        }

        #endregion

        #region ICloneable

        /// <summary>
        /// Make a clone of ISpecDescription object.
        /// </summary>
        /// <returns>A clone (deep copy) of the current instance.</returns>
        public new ISpecDescription Clone()
        {
            return this.MakeClone() as ISpecDescription;
        }

        /// <summary>
        /// Make a clone of ISpecDescription object.
        /// </summary>
        /// <returns>A clone (deep copy) of the current instance.</returns>
        protected override DataDescription MakeClone()
        {
            // The copy is taken under the lock so that a concurrent setter cannot leave it half
            // updated.
            lock (this.m_myLock)
            {
                SpecDescription sd = new SpecDescription(this);
                return sd;
            }
        }

        #endregion

        /// <summary>
        /// Convert units in collection items.
        /// </summary>
        /// <param name="units">the target units.</param>
        /// <param name="converter">Converter to do conversion.</param>
        /// <returns>true if any changes, false otherwise.</returns>
        /// <remarks>
        /// When converting units, also need to convert units for AcqTimeRanges and BackgroundTimeRanges.
        /// </remarks>
        public override bool ConvertUnits(IPSetUnits units, IUnitsConverter converter)
        {   
            // Adjust delay time
            double originalDelay = FXDataBase.UnitConverterDelayChange(ref converter, this.DelayTime);

            try
            {
                // With a null acquisition collection this throws, and the finally block still
                // restores the converter.
                bool modified = m_acqTimeRanges.ConvertUnits(units, converter);

                // Background ranges are converted with the same delay-adjusted converter as the
                // acquisition ranges.
                if (m_bgTimeRanges != null)
                {
                    modified |= m_bgTimeRanges.ConvertUnits(units, converter);
                }

                // Precision is refreshed after conversion, because the new units may have
                // different display precision.
                bool precisionChanged = this.UpdatePrecision();
                // The non-short-circuit OR is used so that both results are already computed and
                // either one can report a change.
                return modified | precisionChanged;
            }
            finally
            {
                // Restore the converter's time adjustment to original value!
                FXDataBase.UnitConverterDelayRestore(converter, originalDelay);
            }
        }

        /// <summary>
        /// Update collection items precision based on PrecisionManager pool.
        /// </summary>
        /// <returns>true if any changes, false otherwise.</returns>
        public override bool UpdatePrecision()
        {
            // The acquisition ranges come first. If the overall range check below throws,
            // precision on the collections has already been updated.
            bool modified = false;
            modified = m_acqTimeRanges.UpdatePrecision();

            if (m_bgTimeRanges != null)
            {
                modified |= m_bgTimeRanges.UpdatePrecision();
            }

            // The overall range must be a time in minutes. A default-constructed object whose
            // range was never set throws here if its unit is not Minutes.
            if (m_OverallAcqTimeRange.DataValueType != DataValueType.Time || 
                m_OverallAcqTimeRange.DataUnit != DataUnit.Minutes)
            {
                throw new ArgumentException("Error--DataUnit is NOT Minutes!");
            }

            // Precision comes from the shared library entry for minute-based time, not from any
            // value stored in the range itself.
            IPrecisionInfo prec = PrecisionLibrary.GetPrecision(DataValueType.Time, DataUnit.Minutes);
            long digits = prec.Digits;
            DisplayPrecisionType precisionType = prec.PrecisionType;
                      
            if (precisionType != this.m_OverallAcqTimeRange.PrecisionType)
            {
                this.m_OverallAcqTimeRange.PrecisionType = precisionType;
                modified = true;
            }

            if (digits != this.m_OverallAcqTimeRange.PrecisionDigits)
            {
                this.m_OverallAcqTimeRange.PrecisionDigits = digits;
                modified = true;
            }

            return modified;
        }
        #region IAdjustDelayTime Members

        /// <summary>
        /// Adjusts the delay time and updates all appropriate values, replacing the old
        /// delay time with the new one.
        /// </summary>
        /// <param name="oldDelay">The current delay, in minutes, applied to the time values</param>
        /// <param name="newDelay">The new delay, in minutes, to apply to the time values</param>
        void IAdjustDelayTime.AdjustDelayTime(double oldDelay, double newDelay)
        {
            // The extreme double values are rejected, since shifting by them would overflow the
            // time values.
            if ((oldDelay == System.Double.MaxValue) ||
                (oldDelay == System.Double.MinValue) ||
                (newDelay == System.Double.MaxValue) ||
                (newDelay == System.Double.MinValue))
            {
                throw new ArgumentException(Resources.AcquisitionMetadata_Invalid_Delay_Time);
            }

            // Adjust the ranges for the current values.
            DelayCalculator.Adjust(oldDelay, newDelay, m_OverallAcqTimeRange.DataUnit, m_OverallAcqTimeRange);
            DelayCalculator.Adjust(oldDelay, newDelay, m_acqTimeRanges.DataUnit, m_acqTimeRanges);

            // Adjust the ranges for the background ranges, if they are cached.
            if (m_bgTimeRanges != null)
            {
                DelayCalculator.Adjust(oldDelay, newDelay, m_bgTimeRanges.DataUnit, m_bgTimeRanges);
            }

            // The new delay is stored after the ranges are shifted, so the next adjustment starts
            // from this value as its old delay.
            m_delayTime = newDelay;

            this.MarkAsChanged();
        }

        #endregion
    }
}
