/*
 * Groups a set of compounds, keyed by string, and works out per-attribute summaries for the group
 * from its member compounds on request: mass, retention time, area, height, volume, ion count,
 * score statistics and found/missed counts. Stored attributes such as names, targets and database
 * IDs live in a ResultAttributeValueDictionary. That dictionary is built against a static, lazily
 * created attribute definition set and a unit dictionary that each group owns. The value
 * dictionary is given two callbacks: one says whether a computed attribute has source data behind
 * it, and the other routes the attribute to the matching explicit ICompoundGroup property. Custom
 * serialization writes the value dictionary, the units and the peak list, and the reading
 * constructor reattaches the definitions and callbacks afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Agilent.MassSpectrometry.DataAnalysis
    {
    /// <summary>
    /// A group of compounds. For internal use only. 
    /// Do not expose this to editable view models.
    /// </summary>
    [Serializable()]
    public class CompoundGroup : Dictionary<string, ICompound>, ICompoundGroup
        {
        // members that store the state of the data
        private ResultAttributeValueDictionary m_valueDict;
        /// <summary>
        /// Assigned only in the two constructors and passed to the value dictionary, which uses it
        /// as the unit for each data value type.
        /// </summary>
        private readonly IUnitDictionary m_unitDict;
        /// <summary>
        /// Starts as an empty list, so a newly built group writes a list with zero indexed peak
        /// entries when serialized. The PeakList setter replaces it wholesale.
        /// </summary>
        private List<IMsPeak> m_peakList = new List<IMsPeak>();

        // members used to support the defining static properties
        private static AttributeDefinitions m_s_attrDefs;

        #region Constructor / Initialization

        /// <summary>
        /// Create a new CompoundGroup.
        /// </summary>
        public CompoundGroup()
            {
            // Made first because the value dictionary built two lines below takes it as an
            // argument.
            m_unitDict = CreateUnitDictionary();
            // Has to run before the value dictionary is built. m_s_attrDefs is static and stays
            // null until the first call, so for the first group in a process it would still be
            // null when passed on the next line.
            InitializeAttributeDefinitions();
            m_valueDict = new ResultAttributeValueDictionary(m_s_attrDefs, m_unitDict);
            // Registers the presence check for computed attributes. Both callbacks are bound to
            // this instance, so each group answers from its own compounds.
            m_valueDict.ComputedHasValueDelgate = DelegateHasValues;
            // Registers the value callback, which turns a computed attribute into a call on the
            // explicit interface property of the same name.
            m_valueDict.ComputedResultAttributeValueDelegate = DelegateComputeResultValue;
            }

        #endregion Constructor / Initialization

        #region Serialization

        /// <summary>
        /// Create a CompoundGroup based on the serialized information that it was made with.
        /// </summary>
        /// <param name="info">the serialization info</param>
        /// <param name="context">the streaming context</param>
        public CompoundGroup(SerializationInfo info, StreamingContext context)
            : base(info, context)
            {
            // SerializationInfo looks values up by name, so the order of reads is free. Each name,
            // prefix included, must match the one GetObjectData wrote. m_version is static, so
            // this assignment sets the version for the class as a whole.
            m_version = info.GetInt32((pfx + "m_version"));
            // The as cast yields null instead of throwing when the stored object has another type.
            // A null here would only surface on the later member assignments.
            m_valueDict = info.GetValue(pfx + "m_valueDict", typeof(ResultAttributeValueDictionary)) as ResultAttributeValueDictionary;
            m_unitDict = info.GetValue(pfx + "m_unitDict", typeof(UnitDictionary)) as UnitDictionary;
            // The whole list is read first because its Count decides how many indexed MsPeak
            // entries the loop reads back. A null list would throw on Count.
            m_peakList = info.GetValue(pfx + "m_peakList", typeof(List<IMsPeak>)) as List<IMsPeak>;
            for (int kk = 0; kk < m_peakList.Count; ++kk)
                {
                // Overwrites each slot with the peak stored under its own key. For three peaks the
                // keys are CompoundGroup+MsPeak0, CompoundGroup+MsPeak1 and CompoundGroup+MsPeak2,
                // matching what GetObjectData writes.
                m_peakList[kk] = info.GetValue(pfx + "MsPeak" + kk.ToString(), typeof(IMsPeak)) as IMsPeak;
                }

            // The owning class name comes from the runtime type, so a derived type would report
            // its own name here.
            m_valueDict.OwningClass = this.GetType().Name;
            // In a fresh process no group may have been built with the default constructor yet.
            // The static definitions are therefore created here before being handed to the value
            // dictionary on the next line.
            InitializeAttributeDefinitions();
            m_valueDict.AttrDefDictionary = m_s_attrDefs;
            // Restores the link between the read value dictionary and the unit dictionary read
            // alongside it, so both refer to the same object again.
            m_valueDict.UnitDictionary = m_unitDict;
            // The callbacks are set again, exactly as in the default constructor, so a
            // deserialized group computes its summaries from its own compounds.
            m_valueDict.ComputedHasValueDelgate = DelegateHasValues;
            m_valueDict.ComputedResultAttributeValueDelegate = DelegateComputeResultValue;
            }

        /// <summary>
        /// Returns the data needed to serialize the CompoundGroup.
        /// </summary>
        /// <param name="info">the serialization info</param>
        /// <param name="context">the streaming context</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
            {
            // Lets Dictionary write the compound entries itself before the group adds its prefixed
            // fields to the same SerializationInfo.
            base.GetObjectData(info, context);
            info.AddValue(pfx + "m_version", m_version);
            info.AddValue(pfx + "m_valueDict", m_valueDict);
            // The unit dictionary written is the one the value dictionary holds. The reading
            // constructor stores it in m_unitDict and puts it back on the value dictionary.
            info.AddValue(pfx + "m_unitDict", m_valueDict.UnitDictionary);
            // Peaks are written twice: once as the whole list and again under one indexed key
            // each. The reading constructor relies on both, taking the count from the list and the
            // elements from the indexed keys.
            info.AddValue(pfx + "m_peakList", m_peakList);
            for (int kk = 0; kk < m_peakList.Count; ++kk)
                {
                // The key is the prefix, then MsPeak, then the zero-based index. Changing this
                // format breaks reading of streams written earlier.
                info.AddValue(pfx + "MsPeak" + kk.ToString(), m_peakList[kk]);
                }
            }

        #endregion // Serialization

        #region Helper methods

        /// <summary>
        /// Tells the value dictionary whether a computed attribute has something to be computed
        /// from, mostly by checking the compounds for the source attribute. Each case mirrors the
        /// getter that DelegateComputeResultValue calls. Min, Max and First throw
        /// InvalidOperationException on an empty sequence, so a false answer here marks the cases
        /// in which those getters would throw. Attributes not listed, including MaxAbsDiff, answer
        /// false.
        /// </summary>
        private bool DelegateHasValues(ResultAttribute attr)
            {
            switch (attr)
                {
                case ResultAttribute.SaturationWarning:
                case ResultAttribute.FrequencyFound:
                case ResultAttribute.FrequencyMissed:
                    // Counts are defined for any group, even an empty one, where they are simply
                    // zero. These three therefore always report a value.
                    return true;
                case ResultAttribute.IonPolarity:
                    // True when at least one compound has a polarity, which is the condition under
                    // which First in the IonPolarity getter finds a match.
                    return Values.Any(c => c.HasValue(ResultAttribute.IonPolarity));
                case ResultAttribute.MassMedian:
                case ResultAttribute.MassAverage:
                    // Median and average both draw on MZFromDb, so one compound with that value is
                    // enough.
                    return Values.Any(c => c.HasValue(ResultAttribute.MZFromDb));
                case ResultAttribute.MassPpmRSD:
                    // A relative standard deviation needs at least two values. One compound with a
                    // mass gives false, and two give true.
                    return Values.Count(c => c.HasValue(ResultAttribute.MZFromDb)) > 1;
                case ResultAttribute.RetentionTimeSpan:
                case ResultAttribute.RetentionTimeAverage:
                case ResultAttribute.RetentionTimeMedian:
                    // All three retention time statistics draw on RetentionTimeFromDB.
                    return Values.Any(c => c.HasValue(ResultAttribute.RetentionTimeFromDB));
                case ResultAttribute.RetentionTimeDifference:
                    // Looks at this group's own value dictionary, not at the compounds. The
                    // computed median and the stored target time must both report a value, because
                    // the getter subtracts one from the other.
                    return ((IResultAttributes)this).HasValue(ResultAttribute.RetentionTimeMedian) && ((IResultAttributes)this).HasValue(ResultAttribute.TargetRetentionTime);
                case ResultAttribute.RetentionTimeWidthAtBase:
                    // A compound counts only if it has both ends of its peak, the same filter the
                    // RetentionTimeWidthAtBase getter applies before taking Max.
                    return Values.Any(c => c.HasValue(ResultAttribute.EndTimeFromDb) && c.HasValue(ResultAttribute.StartTimeFromDb));
                case ResultAttribute.AreaMin:
                case ResultAttribute.AreaAverage:
                case ResultAttribute.AreaMedian:
                case ResultAttribute.AreaMax:
                    // Area, height and volume follow the same rule: any compound carrying the
                    // source value makes the min, average, median and max available.
                    return Values.Any(c => c.HasValue(ResultAttribute.Area));
                case ResultAttribute.HeightMin:
                case ResultAttribute.HeightAverage:
                case ResultAttribute.HeightMedian:
                case ResultAttribute.HeightMax:
                    return Values.Any(c => c.HasValue(ResultAttribute.Height));
                case ResultAttribute.VolumeMin:
                case ResultAttribute.VolumeAverage:
                case ResultAttribute.VolumeMedian:
                case ResultAttribute.VolumeMax:
                    return Values.Any(c => c.HasValue(ResultAttribute.Volume));
                case ResultAttribute.IonCountMin:
                case ResultAttribute.IonCountMax:
                    // Min and Max in the ion count getters throw on an empty set, so one compound
                    // with an ion count is required.
                    return Values.Any(c => c.HasValue(ResultAttribute.IonCount));
                case ResultAttribute.SingleIonFeatures:
                    // True only if some compound with an ion count has exactly one ion. A group
                    // with counts but no single-ion feature reports no value rather than zero.
                    return Values.Where(c => c.HasValue(ResultAttribute.IonCount)).Any(c => c.IonCount == 1);
                case ResultAttribute.TgtScoreMax:
                    return Values.Any(c => c.HasValue(ResultAttribute.TgtScore));
                case ResultAttribute.TgtScorePctRSD:
                    // Two scores are the least an RSD can use. The QScore case below follows the
                    // same rule.
                    return Values.Where(c => c.HasValue(ResultAttribute.TgtScore)).Count() > 1;
                case ResultAttribute.QScoreMax:
                    return Values.Any(c => c.HasValue(ResultAttribute.QScore));
                case ResultAttribute.QScorePctRSD:
                    return Values.Where(c => c.HasValue(ResultAttribute.QScore)).Count() > 1;
                case ResultAttribute.TargetID:
                    // TargetID, DriftTime and CCS are read from the group's own stored values, yet
                    // their presence is judged by whether any compound carries them.
                    return Values.Any(c => c.HasValue(ResultAttribute.TargetID));
                case ResultAttribute.DriftTime:
                    return Values.Any(c => c.HasValue(ResultAttribute.DriftTime));
                case ResultAttribute.CCS:
                    return Values.Any(c => c.HasValue(ResultAttribute.CCS));
                default:
                    // Stored attributes such as names, and anything else without a case, report
                    // false here.
                    return false;
                }
            }

        /// <summary>
        /// Maps a computed attribute to the explicit ICompoundGroup property that works it out and
        /// boxes the result into object. The cast to the interface is needed because those
        /// properties are implemented explicitly and cannot be reached through the class. Adding a
        /// computed attribute takes a definition flagged IsComputed, a case in DelegateHasValues
        /// and a case here.
        /// </summary>
        private object DelegateComputeResultValue(ResultAttribute attr)
            {
            switch (attr)
                {
                case ResultAttribute.IonPolarity:
                    // Returns the polarity of the first compound that has one, with no check that
                    // the others agree.
                    return ((ICompoundGroup)this).IonPolarity;
                case ResultAttribute.MassAverage:
                    return ((ICompoundGroup)this).MassAverage;
                case ResultAttribute.MassMedian:
                    return ((ICompoundGroup)this).MassMedian;
                case ResultAttribute.MaxAbsDiff:
                    // Has a case here but none in DelegateHasValues, which answers false for it.
                    return ((ICompoundGroup)this).MaxAbsDiff;
                case ResultAttribute.MassPpmRSD:
                    return ((ICompoundGroup)this).MassPpmRSD;
                case ResultAttribute.RetentionTimeAverage:
                    return ((ICompoundGroup)this).RetentionTimeAverage;
                case ResultAttribute.RetentionTimeMedian:
                    return ((ICompoundGroup)this).RetentionTimeMedian;
                case ResultAttribute.RetentionTimeSpan:
                    return ((ICompoundGroup)this).RetentionTimeSpan;
                case ResultAttribute.RetentionTimeDifference:
                    // The getter reads the median back through the value dictionary, so this can
                    // lead to a further computed lookup.
                    return ((ICompoundGroup)this).RetentionTimeDifference;
                case ResultAttribute.RetentionTimeWidthAtBase:
                    return ((ICompoundGroup)this).RetentionTimeWidthAtBase;
                case ResultAttribute.FrequencyFound:
                    return ((ICompoundGroup)this).FrequencyFound;
                case ResultAttribute.FrequencyMissed:
                    return ((ICompoundGroup)this).FrequencyMissed;
                case ResultAttribute.SaturationWarning:
                    // The result is an int count of compounds with the flag set, not a bool.
                    return ((ICompoundGroup)this).SaturationWarning;
                case ResultAttribute.AreaMin:
                    return ((ICompoundGroup)this).AreaMin;
                case ResultAttribute.AreaAverage:
                    return ((ICompoundGroup)this).AreaAverage;
                case ResultAttribute.AreaMedian:
                    return ((ICompoundGroup)this).AreaMedian;
                case ResultAttribute.AreaMax:
                    return ((ICompoundGroup)this).AreaMax;
                case ResultAttribute.HeightMin:
                    return ((ICompoundGroup)this).HeightMin;
                case ResultAttribute.HeightAverage:
                    return ((ICompoundGroup)this).HeightAverage;
                case ResultAttribute.HeightMedian:
                    return ((ICompoundGroup)this).HeightMedian;
                case ResultAttribute.HeightMax:
                    return ((ICompoundGroup)this).HeightMax;
                case ResultAttribute.VolumeMin:
                    return ((ICompoundGroup)this).VolumeMin;
                case ResultAttribute.VolumeAverage:
                    return ((ICompoundGroup)this).VolumeAverage;
                case ResultAttribute.VolumeMedian:
                    return ((ICompoundGroup)this).VolumeMedian;
                case ResultAttribute.VolumeMax:
                    return ((ICompoundGroup)this).VolumeMax;
                case ResultAttribute.IonCountMin:
                    return ((ICompoundGroup)this).IonCountMin;
                case ResultAttribute.IonCountMax:
                    return ((ICompoundGroup)this).IonCountMax;
                case ResultAttribute.SingleIonFeatures:
                    return ((ICompoundGroup)this).SingleIonFeatures;
                case ResultAttribute.TgtScoreMax:
                    return ((ICompoundGroup)this).TgtScoreMax;
                case ResultAttribute.TgtScorePctRSD:
                    return ((ICompoundGroup)this).TgtScorePctRSD;
                case ResultAttribute.QScoreMax:
                    return ((ICompoundGroup)this).QScoreMax;
                case ResultAttribute.QScorePctRSD:
                    return ((ICompoundGroup)this).QScorePctRSD;
                case ResultAttribute.TargetID:
                    return ((ICompoundGroup)this).TargetID;
                case ResultAttribute.DriftTime:
                    return ((ICompoundGroup)this).DriftTime;
                case ResultAttribute.CCS:
                    return ((ICompoundGroup)this).CCS;
                default:
                    // Any attribute without a case, including stored ones, ends here with a
                    // NotImplementedException naming it.
                    throw new NotImplementedException(String.Format("Value calculation not implemented for {0}.", attr.ToString()));
                }
            }

        #endregion // Utilities

        #region Attribute / Property Delegates

        #region Data IO Keys

        /// <summary>
        /// The sequence with which this group is associated.
        /// </summary>
        string ICompoundGroup.Sequence
            {
            // Stored values are read back with a plain cast. A value of another type throws
            // InvalidCastException, while null passes through for string properties.
            get { return (string)m_valueDict[ResultAttribute.Sequence]; }
            set { m_valueDict[ResultAttribute.Sequence] = value; }
            }

        /// <summary>
        /// The sequence name with which this group is associated.
        /// </summary>
        string ICompoundGroup.SequenceName
            {
            get { return (string)m_valueDict[ResultAttribute.SequenceName]; }
            set { m_valueDict[ResultAttribute.SequenceName] = value; }
            }

        /// <summary>
        /// The name of this compound. 
        /// </summary>
        string ICompoundGroup.CompoundName
            {
            get { return (string)m_valueDict[ResultAttribute.CompoundName]; }
            set { m_valueDict[ResultAttribute.CompoundName] = value; }
            }

        /// <summary>
        /// The compound group number of this group's compounds.
        /// </summary>
        int ICompoundGroup.CompoundGroupNumber
            {
            // Unboxing to int throws NullReferenceException when the dictionary returns null and
            // InvalidCastException when it holds another boxed type.
            get { return (int)m_valueDict[ResultAttribute.CompoundGroupNumber]; }
            set { m_valueDict[ResultAttribute.CompoundGroupNumber] = value; }
            }

        /// <summary>
        /// The ion polarity of the compound(s).
        /// </summary>
        IonPolarity ICompoundGroup.IonPolarity
            {
            get
                {
                // First with a predicate throws InvalidOperationException when no compound has a
                // polarity, the case DelegateHasValues reports as false. When several compounds
                // have one, the first in the dictionary's enumeration order wins.
                return Values.First(c => c.HasValue(ResultAttribute.IonPolarity)).IonPolarity;
                }
            }

        /// <summary>
        /// The mass of the compound group.
        /// </summary>
        double ICompoundGroup.TargetMass
            {
            get { return (double)m_valueDict[ResultAttribute.TargetMass]; }
            set { m_valueDict[ResultAttribute.TargetMass] = value; }
            }

        /// <summary>
        /// The target retention time of the compound group.
        /// </summary>
        double ICompoundGroup.TargetRetentionTime
            {
            get { return (double)m_valueDict[ResultAttribute.TargetRetentionTime]; }
            // Stored rather than computed. RetentionTimeDifference subtracts this value from the
            // median.
            set { m_valueDict[ResultAttribute.TargetRetentionTime] = value; }
            }
        #endregion

        #region Average Properties
     
        /// <summary>The average of all masses of compounds in this group</summary>
        double ICompoundGroup.MassAverage
            {
            get
                {
                // The compounds are passed unfiltered, unlike MassPpmRSD, which selects only those
                // with a mass first.
                return ResultAttributeStatistics.Average(Values, ResultAttribute.MZFromDb);
                }
            }

        /// <summary>The median of all masses of compounds in this group</summary>
        double ICompoundGroup.MassMedian
            {
            get
                {
                return ResultAttributeStatistics.Median(Values, ResultAttribute.MZFromDb);
                }
            }
        /// <summary>The pct RSD of all masses of compounds in this group</summary>
        double ICompoundGroup.MassPpmRSD
            {
            get
                {
                // The relative standard deviation of compounds with a mass is scaled by 1e6 into
                // parts per million. For example, a ratio of 0.000003 becomes 3 ppm.
                return ResultAttributeStatistics.RSD(Values.Where(c => c.HasValue(ResultAttribute.MZFromDb)), ResultAttribute.MZFromDb) * 1e6;
                }
            }

        /// <summary>The average of all RTs of compounds in this group</summary>
        double ICompoundGroup.RetentionTimeAverage
            {
            get
                {
                return ResultAttributeStatistics.Average(Values, ResultAttribute.RetentionTimeFromDB);
                }
            }

        /// <summary>The median of all RTs of compounds in this group</summary>
        double ICompoundGroup.RetentionTimeMedian
            {
            get
                {
                return ResultAttributeStatistics.Median(Values, ResultAttribute.RetentionTimeFromDB);
                }
            }

        /// <summary>The span of all RT's of compounds in this group</summary>
        double ICompoundGroup.RetentionTimeSpan
            {
            get
                {
                // Passes all compounds and RetentionTimeFromDB, the same inputs as the average and
                // median above.
                return ResultAttributeStatistics.Span(Values, ResultAttribute.RetentionTimeFromDB);
                }
            }

        /// <summary>The difference BW RT median and Target RT</summary>
        double ICompoundGroup.RetentionTimeDifference
            {
            get
                {
                // Reads the median through the value dictionary instead of computing it directly,
                // then subtracts the stored target. A median of 5.30 and a target of 5.10 give
                // 0.20, which is positive when the group's median lies after the target.
                return (double)m_valueDict[ResultAttribute.RetentionTimeMedian] - (double)m_valueDict[ResultAttribute.TargetRetentionTime];
                }
            }

        /// <summary>The widest RT base of compounds in this group</summary>
        double ICompoundGroup.RetentionTimeWidthAtBase
            {
            get
                {
                // Only compounds with both start and end times count. The absolute value keeps a
                // reversed pair positive, and the widest peak wins: widths 0.3 and 0.5 give 0.5.
                // Max throws if no compound qualifies.
                return Values.Where(c => c.HasValue(ResultAttribute.EndTimeFromDb) &&
                    c.HasValue(ResultAttribute.StartTimeFromDb)).Max(c => Math.Abs(c.EndTime - c.StartTime));
                }
            }

        /// <summary>The RT difference between the most and least mass abundant ions of a compound</summary>
        double ICompoundGroup.MaxAbsDiff
            {
            get
                {
                // Reads the group's own value dictionary rather than anything from the compounds.
                return (double)m_valueDict[ResultAttribute.MaxAbsDiff];
                }
            }

        #endregion

        #region Setting properties for backward compatibility

        /// <summary>Formula to display if a formula was printed on the PCDL (not calculated from the molecular structure)</summary>
        string ICompoundGroup.CompoundGroupFormula
            {
            // Stored under PCDLFormula, so this property and that attribute are one value.
            get { return (string)m_valueDict[ResultAttribute.PCDLFormula]; }
            set { m_valueDict[ResultAttribute.PCDLFormula] = value; }
            }

        /// <summary>
        /// Backward Compatibility: Alias for the compound name.
        /// </summary>
        string ICompoundGroup.CompoundGroupName
            {
            // Shares the CompoundName slot with the CompoundName property, so setting either one
            // changes both.
            get { return (string)m_valueDict[ResultAttribute.CompoundName]; }
            set { m_valueDict[ResultAttribute.CompoundName] = value; }
            }

        /// <summary>
        /// The collection of peaks available
        /// </summary>
        List<IMsPeak> ICompoundGroup.PeakList
            {
            get
                {
                // Returns the live list rather than a copy, so a caller's changes alter what
                // GetObjectData writes.
                return m_peakList;
                }
            set
                {
                // Replaces the reference outright. A null list makes GetObjectData fail when it
                // reads Count.
                m_peakList = value;
                }
            }

        #endregion

        #region Summary Properties (Sums, Min/Max etc.)

        /// <summary>
        /// The number of times the ions of this collection were found.
        /// </summary>
        int ICompoundGroup.FrequencyFound
            {
            get
                {
                // A compound counts as found when it has a height, so found plus missed always
                // equals the number of compounds. Five compounds, three of them with heights, give
                // 3 found and 2 missed.
                return Values.Count(c => c.HasValue(ResultAttribute.Height));
                }
            }

        /// <summary>
        /// The number of times the ions of this collection were missed.
        /// </summary>
        int ICompoundGroup.FrequencyMissed
            {
            get
                {
                // The exact complement of FrequencyFound, and zero for an empty group.
                return Values.Count(c => !c.HasValue(ResultAttribute.Height));
                }
            }

        /// <summary>
        /// Returns the number of times the aggregated ion saturated the detector.
        /// </summary>
        int ICompoundGroup.SaturationWarning
            {
            get
                {
                // Only compounds that hold the flag are read, so one without it adds nothing. The
                // result counts the flags that are true.
                return Values.Where(c => c.HasValue(ResultAttribute.SaturationWarning)).Count(s => s.SaturationWarning);
                }
            }

        /// <summary>
        /// The minimum area of all ions in this collection.
        /// </summary>
        long ICompoundGroup.AreaMin
            {
            get
                {
                // Min throws InvalidOperationException if no compound has an area, the case in
                // which DelegateHasValues answers false. The result is cast to long, the type this
                // attribute is defined with.
                return (long)Values.Where(c => c.HasValue(ResultAttribute.Area)).Min(c => c.Area);
                }
            }

        /// <summary>
        /// The average area of all ions in this collection.
        /// </summary>
        long ICompoundGroup.AreaAverage
            {
            get
                {
                // The statistic is narrowed to long. Any fractional part is truncated toward zero,
                // so 1234.7 becomes 1234.
                return (long)ResultAttributeStatistics.Average(Values, ResultAttribute.Area);
                }
            }

        /// <summary>
        /// The median area of all ions in this collection.
        /// </summary>
        long ICompoundGroup.AreaMedian
            {
            get
                {
                // The median of an even-sized set can be fractional, and the cast to long
                // truncates it in the same way.
                return (long)ResultAttributeStatistics.Median(Values, ResultAttribute.Area);
                }
            }

        /// <summary>
        /// The maximum area of all ions in this collection.
        /// </summary>
        long ICompoundGroup.AreaMax
            {
            get
                {
                // Uses the same filter as AreaMin, so the two throw in the same case.
                return (long)Values.Where(c => c.HasValue(ResultAttribute.Area)).Max(c => c.Area);
                }
            }

        /// <summary>
        /// The minimum height of all ions in this collection.
        /// </summary>
        long ICompoundGroup.HeightMin
            {
            get
                {
                // Height is also what decides found versus missed, so HeightMin is available
                // exactly when FrequencyFound is above zero.
                return (long)Values.Where(c => c.HasValue(ResultAttribute.Height)).Min(c => c.Height);
                }
            }

        /// <summary>
        /// The average height of all ions in this collection.
        /// </summary>
        long ICompoundGroup.HeightAverage
            {
            get
                {
                // Truncated to long like the area average.
                return (long)ResultAttributeStatistics.Average(Values, ResultAttribute.Height);
                }
            }

        /// <summary>
        /// The median height of all ions in this collection.
        /// </summary>
        long ICompoundGroup.HeightMedian
            {
            get
                {
                return (long)ResultAttributeStatistics.Median(Values, ResultAttribute.Height);
                }
            }

        /// <summary>
        /// The maximum height of all ions in this collection.
        /// </summary>
        long ICompoundGroup.HeightMax
            {
            get
                {
                return (long)Values.Where(c => c.HasValue(ResultAttribute.Height)).Max(c => c.Height);
                }
            }

        /// <summary>
        /// The minimum volume of all ions in this collection.
        /// </summary>
        long ICompoundGroup.VolumeMin
            {
            get
                {
                // Volume getters follow the area pattern: filter to compounds with the value, then
                // Min or Max, or a statistic cast to long.
                return (long)Values.Where(c => c.HasValue(ResultAttribute.Volume)).Min(c => c.Volume);
                }
            }

        /// <summary>
        /// The average volume of all ions in this collection.
        /// </summary>
        long ICompoundGroup.VolumeAverage
            {
            get
                {
                return (long)ResultAttributeStatistics.Average(Values, ResultAttribute.Volume);
                }
            }

        /// <summary>
        /// The median volume of all ions in this collection.
        /// </summary>
        long ICompoundGroup.VolumeMedian
            {
            get
                {
                return (long)ResultAttributeStatistics.Median(Values, ResultAttribute.Volume);
                }
            }

        /// <summary>
        /// The maximum volume of all ions in this collection.
        /// </summary>
        long ICompoundGroup.VolumeMax
            {
            get
                {
                return (long)Values.Where(c => c.HasValue(ResultAttribute.Volume)).Max(c => c.Volume);
                }
            }

        /// <summary>
        /// The minimum number of ions detected for this compound.
        /// </summary>
        int ICompoundGroup.IonCountMin
            {
            get
                {
                // Reads the ion count through Value and unboxes it to int, whereas
                // SingleIonFeatures reads the IonCount property. A stored count of another boxed
                // type throws InvalidCastException.
                return Values.Where(c => c.HasValue(ResultAttribute.IonCount)).Min(c => (int)c.Value(ResultAttribute.IonCount));
                }
            }

        /// <summary>
        /// The maximum number of ions detected for this compound.
        /// </summary>
        int ICompoundGroup.IonCountMax
            {
            get
                {
                // Throws on an empty set, as IonCountMin does.
                return Values.Where(c => c.HasValue(ResultAttribute.IonCount)).Max(c => (int)c.Value(ResultAttribute.IonCount));
                }
            }

        /// <summary>
        /// The number of features with a single isotopic ion.
        /// </summary>
        int ICompoundGroup.SingleIonFeatures
            {
            get
                {
                // Count on an empty sequence is zero, so this getter never throws, even when
                // DelegateHasValues reports no value.
                return Values.Where(c => c.HasValue(ResultAttribute.IonCount)).Count(c => c.IonCount == 1);
                }
            }

        /// <summary>
        /// The maximum Target Score for this compound.
        /// </summary>
        double ICompoundGroup.TgtScoreMax
            {
            get
                {
                // Max throws InvalidOperationException when no compound has a target score.
                return Values.Where(c=>c.HasValue(ResultAttribute.TgtScore)).Max(c => (double)c.Value(ResultAttribute.TgtScore));
                }
            }

        /// <summary>
        /// The PctRSD of the Target Score for this compound.
        /// </summary>
        double ICompoundGroup.TgtScorePctRSD
            {
            get
                {
                // Scaled by 100 to give a percentage, so an RSD of 0.04 reads as 4.
                return ResultAttributeStatistics.RSD(
                    Values.Where(c => c.HasValue(ResultAttribute.TgtScore)),
                    ResultAttribute.TgtScore) * 100;
                }
            }

        /// <summary>
        /// The maximum Q Score for this compound.
        /// </summary>
        double ICompoundGroup.QScoreMax
            {
            get
                {
                return Values.Where(c => c.HasValue(ResultAttribute.QScore)).Max(c => (double)c.Value(ResultAttribute.QScore));
                }
            }

        /// <summary>
        /// The PctRSD of the Q Score for this compound.
        /// </summary>
        double ICompoundGroup.QScorePctRSD
            {
            get
                {
                // Same scaling as TgtScorePctRSD: 0.04 becomes 4 percent.
                return ResultAttributeStatistics.RSD(
                    Values.Where(c => c.HasValue(ResultAttribute.QScore)),
                    ResultAttribute.QScore) * 100;
                }
            }

        #endregion

        #region Greater than 5.0 or not categorized attributes


        /// <summary>
        /// The CASID
        /// </summary>
        string ICompoundGroup.CASID
            {
            // None of these identifier attributes is added in InitializeAttributeDefinitions.
            // Their values go straight through the value dictionary.
            get { return (string)m_valueDict[ResultAttribute.CASID]; }
            set { m_valueDict[ResultAttribute.CASID] = value; }
            }

        /// <summary>
        /// The HMPID
        /// </summary>
        string ICompoundGroup.HMPID
            {
            get { return (string)m_valueDict[ResultAttribute.HMPID]; }
            set { m_valueDict[ResultAttribute.HMPID] = value; }
            }

        /// <summary>
        /// The KEGGID
        /// </summary>
        string ICompoundGroup.KEGGID
            {
            get { return (string)m_valueDict[ResultAttribute.KEGGID]; }
            set { m_valueDict[ResultAttribute.KEGGID] = value; }
            }

        /// <summary>
        /// The LIPIDID
        /// </summary>
        string ICompoundGroup.LIPIDID
            {
            get { return (string)m_valueDict[ResultAttribute.LIPIDID]; }
            set { m_valueDict[ResultAttribute.LIPIDID] = value; }
            }

        /// <summary>
        /// The METLINID
        /// </summary>
        string ICompoundGroup.METLINID
            {
            get { return (string)m_valueDict[ResultAttribute.METLINID]; }
            set { m_valueDict[ResultAttribute.METLINID] = value; }
            }

        /// <summary>
        /// The NCBIID
        /// </summary>
        string ICompoundGroup.NCBIID
            {
            get { return (string)m_valueDict[ResultAttribute.NCBIID]; }
            set { m_valueDict[ResultAttribute.NCBIID] = value; }
            }

        /// <summary>
        /// The SwissProtID
        /// </summary>
        string ICompoundGroup.SwissProtID
            {
            get { return (string)m_valueDict[ResultAttribute.SwissProtID]; }
            set { m_valueDict[ResultAttribute.SwissProtID] = value; }
            }

        /// <summary>
        /// The target ID that will be used instead of the compound name for looking up the compound in a DB.
        /// </summary>
        int ICompoundGroup.TargetID
            {
            // Flagged as not computed, so its value is whatever was set here. Even so,
            // DelegateHasValues judges its presence from the compounds, and
            // DelegateComputeResultValue routes it back to this getter.
            get { return (int)m_valueDict[ResultAttribute.TargetID]; }
            set { m_valueDict[ResultAttribute.TargetID] = value; }
            }

        /// <summary>
        /// Average drift time for the aggregated ions
        /// </summary>
        double ICompoundGroup.DriftTime
            {
            // Reads the group's stored value, which is not recalculated from the compounds.
            get { return (double)m_valueDict[ResultAttribute.DriftTime]; }
            set { m_valueDict[ResultAttribute.DriftTime] = value; }
            }

        /// <summary>
        /// Average CCS
        /// </summary>
        double ICompoundGroup.CCS
            {
            get { return (double)m_valueDict[ResultAttribute.CCS]; }
            set { m_valueDict[ResultAttribute.CCS] = value; }
            }

        #endregion

        #endregion // Attribute / Property Delegates

        #region Interface Implementations

        #region IResultAttributeDefinitions Implementations

        /// <summary>
        /// Every IResultAttributeDefinitions member forwards to the static definitions shared by
        /// all groups, so these answers are the same for every instance.
        /// </summary>
        string IResultAttributeDefinitions.AbbreviatedName(ResultAttribute attribute)
            {
            return ResultAttributeDefinitions.AbbreviatedName(attribute);
            }

        ResultAttribute IResultAttributeDefinitions.AttributeFromAbbreviatedName(string name)
            {
            return ResultAttributeDefinitions.AttributeFromAbbreviatedName(name);
            }

        ResultAttribute IResultAttributeDefinitions.AttributeFromDisplayName(string name)
            {
            return ResultAttributeDefinitions.AttributeFromDisplayName(name);
            }

        string IResultAttributeDefinitions.Category(ResultAttribute attribute)
            {
            return ResultAttributeDefinitions.Category(attribute);
            }

        Agilent.MassSpectrometry.DataAnalysis.DataValueType IResultAttributeDefinitions.DataValueType(ResultAttribute attribute)
            {
            return ResultAttributeDefinitions.DataValueType(attribute);
            }

        string IResultAttributeDefinitions.Description(ResultAttribute attribute)
            {
            return ResultAttributeDefinitions.Description(attribute);
            }

        string IResultAttributeDefinitions.DisplayName(ResultAttribute attribute, StringCasing casing)
            {
            return ResultAttributeDefinitions.DisplayName(attribute, casing);
            }

        bool IResultAttributeDefinitions.IsSupported(ResultAttribute attribute)
            {
            return ResultAttributeDefinitions.IsSupported(attribute);
            }

        IResultAttributeDefinitions IResultAttributeDefinitions.NextLevel
            {
            // Exposes the next level of the shared definitions unchanged.
            get { return ResultAttributeDefinitions.NextLevel; }
            }

        string IResultAttributeDefinitions.ResourceAssembly(ResultAttribute attribute, StringType stringType)
            {
            return ResultAttributeDefinitions.ResourceAssembly(attribute, stringType);
            }

        bool IResultAttributeDefinitions.SuitableForObjectLabel(ResultAttribute attribute)
            {
            return ResultAttributeDefinitions.SuitableForObjectLabel(attribute);
            }

        bool IResultAttributeDefinitions.SuitableForTable(ResultAttribute attribute)
            {
            return ResultAttributeDefinitions.SuitableForTable(attribute);
            }

        List<ResultAttribute> IResultAttributeDefinitions.SupportedAttributes
            {
            get { return ResultAttributeDefinitions.SupportedAttributes; }
            }

        Type IResultAttributeDefinitions.Type(ResultAttribute attribute)
            {
            return ResultAttributeDefinitions.Type(attribute);
            }

        #endregion // IResultAttributeDefinitions Implementations

        #region ICloneable Implementation
        /// <summary>
        /// Any call through ICloneable throws, so a group cannot be copied this way.
        /// </summary>
        object ICloneable.Clone()
            {
            // Cloning is not a function on this class for non editable view models.
            throw new NotImplementedException();
            }
        #endregion

        #region IResultAttributes Implementation

        /// <summary>
        /// Every IResultAttributes member forwards to this instance's value dictionary through its
        /// IResultAttributes interface.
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
            // DelegateHasValues calls this for RetentionTimeDifference, so it reads this group's
            // own values, not the compounds'.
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
            // Returns the boxed value as the value dictionary gives it. Callers cast it
            // themselves.
            return ((IResultAttributes)m_valueDict).Value(attribute);
            }

        string IResultAttributes.ValueString(ResultAttribute attribute)
            {
            return ((IResultAttributes)m_valueDict).ValueString(attribute);
            }

        List<ResultAttribute> IResultAttributes.ValuedAttributes
            {
            // Lists whatever the value dictionary reports as holding a value.
            get { return ((IResultAttributes)m_valueDict).ValuedAttributes; }
            }

        #endregion
        #endregion // Interface Implementations

        #region Non-interface Properties

        /// <summary>
        /// Get the AttributeDefinitionDictionary that describes this collection.
        /// </summary>
        public static IResultAttributeDefinitions ResultAttributeDefinitions
            {
            get
                {
                // Null until the first InitializeAttributeDefinitions call, which both
                // constructors make.
                return m_s_attrDefs;
                }
            }

        /// <summary>
        /// Get the ResultAttributeValueDictionary of this collection.
        /// </summary>
        public ResultAttributeValueDictionary ResultAttributeValueDictionary
            {
            get
                {
                // Exposes the same instance the IResultAttributes members forward to, so writes
                // through it change this group.
                return m_valueDict;
                }
            }

        #endregion // Non-interface Properties

        #region Private Helper Methods

        // We are responsible for the creation and ownership of the UnitDictionary,
        // For each quantity we are allowed to set the reference unit and the desired references unit
        // And we need to set all the engineering formatting variables.
        private static UnitDictionary CreateUnitDictionary()
            {
            // Builds a fresh dictionary on each call, so every group owns its units. Each entry
            // maps a data value type to the unit its values are expressed in.
            UnitDictionary unitDict = new UnitDictionary
                {
                // To make engineering notation work for this class, we need to do it
                // seperately for each, count, Mass and Intensity
                { DataValueType.IntensityDataValue, DataUnit.Counts },
                { DataValueType.MassDataValue, DataUnit.Dalton },
                { DataValueType.CountDataValue, DataUnit.Count },
                // Retenetion Times are always expected to be in minutes for matching between
                // methods to PCDLs.
                { DataValueType.TimeDataValue, DataUnit.Minutes },
                { DataValueType.RetentionTimeSpanDataValue, DataUnit.Minutes },
                { DataValueType.MassPrecisionDataValue, DataUnit.Dimensionless_count }
                };

            return unitDict;
            }

        private static void InitializeAttributeDefinitions()
            {
            // Returns at once after the first call, so every later group, whether constructed or
            // deserialized, shares the definitions built the first time.
            if (m_s_attrDefs != null) return; // already exists. All this stuff is static and only needs to be done once.
            // The string is the name given to this definition set.
            m_s_attrDefs = new AttributeDefinitions("CpdGroup");

            // Add definitions for anything that should be stored from the PCDLs
            m_s_attrDefs.Add(ResultAttribute.SequenceName, typeof(String), DataValueType.NoTypeDefined, false, false, true);
            // Unflagged entries such as Sequence, CompoundGroupNumber, CompoundName and
            // PCDLFormula hold values set through the properties.
            m_s_attrDefs.Add(ResultAttribute.Sequence, typeof(String), DataValueType.NoTypeDefined, false, false, true);
            m_s_attrDefs.Add(ResultAttribute.CompoundGroupNumber, typeof(int), DataValueType.NoTypeDefined, false, false, true);
            m_s_attrDefs.Add(ResultAttribute.CompoundName, typeof(string), DataValueType.NoTypeDefined, false, false, true);
            m_s_attrDefs.Add(ResultAttribute.PCDLFormula, typeof(String), DataValueType.NoTypeDefined, false, false, true);
            m_s_attrDefs.Add(ResultAttribute.FrequencyFound, typeof(int), DataValueType.NoTypeDefined, false, false, true);
            // IsComputed is set through the entry that Add has just created, so each Add must come
            // before its flag. An attribute flagged here also needs a case in
            // DelegateComputeResultValue, or that method throws NotImplementedException for it.
            m_s_attrDefs.Dictionary[ResultAttribute.FrequencyFound].IsComputed = true;
            m_s_attrDefs.Add(ResultAttribute.FrequencyMissed, typeof(int), DataValueType.NoTypeDefined, false, false, true);
            m_s_attrDefs.Dictionary[ResultAttribute.FrequencyMissed].IsComputed = true;
            m_s_attrDefs.Add(ResultAttribute.TgtScoreMax, typeof(double), DataValueType.NoTypeDefined, false, false, true);
            m_s_attrDefs.Dictionary[ResultAttribute.TgtScoreMax].IsComputed = true;
            m_s_attrDefs.Add(ResultAttribute.TgtScorePctRSD, typeof(double), DataValueType.NoTypeDefined, false, false, true);
            m_s_attrDefs.Dictionary[ResultAttribute.TgtScorePctRSD].IsComputed = true;
            m_s_attrDefs.Add(ResultAttribute.QScoreMax, typeof(double), DataValueType.NoTypeDefined, false, false, true);
            m_s_attrDefs.Dictionary[ResultAttribute.QScoreMax].IsComputed = true;
            m_s_attrDefs.Add(ResultAttribute.QScorePctRSD, typeof(double), DataValueType.NoTypeDefined, false, false, true);
            m_s_attrDefs.Dictionary[ResultAttribute.QScorePctRSD].IsComputed = true;
            // TargetMass and TargetRetentionTime below are left unflagged and hold set values,
            // while the mass and retention time statistics around them are flagged as computed.
            m_s_attrDefs.Add(ResultAttribute.TargetMass, typeof(float), DataValueType.MassDataValue, false, false, true);
            m_s_attrDefs.Add(ResultAttribute.MassAverage, typeof(float), DataValueType.MassDataValue, false, false, true);
            m_s_attrDefs.Dictionary[ResultAttribute.MassAverage].IsComputed = true;
            m_s_attrDefs.Add(ResultAttribute.MassMedian, typeof(float), DataValueType.MassDataValue, false, false, true);
            m_s_attrDefs.Dictionary[ResultAttribute.MassMedian].IsComputed = true;
            // Uses MassPrecisionDataValue, which CreateUnitDictionary maps to a dimensionless
            // unit, since the value is a ppm ratio rather than a mass.
            m_s_attrDefs.Add(ResultAttribute.MassPpmRSD, typeof(float), DataValueType.MassPrecisionDataValue, false, false, true);
            m_s_attrDefs.Dictionary[ResultAttribute.MassPpmRSD].IsComputed = true;
            m_s_attrDefs.Add(ResultAttribute.TargetRetentionTime, typeof(float), DataValueType.TimeDataValue, false, false, true);
            m_s_attrDefs.Add(ResultAttribute.RetentionTimeAverage, typeof(float), DataValueType.TimeDataValue, false, false, true);
            m_s_attrDefs.Dictionary[ResultAttribute.RetentionTimeAverage].IsComputed = true;
            m_s_attrDefs.Add(ResultAttribute.RetentionTimeMedian, typeof(float), DataValueType.TimeDataValue, false, false, true);
            m_s_attrDefs.Dictionary[ResultAttribute.RetentionTimeMedian].IsComputed = true;
            // Span, difference and width use RetentionTimeSpanDataValue, which
            // CreateUnitDictionary maps to minutes like TimeDataValue.
            m_s_attrDefs.Add(ResultAttribute.RetentionTimeSpan, typeof(float), DataValueType.RetentionTimeSpanDataValue, false, false, true);
            m_s_attrDefs.Dictionary[ResultAttribute.RetentionTimeSpan].IsComputed = true;
            m_s_attrDefs.Add(ResultAttribute.RetentionTimeDifference, typeof(double), DataValueType.RetentionTimeSpanDataValue, false, false, true);
            m_s_attrDefs.Dictionary[ResultAttribute.RetentionTimeDifference].IsComputed = true;
            m_s_attrDefs.Add(ResultAttribute.RetentionTimeWidthAtBase, typeof(double), DataValueType.RetentionTimeSpanDataValue, false, false, true);
            m_s_attrDefs.Dictionary[ResultAttribute.RetentionTimeWidthAtBase].IsComputed = true;
            m_s_attrDefs.Add(ResultAttribute.SaturationWarning, typeof(int), DataValueType.NoTypeDefined, false, false, true);
            m_s_attrDefs.Dictionary[ResultAttribute.SaturationWarning].IsComputed = true;
            // The area statistics use IntegrationAreaDataValue, a type for which
            // CreateUnitDictionary adds no entry.
            m_s_attrDefs.Add(ResultAttribute.AreaMin, typeof(long), DataValueType.IntegrationAreaDataValue, false, false, true);
            m_s_attrDefs.Dictionary[ResultAttribute.AreaMin].IsComputed = true;
            m_s_attrDefs.Add(ResultAttribute.AreaAverage, typeof(long), DataValueType.IntegrationAreaDataValue, false, false, true);
            m_s_attrDefs.Dictionary[ResultAttribute.AreaAverage].IsComputed = true;
            m_s_attrDefs.Add(ResultAttribute.AreaMedian, typeof(long), DataValueType.IntegrationAreaDataValue, false, false, true);
            m_s_attrDefs.Dictionary[ResultAttribute.AreaMedian].IsComputed = true;
            m_s_attrDefs.Add(ResultAttribute.AreaMax, typeof(long), DataValueType.IntegrationAreaDataValue, false, false, true);
            m_s_attrDefs.Dictionary[ResultAttribute.AreaMax].IsComputed = true;
            m_s_attrDefs.Add(ResultAttribute.HeightMin, typeof(long), DataValueType.IntensityDataValue, false, false, true);
            m_s_attrDefs.Dictionary[ResultAttribute.HeightMin].IsComputed = true;
            m_s_attrDefs.Add(ResultAttribute.HeightAverage, typeof(long), DataValueType.IntensityDataValue, false, false, true);
            m_s_attrDefs.Dictionary[ResultAttribute.HeightAverage].IsComputed = true;
            m_s_attrDefs.Add(ResultAttribute.HeightMedian, typeof(long), DataValueType.IntensityDataValue, false, false, true);
            m_s_attrDefs.Dictionary[ResultAttribute.HeightMedian].IsComputed = true;
            m_s_attrDefs.Add(ResultAttribute.HeightMax, typeof(long), DataValueType.IntensityDataValue, false, false, true);
            m_s_attrDefs.Dictionary[ResultAttribute.HeightMax].IsComputed = true;
            // The volume statistics share IntensityDataValue with height, so both are expressed in
            // counts.
            m_s_attrDefs.Add(ResultAttribute.VolumeMin, typeof(long), DataValueType.IntensityDataValue, false, false, true);
            m_s_attrDefs.Dictionary[ResultAttribute.VolumeMin].IsComputed = true;
            m_s_attrDefs.Add(ResultAttribute.VolumeAverage, typeof(long), DataValueType.IntensityDataValue, false, false, true);
            m_s_attrDefs.Dictionary[ResultAttribute.VolumeAverage].IsComputed = true;
            m_s_attrDefs.Add(ResultAttribute.VolumeMedian, typeof(long), DataValueType.IntensityDataValue, false, false, true);
            m_s_attrDefs.Dictionary[ResultAttribute.VolumeMedian].IsComputed = true;
            m_s_attrDefs.Add(ResultAttribute.VolumeMax, typeof(long), DataValueType.IntensityDataValue, false, false, true);
            m_s_attrDefs.Dictionary[ResultAttribute.VolumeMax].IsComputed = true;
            m_s_attrDefs.Add(ResultAttribute.IonCountMin, typeof(int), DataValueType.NoTypeDefined, false, false, true);
            m_s_attrDefs.Dictionary[ResultAttribute.IonCountMin].IsComputed = true;
            m_s_attrDefs.Add(ResultAttribute.IonCountMax, typeof(int), DataValueType.NoTypeDefined, false, false, true);
            m_s_attrDefs.Dictionary[ResultAttribute.IonCountMax].IsComputed = true;
            m_s_attrDefs.Add(ResultAttribute.SingleIonFeatures, typeof(int), DataValueType.NoTypeDefined, false, false, true);
            m_s_attrDefs.Dictionary[ResultAttribute.SingleIonFeatures].IsComputed = true;
            // TargetID, DriftTime and CCS are explicitly flagged as not computed, so their values
            // come from the setters even though both callbacks have cases for them.
            m_s_attrDefs.Add(ResultAttribute.TargetID, typeof(int), DataValueType.NoTypeDefined, false, false, false);
            m_s_attrDefs.Dictionary[ResultAttribute.TargetID].IsComputed = false;
            // DriftTime and CCS share LengthDataValue, for which CreateUnitDictionary adds no unit
            // entry.
            m_s_attrDefs.Add(ResultAttribute.DriftTime, typeof(double), DataValueType.LengthDataValue, false, false, true);
            m_s_attrDefs.Dictionary[ResultAttribute.DriftTime].IsComputed = false;
            m_s_attrDefs.Add(ResultAttribute.CCS, typeof(double), DataValueType.LengthDataValue, false, false, true);
            m_s_attrDefs.Dictionary[ResultAttribute.CCS].IsComputed = false;
            }

        #endregion // Private Helper Methods

        #region Static Serialization information

        /// <summary>
        /// Internal: The version of this class for serialization purposes.
        /// </summary>
        private static int m_version = 0;

        /// <summary>
        /// Internal: The streaming prefix for this class as it is serialized.
        /// </summary>
        private static string pfx = "CompoundGroup+";

        #endregion // Static Serialization information

        }
    }
