namespace Agilent.MassSpectrometry.DataAnalysis {
    internal partial class Resources {
        
        internal static string MfeMsPeak_ResultAttribute_GeneratedFormulaIonSpecies {
            get {
                return ResourceManager.GetString("MfeMsPeak_ResultAttribute_GeneratedFormulaIonSpecies", resourceCulture);
            }
        }
        
        internal static string MfeMsPeak_ResultAttribute_GeneratedFormulaIonSpecies_A {
            get {
                return ResourceManager.GetString("MfeMsPeak_ResultAttribute_GeneratedFormulaIonSpecies_A", resourceCulture);
            }
        }
        
        internal static string MfeMsPeak_ResultAttribute_GeneratedFormulaIonSpecies_D {
            get {
                return ResourceManager.GetString("MfeMsPeak_ResultAttribute_GeneratedFormulaIonSpecies_D", resourceCulture);
            }
        }
        
        internal static string MfeMsPeak_ResultAttribute_GeneratedMolecularFormula {
            get {
                return ResourceManager.GetString("MfeMsPeak_ResultAttribute_GeneratedMolecularFormula", resourceCulture);
            }
        }
        
        internal static string MfeMsPeak_ResultAttribute_GeneratedMolecularFormula_A {
            get {
                return ResourceManager.GetString("MfeMsPeak_ResultAttribute_GeneratedMolecularFormula_A", resourceCulture);
            }
        }
        
        internal static string MfeMsPeak_ResultAttribute_GeneratedMolecularFormula_D {
            get {
                return ResourceManager.GetString("MfeMsPeak_ResultAttribute_GeneratedMolecularFormula_D", resourceCulture);
            }
        }
        
        internal static string MfeMsPeak_ResultAttribute_Height {
            get {
                return ResourceManager.GetString("MfeMsPeak_ResultAttribute_Height", resourceCulture);
            }
        }
        
        internal static string MfeMsPeak_ResultAttribute_Height_A {
            get {
                return ResourceManager.GetString("MfeMsPeak_ResultAttribute_Height_A", resourceCulture);
            }
        }
        
        internal static string MfeMsPeak_ResultAttribute_Height_D {
            get {
                return ResourceManager.GetString("MfeMsPeak_ResultAttribute_Height_D", resourceCulture);
            }
        }
        
        internal static string MfeMsPeak_ResultAttribute_HeightPercent {
            get {
                return ResourceManager.GetString("MfeMsPeak_ResultAttribute_HeightPercent", resourceCulture);
            }
        }
        
        internal static string MfeMsPeak_ResultAttribute_HeightPercent_A {
            get {
                return ResourceManager.GetString("MfeMsPeak_ResultAttribute_HeightPercent_A", resourceCulture);
            }
        }
        
        internal static string MfeMsPeak_ResultAttribute_HeightPercent_D {
            get {
                return ResourceManager.GetString("MfeMsPeak_ResultAttribute_HeightPercent_D", resourceCulture);
            }
        }
        
        internal static string MfeMsPeak_ResultAttribute_IonDetectorMode {
            get {
                return ResourceManager.GetString("MfeMsPeak_ResultAttribute_IonDetectorMode", resourceCulture);
            }
        }
        
        internal static string MfeMsPeak_ResultAttribute_IonDetectorMode_A {
            get {
                return ResourceManager.GetString("MfeMsPeak_ResultAttribute_IonDetectorMode_A", resourceCulture);
            }
        }
        
        internal static string MfeMsPeak_ResultAttribute_IonDetectorMode_D {
            get {
                return ResourceManager.GetString("MfeMsPeak_ResultAttribute_IonDetectorMode_D", resourceCulture);
            }
        }
        
        internal static string MfeMsPeak_ResultAttribute_IonSpecies_D {
            get {
                return ResourceManager.GetString("MfeMsPeak_ResultAttribute_IonSpecies_D", resourceCulture);
            }
        }
        
        internal static string MfeMsPeak_ResultAttribute_IsotopeCluster {
            get {
                return ResourceManager.GetString("MfeMsPeak_ResultAttribute_IsotopeCluster", resourceCulture);
            }
        }
        
