namespace Agilent.MassSpectrometry.DataAnalysis {
    internal partial class Resources {
        
        internal static string PSetExtractSpectrum_QuadEMV {
            get {
                return ResourceManager.GetString("PSetExtractSpectrum_QuadEMV", resourceCulture);
            }
        }
        
        internal static string PSetExtractSpectrum_ScanRange {
            get {
                return ResourceManager.GetString("PSetExtractSpectrum_ScanRange", resourceCulture);
            }
        }
        
        internal static string PSetExtractSpectrum_SpectrumType {
            get {
                return ResourceManager.GetString("PSetExtractSpectrum_SpectrumType", resourceCulture);
            }
        }
        
        internal static string PSetExtractSpectrum_UVDeviceName {
            get {
                return ResourceManager.GetString("PSetExtractSpectrum_UVDeviceName", resourceCulture);
            }
        }
        
        internal static string PSetExtractSpectrumIcp_YDataValueType {
            get {
                return ResourceManager.GetString("PSetExtractSpectrumIcp_YDataValueType", resourceCulture);
            }
        }
        
        internal static string PSetFilePathName_Validation {
            get {
                return ResourceManager.GetString("PSetFilePathName_Validation", resourceCulture);
            }
        }
        
        internal static string PSetFileSaveOptions_PSetFileSaveOptions {
            get {
                return ResourceManager.GetString("PSetFileSaveOptions_PSetFileSaveOptions", resourceCulture);
            }
        }
        
        internal static string PSetFileSaveOptions_SaveCompleteResults {
            get {
                return ResourceManager.GetString("PSetFileSaveOptions_SaveCompleteResults", resourceCulture);
            }
        }
        
        internal static string PSetFindCpdAutoMSMS_EICSingleMzExpansion {
            get {
                return ResourceManager.GetString("PSetFindCpdAutoMSMS_EICSingleMzExpansion", resourceCulture);
            }
        }
        
        internal static string PSetFindCpdAutoMSMS_ExceptTIC {
            get {
                return ResourceManager.GetString("PSetFindCpdAutoMSMS_ExceptTIC", resourceCulture);
            }
        }
        
        internal static string PSetFindCpdAutoMSMS_ExtractECC {
            get {
                return ResourceManager.GetString("PSetFindCpdAutoMSMS_ExtractECC", resourceCulture);
            }
        }
        
        internal static string PSetFindCpdAutoMSMS_ExtractEIC {
            get {
                return ResourceManager.GetString("PSetFindCpdAutoMSMS_ExtractEIC", resourceCulture);
            }
        }
        
        internal static string PSetFindCpdAutoMSMS_ExtractMS {
            get {
                return ResourceManager.GetString("PSetFindCpdAutoMSMS_ExtractMS", resourceCulture);
            }
        }
        
        internal static string PSetFindCpdAutoMSMS_ExtractMSMS {
            get {
                return ResourceManager.GetString("PSetFindCpdAutoMSMS_ExtractMSMS", resourceCulture);
            }
        }
        
        internal static string PSetFindCpdAutoMSMS_LimitToLargest {
            get {
                return ResourceManager.GetString("PSetFindCpdAutoMSMS_LimitToLargest", resourceCulture);
            }
        }
        
        internal static string PSetFindCpdAutoMSMS_MassMatchTolerance {
            get {
                return ResourceManager.GetString("PSetFindCpdAutoMSMS_MassMatchTolerance", resourceCulture);
            }
        }
        
        internal static string PSetFindCpdAutoMSMS_MaxNumberCpds {
            get {
                return ResourceManager.GetString("PSetFindCpdAutoMSMS_MaxNumberCpds", resourceCulture);
            }
        }
        
        internal static string PSetFindCpdAutoMSMS_MSBackgroundSubtraction {
            get {
                return ResourceManager.GetString("PSetFindCpdAutoMSMS_MSBackgroundSubtraction", resourceCulture);
            }
        }
        
        internal static string PSetFindCpdAutoMSMS_NegativeMSMSTICThreshold {
            get {
                return ResourceManager.GetString("PSetFindCpdAutoMSMS_NegativeMSMSTICThreshold", resourceCulture);
            }
        }
        
