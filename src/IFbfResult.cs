/*
 * Describes one compound found by formula, kept as a list of peak information entries. It carries
 * the target formula and mass, its match scores, its ion species scores and values taken from a
 * compound database. A settable ID and Best flag go with the GetById and SetAsBest calls that
 * IFbfResultList exposes.
 */
using System.Collections.Generic;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A compound found by formula.
    /// </summary>
    public interface IFbfResult : IList<IMsPeakInfo>
    {
        /// <summary>
        /// AcqTimeUnit is get-only and gives the unit of this result's time values.
        /// </summary>
        DataUnit AcqTimeUnit { get; }
        double AverageObservedMass { get; }
        string BareFormula { get; }
        string BareCompoundName { get; }
        bool Best { get; set; }
        /// <summary>
        /// BestIonSpeciesScores is a single get-only entry, whereas IonSpeciesScores is an array
        /// that callers can replace.
        /// </summary>
        IIonSpeciesScores BestIonSpeciesScores { get; }
        IFbfResult Clone();
        string DbCasId { get; set; }
        string DbCompoundName { get; set; }
        string DbDigestEnzyme { get; set; }
        string DbHmpId { get; set; }
        string DbKeggId { get; set; }
        string DbLinks { get; set; }
        string DbLocation { get; set; }
        string DbLipidId { get; set; }
        double DbMass { get; set; }
        int DbCompoundId { get; set; }
        string DbMetlinId { get; set; }
        string DbModifications { get; set; }
        string DbNotes { get; set; }
        string DbPredictedModifications { get; set; }
        double DbRT { get; set; }
        string DbSequence { get; set; }
        string DbSequenceName { get; set; }
        string DbSequenceType { get; set; }
        string DbStructure { get; set; }
        string DbSwissProtId { get; set; }
        /// <summary>
        /// HasDbValues is get-only, unlike the settable Db properties around it.
        /// </summary>
        bool HasDbValues { get; }
        int ID { get; set; }
        IonPolarity IonPolarity { get; set; }
        IIonSpeciesScores[] IonSpeciesScores { get; set; }
        double IsotopeAbundanceScore { get; set; }
        double IsotopeSpacingScore { get; set; }
        double MassScore { get; set; }
        double MatchScore { get; set; }
        /// <summary>
        /// ReferenceRetentionTimeAvailable is a string, not a bool.
        /// </summary>
        string ReferenceRetentionTimeAvailable { get; }
        double RetentionTimeScore { get; set; }
        string TargetFormula { get; set; }
        double TargetMass { get; set; }
        double DbTargetSequenceMass { get; set; }
        double DbSequenceMatchScore { get; set; }
    }
}