        internal static string MfeMsPeak_ResultAttribute_IsotopeCluster_A {
            get {
                return ResourceManager.GetString("MfeMsPeak_ResultAttribute_IsotopeCluster_A", resourceCulture);
            }
        }
        
        internal static string MfeMsPeak_ResultAttribute_IsotopeCluster_D {
            get {
                return ResourceManager.GetString("MfeMsPeak_ResultAttribute_IsotopeCluster_D", resourceCulture);
            }
        }
        
        internal static string MfeMsPeak_ResultAttribute_LowestIsotopeMz {
            get {
                return ResourceManager.GetString("MfeMsPeak_ResultAttribute_LowestIsotopeMz", resourceCulture);
            }
        }
        
        internal static string MfeMsPeak_ResultAttribute_LowestIsotopeMz_A {
            get {
                return ResourceManager.GetString("MfeMsPeak_ResultAttribute_LowestIsotopeMz_A", resourceCulture);
            }
        }
        
        internal static string MfeMsPeak_ResultAttribute_LowestIsotopeMz_D {
            get {
                return ResourceManager.GetString("MfeMsPeak_ResultAttribute_LowestIsotopeMz_D", resourceCulture);
            }
        }
        
        internal static string MfeMsPeak_ResultAttribute_MaxY {
            get {
                return ResourceManager.GetString("MfeMsPeak_ResultAttribute_MaxY", resourceCulture);
            }
        }
        
        internal static string MfeMsPeak_ResultAttribute_MaxY_A {
            get {
                return ResourceManager.GetString("MfeMsPeak_ResultAttribute_MaxY_A", resourceCulture);
            }
        }
        
        internal static string MfeMsPeak_ResultAttribute_MaxY_D {
            get {
                return ResourceManager.GetString("MfeMsPeak_ResultAttribute_MaxY_D", resourceCulture);
            }
        }
        
        internal static string MfeMsPeak_ResultAttribute_MonoisotopicMz {
            get {
                return ResourceManager.GetString("MfeMsPeak_ResultAttribute_MonoisotopicMz", resourceCulture);
            }
        }
        
        internal static string MfeMsPeak_ResultAttribute_MonoisotopicMz_A {
            get {
                return ResourceManager.GetString("MfeMsPeak_ResultAttribute_MonoisotopicMz_A", resourceCulture);
            }
        }
        
        internal static string MfeMsPeak_ResultAttribute_MonoisotopicMz_D {
            get {
                return ResourceManager.GetString("MfeMsPeak_ResultAttribute_MonoisotopicMz_D", resourceCulture);
            }
        }
        
        internal static string MfeMsPeak_ResultAttribute_None {
            get {
                return ResourceManager.GetString("MfeMsPeak_ResultAttribute_None", resourceCulture);
            }
        }
        
        internal static string MfeMsPeak_ResultAttribute_NormalizedHeightPct {
            get {
                return ResourceManager.GetString("MfeMsPeak_ResultAttribute_NormalizedHeightPct", resourceCulture);
            }
        }
        
        internal static string MfeMsPeak_ResultAttribute_NormalizedHeightPct_A {
            get {
                return ResourceManager.GetString("MfeMsPeak_ResultAttribute_NormalizedHeightPct_A", resourceCulture);
            }
        }
        
        internal static string MfeMsPeak_ResultAttribute_PeakNumber {
            get {
                return ResourceManager.GetString("MfeMsPeak_ResultAttribute_PeakNumber", resourceCulture);
            }
        }
        
        internal static string MfeMsPeak_ResultAttribute_PeakNumber_A {
            get {
                return ResourceManager.GetString("MfeMsPeak_ResultAttribute_PeakNumber_A", resourceCulture);
            }
        }
        
        internal static string MfeMsPeak_ResultAttribute_PeakNumber_D {
            get {
                return ResourceManager.GetString("MfeMsPeak_ResultAttribute_PeakNumber_D", resourceCulture);
            }
        }
        
        internal static string MfeMsPeak_ResultAttribute_ReferenceIonSpecies {
            get {
                return ResourceManager.GetString("MfeMsPeak_ResultAttribute_ReferenceIonSpecies", resourceCulture);
            }
        }
        
        internal static string MfeMsPeak_ResultAttribute_ReferenceIonSpecies_A {
            get {
                return ResourceManager.GetString("MfeMsPeak_ResultAttribute_ReferenceIonSpecies_A", resourceCulture);
            }
        }
        