        internal static string PSetFindCpdAutoMSMS_OmitBackgroundCpds {
            get {
                return ResourceManager.GetString("PSetFindCpdAutoMSMS_OmitBackgroundCpds", resourceCulture);
            }
        }
        
        internal static string PSetFindCpdAutoMSMS_PositiveMSMSTICThreshold {
            get {
                return ResourceManager.GetString("PSetFindCpdAutoMSMS_PositiveMSMSTICThreshold", resourceCulture);
            }
        }
        
        internal static string PSetFindCpdAutoMSMS_RetentionTimeWindow {
            get {
                return ResourceManager.GetString("PSetFindCpdAutoMSMS_RetentionTimeWindow", resourceCulture);
            }
        }
        
        internal static string PSetFindCpdsAutoMsMs_FragmentMass {
            get {
                return ResourceManager.GetString("PSetFindCpdsAutoMsMs_FragmentMass", resourceCulture);
            }
        }
        
        internal static string PSetFindCpdsAutoMsMs_FragmentMassNotEmpty {
            get {
                return ResourceManager.GetString("PSetFindCpdsAutoMsMs_FragmentMassNotEmpty", resourceCulture);
            }
        }
        
        internal static string PSetFindCpdsAutoMsMs_MassFilter {
            get {
                return ResourceManager.GetString("PSetFindCpdsAutoMsMs_MassFilter", resourceCulture);
            }
        }
        
        internal static string PSetFindCpdsAutoMsMs_MatchAllFragments {
            get {
                return ResourceManager.GetString("PSetFindCpdsAutoMsMs_MatchAllFragments", resourceCulture);
            }
        }
        
        internal static string PSetFindCpdsAutoMsMs_NeutralLosesNotEmpty {
            get {
                return ResourceManager.GetString("PSetFindCpdsAutoMsMs_NeutralLosesNotEmpty", resourceCulture);
            }
        }
        
        internal static string PSetFindCpdsAutoMsMs_NeutralLoss {
            get {
                return ResourceManager.GetString("PSetFindCpdsAutoMsMs_NeutralLoss", resourceCulture);
            }
        }
        
        internal static string PSetFindCpdsAutoMsMs_SingleMzExpansionMode {
            get {
                return ResourceManager.GetString("PSetFindCpdsAutoMsMs_SingleMzExpansionMode", resourceCulture);
            }
        }
        
        internal static string PSetFindCpdsAutoMsMs_UseFragmentMass {
            get {
                return ResourceManager.GetString("PSetFindCpdsAutoMsMs_UseFragmentMass", resourceCulture);
            }
        }
        
        internal static string PSetFindCpdsTargetedMSMS_ExtractMSMSChrom {
            get {
                return ResourceManager.GetString("PSetFindCpdsTargetedMSMS_ExtractMSMSChrom", resourceCulture);
            }
        }
        
        internal static string PSetFindCpdsTargetedMSMS_ExtractMSMSSpec {
            get {
                return ResourceManager.GetString("PSetFindCpdsTargetedMSMS_ExtractMSMSSpec", resourceCulture);
            }
        }
        
        internal static string PSetFindCpdsTargetedMsMs_ExtractMsMsSpectrumPerCE {
            get {
                return ResourceManager.GetString("PSetFindCpdsTargetedMsMs_ExtractMsMsSpectrumPerCE", resourceCulture);
            }
        }
        
        internal static string PSetFindCpdsTargetedMSMS_ExtractMSSpec {
            get {
                return ResourceManager.GetString("PSetFindCpdsTargetedMSMS_ExtractMSSpec", resourceCulture);
            }
        }
        
        internal static string PSetFindCpdsTargetedMsMs_GenerateLibrarySpectra {
            get {
                return ResourceManager.GetString("PSetFindCpdsTargetedMsMs_GenerateLibrarySpectra", resourceCulture);
            }
        }
        
        internal static string PSetFindCpdsTargetedMSMS_LimitToLargest {
            get {
                return ResourceManager.GetString("PSetFindCpdsTargetedMSMS_LimitToLargest", resourceCulture);
            }
        }
        
        internal static string PSetFindCpdsTargetedMSMS_MaxChromPeakWidth {
            get {
                return ResourceManager.GetString("PSetFindCpdsTargetedMSMS_MaxChromPeakWidth", resourceCulture);
            }
        }
        
