/*
 * Groups matching compounds from several data files as one. The group holds target values, summary
 * statistics over its members and how often the compound was found or missed, plus identifiers in
 * external compound databases. The statistics are get-only, so callers can set only the targets,
 * names, identifiers, drift time and CCS. Copies come through ICloneable, whose Clone returns
 * object and must be cast back.
 */
using System;
using System.Collections.Generic;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Compounds of several data files grouped as one.
    /// </summary>
    public interface ICompoundGroup : IResultAttributes, IResultAttributeDefinitions, ICloneable
    {
        string Sequence { get; set; }
        string SequenceName { get; set; }
        string CompoundName { get; set; }
        int CompoundGroupNumber { get; set; }
        /// <summary>
        /// IonPolarity is get-only here, whereas ICompound lets it be set.
        /// </summary>
        IonPolarity IonPolarity { get; }
        double TargetMass { get; set; }
        double TargetRetentionTime { get; set; }
        double MassAverage { get; }
        double MassMedian { get; }
        double MassPpmRSD { get; }
        double RetentionTimeAverage { get; }
        double RetentionTimeMedian { get; }
        double RetentionTimeSpan { get; }
        double RetentionTimeDifference { get; }
        double RetentionTimeWidthAtBase { get; }
        double MaxAbsDiff { get; }
        string CompoundGroupFormula { get; set; }
        string CompoundGroupName { get; set; }
        /// <summary>
        /// PeakList is a settable List&lt;IMsPeak&gt;, so callers can replace the whole list or
        /// edit it in place.
        /// </summary>
        List<IMsPeak> PeakList { get; set; }
        int FrequencyFound { get; }
        int FrequencyMissed { get; }
        /// <summary>
        /// SaturationWarning is an int here, whereas ICompound exposes it as a bool.
        /// </summary>
        int SaturationWarning { get; }
        /// <summary>
        /// Area, height and volume statistics are long, while the matching ICompound values are
        /// double.
        /// </summary>
        long AreaMin { get; }
        long AreaAverage { get; }
        long AreaMedian { get; }
        long AreaMax { get; }
        long HeightMin { get; }
        long HeightAverage { get; }
        long HeightMedian { get; }
        long HeightMax { get; }
        long VolumeMin { get; }
        long VolumeAverage { get; }
        long VolumeMedian { get; }
        long VolumeMax { get; }
        int IonCountMin { get; }
        int IonCountMax { get; }
        int SingleIonFeatures { get; }
        double TgtScoreMax { get; }
        double TgtScorePctRSD { get; }
        double QScoreMax { get; }
        double QScorePctRSD { get; }
        string CASID { get; set; }
        string HMPID { get; set; }
        string KEGGID { get; set; }
        string LIPIDID { get; set; }
        string METLINID { get; set; }
        string NCBIID { get; set; }
        string SwissProtID { get; set; }
        int TargetID { get; set; }
        double DriftTime { get; set; }
        double CCS { get; set; }
    }
}
