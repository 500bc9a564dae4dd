namespace Agilent.MassSpectrometry.DataAnalysis {
    internal partial class Resources {
        
        internal static string PSetChemStationIntegratorSettings_SkimValleyRatio {
            get {
                return ResourceManager.GetString("PSetChemStationIntegratorSettings_SkimValleyRatio", resourceCulture);
            }
        }
        
        internal static string PSetChemStationIntegratorSettings_TailSkimHeightRatio {
            get {
                return ResourceManager.GetString("PSetChemStationIntegratorSettings_TailSkimHeightRatio", resourceCulture);
            }
        }
        
        internal static string PSetChemStationIntegratorSettings_TangentSkimMode {
            get {
                return ResourceManager.GetString("PSetChemStationIntegratorSettings_TangentSkimMode", resourceCulture);
            }
        }
        
        internal static string PSetChromAnnotation_BaselineCalculationPoints {
            get {
                return ResourceManager.GetString("PSetChromAnnotation_BaselineCalculationPoints", resourceCulture);
            }
        }
        
        internal static string PSetChromAnnotation_BoldNoiseRegion {
            get {
                return ResourceManager.GetString("PSetChromAnnotation_BoldNoiseRegion", resourceCulture);
            }
        }
        
        internal static string PSetChromAnnotation_FilledPeaks {
            get {
                return ResourceManager.GetString("PSetChromAnnotation_FilledPeaks", resourceCulture);
            }
        }
        
        internal static string PSetChromAnnotation_PeakBaselines {
            get {
                return ResourceManager.GetString("PSetChromAnnotation_PeakBaselines", resourceCulture);
            }
        }
        
        internal static string PSetChromAnnotation_PeakFillStyle {
            get {
                return ResourceManager.GetString("PSetChromAnnotation_PeakFillStyle", resourceCulture);
            }
        }
        
        internal static string PSetChromAnnotation_PeakHighlighting {
            get {
                return ResourceManager.GetString("PSetChromAnnotation_PeakHighlighting", resourceCulture);
            }
        }
        
        internal static string PSetChromAnnotation_PeakMarkers {
            get {
                return ResourceManager.GetString("PSetChromAnnotation_PeakMarkers", resourceCulture);
            }
        }
        
        internal static string PSetChromAnnotation_PlotLines {
            get {
                return ResourceManager.GetString("PSetChromAnnotation_PlotLines", resourceCulture);
            }
        }
        
        internal static string PSetChromAnnotation_ShowInTitle {
            get {
                return ResourceManager.GetString("PSetChromAnnotation_ShowInTitle", resourceCulture);
            }
        }
        
        internal static string PSetChromAnnotation_TimeSegmentMarkers {
            get {
                return ResourceManager.GetString("PSetChromAnnotation_TimeSegmentMarkers", resourceCulture);
            }
        }
        
        internal static string PSetChromDeconvolutionCompound_AbsoluteArea {
            get {
                return ResourceManager.GetString("PSetChromDeconvolutionCompound_AbsoluteArea", resourceCulture);
            }
        }
        
        internal static string PSetChromDeconvolutionCompound_EnableAbsoluteArea {
            get {
                return ResourceManager.GetString("PSetChromDeconvolutionCompound_EnableAbsoluteArea", resourceCulture);
            }
        }
        
        internal static string PSetChromDeconvolutionCompound_EnableMinimumAbsoluteHeight {
            get {
                return ResourceManager.GetString("PSetChromDeconvolutionCompound_EnableMinimumAbsoluteHeight", resourceCulture);
            }
        }
        
        internal static string PSetChromDeconvolutionCompound_EnableMinimumPercentHeight {
            get {
                return ResourceManager.GetString("PSetChromDeconvolutionCompound_EnableMinimumPercentHeight", resourceCulture);
            }
        }
        
        internal static string PSetChromDeconvolutionCompound_EnableRelativeArea {
            get {
                return ResourceManager.GetString("PSetChromDeconvolutionCompound_EnableRelativeArea", resourceCulture);
            }
        }
        
        internal static string PSetChromDeconvolutionCompound_MinimumAbsoluteHeight {
            get {
                return ResourceManager.GetString("PSetChromDeconvolutionCompound_MinimumAbsoluteHeight", resourceCulture);
            }
        }
        
        internal static string PSetChromDeconvolutionCompound_MinimumPercentHeight {
            get {
                return ResourceManager.GetString("PSetChromDeconvolutionCompound_MinimumPercentHeight", resourceCulture);
            }
        }
        
        internal static string PSetChromDeconvolutionCompound_RelativeArea {
            get {
                return ResourceManager.GetString("PSetChromDeconvolutionCompound_RelativeArea", resourceCulture);
            }
        }
        
        internal static string PSetChromPeakFilter_MaximumPeakCount {
            get {
                return ResourceManager.GetString("PSetChromPeakFilter_MaximumPeakCount", resourceCulture);
            }
        }
        
        internal static string PSetChromPeakFilter_PeakAreaAbsThreshold {
            get {
                return ResourceManager.GetString("PSetChromPeakFilter_PeakAreaAbsThreshold", resourceCulture);
            }
        }
        
        internal static string PSetChromPeakFilter_PeakAreaPctUnits {
            get {
                return ResourceManager.GetString("PSetChromPeakFilter_PeakAreaPctUnits", resourceCulture);
            }
        }
        
        internal static string PSetChromPeakFilter_PeakHeightAbsThreshold {
            get {
                return ResourceManager.GetString("PSetChromPeakFilter_PeakHeightAbsThreshold", resourceCulture);
            }
        }
        
        internal static string PSetChromPeakFilter_PeakHeightPctThreshold {
            get {
                return ResourceManager.GetString("PSetChromPeakFilter_PeakHeightPctThreshold", resourceCulture);
            }
        }
        
        internal static string PSetChromPeakLabel_AllowOverlapWithOtherLabels {
            get {
                return ResourceManager.GetString("PSetChromPeakLabel_AllowOverlapWithOtherLabels", resourceCulture);
            }
        }
        
        internal static string PSetChromPeakLabel_AllowOverlapWithPeak {
            get {
                return ResourceManager.GetString("PSetChromPeakLabel_AllowOverlapWithPeak", resourceCulture);
            }
        }
        
        internal static string PSetChromPeakLabel_LabelTopPlotOnly {
            get {
                return ResourceManager.GetString("PSetChromPeakLabel_LabelTopPlotOnly", resourceCulture);
            }
        }
        
        internal static string PSetChromPeakLabel_ValidationMsg_1 {
            get {
                return ResourceManager.GetString("PSetChromPeakLabel_ValidationMsg_1", resourceCulture);
            }
        }
        
        internal static string PSetChromPeakLabel_VerticalLabels {
            get {
                return ResourceManager.GetString("PSetChromPeakLabel_VerticalLabels", resourceCulture);
            }
        }
        
        internal static string PSetCommonReportSettings_ChromPeaks {
            get {
                return ResourceManager.GetString("PSetCommonReportSettings_ChromPeaks", resourceCulture);
            }
        }
        
        internal static string PSetCommonReportSettings_CpdChrom {
            get {
                return ResourceManager.GetString("PSetCommonReportSettings_CpdChrom", resourceCulture);
            }
        }
        
        internal static string PSetCommonReportSettings_DeconvSpec {
            get {
                return ResourceManager.GetString("PSetCommonReportSettings_DeconvSpec", resourceCulture);
            }
        }
        
        internal static string PSetCommonReportSettings_HideEmptyColumns {
            get {
                return ResourceManager.GetString("PSetCommonReportSettings_HideEmptyColumns", resourceCulture);
            }
        }
        
        internal static string PSetCommonReportSettings_LimitHits {
            get {
                return ResourceManager.GetString("PSetCommonReportSettings_LimitHits", resourceCulture);
            }
        }
        
        internal static string PSetCommonReportSettings_MassSpecPeaks {
            get {
                return ResourceManager.GetString("PSetCommonReportSettings_MassSpecPeaks", resourceCulture);
            }
        }
        
        internal static string PSetCommonReportSettings_MaxIdentHits {
            get {
                return ResourceManager.GetString("PSetCommonReportSettings_MaxIdentHits", resourceCulture);
            }
        }
        
        internal static string PSetCommonReportSettings_MSMSSpec {
            get {
                return ResourceManager.GetString("PSetCommonReportSettings_MSMSSpec", resourceCulture);
            }
        }
        
        internal static string PSetCommonReportSettings_MSSpec {
            get {
                return ResourceManager.GetString("PSetCommonReportSettings_MSSpec", resourceCulture);
            }
        }
        
        internal static string PSetCommonReportSettings_NonEmptyLimits {
            get {
                return ResourceManager.GetString("PSetCommonReportSettings_NonEmptyLimits", resourceCulture);
            }
        }
        
        internal static string PSetCommonReportSettings_ShowSampleInfo {
            get {
                return ResourceManager.GetString("PSetCommonReportSettings_ShowSampleInfo", resourceCulture);
            }
        }
        
        internal static string PSetCommonReportSettings_UserChrom {
            get {
                return ResourceManager.GetString("PSetCommonReportSettings_UserChrom", resourceCulture);
            }
        }
        
        internal static string PSetCommonReportSettings_UVSpec {
            get {
                return ResourceManager.GetString("PSetCommonReportSettings_UVSpec", resourceCulture);
            }
        }
        
        internal static string PSetCpdCorrelation_AbsoluteMassAlignWindow {
            get {
                return ResourceManager.GetString("PSetCpdCorrelation_AbsoluteMassAlignWindow", resourceCulture);
            }
        }
        
        internal static string PSetCpdCorrelation_AbsoluteRTAlignWindow {
            get {
                return ResourceManager.GetString("PSetCpdCorrelation_AbsoluteRTAlignWindow", resourceCulture);
            }
        }
        
        internal static string PSetCpdCorrelation_AbsoluteRTTolerance {
            get {
                return ResourceManager.GetString("PSetCpdCorrelation_AbsoluteRTTolerance", resourceCulture);
            }
        }
        
        internal static string PSetCpdCorrelation_DoAbundNormalization {
            get {
                return ResourceManager.GetString("PSetCpdCorrelation_DoAbundNormalization", resourceCulture);
            }
        }
        
        internal static string PSetCpdCorrelation_DoRTCorrection {
            get {
                return ResourceManager.GetString("PSetCpdCorrelation_DoRTCorrection", resourceCulture);
            }
        }
        
        internal static string PSetCpdCorrelation_NormStdMass {
            get {
                return ResourceManager.GetString("PSetCpdCorrelation_NormStdMass", resourceCulture);
            }
        }
        
        internal static string PSetCpdCorrelation_NormStdRT {
            get {
                return ResourceManager.GetString("PSetCpdCorrelation_NormStdRT", resourceCulture);
            }
        }
        
        internal static string PSetCpdCorrelation_RelativeMassAlignWindow {
            get {
                return ResourceManager.GetString("PSetCpdCorrelation_RelativeMassAlignWindow", resourceCulture);
            }
        }
        
        internal static string PSetCpdCorrelation_RelativeRTAlignWindow {
            get {
                return ResourceManager.GetString("PSetCpdCorrelation_RelativeRTAlignWindow", resourceCulture);
            }
        }
        
        internal static string PSetCpdCorrelation_RelativeRTTolerance {
            get {
                return ResourceManager.GetString("PSetCpdCorrelation_RelativeRTTolerance", resourceCulture);
            }
        }
        
        internal static string PSetCpdCorrelation_RTCorrStdList {
            get {
                return ResourceManager.GetString("PSetCpdCorrelation_RTCorrStdList", resourceCulture);
            }
        }
        
        internal static string PSetCpdCorrelation_UseStdsForNormalization {
            get {
                return ResourceManager.GetString("PSetCpdCorrelation_UseStdsForNormalization", resourceCulture);
            }
        }
        
        internal static string PSetCpdCorrelation_UseStdsForRTCorrection {
            get {
                return ResourceManager.GetString("PSetCpdCorrelation_UseStdsForRTCorrection", resourceCulture);
            }
        }
        
        internal static string PSetCpdGroupFilters_ErrorFrequencyMinMFE {
            get {
                return ResourceManager.GetString("PSetCpdGroupFilters_ErrorFrequencyMinMFE", resourceCulture);
            }
        }
        
        internal static string PSetCpdReportSettings_CpdTable {
            get {
                return ResourceManager.GetString("PSetCpdReportSettings_CpdTable", resourceCulture);
            }
        }
        
        internal static string PSetCpdReportSettings_ExcludeDetails {
            get {
                return ResourceManager.GetString("PSetCpdReportSettings_ExcludeDetails", resourceCulture);
            }
        }
        
        internal static string PSetCpdReportSettings_Left_Zoom_Limit {
            get {
                return ResourceManager.GetString("PSetCpdReportSettings_Left_Zoom_Limit", resourceCulture);
            }
        }
        
        internal static string PSetCpdReportSettings_OverlayCpdChrom {
            get {
                return ResourceManager.GetString("PSetCpdReportSettings_OverlayCpdChrom", resourceCulture);
            }
        }
        
        internal static string PSetCpdReportSettings_OverlayPredicted {
            get {
                return ResourceManager.GetString("PSetCpdReportSettings_OverlayPredicted", resourceCulture);
            }
        }
        
        internal static string PSetCpdReportSettings_Right_Zoom_Limit {
            get {
                return ResourceManager.GetString("PSetCpdReportSettings_Right_Zoom_Limit", resourceCulture);
            }
        }
        
        internal static string PSetCpdReportSettings_ShowCpdChrom {
            get {
                return ResourceManager.GetString("PSetCpdReportSettings_ShowCpdChrom", resourceCulture);
            }
        }
        
        internal static string PSetCpdReportSettings_ShowDiffSpectrum {
            get {
                return ResourceManager.GetString("PSetCpdReportSettings_ShowDiffSpectrum", resourceCulture);
            }
        }
        
        internal static string PSetCpdReportSettings_ShowLibrarySpectrum {
            get {
                return ResourceManager.GetString("PSetCpdReportSettings_ShowLibrarySpectrum", resourceCulture);
            }
        }
        
        internal static string PSetCpdReportSettings_ShowMSMSPeak {
            get {
                return ResourceManager.GetString("PSetCpdReportSettings_ShowMSMSPeak", resourceCulture);
            }
        }
        
        internal static string PSetCpdReportSettings_ShowMSMSSpec {
            get {
                return ResourceManager.GetString("PSetCpdReportSettings_ShowMSMSSpec", resourceCulture);
            }
        }
        
        internal static string PSetCpdReportSettings_ShowMSPeakTable {
            get {
                return ResourceManager.GetString("PSetCpdReportSettings_ShowMSPeakTable", resourceCulture);
            }
        }
        
        internal static string PSetCpdReportSettings_ShowMSSpec {
            get {
                return ResourceManager.GetString("PSetCpdReportSettings_ShowMSSpec", resourceCulture);
            }
        }
        
        internal static string PSetCpdReportSettings_ShowMSSpec_Zoom {
            get {
                return ResourceManager.GetString("PSetCpdReportSettings_ShowMSSpec_Zoom", resourceCulture);
            }
        }
        
        internal static string PSetCpdReportSettings_ShowPredicted {
            get {
                return ResourceManager.GetString("PSetCpdReportSettings_ShowPredicted", resourceCulture);
            }
        }
        
        internal static string PSetCpdReportSettings_ShowUserChrom {
            get {
                return ResourceManager.GetString("PSetCpdReportSettings_ShowUserChrom", resourceCulture);
            }
        }
        
        internal static string PSetCpdReportSettings_SortCpdTable {
            get {
                return ResourceManager.GetString("PSetCpdReportSettings_SortCpdTable", resourceCulture);
            }
        }
        
        internal static string PSetCpdReportSettings_SortCpdTableInIncreasing {
            get {
                return ResourceManager.GetString("PSetCpdReportSettings_SortCpdTableInIncreasing", resourceCulture);
            }
        }
        
        internal static string PSetDeconvolution_AutoDetectMassRange {
            get {
                return ResourceManager.GetString("PSetDeconvolution_AutoDetectMassRange", resourceCulture);
            }
        }
        
        internal static string PSetDeconvolution_AverageMass {
            get {
                return ResourceManager.GetString("PSetDeconvolution_AverageMass", resourceCulture);
            }
        }
        
        internal static string PSetDeconvolution_BaselineCutOffFactor {
            get {
                return ResourceManager.GetString("PSetDeconvolution_BaselineCutOffFactor", resourceCulture);
            }
        }
        
        internal static string PSetDeconvolution_ChromType {
            get {
                return ResourceManager.GetString("PSetDeconvolution_ChromType", resourceCulture);
            }
        }
        
        internal static string PSetDeconvolution_DeconvolutionAlgorithm {
            get {
                return ResourceManager.GetString("PSetDeconvolution_DeconvolutionAlgorithm", resourceCulture);
            }
        }
        
        internal static string PSetDeconvolution_ExtractEIC {
            get {
                return ResourceManager.GetString("PSetDeconvolution_ExtractEIC", resourceCulture);
            }
        }
        
        internal static string PSetDeconvolution_IonSpecies {
            get {
                return ResourceManager.GetString("PSetDeconvolution_IonSpecies", resourceCulture);
            }
        }
        
        internal static string PSetDeconvolution_IsotopeWidthType {
            get {
                return ResourceManager.GetString("PSetDeconvolution_IsotopeWidthType", resourceCulture);
            }
        }
        
        internal static string PSetDeconvolution_LimitMzRange {
            get {
                return ResourceManager.GetString("PSetDeconvolution_LimitMzRange", resourceCulture);
            }
        }
        
        internal static string PSetDeconvolution_MassRange {
            get {
                return ResourceManager.GetString("PSetDeconvolution_MassRange", resourceCulture);
            }
        }
        
        internal static string PSetDeconvolution_MassStep {
            get {
                return ResourceManager.GetString("PSetDeconvolution_MassStep", resourceCulture);
            }
        }
        
        internal static string PSetDeconvolution_MinConsecutiveIonSet {
            get {
                return ResourceManager.GetString("PSetDeconvolution_MinConsecutiveIonSet", resourceCulture);
            }
        }
        
        internal static string PSetDeconvolution_MinPercentHeightThreshold {
            get {
                return ResourceManager.GetString("PSetDeconvolution_MinPercentHeightThreshold", resourceCulture);
            }
        }
        
        internal static string PSetDeconvolution_MinProteinFitScore {
            get {
                return ResourceManager.GetString("PSetDeconvolution_MinProteinFitScore", resourceCulture);
            }
        }
        
        internal static string PSetDeconvolution_MzRange {
            get {
                return ResourceManager.GetString("PSetDeconvolution_MzRange", resourceCulture);
            }
        }
        
        internal static string PSetDeconvolution_NumberOfIterations {
            get {
                return ResourceManager.GetString("PSetDeconvolution_NumberOfIterations", resourceCulture);
            }
        }
        
        internal static string PSetDeconvolution_PSetDeconvolution {
            get {
                return ResourceManager.GetString("PSetDeconvolution_PSetDeconvolution", resourceCulture);
            }
        }
        
        internal static string PSetDeconvolution_SingletResolution {
            get {
                return ResourceManager.GetString("PSetDeconvolution_SingletResolution", resourceCulture);
            }
        }
        
        internal static string PSetDeconvolution_SingletWidth {
            get {
                return ResourceManager.GetString("PSetDeconvolution_SingletWidth", resourceCulture);
            }
        }
        
        internal static string PSetDeconvolution_SnrThreshold {
            get {
                return ResourceManager.GetString("PSetDeconvolution_SnrThreshold", resourceCulture);
            }
        }
        
        internal static string PSetDeconvolution_SpecifiedIsotopeWidth {
            get {
                return ResourceManager.GetString("PSetDeconvolution_SpecifiedIsotopeWidth", resourceCulture);
            }
        }
        
        internal static string PSetDeconvolution_SubtractBaseline {
            get {
                return ResourceManager.GetString("PSetDeconvolution_SubtractBaseline", resourceCulture);
            }
        }
        
        internal static string PSetDeconvolution_ValidationMsg_1 {
            get {
                return ResourceManager.GetString("PSetDeconvolution_ValidationMsg_1", resourceCulture);
            }
        }
        
        internal static string PSetDeconvolution_ValidationMsg_2 {
            get {
                return ResourceManager.GetString("PSetDeconvolution_ValidationMsg_2", resourceCulture);
            }
        }
        
        internal static string PSetDeconvolution_ValidationMsg_3 {
            get {
                return ResourceManager.GetString("PSetDeconvolution_ValidationMsg_3", resourceCulture);
            }
        }
        
        internal static string PSetDeconvolution_ValidationMsg_4 {
            get {
                return ResourceManager.GetString("PSetDeconvolution_ValidationMsg_4", resourceCulture);
            }
        }
        
        internal static string PSetDeconvolution_ValidationMsg_5 {
            get {
                return ResourceManager.GetString("PSetDeconvolution_ValidationMsg_5", resourceCulture);
            }
        }
        
        internal static string PSetDeconvolution_ValidationMsg_6 {
            get {
                return ResourceManager.GetString("PSetDeconvolution_ValidationMsg_6", resourceCulture);
            }
        }
        
        internal static string PSetDeconvolution_ValidationMsg_7 {
            get {
                return ResourceManager.GetString("PSetDeconvolution_ValidationMsg_7", resourceCulture);
            }
        }
        
        internal static string PSetDeconvolution_WidthType {
            get {
                return ResourceManager.GetString("PSetDeconvolution_WidthType", resourceCulture);
            }
        }
        
        internal static string PSetExcludeMass_AsymmetricMzWidthHigh {
            get {
                return ResourceManager.GetString("PSetExcludeMass_AsymmetricMzWidthHigh", resourceCulture);
            }
        }
        
        internal static string PSetExcludeMass_AsymmetricMzWidthLow {
            get {
                return ResourceManager.GetString("PSetExcludeMass_AsymmetricMzWidthLow", resourceCulture);
            }
        }
        
        internal static string PSetExcludeMass_ExcludeMasses {
            get {
                return ResourceManager.GetString("PSetExcludeMass_ExcludeMasses", resourceCulture);
            }
        }
        
        internal static string PSetExcludeMass_ExcludeMassRanges {
            get {
                return ResourceManager.GetString("PSetExcludeMass_ExcludeMassRanges", resourceCulture);
            }
        }
        
        internal static string PSetExcludeMass_PSetExcludeMass {
            get {
                return ResourceManager.GetString("PSetExcludeMass_PSetExcludeMass", resourceCulture);
            }
        }
        
        internal static string PSetExcludeMass_SingleMzExpansionMode {
            get {
                return ResourceManager.GetString("PSetExcludeMass_SingleMzExpansionMode", resourceCulture);
            }
        }
        
        internal static string PSetExcludeMass_SingleMzWidth {
            get {
                return ResourceManager.GetString("PSetExcludeMass_SingleMzWidth", resourceCulture);
            }
        }
        
        internal static string PSetExcludeMass_SinglePpmWidth {
            get {
                return ResourceManager.GetString("PSetExcludeMass_SinglePpmWidth", resourceCulture);
            }
        }
        
        internal static string PSetExcludeMass_ValidationMsg_1 {
            get {
                return ResourceManager.GetString("PSetExcludeMass_ValidationMsg_1", resourceCulture);
            }
        }
        
        internal static string PSetExtractChrom_AsymmetricMzWidthHigh {
            get {
                return ResourceManager.GetString("PSetExtractChrom_AsymmetricMzWidthHigh", resourceCulture);
            }
        }
        
        internal static string PSetExtractChrom_AsymmetricMzWidthLow {
            get {
                return ResourceManager.GetString("PSetExtractChrom_AsymmetricMzWidthLow", resourceCulture);
            }
        }
        
        internal static string PSetExtractChrom_ChargeStateLimit {
            get {
                return ResourceManager.GetString("PSetExtractChrom_ChargeStateLimit", resourceCulture);
            }
        }
        
        internal static string PSetExtractChrom_ChromatogramType {
            get {
                return ResourceManager.GetString("PSetExtractChrom_ChromatogramType", resourceCulture);
            }
        }
        
        internal static string PSetExtractChrom_CollisionEnergy {
            get {
                return ResourceManager.GetString("PSetExtractChrom_CollisionEnergy", resourceCulture);
            }
        }
        
        internal static string PSetExtractChrom_CompensationField {
            get {
                return ResourceManager.GetString("PSetExtractChrom_CompensationField", resourceCulture);
            }
        }
        
        internal static string PSetExtractChrom_DesiredMSStorage {
            get {
                return ResourceManager.GetString("PSetExtractChrom_DesiredMSStorage", resourceCulture);
            }
        }
        
        internal static string PSetExtractChrom_DeviceName {
            get {
                return ResourceManager.GetString("PSetExtractChrom_DeviceName", resourceCulture);
            }
        }
        
        internal static string PSetExtractChrom_DispersionField {
            get {
                return ResourceManager.GetString("PSetExtractChrom_DispersionField", resourceCulture);
            }
        }
        
        internal static string PSetExtractChrom_DoCycleSum {
            get {
                return ResourceManager.GetString("PSetExtractChrom_DoCycleSum", resourceCulture);
            }
        }
        
        internal static string PSetExtractChrom_ExtractOneChromPerScanSeg {
            get {
                return ResourceManager.GetString("PSetExtractChrom_ExtractOneChromPerScanSeg", resourceCulture);
            }
        }
        
        internal static string PSetExtractChrom_FragmentorVoltage {
            get {
                return ResourceManager.GetString("PSetExtractChrom_FragmentorVoltage", resourceCulture);
            }
        }
        
        internal static string PSetExtractChrom_IncludeMassRanges {
            get {
                return ResourceManager.GetString("PSetExtractChrom_IncludeMassRanges", resourceCulture);
            }
        }
        
        internal static string PSetExtractChrom_IncludeMassRanges_1 {
            get {
                return ResourceManager.GetString("PSetExtractChrom_IncludeMassRanges_1", resourceCulture);
            }
        }
        
        internal static string PSetExtractChrom_Integrate {
            get {
                return ResourceManager.GetString("PSetExtractChrom_Integrate", resourceCulture);
            }
        }
        
        internal static string PSetExtractChrom_IonizationMode {
            get {
                return ResourceManager.GetString("PSetExtractChrom_IonizationMode", resourceCulture);
            }
        }
        
        internal static string PSetExtractChrom_IonPolarity {
            get {
                return ResourceManager.GetString("PSetExtractChrom_IonPolarity", resourceCulture);
            }
        }
        
        internal static string PSetExtractChrom_MSLevel {
            get {
                return ResourceManager.GetString("PSetExtractChrom_MSLevel", resourceCulture);
            }
        }
        
        internal static string PSetExtractChrom_MSScanType {
            get {
                return ResourceManager.GetString("PSetExtractChrom_MSScanType", resourceCulture);
            }
        }
        
        internal static string PSetExtractChrom_MzOfInterest {
            get {
                return ResourceManager.GetString("PSetExtractChrom_MzOfInterest", resourceCulture);
            }
        }
        
        internal static string PSetExtractChrom_MzOfInterest_1 {
            get {
                return ResourceManager.GetString("PSetExtractChrom_MzOfInterest_1", resourceCulture);
            }
        }
        
        internal static string PSetExtractChrom_MzOfInterest_2 {
            get {
                return ResourceManager.GetString("PSetExtractChrom_MzOfInterest_2", resourceCulture);
            }
        }
        
        internal static string PSetExtractChrom_MzOfInterest_3 {
            get {
                return ResourceManager.GetString("PSetExtractChrom_MzOfInterest_3", resourceCulture);
            }
        }
        
        internal static string PSetExtractChrom_MzOfInterest_4 {
            get {
                return ResourceManager.GetString("PSetExtractChrom_MzOfInterest_4", resourceCulture);
            }
        }
        
        internal static string PSetExtractChrom_OrdinalNumber {
            get {
                return ResourceManager.GetString("PSetExtractChrom_OrdinalNumber", resourceCulture);
            }
        }
        
        internal static string PSetExtractChrom_PSetExtractChrom {
            get {
                return ResourceManager.GetString("PSetExtractChrom_PSetExtractChrom", resourceCulture);
            }
        }
        
        internal static string PSetExtractChrom_QuadDetectorGain {
            get {
                return ResourceManager.GetString("PSetExtractChrom_QuadDetectorGain", resourceCulture);
            }
        }
        
        internal static string PSetExtractChrom_QuadEMV {
            get {
                return ResourceManager.GetString("PSetExtractChrom_QuadEMV", resourceCulture);
            }
        }
        
        internal static string PSetExtractChrom_ReferenceWavelength {
            get {
                return ResourceManager.GetString("PSetExtractChrom_ReferenceWavelength", resourceCulture);
            }
        }
        
        internal static string PSetExtractChrom_ScanRange {
            get {
                return ResourceManager.GetString("PSetExtractChrom_ScanRange", resourceCulture);
            }
        }
        
        internal static string PSetExtractChrom_ScanSegmentNumber {
            get {
                return ResourceManager.GetString("PSetExtractChrom_ScanSegmentNumber", resourceCulture);
            }
        }
        
        internal static string PSetExtractChrom_SignalDecsription {
            get {
                return ResourceManager.GetString("PSetExtractChrom_SignalDecsription", resourceCulture);
            }
        }
        
        internal static string PSetExtractChrom_SignalName {
            get {
                return ResourceManager.GetString("PSetExtractChrom_SignalName", resourceCulture);
            }
        }
        
        internal static string PSetExtractChrom_SignalWavelength {
            get {
                return ResourceManager.GetString("PSetExtractChrom_SignalWavelength", resourceCulture);
            }
        }
        
        internal static string PSetExtractChrom_SingleChromatogram {
            get {
                return ResourceManager.GetString("PSetExtractChrom_SingleChromatogram", resourceCulture);
            }
        }
        
        internal static string PSetExtractChrom_SingleMzExpansionMode {
            get {
                return ResourceManager.GetString("PSetExtractChrom_SingleMzExpansionMode", resourceCulture);
            }
        }
        
        internal static string PSetExtractChrom_SingleMzWidth {
            get {
                return ResourceManager.GetString("PSetExtractChrom_SingleMzWidth", resourceCulture);
            }
        }
        
        internal static string PSetExtractChrom_SinglePpmWidth {
            get {
                return ResourceManager.GetString("PSetExtractChrom_SinglePpmWidth", resourceCulture);
            }
        }
        
        internal static string PSetExtractChrom_UseReference {
            get {
                return ResourceManager.GetString("PSetExtractChrom_UseReference", resourceCulture);
            }
        }
        
        internal static string PSetExtractChrom_YValueInCounts {
            get {
                return ResourceManager.GetString("PSetExtractChrom_YValueInCounts", resourceCulture);
            }
        }
        
        internal static string PSetExtractChromIcp_YDataValueType {
            get {
                return ResourceManager.GetString("PSetExtractChromIcp_YDataValueType", resourceCulture);
            }
        }
        
        internal static string PsetExtractMsMsSpectrumPerCE {
            get {
                return ResourceManager.GetString("PsetExtractMsMsSpectrumPerCE", resourceCulture);
            }
        }
        
        internal static string PSetExtractSpectrum_AddType {
            get {
                return ResourceManager.GetString("PSetExtractSpectrum_AddType", resourceCulture);
            }
        }
        
        internal static string PSetExtractSpectrum_IonPolarity {
            get {
                return ResourceManager.GetString("PSetExtractSpectrum_IonPolarity", resourceCulture);
            }
        }
        
        internal static string PSetExtractSpectrum_MassRange {
            get {
                return ResourceManager.GetString("PSetExtractSpectrum_MassRange", resourceCulture);
            }
        }
        
        internal static string PSetExtractSpectrum_MSLevel {
            get {
                return ResourceManager.GetString("PSetExtractSpectrum_MSLevel", resourceCulture);
            }
        }
        
        internal static string PSetExtractSpectrum_MSScanType {
            get {
                return ResourceManager.GetString("PSetExtractSpectrum_MSScanType", resourceCulture);
            }
        }
        
        internal static string PSetExtractSpectrum_MzOfInterest {
            get {
                return ResourceManager.GetString("PSetExtractSpectrum_MzOfInterest", resourceCulture);
            }
        }
        
        internal static string PSetExtractSpectrum_OrdinalNumber {
            get {
                return ResourceManager.GetString("PSetExtractSpectrum_OrdinalNumber", resourceCulture);
            }
        }
        
        internal static string PSetExtractSpectrum_PSetExtractSpectrum {
            get {
                return ResourceManager.GetString("PSetExtractSpectrum_PSetExtractSpectrum", resourceCulture);
            }
        }
        
        internal static string PSetExtractSpectrum_QuadDetectorGain {
            get {
                return ResourceManager.GetString("PSetExtractSpectrum_QuadDetectorGain", resourceCulture);
            }
        }
    }
}