        internal static string PSetFindCpdsTargetedMSMS_MaxCpds {
            get {
                return ResourceManager.GetString("PSetFindCpdsTargetedMSMS_MaxCpds", resourceCulture);
            }
        }
        
        internal static string PSetFormulaCalculator_AbundanceScoreWeight {
            get {
                return ResourceManager.GetString("PSetFormulaCalculator_AbundanceScoreWeight", resourceCulture);
            }
        }
        
        internal static string PSetFormulaCalculator_ElementLimits {
            get {
                return ResourceManager.GetString("PSetFormulaCalculator_ElementLimits", resourceCulture);
            }
        }
        
        internal static string PSetFormulaCalculator_FormulaCalculator {
            get {
                return ResourceManager.GetString("PSetFormulaCalculator_FormulaCalculator", resourceCulture);
            }
        }
        
        internal static string PSetFormulaCalculator_FormulaGenerationRules {
            get {
                return ResourceManager.GetString("PSetFormulaCalculator_FormulaGenerationRules", resourceCulture);
            }
        }
        
        internal static string PSetFormulaCalculator_GroupHits {
            get {
                return ResourceManager.GetString("PSetFormulaCalculator_GroupHits", resourceCulture);
            }
        }
        
        internal static string PSetFormulaCalculator_IsotopeAbundance {
            get {
                return ResourceManager.GetString("PSetFormulaCalculator_IsotopeAbundance", resourceCulture);
            }
        }
        
        internal static string PSetFormulaCalculator_MassScoreWeight {
            get {
                return ResourceManager.GetString("PSetFormulaCalculator_MassScoreWeight", resourceCulture);
            }
        }
        
        internal static string PSetFormulaCalculator_MaxHits {
            get {
                return ResourceManager.GetString("PSetFormulaCalculator_MaxHits", resourceCulture);
            }
        }
        
        internal static string PSetFormulaCalculator_MaxMassError {
            get {
                return ResourceManager.GetString("PSetFormulaCalculator_MaxMassError", resourceCulture);
            }
        }
        
        internal static string PSetFormulaCalculator_MaxMSMassError {
            get {
                return ResourceManager.GetString("PSetFormulaCalculator_MaxMSMassError", resourceCulture);
            }
        }
        
        internal static string PSetFormulaCalculator_MaxNeutralMass {
            get {
                return ResourceManager.GetString("PSetFormulaCalculator_MaxNeutralMass", resourceCulture);
            }
        }
        
        internal static string PSetFormulaCalculator_MinDBE_Must_Be_Less_MaxDBE {
            get {
                return ResourceManager.GetString("PSetFormulaCalculator_MinDBE_Must_Be_Less_MaxDBE", resourceCulture);
            }
        }
        
        internal static string PSetFormulaCalculator_MinimumOverallScore {
            get {
                return ResourceManager.GetString("PSetFormulaCalculator_MinimumOverallScore", resourceCulture);
            }
        }
        
        internal static string PSetFormulaCalculator_MinimumScore {
            get {
                return ResourceManager.GetString("PSetFormulaCalculator_MinimumScore", resourceCulture);
            }
        }
        
        internal static string PSetFormulaCalculator_MSMassCoeff_MDa {
            get {
                return ResourceManager.GetString("PSetFormulaCalculator_MSMassCoeff_MDa", resourceCulture);
            }
        }
        
        internal static string PSetFormulaCalculator_MSMassCoeff_Ppm {
            get {
                return ResourceManager.GetString("PSetFormulaCalculator_MSMassCoeff_Ppm", resourceCulture);
            }
        }
        
        internal static string PSetFormulaCalculator_MSMSMassCoeff_MDa {
            get {
                return ResourceManager.GetString("PSetFormulaCalculator_MSMSMassCoeff_MDa", resourceCulture);
            }
        }
        
        internal static string PSetFormulaCalculator_MSMSMassCoeff_Ppm {
            get {
                return ResourceManager.GetString("PSetFormulaCalculator_MSMSMassCoeff_Ppm", resourceCulture);
            }
        }
        
        internal static string PSetFormulaCalculator_MSNitrogenRule {
            get {
                return ResourceManager.GetString("PSetFormulaCalculator_MSNitrogenRule", resourceCulture);
            }
        }
        