        internal static string MfeMsPeak_ResultAttribute_ReferenceIonSpecies_D {
            get {
                return ResourceManager.GetString("MfeMsPeak_ResultAttribute_ReferenceIonSpecies_D", resourceCulture);
            }
        }
        
        internal static string MfeMsPeak_ResultAttribute_ReferenceMolecularFormula {
            get {
                return ResourceManager.GetString("MfeMsPeak_ResultAttribute_ReferenceMolecularFormula", resourceCulture);
            }
        }
        
        internal static string MfeMsPeak_ResultAttribute_ReferenceMolecularFormula_A {
            get {
                return ResourceManager.GetString("MfeMsPeak_ResultAttribute_ReferenceMolecularFormula_A", resourceCulture);
            }
        }
        
        internal static string MfeMsPeak_ResultAttribute_ReferenceMolecularFormula_D {
            get {
                return ResourceManager.GetString("MfeMsPeak_ResultAttribute_ReferenceMolecularFormula_D", resourceCulture);
            }
        }
        
        internal static string MfeMsPeak_ResultAttribute_RejectionFlag {
            get {
                return ResourceManager.GetString("MfeMsPeak_ResultAttribute_RejectionFlag", resourceCulture);
            }
        }
        
        internal static string MfeMsPeak_ResultAttribute_RejectionFlag_A {
            get {
                return ResourceManager.GetString("MfeMsPeak_ResultAttribute_RejectionFlag_A", resourceCulture);
            }
        }
        
        internal static string MfeMsPeak_ResultAttribute_RejectionFlag_D {
            get {
                return ResourceManager.GetString("MfeMsPeak_ResultAttribute_RejectionFlag_D", resourceCulture);
            }
        }
        
        internal static string MfeMsPeak_ResultAttribute_RelativeDifference {
            get {
                return ResourceManager.GetString("MfeMsPeak_ResultAttribute_RelativeDifference", resourceCulture);
            }
        }
        
        internal static string MfeMsPeak_ResultAttribute_RelativeDifference_A {
            get {
                return ResourceManager.GetString("MfeMsPeak_ResultAttribute_RelativeDifference_A", resourceCulture);
            }
        }
        
        internal static string MfeMsPeak_ResultAttribute_RelativeDifference_D {
            get {
                return ResourceManager.GetString("MfeMsPeak_ResultAttribute_RelativeDifference_D", resourceCulture);
            }
        }
        
        internal static string MfeMsPeak_ResultAttribute_Resolution {
            get {
                return ResourceManager.GetString("MfeMsPeak_ResultAttribute_Resolution", resourceCulture);
            }
        }
        
        internal static string MfeMsPeak_ResultAttribute_Resolution_A {
            get {
                return ResourceManager.GetString("MfeMsPeak_ResultAttribute_Resolution_A", resourceCulture);
            }
        }
        
        internal static string MfeMsPeak_ResultAttribute_Resolution_D {
            get {
                return ResourceManager.GetString("MfeMsPeak_ResultAttribute_Resolution_D", resourceCulture);
            }
        }
        
        internal static string MfeMsPeak_ResultAttribute_SaturationWarning {
            get {
                return ResourceManager.GetString("MfeMsPeak_ResultAttribute_SaturationWarning", resourceCulture);
            }
        }
        
        internal static string MfeMsPeak_ResultAttribute_SaturationWarning_A {
            get {
                return ResourceManager.GetString("MfeMsPeak_ResultAttribute_SaturationWarning_A", resourceCulture);
            }
        }
        
        internal static string MfeMsPeak_ResultAttribute_SaturationWarning_D {
            get {
                return ResourceManager.GetString("MfeMsPeak_ResultAttribute_SaturationWarning_D", resourceCulture);
            }
        }
        
        internal static string MfeMsPeak_ResultAttribute_StartX {
            get {
                return ResourceManager.GetString("MfeMsPeak_ResultAttribute_StartX", resourceCulture);
            }
        }
        
        internal static string MfeMsPeak_ResultAttribute_StartX_A {
            get {
                return ResourceManager.GetString("MfeMsPeak_ResultAttribute_StartX_A", resourceCulture);
            }
        }
        
