namespace Agilent.MassSpectrometry.DataAnalysis
{
    internal partial class Resources {
        
        internal static string ProfileMsPeak_ResultAttribute_EndX {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_EndX", resourceCulture);
            }
        }
        
        internal static string ProfileMsPeak_ResultAttribute_EndX_A {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_EndX_A", resourceCulture);
            }
        }
        
        internal static string ProfileMsPeak_ResultAttribute_EndX_A1 {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_EndX_A1", resourceCulture);
            }
        }
        
        internal static string ProfileMsPeak_ResultAttribute_EndX_D {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_EndX_D", resourceCulture);
            }
        }
        
        internal static string ProfileMsPeak_ResultAttribute_EndX_D1 {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_EndX_D1", resourceCulture);
            }
        }
        
        internal static string ProfileMsPeak_ResultAttribute_EndX1 {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_EndX1", resourceCulture);
            }
        }
        
        internal static string ProfileMsPeak_ResultAttribute_EndY {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_EndY", resourceCulture);
            }
        }
        
        internal static string ProfileMsPeak_ResultAttribute_EndY_A {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_EndY_A", resourceCulture);
            }
        }
        
        internal static string ProfileMsPeak_ResultAttribute_EndY_D {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_EndY_D", resourceCulture);
            }
        }
        
        internal static string ProfileMsPeak_ResultAttribute_GeneratedFormulaIonSpecies {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_GeneratedFormulaIonSpecies", resourceCulture);
            }
        }
        
        internal static string ProfileMsPeak_ResultAttribute_GeneratedFormulaIonSpecies_A {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_GeneratedFormulaIonSpecies_A", resourceCulture);
            }
        }
        
        internal static string ProfileMsPeak_ResultAttribute_GeneratedFormulaIonSpecies_D {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_GeneratedFormulaIonSpecies_D", resourceCulture);
            }
        }
        
        internal static string ProfileMsPeak_ResultAttribute_GeneratedMolecularFormula {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_GeneratedMolecularFormula", resourceCulture);
            }
        }
        
        internal static string ProfileMsPeak_ResultAttribute_GeneratedMolecularFormula_A {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_GeneratedMolecularFormula_A", resourceCulture);
            }
        }
        
        internal static string ProfileMsPeak_ResultAttribute_GeneratedMolecularFormula_D {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_GeneratedMolecularFormula_D", resourceCulture);
            }
        }
        
        internal static string ProfileMsPeak_ResultAttribute_Height {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_Height", resourceCulture);
            }
        }
        
        internal static string ProfileMsPeak_ResultAttribute_Height_A {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_Height_A", resourceCulture);
            }
        }
        
        internal static string ProfileMsPeak_ResultAttribute_Height_D {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_Height_D", resourceCulture);
            }
        }
        
        internal static string ProfileMsPeak_ResultAttribute_HeightPercent {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_HeightPercent", resourceCulture);
            }
        }
        
        internal static string ProfileMsPeak_ResultAttribute_HeightPercent_A {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_HeightPercent_A", resourceCulture);
            }
        }
        
        internal static string ProfileMsPeak_ResultAttribute_HeightPercent_D {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_HeightPercent_D", resourceCulture);
            }
        }
        
        internal static string ProfileMsPeak_ResultAttribute_IonDetectorMode {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_IonDetectorMode", resourceCulture);
            }
        }
        
        internal static string ProfileMsPeak_ResultAttribute_IonDetectorMode_A {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_IonDetectorMode_A", resourceCulture);
            }
        }
        
        internal static string ProfileMsPeak_ResultAttribute_IonDetectorMode_D {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_IonDetectorMode_D", resourceCulture);
            }
        }
        
        internal static string ProfileMsPeak_ResultAttribute_IonSpecies_D {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_IonSpecies_D", resourceCulture);
            }
        }
        
        internal static string ProfileMsPeak_ResultAttribute_IsotopeCluster {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_IsotopeCluster", resourceCulture);
            }
        }
        
        internal static string ProfileMsPeak_ResultAttribute_IsotopeCluster_A {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_IsotopeCluster_A", resourceCulture);
            }
        }
        
        internal static string ProfileMsPeak_ResultAttribute_IsotopeCluster_D {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_IsotopeCluster_D", resourceCulture);
            }
        }
        
        internal static string ProfileMsPeak_ResultAttribute_LowestIsotopeMz {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_LowestIsotopeMz", resourceCulture);
            }
        }
        
        internal static string ProfileMsPeak_ResultAttribute_LowestIsotopeMz_A {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_LowestIsotopeMz_A", resourceCulture);
            }
        }
        
        internal static string ProfileMsPeak_ResultAttribute_LowestIsotopeMz_D {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_LowestIsotopeMz_D", resourceCulture);
            }
        }
        
        internal static string ProfileMsPeak_ResultAttribute_MaxY {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_MaxY", resourceCulture);
            }
        }
        
        internal static string ProfileMsPeak_ResultAttribute_MaxY_A {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_MaxY_A", resourceCulture);
            }
        }
        
        internal static string ProfileMsPeak_ResultAttribute_MaxY_D {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_MaxY_D", resourceCulture);
            }
        }
        
        internal static string ProfileMsPeak_ResultAttribute_MonoisotopicMz {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_MonoisotopicMz", resourceCulture);
            }
        }
        
        internal static string ProfileMsPeak_ResultAttribute_MonoisotopicMz_A {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_MonoisotopicMz_A", resourceCulture);
            }
        }
        
        internal static string ProfileMsPeak_ResultAttribute_MonoisotopicMz_D {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_MonoisotopicMz_D", resourceCulture);
            }
        }
        
        internal static string ProfileMsPeak_ResultAttribute_None {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_None", resourceCulture);
            }
        }
        
        internal static string ProfileMsPeak_ResultAttribute_NormalizedHeightPct {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_NormalizedHeightPct", resourceCulture);
            }
        }
        
        internal static string ProfileMsPeak_ResultAttribute_NormalizedHeightPct_A {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_NormalizedHeightPct_A", resourceCulture);
            }
        }
        
        internal static string ProfileMsPeak_ResultAttribute_PeakNumber {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_PeakNumber", resourceCulture);
            }
        }
        
        internal static string ProfileMsPeak_ResultAttribute_PeakNumber_A {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_PeakNumber_A", resourceCulture);
            }
        }
        
        internal static string ProfileMsPeak_ResultAttribute_PeakNumber_D {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_PeakNumber_D", resourceCulture);
            }
        }
        
        internal static string ProfileMsPeak_ResultAttribute_ReferenceIonSpecies {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_ReferenceIonSpecies", resourceCulture);
            }
        }
        
        internal static string ProfileMsPeak_ResultAttribute_ReferenceIonSpecies_A {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_ReferenceIonSpecies_A", resourceCulture);
            }
        }
        
        internal static string ProfileMsPeak_ResultAttribute_ReferenceIonSpecies_D {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_ReferenceIonSpecies_D", resourceCulture);
            }
        }
        
        internal static string ProfileMsPeak_ResultAttribute_ReferenceMolecularFormula {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_ReferenceMolecularFormula", resourceCulture);
            }
        }
        
        internal static string ProfileMsPeak_ResultAttribute_ReferenceMolecularFormula_A {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_ReferenceMolecularFormula_A", resourceCulture);
            }
        }
        
        internal static string ProfileMsPeak_ResultAttribute_ReferenceMolecularFormula_D {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_ReferenceMolecularFormula_D", resourceCulture);
            }
        }
        
        internal static string ProfileMsPeak_ResultAttribute_RejectionFlag {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_RejectionFlag", resourceCulture);
            }
        }
        
        internal static string ProfileMsPeak_ResultAttribute_RejectionFlag_A {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_RejectionFlag_A", resourceCulture);
            }
        }
        
        internal static string ProfileMsPeak_ResultAttribute_RejectionFlag_D {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_RejectionFlag_D", resourceCulture);
            }
        }
        
        internal static string ProfileMsPeak_ResultAttribute_RelativeDifference {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_RelativeDifference", resourceCulture);
            }
        }
        
        internal static string ProfileMsPeak_ResultAttribute_RelativeDifference_A {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_RelativeDifference_A", resourceCulture);
            }
        }
        
        internal static string ProfileMsPeak_ResultAttribute_RelativeDifference_D {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_RelativeDifference_D", resourceCulture);
            }
        }
        
        internal static string ProfileMsPeak_ResultAttribute_Resolution {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_Resolution", resourceCulture);
            }
        }
        
        internal static string ProfileMsPeak_ResultAttribute_Resolution_A {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_Resolution_A", resourceCulture);
            }
        }
        
        internal static string ProfileMsPeak_ResultAttribute_Resolution_D {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_Resolution_D", resourceCulture);
            }
        }
        
        internal static string ProfileMsPeak_ResultAttribute_SaturationWarning {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_SaturationWarning", resourceCulture);
            }
        }
        
        internal static string ProfileMsPeak_ResultAttribute_SaturationWarning_A {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_SaturationWarning_A", resourceCulture);
            }
        }
        
        internal static string ProfileMsPeak_ResultAttribute_SaturationWarning_D {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_SaturationWarning_D", resourceCulture);
            }
        }
        
        internal static string ProfileMsPeak_ResultAttribute_StartX {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_StartX", resourceCulture);
            }
        }
        
        internal static string ProfileMsPeak_ResultAttribute_StartX_A {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_StartX_A", resourceCulture);
            }
        }
        
        internal static string ProfileMsPeak_ResultAttribute_StartX_A1 {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_StartX_A1", resourceCulture);
            }
        }
        
        internal static string ProfileMsPeak_ResultAttribute_StartX_D {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_StartX_D", resourceCulture);
            }
        }
        
        internal static string ProfileMsPeak_ResultAttribute_StartX_D1 {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_StartX_D1", resourceCulture);
            }
        }
        
        internal static string ProfileMsPeak_ResultAttribute_StartX1 {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_StartX1", resourceCulture);
            }
        }
        
        internal static string ProfileMsPeak_ResultAttribute_StartY {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_StartY", resourceCulture);
            }
        }
        
        internal static string ProfileMsPeak_ResultAttribute_StartY_A {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_StartY_A", resourceCulture);
            }
        }
        
        internal static string ProfileMsPeak_ResultAttribute_StartY_D {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_StartY_D", resourceCulture);
            }
        }
        
        internal static string ProfileMsPeak_ResultAttribute_SummaryMolecularFormula {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_SummaryMolecularFormula", resourceCulture);
            }
        }
        
        internal static string ProfileMsPeak_ResultAttribute_SummaryMolecularFormula_A {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_SummaryMolecularFormula_A", resourceCulture);
            }
        }
        
        internal static string ProfileMsPeak_ResultAttribute_SummaryMolecularFormula_D {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_SummaryMolecularFormula_D", resourceCulture);
            }
        }
        
        internal static string ProfileMsPeak_ResultAttribute_TargetCpdIonSpecies {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_TargetCpdIonSpecies", resourceCulture);
            }
        }
        
        internal static string ProfileMsPeak_ResultAttribute_TargetCpdIonSpecies_A {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_TargetCpdIonSpecies_A", resourceCulture);
            }
        }
        
        internal static string ProfileMsPeak_ResultAttribute_TargetCpdIonSpecies_D {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_TargetCpdIonSpecies_D", resourceCulture);
            }
        }
        
        internal static string ProfileMsPeak_ResultAttribute_TargetMolecularFormula {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_TargetMolecularFormula", resourceCulture);
            }
        }
        
        internal static string ProfileMsPeak_ResultAttribute_TargetMolecularFormula_A {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_TargetMolecularFormula_A", resourceCulture);
            }
        }
        
        internal static string ProfileMsPeak_ResultAttribute_TargetMolecularFormula_D {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_TargetMolecularFormula_D", resourceCulture);
            }
        }
        
        internal static string ProfileMsPeak_ResultAttribute_Volume {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_Volume", resourceCulture);
            }
        }
        
        internal static string ProfileMsPeak_ResultAttribute_Volume_A {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_Volume_A", resourceCulture);
            }
        }
        
        internal static string ProfileMsPeak_ResultAttribute_Volume_D {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_Volume_D", resourceCulture);
            }
        }
        
        internal static string ProfileMsPeak_ResultAttribute_Width {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_Width", resourceCulture);
            }
        }
        
        internal static string ProfileMsPeak_ResultAttribute_Width_A {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_Width_A", resourceCulture);
            }
        }
        
        internal static string ProfileMsPeak_ResultAttribute_Width_A1 {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_Width_A1", resourceCulture);
            }
        }
        
        internal static string ProfileMsPeak_ResultAttribute_Width_D {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_Width_D", resourceCulture);
            }
        }
        
        internal static string ProfileMsPeak_ResultAttribute_Width_D1 {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_Width_D1", resourceCulture);
            }
        }
        
        internal static string ProfileMsPeak_ResultAttribute_Width1 {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_Width1", resourceCulture);
            }
        }
        
        internal static string ProfileMsPeak_ResultAttribute_Width2D {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_Width2D", resourceCulture);
            }
        }
        
        internal static string ProfileMsPeak_ResultAttribute_Width2D_A {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_Width2D_A", resourceCulture);
            }
        }
        
        internal static string ProfileMsPeak_ResultAttribute_Width2D_D {
            get {
                return ResourceManager.GetString("ProfileMsPeak_ResultAttribute_Width2D_D", resourceCulture);
            }
        }
        
        internal static string Progressing {
            get {
                return ResourceManager.GetString("Progressing", resourceCulture);
            }
        }
        
        internal static string PSetAlgorithmConfiguation_MassErrorCalculation {
            get {
                return ResourceManager.GetString("PSetAlgorithmConfiguation_MassErrorCalculation", resourceCulture);
            }
        }
        
        internal static string PSetAlignmentInfo_Mass {
            get {
                return ResourceManager.GetString("PSetAlignmentInfo_Mass", resourceCulture);
            }
        }
        
        internal static string PSetAlignmentInfo_MaxAllowedRTShift {
            get {
                return ResourceManager.GetString("PSetAlignmentInfo_MaxAllowedRTShift", resourceCulture);
            }
        }
        
        internal static string PSetAlignmentInfo_MinDotProduct {
            get {
                return ResourceManager.GetString("PSetAlignmentInfo_MinDotProduct", resourceCulture);
            }
        }
        
        internal static string PSetAlignmentInfo_PerformAlignment {
            get {
                return ResourceManager.GetString("PSetAlignmentInfo_PerformAlignment", resourceCulture);
            }
        }
        
        internal static string PSetAlignmentInfo_RT {
            get {
                return ResourceManager.GetString("PSetAlignmentInfo_RT", resourceCulture);
            }
        }
        
        internal static string PSetAMDISSettings_AdjacentPeakSub {
            get {
                return ResourceManager.GetString("PSetAMDISSettings_AdjacentPeakSub", resourceCulture);
            }
        }
        
        internal static string PSetAMDISSettings_EICThreshold {
            get {
                return ResourceManager.GetString("PSetAMDISSettings_EICThreshold", resourceCulture);
            }
        }
        
        internal static string PSetAMDISSettings_ExcludeMzs {
            get {
                return ResourceManager.GetString("PSetAMDISSettings_ExcludeMzs", resourceCulture);
            }
        }
        
        internal static string PSetAMDISSettings_ExtractCleanedSpectrum {
            get {
                return ResourceManager.GetString("PSetAMDISSettings_ExtractCleanedSpectrum", resourceCulture);
            }
        }
        
        internal static string PSetAMDISSettings_ExtractECC {
            get {
                return ResourceManager.GetString("PSetAMDISSettings_ExtractECC", resourceCulture);
            }
        }
        
        internal static string PSetAMDISSettings_ExtractEIC {
            get {
                return ResourceManager.GetString("PSetAMDISSettings_ExtractEIC", resourceCulture);
            }
        }
        
        internal static string PSetAMDISSettings_ExtractRawSpectrum {
            get {
                return ResourceManager.GetString("PSetAMDISSettings_ExtractRawSpectrum", resourceCulture);
            }
        }
        
        internal static string PSetAMDISSettings_LeftMZDelta {
            get {
                return ResourceManager.GetString("PSetAMDISSettings_LeftMZDelta", resourceCulture);
            }
        }
        
        internal static string PSetAMDISSettings_ModelShapePercentile {
            get {
                return ResourceManager.GetString("PSetAMDISSettings_ModelShapePercentile", resourceCulture);
            }
        }
        
        internal static string PSetAMDISSettings_MZDeltaUnits {
            get {
                return ResourceManager.GetString("PSetAMDISSettings_MZDeltaUnits", resourceCulture);
            }
        }
        
        internal static string PSetAMDISSettings_RightMZDelta {
            get {
                return ResourceManager.GetString("PSetAMDISSettings_RightMZDelta", resourceCulture);
            }
        }
        
        internal static string PSetAMDISSettings_RTBinSizeGC {
            get {
                return ResourceManager.GetString("PSetAMDISSettings_RTBinSizeGC", resourceCulture);
            }
        }
        
        internal static string PSetAMDISSettings_RTBinSizeLC {
            get {
                return ResourceManager.GetString("PSetAMDISSettings_RTBinSizeLC", resourceCulture);
            }
        }
        
        internal static string PSetAMDISSettings_SNRThreshold {
            get {
                return ResourceManager.GetString("PSetAMDISSettings_SNRThreshold", resourceCulture);
            }
        }
        
        internal static string PSetAMDISSettings_SpectrumPeakThreshold {
            get {
                return ResourceManager.GetString("PSetAMDISSettings_SpectrumPeakThreshold", resourceCulture);
            }
        }
        
        internal static string PSetAMDISSettings_UseLargestPeakShape {
            get {
                return ResourceManager.GetString("PSetAMDISSettings_UseLargestPeakShape", resourceCulture);
            }
        }
        
        internal static string PSetAMDISSettings_WindowSizeFactorGC {
            get {
                return ResourceManager.GetString("PSetAMDISSettings_WindowSizeFactorGC", resourceCulture);
            }
        }
        
        internal static string PSetAMDISSettings_WindowSizeFactorLC {
            get {
                return ResourceManager.GetString("PSetAMDISSettings_WindowSizeFactorLC", resourceCulture);
            }
        }
        
        internal static string PSetAnalysisReportSettings_ShowCpdChrom {
            get {
                return ResourceManager.GetString("PSetAnalysisReportSettings_ShowCpdChrom", resourceCulture);
            }
        }
        
        internal static string PSetAnalysisReportSettings_ShowCpdChromSpec {
            get {
                return ResourceManager.GetString("PSetAnalysisReportSettings_ShowCpdChromSpec", resourceCulture);
            }
        }
        
        internal static string PSetAnalysisReportSettings_ShowCpdSpec {
            get {
                return ResourceManager.GetString("PSetAnalysisReportSettings_ShowCpdSpec", resourceCulture);
            }
        }
        
        internal static string PSetAnalysisReportSettings_ShowDiffSpectrum {
            get {
                return ResourceManager.GetString("PSetAnalysisReportSettings_ShowDiffSpectrum", resourceCulture);
            }
        }
        
        internal static string PSetAnalysisReportSettings_ShowLibrarySpectrum {
            get {
                return ResourceManager.GetString("PSetAnalysisReportSettings_ShowLibrarySpectrum", resourceCulture);
            }
        }
        
        internal static string PSetAnalysisReportSettings_ShowUserChrom {
            get {
                return ResourceManager.GetString("PSetAnalysisReportSettings_ShowUserChrom", resourceCulture);
            }
        }
        
        internal static string PSetAnalysisReportSettings_ShowUserSpec {
            get {
                return ResourceManager.GetString("PSetAnalysisReportSettings_ShowUserSpec", resourceCulture);
            }
        }
        
        internal static string PSetAnalysisReportSettings_SignalToNoiseResults {
            get {
                return ResourceManager.GetString("PSetAnalysisReportSettings_SignalToNoiseResults", resourceCulture);
            }
        }
        
        internal static string PSetAnalysisReportSettings_WithPeakTables {
            get {
                return ResourceManager.GetString("PSetAnalysisReportSettings_WithPeakTables", resourceCulture);
            }
        }
        
        internal static string PSetASRExportOptions_PeakWindow {
            get {
                return ResourceManager.GetString("PSetASRExportOptions_PeakWindow", resourceCulture);
            }
        }
        
        internal static string PSetAvailableReportTemplates_ReportEngine {
            get {
                return ResourceManager.GetString("PSetAvailableReportTemplates_ReportEngine", resourceCulture);
            }
        }
        
        internal static string PSetAvailableReportTemplates_TemplateFolder {
            get {
                return ResourceManager.GetString("PSetAvailableReportTemplates_TemplateFolder", resourceCulture);
            }
        }
        
        internal static string PSetBaseLinePeak_BaselineCalculationPoints {
            get {
                return ResourceManager.GetString("PSetBaseLinePeak_BaselineCalculationPoints", resourceCulture);
            }
        }
        
        internal static string PSetBaseLinePeak_DrawBaselines {
            get {
                return ResourceManager.GetString("PSetBaseLinePeak_DrawBaselines", resourceCulture);
            }
        }
        
        internal static string PSetBaseLinePeak_FillPeaks {
            get {
                return ResourceManager.GetString("PSetBaseLinePeak_FillPeaks", resourceCulture);
            }
        }
        
        internal static string PSetBaseLinePeak_PeakStartEnd {
            get {
                return ResourceManager.GetString("PSetBaseLinePeak_PeakStartEnd", resourceCulture);
            }
        }
        
        internal static string PSetBatchExtSelectAlgorithmType_SelectedAlgorithm {
            get {
                return ResourceManager.GetString("PSetBatchExtSelectAlgorithmType_SelectedAlgorithm", resourceCulture);
            }
        }
        
        internal static string PSetChargeState_ChargeStateRange {
            get {
                return ResourceManager.GetString("PSetChargeState_ChargeStateRange", resourceCulture);
            }
        }
        
        internal static string PSetChargeState_ComponentPeaks {
            get {
                return ResourceManager.GetString("PSetChargeState_ComponentPeaks", resourceCulture);
            }
        }
        
        internal static string PSetChargeState_ComponentPeaks_BioConfirm {
            get {
                return ResourceManager.GetString("PSetChargeState_ComponentPeaks_BioConfirm", resourceCulture);
            }
        }
        
        internal static string PSetChargeState_IonCountThreshold {
            get {
                return ResourceManager.GetString("PSetChargeState_IonCountThreshold", resourceCulture);
            }
        }
        
        internal static string PSetChargeState_IsotopeModel {
            get {
                return ResourceManager.GetString("PSetChargeState_IsotopeModel", resourceCulture);
            }
        }
        
        internal static string PSetChargeState_IsotopeSpacingTolerance {
            get {
                return ResourceManager.GetString("PSetChargeState_IsotopeSpacingTolerance", resourceCulture);
            }
        }
        
        internal static string PSetChargeState_IsotopeSpacingTolerance_PPM {
            get {
                return ResourceManager.GetString("PSetChargeState_IsotopeSpacingTolerance_PPM", resourceCulture);
            }
        }
        
        internal static string PSetChargeState_LargestPeaks {
            get {
                return ResourceManager.GetString("PSetChargeState_LargestPeaks", resourceCulture);
            }
        }
        
        internal static string PSetChargeState_LimitChargeStateToMax {
            get {
                return ResourceManager.GetString("PSetChargeState_LimitChargeStateToMax", resourceCulture);
            }
        }
        
        internal static string PSetChargeState_MaxChargeStates {
            get {
                return ResourceManager.GetString("PSetChargeState_MaxChargeStates", resourceCulture);
            }
        }
        
        internal static string PSetChargeState_MinChargeStates {
            get {
                return ResourceManager.GetString("PSetChargeState_MinChargeStates", resourceCulture);
            }
        }
        
        internal static string PSetChargeState_PeptideAdduct {
            get {
                return ResourceManager.GetString("PSetChargeState_PeptideAdduct", resourceCulture);
            }
        }
        
        internal static string PSetChargeState_PeptideProfile {
            get {
                return ResourceManager.GetString("PSetChargeState_PeptideProfile", resourceCulture);
            }
        }
        
        internal static string PSetChargeState_Recompute {
            get {
                return ResourceManager.GetString("PSetChargeState_Recompute", resourceCulture);
            }
        }
        
        internal static string PSetChargeState_RemoveHighIsotopes {
            get {
                return ResourceManager.GetString("PSetChargeState_RemoveHighIsotopes", resourceCulture);
            }
        }
        
        internal static string PSetChargeState_SumAbundance {
            get {
                return ResourceManager.GetString("PSetChargeState_SumAbundance", resourceCulture);
            }
        }
        
        internal static string PSetChargeState_TreatIons {
            get {
                return ResourceManager.GetString("PSetChargeState_TreatIons", resourceCulture);
            }
        }
        
        internal static string PSetChemStationIntegratorSettings_BaselineCorrection {
            get {
                return ResourceManager.GetString("PSetChemStationIntegratorSettings_BaselineCorrection", resourceCulture);
            }
        }
        
        internal static string PSetChemStationIntegratorSettings_FrontSkimHeightRatio {
            get {
                return ResourceManager.GetString("PSetChemStationIntegratorSettings_FrontSkimHeightRatio", resourceCulture);
            }
        }
        
        internal static string PSetChemStationIntegratorSettings_PeakToValleyRatio {
            get {
                return ResourceManager.GetString("PSetChemStationIntegratorSettings_PeakToValleyRatio", resourceCulture);
            }
        }
    }
}