        internal static string PSetFormulaCalculator_MzErrorUnits {
            get {
                return ResourceManager.GetString("PSetFormulaCalculator_MzErrorUnits", resourceCulture);
            }
        }
        
        internal static string PSetFormulaCalculator_NegativeIons {
            get {
                return ResourceManager.GetString("PSetFormulaCalculator_NegativeIons", resourceCulture);
            }
        }
        
        internal static string PSetFormulaCalculator_PositiveIons {
            get {
                return ResourceManager.GetString("PSetFormulaCalculator_PositiveIons", resourceCulture);
            }
        }
        
        internal static string PSetFormulaCalculator_RequireDBEFrom {
            get {
                return ResourceManager.GetString("PSetFormulaCalculator_RequireDBEFrom", resourceCulture);
            }
        }
        
        internal static string PSetFormulaCalculator_SpacingScoreWeight {
            get {
                return ResourceManager.GetString("PSetFormulaCalculator_SpacingScoreWeight", resourceCulture);
            }
        }
        
        internal static string PSetFormulaCalculator_TargetFormula {
            get {
                return ResourceManager.GetString("PSetFormulaCalculator_TargetFormula", resourceCulture);
            }
        }
        
        internal static string PSetFormulaCalculator_TargetFormulaInResults {
            get {
                return ResourceManager.GetString("PSetFormulaCalculator_TargetFormulaInResults", resourceCulture);
            }
        }
        
        internal static string PSetFormulaCalculator_ValidationMessage_1 {
            get {
                return ResourceManager.GetString("PSetFormulaCalculator_ValidationMessage_1", resourceCulture);
            }
        }
        
        internal static string PSetFragIonConfirmation_CoelutionScore {
            get {
                return ResourceManager.GetString("PSetFragIonConfirmation_CoelutionScore", resourceCulture);
            }
        }
        
        internal static string PSetFragIonConfirmation_ExtractFragIons {
            get {
                return ResourceManager.GetString("PSetFragIonConfirmation_ExtractFragIons", resourceCulture);
            }
        }
        
        internal static string PSetFragIonConfirmation_InvalidNumConfirmIons {
            get {
                return ResourceManager.GetString("PSetFragIonConfirmation_InvalidNumConfirmIons", resourceCulture);
            }
        }
        
        internal static string PSetFragIonConfirmation_IonSourceLibrary {
            get {
                return ResourceManager.GetString("PSetFragIonConfirmation_IonSourceLibrary", resourceCulture);
            }
        }
        
        internal static string PSetFragIonConfirmation_LowEnergy {
            get {
                return ResourceManager.GetString("PSetFragIonConfirmation_LowEnergy", resourceCulture);
            }
        }
        
        internal static string PSetFragIonConfirmation_MolecularIsOptional {
            get {
                return ResourceManager.GetString("PSetFragIonConfirmation_MolecularIsOptional", resourceCulture);
            }
        }
        
        internal static string PSetFragIonConfirmation_NumOfConfirmedFrag {
            get {
                return ResourceManager.GetString("PSetFragIonConfirmation_NumOfConfirmedFrag", resourceCulture);
            }
        }
        
        internal static string PSetFragIonConfirmation_NumOfIonsFromLibrary {
            get {
                return ResourceManager.GetString("PSetFragIonConfirmation_NumOfIonsFromLibrary", resourceCulture);
            }
        }
        
        internal static string PSetFragIonConfirmation_NumOfIonsFromSpectrum {
            get {
                return ResourceManager.GetString("PSetFragIonConfirmation_NumOfIonsFromSpectrum", resourceCulture);
            }
        }
        
        internal static string PSetFragIonConfirmation_PercentOfConfirmedFrag {
            get {
                return ResourceManager.GetString("PSetFragIonConfirmation_PercentOfConfirmedFrag", resourceCulture);
            }
        }
        
        internal static string PSetFragIonConfirmation_RTDifference {
            get {
                return ResourceManager.GetString("PSetFragIonConfirmation_RTDifference", resourceCulture);
            }
        }
        
        internal static string PSetFragIonConfirmation_SNRatio {
            get {
                return ResourceManager.GetString("PSetFragIonConfirmation_SNRatio", resourceCulture);
            }
        }
        