        internal static string MfeMsPeak_ResultAttribute_StartX_D {
            get {
                return ResourceManager.GetString("MfeMsPeak_ResultAttribute_StartX_D", resourceCulture);
            }
        }
        
        internal static string MfeMsPeak_ResultAttribute_StartY {
            get {
                return ResourceManager.GetString("MfeMsPeak_ResultAttribute_StartY", resourceCulture);
            }
        }
        
        internal static string MfeMsPeak_ResultAttribute_StartY_A {
            get {
                return ResourceManager.GetString("MfeMsPeak_ResultAttribute_StartY_A", resourceCulture);
            }
        }
        
        internal static string MfeMsPeak_ResultAttribute_StartY_D {
            get {
                return ResourceManager.GetString("MfeMsPeak_ResultAttribute_StartY_D", resourceCulture);
            }
        }
        
        internal static string MfeMsPeak_ResultAttribute_SummaryMolecularFormula {
            get {
                return ResourceManager.GetString("MfeMsPeak_ResultAttribute_SummaryMolecularFormula", resourceCulture);
            }
        }
        
        internal static string MfeMsPeak_ResultAttribute_SummaryMolecularFormula_A {
            get {
                return ResourceManager.GetString("MfeMsPeak_ResultAttribute_SummaryMolecularFormula_A", resourceCulture);
            }
        }
        
        internal static string MfeMsPeak_ResultAttribute_SummaryMolecularFormula_D {
            get {
                return ResourceManager.GetString("MfeMsPeak_ResultAttribute_SummaryMolecularFormula_D", resourceCulture);
            }
        }
        
        internal static string MfeMsPeak_ResultAttribute_TargetCpdIonSpecies {
            get {
                return ResourceManager.GetString("MfeMsPeak_ResultAttribute_TargetCpdIonSpecies", resourceCulture);
            }
        }
        
        internal static string MfeMsPeak_ResultAttribute_TargetCpdIonSpecies_A {
            get {
                return ResourceManager.GetString("MfeMsPeak_ResultAttribute_TargetCpdIonSpecies_A", resourceCulture);
            }
        }
        
        internal static string MfeMsPeak_ResultAttribute_TargetCpdIonSpecies_D {
            get {
                return ResourceManager.GetString("MfeMsPeak_ResultAttribute_TargetCpdIonSpecies_D", resourceCulture);
            }
        }
        
        internal static string MfeMsPeak_ResultAttribute_TargetMolecularFormula {
            get {
                return ResourceManager.GetString("MfeMsPeak_ResultAttribute_TargetMolecularFormula", resourceCulture);
            }
        }
        
        internal static string MfeMsPeak_ResultAttribute_TargetMolecularFormula_A {
            get {
                return ResourceManager.GetString("MfeMsPeak_ResultAttribute_TargetMolecularFormula_A", resourceCulture);
            }
        }
        
        internal static string MfeMsPeak_ResultAttribute_TargetMolecularFormula_D {
            get {
                return ResourceManager.GetString("MfeMsPeak_ResultAttribute_TargetMolecularFormula_D", resourceCulture);
            }
        }
        
        internal static string MfeMsPeak_ResultAttribute_Volume {
            get {
                return ResourceManager.GetString("MfeMsPeak_ResultAttribute_Volume", resourceCulture);
            }
        }
        
        internal static string MfeMsPeak_ResultAttribute_Volume_A {
            get {
                return ResourceManager.GetString("MfeMsPeak_ResultAttribute_Volume_A", resourceCulture);
            }
        }
        
        internal static string MfeMsPeak_ResultAttribute_Volume_D {
            get {
                return ResourceManager.GetString("MfeMsPeak_ResultAttribute_Volume_D", resourceCulture);
            }
        }
        
        internal static string MfeMsPeak_ResultAttribute_Width {
            get {
                return ResourceManager.GetString("MfeMsPeak_ResultAttribute_Width", resourceCulture);
            }
        }
        
        internal static string MfeMsPeak_ResultAttribute_Width_A {
            get {
                return ResourceManager.GetString("MfeMsPeak_ResultAttribute_Width_A", resourceCulture);
            }
        }
        
