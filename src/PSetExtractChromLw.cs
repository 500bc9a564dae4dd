/*
 * Wraps one IBDAChromFilter so it can be used as an IPSetExtractChrom parameter set. Most
 * chromatogram properties read straight from that filter, with fixed defaults when no filter is
 * held. Setters write into the same filter and throw NullReferenceException when there is none.
 * CorePSet turns the wrapped filter into a full PSetExtractChrom or PSetExtractChromIcp by copying
 * its settings across. Clones and copies share one filter object, so a setter called through any
 * of them changes what all of them report. Many IParameter, IParameterSet, ICollectionElement and
 * IEnumerable members throw NotSupportedException.
 */
using System;
using System.Collections;
using System.Xml;
using Agilent.MassSpectrometry.DataAnalysis;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The instance holds only a filter reference and a usage key. Every chromatogram setting lives
    /// in the filter, so the wrapper keeps no values of its own to keep in sync.
    /// </summary>
    [Serializable]
    public class PSetExtractChromLw : IPSetExtractChrom, IParameterSet, IParameter, ICollectionElement, ICloneable, IEnumerable
    {
        /// <summary>
        /// No constructor here assigns this readonly field, so it keeps the int default of 0 and
        /// Version returns that.
        /// </summary>
        private readonly int m_version;
        int Version { get { return m_version; } }

        /// <summary>
        /// May be null. When it is, getters return defaults, setters throw and CorePSet returns
        /// null.
        /// </summary>
        private IBDAChromFilter m_chromFilter;
        /// <summary>
        /// Read and written through IParameter.UsageKey and carried over by CopyFrom. Nothing else
        /// here uses it.
        /// </summary>
        private string m_usageKey;

        /// <summary>
        /// Starts with no filter. Every write-through setter throws until IParameter.CopyFrom
        /// brings in a filter from another wrapper.
        /// </summary>
        public PSetExtractChromLw()
        {
            m_chromFilter = null;
            m_usageKey = string.Empty;
        }

        /// <summary>
        /// Stores the caller's reference as is. Later setter calls on this wrapper therefore change
        /// that caller's filter object.
        /// </summary>
        public PSetExtractChromLw(IBDAChromFilter chromFilter)
        {
            m_chromFilter = chromFilter;
            m_usageKey = string.Empty;
        }

        /// <summary>
        /// The new wrapper shares the source's filter and takes its usage key, so both see each
        /// other's setter changes.
        /// </summary>
        public PSetExtractChromLw(PSetExtractChromLw source)
        {
            CopyFrom(source);
        }

        /// <summary>
        /// Clears the filter before copying, so a null source leaves no filter behind. The usage
        /// key is copied only when the source is non-null.
        /// </summary>
        private void CopyFrom(PSetExtractChromLw source)
        {
            m_chromFilter = null;
            if (source != null)
            {
                m_chromFilter = source.m_chromFilter; // NOT A DEEP COPY!
                m_usageKey = source.m_usageKey;
            }
        }

        /// <summary>
        /// Public read-only access to the wrapped filter; Equals uses it to reach the other
        /// wrapper's filter.
        /// </summary>
        public IBDAChromFilter BDAChromFilter
        {
            get { return m_chromFilter; }
        }

        /// <summary>
        /// Returns null when no filter is held. Otherwise it builds a fresh core set whose type
        /// depends on whether the filter implements IBDAChromFilterIcp. It then applies the
        /// optional file information, the device signal settings, the general settings and the two
        /// m/z range lists, and last the ICP-only Y data type. Each call yields a new, independent
        /// core set object.
        /// </summary>
        public IPSetExtractChrom CorePSet(IBDAFileInformation optionalFileInformation)
        {
            IPSetExtractChrom corePSet = null;
            if (m_chromFilter == null)
            {
                return corePSet;
            }

            // Create a PSetExtractChrom or a PSetExtractChromICP based on incoming type
            if (m_chromFilter as IBDAChromFilterIcp == null)
            {
                // A plain filter gets a PSetExtractChrom; an ICP filter gets the ICP variant in
                // the else branch.
                corePSet = new PSetExtractChrom(false);
            }
            else
            {
                corePSet = new PSetExtractChromIcp();
            }
            // File information can only come from this argument, because this wrapper's own
            // FileInformation property throws.
            if (optionalFileInformation != null)
            {
                ((IPSetExtractChrom)corePSet).FileInformation = optionalFileInformation;
            }

            // Transfer settings
            if (m_chromFilter.DeviceName != null && m_chromFilter.DeviceName != string.Empty)
            {
                // The device name and ordinal number are passed together through
                // UpdateDeviceNameOrdinalNumber rather than through two separate setters.
                // OrdinalNumber reaches the core set only this way.
                PSetExtractChrom pChrom2 = corePSet as PSetExtractChrom;
                pChrom2.UpdateDeviceNameOrdinalNumber(m_chromFilter.DeviceName, m_chromFilter.OrdinalNumber);
                ((IPSetExtractChrom)corePSet).ReferenceWavelength = m_chromFilter.ReferenceWavelength;
                ((IPSetExtractChrom)corePSet).SignalDescription = m_chromFilter.SignalDescription;
                ((IPSetExtractChrom)corePSet).SignalName = m_chromFilter.SignalName;
                ((IPSetExtractChrom)corePSet).SignalWavelength = m_chromFilter.SignalWavelength;
                ((IPSetExtractChrom)corePSet).UseReference = m_chromFilter.UseReference;
            }

            // These settings are copied whether or not a device name is set. The signal,
            // wavelength and UseReference settings above are copied only when DeviceName is
            // neither null nor empty; otherwise the core set keeps its own values for them. IRange
            // values here are assigned by reference, not cloned.
            corePSet.ChargeStateLimits = m_chromFilter.ChargeStateLimits;
            corePSet.ChromatogramType = m_chromFilter.ChromatogramType;
            corePSet.CollisionEnergy = m_chromFilter.CollisionEnergy;
            // The names differ between the two sides: the filter's DesiredMSStorageType feeds
            // DesiredMSStorage, and SingleChromatogramForAllMasses feeds SingleChromatogram.
            corePSet.DesiredMSStorage = m_chromFilter.DesiredMSStorageType;
            corePSet.DoCycleSum = m_chromFilter.DoCycleSum;
            corePSet.ExtractOneChromatogramPerScanSegment = m_chromFilter.ExtractOneChromatogramPerScanSegment;
            corePSet.FragmentorVoltage = m_chromFilter.FragmentorVoltage;
            corePSet.IonizationMode = m_chromFilter.IonizationMode;
            corePSet.CompensationField = m_chromFilter.CompensationField;
            corePSet.DispersionField = m_chromFilter.DispersionField;
            corePSet.IonPolarityFilter = m_chromFilter.IonPolarityFilter;
            corePSet.MSLevelFilter = m_chromFilter.MSLevelFilter;
            corePSet.MSScanTypeFilter = m_chromFilter.MSScanTypeFilter;
            corePSet.ScanRange = m_chromFilter.ScanRange;
            corePSet.ScanSegmentNumber = m_chromFilter.ScanSegmentNumber;
            corePSet.SingleChromatogram = m_chromFilter.SingleChromatogramForAllMasses;
            corePSet.YValueInCounts = m_chromFilter.YValueInCounts;
            // Both range arrays become new collections of cloned, m/z-tagged ranges, so the core
            // set holds no range objects shared with the filter for these two lists.
            corePSet.IncludeMassRanges = MzRangeCollection(m_chromFilter.IncludeMassRanges);
            corePSet.MzOfInterestFilter = MzRangeCollection(m_chromFilter.MzOfInterestFilter);

            // Pick up icp-specific data along the way to make a complete Extract Chrom PSet...
            if (m_chromFilter as IBDAChromFilterIcp != null)
            {
                ((IPSetExtractChromIcp)corePSet).YDataValueType = (m_chromFilter as IBDAChromFilterIcp)
                    .YDataValueType;
            }

            // For an ICP filter the returned object also carries YDataValueType; for a plain
            // filter that step is skipped.
            return corePSet;
        }

        /// <summary>
        /// Always returns a non-null collection tagged MassOverCharge and MassUnit. A null array
        /// gives an empty collection. Each element is cloned and the clone is retagged, so the
        /// caller's ranges stay unchanged. For example, an array of two ranges yields a collection
        /// of two new ranges in the same order. A null element throws NullReferenceException at
        /// Clone.
        /// </summary>
        public RangeCollection MzRangeCollection(IRange[] mzRangeArray)
        {
            RangeCollection rc = new RangeCollection();

            rc.DataValueType = DataValueType.MassOverCharge;
            rc.DataUnit = DataUnit.MassUnit;

            if (mzRangeArray != null)
            {
                foreach (IRange r in mzRangeArray)
                {
                    IRange rNew = r.Clone();
                    rNew.DataValueType = DataValueType.MassOverCharge;
                    rNew.DataUnit = DataUnit.MassUnit;
                    rc.Add(rNew);
                }
            }

            return rc;
        }

        object ICloneable.Clone()
        {
            // Like every clone method here, this returns a new wrapper that shares the same
            // filter, not a copy of it.
            return new PSetExtractChromLw(this);
        }

        public IPSetExtractChrom Clone()
        {
            return new PSetExtractChromLw(this);
        }

        /// <summary>
        /// Returns false for any other implementation, including a PSetExtractChrom with identical
        /// settings. The same reference returns true at once. Two distinct wrappers are equal when
        /// the filters' own Equals says so; the usage key is not compared.
        /// </summary>
        public bool Equals(IPSetExtractChrom other)
        {
            // Only the underlying chrom filters are compared
            if (other as PSetExtractChromLw != null)
            {
                // This is a reference comparison, so two wrappers sharing one filter instance
                // still go on to the filter comparison.
                if (this == other)
                {
                    return true;
                }

                IBDAChromFilter temp = ((PSetExtractChromLw)other).BDAChromFilter;
                return (m_chromFilter.Equals(temp));
            }
            return false;
        }

        #region Implementation of IPSetExtractChrom

        /// <summary>
        /// The filter has no value for the asymmetric width settings, so this and the similar
        /// members below throw instead of returning a default.
        /// </summary>
        double IPSetExtractChrom.AsymmetricMzWidthHigh
        {
            get => throw new NotSupportedException();
            set => throw new NotSupportedException();
        }

        double IPSetExtractChrom.AsymmetricMzWidthLow
        {
            get => throw new NotSupportedException();
            set => throw new NotSupportedException();
        }

        /// <summary>
        /// This member sets the pattern used by most properties in this region. The getter falls
        /// back to a default when there is no filter (null for IRange values). The setter writes
        /// into the shared filter, or throws NullReferenceException when there is none.
        /// </summary>
        IRange IPSetExtractChrom.ChargeStateLimits
        {
            get { return m_chromFilter != null ? m_chromFilter.ChargeStateLimits : null; }
            set
            {
                if (m_chromFilter != null)
                {
                    m_chromFilter.ChargeStateLimits = value;
                    return;
                }

                throw new NullReferenceException("PSetExtractChromLw's filter is not initialized");
            }
        }

        ChromType IPSetExtractChrom.ChromatogramType
        {
            // With no filter, the default reported is ChromType.TIC.
            get { return (m_chromFilter != null) ? m_chromFilter.ChromatogramType : ChromType.TIC; }
            set
            {
                if (m_chromFilter != null)
                {
                    m_chromFilter.ChromatogramType = value;
                    return;
                }

                throw new NullReferenceException("PSetExtractChromLw's filter is not initialized");
            }
        }

        /// <summary>
        /// The interface version of Clone also shares the filter with the new wrapper.
        /// </summary>
        IPSetExtractChrom IPSetExtractChrom.Clone() => new PSetExtractChromLw(this);

        IRange IPSetExtractChrom.CollisionEnergy
        {
            get { return (m_chromFilter != null) ? m_chromFilter.CollisionEnergy : null; }
            set
            {
                if (m_chromFilter != null)
                {
                    m_chromFilter.CollisionEnergy = value;
                    return;
                }

                throw new NullReferenceException("PSetExtractChromLw's filter is not initialized");
            }
        }

        IRange IPSetExtractChrom.CompensationField
        {
            get { return (m_chromFilter != null) ? m_chromFilter.CompensationField : null; }
            set
            {
                if (m_chromFilter != null)
                {
                    m_chromFilter.CompensationField = value;
                    return;
                }

                throw new NullReferenceException("PSetExtractChromLw's filter is not initialized");
            }
        }

        IRange IPSetExtractChrom.DispersionField
        {
            get { return (m_chromFilter != null) ? m_chromFilter.DispersionField : null; }
            set
            {
                if (m_chromFilter != null)
                {
                    m_chromFilter.DispersionField = value;
                    return;
                }

                throw new NullReferenceException("PSetExtractChromLw's filter is not initialized");
            }
        }

        /// <summary>
        /// Read-only here and taken from the filter; empty when no filter is held.
        /// </summary>
        string IPSetExtractChrom.Description => (m_chromFilter != null) ? m_chromFilter.Description : string.Empty;

        DesiredMSStorageType IPSetExtractChrom.DesiredMSStorage
        {
            // With no filter, the default reported is DesiredMSStorageType.NotApplicable.
            get { return (m_chromFilter != null) ? m_chromFilter.DesiredMSStorageType : DesiredMSStorageType.NotApplicable; }
            set
            {
                if (m_chromFilter != null)
                {
                    m_chromFilter.DesiredMSStorageType = value;
                    return;
                }

                throw new NullReferenceException("PSetExtractChromLw's filter is not initialized");
            }
        }

        string IPSetExtractChrom.DeviceName
        {
            get  { return (m_chromFilter != null) ? m_chromFilter.DeviceName : string.Empty; }
            set
            {
                if (m_chromFilter != null)
                {
                    m_chromFilter.DeviceName = value;
                    return;
                }

                throw new NullReferenceException("PSetExtractChromLw's filter is not initialized");
            }
        }

        /// <summary>
        /// DeviceType is not supported and always throws.
        /// </summary>
        int IPSetExtractChrom.DeviceType => throw new NotSupportedException();

        bool IPSetExtractChrom.DoCycleSum
        {
            // The && short-circuits, so a missing filter gives false rather than an exception.
            get { return m_chromFilter != null && m_chromFilter.DoCycleSum; }
            set
            {
                if (m_chromFilter != null)
                {
                    m_chromFilter.DoCycleSum = value;
                    return;
                }

                throw new NullReferenceException("PSetExtractChromLw's filter is not initialized");
            }
        }

        /// <summary>
        /// Sends the interface call to the public Equals, so both paths compare filters the same
        /// way.
        /// </summary>
        bool IPSetExtractChrom.Equals(IPSetExtractChrom other) => Equals(other);

        bool IPSetExtractChrom.ExtractOneChromatogramPerScanSegment
        {
            get { return m_chromFilter != null && m_chromFilter.ExtractOneChromatogramPerScanSegment; }
            set
            {
                if (m_chromFilter != null)
                {
                    m_chromFilter.ExtractOneChromatogramPerScanSegment = value;
                    return;
                }

                throw new NullReferenceException("PSetExtractChromLw's filter is not initialized");
            }
        }

        /// <summary>
        /// Unsupported here; file information is given to CorePSet as an argument instead.
        /// </summary>
        IBDAFileInformation IPSetExtractChrom.FileInformation
        {
            get => throw new NotSupportedException();
            set => throw new NotSupportedException();
        }

        IRange IPSetExtractChrom.FragmentorVoltage
        {
            get { return (m_chromFilter != null) ? m_chromFilter.FragmentorVoltage : null; }
            set
            {
                if (m_chromFilter != null)
                {
                    m_chromFilter.FragmentorVoltage = value;
                    return;
                }

                throw new NullReferenceException("PSetExtractChromLw's filter is not initialized");
            }
        }

        RangeCollection IPSetExtractChrom.IncludeMassRanges
        {
            // Each read builds a new collection of cloned ranges. Editing the returned collection
            // does not change the filter; the changed collection has to be assigned back through
            // the setter.
            get { return (m_chromFilter != null) ? MzRangeCollection(m_chromFilter.IncludeMassRanges) : null; }
            set
            {
                if (m_chromFilter != null)
                {
                    // The setter copies the collection's elements by reference into a new array,
                    // without cloning or retagging them. A null value throws at value.Count.
                    IRange[] rangeArray = new IRange[value.Count];
                    for (int i = 0; i < value.Count; i++)
                    {
                        rangeArray[i] = value[i];
                    }
                    m_chromFilter.IncludeMassRanges = rangeArray;
                    return;
                }

                throw new NullReferenceException("PSetExtractChromLw's filter is not initialized");
            }
        }

        bool IPSetExtractChrom.Integrate
        {
            // Returns false when there is no filter. CorePSet does not carry this setting into the
            // core set.
            get { return m_chromFilter != null && m_chromFilter.Integrate; }
            set
            {
                if (m_chromFilter != null)
                {
                    m_chromFilter.Integrate = value;
                    return;
                }

                throw new NullReferenceException("PSetExtractChromLw's filter is not initialized");
            }
        }

        IonPolarity IPSetExtractChrom.IonPolarityFilter
        {
            // With no filter, the default reported is IonPolarity.Undefined.
            get { return (m_chromFilter != null) ? m_chromFilter.IonPolarityFilter : IonPolarity.Undefined; }
            set
            {
                if (m_chromFilter != null)
                {
                    m_chromFilter.IonPolarityFilter = value;
                    return;
                }

                throw new NullReferenceException("PSetExtractChromLw's filter is not initialized");
            }
        }

        IonizationMode IPSetExtractChrom.IonizationMode
        {
            // With no filter, the default reported is IonizationMode.Undefined.
            get { return (m_chromFilter != null) ? m_chromFilter.IonizationMode : IonizationMode.Undefined; }
            set
            {
                if (m_chromFilter != null)
                {
                    m_chromFilter.IonizationMode = value;
                    return;
                }

                throw new NullReferenceException("PSetExtractChromLw's filter is not initialized");
            }
        }

        MSLevel IPSetExtractChrom.MSLevelFilter
        {
            // With no filter, the default reported is MSLevel.MS rather than an undefined value.
            get { return (m_chromFilter != null) ? m_chromFilter.MSLevelFilter : MSLevel.MS; }
            set
            {
                if (m_chromFilter != null)
                {
                    m_chromFilter.MSLevelFilter = value;
                    return;
                }

                throw new NullReferenceException("PSetExtractChromLw's filter is not initialized");
            }
        }

        MSScanType IPSetExtractChrom.MSScanTypeFilter
        {
            get { return (m_chromFilter != null) ? m_chromFilter.MSScanTypeFilter :MSScanType.Undefined; }
            set
            {
                if (m_chromFilter != null)
                {
                    m_chromFilter.MSScanTypeFilter = value;
                    return;
                }

                throw new NullReferenceException("PSetExtractChromLw's filter is not initialized");
            }
        }

        /// <summary>
        /// MultipleDevicesPresent is not supported and always throws.
        /// </summary>
        bool IPSetExtractChrom.MultipleDevicesPresent => throw new NotSupportedException();

        RangeCollection IPSetExtractChrom.MzOfInterestFilter
        {
            // Works like IncludeMassRanges: each read returns fresh clones, so changes only take
            // effect through the setter.
            get { return (m_chromFilter != null) ? MzRangeCollection(m_chromFilter.MzOfInterestFilter) : null; }
            set
            {
                if (m_chromFilter != null)
                {
                    // As with IncludeMassRanges, the elements are stored by reference and a null
                    // value throws at Count.
                    IRange[] rangeOfInterestArray = new IRange[value.Count];
                    for (int i = 0; i < value.Count; i++)
                    {
                        rangeOfInterestArray[i] = value[i];
                    }
                    m_chromFilter.MzOfInterestFilter = rangeOfInterestArray;
                    return;
                }

                throw new NullReferenceException("PSetExtractChromLw's filter is not initialized");
            }
        }

        long IPSetExtractChrom.OrdinalNumber
        {
            // With no filter, the ordinal number reported is 1.
            get { return (m_chromFilter != null) ? m_chromFilter.OrdinalNumber : 1; }
            set
            {
                if (m_chromFilter != null)
                {
                    m_chromFilter.OrdinalNumber = value;
                    return;
                }

                throw new NullReferenceException("PSetExtractChromLw's filter is not initialized");
            }
        }

        IRange IPSetExtractChrom.ReferenceWavelength
        {
            get { return (m_chromFilter != null) ? m_chromFilter.ReferenceWavelength : null; }
            set
            {
                if (m_chromFilter != null)
                {
                    m_chromFilter.ReferenceWavelength = value;
                    return;
                }

                throw new NullReferenceException("PSetExtractChromLw's filter is not initialized");
            }
        }

        IRange IPSetExtractChrom.ScanRange
        {
            get { return (m_chromFilter != null) ? m_chromFilter.ScanRange : null; }
            set
            {
                if (m_chromFilter != null)
                {
                    m_chromFilter.ScanRange = value;
                    return;
                }

                throw new NullReferenceException("PSetExtractChromLw's filter is not initialized");
            }
        }

        IRange IPSetExtractChrom.ScanSegmentNumber
        {
            get { return (m_chromFilter != null) ? m_chromFilter.ScanSegmentNumber : null; }
            set
            {
                if (m_chromFilter != null)
                {
                    m_chromFilter.ScanSegmentNumber = value;
                    return;
                }

                throw new NullReferenceException("PSetExtractChromLw's filter is not initialized");
            }
        }

        string IPSetExtractChrom.SignalDescription
        {
            get { return (m_chromFilter != null) ? m_chromFilter.SignalDescription : string.Empty; }
            set
            {
                if (m_chromFilter != null)
                {
                    m_chromFilter.SignalDescription = value;
                    return;
                }

                throw new NullReferenceException("PSetExtractChromLw's filter is not initialized");
            }
        }

        string IPSetExtractChrom.SignalName
        {
            get { return (m_chromFilter != null) ? m_chromFilter.SignalName : string.Empty; }
            set
            {
                if (m_chromFilter != null)
                {
                    m_chromFilter.SignalName = value;
                    return;
                }

                throw new NullReferenceException("PSetExtractChromLw's filter is not initialized");
            }
        }

        IRange IPSetExtractChrom.SignalWavelength
        {
            get { return (m_chromFilter != null) ? m_chromFilter.SignalWavelength : null; }
            set
            {
                if (m_chromFilter != null)
                {
                    m_chromFilter.SignalWavelength = value;
                    return;
                }

                throw new NullReferenceException("PSetExtractChromLw's filter is not initialized");
            }
        }

        bool IPSetExtractChrom.SingleChromatogram
        {
            // Unlike the other boolean properties, this one reports true when there is no filter.
            get { return m_chromFilter == null || m_chromFilter.SingleChromatogramForAllMasses; }
            set
            {
                if (m_chromFilter != null)
                {
                    m_chromFilter.SingleChromatogramForAllMasses = value;
                    return;
                }

                throw new NullReferenceException("PSetExtractChromLw's filter is not initialized");
            }
        }

        /// <summary>
        /// The single-m/z width settings from here on are not supported, for reads or writes.
        /// </summary>
        SingleMzExpansionMode IPSetExtractChrom.SingleMzExpansionMode
        {
            get => throw new NotSupportedException();
            set => throw new NotSupportedException();
        }

        double IPSetExtractChrom.SingleMzWidth
        {
            get => throw new NotSupportedException();
            set => throw new NotSupportedException();
        }

        double IPSetExtractChrom.SinglePpmWidth
        {
            get => throw new NotSupportedException();
            set => throw new NotSupportedException();
        }

        bool IPSetExtractChrom.UseReference
        {
            // With no filter, UseReference reads as false.
            get { return (m_chromFilter != null) ? m_chromFilter.UseReference : false; }
            set
            {
                if (m_chromFilter != null)
                {
                    m_chromFilter.UseReference = value;
                    return;
                }

                throw new NullReferenceException("PSetExtractChromLw's filter is not initialized");
            }
        }

        bool IPSetExtractChrom.YValueInCounts
        {
            // With no filter, YValueInCounts reads as false.
            get { return (m_chromFilter != null) ? m_chromFilter.YValueInCounts : false; }
            set
            {
                if (m_chromFilter != null)
                {
                    m_chromFilter.YValueInCounts = value;
                    return;
                }

                throw new NullReferenceException("PSetExtractChromLw's filter is not initialized");
            }
        }

        #endregion Implementation of IPSetExtractChrom

        #region Implementation of IParameterSet

        /// <summary>
        /// Count, the parameter-changed event, the update method and the indexer all throw. The
        /// wrapper cannot be looked into as a set of child parameters.
        /// </summary>
        int IParameterSet.Count => throw new NotSupportedException();

        event ParameterChangedEventHandler IParameterSet.ParameterChangedEvent
        {
            add => throw new NotSupportedException();
            remove => throw new NotSupportedException();
        }

        bool IParameterSet.UpdateForAppFeatureConfigChanges()
        {
            throw new NotSupportedException();
        }

        IParameter IParameterSet.this[string parameterUsageKey] => throw new NotSupportedException();

        #endregion Implementation of IParameterSet

        #region Implementation of IParameter

        /// <summary>
        /// Always reports true. Trying to change it throws.
        /// </summary>
        bool IParameter.Applicable
        {
            get { return true; }
            set => throw new NotSupportedException();
        }

        IParameter IParameter.Clone() => new PSetExtractChromLw(this);

        /// <summary>
        /// Always reports None. The setter accepts and ignores every value except
        /// BasedOnDataValueType, which throws.
        /// </summary>
        ConversionSupport IParameter.ConversionSupport
        {
            get { return ConversionSupport.None; }
            set
            {
                if (value == ConversionSupport.BasedOnDataValueType)
                {
                    throw new Exception("PSetExtractChromLw cannot do unit conversion");
                }
            }
        }

        /// <summary>
        /// Accepts only another PSetExtractChromLw; any other type, or null, throws. After the copy
        /// both wrappers share the source's filter.
        /// </summary>
        void IParameter.CopyFrom(IParameter source)
        {
            if (source as PSetExtractChromLw != null)
            {
                CopyFrom(source as PSetExtractChromLw);
                return;
            }
            else
            {
                throw new Exception("Cannot copy; wrong type");
            }
        }

        string IParameter.DefaultValueString => throw new NotSupportedException();

        string IParameter.DisplayName
        {
            get => throw new NotSupportedException();
            set => throw new NotSupportedException();
        }

        /// <summary>
        /// This calls object.Equals, which compares references. Unlike IPSetExtractChrom.Equals, it
        /// returns false for two distinct wrappers even when their filters are equal.
        /// </summary>
        bool IParameter.Equals(IParameter other)
        {
            return base.Equals(other);
        }

        string IParameter.ExtendedValueString => throw new NotSupportedException();

        long IParameter.FeatureConfigTag
        {
            get => throw new NotSupportedException();
            set => throw new NotSupportedException();
        }

        string IParameter.GetUnitString(bool abbreviate)
        {
            throw new NotSupportedException();
        }

        bool IParameter.IsReportable
        {
            get => throw new NotSupportedException();
            set => throw new NotSupportedException();
        }

        bool IParameter.IsValid
        {
            get => throw new NotSupportedException();
            set => throw new NotSupportedException();
        }

        string IParameter.LimitString(bool withType)
        {
            throw new NotSupportedException();
        }

        LimitType IParameter.MaximumLimitType
        {
            get => throw new NotSupportedException();
            set => throw new NotSupportedException();
        }

        LimitType IParameter.MinimumLimitType
        {
            get => throw new NotSupportedException();
            set => throw new NotSupportedException();
        }

        string IParameter.RecommendedFormat
        {
            get => throw new NotSupportedException();
            set => throw new NotSupportedException();
        }

        void IParameter.SetToDefault()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Stores and returns the string as given, with no check for null or duplicates.
        /// </summary>
        string IParameter.UsageKey
        {
            get { return m_usageKey; }
            set { m_usageKey = value; }
        }

        /// <summary>
        /// Always returns true without checking anything, even when no filter is held.
        /// </summary>
        bool IParameter.Validate()
        {
            return true;
        }

        string IParameter.ValidationMessage
        {
            get => throw new NotSupportedException();
            set => throw new NotSupportedException();
        }

        event ValidationSetEventHandler IParameter.ValidationSetEvent
        {
            add => throw new NotSupportedException();
            remove => throw new NotSupportedException();
        }

        event ValueChangeEventHandler IParameter.ValueChangedEvent
        {
            // Handlers are accepted but never stored, so this event is never raised. Subscribing
            // does not throw, unlike ValidationSetEvent above.
            add { }
            remove { }
        }

        string IParameter.ValueString => throw new NotSupportedException();
        #endregion Implementation of IParameter

        #region Implementation of ICollectionElement

        /// <summary>
        /// Validity checks and XML reading and writing through ICollectionElement are not
        /// supported. All three throw.
        /// </summary>
        bool ICollectionElement.IsCollectionElementValid()
        {
            throw new NotSupportedException();
        }

        void ICollectionElement.ReadXml(XmlReader reader)
        {
            throw new NotSupportedException();
        }

        void ICollectionElement.WriteXml(XmlWriter writer)
        {
            throw new NotSupportedException();
        }

        #endregion Implementation of ICollectionElement

        #region Implementation of IEnumerable

        /// <summary>
        /// Enumeration is not supported, so a foreach over this wrapper throws at once.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            throw new NotSupportedException();
        }

        #endregion Implementation of IEnumerable
    }
}