        internal static string PSetGenieIntegratorSettings_AreaReject {
            get {
                return ResourceManager.GetString("PSetGenieIntegratorSettings_AreaReject", resourceCulture);
            }
        }
        
        internal static string PSetGenieIntegratorSettings_PeakWidth {
            get {
                return ResourceManager.GetString("PSetGenieIntegratorSettings_PeakWidth", resourceCulture);
            }
        }
        
        internal static string PSetGenieIntegratorSettings_ShoulderDetection {
            get {
                return ResourceManager.GetString("PSetGenieIntegratorSettings_ShoulderDetection", resourceCulture);
            }
        }
        
        internal static string PSetGenieIntegratorSettings_Threshold {
            get {
                return ResourceManager.GetString("PSetGenieIntegratorSettings_Threshold", resourceCulture);
            }
        }
        
        internal static string PSetGenieIntegratorSettings_UseDataScaleFactor {
            get {
                return ResourceManager.GetString("PSetGenieIntegratorSettings_UseDataScaleFactor", resourceCulture);
            }
        }
        
        internal static string PSetGlycanTag_CustomTags {
            get {
                return ResourceManager.GetString("PSetGlycanTag_CustomTags", resourceCulture);
            }
        }
        
        internal static string PSetGlycanTag_Kind {
            get {
                return ResourceManager.GetString("PSetGlycanTag_Kind", resourceCulture);
            }
        }
        
        internal static string PSetGlycanTag_SelectedCustomTag {
            get {
                return ResourceManager.GetString("PSetGlycanTag_SelectedCustomTag", resourceCulture);
            }
        }
        
        internal static string PSetGlycanTags_InvalidCustomTag {
            get {
                return ResourceManager.GetString("PSetGlycanTags_InvalidCustomTag", resourceCulture);
            }
        }
        
        internal static string PSetIdentityScoring_AbundanceScoreWeight {
            get {
                return ResourceManager.GetString("PSetIdentityScoring_AbundanceScoreWeight", resourceCulture);
            }
        }
        
        internal static string PSetIdentityScoring_DisplayName {
            get {
                return ResourceManager.GetString("PSetIdentityScoring_DisplayName", resourceCulture);
            }
        }
        
        internal static string PSetIdentityScoring_MassScoreWeight {
            get {
                return ResourceManager.GetString("PSetIdentityScoring_MassScoreWeight", resourceCulture);
            }
        }
        
        internal static string PSetIdentityScoring_MsAbundancePct {
            get {
                return ResourceManager.GetString("PSetIdentityScoring_MsAbundancePct", resourceCulture);
            }
        }
        
        internal static string PSetIdentityScoring_MsMassCoeffMDa {
            get {
                return ResourceManager.GetString("PSetIdentityScoring_MsMassCoeffMDa", resourceCulture);
            }
        }
        
        internal static string PSetIdentityScoring_MsMassCoeffPpm {
            get {
                return ResourceManager.GetString("PSetIdentityScoring_MsMassCoeffPpm", resourceCulture);
            }
        }
        
        internal static string PSetIdentityScoring_MsMsMassCoeffMDa {
            get {
                return ResourceManager.GetString("PSetIdentityScoring_MsMsMassCoeffMDa", resourceCulture);
            }
        }
        
        internal static string PSetIdentityScoring_MsMsMassCoeffPpm {
            get {
                return ResourceManager.GetString("PSetIdentityScoring_MsMsMassCoeffPpm", resourceCulture);
            }
        }
        
        internal static string PSetIdentityScoring_MsMsScoreWeight {
            get {
                return ResourceManager.GetString("PSetIdentityScoring_MsMsScoreWeight", resourceCulture);
            }
        }
        
        internal static string PSetIdentityScoring_Rentention_Time_Error {
            get {
                return ResourceManager.GetString("PSetIdentityScoring_Rentention_Time_Error", resourceCulture);
            }
        }
        
        internal static string PSetIdentityScoring_RetentionScoreWeight {
            get {
                return ResourceManager.GetString("PSetIdentityScoring_RetentionScoreWeight", resourceCulture);
            }
        }
        
        internal static string PSetIdentityScoring_RtScoreWeight {
            get {
                return ResourceManager.GetString("PSetIdentityScoring_RtScoreWeight", resourceCulture);
            }
        }
        