        internal static string MfeMsPeak_ResultAttribute_Width_D {
            get {
                return ResourceManager.GetString("MfeMsPeak_ResultAttribute_Width_D", resourceCulture);
            }
        }
        
        internal static string MfeMsPeak_ResultAttribute_Width2D {
            get {
                return ResourceManager.GetString("MfeMsPeak_ResultAttribute_Width2D", resourceCulture);
            }
        }
        
        internal static string MfeMsPeak_ResultAttribute_Width2D_A {
            get {
                return ResourceManager.GetString("MfeMsPeak_ResultAttribute_Width2D_A", resourceCulture);
            }
        }
        
        internal static string MfeMsPeak_ResultAttribute_Width2D_D {
            get {
                return ResourceManager.GetString("MfeMsPeak_ResultAttribute_Width2D_D", resourceCulture);
            }
        }
        
        internal static string Min_Max_Range_Is_Allowed {
            get {
                return ResourceManager.GetString("Min_Max_Range_Is_Allowed", resourceCulture);
            }
        }
        
        internal static string MinMax_Or_CenterWidth_Range_Allowed {
            get {
                return ResourceManager.GetString("MinMax_Or_CenterWidth_Range_Allowed", resourceCulture);
            }
        }
        
        internal static string MinusSign {
            get {
                return ResourceManager.GetString("MinusSign", resourceCulture);
            }
        }
        
        internal static string MixedSign {
            get {
                return ResourceManager.GetString("MixedSign", resourceCulture);
            }
        }
        
        internal static string molFileDoesNotExist {
            get {
                return ResourceManager.GetString("molFileDoesNotExist", resourceCulture);
            }
        }
        
        internal static string MSChromatogram {
            get {
                return ResourceManager.GetString("MSChromatogram", resourceCulture);
            }
        }
        
        internal static string MSChromPeak_ResultAttribute_AccumulationTime {
            get {
                return ResourceManager.GetString("MSChromPeak_ResultAttribute_AccumulationTime", resourceCulture);
            }
        }
        
        internal static string MSChromPeak_ResultAttribute_AccumulationTime_A {
            get {
                return ResourceManager.GetString("MSChromPeak_ResultAttribute_AccumulationTime_A", resourceCulture);
            }
        }
        
        internal static string MSChromPeak_ResultAttribute_AccumulationTime_D {
            get {
                return ResourceManager.GetString("MSChromPeak_ResultAttribute_AccumulationTime_D", resourceCulture);
            }
        }
        
        internal static string MSChromPeak_ResultAttribute_Base1End {
            get {
                return ResourceManager.GetString("MSChromPeak_ResultAttribute_Base1End", resourceCulture);
            }
        }
        
        internal static string MSChromPeak_ResultAttribute_Base1End_A {
            get {
                return ResourceManager.GetString("MSChromPeak_ResultAttribute_Base1End_A", resourceCulture);
            }
        }
        
        internal static string MSChromPeak_ResultAttribute_Base1End_D {
            get {
                return ResourceManager.GetString("MSChromPeak_ResultAttribute_Base1End_D", resourceCulture);
            }
        }
        
        internal static string MSChromPeak_ResultAttribute_Base1Start {
            get {
                return ResourceManager.GetString("MSChromPeak_ResultAttribute_Base1Start", resourceCulture);
            }
        }
        
        internal static string MSChromPeak_ResultAttribute_Base1Start_A {
            get {
                return ResourceManager.GetString("MSChromPeak_ResultAttribute_Base1Start_A", resourceCulture);
            }
        }
        
        internal static string MSChromPeak_ResultAttribute_Base1Start_D {
            get {
                return ResourceManager.GetString("MSChromPeak_ResultAttribute_Base1Start_D", resourceCulture);
            }
        }
        
        internal static string MSChromPeak_ResultAttribute_Base2End {
            get {
                return ResourceManager.GetString("MSChromPeak_ResultAttribute_Base2End", resourceCulture);
            }
        }
        
        internal static string MSChromPeak_ResultAttribute_Base2End_A {
            get {
                return ResourceManager.GetString("MSChromPeak_ResultAttribute_Base2End_A", resourceCulture);
            }
        }
        
