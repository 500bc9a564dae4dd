/*
 * Holds the settings for extracting a spectrum as a keyed parameter set. The constructor registers
 * each parameter with the base store under a string key, and gives it a default value, display
 * name, unit, precision and limits. The typed properties are thin views over those entries: each
 * getter or setter looks the key up through the indexer and casts the result. Four entries
 * (average spectrum, UV device name, ordinal number, converted-to-standard-units) are also created
 * on demand in VGetParameter when the store lacks them. Scan ids and the scan method number are
 * plain fields outside the store, so VCopyFrom and Equals handle them separately after the base
 * call.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Xml.Schema;
using System.Xml.Serialization;
using DatumKey = System.String;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Each property getter and setter fetches its parameter by a Key* constant and applies an `as`
    /// cast. If an entry is missing, or holds another parameter type, the cast yields null and the
    /// next member access throws NullReferenceException.
    /// </summary>
    [Serializable]
    public class PSetExtractSpectrum : ParameterSet, IPSetExtractSpectrum, IPSetExtractSpectrum2
    {
        private readonly int m_version;

        /// <summary>
        /// These strings are the dictionary keys in the base set. Changing a value changes which
        /// stored entry every property and copy maps to. They are static readonly rather than
        /// const, and VGetParameter compares them with the string == operator, which compares
        /// contents rather than references.
        /// </summary>
        public static readonly string KeySpectrumType = "SpectrumType";
        public static readonly string KeyScanRange = "ScanRange";
        public static readonly string KeyMassRange = "MassRange";
        public static readonly string KeyMSLevelFilter = "MSLevel";
        public static readonly string KeyMSScanTypeFilter = "MSScanType";
        public static readonly string KeyMzOfInterestFilter = "MzOfInterest";
        public static readonly string KeyIonPolarityFilter = "IonPolarity";
        public static readonly string KeyFragmentorVoltage = "FragmentorVoltage";
        public static readonly string KeyCollisionEnergy = "CollisionEnergy";
        public static readonly string KeyCompensationField = "CompensationField";
        public static readonly string KeyDispersionField = "DispersionField";
        public static readonly string KeyIonizationMode = "IonizationMode";
        public static readonly string KeyDesiredMSStorageType = "DesiredMSStorage";
        public static readonly string KeyMassUnits = "MassUnits";
        public static readonly string KeyExtractByCycle = "ExtractByCycle";
        public static readonly string KeyAverageSpectrum = "AverageSpectrum";
        public static readonly string KeyUVDeviceName = "UVDeviceName";
        public static readonly string KeyOrdinalNumber = "OrdinalNumber";
        public static readonly string KeyConvertedToStdUnits = "ConvertedToStdUnits";
        public static readonly string KeyQuadDetectorGain = "QuadDetectorGain";
        public static readonly string KeyQuadEMV = "QuadEMV";

        /// <summary>
        /// Scan ids sit outside the keyed store. The constructor creates the list empty, VCopyFrom
        /// refills it element by element, and Equals compares it in order, so the lists [1,2] and
        /// [2,1] count as different.
        /// </summary>
        List<int> m_ScanIds;

        /// <summary>
        /// The setter keeps the caller's list reference, so later changes the caller makes to that
        /// list show through this property. VCopyFrom, by contrast, copies elements, so two sets
        /// never share a list through a copy.
        /// </summary>
        public List<int> ScanIds
        {
            get { return m_ScanIds; }
            set { m_ScanIds = value; }
        }

        /// <summary>
        /// Scan method number is also kept outside the keyed store. VCopyFrom copies it, and Equals
        /// compares it only after the base comparison and the scan ids have matched.
        /// </summary>
        long m_ScanMethodNumber;
        
        public long ScanMethodNumber
        {
            get { return m_ScanMethodNumber; }
            set { m_ScanMethodNumber = value; }
        }

        /// <summary>
        /// Every eagerly built parameter follows one pattern. A fresh parameter object is
        /// registered under its key, read back with GetParameter, and then configured. Because the
        /// settings go onto the instance the store returns, they land on whatever object the base
        /// set holds for that key.
        /// </summary>
        public PSetExtractSpectrum()
        {
            {
                // Spectrum type starts as Profile. RestrictValueToChoices limits it to the four
                // listed members: Profile, Centroid, Chargehistogram and Undefined.
                base.SetParameter(KeySpectrumType, new EnumParameter<Agilent.MassSpectrometry.SpecType>());
                var param =  base.GetParameter(KeySpectrumType) as EnumParameter<Agilent.MassSpectrometry.SpecType>;
                param.Value = SpecType.Profile;
                param.DefaultValue = SpecType.Profile;
                param.DisplayName = Agilent.MassSpectrometry.DataAnalysis.Resources.PSetExtractSpectrum_SpectrumType;
                param.RestrictValueToChoices = true;
                param.ValueChoices = new SpecType[] { SpecType.Profile, SpecType.Centroid, SpecType.Chargehistogram, SpecType.Undefined };
            }

            {
                // Scan range is a collection of ranges with ConversionSupport.Display. Its value
                // is set to TimeCycles, Float and three decimal places before the copy below. The
                // minimum and maximum limits are both built from 0.0 to 0.0 with Include on each
                // end.
                var param = new RangeCollectionParameter();
                param.ConversionSupport = ConversionSupport.Display;
                base.SetParameter(KeyScanRange, param);
                param =  base.GetParameter(KeyScanRange) as RangeCollectionParameter;

                DoubleParameterLimit pMin = new DoubleParameterLimit(0.0, 0.0, LimitType.Include, LimitType.Include);
                DoubleParameterLimit pMax = new DoubleParameterLimit(0.0, 0.0, LimitType.Include, LimitType.Include);

                RangeCollectionParameterLimit limits = new RangeCollectionParameterLimit(pMin, pMax);
                param.SetLimits(limits);

                param.DisplayName = Agilent.MassSpectrometry.DataAnalysis.Resources.PSetExtractSpectrum_ScanRange;
                param.Value.DataUnit = DataUnit.TimeCycles;
                param.Value.DataValueType = DataValueType.Float;
                param.Value.PrecisionType = DisplayPrecisionType.DecimalPlaces;
                param.Value.PrecisionDigits = 3L;
                // SetUnitAndPrecision copies from Value onto DefaultValue. The unit and precision
                // therefore have to be set on Value first, as the lines above do, or the default
                // would pick up the collection's initial settings instead.
                this.SetUnitAndPrecision(param.DefaultValue, param.Value);
            }

            {
                // Mass range is a single MinMaxRange of Double values in DaltonsOverChargeNumber.
                // The same pDefault instance goes to the constructor and is assigned again as
                // DefaultValue and Value after registration, so both start with that unit and
                // value type.
                IRange pDefault = new MinMaxRange();
                pDefault.DataValueType = DataValueType.Double;
                pDefault.DataUnit = DataUnit.DaltonsOverChargeNumber;

                RangeParameter param = new RangeParameter(pDefault, pDefault);
                param.ConversionSupport = ConversionSupport.Display;
                base.SetParameter(KeyMassRange, param);
                param =  base.GetParameter(KeyMassRange) as RangeParameter;
                param.DefaultValue = pDefault;
                param.Value = pDefault;

                DoubleParameterLimit pMin = new DoubleParameterLimit(0.0, 0.0, LimitType.Include, LimitType.Include);
                DoubleParameterLimit pMax = new DoubleParameterLimit(0.0, 0.0, LimitType.Include, LimitType.Include);

                RangeParameterLimit limits = new RangeParameterLimit(pMin, pMax);
                param.SetLimits(limits);

                param.DisplayName = Agilent.MassSpectrometry.DataAnalysis.Resources.PSetExtractSpectrum_MassRange;
            }

            {
                // MS level and MS scan type filters both start at their All member and get display
                // names. No choice restriction is applied, unlike the spectrum type.
                base.SetParameter(KeyMSLevelFilter, new EnumParameter<Agilent.MassSpectrometry.MSLevel>());
                var param = base.GetParameter(KeyMSLevelFilter) as EnumParameter<Agilent.MassSpectrometry.MSLevel>;
                param.Value = MSLevel.All;
                param.DefaultValue = MSLevel.All;
                param.DisplayName = Agilent.MassSpectrometry.DataAnalysis.Resources.PSetExtractSpectrum_MSLevel;
            }
            {
                base.SetParameter(KeyMSScanTypeFilter, new EnumParameter<Agilent.MassSpectrometry.MSScanType>());
                var param = base.GetParameter(KeyMSScanTypeFilter) as EnumParameter<Agilent.MassSpectrometry.MSScanType>;
                param.Value = MSScanType.All;
                param.DefaultValue = MSScanType.All;
                param.DisplayName = Agilent.MassSpectrometry.DataAnalysis.Resources.PSetExtractSpectrum_MSScanType;
            }

            {
                // m/z of interest uses ConversionSupport.Convert, while scan range and mass range
                // use Display. Only the unit and value type are set on Value here, so the
                // precision SetUnitAndPrecision copies to the default is whatever the new
                // collection already held.
                var param = new RangeCollectionParameter();
                param.ConversionSupport = ConversionSupport.Convert;
                base.SetParameter(KeyMzOfInterestFilter, param);
                param = base.GetParameter(KeyMzOfInterestFilter) as RangeCollectionParameter;
                DoubleParameterLimit pMin = new DoubleParameterLimit(0.0, 0.0, LimitType.Include, LimitType.Include);
                DoubleParameterLimit pMax = new DoubleParameterLimit(0.0, 0.0, LimitType.Include, LimitType.Include);

                RangeCollectionParameterLimit limits = new RangeCollectionParameterLimit(pMin, pMax);
                param.SetLimits(limits);
                    
                param.DisplayName = Agilent.MassSpectrometry.DataAnalysis.Resources.PSetExtractSpectrum_MzOfInterest;
                param.Value.DataUnit = DataUnit.DaltonsOverChargeNumber;
                param.Value.DataValueType = DataValueType.Double;
                this.SetUnitAndPrecision(param.DefaultValue, param.Value);
            }

            {
                // Ion polarity filter starts at BothPolar for both its value and its default.
                base.SetParameter(KeyIonPolarityFilter, new EnumParameter<Agilent.MassSpectrometry.IonPolarity>());
                var param = base.GetParameter(KeyIonPolarityFilter) as EnumParameter<Agilent.MassSpectrometry.IonPolarity>;
                param.Value = IonPolarity.BothPolar;
                param.DefaultValue = IonPolarity.BothPolar;
                param.DisplayName = Agilent.MassSpectrometry.DataAnalysis.Resources.PSetExtractSpectrum_IonPolarity;
            }

            {
                // Desired storage type starts at All and, unlike most entries, gets no display
                // name.
                base.SetParameter(KeyDesiredMSStorageType, new EnumParameter<Agilent.MassSpectrometry.DataAnalysis.DesiredMSStorageType>());
                var param = base.GetParameter(KeyDesiredMSStorageType) as EnumParameter<Agilent.MassSpectrometry.DataAnalysis.DesiredMSStorageType>;
                param.Value = DesiredMSStorageType.All;
                param.DefaultValue = DesiredMSStorageType.All;
            }
            {
                // MassUnits is a bool that starts true, with no display name and no conversion
                // setting.
                base.SetParameter(KeyMassUnits, new BoolParameter());
                var param = base.GetParameter(KeyMassUnits) as BoolParameter;
                param.Value = true;
                param.DefaultValue = true;
            }
            {
                // Ionization mode starts at ElectronImpact and gets no display name or choice
                // restriction.
                base.SetParameter(KeyIonizationMode, new EnumParameter<Agilent.MassSpectrometry.IonizationMode>());
                var param = base.GetParameter(KeyIonizationMode) as EnumParameter<Agilent.MassSpectrometry.IonizationMode>;
                param.Value = IonizationMode.ElectronImpact;
                param.DefaultValue = IonizationMode.ElectronImpact;
            }
            {
                // Fragmentor voltage is a MinMaxRange with no unit or value type set. Both limit
                // objects span 0.0 to 600.0, with both ends marked LimitType.Exclude.
                IRange pDefault = new MinMaxRange();
                base.SetParameter(KeyFragmentorVoltage, new RangeParameter(pDefault, pDefault));
                RangeParameter param = base.GetParameter(KeyFragmentorVoltage) as RangeParameter;

                DoubleParameterLimit pMin = new DoubleParameterLimit(0.0, 600.0, LimitType.Exclude, LimitType.Exclude);
                DoubleParameterLimit pMax = new DoubleParameterLimit(0.0, 600.0, LimitType.Exclude, LimitType.Exclude);

                RangeParameterLimit limits = new RangeParameterLimit(pMin, pMax);
                param.DefaultValue = pDefault;
                param.Value = pDefault;
                param.SetLimits(limits);
            }
            {
                // ExtractByCycle starts true and is marked not Applicable. Its property still
                // reads and writes the value normally.
                var param = new BoolParameter(true);
                base.SetParameter(KeyExtractByCycle, param);
                param = base.GetParameter(KeyExtractByCycle) as BoolParameter;
                param.Value = true;
                param.Applicable = false;
                param.DefaultValue = true;
            }
            {
                // Collision energy is in Volts as AgtFloat with one decimal place and
                // ConversionSupport.None. Both limit objects span -500 to 500, with both ends
                // marked Exclude.
                IRange pDefault = new MinMaxRange();
                pDefault.DataValueType = DataValueType.AgtFloat;
                pDefault.DataUnit = DataUnit.Volts;
                pDefault.PrecisionType = DisplayPrecisionType.DecimalPlaces;
                pDefault.PrecisionDigits = 1L;

                RangeParameter param = new RangeParameter(pDefault, pDefault);
                param.ConversionSupport = ConversionSupport.None;
                
                base.SetParameter(KeyCollisionEnergy, param);
                param = base.GetParameter(KeyCollisionEnergy) as RangeParameter;

                DoubleParameterLimit pMin = new DoubleParameterLimit(-500, 500, LimitType.Exclude, LimitType.Exclude);
                DoubleParameterLimit pMax = new DoubleParameterLimit(-500, 500, LimitType.Exclude, LimitType.Exclude);

                RangeParameterLimit limits = new RangeParameterLimit(pMin, pMax);
                param.DefaultValue = pDefault;
                param.Value = pDefault;
                param.SetLimits(limits);
            }
            {
                // Compensation field follows the collision energy pattern, but with two decimal
                // places and limits from -1000 to 1000 marked Exclude. Its display name comes from
                // the resource entry named PSetExtractChrom_CompensationField.
                IRange pDefault = new MinMaxRange();
                pDefault.DataValueType = DataValueType.AgtFloat;
                pDefault.DataUnit = DataUnit.Volts;
                pDefault.PrecisionType = DisplayPrecisionType.DecimalPlaces;
                pDefault.PrecisionDigits = 2L;

                RangeParameter param = new RangeParameter(pDefault, pDefault);
                param.ConversionSupport = ConversionSupport.None;

                base.SetParameter(KeyCompensationField, param);
                param = base.GetParameter(KeyCompensationField) as RangeParameter;

                DoubleParameterLimit pMin = new DoubleParameterLimit(-1000, 1000, LimitType.Exclude, LimitType.Exclude);
                DoubleParameterLimit pMax = new DoubleParameterLimit(-1000, 1000, LimitType.Exclude, LimitType.Exclude);

                RangeParameterLimit limits = new RangeParameterLimit(pMin, pMax);
                param.DefaultValue = pDefault;
                param.Value = pDefault;
                param.SetLimits(limits);

                param.DisplayName = Resources.PSetExtractChrom_CompensationField;
            }
            {
                // Dispersion field matches the compensation field: Volts, AgtFloat, two decimals,
                // -1000 to 1000 with Exclude ends. Its display name comes from the
                // PSetExtractChrom_DispersionField resource.
                IRange pDefault = new MinMaxRange();
                pDefault.DataValueType = DataValueType.AgtFloat;
                pDefault.DataUnit = DataUnit.Volts;
                pDefault.PrecisionType = DisplayPrecisionType.DecimalPlaces;
                pDefault.PrecisionDigits = 2L;

                RangeParameter param = new RangeParameter(pDefault, pDefault);
                param.ConversionSupport = ConversionSupport.None;

                base.SetParameter(KeyDispersionField, param);
                param = base.GetParameter(KeyDispersionField) as RangeParameter;

                DoubleParameterLimit pMin = new DoubleParameterLimit(-1000, 1000, LimitType.Exclude, LimitType.Exclude);
                DoubleParameterLimit pMax = new DoubleParameterLimit(-1000, 1000, LimitType.Exclude, LimitType.Exclude);

                RangeParameterLimit limits = new RangeParameterLimit(pMin, pMax);
                param.DefaultValue = pDefault;
                param.Value = pDefault;
                param.SetLimits(limits);

                param.DisplayName = Resources.PSetExtractChrom_DispersionField;
            }
            {
                // QuadEMV is in Volts as AgtFloat with no precision set. Its limit objects are
                // built from 0.0 to 0.0 with Include ends, like those of scan range and mass
                // range.
                IRange pDefault = new MinMaxRange();
                pDefault.DataValueType = DataValueType.AgtFloat;
                pDefault.DataUnit = DataUnit.Volts;

                RangeParameter param = new RangeParameter(pDefault, pDefault);
                param.ConversionSupport = ConversionSupport.None;

                base.SetParameter(KeyQuadEMV, param);
                param = base.GetParameter(KeyQuadEMV) as RangeParameter;

                DoubleParameterLimit pMin = new DoubleParameterLimit(0.0, 0.0, LimitType.Include, LimitType.Include);
                DoubleParameterLimit pMax = new DoubleParameterLimit(0.0, 0.0, LimitType.Include, LimitType.Include);

                RangeParameterLimit limits = new RangeParameterLimit(pMin, pMax);
                param.DefaultValue = pDefault;
                param.Value = pDefault;
                param.SetLimits(limits);
                param.DisplayName = Agilent.MassSpectrometry.DataAnalysis.Resources.PSetExtractSpectrum_QuadEMV;
            }
            {
                // QuadDetectorGain uses DataUnit.ElectronVoltsPerVolt with DataValueType.None and
                // the same 0.0 to 0.0 Include limits as QuadEMV.
                IRange pDefault = new MinMaxRange();
                pDefault.DataValueType = DataValueType.None;
                pDefault.DataUnit = DataUnit.ElectronVoltsPerVolt;

                RangeParameter param = new RangeParameter(pDefault, pDefault);
                param.ConversionSupport = ConversionSupport.None;

                base.SetParameter(KeyQuadDetectorGain, param);
                param = base.GetParameter(KeyQuadDetectorGain) as RangeParameter;

                DoubleParameterLimit pMin = new DoubleParameterLimit(0.0, 0.0, LimitType.Include, LimitType.Include);
                DoubleParameterLimit pMax = new DoubleParameterLimit(0.0, 0.0, LimitType.Include, LimitType.Include);

                RangeParameterLimit limits = new RangeParameterLimit(pMin, pMax);
                param.DefaultValue = pDefault;
                param.Value = pDefault;
                param.SetLimits(limits);
                param.DisplayName = Agilent.MassSpectrometry.DataAnalysis.Resources.PSetExtractSpectrum_QuadDetectorGain;
            }

            // Once the keyed parameters exist, the scan id list starts empty. The four on-demand
            // parameters are then built through the same helpers VGetParameter uses, so a freshly
            // constructed set holds every key up front.
            m_ScanIds = new List<int>();
            m_ScanIds.Clear();
            this.CreateAverageSpectrum();
            this.CreateUVDeviceName();
            this.CreateOrdinalNumber();
            this.CreateConvertedToStdUnits();

            // InitializeForAppFeatureConfiguration runs last, after every key above is registered.
            // Whatever it does to these parameters therefore finds them already in place.
            this.InitializeForAppFeatureConfiguration();
        }

        /// <summary>
        /// This body adds nothing beyond base(source). The default-building constructor above does
        /// not run, and m_ScanIds and m_ScanMethodNumber are not assigned in this body.
        /// </summary>
        public PSetExtractSpectrum(PSetExtractSpectrum source)
            : base(source)
        {
        }

        #region Implementation of ICloneable

        /// <summary>
        /// Builds the clone through the copy constructor, so Clone below receives a
        /// PSetExtractSpectrum and only narrows it to the interface type.
        /// </summary>
        protected override IParameter MakeClone()
        {
            PSetExtractSpectrum clone = new PSetExtractSpectrum(this);
            return clone;
        }

        /// <summary>
        /// Runs base validation while holding a lock on this instance, then records the outcome in
        /// IsValid outside the lock and returns it. VCopyFrom takes the same lock, so validating
        /// and copying into one instance never overlap.
        /// </summary>
        public override bool Validate()
        {

            bool ret = true;
            lock (this)
            {
                ret = base.Validate();
            }
            base.IsValid = ret;
            return ret;
        }
        
        /// <summary>
        /// For the four on-demand keys, creates the parameter with its default when the store lacks
        /// it, then defers to the base lookup. For example, on a set without KeyOrdinalNumber, the
        /// first read of OrdinalNumber creates a LongParameter starting at 1. Any other missing key
        /// is not re-created here.
        /// </summary>
        protected override IParameter VGetParameter(string key)
        {
            if (key == KeyAverageSpectrum)
            {
                if (!base.ContainsKey(key))
                {
                    this.CreateAverageSpectrum();
                }
            }
            else if (key == KeyUVDeviceName)
            {
                if (!base.ContainsKey(key))
                {
                    this.CreateUVDeviceName();
                }
            }
            else if (key == KeyOrdinalNumber)
            {
                if (!base.ContainsKey(key))
                {
                    this.CreateOrdinalNumber();
                }
            }
            else if (key == KeyConvertedToStdUnits)
            {
                if (!base.ContainsKey(key))
                {
                    this.CreateConvertedToStdUnits();
                }
            }
            return base.VGetParameter(key);
        }

        #endregion

        /// <summary>
        /// Copies the unit, value type, precision digits and precision type from a range collection
        /// onto a single range. Nothing in this class calls it.
        /// </summary>
        private void SetUnitAndPrecisionForARange(IRange rangeToSet, RangeCollection rangeFromSet)
        {
                rangeToSet.DataUnit = rangeFromSet.DataUnit;
                rangeToSet.DataValueType = rangeFromSet.DataValueType;
                rangeToSet.PrecisionDigits = rangeFromSet.PrecisionDigits;
                rangeToSet.PrecisionType = rangeFromSet.PrecisionType;
        }

        /// <summary>
        /// First copies the four collection-level settings, then writes the same four onto each
        /// range already in the target. An empty target gets only the collection-level settings.
        /// The ranges inside the source are never read, only its own collection-level values.
        /// </summary>
        private void SetUnitAndPrecision(RangeCollection rangeCollectionToSet, RangeCollection rangeFromSet)
        {
                rangeCollectionToSet.DataUnit = rangeFromSet.DataUnit;
                rangeCollectionToSet.DataValueType = rangeFromSet.DataValueType;
                rangeCollectionToSet.PrecisionDigits = rangeFromSet.PrecisionDigits;
                rangeCollectionToSet.PrecisionType = rangeFromSet.PrecisionType;

                for (int i = 0; i < rangeCollectionToSet.Count; i++)
                {
                    rangeCollectionToSet[i].DataUnit = rangeFromSet.DataUnit;
                    rangeCollectionToSet[i].DataValueType = rangeFromSet.DataValueType;
                    rangeCollectionToSet[i].PrecisionDigits = rangeFromSet.PrecisionDigits;
                    rangeCollectionToSet[i].PrecisionType = rangeFromSet.PrecisionType;
                }

        }

        #region IPSetExtractSpectrum Members

        /// <summary>
        /// Getters and setters re-fetch their parameter on every call rather than caching it, so
        /// they always see the entry currently stored under the key.
        /// </summary>
        public Agilent.MassSpectrometry.IonPolarity IonPolarityFilter
        {
            get
            {
                IEnumParameter<Agilent.MassSpectrometry.IonPolarity> param = this[KeyIonPolarityFilter] as IEnumParameter<Agilent.MassSpectrometry.IonPolarity>;
                return param.Value;
            }
            set
            {
                IEnumParameter<Agilent.MassSpectrometry.IonPolarity> param = this[KeyIonPolarityFilter] as IEnumParameter<Agilent.MassSpectrometry.IonPolarity>;
                param.Value = value;
            }
        }

        public Agilent.MassSpectrometry.MSLevel MSLevelFilter
        {
            get
            {
                IEnumParameter<Agilent.MassSpectrometry.MSLevel> param = this[KeyMSLevelFilter] as IEnumParameter<Agilent.MassSpectrometry.MSLevel>;
                return param.Value;
            }
            set
            {
                IEnumParameter<Agilent.MassSpectrometry.MSLevel> param = this[KeyMSLevelFilter] as IEnumParameter<Agilent.MassSpectrometry.MSLevel>;
                param.Value = value;
            }
        }

        public Agilent.MassSpectrometry.MSScanType MSScanTypeFilter
        {
            get
            {
                IEnumParameter<Agilent.MassSpectrometry.MSScanType> param = this[KeyMSScanTypeFilter] as IEnumParameter<Agilent.MassSpectrometry.MSScanType>;
                return param.Value;
            }
            set
            {
                IEnumParameter<Agilent.MassSpectrometry.MSScanType> param = this[KeyMSScanTypeFilter] as IEnumParameter<Agilent.MassSpectrometry.MSScanType>;
                param.Value = value;
            }
        }

        /// <summary>
        /// Returns the value object held by the mass range parameter. The setter hands the caller's
        /// IRange to that parameter without any type check.
        /// </summary>
        public IRange MassRange
        {
            get
            {
                IRangeParameter param = this[KeyMassRange] as IRangeParameter;
                return param.Value;
            }
            set
            {
                IRangeParameter param = this[KeyMassRange] as IRangeParameter;
                param.Value = value;
            }
        }

        /// <summary>
        /// m/z of interest and scan range expose the RangeCollection held by their parameters.
        /// Callers change filters by editing it or assigning a new collection.
        /// </summary>
        public RangeCollection MzOfInterestFilter
        {
            get
            {
                IRangeCollectionParameter param = this[KeyMzOfInterestFilter] as IRangeCollectionParameter;
                return param.Value;
            }
            set
            {
                IRangeCollectionParameter param = this[KeyMzOfInterestFilter] as IRangeCollectionParameter;
                param.Value = value;
            }
        }

        public RangeCollection ScanRange
        {
            get
            {
                IRangeCollectionParameter param = this[KeyScanRange] as IRangeCollectionParameter;
                return param.Value;
            }
            set
            {
                IRangeCollectionParameter param = this[KeyScanRange] as IRangeCollectionParameter;
                param.Value = value;
            }
        }

        /// <summary>
        /// The setter accepts only MinMaxRange instances, including subclasses. Any other IRange,
        /// or null (for which `is` yields false), throws SystemException with the MinMaxRange-only
        /// message before the stored parameter is touched.
        /// </summary>
        public IRange FragmentorVoltage
        {
            get
            {
                IRangeParameter param = this[KeyFragmentorVoltage] as IRangeParameter;
                return param.Value;
            }
            set
            {
                if (value is Agilent.MassSpectrometry.DataAnalysis.MinMaxRange)
                {
                    IRangeParameter param = this[KeyFragmentorVoltage] as IRangeParameter;
                    param.Value = value;
                }
                else
                {
                    throw new System.SystemException(Resources.Exp_MinMaxRangeOnly);
                }
            }
        }
        /// <summary>
        /// Same MinMaxRange-only rule as FragmentorVoltage; other range types and null are rejected
        /// with SystemException.
        /// </summary>
        public IRange CollisionEnergy
        {
            get
            {
                IRangeParameter param = this[KeyCollisionEnergy] as IRangeParameter;
                return param.Value;
            }
            set
            {
                if (value is Agilent.MassSpectrometry.DataAnalysis.MinMaxRange)
                {
                    IRangeParameter param = this[KeyCollisionEnergy] as IRangeParameter;
                    param.Value = value;
                }
                else
                {
                    throw new System.SystemException(Resources.Exp_MinMaxRangeOnly);
                }
            }
        }
        /// <summary>
        /// Same MinMaxRange-only rule; the value is stored only after the type check passes.
        /// </summary>
        public IRange CompensationField
        {
            get
            {
                IRangeParameter param = this[KeyCompensationField] as IRangeParameter;
                return param.Value;
            }
            set
            {
                if (value is Agilent.MassSpectrometry.DataAnalysis.MinMaxRange)
                {
                    IRangeParameter param = this[KeyCompensationField] as IRangeParameter;
                    param.Value = value;
                }
                else
                {
                    throw new System.SystemException(Resources.Exp_MinMaxRangeOnly);
                }
            }
        }
        /// <summary>
        /// Same MinMaxRange-only rule as the other three voltage-like fields.
        /// </summary>
        public IRange DispersionField
        {
            get
            {
                IRangeParameter param = this[KeyDispersionField] as IRangeParameter;
                return param.Value;
            }
            set
            {
                if (value is Agilent.MassSpectrometry.DataAnalysis.MinMaxRange)
                {
                    IRangeParameter param = this[KeyDispersionField] as IRangeParameter;
                    param.Value = value;
                }
                else
                {
                    throw new System.SystemException(Resources.Exp_MinMaxRangeOnly);
                }
            }
        }
        
        public Agilent.MassSpectrometry.IonizationMode IonizationMode
        {
            get
            {
                IEnumParameter<Agilent.MassSpectrometry.IonizationMode> param = this[KeyIonizationMode] as IEnumParameter<Agilent.MassSpectrometry.IonizationMode>;
                return param.Value;
            }
            set
            {
                IEnumParameter<Agilent.MassSpectrometry.IonizationMode> param = this[KeyIonizationMode] as IEnumParameter<Agilent.MassSpectrometry.IonizationMode>;
                param.Value = value;
            }
        }

        /// <summary>
        /// Spectrum type is the one entry the constructor restricted to listed choices. What
        /// happens to a value outside the four choices is decided by the parameter, not by this
        /// setter.
        /// </summary>
        public Agilent.MassSpectrometry.SpecType SpectrumType
        {
            get
            {
                IEnumParameter<Agilent.MassSpectrometry.SpecType> param = this[KeySpectrumType] as IEnumParameter<Agilent.MassSpectrometry.SpecType>;
                return param.Value;
            }
            set
            {
                IEnumParameter<Agilent.MassSpectrometry.SpecType> param = this[KeySpectrumType] as IEnumParameter<Agilent.MassSpectrometry.SpecType>;
                param.Value = value;
            }
        }

        public Agilent.MassSpectrometry.DataAnalysis.DesiredMSStorageType DesiredMSStorage
        {
            get
            {
                IEnumParameter<Agilent.MassSpectrometry.DataAnalysis.DesiredMSStorageType> param = this[KeyDesiredMSStorageType] as IEnumParameter<Agilent.MassSpectrometry.DataAnalysis.DesiredMSStorageType>;
                return param.Value;
            }
            set
            {
                IEnumParameter<Agilent.MassSpectrometry.DataAnalysis.DesiredMSStorageType> param = this[KeyDesiredMSStorageType] as IEnumParameter<Agilent.MassSpectrometry.DataAnalysis.DesiredMSStorageType>;
                param.Value = value;
            }
        }

        /// <summary>
        /// Casts to the concrete BoolParameter type, which matches what the constructor registered
        /// under KeyMassUnits.
        /// </summary>
        public bool MassUnits
        {
            get
            {
                BoolParameter param = this[KeyMassUnits] as BoolParameter;
                return param.Value;
            }
            set
            {
                BoolParameter param = this[KeyMassUnits] as BoolParameter;
                param.Value = value;
            }
        }

        /// <summary>
        /// Uses the IBoolParameter interface for the cast. The stored BoolParameter satisfies
        /// either form.
        /// </summary>
        public bool ExtractByCycle
        {
            get
            {
                IBoolParameter param = this[KeyExtractByCycle] as IBoolParameter;
                return param.Value;
            }
            set
            {
                IBoolParameter param = this[KeyExtractByCycle] as IBoolParameter;
                param.Value = value;
            }
        }

        /// <summary>
        /// On a set whose store lacks this key, the first access goes through VGetParameter, which
        /// creates it starting at true.
        /// </summary>
        public bool AverageSpectrum
        {
            get
            {
                BoolParameter param = this[KeyAverageSpectrum] as BoolParameter;
                return param.Value;
            }
            set
            {
                BoolParameter param = this[KeyAverageSpectrum] as BoolParameter;
                param.Value = value;
            }
        }

        /// <summary>
        /// This key is created on demand as well, starting as an empty string.
        /// </summary>
        public string UVDeviceName
        {
            get
            {
                IStringParameter param = this[KeyUVDeviceName] as IStringParameter;
                return param.Value;
            }
            set
            {
                IStringParameter param = this[KeyUVDeviceName] as IStringParameter;
                param.Value = value;
            }
        }

        /// <summary>
        /// Created on demand, starting at 1, with limit objects from 1 to 9 with both ends marked
        /// Exclude.
        /// </summary>
        public long OrdinalNumber
        {
            get
            {
                ILongParameter param = this[KeyOrdinalNumber] as ILongParameter;
                return param.Value;
            }
            set
            {
                ILongParameter param = this[KeyOrdinalNumber] as ILongParameter;
                param.Value = value;
            }
        }

        /// <summary>
        /// Created on demand, starting false, with ConversionSupport.None.
        /// </summary>
        public bool ConvertedToStdUnits
        {
            get
            {
                BoolParameter param = this[KeyConvertedToStdUnits] as BoolParameter;
                return param.Value;
            }
            set
            {
                BoolParameter param = this[KeyConvertedToStdUnits] as BoolParameter;
                param.Value = value;
            }
        }

        /// <summary>
        /// Unlike the four voltage-field setters, QuadEMV and QuadDetectorGain accept any IRange
        /// without a MinMaxRange check.
        /// </summary>
        public IRange QuadEMV
        {
            get
            {
                IRangeParameter param = this[KeyQuadEMV] as IRangeParameter;
                return param.Value;
            }
            set
            {
                IRangeParameter param = this[KeyQuadEMV] as IRangeParameter;
                param.Value = value;
            }
        }

        public IRange QuadDetectorGain
        {
            get
            {
                IRangeParameter param = this[KeyQuadDetectorGain] as IRangeParameter;
                return param.Value;
            }
            set
            {
                IRangeParameter param = this[KeyQuadDetectorGain] as IRangeParameter;
                param.Value = value;
            }
        }

        /// <summary>
        /// Declared with `new`, so a call through a base-class reference does not reach this
        /// method. Here the result of MakeClone is only cast to the interface.
        /// </summary>
        public new IPSetExtractSpectrum Clone()
        {
            return this.MakeClone() as IPSetExtractSpectrum;
        }
        #endregion

        #region IEquatable<IPSetExtractSpectrum> Members

        /// <summary>
        /// True only when the base comparison passes, the scan id lists have equal length and equal
        /// elements position by position, and the scan method numbers match. Example: with the base
        /// equal, ids [3,5] against [3,5] and method numbers 2 and 2 give true. Ids [3,5] against
        /// [5,3] stop at index 0 and give false.
        /// </summary>
        public bool Equals(IPSetExtractSpectrum other)
        {
            bool equal = base.Equals(other);
            if (equal)
            {
                // Resetting to false means a length mismatch leaves the result false without
                // entering the loop. The loop then sets it back to false only on the first
                // differing element.
                equal = false;
                int count = other.ScanIds.Count;
                if (m_ScanIds.Count == count)
                {
                    equal = true;
                    for (int i = 0; i < other.ScanIds.Count; i++)
                    {
                        if (m_ScanIds[i] != other.ScanIds[i])
                        {
                            equal = false;
                            break;
                        }
                    }
                }
            }

            // Scan method numbers are compared only when everything earlier matched. A mismatch
            // here alone turns an otherwise equal result false.
            if (equal && (m_ScanMethodNumber != other.ScanMethodNumber))
            {
                equal = false;
            }
            return equal;
        }

        #endregion
        /// <summary>
        /// Rejects any source that is not a PSetExtractSpectrum with an ArgumentException naming
        /// this type. The base copy runs with fireChangedEvent false, so at most one change event
        /// is raised, after the scan ids and method number are also copied. The whole copy holds a
        /// lock on this instance; the source is not locked.
        /// </summary>
        protected override void VCopyFrom(IParameterSet source, bool fireChangedEvent)
        {
            lock (this)
            {
                PSetExtractSpectrum PSetEx = source as PSetExtractSpectrum;
                if (PSetEx == null)
                {
                    StringBuilder exp = new StringBuilder();
                    exp.AppendFormat(CultureInfo.CurrentUICulture, Resources.Exp_IncorrectType, this.GetType().ToString());
                    throw new ArgumentException(exp.ToString());
                }
                base.VCopyFrom(source, false);

                // The list can be null after ScanIds was assigned null, so it is recreated before
                // clearing. Adding elements one by one keeps the two sets' lists independent, and
                // a null source list leaves this one empty.
                if (m_ScanIds == null)
                {
                    m_ScanIds = new List<int>();
                }
                m_ScanIds.Clear();
                if (PSetEx.ScanIds != null)
                {
                    foreach (int id in PSetEx.ScanIds)
                    {
                        m_ScanIds.Add(id);
                    }
                }
                // Reads the source's private field directly, which holds the same value its
                // ScanMethodNumber property returns.
                m_ScanMethodNumber = PSetEx.m_ScanMethodNumber;

                if (fireChangedEvent)
                {
                    base.RaiseValueChangeEvent();
                }
            }
        }

        #region Helper methods for creating default parameters

        /// <summary>
        /// These helpers are called from the constructor and from VGetParameter. Each one registers
        /// a fresh parameter under its key, then configures the instance read back from the store.
        /// </summary>
        private void CreateAverageSpectrum()
        {
            // Average spectrum starts true for both its value and its default.
            var param = new BoolParameter(true);
            base.SetParameter(KeyAverageSpectrum, param);
            param = base.GetParameter(KeyAverageSpectrum) as BoolParameter;
            param.Value = true;
            param.DefaultValue = true;
        }

        private void CreateUVDeviceName()
        {
            // The display name is set before registration here, while most other blocks set it on
            // the instance read back afterwards. Value and default both start as empty strings.
            var param = new StringParameter(string.Empty);
            param.DisplayName = Resources.PSetExtractSpectrum_UVDeviceName;
            base.SetParameter(KeyUVDeviceName, param);
            param = base.GetParameter(KeyUVDeviceName) as StringParameter;
            param.Value = string.Empty;
            param.DefaultValue = string.Empty;
        }

        private void CreateOrdinalNumber()
        {
            // Ordinal number is a long with no unit or value type, built with 1 for its first two
            // arguments and DecimalPlaces precision. Its limit object spans 1 to 9 with both ends
            // marked Exclude.
            var param = new LongParameter(1L, 1L,
                DataValueType.None, DataUnit.None, DisplayPrecisionType.DecimalPlaces, 0);
            param.ConversionSupport = ConversionSupport.None;
            base.SetParameter(KeyOrdinalNumber, param);
            param = base.GetParameter(KeyOrdinalNumber) as LongParameter;
            param.DisplayName = Resources.PSetExtractSpectrum_OrdinalNumber;
            LongParameterLimit lim = new LongParameterLimit(1L, 9L, LimitType.Exclude, LimitType.Exclude);
            param.SetLimits(lim);
        }

        private void CreateConvertedToStdUnits()
        {
            // Converted-to-standard-units starts false with ConversionSupport.None. Its display
            // name is a literal string rather than a resource lookup.
            var param = new BoolParameter(false);
            param.ConversionSupport = ConversionSupport.None;
            base.SetParameter(KeyConvertedToStdUnits, param);
            param = base.GetParameter(KeyConvertedToStdUnits) as BoolParameter;
            param.DisplayName = "Standard Units";
        }

        #endregion
    }
}
