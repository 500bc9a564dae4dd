namespace Agilent.MassSpectrometry.DataAnalysis {
    internal partial class Resources {
        
        internal static string PSetPlotReportSettings_ResultsToInclude {
            get {
                return ResourceManager.GetString("PSetPlotReportSettings_ResultsToInclude", resourceCulture);
            }
        }
        
        internal static string PSetPlotReportSettings_ShowCompoundOverlaidSignals {
            get {
                return ResourceManager.GetString("PSetPlotReportSettings_ShowCompoundOverlaidSignals", resourceCulture);
            }
        }
        
        internal static string PSetPlotReportSettings_ShowOverlaidSignals {
            get {
                return ResourceManager.GetString("PSetPlotReportSettings_ShowOverlaidSignals", resourceCulture);
            }
        }
        
        internal static string PSetPlotReportSettings_ShowPredictedIsotopes {
            get {
                return ResourceManager.GetString("PSetPlotReportSettings_ShowPredictedIsotopes", resourceCulture);
            }
        }
        
        internal static string PSetPlotReportSettings_UseBlockingCall {
            get {
                return ResourceManager.GetString("PSetPlotReportSettings_UseBlockingCall", resourceCulture);
            }
        }
        
        internal static string PSetPlotTitleDefinitions_DisplayPlotTitles {
            get {
                return ResourceManager.GetString("PSetPlotTitleDefinitions_DisplayPlotTitles", resourceCulture);
            }
        }
        
        internal static string PSetPlotWindowReportOptions_IncludeFooter {
            get {
                return ResourceManager.GetString("PSetPlotWindowReportOptions_IncludeFooter", resourceCulture);
            }
        }
        
        internal static string PSetPlotWindowReportOptions_IncludeHeader {
            get {
                return ResourceManager.GetString("PSetPlotWindowReportOptions_IncludeHeader", resourceCulture);
            }
        }
        
        internal static string PSetPModChromPeakFilter_AllowAbsoluteIntensity {
            get {
                return ResourceManager.GetString("PSetPModChromPeakFilter_AllowAbsoluteIntensity", resourceCulture);
            }
        }
        
        internal static string PSetPModChromPeakFilter_AllowPctIntensity {
            get {
                return ResourceManager.GetString("PSetPModChromPeakFilter_AllowPctIntensity", resourceCulture);
            }
        }
        
        internal static string PSetPModChromPeakFilter_AllowPeakCount {
            get {
                return ResourceManager.GetString("PSetPModChromPeakFilter_AllowPeakCount", resourceCulture);
            }
        }
        
        internal static string PSetPrintQualReportOptions_AtSpecifiedDirectory {
            get {
                return ResourceManager.GetString("PSetPrintQualReportOptions_AtSpecifiedDirectory", resourceCulture);
            }
        }
        
        internal static string PSetPrintQualReportOptions_ContentToInclude {
            get {
                return ResourceManager.GetString("PSetPrintQualReportOptions_ContentToInclude", resourceCulture);
            }
        }
        
        internal static string PSetPrintQualReportOptions_InsideDataFileReportDirectory {
            get {
                return ResourceManager.GetString("PSetPrintQualReportOptions_InsideDataFileReportDirectory", resourceCulture);
            }
        }
        
        internal static string PSetPrintQualReportOptions_OverwriteExistingReport {
            get {
                return ResourceManager.GetString("PSetPrintQualReportOptions_OverwriteExistingReport", resourceCulture);
            }
        }
        
        internal static string PSetPrintQualReportOptions_PrinterName {
            get {
                return ResourceManager.GetString("PSetPrintQualReportOptions_PrinterName", resourceCulture);
            }
        }
        
        internal static string PSetPrintQualReportOptions_PrintPreview {
            get {
                return ResourceManager.GetString("PSetPrintQualReportOptions_PrintPreview", resourceCulture);
            }
        }
        
        internal static string PSetPrintQualReportOptions_PrintReport {
            get {
                return ResourceManager.GetString("PSetPrintQualReportOptions_PrintReport", resourceCulture);
            }
        }
        
        internal static string PSetPrintQualReportOptions_SaveReportAsExcel {
            get {
                return ResourceManager.GetString("PSetPrintQualReportOptions_SaveReportAsExcel", resourceCulture);
            }
        }
        
        internal static string PSetPrintQualReportOptions_SaveReportAsPDF {
            get {
                return ResourceManager.GetString("PSetPrintQualReportOptions_SaveReportAsPDF", resourceCulture);
            }
        }
        
        internal static string PSetPrintQualReportOptions_SeparateReportPerDataFile {
            get {
                return ResourceManager.GetString("PSetPrintQualReportOptions_SeparateReportPerDataFile", resourceCulture);
            }
        }
        
        internal static string PSetPrintQualReportOptions_TransformOutputFilePath {
            get {
                return ResourceManager.GetString("PSetPrintQualReportOptions_TransformOutputFilePath", resourceCulture);
            }
        }
        
        internal static string PSetPrintQualReportOptions_TransformReport {
            get {
                return ResourceManager.GetString("PSetPrintQualReportOptions_TransformReport", resourceCulture);
            }
        }
        
        internal static string PSetPrintQualReportOptions_ValidationMessage_1 {
            get {
                return ResourceManager.GetString("PSetPrintQualReportOptions_ValidationMessage_1", resourceCulture);
            }
        }
        
        internal static string PSetProbableSpecies_NegativeChargeStateRange {
            get {
                return ResourceManager.GetString("PSetProbableSpecies_NegativeChargeStateRange", resourceCulture);
            }
        }
        
        internal static string PSetProbableSpecies_NegativeDimer {
            get {
                return ResourceManager.GetString("PSetProbableSpecies_NegativeDimer", resourceCulture);
            }
        }
        
        internal static string PSetProbableSpecies_NegativeIons {
            get {
                return ResourceManager.GetString("PSetProbableSpecies_NegativeIons", resourceCulture);
            }
        }
        
        internal static string PSetProbableSpecies_NegativeNeutralLoss {
            get {
                return ResourceManager.GetString("PSetProbableSpecies_NegativeNeutralLoss", resourceCulture);
            }
        }
        
        internal static string PSetProbableSpecies_NegativeTimer {
            get {
                return ResourceManager.GetString("PSetProbableSpecies_NegativeTimer", resourceCulture);
            }
        }
        
        internal static string PSetProbableSpecies_PositiveChargeStateRange {
            get {
                return ResourceManager.GetString("PSetProbableSpecies_PositiveChargeStateRange", resourceCulture);
            }
        }
        
        internal static string PSetProbableSpecies_PositiveDimer {
            get {
                return ResourceManager.GetString("PSetProbableSpecies_PositiveDimer", resourceCulture);
            }
        }
        
        internal static string PSetProbableSpecies_PositiveIons {
            get {
                return ResourceManager.GetString("PSetProbableSpecies_PositiveIons", resourceCulture);
            }
        }
        
        internal static string PSetProbableSpecies_PositiveNeutralLoss {
            get {
                return ResourceManager.GetString("PSetProbableSpecies_PositiveNeutralLoss", resourceCulture);
            }
        }
        
        internal static string PSetProbableSpecies_PositiveTimer {
            get {
                return ResourceManager.GetString("PSetProbableSpecies_PositiveTimer", resourceCulture);
            }
        }
        
        internal static string PSetQualCompareDataFiles_OpenedFiles {
            get {
                return ResourceManager.GetString("PSetQualCompareDataFiles_OpenedFiles", resourceCulture);
            }
        }
        
        internal static string PSetQualCompareDataFiles_ReferenceFile {
            get {
                return ResourceManager.GetString("PSetQualCompareDataFiles_ReferenceFile", resourceCulture);
            }
        }
        
        internal static string PSetQualCompareDataFiles_SampleFiles {
            get {
                return ResourceManager.GetString("PSetQualCompareDataFiles_SampleFiles", resourceCulture);
            }
        }
        
        internal static string PSetRangeCol_InvalidTag {
            get {
                return ResourceManager.GetString("PSetRangeCol_InvalidTag", resourceCulture);
            }
        }
        
        internal static string PSetRangeColl_RangesMustBeOrdered {
            get {
                return ResourceManager.GetString("PSetRangeColl_RangesMustBeOrdered", resourceCulture);
            }
        }
        
        internal static string PSetRangeColl_RangesWith {
            get {
                return ResourceManager.GetString("PSetRangeColl_RangesWith", resourceCulture);
            }
        }
        
        internal static string PSetRangeColl_WidSingleVal {
            get {
                return ResourceManager.GetString("PSetRangeColl_WidSingleVal", resourceCulture);
            }
        }
        
        internal static string PSetReportCommand_PrinterName {
            get {
                return ResourceManager.GetString("PSetReportCommand_PrinterName", resourceCulture);
            }
        }
        
        internal static string PSetReportCommandTableExport_ValidationMsg_1 {
            get {
                return ResourceManager.GetString("PSetReportCommandTableExport_ValidationMsg_1", resourceCulture);
            }
        }
        
        internal static string PSetReportCommandTableExport_ValidationMsg_2 {
            get {
                return ResourceManager.GetString("PSetReportCommandTableExport_ValidationMsg_2", resourceCulture);
            }
        }
        
        internal static string PSetReportingType_Engine {
            get {
                return ResourceManager.GetString("PSetReportingType_Engine", resourceCulture);
            }
        }
        
        internal static string PSetReportStyleSelection_AcqMethodTemplate {
            get {
                return ResourceManager.GetString("PSetReportStyleSelection_AcqMethodTemplate", resourceCulture);
            }
        }
        
        internal static string PSetReportStyleSelection_AnalysisTemplate {
            get {
                return ResourceManager.GetString("PSetReportStyleSelection_AnalysisTemplate", resourceCulture);
            }
        }
        
        internal static string PSetReportStyleSelection_BioConfirmMethodTemplate {
            get {
                return ResourceManager.GetString("PSetReportStyleSelection_BioConfirmMethodTemplate", resourceCulture);
            }
        }
        
        internal static string PSetReportStyleSelection_CompoundDiscoveryReportTemplate {
            get {
                return ResourceManager.GetString("PSetReportStyleSelection_CompoundDiscoveryReportTemplate", resourceCulture);
            }
        }
        
        internal static string PSetReportStyleSelection_CpdReportTemplate {
            get {
                return ResourceManager.GetString("PSetReportStyleSelection_CpdReportTemplate", resourceCulture);
            }
        }
        
        internal static string PSetReportStyleSelection_CustomWorkflowReportTemplate {
            get {
                return ResourceManager.GetString("PSetReportStyleSelection_CustomWorkflowReportTemplate", resourceCulture);
            }
        }
        
        internal static string PSetReportStyleSelection_IntactProteinReportTemplate {
            get {
                return ResourceManager.GetString("PSetReportStyleSelection_IntactProteinReportTemplate", resourceCulture);
            }
        }
        
        internal static string PSetReportStyleSelection_MSTuneTemplate {
            get {
                return ResourceManager.GetString("PSetReportStyleSelection_MSTuneTemplate", resourceCulture);
            }
        }
        
        internal static string PSetReportStyleSelection_PlotWindowTemplate {
            get {
                return ResourceManager.GetString("PSetReportStyleSelection_PlotWindowTemplate", resourceCulture);
            }
        }
        
        internal static string PSetReportStyleSelection_ProteinDigestReportTemplate {
            get {
                return ResourceManager.GetString("PSetReportStyleSelection_ProteinDigestReportTemplate", resourceCulture);
            }
        }
        
        internal static string PSetReportStyleSelection_QualMethodTemplate {
            get {
                return ResourceManager.GetString("PSetReportStyleSelection_QualMethodTemplate", resourceCulture);
            }
        }
        
        internal static string PSetReportStyleSelection_ReleasedGlycanReportTemplate {
            get {
                return ResourceManager.GetString("PSetReportStyleSelection_ReleasedGlycanReportTemplate", resourceCulture);
            }
        }
        
        internal static string PSetReportStyleSelection_ReportTemplate {
            get {
                return ResourceManager.GetString("PSetReportStyleSelection_ReportTemplate", resourceCulture);
            }
        }
        
        internal static string PSetReportStyleSelection_ReportTemplateNotFound {
            get {
                return ResourceManager.GetString("PSetReportStyleSelection_ReportTemplateNotFound", resourceCulture);
            }
        }
        
        internal static string PSetReportStyleSelection_SamplePurityReportTemplate {
            get {
                return ResourceManager.GetString("PSetReportStyleSelection_SamplePurityReportTemplate", resourceCulture);
            }
        }
        
        internal static string PSetReportStyleSelection_SequenceConfirmationReportTemplate {
            get {
                return ResourceManager.GetString("PSetReportStyleSelection_SequenceConfirmationReportTemplate", resourceCulture);
            }
        }
        
        internal static string PSetReportStyleSelection_TableWindowTemplate {
            get {
                return ResourceManager.GetString("PSetReportStyleSelection_TableWindowTemplate", resourceCulture);
            }
        }
        
        internal static string PSetReportStyleSelection_TargetPlusImpuritiesReportTemplate {
            get {
                return ResourceManager.GetString("PSetReportStyleSelection_TargetPlusImpuritiesReportTemplate", resourceCulture);
            }
        }
        
        internal static string PSetReportStyleSelection_TargetScreeningReportTemplate {
            get {
                return ResourceManager.GetString("PSetReportStyleSelection_TargetScreeningReportTemplate", resourceCulture);
            }
        }
        
        internal static string PSetResultsOption_ClearAllPreviousMatchResults {
            get {
                return ResourceManager.GetString("PSetResultsOption_ClearAllPreviousMatchResults", resourceCulture);
            }
        }
        
        internal static string PSetResultsOption_ClearAllPreviousResults {
            get {
                return ResourceManager.GetString("PSetResultsOption_ClearAllPreviousResults", resourceCulture);
            }
        }
        
        internal static string PSetResultsOption_ClearPreviousPeakSpec {
            get {
                return ResourceManager.GetString("PSetResultsOption_ClearPreviousPeakSpec", resourceCulture);
            }
        }
        
        internal static string PSetResultsOption_ClearPreviousResults {
            get {
                return ResourceManager.GetString("PSetResultsOption_ClearPreviousResults", resourceCulture);
            }
        }
        
        internal static string PSetResultsOption_DeleteAllPreviousResults {
            get {
                return ResourceManager.GetString("PSetResultsOption_DeleteAllPreviousResults", resourceCulture);
            }
        }
        
        internal static string PSetResultsOption_DeletePreviousCpds {
            get {
                return ResourceManager.GetString("PSetResultsOption_DeletePreviousCpds", resourceCulture);
            }
        }
        
        internal static string PSetResultsOption_ExtractResults {
            get {
                return ResourceManager.GetString("PSetResultsOption_ExtractResults", resourceCulture);
            }
        }
        
        internal static string PSetResultsOption_HighlightAllBiomolecules {
            get {
                return ResourceManager.GetString("PSetResultsOption_HighlightAllBiomolecules", resourceCulture);
            }
        }
        
        internal static string PSetResultsOption_HighlightAllCpds {
            get {
                return ResourceManager.GetString("PSetResultsOption_HighlightAllCpds", resourceCulture);
            }
        }
        
        internal static string PSetResultsOption_HighlightAllNewResults {
            get {
                return ResourceManager.GetString("PSetResultsOption_HighlightAllNewResults", resourceCulture);
            }
        }
        
        internal static string PSetResultsOption_HighlightAllPeaks {
            get {
                return ResourceManager.GetString("PSetResultsOption_HighlightAllPeaks", resourceCulture);
            }
        }
        
        internal static string PSetResultsOption_HighlightAllSpec {
            get {
                return ResourceManager.GetString("PSetResultsOption_HighlightAllSpec", resourceCulture);
            }
        }
        
        internal static string PSetRiDeconvolution_NegativeChargeCarrier {
            get {
                return ResourceManager.GetString("PSetRiDeconvolution_NegativeChargeCarrier", resourceCulture);
            }
        }
        
        internal static string PSetRiDeconvolution_PositiveChargeCarrier {
            get {
                return ResourceManager.GetString("PSetRiDeconvolution_PositiveChargeCarrier", resourceCulture);
            }
        }
        
        internal static string PSetRTEIntegrator_BaselinePreference {
            get {
                return ResourceManager.GetString("PSetRTEIntegrator_BaselinePreference", resourceCulture);
            }
        }
        
        internal static string PSetRTEIntegrator_BaselineReset {
            get {
                return ResourceManager.GetString("PSetRTEIntegrator_BaselineReset", resourceCulture);
            }
        }
        
        internal static string PSetRTEIntegrator_BaselineValley {
            get {
                return ResourceManager.GetString("PSetRTEIntegrator_BaselineValley", resourceCulture);
            }
        }
        
        internal static string PSetRTEIntegrator_DataPointSampling {
            get {
                return ResourceManager.GetString("PSetRTEIntegrator_DataPointSampling", resourceCulture);
            }
        }
        
        internal static string PSetRTEIntegrator_DetectionFiltering {
            get {
                return ResourceManager.GetString("PSetRTEIntegrator_DetectionFiltering", resourceCulture);
            }
        }
        
        internal static string PSetRTEIntegrator_PeakLocation {
            get {
                return ResourceManager.GetString("PSetRTEIntegrator_PeakLocation", resourceCulture);
            }
        }
        
        internal static string PSetRTEIntegrator_Smoothing {
            get {
                return ResourceManager.GetString("PSetRTEIntegrator_Smoothing", resourceCulture);
            }
        }
        
        internal static string PSetRTEIntegrator_StartThreshold {
            get {
                return ResourceManager.GetString("PSetRTEIntegrator_StartThreshold", resourceCulture);
            }
        }
        
        internal static string PSetRTEIntegrator_StopThreshold {
            get {
                return ResourceManager.GetString("PSetRTEIntegrator_StopThreshold", resourceCulture);
            }
        }
        
        internal static string PSetSamplePurity_AlgorithmToUse {
            get {
                return ResourceManager.GetString("PSetSamplePurity_AlgorithmToUse", resourceCulture);
            }
        }
        
        internal static string PSetSamplePurity_ComputeSamplePurity {
            get {
                return ResourceManager.GetString("PSetSamplePurity_ComputeSamplePurity", resourceCulture);
            }
        }
        
        internal static string PSetSamplePurity_MinAcceptPurity {
            get {
                return ResourceManager.GetString("PSetSamplePurity_MinAcceptPurity", resourceCulture);
            }
        }
        
        internal static string PSetSamplePurity_RTWindow {
            get {
                return ResourceManager.GetString("PSetSamplePurity_RTWindow", resourceCulture);
            }
        }
        
        internal static string PSetSamplePurity_UseAvgResult {
            get {
                return ResourceManager.GetString("PSetSamplePurity_UseAvgResult", resourceCulture);
            }
        }
        
        internal static string PSetSamplePurity_UseLargestResult {
            get {
                return ResourceManager.GetString("PSetSamplePurity_UseLargestResult", resourceCulture);
            }
        }
        
        internal static string PSetSamplePurity_UseMinResult {
            get {
                return ResourceManager.GetString("PSetSamplePurity_UseMinResult", resourceCulture);
            }
        }
        
        internal static string PSetSamplePurity_UsePeakArea {
            get {
                return ResourceManager.GetString("PSetSamplePurity_UsePeakArea", resourceCulture);
            }
        }
        
        internal static string PSetSamplePurity_UsepeakHeight {
            get {
                return ResourceManager.GetString("PSetSamplePurity_UsepeakHeight", resourceCulture);
            }
        }
        
        internal static string PSetSamplePurity_UseSingleAlgo {
            get {
                return ResourceManager.GetString("PSetSamplePurity_UseSingleAlgo", resourceCulture);
            }
        }
        
        internal static string PSetSamplePurity_ValidationMsg_1 {
            get {
                return ResourceManager.GetString("PSetSamplePurity_ValidationMsg_1", resourceCulture);
            }
        }
        
        internal static string PSetSendToPCDL_CdbFilename {
            get {
                return ResourceManager.GetString("PSetSendToPCDL_CdbFilename", resourceCulture);
            }
        }
        
        internal static string PSetSendToPCDL_FormulaAnnotationPeaks {
            get {
                return ResourceManager.GetString("PSetSendToPCDL_FormulaAnnotationPeaks", resourceCulture);
            }
        }
        
        internal static string PSetSendToPCDL_PSetSendToPCDL {
            get {
                return ResourceManager.GetString("PSetSendToPCDL_PSetSendToPCDL", resourceCulture);
            }
        }
        
        internal static string PSetSendToPCDL_UseCalculatedMzIfPresent {
            get {
                return ResourceManager.GetString("PSetSendToPCDL_UseCalculatedMzIfPresent", resourceCulture);
            }
        }
        
        internal static string PSetSignalToNoise_CustomMinimumAssignedNoise {
            get {
                return ResourceManager.GetString("PSetSignalToNoise_CustomMinimumAssignedNoise", resourceCulture);
            }
        }
        
        internal static string PSetSignalToNoise_DesiredNoiseLengthInMin {
            get {
                return ResourceManager.GetString("PSetSignalToNoise_DesiredNoiseLengthInMin", resourceCulture);
            }
        }
        
        internal static string PSetSignalToNoise_EndTimeInMin {
            get {
                return ResourceManager.GetString("PSetSignalToNoise_EndTimeInMin", resourceCulture);
            }
        }
        
        internal static string PSetSignalToNoise_ErrString {
            get {
                return ResourceManager.GetString("PSetSignalToNoise_ErrString", resourceCulture);
            }
        }
        
        internal static string PSetSignalToNoise_ErrString1 {
            get {
                return ResourceManager.GetString("PSetSignalToNoise_ErrString1", resourceCulture);
            }
        }
        
        internal static string PSetSignalToNoise_ErrString2 {
            get {
                return ResourceManager.GetString("PSetSignalToNoise_ErrString2", resourceCulture);
            }
        }
        
        internal static string PSetSignalToNoise_ErrString3 {
            get {
                return ResourceManager.GetString("PSetSignalToNoise_ErrString3", resourceCulture);
            }
        }
        
        internal static string PSetSignalToNoise_MinimumAssignedNoiseOptions {
            get {
                return ResourceManager.GetString("PSetSignalToNoise_MinimumAssignedNoiseOptions", resourceCulture);
            }
        }
        
        internal static string PSetSignalToNoise_MinimumNoiseLengthInMin {
            get {
                return ResourceManager.GetString("PSetSignalToNoise_MinimumNoiseLengthInMin", resourceCulture);
            }
        }
        
        internal static string PSetSignalToNoise_NoiseRegions {
            get {
                return ResourceManager.GetString("PSetSignalToNoise_NoiseRegions", resourceCulture);
            }
        }
        
        internal static string PSetSignalToNoise_NoiseRegionWidthInMin {
            get {
                return ResourceManager.GetString("PSetSignalToNoise_NoiseRegionWidthInMin", resourceCulture);
            }
        }
        
        internal static string PSetSignalToNoise_NoiseType {
            get {
                return ResourceManager.GetString("PSetSignalToNoise_NoiseType", resourceCulture);
            }
        }
        
        internal static string PSetSignalToNoise_RunOnIntegration {
            get {
                return ResourceManager.GetString("PSetSignalToNoise_RunOnIntegration", resourceCulture);
            }
        }
        
        internal static string PSetSignalToNoise_SignalType {
            get {
                return ResourceManager.GetString("PSetSignalToNoise_SignalType", resourceCulture);
            }
        }
        
        internal static string PSetSignalToNoise_StartTimeInMin {
            get {
                return ResourceManager.GetString("PSetSignalToNoise_StartTimeInMin", resourceCulture);
            }
        }
        
        internal static string PSetSmooth_FunctionWidth {
            get {
                return ResourceManager.GetString("PSetSmooth_FunctionWidth", resourceCulture);
            }
        }
        
        internal static string PSetSmooth_GaussianWidth {
            get {
                return ResourceManager.GetString("PSetSmooth_GaussianWidth", resourceCulture);
            }
        }
        
        internal static string PSetSmooth_SmoothingFunction {
            get {
                return ResourceManager.GetString("PSetSmooth_SmoothingFunction", resourceCulture);
            }
        }
        
        internal static string PSetSmooth_ValidationMsg_1 {
            get {
                return ResourceManager.GetString("PSetSmooth_ValidationMsg_1", resourceCulture);
            }
        }
        
        internal static string PSetSmooth_ValidationMsg_2 {
            get {
                return ResourceManager.GetString("PSetSmooth_ValidationMsg_2", resourceCulture);
            }
        }
        
        internal static string PSetSmooth_ValidationMsg_3 {
            get {
                return ResourceManager.GetString("PSetSmooth_ValidationMsg_3", resourceCulture);
            }
        }
        
        internal static string PSetSmooth_ValidationMsg_4 {
            get {
                return ResourceManager.GetString("PSetSmooth_ValidationMsg_4", resourceCulture);
            }
        }
        
        internal static string PSetSystemSuitability_ColumnLength {
            get {
                return ResourceManager.GetString("PSetSystemSuitability_ColumnLength", resourceCulture);
            }
        }
        
        internal static string PSetSystemSuitability_ColumnLengthUnit {
            get {
                return ResourceManager.GetString("PSetSystemSuitability_ColumnLengthUnit", resourceCulture);
            }
        }
        
        internal static string PSetSystemSuitability_ColumnVoidTime {
            get {
                return ResourceManager.GetString("PSetSystemSuitability_ColumnVoidTime", resourceCulture);
            }
        }
        
        internal static string PSetSystemSuitability_EnableSuitabilityCalculation {
            get {
                return ResourceManager.GetString("PSetSystemSuitability_EnableSuitabilityCalculation", resourceCulture);
            }
        }
        
        internal static string PSetSystemSuitability_PharmacopoeiaType {
            get {
                return ResourceManager.GetString("PSetSystemSuitability_PharmacopoeiaType", resourceCulture);
            }
        }
        
        internal static string PSetTimeRangeCollection_EmptyRanges {
            get {
                return ResourceManager.GetString("PSetTimeRangeCollection_EmptyRanges", resourceCulture);
            }
        }
        
        internal static string PSetTimeRangeCollection_LimitOperationsTo {
            get {
                return ResourceManager.GetString("PSetTimeRangeCollection_LimitOperationsTo", resourceCulture);
            }
        }
        
        internal static string PSetTimeRangeCollection_LimitOperationsToRetentionTimes {
            get {
                return ResourceManager.GetString("PSetTimeRangeCollection_LimitOperationsToRetentionTimes", resourceCulture);
            }
        }
        
        internal static string PSetTofPeakFinder_BaselineChunkSize {
            get {
                return ResourceManager.GetString("PSetTofPeakFinder_BaselineChunkSize", resourceCulture);
            }
        }
        
        internal static string PSetTofPeakFinder_BaselineFractionSkip {
            get {
                return ResourceManager.GetString("PSetTofPeakFinder_BaselineFractionSkip", resourceCulture);
            }
        }
        
        internal static string PSetTofPeakFinder_BaselineFractionUse {
            get {
                return ResourceManager.GetString("PSetTofPeakFinder_BaselineFractionUse", resourceCulture);
            }
        }
        
        internal static string PSetTofPeakFinder_BaselineMinChunk {
            get {
                return ResourceManager.GetString("PSetTofPeakFinder_BaselineMinChunk", resourceCulture);
            }
        }
        
        internal static string PSetTofPeakFinder_FastBaseline {
            get {
                return ResourceManager.GetString("PSetTofPeakFinder_FastBaseline", resourceCulture);
            }
        }
        
        internal static string PSetTofPeakFinder_MaxSpikeWidth {
            get {
                return ResourceManager.GetString("PSetTofPeakFinder_MaxSpikeWidth", resourceCulture);
            }
        }
        
        internal static string PSetTofPeakFinder_ReqdValley {
            get {
                return ResourceManager.GetString("PSetTofPeakFinder_ReqdValley", resourceCulture);
            }
        }
        
        internal static string PSetTofPeakFinder_RestrictXRange {
            get {
                return ResourceManager.GetString("PSetTofPeakFinder_RestrictXRange", resourceCulture);
            }
        }
        
        internal static string PSetTofPeakFinder_Tolerance {
            get {
                return ResourceManager.GetString("PSetTofPeakFinder_Tolerance", resourceCulture);
            }
        }
        
        internal static string PSetTofPeakFinder_ValidationMsg_1 {
            get {
                return ResourceManager.GetString("PSetTofPeakFinder_ValidationMsg_1", resourceCulture);
            }
        }
        
        internal static string PSetTofPeakFinder_XRange {
            get {
                return ResourceManager.GetString("PSetTofPeakFinder_XRange", resourceCulture);
            }
        }
        
        internal static string PSetURLSettings_CasId {
            get {
                return ResourceManager.GetString("PSetURLSettings_CasId", resourceCulture);
            }
        }
        
        internal static string PSetURLSettings_HmpId {
            get {
                return ResourceManager.GetString("PSetURLSettings_HmpId", resourceCulture);
            }
        }
        
        internal static string PSetURLSettings_KeggId {
            get {
                return ResourceManager.GetString("PSetURLSettings_KeggId", resourceCulture);
            }
        }
        
        internal static string PSetURLSettings_LipidId {
            get {
                return ResourceManager.GetString("PSetURLSettings_LipidId", resourceCulture);
            }
        }
        
        internal static string PSetURLSettings_MPPID {
            get {
                return ResourceManager.GetString("PSetURLSettings_MPPID", resourceCulture);
            }
        }
        
        internal static string PSetURLSettings_NCBIID {
            get {
                return ResourceManager.GetString("PSetURLSettings_NCBIID", resourceCulture);
            }
        }
        
        internal static string PSetURLSettings_SwissProtID {
            get {
                return ResourceManager.GetString("PSetURLSettings_SwissProtID", resourceCulture);
            }
        }
        
        internal static string PSetUSerSpecifiedCompoundSettings_Adduct {
            get {
                return ResourceManager.GetString("PSetUSerSpecifiedCompoundSettings_Adduct", resourceCulture);
            }
        }
        
        internal static string PSetUSerSpecifiedCompoundSettings_Algorithm {
            get {
                return ResourceManager.GetString("PSetUSerSpecifiedCompoundSettings_Algorithm", resourceCulture);
            }
        }
        
        internal static string PSetUSerSpecifiedCompoundSettings_ChargeState {
            get {
                return ResourceManager.GetString("PSetUSerSpecifiedCompoundSettings_ChargeState", resourceCulture);
            }
        }
        
        internal static string PSetUSerSpecifiedCompoundSettings_Mass {
            get {
                return ResourceManager.GetString("PSetUSerSpecifiedCompoundSettings_Mass", resourceCulture);
            }
        }
        
        internal static string PSetUSerSpecifiedCompoundSettings_NeutralMass {
            get {
                return ResourceManager.GetString("PSetUSerSpecifiedCompoundSettings_NeutralMass", resourceCulture);
            }
        }
        
        internal static string PSetUSerSpecifiedCompoundSettings_Notes {
            get {
                return ResourceManager.GetString("PSetUSerSpecifiedCompoundSettings_Notes", resourceCulture);
            }
        }
        
        internal static string PSetUSerSpecifiedCompoundSettings_RetTime {
            get {
                return ResourceManager.GetString("PSetUSerSpecifiedCompoundSettings_RetTime", resourceCulture);
            }
        }
        
        internal static string PSetUSerSpecifiedCompoundSettings_RTEnd {
            get {
                return ResourceManager.GetString("PSetUSerSpecifiedCompoundSettings_RTEnd", resourceCulture);
            }
        }
        
        internal static string PSetUSerSpecifiedCompoundSettings_RTStart {
            get {
                return ResourceManager.GetString("PSetUSerSpecifiedCompoundSettings_RTStart", resourceCulture);
            }
        }
        
        internal static string PSetWindowReport_AutoGenerateFolder {
            get {
                return ResourceManager.GetString("PSetWindowReport_AutoGenerateFolder", resourceCulture);
            }
        }
        
        internal static string PSetWindowReport_ChromAnchoredMode {
            get {
                return ResourceManager.GetString("PSetWindowReport_ChromAnchoredMode", resourceCulture);
            }
        }
        
        internal static string PSetWindowReport_ColumnNames {
            get {
                return ResourceManager.GetString("PSetWindowReport_ColumnNames", resourceCulture);
            }
        }
        
        internal static string PSetWindowReport_Delimiter {
            get {
                return ResourceManager.GetString("PSetWindowReport_Delimiter", resourceCulture);
            }
        }
        
        internal static string PSetWindowReport_Destination {
            get {
                return ResourceManager.GetString("PSetWindowReport_Destination", resourceCulture);
            }
        }
        
        internal static string PSetWindowReport_LimitSpectralPeaks {
            get {
                return ResourceManager.GetString("PSetWindowReport_LimitSpectralPeaks", resourceCulture);
            }
        }
    }
}
