/*
 * Adapts a single spectrum filter object to the extract-spectrum and generic parameter interfaces,
 * so almost every property reads or writes straight through to that filter. The filter reference
 * is the only real state; cloning, copying and equality all work on it, and copies share the same
 * filter instance rather than duplicating it. Range collections are cloned on the way in and on
 * the way out, and ranges read out are stamped with fixed value types and units. Validation checks
 * the UV-specific settings and records its outcome in a message that callers read afterwards.
 */
using System;
using System.Collections;
using Agilent.MassSpectrometry.DataAnalysis;

namespace Agilent.MassSpectrometry.DataAnalysis
{

    [Serializable]
    public partial class PSetExtractSpectrumLw : IPSetExtractSpectrum, IParameterSet, IParameter, ICollectionElement, ICloneable, IEnumerable
    {
        #region Private Members

        private readonly int m_version;
        /// <summary>
        /// The filter every interface property forwards to; it may be shared with other instances
        /// created by cloning or copying.
        /// </summary>
        private IBDASpecFilter m_specFilter;
        /// <summary>
        /// Null after construction, a copy or a successful validation; set to a text only when
        /// Validate fails, or directly through the ValidationMessage setter.
        /// </summary>
        private string m_validationMessage;

        #endregion

        #region Constructor

        int Version { get { return m_version; } }

        public PSetExtractSpectrumLw()
            : base()
        {
            // Starts from a fresh concrete filter, which the ScanMethodNumber property needs
            // because it casts to that type.
            this.m_specFilter = new BDASpecFilter();
            this.m_validationMessage = null;
        }

        public PSetExtractSpectrumLw(IBDASpecFilter specFilter)
        {
            // Keeps the caller's filter reference, so later changes made through this instance are
            // seen by whoever else holds that filter.
            this.m_specFilter = specFilter;
            this.m_validationMessage = null;
        }

