using System;
using System.Globalization;
using System.Xml;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A collection of information about a particular type of chromatogram.
    /// </summary>
    [Serializable]
    public class ChromDescription : DataDescription, IChromDescription
    {
        /// <remarks>The next version number to be used for XML persistence.</remarks>
        private readonly int m_version;

        /// <summary>The Chromatogram type.</summary>
        private ChromType m_chromType;

        /// <summary>The Chromatogram sub type.</summary>
        private ChromSubType m_chromSubType;

        /// <summary>A list of the unique MS(MS) compound numbers.</summary>
        private ICoreList<int> m_compoundNumbers = new CoreList<int>();

        /// <summary>A string representing the signal descriping this chromatogram.</summary>
        private string m_signalDescription = string.Empty;

        /// <summary>A string representing the signal name this chromatogram.</summary>
        private string m_signalName = string.Empty;

        /// <summary>Indicates if data is cycle summed</summary>
        private bool m_isCycleSummed = false;

        /// <summary>Constructor.</summary>
        public ChromDescription()
        {
            // The field initialisers have already run, so the new object starts with an empty
            // compound list and empty signal strings and is flagged as changed.
            base.MarkAsChanged();
        }

        /// <summary>
        /// Copy Constructor; creates a new object that is a copy the current instance.
        /// If the IChromDescription object's members are all read-only, this constructor
        /// will make the new object read-only, otherwise the new object will be writable.
        /// </summary>
        /// <param name="source">IChromDescription cloned from.</param>
        public ChromDescription(IChromDescription source)
            : base(source)
        {
            // The base copy constructor has already run by the time this check is reached, so a
            // null source is rejected here only if the base tolerated it.
            if (source == null)
            {
                throw new ArgumentNullException("The source object for the copy constructor is null.");
            }

            // CopyFrom copies only this level's members; the members held by the base class were
            // copied by the base constructor.
            this.CopyFrom(source);
            this.MarkAsChanged();
        }

        #region private CopyFrom()

        /// <summary>Copy Constructor implemementation.</summary>
        /// <param name="source">IChromDescription cloned from.</param>
        private void CopyFrom(IDescription source)
        {
            // A source that is not an IChromDescription copies nothing at this level, leaving the
            // field defaults in place.
            IChromDescription cdSource = source as IChromDescription;
            if (cdSource != null)
            {
                // copy all the members into the new object.
                this.m_chromType = cdSource.ChromType;
                this.m_chromSubType = cdSource.ChromSubType;
                // The compound list is cloned so that later edits to the copy do not show up in
                // the source, and the reverse.
                this.m_compoundNumbers = cdSource.CompoundNumbers.Clone();
                this.m_signalDescription = cdSource.SignalDescription;
                this.m_signalName = cdSource.SignalName;
                this.m_isCycleSummed = cdSource.IsCycleSummed;
            }
        }

        #endregion
        #region protected copy constructor for creating read-only wrapper.
        /// <summary>
        /// Copy Constructor; creates a new object that is a copy the current instance.
        /// new object members will refer to source object members if source object is read-only
        /// </summary>
        /// <param name="source">IChromDescription cloned from.</param>
        /// <param name="asReadOnlyWrapper">Indicates wheter create read-only wrapper or not</param>
        protected ChromDescription(ChromDescription source, bool asReadOnlyWrapper)
            : base(source, asReadOnlyWrapper)
        {
            if (source == null)
            {
                throw new ArgumentNullException("The source object for the copy constructor is null.");
            }

            // A wrapper shares the source's member objects instead of copying them, so a change
            // made through the source list is also seen through the wrapper.
            if (asReadOnlyWrapper)
            {
                // wrap the new object directly around the existing read-only member objects.
                this.m_chromType = source.m_chromType;
                this.m_chromSubType = source.m_chromSubType;
                this.m_compoundNumbers = source.m_compoundNumbers;
                this.m_signalDescription = source.m_signalDescription;
                this.m_signalName = source.m_signalName;
                this.m_isCycleSummed = source.m_isCycleSummed;
            }
            else
            {
                // Without the wrapper flag this behaves like the public copy constructor: an
                // independent copy that is marked as changed.
                this.CopyFrom(source);
                this.MarkAsChanged();
            }
        }

        #endregion

        /// <summary>Makes the object read only.</summary>
        /// <returns></returns>
        protected override IReadOnly VMakeReadOnly()
        {
            // Read-only wrappers are always built with the sharing constructor, never as a deep
            // copy.
            return new ChromDescription(this, true);
        }

        #region IChromDescription Members

        /// <summary>The Chromatogram type.</summary>
        public ChromType ChromType
        {
            get
            {
                // A read-only wrapper reads from the writable object it wraps instead of its own
                // fields, so it reflects later changes to that object.
                if (this.IsReadOnly)
                {
                    // Pass the value through to the nonvolatile object.
                    return ((IChromDescription)(this.WriteableObject)).ChromType;
                }
                else
                {
                    return this.m_chromType;
                }
            }

            set
            {
                // The lock makes the read-only check and the write happen as one step with respect
                // to other locked callers.
                lock (this.m_myLock)
                {
                    // BaseIsReadOnly is tested rather than IsReadOnly, so the setter decides from
                    // the base class's own read-only state.
                    if (this.BaseIsReadOnly)
                    {
                        throw new NotSupportedException(Resources.Object_Is_Read_Only);
                    }

                    this.m_chromType = value;
                    this.MarkAsChanged();
                }
            }
        }

        /// <summary>The Chromatogram sub type.</summary>
        public ChromSubType ChromSubType
        {
            get
            {
                if (this.IsReadOnly)
                {
                    // Pass the value through to the nonvolatile object.
                    return ((IChromDescription)(this.WriteableObject)).ChromSubType;
                }
                else
                {
                    return this.m_chromSubType;
                }
            }

            set
            {
                lock (this.m_myLock)
                {
                    if (this.BaseIsReadOnly)
                    {
                        throw new NotSupportedException(Resources.Object_Is_Read_Only);
                    }

                    this.m_chromSubType = value;
                    this.MarkAsChanged();
                }
            }
        }

        /// <summary>A list of the unique MS(MS) compound numbers.</summary>
        public ICoreList<int> CompoundNumbers
        {
            get
            {
                // The list returned here is the live instance and not a copy, so a caller who
                // edits it changes this description without MarkAsChanged being called.
                if (this.IsReadOnly)
                {
                    // Pass the value through to the nonvolatile object.
                    return ((IChromDescription)(this.WriteableObject)).CompoundNumbers;
                }
                else
                {
                    return this.m_compoundNumbers;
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

                    // The list is stored by reference with no copy and no null check;
                    // WriteSubClassXml dereferences it, so a null list makes writing fail.
                    this.m_compoundNumbers = value;
                    this.MarkAsChanged();
                }
            }
        }

        /// <summary>A string representing the signal descriping this chromatogram.</summary>
        public string SignalDescription
        {
            get
            {
                if (this.IsReadOnly)
                {
                    // Pass the value through to the nonvolatile object.
                    return ((IChromDescription)(this.WriteableObject)).SignalDescription;
                }
                else
                {
                    return this.m_signalDescription;
                }
            }

            set
            {
                lock (this.m_myLock)
                {
                    if (this.BaseIsReadOnly)
                    {
                        throw new NotSupportedException(Resources.Object_Is_Read_Only);
                    }

                    this.m_signalDescription = value;
                    this.MarkAsChanged();
                }
            }
        }

        /// <summary>A string representing the signal name this chromatogram.</summary>
        public string SignalName
        {
            get
            {
                if (this.IsReadOnly)
                {
                    // Pass the value through to the nonvolatile object.
                    return ((IChromDescription)(this.WriteableObject)).SignalName;
                }
                else
                {
                    return this.m_signalName;
                }
            }

            set
            {
                lock (this.m_myLock)
                {
                    if (this.BaseIsReadOnly)
                    {
                        throw new NotSupportedException(Resources.Object_Is_Read_Only);
                    }

                    this.m_signalName = value;
                    this.MarkAsChanged();
                }
            }
        }

        /// <summary>Indicates if data is cycle summed</summary>
        public bool IsCycleSummed
        {
            get
            {
                if (this.IsReadOnly)
                {
                    // Pass the value through to the nonvolatile object.
                    return ((IChromDescription)(this.WriteableObject)).IsCycleSummed;
                }
                else
                {
                    return this.m_isCycleSummed;
                }
            }

            set
            {
                // This setter takes no lock, unlike the other setters here, so the check and write
                // are not serialised against them.
                if (this.BaseIsReadOnly)
                {
                    throw new NotSupportedException(Resources.Object_Is_Read_Only);
                }

                this.m_isCycleSummed = value;
                this.MarkAsChanged();
            }
        }

        #endregion
        #region ICloneable

        /// <summary>
        /// Make a clone of IChromDescription object.
        /// </summary>
        /// <returns>A clone (deep copy) of the current instance.</returns>
        public new IChromDescription Clone()
        {
            return this.MakeClone() as IChromDescription;
        }

        /// <summary>
        /// Make a clone of IChromDescription object.
        /// </summary>
        /// <returns>A clone (deep copy) of the current instance.</returns>
        protected override DataDescription MakeClone()
        {
            // The lock keeps the setters of this instance from changing fields halfway through the
            // copy.
            lock (this.m_myLock)
            {
                ChromDescription cd = new ChromDescription(this);
                return cd;
            }
        }

        #endregion

        /// <summary>
        /// Checks if the chromatogram is a UV Chromatogram.
        /// </summary>
        /// <param name="chromDescription">ChromDescription to check</param>
        /// <returns>True if the chromatogram is a UV Chromatogram</returns>
        public static bool IsUVChromatogram(IChromDescription chromDescription)
        {
            // The data source is expected to be an IAcqDataSource. If it is not, or if it is null,
            // the cast yields null and the next line throws NullReferenceException.
            IAcqDataSource acqDataSource = chromDescription.DataSource as IAcqDataSource;
            DeviceType devType = acqDataSource.DeviceType;
            // Only these four device types count as UV; every other device type, including ones
            // added later, returns false.
            switch (devType)
            {
                case DeviceType.DTYPE_QuaternarySolventManager:
                case DeviceType.DTYPE_DiodeArrayDetector:
                case DeviceType.DTYPE_MultiWavelengthDetector:
                case DeviceType.DTYPE_VariableWavelengthDetector:
                    return true;

                default:
                    break;
            }

            return false;
        }

        #region internal methods

        /// <summary>
        /// Writes the subclass xml to XmlWriter
        /// </summary>
        /// <param name="writer">XmlWriter</param>
        protected override void WriteSubClassXml(XmlWriter writer)
        {
            // write out the data source.
            writer.WriteElementString("ChromType", this.m_chromType.ToString());
            writer.WriteElementString("ChromSubType", this.m_chromSubType.ToString());

            // The CompoundNumbers element stays open until after IsCycleSummed, so the signal
            // fields and the flag are written nested inside it.
            writer.WriteStartElement("CompoundNumbers");
            // An empty list still writes an empty CompoundNumbers element.
            if (this.m_compoundNumbers.Count > 0)
            {
                for (int i = 0; i < this.m_compoundNumbers.Count; i++)
                {
                    // The invariant culture keeps the number format the same whatever locale the
                    // machine uses.
                    writer.WriteElementString("Compound", this.m_compoundNumbers[i].ToString(CultureInfo.InvariantCulture));
                }
            }

            // WriteElementString writes the string as the element's text, so a null description is
            // written as an empty element.
            writer.WriteElementString("SignalDescription", this.m_signalDescription);
            writer.WriteElementString("SignalName", this.m_signalName);
            writer.WriteElementString("IsCycleSummed", this.m_isCycleSummed.ToString());
            writer.WriteEndElement();

            // The base class content is written after this class's elements, so it appears at the
            // end of the output.
            base.WriteSubClassXml(writer);
        }

        #endregion
    }
}