        internal static string MSChromPeak_ResultAttribute_Base2End_D {
            get {
                return ResourceManager.GetString("MSChromPeak_ResultAttribute_Base2End_D", resourceCulture);
            }
        }
        
        internal static string MSChromPeak_ResultAttribute_Base2Start {
            get {
                return ResourceManager.GetString("MSChromPeak_ResultAttribute_Base2Start", resourceCulture);
            }
        }
        
        internal static string MSChromPeak_ResultAttribute_Base2Start_A {
            get {
                return ResourceManager.GetString("MSChromPeak_ResultAttribute_Base2Start_A", resourceCulture);
            }
        }
        
        internal static string MSChromPeak_ResultAttribute_Base2Start_D {
            get {
                return ResourceManager.GetString("MSChromPeak_ResultAttribute_Base2Start_D", resourceCulture);
            }
        }
        
        internal static string MSChromPeak_ResultAttribute_BaselineType {
            get {
                return ResourceManager.GetString("MSChromPeak_ResultAttribute_BaselineType", resourceCulture);
            }
        }
        
        internal static string MSChromPeak_ResultAttribute_BaselineType_A {
            get {
                return ResourceManager.GetString("MSChromPeak_ResultAttribute_BaselineType_A", resourceCulture);
            }
        }
        
        internal static string MSChromPeak_ResultAttribute_BaselineType_D {
            get {
                return ResourceManager.GetString("MSChromPeak_ResultAttribute_BaselineType_D", resourceCulture);
            }
        }
        
        internal static string MSChromPeak_ResultAttribute_BasePeakMz {
            get {
                return ResourceManager.GetString("MSChromPeak_ResultAttribute_BasePeakMz", resourceCulture);
            }
        }
        
        internal static string MSChromPeak_ResultAttribute_BasePeakMz_A {
            get {
                return ResourceManager.GetString("MSChromPeak_ResultAttribute_BasePeakMz_A", resourceCulture);
            }
        }
        
        internal static string MSChromPeak_ResultAttribute_BasePeakMz_D {
            get {
                return ResourceManager.GetString("MSChromPeak_ResultAttribute_BasePeakMz_D", resourceCulture);
            }
        }
        
        internal static string MSChromPeak_ResultAttribute_CapacityFactor {
            get {
                return ResourceManager.GetString("MSChromPeak_ResultAttribute_CapacityFactor", resourceCulture);
            }
        }
        
        internal static string MSChromPeak_ResultAttribute_CapacityFactor_A {
            get {
                return ResourceManager.GetString("MSChromPeak_ResultAttribute_CapacityFactor_A", resourceCulture);
            }
        }
        
        internal static string MSChromPeak_ResultAttribute_CapacityFactor_D {
            get {
                return ResourceManager.GetString("MSChromPeak_ResultAttribute_CapacityFactor_D", resourceCulture);
            }
        }
        
        internal static string MSChromPeak_ResultAttribute_CenterX {
            get {
                return ResourceManager.GetString("MSChromPeak_ResultAttribute_CenterX", resourceCulture);
            }
        }
        
        internal static string MSChromPeak_ResultAttribute_CenterX_A {
            get {
                return ResourceManager.GetString("MSChromPeak_ResultAttribute_CenterX_A", resourceCulture);
            }
        }
        
        internal static string MSChromPeak_ResultAttribute_CenterX_D {
            get {
                return ResourceManager.GetString("MSChromPeak_ResultAttribute_CenterX_D", resourceCulture);
            }
        }
        
        internal static string MSChromPeak_ResultAttribute_CompoundName {
            get {
                return ResourceManager.GetString("MSChromPeak_ResultAttribute_CompoundName", resourceCulture);
            }
        }
        
        internal static string MSChromPeak_ResultAttribute_CompoundName_A {
            get {
                return ResourceManager.GetString("MSChromPeak_ResultAttribute_CompoundName_A", resourceCulture);
            }
        }
        
        internal static string MSChromPeak_ResultAttribute_CompoundName_D {
            get {
                return ResourceManager.GetString("MSChromPeak_ResultAttribute_CompoundName_D", resourceCulture);
            }
        }
        
        internal static string MSChromPeak_ResultAttribute_EndBaselineY {
            get {
                return ResourceManager.GetString("MSChromPeak_ResultAttribute_EndBaselineY", resourceCulture);
            }
        }
        
