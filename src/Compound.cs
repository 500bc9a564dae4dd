/*
 * Holds one found compound's results. Most values sit in a ResultAttributeValueDictionary, typed
 * and unit-tagged by definitions shared across all compounds; a few (algorithm, file, significant
 * ion m/z, MaxZ, ZCount, delay) are plain fields. Getters turn a missing value into NaN, 0, Mixed,
 * false or null, and the four FromDb attributes are answered from the stored mass and times
 * through delegates set on the dictionary. AdjustToDelay shifts stored times from the delay last
 * applied to a new one, and every IUnitsConverter call is relayed to the acquisition metadata,
 * which must be set before any of them.
 */
using System;
using System.Collections.Generic;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A compound found in a data file by one of the compound finders. Its values are result
    /// attributes; times are in minutes, shifted by the device delay last applied to them.
    /// </summary>
    [Serializable]
    public class Compound : ICompound, IUnitsConverter
    {
        /// <summary>
        /// Category of the identification attributes, which are shown whatever the configuration hides.
        /// </summary>
        public const string c_Bio = "Bio";

        /// <summary>
        /// Built once in the static constructor and handed to every instance's dictionary.
        /// </summary>
        private static AttributeDefinitions m_s_attrDefs;
        /// <summary>
        /// Holds every attribute-backed value; each instance owns its own, copied on Clone.
        /// </summary>
        private ResultAttributeValueDictionary m_valueDict;
        private string m_algorithmName;
        private string m_dataFileName;
        private CpdMiningAlgorithm m_cpdMiningAlgorithm;
        private CpdSpectralTypes m_cpdSpectralTypes;
        private IAcqMetaData m_acqMetaData;
        /// <summary>
        /// NaN until set, matching the NaN the dictionary-backed getters give for a missing value.
        /// </summary>
        private double m_significantIonMz = double.NaN;
        private int m_maxZ;
        private int m_zCount;
        /// <summary>
        /// Delay the stored times were last shifted to; starts at 0.0, so the first AdjustToDelay
        /// shifts from zero delay.
        /// </summary>
        private double m_delayTime;
        /// <summary>
        /// Keyed by algorithm type, so each algorithm keeps at most one details object.
        /// </summary>
        private Dictionary<Type, ICpdDetails> m_cpdDetails = new Dictionary<Type, ICpdDetails>();
        /// <summary>
        /// Each compound starts with its own empty list; Clone gives the copy a cloned list.
        /// </summary>
        private IResultList m_resultList = new ResultList();

        /// <summary>
        /// Each definition gives an attribute's value type and its kind of value; the kind picks
        /// the unit the instance constructor assigns, so RetentionTime, an AcqTime value, is held
        /// in minutes.
        /// </summary>
        static Compound()
        {
            m_s_attrDefs = new AttributeDefinitions("Cpd");
            m_s_attrDefs.Add(ResultAttribute.CompoundNumber, typeof(int), DataValueType.None, true, true);
            m_s_attrDefs.Add(ResultAttribute.CompoundName, typeof(string), DataValueType.None, true);
            m_s_attrDefs.Add(ResultAttribute.IonPolarity, typeof(IonPolarity), DataValueType.None);
            m_s_attrDefs.Add(ResultAttribute.Mass, typeof(double), DataValueType.Mass, true);
            // RetentionTime, StartX and EndX are the three times AdjustToDelay shifts; Width, also
            // an AcqTime value, is left unshifted.
            m_s_attrDefs.Add(ResultAttribute.RetentionTime, typeof(double), DataValueType.AcqTime, true);
            m_s_attrDefs.Add(ResultAttribute.StartX, typeof(double), DataValueType.AcqTime);
            m_s_attrDefs.Add(ResultAttribute.EndX, typeof(double), DataValueType.AcqTime);
            m_s_attrDefs.Add(ResultAttribute.Width, typeof(double), DataValueType.AcqTime);
            m_s_attrDefs.Add(ResultAttribute.Abundance, typeof(double), DataValueType.Abundance, true);
            m_s_attrDefs.Add(ResultAttribute.Area, typeof(double), DataValueType.AreaCounts, true);
            m_s_attrDefs.Add(ResultAttribute.Height, typeof(double), DataValueType.Abundance, true);
            m_s_attrDefs.Add(ResultAttribute.Volume, typeof(double), DataValueType.PeakVolume, true);
            m_s_attrDefs.Add(ResultAttribute.IonCount, typeof(int), DataValueType.None);
            m_s_attrDefs.Add(ResultAttribute.SaturationWarning, typeof(bool), DataValueType.None);
            m_s_attrDefs.Add(ResultAttribute.BasePeakMz, typeof(double), DataValueType.MzPos, true);
            m_s_attrDefs.Add(ResultAttribute.MinZ, typeof(int), DataValueType.None);
            // Compound groups read the mass and times under these names.
            m_s_attrDefs.Add(ResultAttribute.MZFromDb, string.Empty, typeof(double), DataValueType.Mass, false, false, false, true);
            // These FromDb definitions use a longer Add overload; their values come from Mass,
            // RetentionTime, StartX and EndX through the delegates set in SetDelegates.
            m_s_attrDefs.Add(ResultAttribute.RetentionTimeFromDB, string.Empty, typeof(double), DataValueType.AcqTime, false, false, false, true);
            m_s_attrDefs.Add(ResultAttribute.StartTimeFromDb, string.Empty, typeof(double), DataValueType.AcqTime, false, false, false, true);
            m_s_attrDefs.Add(ResultAttribute.EndTimeFromDb, string.Empty, typeof(double), DataValueType.AcqTime, false, false, false, true);
        }

        /// <summary>
        /// Creates a compound with no values.
        /// </summary>
        public Compound()
        {
            // One unit per kind of value: daltons for mass, minutes for times, counts for
            // abundance and area, thomsons for m/z.
            UnitDictionary units = new UnitDictionary();
            units.Add(DataValueType.Mass, DataUnit.Daltons);
            units.Add(DataValueType.AcqTime, DataUnit.Minutes);
            units.Add(DataValueType.Abundance, DataUnit.Counts);
            units.Add(DataValueType.AreaCounts, DataUnit.Counts);
            units.Add(DataValueType.MzPos, DataUnit.Thomsons);
            m_valueDict = new ResultAttributeValueDictionary(m_s_attrDefs, units);
            // Must follow creation of the dictionary, since it sets members on it.
            SetDelegates();
        }

        /// <summary>
        /// Used only by Clone; gives the copy its own dictionary, details map and result list.
        /// </summary>
        private Compound(Compound source)
        {
            m_valueDict = new ResultAttributeValueDictionary(source.m_valueDict);
            // Called again because the delegates capture this compound, so the copy answers from
            // its own values, not the source's.
            SetDelegates();
            m_algorithmName = source.m_algorithmName;
            m_dataFileName = source.m_dataFileName;
            m_cpdMiningAlgorithm = source.m_cpdMiningAlgorithm;
            m_cpdSpectralTypes = source.m_cpdSpectralTypes;
            // Both compounds refer to the same acquisition metadata object.
            m_acqMetaData = source.m_acqMetaData;
            m_significantIonMz = source.m_significantIonMz;
            m_maxZ = source.m_maxZ;
            m_zCount = source.m_zCount;
            m_delayTime = source.m_delayTime;
            // A new map with the same entries; the details objects themselves are shared with the
            // source.
            m_cpdDetails = new Dictionary<Type, ICpdDetails>(source.m_cpdDetails);
            m_resultList = source.m_resultList.Clone();
        }

        /// <summary>
        /// Names the owning class by runtime type and installs the two delegates that look up the
        /// stored attribute StoredAttribute gives.
        /// </summary>
        private void SetDelegates()
        {
            m_valueDict.OwningClass = GetType().Name;
            m_valueDict.ComputedHasValueDelgate = attr => m_valueDict.ContainsKey(StoredAttribute(attr));
            m_valueDict.ComputedResultAttributeValueDelegate = attr => m_valueDict[StoredAttribute(attr)];
        }

        /// <summary>
        /// Maps a FromDb attribute to the one actually stored, e.g. RetentionTimeFromDB reads
        /// RetentionTime; every other attribute, EndTimeFromDb among them, falls to EndX.
        /// </summary>
        private static ResultAttribute StoredAttribute(ResultAttribute attr)
        {
            switch (attr)
            {
                case ResultAttribute.MZFromDb:
                    return ResultAttribute.Mass;
                case ResultAttribute.RetentionTimeFromDB:
                    return ResultAttribute.RetentionTime;
                case ResultAttribute.StartTimeFromDb:
                    return ResultAttribute.StartX;
                default:
                    return ResultAttribute.EndX;
            }
        }

        /// <summary>
        /// A missing value gives NaN; a present one is unboxed as double, so a value stored as
        /// another numeric type throws InvalidCastException.
        /// </summary>
        private double DoubleValue(ResultAttribute attr)
        {
            object value = m_valueDict[attr];
            return (value == null) ? double.NaN : (double)value;
        }

        /// <summary>
        /// A missing value gives 0; a present one must be a boxed int.
        /// </summary>
        private int IntValue(ResultAttribute attr)
        {
            object value = m_valueDict[attr];
            return (value == null) ? 0 : (int)value;
        }

        #region ICompound

        /// <summary>Number of the compound in its data file.</summary>
        public int CompoundNumber
        {
            get { return IntValue(ResultAttribute.CompoundNumber); }
            set { m_valueDict[ResultAttribute.CompoundNumber] = value; }
        }

        /// <summary>Name of the compound.</summary>
        public string CompoundName
        {
            // Null when no name is stored.
            get { return (string)m_valueDict[ResultAttribute.CompoundName]; }
            set { m_valueDict[ResultAttribute.CompoundName] = value; }
        }

        /// <summary>Name of the algorithm that found the compound.</summary>
        public string AlgorithmName
        {
            get { return m_algorithmName; }
            set { m_algorithmName = value; }
        }

        /// <summary>Data file the compound was found in.</summary>
        public string DataFileName
        {
            get { return m_dataFileName; }
            set { m_dataFileName = value; }
        }

        /// <summary>Kind of algorithm that found the compound.</summary>
        public CpdMiningAlgorithm CpdMiningAlgorithm
        {
            get { return m_cpdMiningAlgorithm; }
            set { m_cpdMiningAlgorithm = value; }
        }

        /// <summary>Kinds of spectra the compound has.</summary>
        public CpdSpectralTypes CpdSpectralTypes
        {
            get { return m_cpdSpectralTypes; }
            set { m_cpdSpectralTypes = value; }
        }

        /// <summary>Acquisition data of the data file; it converts the compound's units.</summary>
        public IAcqMetaData AcquisitionMetaData
        {
            get { return m_acqMetaData; }
            set { m_acqMetaData = value; }
        }

        /// <summary>Polarity of the compound's ions; Mixed when unknown.</summary>
        public IonPolarity IonPolarity
        {
            get
            {
                object value = m_valueDict[ResultAttribute.IonPolarity];
                // Mixed stands for an unset polarity.
                return (value == null) ? IonPolarity.Mixed : (IonPolarity)value;
            }
            set { m_valueDict[ResultAttribute.IonPolarity] = value; }
        }

        /// <summary>Neutral mass; NaN when unknown.</summary>
        public double Mass
        {
            get { return DoubleValue(ResultAttribute.Mass); }
            set { m_valueDict[ResultAttribute.Mass] = value; }
        }

        /// <summary>Retention time; NaN when unknown.</summary>
        public double RetentionTime
        {
            get { return DoubleValue(ResultAttribute.RetentionTime); }
            set { m_valueDict[ResultAttribute.RetentionTime] = value; }
        }

        /// <summary>Start time; NaN when unknown.</summary>
        public double StartTime
        {
            get { return DoubleValue(ResultAttribute.StartX); }
            set { m_valueDict[ResultAttribute.StartX] = value; }
        }

        /// <summary>End time; NaN when unknown.</summary>
        public double EndTime
        {
            get { return DoubleValue(ResultAttribute.EndX); }
            set { m_valueDict[ResultAttribute.EndX] = value; }
        }

        /// <summary>Abundance; NaN when unknown.</summary>
        public double Abundance
        {
            get { return DoubleValue(ResultAttribute.Abundance); }
            set { m_valueDict[ResultAttribute.Abundance] = value; }
        }

        /// <summary>Chromatographic peak area; NaN when unknown.</summary>
        public double Area
        {
            get { return DoubleValue(ResultAttribute.Area); }
            set { m_valueDict[ResultAttribute.Area] = value; }
        }

        /// <summary>Height; NaN when unknown.</summary>
        public double Height
        {
            get { return DoubleValue(ResultAttribute.Height); }
            set { m_valueDict[ResultAttribute.Height] = value; }
        }

        /// <summary>Chromatographic peak width; NaN when unknown.</summary>
        public double Width
        {
            get { return DoubleValue(ResultAttribute.Width); }
            set { m_valueDict[ResultAttribute.Width] = value; }
        }

        /// <summary>Volume; NaN when unknown.</summary>
        public double Volume
        {
            // NaN unless a Volume value is in the dictionary.
            get { return DoubleValue(ResultAttribute.Volume); }
        }

        /// <summary>Number of ions found for the compound.</summary>
        public int IonCount
        {
            get { return IntValue(ResultAttribute.IonCount); }
            set { m_valueDict[ResultAttribute.IonCount] = value; }
        }

        /// <summary>True when an ion of the compound was saturated.</summary>
        public bool SaturationWarning
        {
            // False when unset or when the stored value is anything but true.
            get { return true.Equals(m_valueDict[ResultAttribute.SaturationWarning]); }
            set { m_valueDict[ResultAttribute.SaturationWarning] = value; }
        }

        /// <summary>m/z of the base peak; NaN when unknown.</summary>
        public double BasePeakMz
        {
            get { return DoubleValue(ResultAttribute.BasePeakMz); }
            set { m_valueDict[ResultAttribute.BasePeakMz] = value; }
        }

        /// <summary>m/z of the most significant ion; NaN when unknown.</summary>
        public double SignificantIonMz
        {
            // Kept outside the dictionary, so ClearAllValues, ConvertUnits and ValuedAttributes
            // never touch it; the same holds for MaxZ and ZCount.
            get { return m_significantIonMz; }
            set { m_significantIonMz = value; }
        }

        /// <summary>Lowest charge state; 0 when unknown.</summary>
        public int MinZ
        {
            get { return IntValue(ResultAttribute.MinZ); }
            set { m_valueDict[ResultAttribute.MinZ] = value; }
        }

        /// <summary>Highest charge state; 0 when unknown.</summary>
        public int MaxZ
        {
            get { return m_maxZ; }
            set { m_maxZ = value; }
        }

        /// <summary>Number of charge states; 0 when unknown.</summary>
        public int ZCount
        {
            get { return m_zCount; }
            set { m_zCount = value; }
        }

        /// <summary>
        /// Keeps the details of the algorithm that found the compound, one set per algorithm.
        /// </summary>
        public void SetCpdDetails(Type algorithmType, ICpdDetails details)
        {
            // Replaces any details already kept for the same algorithm type.
            m_cpdDetails[algorithmType] = details;
        }

        /// <summary>A copy with its own values and result list.</summary>
        public ICompound Clone()
        {
            return new Compound(this);
        }

        #endregion

        /// <summary>
        /// The results attached to the compound, such as its formula confirmation.
        /// </summary>
        public IResultList ResultList
        {
            // Only the reference is read-only; callers add results to the list itself.
            get { return m_resultList; }
        }

        /// <summary>
        /// Takes the mass observed for the best confirmed formula when the compound has none.
        /// </summary>
        public void UpdateFromResults()
        {
            // Null when the result list holds no formula confirmation results.
            IFbfResultList confirm = m_resultList.ResultOfType(typeof(IFbfResultList)) as IFbfResultList;
            IFbfResult best = (confirm == null) ? null : confirm.BestOrFirstHit;
            // Fills Mass only when it is unset, so a mass already present is never overwritten;
            // e.g. Mass NaN and best observed mass 301.14 gives Mass 301.14, while Mass 300.0
            // stays 300.0.
            if (best != null && double.IsNaN(Mass) && !double.IsNaN(best.AverageObservedMass))
            {
                Mass = best.AverageObservedMass;
            }
        }

        #region IResultAttributes

        /// <summary>
        /// Each IResultAttributes member is relayed to the dictionary, so it sees only
        /// attribute-backed values, not the plain fields.
        /// </summary>
        void IResultAttributes.ClearAllValues()
        {
            ((IResultAttributes)m_valueDict).ClearAllValues();
        }

        void IResultAttributes.ClearValues(ResultAttribute attribute)
        {
            ((IResultAttributes)m_valueDict).ClearValues(attribute);
        }

        bool IResultAttributes.HasValue(ResultAttribute attribute)
        {
            return ((IResultAttributes)m_valueDict).HasValue(attribute);
        }

        object IResultAttributes.RoundedValue(ResultAttribute attribute)
        {
            return ((IResultAttributes)m_valueDict).RoundedValue(attribute);
        }

        IUnitsAndPrecision IResultAttributes.UnitsAndPrecision(DataValueType dvType)
        {
            return ((IResultAttributes)m_valueDict).UnitsAndPrecision(dvType);
        }

        object IResultAttributes.Value(ResultAttribute attribute)
        {
            return ((IResultAttributes)m_valueDict).Value(attribute);
        }

        string IResultAttributes.ValueString(ResultAttribute attribute)
        {
            return ((IResultAttributes)m_valueDict).ValueString(attribute);
        }

        List<ResultAttribute> IResultAttributes.ValuedAttributes
        {
            get { return ((IResultAttributes)m_valueDict).ValuedAttributes; }
        }

        #endregion

        #region IConvertibleValueContainer, IDelayTimeContainer

        /// <summary>
        /// Converts the masses to the units given.
        /// </summary>
        public bool ConvertUnits(IPSetUnits units, IUnitsConverter converter)
        {
            // Only dictionary values are converted; fields such as SignificantIonMz keep their
            // units.
            return ((IConvertibleValueContainer)m_valueDict).ConvertUnits(units, converter);
        }

        /// <summary>
        /// Takes the display precision from the precision library.
        /// </summary>
        public bool UpdatePrecision()
        {
            return ((IConvertibleValueContainer)m_valueDict).UpdatePrecision();
        }

        /// <summary>
        /// Shifts the retention, start and end times from the current delay (in minutes) to the new one.
        /// </summary>
        public bool AdjustToDelay(double newDelay)
        {
            // Returns false, changing nothing, when the delay is already applied.
            if (newDelay == m_delayTime)
            {
                return false;
            }
            foreach (ResultAttribute attr in new ResultAttribute[] { ResultAttribute.RetentionTime, ResultAttribute.StartX, ResultAttribute.EndX })
            {
                // Times that were never set are skipped rather than created.
                if (m_valueDict.ContainsKey(attr))
                {
                    // The value is unboxed as double, and the current AcqTime unit is passed so
                    // the shift fits the units the times are held in.
                    m_valueDict[attr] = DelayCalculator.Adjust(m_delayTime, newDelay, m_valueDict.UnitDictionary[DataValueType.AcqTime], (double)m_valueDict[attr]);
                }
            }
            // Recorded so the next call shifts from this delay; true is returned even when no time
            // was present.
            m_delayTime = newDelay;
            return true;
        }

        /// <summary>
        /// Shifts the times to the delay of the MS device, none when it is not used.
        /// </summary>
        public bool AdjustToDelay(IPSetDeviceDelayInfo delayTimes)
        {
            // Null when the set has no MS1 entry or it is not a device delay parameter.
            IDeviceDelayInfoParameter ms1 = delayTimes["MS1"] as IDeviceDelayInfoParameter;
            // Falls back to zero delay when MS1 is missing or unused, which returns false if no
            // delay was applied before.
            return AdjustToDelay((ms1 != null && ms1.Used) ? ms1.Delay : 0.0);
        }

        #endregion

        #region IUnitsConverter: conversions of the data file the compound was found in

        /// <summary>
        /// Every conversion here calls the acquisition metadata; with AcquisitionMetaData unset
        /// each throws NullReferenceException.
        /// </summary>
        void IUnitsConverter.Convert(DataUnit currentUnit, DataUnit newUnit, RangeCollection theCollection)
        {
            m_acqMetaData.Convert(currentUnit, newUnit, theCollection);
        }

        void IUnitsConverter.Convert(DataUnit currentUnit, DataUnit newUnit, IRange theRange)
        {
            m_acqMetaData.Convert(currentUnit, newUnit, theRange);
        }

        void IUnitsConverter.Convert(DataUnit currentUnit, DataUnit newUnit, double[] values)
        {
            m_acqMetaData.Convert(currentUnit, newUnit, values);
        }

        double IUnitsConverter.Convert(DataUnit currentUnit, DataUnit newUnit, double value)
        {
            return m_acqMetaData.Convert(currentUnit, newUnit, value);
        }

        void IUnitsConverter.Convert(DataUnit currentUnit, DataUnit newUnit, long[] values)
        {
            m_acqMetaData.Convert(currentUnit, newUnit, values);
        }

        long IUnitsConverter.Convert(DataUnit currentUnit, DataUnit newUnit, long value)
        {
            return m_acqMetaData.Convert(currentUnit, newUnit, value);
        }

        void IUnitsConverter.Convert(DataUnit currentUnit, DataUnit newUnit, int[] values)
        {
            m_acqMetaData.Convert(currentUnit, newUnit, values);
        }

        int IUnitsConverter.Convert(DataUnit currentUnit, DataUnit newUnit, int value)
        {
            return m_acqMetaData.Convert(currentUnit, newUnit, value);
        }

        /// <summary>
        /// Interpolation is relayed the same way as conversion.
        /// </summary>
        double IUnitsConverter.Interpolate(DataUnit currentUnit, DataUnit newUnit, double value)
        {
            return m_acqMetaData.Interpolate(currentUnit, newUnit, value);
        }

        void IUnitsConverter.Interpolate(DataUnit currentUnit, DataUnit newUnit, double[] values)
        {
            m_acqMetaData.Interpolate(currentUnit, newUnit, values);
        }

        void IUnitsConverter.Interpolate(DataUnit currentUnit, DataUnit newUnit, IRange theRange)
        {
            m_acqMetaData.Interpolate(currentUnit, newUnit, theRange);
        }

        #endregion
    }
}
