namespace Agilent.MassSpectrometry.DataAnalysis {
    using System;
    
    
    internal partial class Resources {

        /// <summary>
        ///   Looks up a localized string similar to Modifications (accurate mass)..
        /// </summary>
        internal static string Cpd_ResultAttribute_Modifications_A {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_Modifications_A", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Modifications (formula).
        /// </summary>
        internal static string Cpd_ResultAttribute_Modifications_D {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_Modifications_D", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Modified by user.
        /// </summary>
        internal static string Cpd_ResultAttribute_ModifiedByUser {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_ModifiedByUser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User-modified compound flag..
        /// </summary>
        internal static string Cpd_ResultAttribute_ModifiedByUser_A {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_ModifiedByUser_A", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to  Name of user who modified a compound manually. “True” if user modified.
        /// </summary>
        internal static string Cpd_ResultAttribute_ModifiedByUser_D {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_ModifiedByUser_D", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to MPP ID.
        /// </summary>
        internal static string Cpd_ResultAttribute_MPPID {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_MPPID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Molecular Profiling Pickup (MPP) ID..
        /// </summary>
        internal static string Cpd_ResultAttribute_MPPID_A {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_MPPID_A", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reference to the corresponding compound in the list of Molecular Features (MPP Results). An integer..
        /// </summary>
        internal static string Cpd_ResultAttribute_MPPID_D {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_MPPID_D", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Notes.
        /// </summary>
        internal static string Cpd_ResultAttribute_Notes {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_Notes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Saved notes text..
        /// </summary>
        internal static string Cpd_ResultAttribute_Notes_A {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_Notes_A", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to  Saved notes associated with the compound..
        /// </summary>
        internal static string Cpd_ResultAttribute_Notes_D {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_Notes_D", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Compound score.
        /// </summary>
        internal static string Cpd_ResultAttribute_OverallMatchScore {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_OverallMatchScore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to If multiple hits, the maximum match score of the hits..
        /// </summary>
        internal static string Cpd_ResultAttribute_OverallMatchScore_A {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_OverallMatchScore_A", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Overall compound score based on the scoring components used (PCDL, MFG or manual)..
        /// </summary>
        internal static string Cpd_ResultAttribute_OverallMatchScore_D {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_OverallMatchScore_D", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Predicted modifications.
        /// </summary>
        internal static string Cpd_ResultAttribute_PredictedModifications {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_PredictedModifications", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Predicted modifications (accurate mass)..
        /// </summary>
        internal static string Cpd_ResultAttribute_PredictedModifications_A {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_PredictedModifications_A", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Predicted modifications (formula)..
        /// </summary>
        internal static string Cpd_ResultAttribute_PredictedModifications_D {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_PredictedModifications_D", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Primary base peak.
        /// </summary>
        internal static string Cpd_ResultAttribute_PrimaryBase {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_PrimaryBase", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Primary ion for MS quantitation..
        /// </summary>
        internal static string Cpd_ResultAttribute_PrimaryBase_A {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_PrimaryBase_A", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to  Base peak spectrum used for quantitation. Could be TIC, EIC or the raw spectrum..
        /// </summary>
        internal static string Cpd_ResultAttribute_PrimaryBase_D {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_PrimaryBase_D", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Primary note type.
        /// </summary>
        internal static string Cpd_ResultAttribute_PrimaryNote {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_PrimaryNote", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to MSWorkstation note type contributing the most..
        /// </summary>
        internal static string Cpd_ResultAttribute_PrimaryNote_A {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_PrimaryNote_A", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to  Note type for the most significant score in MS Workstation. May be any of the following: Unknown Compound, Quality Check, Már Compound, Flagged, Verified, Good Spectral Match, Expected, Short C13, Long C13, Deconvolution Artifact, Low Frequency, Carryover, Blank Only, Background, Medium Frequency or Freqency is greater than 95%..
        /// </summary>
        internal static string Cpd_ResultAttribute_PrimaryNote_D {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_PrimaryNote_D", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Compound quality score.
        /// </summary>
        internal static string Cpd_ResultAttribute_QualityScore {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_QualityScore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to If multiple hits, the maximum quality score of the hits..
        /// </summary>
        internal static string Cpd_ResultAttribute_QualityScore_A {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_QualityScore_A", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Compound quality score..
        /// </summary>
        internal static string Cpd_ResultAttribute_QualityScore_D {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_QualityScore_D", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reference ion species.
        /// </summary>
        internal static string Cpd_ResultAttribute_ReferenceIonSpecies {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_ReferenceIonSpecies", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Name and charge of ion species in reference compound..
        /// </summary>
        internal static string Cpd_ResultAttribute_ReferenceIonSpecies_A {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_ReferenceIonSpecies_A", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to  Ion species in reference..
        /// </summary>
        internal static string Cpd_ResultAttribute_ReferenceIonSpecies_D {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_ReferenceIonSpecies_D", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reference  mass.
        /// </summary>
        internal static string Cpd_ResultAttribute_ReferenceMass {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_ReferenceMass", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reference mass for compound entry in the database..
        /// </summary>
        internal static string Cpd_ResultAttribute_ReferenceMass_A {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_ReferenceMass_A", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reference mass for compound entry in the database. Same as TargetMassToMatch..
        /// </summary>
        internal static string Cpd_ResultAttribute_ReferenceMass_D {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_ReferenceMass_D", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reference mass-to-charge difference.
        /// </summary>
        internal static string Cpd_ResultAttribute_ReferenceMassDifference {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_ReferenceMassDifference", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Difference between reference target mass  and detected compound mass..
        /// </summary>
        internal static string Cpd_ResultAttribute_ReferenceMassDifference_A {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_ReferenceMassDifference_A", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to  Difference between reference target mass  and detected compound mass. Spectrum in the .d file is used to obtain difference when absolute value of this new attribute > 0.5mDa. Spectrum used is MFE if present otherwise raw data is used.
        ///.
        /// </summary>
        internal static string Cpd_ResultAttribute_ReferenceMassDifference_D {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_ReferenceMassDifference_D", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reference  formula.
        /// </summary>
        internal static string Cpd_ResultAttribute_ReferenceMolecularFormula {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_ReferenceMolecularFormula", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reference mass for compound entry in the database..
        /// </summary>
        internal static string Cpd_ResultAttribute_ReferenceMolecularFormula_A {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_ReferenceMolecularFormula_A", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reference mass for compound entry in the database..
        /// </summary>
        internal static string Cpd_ResultAttribute_ReferenceMolecularFormula_D {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_ReferenceMolecularFormula_D", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reference retention time.
        /// </summary>
        internal static string Cpd_ResultAttribute_ReferenceRetentionTime {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_ReferenceRetentionTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Target retention time..
        /// </summary>
        internal static string Cpd_ResultAttribute_ReferenceRetentionTime_A {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_ReferenceRetentionTime_A", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to  Reference retentiom time for the compound that was matched..
        /// </summary>
        internal static string Cpd_ResultAttribute_ReferenceRetentionTime_D {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_ReferenceRetentionTime_D", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Relative difference.
        /// </summary>
        internal static string Cpd_ResultAttribute_RelativeDifference {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_RelativeDifference", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Obsolete: Same as mass-to-charge difference..
        /// </summary>
        internal static string Cpd_ResultAttribute_RelativeDifference_A {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_RelativeDifference_A", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to  Obsolete: Same as mass-to-charge difference..
        /// </summary>
        internal static string Cpd_ResultAttribute_RelativeDifference_D {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_RelativeDifference_D", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Relative generate mass difference.
        /// </summary>
        internal static string Cpd_ResultAttribute_RelativeGeneratedMassDifference {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_RelativeGeneratedMassDifference", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Difference of mass-to-charge difference from reference  mass in PPM..
        /// </summary>
        internal static string Cpd_ResultAttribute_RelativeGeneratedMassDifference_A {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_RelativeGeneratedMassDifference_A", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to  Difference of mass-to-charge difference from reference  mass in PPM..
        /// </summary>
        internal static string Cpd_ResultAttribute_RelativeGeneratedMassDifference_D {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_RelativeGeneratedMassDifference_D", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Relative reference  mass difference.
        /// </summary>
        internal static string Cpd_ResultAttribute_RelativeReferenceMassDifference {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_RelativeReferenceMassDifference", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to mass-to-charge difference from reference  mass in PPM..
        /// </summary>
        internal static string Cpd_ResultAttribute_RelativeReferenceMassDifference_A {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_RelativeReferenceMassDifference_A", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to mass-to-charge difference  between reference  mass and detected compound mass in PPM..
        /// </summary>
        internal static string Cpd_ResultAttribute_RelativeReferenceMassDifference_D {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_RelativeReferenceMassDifference_D", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retention time.
        /// </summary>
        internal static string Cpd_ResultAttribute_RetentionTime {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_RetentionTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retention time of compound..
        /// </summary>
        internal static string Cpd_ResultAttribute_RetentionTime_A {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_RetentionTime_A", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to  Same as n.f.Position..
        /// </summary>
        internal static string Cpd_ResultAttribute_RetentionTime_D {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_RetentionTime_D", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retention time difference.
        /// </summary>
        internal static string Cpd_ResultAttribute_RetentionTimeDifference {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_RetentionTimeDifference", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Difference between retention time of peak and peak assigned to target..
        /// </summary>
        internal static string Cpd_ResultAttribute_RetentionTimeDifference_A {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_RetentionTimeDifference_A", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Difference between retention time of peak and peak assigned to target..
        /// </summary>
        internal static string Cpd_ResultAttribute_RetentionTimeDifference_D {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_RetentionTimeDifference_D", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Saturation warning.
        /// </summary>
        internal static string Cpd_ResultAttribute_SaturationWarning {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_SaturationWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mass axis  Saturation flag..
        /// </summary>
        internal static string Cpd_ResultAttribute_SaturationWarning_A {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_SaturationWarning_A", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to  Saturation indication for the peaks in a compound. True if a spectral peak is saturated..
        /// </summary>
        internal static string Cpd_ResultAttribute_SaturationWarning_D {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_SaturationWarning_D", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sequence.
        /// </summary>
        internal static string Cpd_ResultAttribute_Sequence {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_Sequence", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Incrementing integer for the order in seq.xml table..
        /// </summary>
        internal static string Cpd_ResultAttribute_Sequence_A {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_Sequence_A", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to From seq.xml table  (row index).
        /// </summary>
        internal static string Cpd_ResultAttribute_Sequence_D {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_Sequence_D", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sequence name.
        /// </summary>
        internal static string Cpd_ResultAttribute_SequenceName {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_SequenceName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sequence name..
        /// </summary>
        internal static string Cpd_ResultAttribute_SequenceName_A {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_SequenceName_A", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to  Sequence description. To view in MassHunter Quantitative Analysis, use File &gt; Open &gt; Sequence File...
        /// </summary>
        internal static string Cpd_ResultAttribute_SequenceName_D {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_SequenceName_D", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sequence type.
        /// </summary>
        internal static string Cpd_ResultAttribute_SequenceType {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_SequenceType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Batch type (sequence type)..
        /// </summary>
        internal static string Cpd_ResultAttribute_SequenceType_A {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_SequenceType_A", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to One of the following choices: Unkn, Blank, QC-S/B, QCalib, C01 – C20, Cal.
        /// </summary>
        internal static string Cpd_ResultAttribute_SequenceType_D {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_SequenceType_D", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Significant ion(s).
        /// </summary>
        internal static string Cpd_ResultAttribute_SignificantIonMz {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_SignificantIonMz", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Significant ion(s) m/z used in the match score, MFG or PCDL..
        /// </summary>
        internal static string Cpd_ResultAttribute_SignificantIonMz_A {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_SignificantIonMz_A", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to  Mass-to-charge of individual significant ion in MFG/Reference. Abundance-based cluster order is ion1, ion2, ion3, ion4a, ion5, ion4b..
        /// </summary>
        internal static string Cpd_ResultAttribute_SignificantIonMz_D {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_SignificantIonMz_D", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Start time.
        /// </summary>
        internal static string Cpd_ResultAttribute_StartTime {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_StartTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Start time of compound..
        /// </summary>
        internal static string Cpd_ResultAttribute_StartTime_A {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_StartTime_A", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to  Calculated.
        /// </summary>
        internal static string Cpd_ResultAttribute_StartTime_D {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_StartTime_D", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Target mass to match.
        /// </summary>
        internal static string Cpd_ResultAttribute_TargetMassToMatch {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_TargetMassToMatch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Calculated  Target molecular mass based on: TargetMolecularFormula, ionization polarity, and additional ion adducts (not modeled - future)..
        /// </summary>
        internal static string Cpd_ResultAttribute_TargetMassToMatch_A {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_TargetMassToMatch_A", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to  Calculated  Target molecular mass based on: TargetMolecularFormula, ionization polarity, and additional ion adducts (not modeled - future)..
        /// </summary>
        internal static string Cpd_ResultAttribute_TargetMassToMatch_D {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_TargetMassToMatch_D", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Target  molecular formula.
        /// </summary>
        internal static string Cpd_ResultAttribute_TargetMolecularFormula {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_TargetMolecularFormula", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Selected Target Formula in PCDL..
        /// </summary>
        internal static string Cpd_ResultAttribute_TargetMolecularFormula_A {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_TargetMolecularFormula_A", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Time-specific Target Formula in PCDL..
        /// </summary>
        internal static string Cpd_ResultAttribute_TargetMolecularFormula_D {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_TargetMolecularFormula_D", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Overall PCDL score.
        /// </summary>
        internal static string Cpd_ResultAttribute_TgtMatchScore {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_TgtMatchScore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to  PCDL match score..
        /// </summary>
        internal static string Cpd_ResultAttribute_TgtMatchScore_A {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_TgtMatchScore_A", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Overall PCDL score of peaks detected and mapped to the PCDL..
        /// </summary>
        internal static string Cpd_ResultAttribute_TgtMatchScore_D {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_TgtMatchScore_D", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Target molecular feature search hit.
        /// </summary>
        internal static string Cpd_ResultAttribute_TgtMfgHit {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_TgtMfgHit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Molecular feature ID..
        /// </summary>
        internal static string Cpd_ResultAttribute_TgtMfgHit_A {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_TgtMfgHit_A", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to  Time-synchronized MF text ID for the compound. Hash indicates the MF is not present..
        /// </summary>
        internal static string Cpd_ResultAttribute_TgtMfgHit_D {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_TgtMfgHit_D", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PCDL match score change.
        /// </summary>
        internal static string Cpd_ResultAttribute_TgtMfgScoreChange {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_TgtMfgScoreChange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Diagnostic: score change for an individual contributor..
        /// </summary>
        internal static string Cpd_ResultAttribute_TgtMfgScoreChange_A {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_TgtMfgScoreChange_A", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to   Diagnostic:score index for an individual contributor – -1 means not included..
        /// </summary>
        internal static string Cpd_ResultAttribute_TgtMfgScoreChange_D {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_TgtMfgScoreChange_D", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Target retention time.
        /// </summary>
        internal static string Cpd_ResultAttribute_TgtRetentionTime {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_TgtRetentionTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Selected target retention time in PCDL..
        /// </summary>
        internal static string Cpd_ResultAttribute_TgtRetentionTime_A {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_TgtRetentionTime_A", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Time-specific retention time for the Target Formula selected in PCDL..
        /// </summary>
        internal static string Cpd_ResultAttribute_TgtRetentionTime_D {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_TgtRetentionTime_D", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Target retention time difference.
        /// </summary>
        internal static string Cpd_ResultAttribute_TgtRetentionTimeDifference {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_TgtRetentionTimeDifference", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Difference between chromatographic compound retention time and PCDL target retention time..
        /// </summary>
        internal static string Cpd_ResultAttribute_TgtRetentionTimeDifference_A {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_TgtRetentionTimeDifference_A", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to  Calculated..
        /// </summary>
        internal static string Cpd_ResultAttribute_TgtRetentionTimeDifference_D {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_TgtRetentionTimeDifference_D", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unique hit count.
        /// </summary>
        internal static string Cpd_ResultAttribute_UniqueHitCount {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_UniqueHitCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unique hit count..
        /// </summary>
        internal static string Cpd_ResultAttribute_UniqueHitCount_A {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_UniqueHitCount_A", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to  Number of unique hits in the database for the same compound name.
        /// </summary>
        internal static string Cpd_ResultAttribute_UniqueHitCount_D {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_UniqueHitCount_D", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Compound volume.
        /// </summary>
        internal static string Cpd_ResultAttribute_Volume {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_Volume", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Volume of compound (if MS/MS then volume of precursor) (in MS Quant counts: EIC, TIC, RawData)..
        /// </summary>
        internal static string Cpd_ResultAttribute_Volume_A {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_Volume_A", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to  Calculated EIC volume on the quant chromatogram..
        /// </summary>
        internal static string Cpd_ResultAttribute_Volume_D {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_Volume_D", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Peak width at base.
        /// </summary>
        internal static string Cpd_ResultAttribute_Width {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_Width", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Peak width at base in minutes..
        /// </summary>
        internal static string Cpd_ResultAttribute_Width_A {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_Width_A", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to  Calculated.
        /// </summary>
        internal static string Cpd_ResultAttribute_Width_D {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_Width_D", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Count of unique charge states.
        /// </summary>
        internal static string Cpd_ResultAttribute_ZCount {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_ZCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to  Number of unique charge states in the compound; integer between 1 and 4..
        /// </summary>
        internal static string Cpd_ResultAttribute_ZCount_A {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_ZCount_A", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to  Number of unique charge states determined in an MFE (discouraged) .
        /// </summary>
        internal static string Cpd_ResultAttribute_ZCount_D {
            get {
                return ResourceManager.GetString("Cpd_ResultAttribute_ZCount_D", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Average areas overall.
        /// </summary>
        internal static string CpdGroup_ResultAttribute_AreaAverage {
            get {
                return ResourceManager.GetString("CpdGroup_ResultAttribute_AreaAverage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Average of peak area across all samples..
        /// </summary>
        internal static string CpdGroup_ResultAttribute_AreaAverage_A {
            get {
                return ResourceManager.GetString("CpdGroup_ResultAttribute_AreaAverage_A", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Average of compound peak areas across all files regardless of compound state – FILTERED, DELETED, etc..
        /// </summary>
        internal static string CpdGroup_ResultAttribute_AreaAverage_D {
            get {
                return ResourceManager.GetString("CpdGroup_ResultAttribute_AreaAverage_D", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Max area across individual compounds.
        /// </summary>
        internal static string CpdGroup_ResultAttribute_AreaMax {
            get {
                return ResourceManager.GetString("CpdGroup_ResultAttribute_AreaMax", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Max peak area across all samples..
        /// </summary>
        internal static string CpdGroup_ResultAttribute_AreaMax_A {
            get {
                return ResourceManager.GetString("CpdGroup_ResultAttribute_AreaMax_A", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Max of compound peak areas across all files regardless of compound state  – FILTERED, DELETED, etc..
        /// </summary>
        internal static string CpdGroup_ResultAttribute_AreaMax_D {
            get {
                return ResourceManager.GetString("CpdGroup_ResultAttribute_AreaMax_D", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Median of area across individual compounds.
        /// </summary>
        internal static string CpdGroup_ResultAttribute_AreaMedian {
            get {
                return ResourceManager.GetString("CpdGroup_ResultAttribute_AreaMedian", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Median of peak area across all samples..
        /// </summary>
        internal static string CpdGroup_ResultAttribute_AreaMedian_A {
            get {
                return ResourceManager.GetString("CpdGroup_ResultAttribute_AreaMedian_A", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Median of compound peak areas across all files regardless of compound state – FILTERED, DELETED, etc..
        /// </summary>
        internal static string CpdGroup_ResultAttribute_AreaMedian_D {
            get {
                return ResourceManager.GetString("CpdGroup_ResultAttribute_AreaMedian_D", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Minimum area across individual compounds.
        /// </summary>
        internal static string CpdGroup_ResultAttribute_AreaMin {
            get {
                return ResourceManager.GetString("CpdGroup_ResultAttribute_AreaMin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Minimum peak area across all samples..
        /// </summary>
        internal static string CpdGroup_ResultAttribute_AreaMin_A {
            get {
                return ResourceManager.GetString("CpdGroup_ResultAttribute_AreaMin_A", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Min of compound peak areas across all files regardless of compound state – FILTERED, DELETED, etc..
        /// </summary>
        internal static string CpdGroup_ResultAttribute_AreaMin_D {
            get {
                return ResourceManager.GetString("CpdGroup_ResultAttribute_AreaMin_D", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Compound number.
        /// </summary>
        internal static string CpdGroup_ResultAttribute_CompoundNumber {
            get {
                return ResourceManager.GetString("CpdGroup_ResultAttribute_CompoundNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Number of compounds in each detected feature..
        /// </summary>
        internal static string CpdGroup_ResultAttribute_CompoundNumber_A {
            get {
                return ResourceManager.GetString("CpdGroup_ResultAttribute_CompoundNumber_A", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to  Number of compounds in each detected ion group with same adduct type..
        /// </summary>
        internal static string CpdGroup_ResultAttribute_CompoundNumber_D {
            get {
                return ResourceManager.GetString("CpdGroup_ResultAttribute_CompoundNumber_D", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Frequency Found.
        /// </summary>
        internal static string CpdGroup_ResultAttribute_FrequencyFound {
            get {
                return ResourceManager.GetString("CpdGroup_ResultAttribute_FrequencyFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Compound found frequency – unfloored and in percent..
        /// </summary>
        internal static string CpdGroup_ResultAttribute_FrequencyFound_A {
            get {
                return ResourceManager.GetString("CpdGroup_ResultAttribute_FrequencyFound_A", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Number of compound instances found in files / Number of ACQ files.
        /// </summary>
        internal static string CpdGroup_ResultAttribute_FrequencyFound_D {
            get {
                return ResourceManager.GetString("CpdGroup_ResultAttribute_FrequencyFound_D", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Frequency Missed.
        /// </summary>
        internal static string CpdGroup_ResultAttribute_FrequencyMissed {
            get {
                return ResourceManager.GetString("CpdGroup_ResultAttribute_FrequencyMissed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Compound complement of Frequency Found (1 – found.freq) – unfloored and in percent..
        /// </summary>
        internal static string CpdGroup_ResultAttribute_FrequencyMissed_A {
            get {
                return ResourceManager.GetString("CpdGroup_ResultAttribute_FrequencyMissed_A", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 1 – Found Frequency value..
        /// </summary>
        internal static string CpdGroup_ResultAttribute_FrequencyMissed_D {
            get {
                return ResourceManager.GetString("CpdGroup_ResultAttribute_FrequencyMissed_D", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Average of height overall.
        /// </summary>
        internal static string CpdGroup_ResultAttribute_HeightAverage {
            get {
                return ResourceManager.GetString("CpdGroup_ResultAttribute_HeightAverage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Average of peak height across all samples..
        /// </summary>
        internal static string CpdGroup_ResultAttribute_HeightAverage_A {
            get {
                return ResourceManager.GetString("CpdGroup_ResultAttribute_HeightAverage_A", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Average of compound peak heights across all files regardless of compound state – FILTERED, DELETED, etc..
        /// </summary>
        internal static string CpdGroup_ResultAttribute_HeightAverage_D {
            get {
                return ResourceManager.GetString("CpdGroup_ResultAttribute_HeightAverage_D", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Max height across individual compounds.
        /// </summary>
        internal static string CpdGroup_ResultAttribute_HeightMax {
            get {
                return ResourceManager.GetString("CpdGroup_ResultAttribute_HeightMax", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Max peak height across all samples..
        /// </summary>
        internal static string CpdGroup_ResultAttribute_HeightMax_A {
            get {
                return ResourceManager.GetString("CpdGroup_ResultAttribute_HeightMax_A", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Max of compound peak heights across all files regardless of compound state – FILTERED, DELETED, etc..
        /// </summary>
        internal static string CpdGroup_ResultAttribute_HeightMax_D {
            get {
                return ResourceManager.GetString("CpdGroup_ResultAttribute_HeightMax_D", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Median of height across individual compounds.
        /// </summary>
        internal static string CpdGroup_ResultAttribute_HeightMedian {
            get {
                return ResourceManager.GetString("CpdGroup_ResultAttribute_HeightMedian", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Median of peak height across all samples..
        /// </summary>
        internal static string CpdGroup_ResultAttribute_HeightMedian_A {
            get {
                return ResourceManager.GetString("CpdGroup_ResultAttribute_HeightMedian_A", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Median of compound peak heights across all files regardless of compound state – FILTERED, DELETED, etc..
        /// </summary>
        internal static string CpdGroup_ResultAttribute_HeightMedian_D {
            get {
                return ResourceManager.GetString("CpdGroup_ResultAttribute_HeightMedian_D", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Min height across individual compounds.
        /// </summary>
        internal static string CpdGroup_ResultAttribute_HeightMin {
            get {
                return ResourceManager.GetString("CpdGroup_ResultAttribute_HeightMin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Minimum peak height  across all samples..
        /// </summary>
        internal static string CpdGroup_ResultAttribute_HeightMin_A {
            get {
                return ResourceManager.GetString("CpdGroup_ResultAttribute_HeightMin_A", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Min of compound peak heights across all files regardless of compound state – FILTERED, DELETED, etc..
        /// </summary>
        internal static string CpdGroup_ResultAttribute_HeightMin_D {
            get {
                return ResourceManager.GetString("CpdGroup_ResultAttribute_HeightMin_D", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Largest Number of ions for a compound in a single file.
        /// </summary>
        internal static string CpdGroup_ResultAttribute_IonCountMax {
            get {
                return ResourceManager.GetString("CpdGroup_ResultAttribute_IonCountMax", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Largest unfloored number of ions for a compound in a single file..
        /// </summary>
        internal static string CpdGroup_ResultAttribute_IonCountMax_A {
            get {
                return ResourceManager.GetString("CpdGroup_ResultAttribute_IonCountMax_A", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Headline value in the Individual Compounds table, Max of miz list..
        /// </summary>
        internal static string CpdGroup_ResultAttribute_IonCountMax_D {
            get {
                return ResourceManager.GetString("CpdGroup_ResultAttribute_IonCountMax_D", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Smallest Number of ions for a compound in a single file.
        /// </summary>
        internal static string CpdGroup_ResultAttribute_IonCountMin {
            get {
                return ResourceManager.GetString("CpdGroup_ResultAttribute_IonCountMin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Smallest unfloored number of ions for a compound in a single file..
        /// </summary>
        internal static string CpdGroup_ResultAttribute_IonCountMin_A {
            get {
                return ResourceManager.GetString("CpdGroup_ResultAttribute_IonCountMin_A", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Headline value in the Individual Compounds table, Min of  mz list..
        /// </summary>
        internal static string CpdGroup_ResultAttribute_IonCountMin_D {
            get {
                return ResourceManager.GetString("CpdGroup_ResultAttribute_IonCountMin_D", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Average mass.
        /// </summary>
        internal static string CpdGroup_ResultAttribute_MassAverage {
            get {
                return ResourceManager.GetString("CpdGroup_ResultAttribute_MassAverage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Average mass per group across all samples..
        /// </summary>
        internal static string CpdGroup_ResultAttribute_MassAverage_A {
            get {
                return ResourceManager.GetString("CpdGroup_ResultAttribute_MassAverage_A", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Average mass of each compound per sample across all samples regardless of compound state – FILTERED, DELETED, etc..
        /// </summary>
        internal static string CpdGroup_ResultAttribute_MassAverage_D {
            get {
                return ResourceManager.GetString("CpdGroup_ResultAttribute_MassAverage_D", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mass Displacement Stdev/Average*1e6 per sample.
        /// </summary>
        internal static string CpdGroup_ResultAttribute_MassPpmRSD {
            get {
                return ResourceManager.GetString("CpdGroup_ResultAttribute_MassPpmRSD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mass Displacement Stdev/Average*1e6 per sample..
        /// </summary>
        internal static string CpdGroup_ResultAttribute_MassPpmRSD_A {
            get {
                return ResourceManager.GetString("CpdGroup_ResultAttribute_MassPpmRSD_A", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stdev/Average*1e6 of each compound per sample across all samples regardless of compound state – FILTERED, DELETED, etc..
        /// </summary>
        internal static string CpdGroup_ResultAttribute_MassPpmRSD_D {
            get {
                return ResourceManager.GetString("CpdGroup_ResultAttribute_MassPpmRSD_D", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mass value closest to the median of area across all samples.
        /// </summary>
        internal static string CpdGroup_ResultAttribute_MedianMass {
            get {
                return ResourceManager.GetString("CpdGroup_ResultAttribute_MedianMass", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Compound mass closest to the area median..
        /// </summary>
        internal static string CpdGroup_ResultAttribute_MedianMass_A {
            get {
                return ResourceManager.GetString("CpdGroup_ResultAttribute_MedianMass_A", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Closest compound mass across all files regardless of compound state – FILTERED, DELETED, etc. based on median area across all files regardless of compound state – FILTERED, DELETED, etc..
        /// </summary>
        internal static string CpdGroup_ResultAttribute_MedianMass_D {
            get {
                return ResourceManager.GetString("CpdGroup_ResultAttribute_MedianMass_D", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Median retention time over all samples.
        /// </summary>
        internal static string CpdGroup_ResultAttribute_MedianRT {
            get {
                return ResourceManager.GetString("CpdGroup_ResultAttribute_MedianRT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Median retention time per group across all samples..
        /// </summary>
        internal static string CpdGroup_ResultAttribute_MedianRT_A {
            get {
                return ResourceManager.GetString("CpdGroup_ResultAttribute_MedianRT_A", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Median of compound retention times across all files regardless of compound state – FILTERED, DELETED, etc..
        /// </summary>
        internal static string CpdGroup_ResultAttribute_MedianRT_D {
            get {
                return ResourceManager.GetString("CpdGroup_ResultAttribute_MedianRT_D", resourceCulture);
            }
        }
    }
}