        internal static string MSChromPeak_ResultAttribute_EndBaselineY_A {
            get {
                return ResourceManager.GetString("MSChromPeak_ResultAttribute_EndBaselineY_A", resourceCulture);
            }
        }
        
        internal static string MSChromPeak_ResultAttribute_EndBaselineY_D {
            get {
                return ResourceManager.GetString("MSChromPeak_ResultAttribute_EndBaselineY_D", resourceCulture);
            }
        }
        
        internal static string MSChromPeak_ResultAttribute_EndX {
            get {
                return ResourceManager.GetString("MSChromPeak_ResultAttribute_EndX", resourceCulture);
            }
        }
        
        internal static string MSChromPeak_ResultAttribute_EndX_A {
            get {
                return ResourceManager.GetString("MSChromPeak_ResultAttribute_EndX_A", resourceCulture);
            }
        }
        
        internal static string MSChromPeak_ResultAttribute_EndX_D {
            get {
                return ResourceManager.GetString("MSChromPeak_ResultAttribute_EndX_D", resourceCulture);
            }
        }
        
        internal static string MSChromPeak_ResultAttribute_EndY {
            get {
                return ResourceManager.GetString("MSChromPeak_ResultAttribute_EndY", resourceCulture);
            }
        }
        
        internal static string MSChromPeak_ResultAttribute_EndY_A {
            get {
                return ResourceManager.GetString("MSChromPeak_ResultAttribute_EndY_A", resourceCulture);
            }
        }
        
        internal static string MSChromPeak_ResultAttribute_EndY_D {
            get {
                return ResourceManager.GetString("MSChromPeak_ResultAttribute_EndY_D", resourceCulture);
            }
        }
        
        internal static string MSChromPeak_ResultAttribute_Height_D {
            get {
                return ResourceManager.GetString("MSChromPeak_ResultAttribute_Height_D", resourceCulture);
            }
        }
        
        internal static string MSChromPeak_ResultAttribute_HeightPercent_D {
            get {
                return ResourceManager.GetString("MSChromPeak_ResultAttribute_HeightPercent_D", resourceCulture);
            }
        }
        
        internal static string MSChromPeak_ResultAttribute_MaxMergeHeight {
            get {
                return ResourceManager.GetString("MSChromPeak_ResultAttribute_MaxMergeHeight", resourceCulture);
            }
        }
        
        internal static string MSChromPeak_ResultAttribute_MaxMergeHeight_A {
            get {
                return ResourceManager.GetString("MSChromPeak_ResultAttribute_MaxMergeHeight_A", resourceCulture);
            }
        }
        
        internal static string MSChromPeak_ResultAttribute_MaxMergeHeight_D {
            get {
                return ResourceManager.GetString("MSChromPeak_ResultAttribute_MaxMergeHeight_D", resourceCulture);
            }
        }
        
        internal static string MSChromPeak_ResultAttribute_MaxY {
            get {
                return ResourceManager.GetString("MSChromPeak_ResultAttribute_MaxY", resourceCulture);
            }
        }
        
        internal static string MSChromPeak_ResultAttribute_MaxY_A {
            get {
                return ResourceManager.GetString("MSChromPeak_ResultAttribute_MaxY_A", resourceCulture);
            }
        }
        
        internal static string MSChromPeak_ResultAttribute_MaxY_D {
            get {
                return ResourceManager.GetString("MSChromPeak_ResultAttribute_MaxY_D", resourceCulture);
            }
        }
        
        internal static string MSChromPeak_ResultAttribute_MergedPeakCount {
            get {
                return ResourceManager.GetString("MSChromPeak_ResultAttribute_MergedPeakCount", resourceCulture);
            }
        }
        
        internal static string MSChromPeak_ResultAttribute_MergedPeakCount_A {
            get {
                return ResourceManager.GetString("MSChromPeak_ResultAttribute_MergedPeakCount_A", resourceCulture);
            }
        }
        
        internal static string MSChromPeak_ResultAttribute_MergedPeakCount_D {
            get {
                return ResourceManager.GetString("MSChromPeak_ResultAttribute_MergedPeakCount_D", resourceCulture);
            }
        }
        
