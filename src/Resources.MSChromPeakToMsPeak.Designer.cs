namespace Agilent.MassSpectrometry.DataAnalysis {
    internal partial class Resources {
        
        internal static string MSChromPeak_ResultAttribute_Plates_A {
            get {
                return ResourceManager.GetString("MSChromPeak_ResultAttribute_Plates_A", resourceCulture);
            }
        }
        
        internal static string MSChromPeak_ResultAttribute_Plates_D {
            get {
                return ResourceManager.GetString("MSChromPeak_ResultAttribute_Plates_D", resourceCulture);
            }
        }
        
        internal static string MSChromPeak_ResultAttribute_PlatesPerMeter {
            get {
                return ResourceManager.GetString("MSChromPeak_ResultAttribute_PlatesPerMeter", resourceCulture);
            }
        }
        
        internal static string MSChromPeak_ResultAttribute_PlatesPerMeter_A {
            get {
                return ResourceManager.GetString("MSChromPeak_ResultAttribute_PlatesPerMeter_A", resourceCulture);
            }
        }
        
        internal static string MSChromPeak_ResultAttribute_PlatesPerMeter_D {
            get {
                return ResourceManager.GetString("MSChromPeak_ResultAttribute_PlatesPerMeter_D", resourceCulture);
            }
        }
        
        internal static string MSChromPeak_ResultAttribute_Resolution {
            get {
                return ResourceManager.GetString("MSChromPeak_ResultAttribute_Resolution", resourceCulture);
            }
        }
        
        internal static string MSChromPeak_ResultAttribute_Resolution_A {
            get {
                return ResourceManager.GetString("MSChromPeak_ResultAttribute_Resolution_A", resourceCulture);
            }
        }
        
        internal static string MSChromPeak_ResultAttribute_Resolution_D {
            get {
                return ResourceManager.GetString("MSChromPeak_ResultAttribute_Resolution_D", resourceCulture);
            }
        }
        
        internal static string MSChromPeak_ResultAttribute_SignalToNoise {
            get {
                return ResourceManager.GetString("MSChromPeak_ResultAttribute_SignalToNoise", resourceCulture);
            }
        }
        
        internal static string MSChromPeak_ResultAttribute_SignalToNoise_A {
            get {
                return ResourceManager.GetString("MSChromPeak_ResultAttribute_SignalToNoise_A", resourceCulture);
            }
        }
        
        internal static string MSChromPeak_ResultAttribute_SignalToNoise_D {
            get {
                return ResourceManager.GetString("MSChromPeak_ResultAttribute_SignalToNoise_D", resourceCulture);
            }
        }
        
        internal static string MSChromPeak_ResultAttribute_StartBaselineY {
            get {
                return ResourceManager.GetString("MSChromPeak_ResultAttribute_StartBaselineY", resourceCulture);
            }
        }
        
        internal static string MSChromPeak_ResultAttribute_StartBaselineY_A {
            get {
                return ResourceManager.GetString("MSChromPeak_ResultAttribute_StartBaselineY_A", resourceCulture);
            }
        }
        
        internal static string MSChromPeak_ResultAttribute_StartBaselineY_D {
            get {
                return ResourceManager.GetString("MSChromPeak_ResultAttribute_StartBaselineY_D", resourceCulture);
            }
        }
        
        internal static string MSChromPeak_ResultAttribute_StartX {
            get {
                return ResourceManager.GetString("MSChromPeak_ResultAttribute_StartX", resourceCulture);
            }
        }
        
        internal static string MSChromPeak_ResultAttribute_StartX_A {
            get {
                return ResourceManager.GetString("MSChromPeak_ResultAttribute_StartX_A", resourceCulture);
            }
        }
        
        internal static string MSChromPeak_ResultAttribute_StartX_D {
            get {
                return ResourceManager.GetString("MSChromPeak_ResultAttribute_StartX_D", resourceCulture);
            }
        }
        
        internal static string MSChromPeak_ResultAttribute_StartY {
            get {
                return ResourceManager.GetString("MSChromPeak_ResultAttribute_StartY", resourceCulture);
            }
        }
        
        internal static string MSChromPeak_ResultAttribute_StartY_A {
            get {
                return ResourceManager.GetString("MSChromPeak_ResultAttribute_StartY_A", resourceCulture);
            }
        }
        
        internal static string MSChromPeak_ResultAttribute_StartY_D {
            get {
                return ResourceManager.GetString("MSChromPeak_ResultAttribute_StartY_D", resourceCulture);
            }
        }
        
        internal static string MSChromPeak_ResultAttribute_Symmetry {
            get {
                return ResourceManager.GetString("MSChromPeak_ResultAttribute_Symmetry", resourceCulture);
            }
        }
        
        internal static string MSChromPeak_ResultAttribute_Symmetry_A {
            get {
                return ResourceManager.GetString("MSChromPeak_ResultAttribute_Symmetry_A", resourceCulture);
            }
        }
        
        internal static string MSChromPeak_ResultAttribute_Symmetry_D {
            get {
                return ResourceManager.GetString("MSChromPeak_ResultAttribute_Symmetry_D", resourceCulture);
            }
        }
        
        internal static string MSChromPeak_ResultAttribute_TailingFactor {
            get {
                return ResourceManager.GetString("MSChromPeak_ResultAttribute_TailingFactor", resourceCulture);
            }
        }
        
        internal static string MSChromPeak_ResultAttribute_TailingFactor_A {
            get {
                return ResourceManager.GetString("MSChromPeak_ResultAttribute_TailingFactor_A", resourceCulture);
            }
        }
        
        internal static string MSChromPeak_ResultAttribute_TailingFactor_D {
            get {
                return ResourceManager.GetString("MSChromPeak_ResultAttribute_TailingFactor_D", resourceCulture);
            }
        }
        
        internal static string MSChromPeak_ResultAttribute_Width {
            get {
                return ResourceManager.GetString("MSChromPeak_ResultAttribute_Width", resourceCulture);
            }
        }
        
        internal static string MSChromPeak_ResultAttribute_Width_A {
            get {
                return ResourceManager.GetString("MSChromPeak_ResultAttribute_Width_A", resourceCulture);
            }
        }
        
        internal static string MSChromPeak_ResultAttribute_Width_D {
            get {
                return ResourceManager.GetString("MSChromPeak_ResultAttribute_Width_D", resourceCulture);
            }
        }
        
        internal static string Msg_DuplicateHydrogenIsotopes {
            get {
                return ResourceManager.GetString("Msg_DuplicateHydrogenIsotopes", resourceCulture);
            }
        }
        
        internal static string Msg_EmptyMolFile {
            get {
                return ResourceManager.GetString("Msg_EmptyMolFile", resourceCulture);
            }
        }
        
        internal static string MSMS_Input_IsNot_Chrom {
            get {
                return ResourceManager.GetString("MSMS_Input_IsNot_Chrom", resourceCulture);
            }
        }

        internal static string MsMsChromPeak_ResultAttribute_AccumulationTime {
            get {
                return ResourceManager.GetString("MsMsChromPeak_ResultAttribute_AccumulationTime", resourceCulture);
            }
        }

        internal static string MsMsChromPeak_ResultAttribute_AccumulationTime_A {
            get {
                return ResourceManager.GetString("MsMsChromPeak_ResultAttribute_AccumulationTime_A", resourceCulture);
            }
        }

        internal static string MsMsChromPeak_ResultAttribute_AccumulationTime_D {
            get {
                return ResourceManager.GetString("MsMsChromPeak_ResultAttribute_AccumulationTime_D", resourceCulture);
            }
        }

        internal static string MsMsChromPeak_ResultAttribute_Base1End {
            get {
                return ResourceManager.GetString("MsMsChromPeak_ResultAttribute_Base1End", resourceCulture);
            }
        }

        internal static string MsMsChromPeak_ResultAttribute_Base1End_A {
            get {
                return ResourceManager.GetString("MsMsChromPeak_ResultAttribute_Base1End_A", resourceCulture);
            }
        }

        internal static string MsMsChromPeak_ResultAttribute_Base1End_D {
            get {
                return ResourceManager.GetString("MsMsChromPeak_ResultAttribute_Base1End_D", resourceCulture);
            }
        }

        internal static string MsMsChromPeak_ResultAttribute_Base1Start {
            get {
                return ResourceManager.GetString("MsMsChromPeak_ResultAttribute_Base1Start", resourceCulture);
            }
        }

        internal static string MsMsChromPeak_ResultAttribute_Base1Start_A {
            get {
                return ResourceManager.GetString("MsMsChromPeak_ResultAttribute_Base1Start_A", resourceCulture);
            }
        }

        internal static string MsMsChromPeak_ResultAttribute_Base1Start_D {
            get {
                return ResourceManager.GetString("MsMsChromPeak_ResultAttribute_Base1Start_D", resourceCulture);
            }
        }

        internal static string MsMsChromPeak_ResultAttribute_Base2End {
            get {
                return ResourceManager.GetString("MsMsChromPeak_ResultAttribute_Base2End", resourceCulture);
            }
        }

        internal static string MsMsChromPeak_ResultAttribute_Base2End_A {
            get {
                return ResourceManager.GetString("MsMsChromPeak_ResultAttribute_Base2End_A", resourceCulture);
            }
        }

        internal static string MsMsChromPeak_ResultAttribute_Base2End_D {
            get {
                return ResourceManager.GetString("MsMsChromPeak_ResultAttribute_Base2End_D", resourceCulture);
            }
        }

        internal static string MsMsChromPeak_ResultAttribute_Base2Start {
            get {
                return ResourceManager.GetString("MsMsChromPeak_ResultAttribute_Base2Start", resourceCulture);
            }
        }

        internal static string MsMsChromPeak_ResultAttribute_Base2Start_A {
            get {
                return ResourceManager.GetString("MsMsChromPeak_ResultAttribute_Base2Start_A", resourceCulture);
            }
        }

        internal static string MsMsChromPeak_ResultAttribute_Base2Start_D {
            get {
                return ResourceManager.GetString("MsMsChromPeak_ResultAttribute_Base2Start_D", resourceCulture);
            }
        }

        internal static string MsMsChromPeak_ResultAttribute_BaselineType {
            get {
                return ResourceManager.GetString("MsMsChromPeak_ResultAttribute_BaselineType", resourceCulture);
            }
        }

        internal static string MsMsChromPeak_ResultAttribute_BaselineType_A {
            get {
                return ResourceManager.GetString("MsMsChromPeak_ResultAttribute_BaselineType_A", resourceCulture);
            }
        }

        internal static string MsMsChromPeak_ResultAttribute_BaselineType_D {
            get {
                return ResourceManager.GetString("MsMsChromPeak_ResultAttribute_BaselineType_D", resourceCulture);
            }
        }

        internal static string MsMsChromPeak_ResultAttribute_BasePeakMz {
            get {
                return ResourceManager.GetString("MsMsChromPeak_ResultAttribute_BasePeakMz", resourceCulture);
            }
        }

        internal static string MsMsChromPeak_ResultAttribute_BasePeakMz_A {
            get {
                return ResourceManager.GetString("MsMsChromPeak_ResultAttribute_BasePeakMz_A", resourceCulture);
            }
        }

        internal static string MsMsChromPeak_ResultAttribute_BasePeakMz_D {
            get {
                return ResourceManager.GetString("MsMsChromPeak_ResultAttribute_BasePeakMz_D", resourceCulture);
            }
        }

        internal static string MsMsChromPeak_ResultAttribute_CapacityFactor {
            get {
                return ResourceManager.GetString("MsMsChromPeak_ResultAttribute_CapacityFactor", resourceCulture);
            }
        }

        internal static string MsMsChromPeak_ResultAttribute_CapacityFactor_A {
            get {
                return ResourceManager.GetString("MsMsChromPeak_ResultAttribute_CapacityFactor_A", resourceCulture);
            }
        }

        internal static string MsMsChromPeak_ResultAttribute_CapacityFactor_D {
            get {
                return ResourceManager.GetString("MsMsChromPeak_ResultAttribute_CapacityFactor_D", resourceCulture);
            }
        }

        internal static string MsMsChromPeak_ResultAttribute_CenterX {
            get {
                return ResourceManager.GetString("MsMsChromPeak_ResultAttribute_CenterX", resourceCulture);
            }
        }

        internal static string MsMsChromPeak_ResultAttribute_CenterX_A {
            get {
                return ResourceManager.GetString("MsMsChromPeak_ResultAttribute_CenterX_A", resourceCulture);
            }
        }

        internal static string MsMsChromPeak_ResultAttribute_CenterX_D {
            get {
                return ResourceManager.GetString("MsMsChromPeak_ResultAttribute_CenterX_D", resourceCulture);
            }
        }

        internal static string MsMsChromPeak_ResultAttribute_CompoundName {
            get {
                return ResourceManager.GetString("MsMsChromPeak_ResultAttribute_CompoundName", resourceCulture);
            }
        }

        internal static string MsMsChromPeak_ResultAttribute_CompoundName_A {
            get {
                return ResourceManager.GetString("MsMsChromPeak_ResultAttribute_CompoundName_A", resourceCulture);
            }
        }

        internal static string MsMsChromPeak_ResultAttribute_CompoundName_D {
            get {
                return ResourceManager.GetString("MsMsChromPeak_ResultAttribute_CompoundName_D", resourceCulture);
            }
        }

        internal static string MsMsChromPeak_ResultAttribute_EndBaselineY {
            get {
                return ResourceManager.GetString("MsMsChromPeak_ResultAttribute_EndBaselineY", resourceCulture);
            }
        }

        internal static string MsMsChromPeak_ResultAttribute_EndBaselineY_A {
            get {
                return ResourceManager.GetString("MsMsChromPeak_ResultAttribute_EndBaselineY_A", resourceCulture);
            }
        }

        internal static string MsMsChromPeak_ResultAttribute_EndBaselineY_D {
            get {
                return ResourceManager.GetString("MsMsChromPeak_ResultAttribute_EndBaselineY_D", resourceCulture);
            }
        }

        internal static string MsMsChromPeak_ResultAttribute_EndX {
            get {
                return ResourceManager.GetString("MsMsChromPeak_ResultAttribute_EndX", resourceCulture);
            }
        }

        internal static string MsMsChromPeak_ResultAttribute_EndX_A {
            get {
                return ResourceManager.GetString("MsMsChromPeak_ResultAttribute_EndX_A", resourceCulture);
            }
        }

        internal static string MsMsChromPeak_ResultAttribute_EndX_D {
            get {
                return ResourceManager.GetString("MsMsChromPeak_ResultAttribute_EndX_D", resourceCulture);
            }
        }

        internal static string MsMsChromPeak_ResultAttribute_EndY {
            get {
                return ResourceManager.GetString("MsMsChromPeak_ResultAttribute_EndY", resourceCulture);
            }
        }

        internal static string MsMsChromPeak_ResultAttribute_EndY_A {
            get {
                return ResourceManager.GetString("MsMsChromPeak_ResultAttribute_EndY_A", resourceCulture);
            }
        }

        internal static string MsMsChromPeak_ResultAttribute_EndY_D {
            get {
                return ResourceManager.GetString("MsMsChromPeak_ResultAttribute_EndY_D", resourceCulture);
            }
        }

        internal static string MsMsChromPeak_ResultAttribute_Height_D {
            get {
                return ResourceManager.GetString("MsMsChromPeak_ResultAttribute_Height_D", resourceCulture);
            }
        }

        internal static string MsMsChromPeak_ResultAttribute_HeightPercent_D {
            get {
                return ResourceManager.GetString("MsMsChromPeak_ResultAttribute_HeightPercent_D", resourceCulture);
            }
        }

        internal static string MsMsChromPeak_ResultAttribute_MaxMergeHeight {
            get {
                return ResourceManager.GetString("MsMsChromPeak_ResultAttribute_MaxMergeHeight", resourceCulture);
            }
        }

        internal static string MsMsChromPeak_ResultAttribute_MaxMergeHeight_A {
            get {
                return ResourceManager.GetString("MsMsChromPeak_ResultAttribute_MaxMergeHeight_A", resourceCulture);
            }
        }

        internal static string MsMsChromPeak_ResultAttribute_MaxMergeHeight_D {
            get {
                return ResourceManager.GetString("MsMsChromPeak_ResultAttribute_MaxMergeHeight_D", resourceCulture);
            }
        }

        internal static string MsMsChromPeak_ResultAttribute_MaxY {
            get {
                return ResourceManager.GetString("MsMsChromPeak_ResultAttribute_MaxY", resourceCulture);
            }
        }

        internal static string MsMsChromPeak_ResultAttribute_MaxY_A {
            get {
                return ResourceManager.GetString("MsMsChromPeak_ResultAttribute_MaxY_A", resourceCulture);
            }
        }

        internal static string MsMsChromPeak_ResultAttribute_MaxY_D {
            get {
                return ResourceManager.GetString("MsMsChromPeak_ResultAttribute_MaxY_D", resourceCulture);
            }
        }

        internal static string MsMsChromPeak_ResultAttribute_MergedPeakCount {
            get {
                return ResourceManager.GetString("MsMsChromPeak_ResultAttribute_MergedPeakCount", resourceCulture);
            }
        }

        internal static string MsMsChromPeak_ResultAttribute_MergedPeakCount_A {
            get {
                return ResourceManager.GetString("MsMsChromPeak_ResultAttribute_MergedPeakCount_A", resourceCulture);
            }
        }

        internal static string MsMsChromPeak_ResultAttribute_MergedPeakCount_D {
            get {
                return ResourceManager.GetString("MsMsChromPeak_ResultAttribute_MergedPeakCount_D", resourceCulture);
            }
        }

        internal static string MsMsChromPeak_ResultAttribute_MfApexIndex {
            get {
                return ResourceManager.GetString("MsMsChromPeak_ResultAttribute_MfApexIndex", resourceCulture);
            }
        }

        internal static string MsMsChromPeak_ResultAttribute_MfApexIndex_A {
            get {
                return ResourceManager.GetString("MsMsChromPeak_ResultAttribute_MfApexIndex_A", resourceCulture);
            }
        }

        internal static string MsMsChromPeak_ResultAttribute_MfApexIndex_D {
            get {
                return ResourceManager.GetString("MsMsChromPeak_ResultAttribute_MfApexIndex_D", resourceCulture);
            }
        }

        internal static string MsMsChromPeak_ResultAttribute_None {
            get {
                return ResourceManager.GetString("MsMsChromPeak_ResultAttribute_None", resourceCulture);
            }
        }

        internal static string MsMsChromPeak_ResultAttribute_Notes {
            get {
                return ResourceManager.GetString("MsMsChromPeak_ResultAttribute_Notes", resourceCulture);
            }
        }

        internal static string MsMsChromPeak_ResultAttribute_Notes_A {
            get {
                return ResourceManager.GetString("MsMsChromPeak_ResultAttribute_Notes_A", resourceCulture);
            }
        }

        internal static string MsMsChromPeak_ResultAttribute_Notes_D {
            get {
                return ResourceManager.GetString("MsMsChromPeak_ResultAttribute_Notes_D", resourceCulture);
            }
        }

        internal static string MsMsChromPeak_ResultAttribute_PeakError {
            get {
                return ResourceManager.GetString("MsMsChromPeak_ResultAttribute_PeakError", resourceCulture);
            }
        }

        internal static string MsMsChromPeak_ResultAttribute_PeakError_A {
            get {
                return ResourceManager.GetString("MsMsChromPeak_ResultAttribute_PeakError_A", resourceCulture);
            }
        }

        internal static string MsMsChromPeak_ResultAttribute_PeakError_D {
            get {
                return ResourceManager.GetString("MsMsChromPeak_ResultAttribute_PeakError_D", resourceCulture);
            }
        }

        internal static string MsMsChromPeak_ResultAttribute_PeakNumber {
            get {
                return ResourceManager.GetString("MsMsChromPeak_ResultAttribute_PeakNumber", resourceCulture);
            }
        }

        internal static string MsMsChromPeak_ResultAttribute_PeakNumber_A {
            get {
                return ResourceManager.GetString("MsMsChromPeak_ResultAttribute_PeakNumber_A", resourceCulture);
            }
        }

        internal static string MsMsChromPeak_ResultAttribute_PeakNumber_D {
            get {
                return ResourceManager.GetString("MsMsChromPeak_ResultAttribute_PeakNumber_D", resourceCulture);
            }
        }

        internal static string MsMsChromPeak_ResultAttribute_PeakStatus {
            get {
                return ResourceManager.GetString("MsMsChromPeak_ResultAttribute_PeakStatus", resourceCulture);
            }
        }

        internal static string MsMsChromPeak_ResultAttribute_PeakStatus_A {
            get {
                return ResourceManager.GetString("MsMsChromPeak_ResultAttribute_PeakStatus_A", resourceCulture);
            }
        }

        internal static string MsMsChromPeak_ResultAttribute_PeakStatus_D {
            get {
                return ResourceManager.GetString("MsMsChromPeak_ResultAttribute_PeakStatus_D", resourceCulture);
            }
        }

        internal static string MsMsChromPeak_ResultAttribute_PeakType {
            get {
                return ResourceManager.GetString("MsMsChromPeak_ResultAttribute_PeakType", resourceCulture);
            }
        }

        internal static string MsMsChromPeak_ResultAttribute_PeakType_A {
            get {
                return ResourceManager.GetString("MsMsChromPeak_ResultAttribute_PeakType_A", resourceCulture);
            }
        }

        internal static string MsMsChromPeak_ResultAttribute_PeakType_D {
            get {
                return ResourceManager.GetString("MsMsChromPeak_ResultAttribute_PeakType_D", resourceCulture);
            }
        }

        internal static string MsMsChromPeak_ResultAttribute_Plates {
            get {
                return ResourceManager.GetString("MsMsChromPeak_ResultAttribute_Plates", resourceCulture);
            }
        }

        internal static string MsMsChromPeak_ResultAttribute_Plates_A {
            get {
                return ResourceManager.GetString("MsMsChromPeak_ResultAttribute_Plates_A", resourceCulture);
            }
        }

        internal static string MsMsChromPeak_ResultAttribute_Plates_D {
            get {
                return ResourceManager.GetString("MsMsChromPeak_ResultAttribute_Plates_D", resourceCulture);
            }
        }

        internal static string MsMsChromPeak_ResultAttribute_PlatesPerMeter {
            get {
                return ResourceManager.GetString("MsMsChromPeak_ResultAttribute_PlatesPerMeter", resourceCulture);
            }
        }

        internal static string MsMsChromPeak_ResultAttribute_PlatesPerMeter_A {
            get {
                return ResourceManager.GetString("MsMsChromPeak_ResultAttribute_PlatesPerMeter_A", resourceCulture);
            }
        }

        internal static string MsMsChromPeak_ResultAttribute_PlatesPerMeter_D {
            get {
                return ResourceManager.GetString("MsMsChromPeak_ResultAttribute_PlatesPerMeter_D", resourceCulture);
            }
        }

        internal static string MsMsChromPeak_ResultAttribute_Resolution {
            get {
                return ResourceManager.GetString("MsMsChromPeak_ResultAttribute_Resolution", resourceCulture);
            }
        }

        internal static string MsMsChromPeak_ResultAttribute_Resolution_A {
            get {
                return ResourceManager.GetString("MsMsChromPeak_ResultAttribute_Resolution_A", resourceCulture);
            }
        }

        internal static string MsMsChromPeak_ResultAttribute_Resolution_D {
            get {
                return ResourceManager.GetString("MsMsChromPeak_ResultAttribute_Resolution_D", resourceCulture);
            }
        }

        internal static string MsMsChromPeak_ResultAttribute_SignalToNoise {
            get {
                return ResourceManager.GetString("MsMsChromPeak_ResultAttribute_SignalToNoise", resourceCulture);
            }
        }

        internal static string MsMsChromPeak_ResultAttribute_SignalToNoise_A {
            get {
                return ResourceManager.GetString("MsMsChromPeak_ResultAttribute_SignalToNoise_A", resourceCulture);
            }
        }

        internal static string MsMsChromPeak_ResultAttribute_SignalToNoise_D {
            get {
                return ResourceManager.GetString("MsMsChromPeak_ResultAttribute_SignalToNoise_D", resourceCulture);
            }
        }

        internal static string MsMsChromPeak_ResultAttribute_StartBaselineY {
            get {
                return ResourceManager.GetString("MsMsChromPeak_ResultAttribute_StartBaselineY", resourceCulture);
            }
        }

        internal static string MsMsChromPeak_ResultAttribute_StartBaselineY_A {
            get {
                return ResourceManager.GetString("MsMsChromPeak_ResultAttribute_StartBaselineY_A", resourceCulture);
            }
        }

        internal static string MsMsChromPeak_ResultAttribute_StartBaselineY_D {
            get {
                return ResourceManager.GetString("MsMsChromPeak_ResultAttribute_StartBaselineY_D", resourceCulture);
            }
        }

        internal static string MsMsChromPeak_ResultAttribute_StartX {
            get {
                return ResourceManager.GetString("MsMsChromPeak_ResultAttribute_StartX", resourceCulture);
            }
        }

        internal static string MsMsChromPeak_ResultAttribute_StartX_A {
            get {
                return ResourceManager.GetString("MsMsChromPeak_ResultAttribute_StartX_A", resourceCulture);
            }
        }

        internal static string MsMsChromPeak_ResultAttribute_StartX_D {
            get {
                return ResourceManager.GetString("MsMsChromPeak_ResultAttribute_StartX_D", resourceCulture);
            }
        }

        internal static string MsMsChromPeak_ResultAttribute_StartY {
            get {
                return ResourceManager.GetString("MsMsChromPeak_ResultAttribute_StartY", resourceCulture);
            }
        }

        internal static string MsMsChromPeak_ResultAttribute_StartY_A {
            get {
                return ResourceManager.GetString("MsMsChromPeak_ResultAttribute_StartY_A", resourceCulture);
            }
        }

        internal static string MsMsChromPeak_ResultAttribute_StartY_D {
            get {
                return ResourceManager.GetString("MsMsChromPeak_ResultAttribute_StartY_D", resourceCulture);
            }
        }

        internal static string MsMsChromPeak_ResultAttribute_Symmetry {
            get {
                return ResourceManager.GetString("MsMsChromPeak_ResultAttribute_Symmetry", resourceCulture);
            }
        }

        internal static string MsMsChromPeak_ResultAttribute_Symmetry_A {
            get {
                return ResourceManager.GetString("MsMsChromPeak_ResultAttribute_Symmetry_A", resourceCulture);
            }
        }

        internal static string MsMsChromPeak_ResultAttribute_Symmetry_D {
            get {
                return ResourceManager.GetString("MsMsChromPeak_ResultAttribute_Symmetry_D", resourceCulture);
            }
        }

        internal static string MsMsChromPeak_ResultAttribute_TailingFactor {
            get {
                return ResourceManager.GetString("MsMsChromPeak_ResultAttribute_TailingFactor", resourceCulture);
            }
        }

        internal static string MsMsChromPeak_ResultAttribute_TailingFactor_A {
            get {
                return ResourceManager.GetString("MsMsChromPeak_ResultAttribute_TailingFactor_A", resourceCulture);
            }
        }

        internal static string MsMsChromPeak_ResultAttribute_TailingFactor_D {
            get {
                return ResourceManager.GetString("MsMsChromPeak_ResultAttribute_TailingFactor_D", resourceCulture);
            }
        }

        internal static string MsMsChromPeak_ResultAttribute_Width {
            get {
                return ResourceManager.GetString("MsMsChromPeak_ResultAttribute_Width", resourceCulture);
            }
        }

        internal static string MsMsChromPeak_ResultAttribute_Width_A {
            get {
                return ResourceManager.GetString("MsMsChromPeak_ResultAttribute_Width_A", resourceCulture);
            }
        }

        internal static string MsMsChromPeak_ResultAttribute_Width_D {
            get {
                return ResourceManager.GetString("MsMsChromPeak_ResultAttribute_Width_D", resourceCulture);
            }
        }

        internal static string MsPeak_ResultAttribute_AccumulationTime {
            get {
                return ResourceManager.GetString("MsPeak_ResultAttribute_AccumulationTime", resourceCulture);
            }
        }

        internal static string MsPeak_ResultAttribute_AccumulationTime_A {
            get {
                return ResourceManager.GetString("MsPeak_ResultAttribute_AccumulationTime_A", resourceCulture);
            }
        }

        internal static string MsPeak_ResultAttribute_AccumulationTime_D {
            get {
                return ResourceManager.GetString("MsPeak_ResultAttribute_AccumulationTime_D", resourceCulture);
            }
        }

        internal static string MsPeak_ResultAttribute_Area {
            get {
                return ResourceManager.GetString("MsPeak_ResultAttribute_Area", resourceCulture);
            }
        }

        internal static string MsPeak_ResultAttribute_Area_A {
            get {
                return ResourceManager.GetString("MsPeak_ResultAttribute_Area_A", resourceCulture);
            }
        }

        internal static string MsPeak_ResultAttribute_Area_D {
            get {
                return ResourceManager.GetString("MsPeak_ResultAttribute_Area_D", resourceCulture);
            }
        }

        internal static string MsPeak_ResultAttribute_CalculatedMz_D {
            get {
                return ResourceManager.GetString("MsPeak_ResultAttribute_CalculatedMz_D", resourceCulture);
            }
        }

        internal static string MsPeak_ResultAttribute_Center2D {
            get {
                return ResourceManager.GetString("MsPeak_ResultAttribute_Center2D", resourceCulture);
            }
        }

        internal static string MsPeak_ResultAttribute_Center2D_A {
            get {
                return ResourceManager.GetString("MsPeak_ResultAttribute_Center2D_A", resourceCulture);
            }
        }

        internal static string MsPeak_ResultAttribute_Center2D_D {
            get {
                return ResourceManager.GetString("MsPeak_ResultAttribute_Center2D_D", resourceCulture);
            }
        }

        internal static string MsPeak_ResultAttribute_CenterX {
            get {
                return ResourceManager.GetString("MsPeak_ResultAttribute_CenterX", resourceCulture);
            }
        }

        internal static string MsPeak_ResultAttribute_CenterX_A {
            get {
                return ResourceManager.GetString("MsPeak_ResultAttribute_CenterX_A", resourceCulture);
            }
        }

        internal static string MsPeak_ResultAttribute_CenterX_D {
            get {
                return ResourceManager.GetString("MsPeak_ResultAttribute_CenterX_D", resourceCulture);
            }
        }

        internal static string MsPeak_ResultAttribute_ChargeState_D {
            get {
                return ResourceManager.GetString("MsPeak_ResultAttribute_ChargeState_D", resourceCulture);
            }
        }

        internal static string MsPeak_ResultAttribute_CompoundName {
            get {
                return ResourceManager.GetString("MsPeak_ResultAttribute_CompoundName", resourceCulture);
            }
        }

        internal static string MsPeak_ResultAttribute_CompoundName_A {
            get {
                return ResourceManager.GetString("MsPeak_ResultAttribute_CompoundName_A", resourceCulture);
            }
        }

        internal static string MsPeak_ResultAttribute_CompoundName_D {
            get {
                return ResourceManager.GetString("MsPeak_ResultAttribute_CompoundName_D", resourceCulture);
            }
        }

        internal static string MsPeak_ResultAttribute_CompoundNumber {
            get {
                return ResourceManager.GetString("MsPeak_ResultAttribute_CompoundNumber", resourceCulture);
            }
        }

        internal static string MsPeak_ResultAttribute_CompoundNumber_A {
            get {
                return ResourceManager.GetString("MsPeak_ResultAttribute_CompoundNumber_A", resourceCulture);
            }
        }

        internal static string MsPeak_ResultAttribute_CompoundNumber_D {
            get {
                return ResourceManager.GetString("MsPeak_ResultAttribute_CompoundNumber_D", resourceCulture);
            }
        }

        internal static string MsPeak_ResultAttribute_Difference {
            get {
                return ResourceManager.GetString("MsPeak_ResultAttribute_Difference", resourceCulture);
            }
        }

        internal static string MsPeak_ResultAttribute_Difference_A {
            get {
                return ResourceManager.GetString("MsPeak_ResultAttribute_Difference_A", resourceCulture);
            }
        }
    }
}
