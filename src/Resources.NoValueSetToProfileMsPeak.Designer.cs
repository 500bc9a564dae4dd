namespace Agilent.MassSpectrometry.DataAnalysis {
    internal partial class Resources {

        internal static string No_Value_Set_For_GeneratedMolecularFormula {
            get {
                return ResourceManager.GetString("No_Value_Set_For_GeneratedMolecularFormula", resourceCulture);
            }
        }

        internal static string No_Value_Set_For_GroupID {
            get {
                return ResourceManager.GetString("No_Value_Set_For_GroupID", resourceCulture);
            }
        }

        internal static string No_Value_Set_For_GroupNumber {
            get {
                return ResourceManager.GetString("No_Value_Set_For_GroupNumber", resourceCulture);
            }
        }

        internal static string No_Value_Set_For_Height {
            get {
                return ResourceManager.GetString("No_Value_Set_For_Height", resourceCulture);
            }
        }

        internal static string No_Value_Set_For_HeightPercent {
            get {
                return ResourceManager.GetString("No_Value_Set_For_HeightPercent", resourceCulture);
            }
        }

        internal static string No_Value_Set_For_HeightSumPercent {
            get {
                return ResourceManager.GetString("No_Value_Set_For_HeightSumPercent", resourceCulture);
            }
        }

        internal static string No_Value_Set_For_HitCount {
            get {
                return ResourceManager.GetString("No_Value_Set_For_HitCount", resourceCulture);
            }
        }

        internal static string No_Value_Set_For_HmpId {
            get {
                return ResourceManager.GetString("No_Value_Set_For_HmpId", resourceCulture);
            }
        }

        internal static string No_Value_Set_For_ID {
            get {
                return ResourceManager.GetString("No_Value_Set_For_ID", resourceCulture);
            }
        }

        internal static string No_Value_Set_For_IonCount {
            get {
                return ResourceManager.GetString("No_Value_Set_For_IonCount", resourceCulture);
            }
        }

        internal static string No_Value_Set_For_IonFormula {
            get {
                return ResourceManager.GetString("No_Value_Set_For_IonFormula", resourceCulture);
            }
        }

        internal static string No_Value_Set_For_IonPolarity {
            get {
                return ResourceManager.GetString("No_Value_Set_For_IonPolarity", resourceCulture);
            }
        }

        internal static string No_Value_Set_For_IsotopeAbundanceMatch {
            get {
                return ResourceManager.GetString("No_Value_Set_For_IsotopeAbundanceMatch", resourceCulture);
            }
        }

        internal static string No_Value_Set_For_IsotopeSpacingMatch {
            get {
                return ResourceManager.GetString("No_Value_Set_For_IsotopeSpacingMatch", resourceCulture);
            }
        }

        internal static string No_Value_Set_For_KeggId {
            get {
                return ResourceManager.GetString("No_Value_Set_For_KeggId", resourceCulture);
            }
        }

        internal static string No_Value_Set_For_Links {
            get {
                return ResourceManager.GetString("No_Value_Set_For_Links", resourceCulture);
            }
        }

        internal static string No_Value_Set_For_LipidId {
            get {
                return ResourceManager.GetString("No_Value_Set_For_LipidId", resourceCulture);
            }
        }

        internal static string No_Value_Set_For_Location {
            get {
                return ResourceManager.GetString("No_Value_Set_For_Location", resourceCulture);
            }
        }

        internal static string No_Value_Set_For_Mass {
            get {
                return ResourceManager.GetString("No_Value_Set_For_Mass", resourceCulture);
            }
        }

        internal static string No_Value_Set_For_MassMatch {
            get {
                return ResourceManager.GetString("No_Value_Set_For_MassMatch", resourceCulture);
            }
        }

        internal static string No_Value_Set_For_MassStdDev {
            get {
                return ResourceManager.GetString("No_Value_Set_For_MassStdDev", resourceCulture);
            }
        }

        internal static string No_Value_Set_For_MatchScore {
            get {
                return ResourceManager.GetString("No_Value_Set_For_MatchScore", resourceCulture);
            }
        }

        internal static string No_Value_Set_For_MaxZ {
            get {
                return ResourceManager.GetString("No_Value_Set_For_MaxZ", resourceCulture);
            }
        }

        internal static string No_Value_Set_For_MinZ {
            get {
                return ResourceManager.GetString("No_Value_Set_For_MinZ", resourceCulture);
            }
        }

        internal static string No_Value_Set_For_MissedCleavages {
            get {
                return ResourceManager.GetString("No_Value_Set_For_MissedCleavages", resourceCulture);
            }
        }

        internal static string No_Value_Set_For_Modifications {
            get {
                return ResourceManager.GetString("No_Value_Set_For_Modifications", resourceCulture);
            }
        }

        internal static string No_Value_Set_For_ModifiedByUser {
            get {
                return ResourceManager.GetString("No_Value_Set_For_ModifiedByUser", resourceCulture);
            }
        }

        internal static string No_Value_Set_For_MolecularFormula {
            get {
                return ResourceManager.GetString("No_Value_Set_For_MolecularFormula", resourceCulture);
            }
        }

        internal static string No_Value_Set_For_MolecularFormulaOfSpecies {
            get {
                return ResourceManager.GetString("No_Value_Set_For_MolecularFormulaOfSpecies", resourceCulture);
            }
        }

        internal static string No_Value_Set_For_Mz {
            get {
                return ResourceManager.GetString("No_Value_Set_For_Mz", resourceCulture);
            }
        }

        internal static string No_Value_Set_For_NeutralLossMass {
            get {
                return ResourceManager.GetString("No_Value_Set_For_NeutralLossMass", resourceCulture);
            }
        }

        internal static string No_Value_Set_For_Notes {
            get {
                return ResourceManager.GetString("No_Value_Set_For_Notes", resourceCulture);
            }
        }

        internal static string No_Value_Set_For_ObservedAndCalculatedMass {
            get {
                return ResourceManager.GetString("No_Value_Set_For_ObservedAndCalculatedMass", resourceCulture);
            }
        }

        internal static string No_Value_Set_For_ObservedCalculatedMz {
            get {
                return ResourceManager.GetString("No_Value_Set_For_ObservedCalculatedMz", resourceCulture);
            }
        }

        internal static string No_Value_Set_For_OverallMatchScore {
            get {
                return ResourceManager.GetString("No_Value_Set_For_OverallMatchScore", resourceCulture);
            }
        }

        internal static string No_Value_Set_For_PredictedModifications {
            get {
                return ResourceManager.GetString("No_Value_Set_For_PredictedModifications", resourceCulture);
            }
        }

        internal static string No_Value_Set_For_PrimaryBase {
            get {
                return ResourceManager.GetString("No_Value_Set_For_PrimaryBase", resourceCulture);
            }
        }

        internal static string No_Value_Set_For_PrimaryNote {
            get {
                return ResourceManager.GetString("No_Value_Set_For_PrimaryNote", resourceCulture);
            }
        }

        internal static string No_Value_Set_For_PurityByADCPctArea {
            get {
                return ResourceManager.GetString("No_Value_Set_For_PurityByADCPctArea", resourceCulture);
            }
        }

        internal static string No_Value_Set_For_PurityByADCPctHeight {
            get {
                return ResourceManager.GetString("No_Value_Set_For_PurityByADCPctHeight", resourceCulture);
            }
        }

        internal static string No_Value_Set_For_PurityByEICTICPctArea {
            get {
                return ResourceManager.GetString("No_Value_Set_For_PurityByEICTICPctArea", resourceCulture);
            }
        }

        internal static string No_Value_Set_For_PurityByEICTICPctHeight {
            get {
                return ResourceManager.GetString("No_Value_Set_For_PurityByEICTICPctHeight", resourceCulture);
            }
        }

        internal static string No_Value_Set_For_PurityByTICPctArea {
            get {
                return ResourceManager.GetString("No_Value_Set_For_PurityByTICPctArea", resourceCulture);
            }
        }

        internal static string No_Value_Set_For_PurityByTICPctHeight {
            get {
                return ResourceManager.GetString("No_Value_Set_For_PurityByTICPctHeight", resourceCulture);
            }
        }

        internal static string No_Value_Set_For_PurityByTWCPctArea {
            get {
                return ResourceManager.GetString("No_Value_Set_For_PurityByTWCPctArea", resourceCulture);
            }
        }

        internal static string No_Value_Set_For_PurityByTWCPctHeight {
            get {
                return ResourceManager.GetString("No_Value_Set_For_PurityByTWCPctHeight", resourceCulture);
            }
        }

        internal static string No_Value_Set_For_PurityByUVAPctArea {
            get {
                return ResourceManager.GetString("No_Value_Set_For_PurityByUVAPctArea", resourceCulture);
            }
        }

        internal static string No_Value_Set_For_PurityByUVAPctHeight {
            get {
                return ResourceManager.GetString("No_Value_Set_For_PurityByUVAPctHeight", resourceCulture);
            }
        }

        internal static string No_Value_Set_For_PurityByUVBPctArea {
            get {
                return ResourceManager.GetString("No_Value_Set_For_PurityByUVBPctArea", resourceCulture);
            }
        }

        internal static string No_Value_Set_For_PurityByUVBPctHeight {
            get {
                return ResourceManager.GetString("No_Value_Set_For_PurityByUVBPctHeight", resourceCulture);
            }
        }

        internal static string No_Value_Set_For_PurityByUVCPctArea {
            get {
                return ResourceManager.GetString("No_Value_Set_For_PurityByUVCPctArea", resourceCulture);
            }
        }

        internal static string No_Value_Set_For_PurityByUVCPctHeight {
            get {
                return ResourceManager.GetString("No_Value_Set_For_PurityByUVCPctHeight", resourceCulture);
            }
        }

        internal static string No_Value_Set_For_PurityComments {
            get {
                return ResourceManager.GetString("No_Value_Set_For_PurityComments", resourceCulture);
            }
        }

        internal static string No_Value_Set_For_PurityResults {
            get {
                return ResourceManager.GetString("No_Value_Set_For_PurityResults", resourceCulture);
            }
        }

        internal static string No_Value_Set_For_PurityValue {
            get {
                return ResourceManager.GetString("No_Value_Set_For_PurityValue", resourceCulture);
            }
        }

        internal static string No_Value_Set_For_ReferenceMass {
            get {
                return ResourceManager.GetString("No_Value_Set_For_ReferenceMass", resourceCulture);
            }
        }

        internal static string No_Value_Set_For_ReferenceMassDifference {
            get {
                return ResourceManager.GetString("No_Value_Set_For_ReferenceMassDifference", resourceCulture);
            }
        }

        internal static string No_Value_Set_For_ReferenceMolecularFormula {
            get {
                return ResourceManager.GetString("No_Value_Set_For_ReferenceMolecularFormula", resourceCulture);
            }
        }

        internal static string No_Value_Set_For_ReferenceRetentionTime {
            get {
                return ResourceManager.GetString("No_Value_Set_For_ReferenceRetentionTime", resourceCulture);
            }
        }

        internal static string No_Value_Set_For_RelativeDifference {
            get {
                return ResourceManager.GetString("No_Value_Set_For_RelativeDifference", resourceCulture);
            }
        }

        internal static string No_Value_Set_For_RelativeGeneratedMassDifference {
            get {
                return ResourceManager.GetString("No_Value_Set_For_RelativeGeneratedMassDifference", resourceCulture);
            }
        }

        internal static string No_Value_Set_For_RelativeReferenceMassDifference {
            get {
                return ResourceManager.GetString("No_Value_Set_For_RelativeReferenceMassDifference", resourceCulture);
            }
        }

        internal static string No_Value_Set_For_RelativeVolumePct {
            get {
                return ResourceManager.GetString("No_Value_Set_For_RelativeVolumePct", resourceCulture);
            }
        }

        internal static string No_Value_Set_For_RetentionTime {
            get {
                return ResourceManager.GetString("No_Value_Set_For_RetentionTime", resourceCulture);
            }
        }

        internal static string No_Value_Set_For_RetentionTimeDifference {
            get {
                return ResourceManager.GetString("No_Value_Set_For_RetentionTimeDifference", resourceCulture);
            }
        }

        internal static string No_Value_Set_For_SaturationWarning {
            get {
                return ResourceManager.GetString("No_Value_Set_For_SaturationWarning", resourceCulture);
            }
        }

        internal static string No_Value_Set_For_Sequence {
            get {
                return ResourceManager.GetString("No_Value_Set_For_Sequence", resourceCulture);
            }
        }

        internal static string No_Value_Set_For_SequenceName {
            get {
                return ResourceManager.GetString("No_Value_Set_For_SequenceName", resourceCulture);
            }
        }

        internal static string No_Value_Set_For_SequenceType {
            get {
                return ResourceManager.GetString("No_Value_Set_For_SequenceType", resourceCulture);
            }
        }

        internal static string No_Value_Set_For_SignificantIonMz {
            get {
                return ResourceManager.GetString("No_Value_Set_For_SignificantIonMz", resourceCulture);
            }
        }

        internal static string No_Value_Set_For_Species {
            get {
                return ResourceManager.GetString("No_Value_Set_For_Species", resourceCulture);
            }
        }

        internal static string No_Value_Set_For_StartTime {
            get {
                return ResourceManager.GetString("No_Value_Set_For_StartTime", resourceCulture);
            }
        }

        internal static string No_Value_Set_For_TargetFormulaMass {
            get {
                return ResourceManager.GetString("No_Value_Set_For_TargetFormulaMass", resourceCulture);
            }
        }

        internal static string No_Value_Set_For_TargetMassMatch {
            get {
                return ResourceManager.GetString("No_Value_Set_For_TargetMassMatch", resourceCulture);
            }
        }

        internal static string No_Value_Set_For_TargetMolecularFormula {
            get {
                return ResourceManager.GetString("No_Value_Set_For_TargetMolecularFormula", resourceCulture);
            }
        }

        internal static string No_Value_Set_For_TgtMatchScore {
            get {
                return ResourceManager.GetString("No_Value_Set_For_TgtMatchScore", resourceCulture);
            }
        }

        internal static string No_Value_Set_For_TgtMfgHit {
            get {
                return ResourceManager.GetString("No_Value_Set_For_TgtMfgHit", resourceCulture);
            }
        }

        internal static string No_Value_Set_For_TgtMfgScoreChange {
            get {
                return ResourceManager.GetString("No_Value_Set_For_TgtMfgScoreChange", resourceCulture);
            }
        }

        internal static string No_Value_Set_For_TgtRetentionTime {
            get {
                return ResourceManager.GetString("No_Value_Set_For_TgtRetentionTime", resourceCulture);
            }
        }

        internal static string No_Value_Set_For_TgtRetentionTimeDifference {
            get {
                return ResourceManager.GetString("No_Value_Set_For_TgtRetentionTimeDifference", resourceCulture);
            }
        }

        internal static string No_Value_Set_For_UniqueHitCount {
            get {
                return ResourceManager.GetString("No_Value_Set_For_UniqueHitCount", resourceCulture);
            }
        }

        internal static string No_Value_Set_For_Volume {
            get {
                return ResourceManager.GetString("No_Value_Set_For_Volume", resourceCulture);
            }
        }

        internal static string No_Value_Set_For_Width {
            get {
                return ResourceManager.GetString("No_Value_Set_For_Width", resourceCulture);
            }
        }

        internal static string No_Value_Set_For_ZCount {
            get {
                return ResourceManager.GetString("No_Value_Set_For_ZCount", resourceCulture);
            }
        }

        internal static string NoDataPoints {
            get {
                return ResourceManager.GetString("NoDataPoints", resourceCulture);
            }
        }

        internal static string NoiseResult_StringFormat_0_1 {
            get {
                return ResourceManager.GetString("NoiseResult_StringFormat_0_1", resourceCulture);
            }
        }

        internal static string Not_A_Valid_Formula {
            get {
                return ResourceManager.GetString("Not_A_Valid_Formula", resourceCulture);
            }
        }

        internal static string Not_Supported_Attribute_For_Compound_Class {
            get {
                return ResourceManager.GetString("Not_Supported_Attribute_For_Compound_Class", resourceCulture);
            }
        }

        internal static string Not_Supported_Attribute_For_V0_Class {
            get {
                return ResourceManager.GetString("Not_Supported_Attribute_For_V0_Class", resourceCulture);
            }
        }

        internal static string Not_Supported_Computed_Attribute_For_Compound_Class {
            get {
                return ResourceManager.GetString("Not_Supported_Computed_Attribute_For_Compound_Class", resourceCulture);
            }
        }

        internal static string Number_Of_Digits_Must_Be {
            get {
                return ResourceManager.GetString("Number_Of_Digits_Must_Be", resourceCulture);
            }
        }

        internal static string NumberList {
            get {
                return ResourceManager.GetString("NumberList", resourceCulture);
            }
        }

        internal static string NumericPrecision {
            get {
                return ResourceManager.GetString("NumericPrecision", resourceCulture);
            }
        }

        internal static string Object_Is_Read_Only {
            get {
                return ResourceManager.GetString("Object_Is_Read_Only", resourceCulture);
            }
        }

        internal static string OpenBracketSign {
            get {
                return ResourceManager.GetString("OpenBracketSign", resourceCulture);
            }
        }

        internal static string OtherChromatogram {
            get {
                return ResourceManager.GetString("OtherChromatogram", resourceCulture);
            }
        }

        internal static string Page_Orientation {
            get {
                return ResourceManager.GetString("Page_Orientation", resourceCulture);
            }
        }

        internal static string Page_Size {
            get {
                return ResourceManager.GetString("Page_Size", resourceCulture);
            }
        }

        internal static string Parameter_Is_Not_ChromPeak {
            get {
                return ResourceManager.GetString("Parameter_Is_Not_ChromPeak", resourceCulture);
            }
        }

        internal static string Parameter_Is_Not_DeconvolutedDARMsPeak {
            get {
                return ResourceManager.GetString("Parameter_Is_Not_DeconvolutedDARMsPeak", resourceCulture);
            }
        }

        internal static string Parameter_Is_Not_DeconvolutedMsPeak {
            get {
                return ResourceManager.GetString("Parameter_Is_Not_DeconvolutedMsPeak", resourceCulture);
            }
        }

        internal static string ParameterlessMSMSIntegrators_DoNotSupport_ManualIntegration {
            get {
                return ResourceManager.GetString("ParameterlessMSMSIntegrators_DoNotSupport_ManualIntegration", resourceCulture);
            }
        }

        internal static string PCDL_Content_Error {
            get {
                return ResourceManager.GetString("PCDL_Content_Error", resourceCulture);
            }
        }

        internal static string PeakBase_ResultAttribute_Color {
            get {
                return ResourceManager.GetString("PeakBase_ResultAttribute_Color", resourceCulture);
            }
        }

        internal static string PeakBase_ResultAttribute_Color_A {
            get {
                return ResourceManager.GetString("PeakBase_ResultAttribute_Color_A", resourceCulture);
            }
        }

        internal static string PeakBase_ResultAttribute_Color_D {
            get {
                return ResourceManager.GetString("PeakBase_ResultAttribute_Color_D", resourceCulture);
            }
        }

        internal static string PeakBase_ResultAttribute_ID {
            get {
                return ResourceManager.GetString("PeakBase_ResultAttribute_ID", resourceCulture);
            }
        }

        internal static string PeakBase_ResultAttribute_ID_A {
            get {
                return ResourceManager.GetString("PeakBase_ResultAttribute_ID_A", resourceCulture);
            }
        }

        internal static string PeakBase_ResultAttribute_ID_D {
            get {
                return ResourceManager.GetString("PeakBase_ResultAttribute_ID_D", resourceCulture);
            }
        }

        internal static string PeakBase_ResultAttribute_Label {
            get {
                return ResourceManager.GetString("PeakBase_ResultAttribute_Label", resourceCulture);
            }
        }

        internal static string PeakBase_ResultAttribute_Label_A {
            get {
                return ResourceManager.GetString("PeakBase_ResultAttribute_Label_A", resourceCulture);
            }
        }

        internal static string PeakBase_ResultAttribute_Label_D {
            get {
                return ResourceManager.GetString("PeakBase_ResultAttribute_Label_D", resourceCulture);
            }
        }

        internal static string PeakBase_ResultAttribute_MaxY {
            get {
                return ResourceManager.GetString("PeakBase_ResultAttribute_MaxY", resourceCulture);
            }
        }

        internal static string PeakBase_ResultAttribute_MaxY_A {
            get {
                return ResourceManager.GetString("PeakBase_ResultAttribute_MaxY_A", resourceCulture);
            }
        }

        internal static string PeakBase_ResultAttribute_MaxY_D {
            get {
                return ResourceManager.GetString("PeakBase_ResultAttribute_MaxY_D", resourceCulture);
            }
        }

        internal static string PeakBase_ResultAttribute_NormalizedHeightPct {
            get {
                return ResourceManager.GetString("PeakBase_ResultAttribute_NormalizedHeightPct", resourceCulture);
            }
        }

        internal static string PeakBase_ResultAttribute_NormalizedHeightPct_A {
            get {
                return ResourceManager.GetString("PeakBase_ResultAttribute_NormalizedHeightPct_A", resourceCulture);
            }
        }

        internal static string PeakBase_ResultAttribute_NormalizedHeightPct_D {
            get {
                return ResourceManager.GetString("PeakBase_ResultAttribute_NormalizedHeightPct_D", resourceCulture);
            }
        }

        internal static string PeakBase_ResultAttribute_SpecialFlag {
            get {
                return ResourceManager.GetString("PeakBase_ResultAttribute_SpecialFlag", resourceCulture);
            }
        }

        internal static string PeakBase_ResultAttribute_SpecialFlag_A {
            get {
                return ResourceManager.GetString("PeakBase_ResultAttribute_SpecialFlag_A", resourceCulture);
            }
        }

        internal static string PeakBase_ResultAttribute_SpecialFlag_D {
            get {
                return ResourceManager.GetString("PeakBase_ResultAttribute_SpecialFlag_D", resourceCulture);
            }
        }

        internal static string PeakBase_ResultAttribute_VisibleFlag {
            get {
                return ResourceManager.GetString("PeakBase_ResultAttribute_VisibleFlag", resourceCulture);
            }
        }

        internal static string PeakBase_ResultAttribute_VisibleFlag_A {
            get {
                return ResourceManager.GetString("PeakBase_ResultAttribute_VisibleFlag_A", resourceCulture);
            }
        }

        internal static string PeakBase_ResultAttribute_VisibleFlag_D {
            get {
                return ResourceManager.GetString("PeakBase_ResultAttribute_VisibleFlag_D", resourceCulture);
            }
        }

        internal static string PF_Integrator_Msg_InsufficientBaseline {
            get {
                return ResourceManager.GetString("PF_Integrator_Msg_InsufficientBaseline", resourceCulture);
            }
        }

        internal static string PF_Integrator_Msg_InsufficientPoints {
            get {
                return ResourceManager.GetString("PF_Integrator_Msg_InsufficientPoints", resourceCulture);
            }
        }

        internal static string PF_Integrator_Msg_InsufficientSignal {
            get {
                return ResourceManager.GetString("PF_Integrator_Msg_InsufficientSignal", resourceCulture);
            }
        }

        internal static string PF_Integrator_Msg_ThresholdedData {
            get {
                return ResourceManager.GetString("PF_Integrator_Msg_ThresholdedData", resourceCulture);
            }
        }

        internal static string PF_Integrator_Msg_UnknownError {
            get {
                return ResourceManager.GetString("PF_Integrator_Msg_UnknownError", resourceCulture);
            }
        }

        internal static string Pharmacopoeia_BP {
            get {
                return ResourceManager.GetString("Pharmacopoeia_BP", resourceCulture);
            }
        }

        internal static string Pharmacopoeia_BP_A {
            get {
                return ResourceManager.GetString("Pharmacopoeia_BP_A", resourceCulture);
            }
        }

        internal static string Pharmacopoeia_BP_D {
            get {
                return ResourceManager.GetString("Pharmacopoeia_BP_D", resourceCulture);
            }
        }

        internal static string Pharmacopoeia_DAB {
            get {
                return ResourceManager.GetString("Pharmacopoeia_DAB", resourceCulture);
            }
        }

        internal static string Pharmacopoeia_DAB_A {
            get {
                return ResourceManager.GetString("Pharmacopoeia_DAB_A", resourceCulture);
            }
        }

        internal static string Pharmacopoeia_DAB_D {
            get {
                return ResourceManager.GetString("Pharmacopoeia_DAB_D", resourceCulture);
            }
        }

        internal static string Pharmacopoeia_EP {
            get {
                return ResourceManager.GetString("Pharmacopoeia_EP", resourceCulture);
            }
        }

        internal static string Pharmacopoeia_EP_A {
            get {
                return ResourceManager.GetString("Pharmacopoeia_EP_A", resourceCulture);
            }
        }

        internal static string Pharmacopoeia_EP_D {
            get {
                return ResourceManager.GetString("Pharmacopoeia_EP_D", resourceCulture);
            }
        }

        internal static string Pharmacopoeia_JP {
            get {
                return ResourceManager.GetString("Pharmacopoeia_JP", resourceCulture);
            }
        }

        internal static string Pharmacopoeia_JP_A {
            get {
                return ResourceManager.GetString("Pharmacopoeia_JP_A", resourceCulture);
            }
        }

        internal static string Pharmacopoeia_JP_D {
            get {
                return ResourceManager.GetString("Pharmacopoeia_JP_D", resourceCulture);
            }
        }

        internal static string Pharmacopoeia_None {
            get {
                return ResourceManager.GetString("Pharmacopoeia_None", resourceCulture);
            }
        }

        internal static string Pharmacopoeia_None_A {
            get {
                return ResourceManager.GetString("Pharmacopoeia_None_A", resourceCulture);
            }
        }

        internal static string Pharmacopoeia_None_D {
            get {
                return ResourceManager.GetString("Pharmacopoeia_None_D", resourceCulture);
            }
        }

        internal static string Pharmacopoeia_USP {
            get {
                return ResourceManager.GetString("Pharmacopoeia_USP", resourceCulture);
            }
        }

        internal static string Pharmacopoeia_USP_A {
            get {
                return ResourceManager.GetString("Pharmacopoeia_USP_A", resourceCulture);
            }
        }

        internal static string Pharmacopoeia_USP_D {
            get {
                return ResourceManager.GetString("Pharmacopoeia_USP_D", resourceCulture);
            }
        }

        internal static string PlusSign {
            get {
                return ResourceManager.GetString("PlusSign", resourceCulture);
            }
        }

        internal static string PoundSign {
            get {
                return ResourceManager.GetString("PoundSign", resourceCulture);
            }
        }

        internal static string ProfileMsPeak_ResultAttribute_AccumulationTime {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_AccumulationTime", resourceCulture);
            }
        }

        internal static string ProfileMsPeak_ResultAttribute_AccumulationTime_A {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_AccumulationTime_A", resourceCulture);
            }
        }

        internal static string ProfileMsPeak_ResultAttribute_AccumulationTime_D {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_AccumulationTime_D", resourceCulture);
            }
        }

        internal static string ProfileMsPeak_ResultAttribute_Area {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_Area", resourceCulture);
            }
        }

        internal static string ProfileMsPeak_ResultAttribute_Area_A {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_Area_A", resourceCulture);
            }
        }

        internal static string ProfileMsPeak_ResultAttribute_Area_A1 {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_Area_A1", resourceCulture);
            }
        }

        internal static string ProfileMsPeak_ResultAttribute_Area_D {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_Area_D", resourceCulture);
            }
        }

        internal static string ProfileMsPeak_ResultAttribute_Area_D1 {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_Area_D1", resourceCulture);
            }
        }

        internal static string ProfileMsPeak_ResultAttribute_Area1 {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_Area1", resourceCulture);
            }
        }

        internal static string ProfileMsPeak_ResultAttribute_CalculatedMz_D {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_CalculatedMz_D", resourceCulture);
            }
        }

        internal static string ProfileMsPeak_ResultAttribute_Center2D {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_Center2D", resourceCulture);
            }
        }

        internal static string ProfileMsPeak_ResultAttribute_Center2D_A {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_Center2D_A", resourceCulture);
            }
        }

        internal static string ProfileMsPeak_ResultAttribute_Center2D_D {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_Center2D_D", resourceCulture);
            }
        }

        internal static string ProfileMsPeak_ResultAttribute_CenterX {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_CenterX", resourceCulture);
            }
        }

        internal static string ProfileMsPeak_ResultAttribute_CenterX_A {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_CenterX_A", resourceCulture);
            }
        }

        internal static string ProfileMsPeak_ResultAttribute_CenterX_D {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_CenterX_D", resourceCulture);
            }
        }

        internal static string ProfileMsPeak_ResultAttribute_ChargeState_D {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_ChargeState_D", resourceCulture);
            }
        }

        internal static string ProfileMsPeak_ResultAttribute_CompoundName {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_CompoundName", resourceCulture);
            }
        }

        internal static string ProfileMsPeak_ResultAttribute_CompoundName_A {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_CompoundName_A", resourceCulture);
            }
        }

        internal static string ProfileMsPeak_ResultAttribute_CompoundName_D {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_CompoundName_D", resourceCulture);
            }
        }

        internal static string ProfileMsPeak_ResultAttribute_CompoundNumber {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_CompoundNumber", resourceCulture);
            }
        }

        internal static string ProfileMsPeak_ResultAttribute_CompoundNumber_A {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_CompoundNumber_A", resourceCulture);
            }
        }

        internal static string ProfileMsPeak_ResultAttribute_CompoundNumber_D {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_CompoundNumber_D", resourceCulture);
            }
        }

        internal static string ProfileMsPeak_ResultAttribute_Difference {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_Difference", resourceCulture);
            }
        }

        internal static string ProfileMsPeak_ResultAttribute_Difference_A {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_Difference_A", resourceCulture);
            }
        }

        internal static string ProfileMsPeak_ResultAttribute_Difference_D {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_Difference_D", resourceCulture);
            }
        }
    }
}
