using System;
using System.Xml;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A collection of information about a particular type of spectral chromatogram.
    /// </summary>
    [Serializable]
    public class SpectralChromDescription : ChromDescription, ISpectralChromDescription
    {
        /// <remarks>The next version number to be used for XML persistence.</remarks>
        private readonly int m_version;

        /// <summary>The signal variable range.</summary>
        private RangeCollection m_signalRanges;

        /// <summary>The reference variable range.</summary>
        private IRange m_referenceRange;

        /// <summary>Constructor.</summary>
        public SpectralChromDescription()
        {
            // A zero range from centre-width, with no units set here; ConvertUnits and
            // UpdatePrecision throw until a data type and unit are assigned.
            m_referenceRange = new CenterWidthRange(0, 0);
            // Unlike ChromDescription's constructor, this one does not call MarkAsChanged
            // directly; the base constructor has already done so.
            m_signalRanges = new RangeCollection();
        }

        /// <summary>
        /// Copy Constructor; creates a new object that is a copy the current instance.
        /// If the ISpectralChromDescription object's members are all read-only, this
        /// constructor will mark the new object as readonly, otherwise the
        /// new object will be writable.
        /// </summary>
        public SpectralChromDescription(ISpectralChromDescription source)
            : base(source)
        {
            if (source == null)
            {
                throw new ArgumentNullException("The source object for the copy constructor is null.");
            }

            this.CopyFrom(source);
            this.MarkAsChanged();
        }

        #region private CopyFrom()

        /// <summary>
        /// Copy Constructor implemementation.
        /// </summary>
        private void CopyFrom(IDescription source)
        {
            ISpectralChromDescription scdSource = source as ISpectralChromDescription;
            if (scdSource != null)
            {
                // copy all the members into the new object.
                if (scdSource.ReferenceRange != null)
                {
                    m_referenceRange = scdSource.ReferenceRange.Clone();
                }

                // The signal collection is rebuilt item by item after its unit and precision are
                // copied, so every range is an independent clone.
                m_signalRanges = new RangeCollection();

                if (scdSource.SignalRanges != null)
                {
                    m_signalRanges.InitializeUnitsAndPrecision(scdSource.SignalRanges.DataUnit,
                        scdSource.SignalRanges.DataValueType, scdSource.SignalRanges.PrecisionType, scdSource.SignalRanges.PrecisionDigits);

                    foreach (IRange info in scdSource.SignalRanges)
                    {
                        m_signalRanges.Add(info.Clone());
                    }
                }
            }
        }

        #endregion


        #region protected copy constructor for creating read-only wrapper.

        /// <summary>
        /// Copy Constructor; creates a new object that is a copy the current instance.
        /// new object members will refer to source object members if source object is read-only
        /// </summary>
        /// <param name="source">ISpectralChromDescription cloned from.</param>
        /// <param name="asReadOnlyWrapper">Indicates wheter create read-only wrapper or not</param>
        protected SpectralChromDescription(SpectralChromDescription source, bool asReadOnlyWrapper)
            : base(source, asReadOnlyWrapper)
        {
            if (source == null)
            {
                throw new ArgumentNullException("The source object for the copy constructor is null.");
            }

            // A wrapper shares the range objects, so changes to the source ranges are seen through
            // it.
            if (asReadOnlyWrapper)
            {
                // wrap the new object directly around the existing read-only member objects.
                this.m_signalRanges = source.m_signalRanges;
                this.m_referenceRange = source.m_referenceRange;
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
            return new SpectralChromDescription(this, true);
        }

        #region ISpectralChromDescription Members

        /// <summary>The reference variable value.</summary>
        public IRange ReferenceRange
        {
            get
            {
                if (this.IsReadOnly)
                {
                    // Pass the value through to the nonvolatile object.
                    return ((ISpectralChromDescription)(this.WriteableObject)).ReferenceRange;
                }
                else // Not a wrapper, return value from here.
                {
                    return this.m_referenceRange;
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

                    // Null is stored as given, but VHasChanged, VMakeConsistent and
                    // UpdatePrecision all dereference this range.
                    this.m_referenceRange = value;
                    this.MarkAsChanged();
                }
            }
        }

        /// <summary>The signal variable ranges.</summary>
        public RangeCollection SignalRanges
        {
            get
            {
                if (this.IsReadOnly)
                {
                    return ((ISpectralChromDescription)(this.WriteableObject)).SignalRanges;
                }
                else // Not a wrapper, return value from here.
                {
                    return this.m_signalRanges;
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

                    this.m_signalRanges = value;
                    this.MarkAsChanged();
                }
            }
        }

        #endregion

        protected override bool VHasChanged
        {
            get
            {
                lock (this.m_myLock)
                {
                    if (this.IsReadOnly)
                    {
                        // Pass the value through to the nonvolatile object.
                        return ((IConsistency)(this.WriteableObject)).HasChanged;
                    }
                    else
                    {
                        // Changes inside either range count as a change to the description.
                        return (base.VHasChanged || m_referenceRange.HasChanged || m_signalRanges.HasChanged);
                    }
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
                    ((IConsistency)(this.WriteableObject)).MakeConsistent();
                }
                else
                {
                    base.VMakeConsistent();
                    m_referenceRange.MakeConsistent();
                    m_signalRanges.MakeConsistent();
                }
            }
        }

        #region ICloneable

        /// <summary>
        /// Make a clone of ISpectralChromDescription object.
        /// </summary>
        /// <returns>A clone (deep copy) of the current instance.</returns>
        public new ISpectralChromDescription Clone()
        {
            return this.MakeClone() as ISpectralChromDescription;
        }

        /// <summary>
        /// Make a clone of ISpectralChromDescription object.
        /// </summary>
        /// <returns>A clone (deep copy) of the current instance.</returns>
        protected override DataDescription MakeClone()
        {
            lock (this.m_myLock)
            {
                SpectralChromDescription scd = new SpectralChromDescription(this);
                return scd;
            }
        }

        #endregion

        /// <summary>
        /// Convert units in reference range and collection items.
        /// </summary>
        /// <returns>true if any changes, false otherwise.</returns>
        public override bool ConvertUnits(IPSetUnits units, IUnitsConverter converter)
        {
            // Adjust delay time
            double originalDelay = FXDataBase.UnitConverterDelayChange(ref converter, this.DelayTime);

            try
            {
                bool modified = false;
                // The check sits inside the try block so that the finally restore still runs; it
                // restores onto a converter that may be null.
                if ((units == null) || (converter == null))
                {
                    throw new ArgumentNullException();
                }

                DataUnit curUnits = m_referenceRange.DataUnit;
                DataValueType type = m_referenceRange.DataValueType;
                if (type == DataValueType.Unspecified)
                {
                    throw new ArgumentException("DataValueType is Unspecified!");
                }

                if (curUnits == DataUnit.Unspecified)
                {
                    throw new ArgumentException("DataUnit is Unspecified!");
                }

                // Determine which units to convert to for the given device, data type and units.
                DataUnit newUnits = units.GetUnits(type);
                // Returns false without converting anything when no target unit is configured or
                // the unit is already the target. In that case the signal ranges are not converted
                // either.
                if (newUnits == DataUnit.Unspecified || curUnits == newUnits)
                {
                    return false;
                }

                // Convert the base class time
                if (!m_referenceRange.IsEmpty())
                {
                    converter.Interpolate(curUnits, newUnits, m_referenceRange);
                }

                m_referenceRange.DataUnit = newUnits;

                // The result of converting the signal ranges is ignored, because modified is
                // already true once the reference range changed.
                m_signalRanges.ConvertUnits(units, converter);

                modified = true;

                bool precisionChanged = this.UpdatePrecision();
                return modified | precisionChanged;
            }
            finally
            {
                // Restore the converter's time adjustment to original value!
                FXDataBase.UnitConverterDelayRestore(converter, originalDelay);
            }
        }

        /// <summary>
        /// Update collection items precision.
        /// </summary>
        /// <returns>true if any changes, false otherwise.</returns>
        public override bool UpdatePrecision()
        {
            DataValueType type = m_referenceRange.DataValueType;
            DataUnit units = m_referenceRange.DataUnit;
            if (type == DataValueType.Unspecified)
            {
                throw new ArgumentException("Error -- DataValueType is Unspecified!");
            }

            if (units == DataUnit.Unspecified)
            {
                throw new ArgumentException("Error -- DataUnit is Unspecified!");
            }

            // Only changes to the reference range are reported; changes in signal range precision
            // are applied but not returned.
            bool modified = false;
            IPrecisionInfo pi = PrecisionLibrary.GetPrecision(type, units);
            // Without a library entry, the fallback is scientific notation with 1 digit.
            DisplayPrecisionType precisionType = DisplayPrecisionType.Scientific;
            long digits = 1;
            if (pi != null)
            {
                precisionType = pi.PrecisionType;
                digits = pi.Digits;
            }

            if (precisionType != this.m_referenceRange.PrecisionType)
            {
                this.m_referenceRange.PrecisionType = precisionType;
                modified = true;
            }

            if (digits != this.m_referenceRange.PrecisionDigits)
            {
                this.m_referenceRange.PrecisionDigits = digits;
                modified = true;
            }

            this.m_signalRanges.UpdatePrecision();

            return modified;
        }

        #region internal methods

        /// <summary>
        /// Writes the subclass xml to XmlWriter
        /// </summary>
        /// <param name="writer">XmlWriter</param>
        protected override void WriteSubClassXml(XmlWriter writer)
        {
            // The SignalRanges and ReferenceRange elements are always written, and are left empty
            // when the member is null.
            writer.WriteStartElement("SignalRanges");
            if (m_signalRanges != null)
            {
                m_signalRanges.WriteXml(writer);
            }

            writer.WriteEndElement();
            writer.WriteStartElement("ReferenceRange");
            if (m_referenceRange != null)
            {
                m_referenceRange.WriteXml(writer);
            }

            writer.WriteEndElement();

            base.WriteSubClassXml(writer);
        }
        #endregion
    }
}