        internal static string PSetIdentityScoring_RtSigmaMin {
            get {
                return ResourceManager.GetString("PSetIdentityScoring_RtSigmaMin", resourceCulture);
            }
        }
        
        internal static string PSetIdentityScoring_SpacingScoreWeight {
            get {
                return ResourceManager.GetString("PSetIdentityScoring_SpacingScoreWeight", resourceCulture);
            }
        }
        
        internal static string PSetIntegratorSelection_IntegratorSelection {
            get {
                return ResourceManager.GetString("PSetIntegratorSelection_IntegratorSelection", resourceCulture);
            }
        }
        
        internal static string PSetIntermediateReportData_InterDataLocation {
            get {
                return ResourceManager.GetString("PSetIntermediateReportData_InterDataLocation", resourceCulture);
            }
        }
        
        internal static string PSetIntermediateReportData_KeepInterReportDirectories {
            get {
                return ResourceManager.GetString("PSetIntermediateReportData_KeepInterReportDirectories", resourceCulture);
            }
        }
        
        internal static string PSetIntermediateReportData_Message_1 {
            get {
                return ResourceManager.GetString("PSetIntermediateReportData_Message_1", resourceCulture);
            }
        }
        
        internal static string PSetLabelConfiguration_CpdNumberDisplay {
            get {
                return ResourceManager.GetString("PSetLabelConfiguration_CpdNumberDisplay", resourceCulture);
            }
        }
        
        internal static string PSetLabelConfiguration_Selected {
            get {
                return ResourceManager.GetString("PSetLabelConfiguration_Selected", resourceCulture);
            }
        }
        
        internal static string PSetLastCalibrationInfo_Tolerance {
            get {
                return ResourceManager.GetString("PSetLastCalibrationInfo_Tolerance", resourceCulture);
            }
        }
        
        internal static string PSetLineDefinitions_FontSize {
            get {
                return ResourceManager.GetString("PSetLineDefinitions_FontSize", resourceCulture);
            }
        }
        
        internal static string PSetLineDefinitions_FontStyle {
            get {
                return ResourceManager.GetString("PSetLineDefinitions_FontStyle", resourceCulture);
            }
        }
        
        internal static string PSetLineDefinitions_PlotLines {
            get {
                return ResourceManager.GetString("PSetLineDefinitions_PlotLines", resourceCulture);
            }
        }
        
        internal static string PSetManualIDResult_CasId {
            get {
                return ResourceManager.GetString("PSetManualIDResult_CasId", resourceCulture);
            }
        }
        
        internal static string PSetManualIDResult_Charge {
            get {
                return ResourceManager.GetString("PSetManualIDResult_Charge", resourceCulture);
            }
        }
        
        internal static string PSetManualIDResult_ChargeState {
            get {
                return ResourceManager.GetString("PSetManualIDResult_ChargeState", resourceCulture);
            }
        }
        
        internal static string PSetManualIDResult_CompoundName {
            get {
                return ResourceManager.GetString("PSetManualIDResult_CompoundName", resourceCulture);
            }
        }
        
        internal static string PSetManualIDResult_EmptyValidation {
            get {
                return ResourceManager.GetString("PSetManualIDResult_EmptyValidation", resourceCulture);
            }
        }
        
        internal static string PSetManualIDResult_HmpId {
            get {
                return ResourceManager.GetString("PSetManualIDResult_HmpId", resourceCulture);
            }
        }
        
        internal static string PSetManualIDResult_InEditMode {
            get {
                return ResourceManager.GetString("PSetManualIDResult_InEditMode", resourceCulture);
            }
        }
        
        internal static string PSetManualIDResult_IonSpecies {
            get {
                return ResourceManager.GetString("PSetManualIDResult_IonSpecies", resourceCulture);
            }
        }
        
        internal static string PSetManualIDResult_KeggId {
            get {
                return ResourceManager.GetString("PSetManualIDResult_KeggId", resourceCulture);
            }
        }
        
        internal static string PSetManualIDResult_LipidId {
            get {
                return ResourceManager.GetString("PSetManualIDResult_LipidId", resourceCulture);
            }
        }
        