        internal static string MSChromPeak_ResultAttribute_MfApexIndex {
            get {
                return ResourceManager.GetString("MSChromPeak_ResultAttribute_MfApexIndex", resourceCulture);
            }
        }
        
        internal static string MSChromPeak_ResultAttribute_MfApexIndex_A {
            get {
                return ResourceManager.GetString("MSChromPeak_ResultAttribute_MfApexIndex_A", resourceCulture);
            }
        }
        
        internal static string MSChromPeak_ResultAttribute_MfApexIndex_D {
            get {
                return ResourceManager.GetString("MSChromPeak_ResultAttribute_MfApexIndex_D", resourceCulture);
            }
        }
        
        internal static string MSChromPeak_ResultAttribute_None {
            get {
                return ResourceManager.GetString("MSChromPeak_ResultAttribute_None", resourceCulture);
            }
        }
        
        internal static string MSChromPeak_ResultAttribute_Notes {
            get {
                return ResourceManager.GetString("MSChromPeak_ResultAttribute_Notes", resourceCulture);
            }
        }
        
        internal static string MSChromPeak_ResultAttribute_Notes_A {
            get {
                return ResourceManager.GetString("MSChromPeak_ResultAttribute_Notes_A", resourceCulture);
            }
        }
        
        internal static string MSChromPeak_ResultAttribute_Notes_D {
            get {
                return ResourceManager.GetString("MSChromPeak_ResultAttribute_Notes_D", resourceCulture);
            }
        }
        
        internal static string MSChromPeak_ResultAttribute_PeakError {
            get {
                return ResourceManager.GetString("MSChromPeak_ResultAttribute_PeakError", resourceCulture);
            }
        }
        
        internal static string MSChromPeak_ResultAttribute_PeakError_A {
            get {
                return ResourceManager.GetString("MSChromPeak_ResultAttribute_PeakError_A", resourceCulture);
            }
        }
        
        internal static string MSChromPeak_ResultAttribute_PeakError_D {
            get {
                return ResourceManager.GetString("MSChromPeak_ResultAttribute_PeakError_D", resourceCulture);
            }
        }
        
        internal static string MSChromPeak_ResultAttribute_PeakNumber {
            get {
                return ResourceManager.GetString("MSChromPeak_ResultAttribute_PeakNumber", resourceCulture);
            }
        }
        
        internal static string MSChromPeak_ResultAttribute_PeakNumber_A {
            get {
                return ResourceManager.GetString("MSChromPeak_ResultAttribute_PeakNumber_A", resourceCulture);
            }
        }
        
        internal static string MSChromPeak_ResultAttribute_PeakNumber_D {
            get {
                return ResourceManager.GetString("MSChromPeak_ResultAttribute_PeakNumber_D", resourceCulture);
            }
        }
        
        internal static string MSChromPeak_ResultAttribute_PeakStatus {
            get {
                return ResourceManager.GetString("MSChromPeak_ResultAttribute_PeakStatus", resourceCulture);
            }
        }
        
        internal static string MSChromPeak_ResultAttribute_PeakStatus_A {
            get {
                return ResourceManager.GetString("MSChromPeak_ResultAttribute_PeakStatus_A", resourceCulture);
            }
        }
        
        internal static string MSChromPeak_ResultAttribute_PeakStatus_D {
            get {
                return ResourceManager.GetString("MSChromPeak_ResultAttribute_PeakStatus_D", resourceCulture);
            }
        }
        
        internal static string MSChromPeak_ResultAttribute_PeakType {
            get {
                return ResourceManager.GetString("MSChromPeak_ResultAttribute_PeakType", resourceCulture);
            }
        }
        
        internal static string MSChromPeak_ResultAttribute_PeakType_A {
            get {
                return ResourceManager.GetString("MSChromPeak_ResultAttribute_PeakType_A", resourceCulture);
            }
        }
        
        internal static string MSChromPeak_ResultAttribute_PeakType_D {
            get {
                return ResourceManager.GetString("MSChromPeak_ResultAttribute_PeakType_D", resourceCulture);
            }
        }
        
        internal static string MSChromPeak_ResultAttribute_Plates {
            get {
                return ResourceManager.GetString("MSChromPeak_ResultAttribute_Plates", resourceCulture);
            }
        }
    }
}