        public PSetExtractSpectrumLw(PSetExtractSpectrumLw source)
        {
            this.CopyFrom(source);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Copies only the filter reference, so a clone and its source share one filter and a
        /// setter called on either changes both; a null source leaves the filter null.
        /// </summary>
        private void CopyFrom(PSetExtractSpectrumLw source)
        {
            this.m_specFilter = null; 
            if (source != null) 
                this.m_specFilter = source.m_specFilter;
            // A copy never inherits the source's validation result.
            this.m_validationMessage = null;
        }


        #endregion

        #region Public Properties

        public IBDASpecFilter BDASpecFilter { get { return m_specFilter; } }

        #endregion
      
        #region IPSetExtractSpectrum Members

        object ICloneable.Clone()
        {
            return new PSetExtractSpectrumLw(this);
        }

        public IPSetExtractSpectrum Clone()
        {
            return new PSetExtractSpectrumLw(this);
        }


        /// <summary>
        /// Equality is decided entirely by the filters' own Equals; the validation message plays no
        /// part, and two instances sharing one filter compare equal.
        /// </summary>
        public bool Equals(PSetExtractSpectrumLw other)
        {
            if (other == null)
                return false;
            if (this == other)
                return true;

            IBDASpecFilter otherSpecFilter = other.BDASpecFilter;
            return m_specFilter.Equals(otherSpecFilter);
        }
        /// <summary>
        /// Builds a new collection of clones, each stamped with the given type and unit, so callers
        /// can edit the result without touching the filter's stored ranges. For example, two stored
        /// ranges yield a collection of two clones, both carrying the given type and unit; a null
        /// array yields an empty collection that still carries them.
        /// </summary>
        private RangeCollection UnitizedRangeCollection(IRange[] mzRangeArray, DataValueType dvType, DataUnit unit)
        {
            RangeCollection col = new RangeCollection();
            col.DataValueType = dvType;
            col.DataUnit = unit;
            if (mzRangeArray != null)
            {
                foreach (IRange r in mzRangeArray)
                {
                    IRange r2 = r.Clone();
                    r2.DataValueType = dvType;
                    r2.DataUnit = unit;
                    col.Add(r2);
                }
            }
            return col;
        }

        #endregion

        #region IPSetExtractSpectrum Interface

        bool IPSetExtractSpectrum.AverageSpectrum
        {
            get
            {
                return this.m_specFilter.AverageSpectrum;
            }
            set
            {
                this.m_specFilter.AverageSpectrum = value;
            }
        }

        IPSetExtractSpectrum IPSetExtractSpectrum.Clone()
        {
            return new PSetExtractSpectrumLw(this);
        }

        IRange IPSetExtractSpectrum.CollisionEnergy
        {
            get
            {
                return this.m_specFilter.CollisionEnergy;
            }
            set
            {
                this.m_specFilter.CollisionEnergy = value;
            }
        }

        IRange IPSetExtractSpectrum.CompensationField
        {
            get
            {
                return this.m_specFilter.CompensationField;
            }
            set
            {
                this.m_specFilter.CompensationField = value;
            }
        }

        IRange IPSetExtractSpectrum.DispersionField
        {
            get
            {
                return this.m_specFilter.DispersionField;
            }
            set
            {
                this.m_specFilter.DispersionField = value;
            }
        }

        DesiredMSStorageType IPSetExtractSpectrum.DesiredMSStorage
        {
            get
            {
                return m_specFilter.DesiredMSStorageType;
            }
            set
            {
                m_specFilter.DesiredMSStorageType = value;
            }
        }

        /// <summary>
        /// Returns false for any implementation other than this class, even if its settings match.
        /// </summary>
        bool IPSetExtractSpectrum.Equals(IPSetExtractSpectrum other)
        {
            return (other as PSetExtractSpectrumLw != null) &&  ( this.Equals(other as PSetExtractSpectrumLw) );
        }

        bool IPSetExtractSpectrum.ExtractByCycle
        {
            get
            {
                return this.m_specFilter.ExtractByCycle;
            }
            set
            {
                this.m_specFilter.ExtractByCycle = value;
            }
        }

        IRange IPSetExtractSpectrum.FragmentorVoltage
        {
            get
            {
                return this.m_specFilter.FragmentorVoltage;
            }
            set
            {
                this.m_specFilter.FragmentorVoltage = value;
            }
        }

        IonPolarity IPSetExtractSpectrum.IonPolarityFilter
        {
            get
            {
                return this.m_specFilter.IonPolarityFilter;
            }
            set
            {
                this.m_specFilter.IonPolarityFilter = value;
            }
        }

        IonizationMode IPSetExtractSpectrum.IonizationMode
        {
            get
            {
                return this.m_specFilter.IonizationMode;
            }
            set
            {
                this.m_specFilter.IonizationMode = value;
            }
        }

        MSLevel IPSetExtractSpectrum.MSLevelFilter
        {
            get
            {
                return this.m_specFilter.MSLevelFilter;
            }
            set
            {
                this.m_specFilter.MSLevelFilter = value;
            }
        }

        MSScanType IPSetExtractSpectrum.MSScanTypeFilter
        {
            get
            {
                return this.m_specFilter.MSScanTypeFilter;
            }
            set
            {
                this.m_specFilter.MSScanTypeFilter = value;
            }
        }

        IRange IPSetExtractSpectrum.MassRange
        {
            get
            {
                return this.m_specFilter.MassRange;
            }
            set
            {
                this.m_specFilter.MassRange = value;
            }
        }

        bool IPSetExtractSpectrum.MassUnits
        {
            get
            {
                return this.m_specFilter.MassUnits;
            }
            set
            {
                this.m_specFilter.MassUnits = value;
            }
        }

        /// <summary>
        /// Units are applied only when reading; the setter stores clones of the ranges exactly as
        /// given, without restamping their type or unit.
        /// </summary>
        RangeCollection IPSetExtractSpectrum.MzOfInterestFilter
        {
            get
            {               
                IRange[] mzRangeArray = this.m_specFilter.MzOfInterestFilter;
                // always return DataUnit in the RangeCollection as Mass

                return this.UnitizedRangeCollection(mzRangeArray, DataValueType.MzRange, DataUnit.Mass);
            }
            set
            {
                // A null collection clears the filter to an empty array rather than storing null.
                if (value == null)
                {
                    this.m_specFilter.MzOfInterestFilter = new IRange[0];
                    return;
                }

                IRange[] rArray = new IRange[value.Count];
                for (int i = 0; i < value.Count; i++)
                {
                    // Each range is cloned so later edits to the caller's collection do not reach
                    // the filter.
                    rArray[i] = value[i].Clone();
                }
                this.m_specFilter.MzOfInterestFilter = rArray;
            }
        }

        long IPSetExtractSpectrum.OrdinalNumber
        {
            get
            {
                return this.m_specFilter.OrdinalNumber;
            }
            set
            {
                this.m_specFilter.OrdinalNumber = value;
            }
        }

        System.Collections.Generic.List<int> IPSetExtractSpectrum.ScanIds
        {
            get
            {
                // Returns a new list each time, so adding to or removing from it has no effect
                // until the list is assigned back through the setter.
                return new System.Collections.Generic.List<int>(this.m_specFilter.ScanIds);
            }
            set
            {
                this.m_specFilter.ScanIds = value.ToArray();
            }
        }
        /// <summary>
        /// Reachable only when the filter is the concrete class, since the interface type does not
        /// expose this value; the setter narrows the long to int, so values outside the int range
        /// do not survive the round trip.
        /// </summary>
        long IPSetExtractSpectrum.ScanMethodNumber
        {
            get
            {
                return (long) (this.m_specFilter as BDASpecFilter).ScanMethodNumber;
            }
            set
            {
                (this.m_specFilter as BDASpecFilter).ScanMethodNumber = (int) value;
            }
        }

        RangeCollection IPSetExtractSpectrum.ScanRange
        {
            get
            {
                IRange[] mzRangeArray = this.m_specFilter.ScanRange;

                // Scan ranges are plain numbers, so they are stamped with no data unit, unlike the
                // m/z ranges above.
                return this.UnitizedRangeCollection(mzRangeArray, DataValueType.Numeric, DataUnit.NoDataUnit); 
            }
            set
            {
                if (value == null)
                {
                    this.m_specFilter.ScanRange = new IRange[0];
                    return;
                }

                IRange[] rArray = new IRange[value.Count];
                for (int i = 0; i < value.Count; i++)
                {
                    rArray[i] = value[i].Clone();
                }
                this.m_specFilter.ScanRange = rArray;
            }
        }

        SpecType IPSetExtractSpectrum.SpectrumType
        {
            get
            {
                return this.m_specFilter.SpectrumType;
            }
            set
            {
                this.m_specFilter.SpectrumType = value;
            }
        }

        string IPSetExtractSpectrum.UVDeviceName
        {
            get
            {
                // uv specific -- device name
                string deviceName = string.Empty;
                // The name is reported only for UV spectra; for any other spectrum type the getter
                // returns an empty string even after a name was set.
                if (this.m_specFilter.SpectrumType == SpecType.UVSpectrum)
                    deviceName = this.m_specFilter.DeviceName;
                return deviceName;
            }
            set
            {
                // The setter stores the name whatever the current spectrum type, so it becomes
                // visible once SpectrumType is switched to UV.
                this.m_specFilter.DeviceName = value;
            }
        }

        #endregion

        #region IParameter Methods

        IParameter IParameter.Clone()
        {
            return new PSetExtractSpectrumLw(this);
        }

        /// <summary>
        /// Accepts only this class; any other parameter type raises a general exception instead of
        /// being ignored.
        /// </summary>
        void IParameter.CopyFrom(IParameter source)
        {
            if (source as PSetExtractSpectrumLw != null)
                CopyFrom(source as PSetExtractSpectrumLw);
            else
                throw new Exception("Cannot copy; wrong type");
        }


        bool IParameter.Equals(IParameter other)
        {
            return ( other as PSetExtractSpectrumLw != null ) && this.Equals(other as PSetExtractSpectrumLw);
        }

        /// <summary>
        /// Only UV spectra have rules here: they need an ordinal number of at least 1 and a
        /// non-empty device name. A UV filter with ordinal 0, or with ordinal 2 and an empty name,
        /// fails; every other spectrum type passes without checks.
        /// </summary>
        bool IParameter.Validate()
        {
            // uv specific -- device name and ordinalnumber
            if (this.m_specFilter.SpectrumType == SpecType.UVSpectrum)
            {
                if (this.m_specFilter.OrdinalNumber < 1 || string.IsNullOrEmpty(m_specFilter.DeviceName))
                {
                    this.m_validationMessage = "Device name and ordinal number must be specified for UV spectra";
                    return false;
                }
            }
            // A successful validation clears any message left by an earlier failure or by a direct
            // set.
            this.m_validationMessage = null;
            return true;
        }

        /// <summary>
        /// Read after Validate to learn why it returned false; a value set here is replaced by the
        /// next call to Validate.
        /// </summary>
        string IParameter.ValidationMessage
        {
            get
            {
                return m_validationMessage;
            }
            set
            {
                this.m_validationMessage = value;
            }
        }

        #endregion    
    }
}