        internal static string PSetManualIDResult_MolecularFormula {
            get {
                return ResourceManager.GetString("PSetManualIDResult_MolecularFormula", resourceCulture);
            }
        }
        
        internal static string PSetManualIDResult_Notes {
            get {
                return ResourceManager.GetString("PSetManualIDResult_Notes", resourceCulture);
            }
        }
        
        internal static string PSetManualIDResult_Structure {
            get {
                return ResourceManager.GetString("PSetManualIDResult_Structure", resourceCulture);
            }
        }
        
        internal static string PSetManualIDResult_SwissProtId {
            get {
                return ResourceManager.GetString("PSetManualIDResult_SwissProtId", resourceCulture);
            }
        }
        
        internal static string PSetManualIDResult_ValidateFormulaMessage {
            get {
                return ResourceManager.GetString("PSetManualIDResult_ValidateFormulaMessage", resourceCulture);
            }
        }
        
        internal static string PSetMassCalculator_MassCalculator {
            get {
                return ResourceManager.GetString("PSetMassCalculator_MassCalculator", resourceCulture);
            }
        }
        
        internal static string PSetMassCalculator_ValidationMessage_1 {
            get {
                return ResourceManager.GetString("PSetMassCalculator_ValidationMessage_1", resourceCulture);
            }
        }
        
        internal static string PSetMassDefectFilter_KeyConstantDefect {
            get {
                return ResourceManager.GetString("PSetMassDefectFilter_KeyConstantDefect", resourceCulture);
            }
        }
        
        internal static string PSetMassDefectFilter_KeyDefectDenominator {
            get {
                return ResourceManager.GetString("PSetMassDefectFilter_KeyDefectDenominator", resourceCulture);
            }
        }
        
        internal static string PSetMassDefectFilter_KeyDefectIntercept {
            get {
                return ResourceManager.GetString("PSetMassDefectFilter_KeyDefectIntercept", resourceCulture);
            }
        }
        
        internal static string PSetMassDefectFilter_KeyDefectSlope {
            get {
                return ResourceManager.GetString("PSetMassDefectFilter_KeyDefectSlope", resourceCulture);
            }
        }
        
        internal static string PSetMassDefectFilter_KeyEnableFilter {
            get {
                return ResourceManager.GetString("PSetMassDefectFilter_KeyEnableFilter", resourceCulture);
            }
        }
        
        internal static string PSetMassDefectFilter_KeyToleranceDenominator {
            get {
                return ResourceManager.GetString("PSetMassDefectFilter_KeyToleranceDenominator", resourceCulture);
            }
        }
        
        internal static string PSetMassDefectFilter_KeyToleranceNegative {
            get {
                return ResourceManager.GetString("PSetMassDefectFilter_KeyToleranceNegative", resourceCulture);
            }
        }
        
        internal static string PSetMassDefectFilter_KeyTolerancePositive {
            get {
                return ResourceManager.GetString("PSetMassDefectFilter_KeyTolerancePositive", resourceCulture);
            }
        }
        
        internal static string PSetMassDefectFilter_KeyToleranceSlope {
            get {
                return ResourceManager.GetString("PSetMassDefectFilter_KeyToleranceSlope", resourceCulture);
            }
        }
        
        internal static string PSetMassDefectFilter_KeyToleranceType {
            get {
                return ResourceManager.GetString("PSetMassDefectFilter_KeyToleranceType", resourceCulture);
            }
        }
        
        internal static string PSetMassHunterProcessing_AssumePeptidicID {
            get {
                return ResourceManager.GetString("PSetMassHunterProcessing_AssumePeptidicID", resourceCulture);
            }
        }
        
        internal static string PSetMassHunterProcessing_AsymWidthHigh {
            get {
                return ResourceManager.GetString("PSetMassHunterProcessing_AsymWidthHigh", resourceCulture);
            }
        }
        
        internal static string PSetMassHunterProcessing_AsymWidthLow {
            get {
                return ResourceManager.GetString("PSetMassHunterProcessing_AsymWidthLow", resourceCulture);
            }
        }
        
        internal static string PSetMassHunterProcessing_AverageMSMSspecforCE {
            get {
                return ResourceManager.GetString("PSetMassHunterProcessing_AverageMSMSspecforCE", resourceCulture);
            }
        }
        
        internal static string PSetMassHunterProcessing_Background {
            get {
                return ResourceManager.GetString("PSetMassHunterProcessing_Background", resourceCulture);
            }
        }
        
        internal static string PSetMassHunterProcessing_ClipExtractedRawSpec {
            get {
                return ResourceManager.GetString("PSetMassHunterProcessing_ClipExtractedRawSpec", resourceCulture);
            }
        }
        
        internal static string PSetMassHunterProcessing_DeisotopeSpec {
            get {
                return ResourceManager.GetString("PSetMassHunterProcessing_DeisotopeSpec", resourceCulture);
            }
        }
        
        internal static string PSetMassHunterProcessing_DisplayLargest {
            get {
                return ResourceManager.GetString("PSetMassHunterProcessing_DisplayLargest", resourceCulture);
            }
        }
        
        internal static string PSetMassHunterProcessing_EicRangeMinimumSpan {
            get {
                return ResourceManager.GetString("PSetMassHunterProcessing_EicRangeMinimumSpan", resourceCulture);
            }
        }
        
        internal static string PSetMassHunterProcessing_EicRangeWidthMultipler {
            get {
                return ResourceManager.GetString("PSetMassHunterProcessing_EicRangeWidthMultipler", resourceCulture);
            }
        }
        
        internal static string PSetMassHunterProcessing_ExrtactMSMSSpectrum {
            get {
                return ResourceManager.GetString("PSetMassHunterProcessing_ExrtactMSMSSpectrum", resourceCulture);
            }
        }
        
        internal static string PSetMassHunterProcessing_ExtractECC {
            get {
                return ResourceManager.GetString("PSetMassHunterProcessing_ExtractECC", resourceCulture);
            }
        }
        
        internal static string PSetMassHunterProcessing_ExtractEIC {
            get {
                return ResourceManager.GetString("PSetMassHunterProcessing_ExtractEIC", resourceCulture);
            }
        }
        
        internal static string PSetMassHunterProcessing_ExtractMFESpec {
            get {
                return ResourceManager.GetString("PSetMassHunterProcessing_ExtractMFESpec", resourceCulture);
            }
        }
        
        internal static string PSetMassHunterProcessing_IncludeRepresentativeRawSpec {
            get {
                return ResourceManager.GetString("PSetMassHunterProcessing_IncludeRepresentativeRawSpec", resourceCulture);
            }
        }
        
        internal static string PSetMassHunterProcessing_Length {
            get {
                return ResourceManager.GetString("PSetMassHunterProcessing_Length", resourceCulture);
            }
        }
        
        internal static string PSetMassHunterProcessing_MaxChargeStateToAssign {
            get {
                return ResourceManager.GetString("PSetMassHunterProcessing_MaxChargeStateToAssign", resourceCulture);
            }
        }
        
        internal static string PSetMassHunterProcessing_MaxPeaksPerSpec {
            get {
                return ResourceManager.GetString("PSetMassHunterProcessing_MaxPeaksPerSpec", resourceCulture);
            }
        }
        
        internal static string PSetMassHunterProcessing_MaxSpikeWidth {
            get {
                return ResourceManager.GetString("PSetMassHunterProcessing_MaxSpikeWidth", resourceCulture);
            }
        }
        
        internal static string PSetMassHunterProcessing_Min {
            get {
                return ResourceManager.GetString("PSetMassHunterProcessing_Min", resourceCulture);
            }
        }
        
        internal static string PSetMassHunterProcessing_MinPeakWidth {
            get {
                return ResourceManager.GetString("PSetMassHunterProcessing_MinPeakWidth", resourceCulture);
            }
        }
        
        internal static string PSetMassHunterProcessing_MSMSSingleMzExpansionMode {
            get {
                return ResourceManager.GetString("PSetMassHunterProcessing_MSMSSingleMzExpansionMode", resourceCulture);
            }
        }
        
        internal static string PSetMassHunterProcessing_MzRange {
            get {
                return ResourceManager.GetString("PSetMassHunterProcessing_MzRange", resourceCulture);
            }
        }
        
        internal static string PSetMassHunterProcessing_NegativeIons {
            get {
                return ResourceManager.GetString("PSetMassHunterProcessing_NegativeIons", resourceCulture);
            }
        }
    }
}
