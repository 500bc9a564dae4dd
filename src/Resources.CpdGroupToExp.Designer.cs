namespace Agilent.MassSpectrometry.DataAnalysis {
    internal partial class Resources {
        
        internal static string CpdGroup_ResultAttribute_QScoreMax {
            get {
                return ResourceManager.GetString("CpdGroup_ResultAttribute_QScoreMax", resourceCulture);
            }
        }
        
        internal static string CpdGroup_ResultAttribute_QScoreMax_A {
            get {
                return ResourceManager.GetString("CpdGroup_ResultAttribute_QScoreMax_A", resourceCulture);
            }
        }
        
        internal static string CpdGroup_ResultAttribute_QScoreMax_D {
            get {
                return ResourceManager.GetString("CpdGroup_ResultAttribute_QScoreMax_D", resourceCulture);
            }
        }
        
        internal static string CpdGroup_ResultAttribute_QScorePctRSD {
            get {
                return ResourceManager.GetString("CpdGroup_ResultAttribute_QScorePctRSD", resourceCulture);
            }
        }
        
        internal static string CpdGroup_ResultAttribute_QScorePctRSD_A {
            get {
                return ResourceManager.GetString("CpdGroup_ResultAttribute_QScorePctRSD_A", resourceCulture);
            }
        }
        
        internal static string CpdGroup_ResultAttribute_QScorePctRSD_D {
            get {
                return ResourceManager.GetString("CpdGroup_ResultAttribute_QScorePctRSD_D", resourceCulture);
            }
        }
        
        internal static string CpdGroup_ResultAttribute_QualityScore {
            get {
                return ResourceManager.GetString("CpdGroup_ResultAttribute_QualityScore", resourceCulture);
            }
        }
        
        internal static string CpdGroup_ResultAttribute_QualityScore_A {
            get {
                return ResourceManager.GetString("CpdGroup_ResultAttribute_QualityScore_A", resourceCulture);
            }
        }
        
        internal static string CpdGroup_ResultAttribute_QualityScore_D {
            get {
                return ResourceManager.GetString("CpdGroup_ResultAttribute_QualityScore_D", resourceCulture);
            }
        }
        
        internal static string CpdGroup_ResultAttribute_RetentionTimeAverage {
            get {
                return ResourceManager.GetString("CpdGroup_ResultAttribute_RetentionTimeAverage", resourceCulture);
            }
        }
        
        internal static string CpdGroup_ResultAttribute_RetentionTimeAverage_A {
            get {
                return ResourceManager.GetString("CpdGroup_ResultAttribute_RetentionTimeAverage_A", resourceCulture);
            }
        }
        
        internal static string CpdGroup_ResultAttribute_RetentionTimeAverage_D {
            get {
                return ResourceManager.GetString("CpdGroup_ResultAttribute_RetentionTimeAverage_D", resourceCulture);
            }
        }
        
        internal static string CpdGroup_ResultAttribute_RTSpan {
            get {
                return ResourceManager.GetString("CpdGroup_ResultAttribute_RTSpan", resourceCulture);
            }
        }
        
        internal static string CpdGroup_ResultAttribute_RTSpan_A {
            get {
                return ResourceManager.GetString("CpdGroup_ResultAttribute_RTSpan_A", resourceCulture);
            }
        }
        
        internal static string CpdGroup_ResultAttribute_RTSpan_D {
            get {
                return ResourceManager.GetString("CpdGroup_ResultAttribute_RTSpan_D", resourceCulture);
            }
        }
        
        internal static string CpdGroup_ResultAttribute_SaturationWarning {
            get {
                return ResourceManager.GetString("CpdGroup_ResultAttribute_SaturationWarning", resourceCulture);
            }
        }
        
        internal static string CpdGroup_ResultAttribute_SaturationWarning_A {
            get {
                return ResourceManager.GetString("CpdGroup_ResultAttribute_SaturationWarning_A", resourceCulture);
            }
        }
        
        internal static string CpdGroup_ResultAttribute_SaturationWarning_D {
            get {
                return ResourceManager.GetString("CpdGroup_ResultAttribute_SaturationWarning_D", resourceCulture);
            }
        }
        
        internal static string CpdGroup_ResultAttribute_Sequence {
            get {
                return ResourceManager.GetString("CpdGroup_ResultAttribute_Sequence", resourceCulture);
            }
        }
        
        internal static string CpdGroup_ResultAttribute_Sequence_A {
            get {
                return ResourceManager.GetString("CpdGroup_ResultAttribute_Sequence_A", resourceCulture);
            }
        }
        
        internal static string CpdGroup_ResultAttribute_Sequence_D {
            get {
                return ResourceManager.GetString("CpdGroup_ResultAttribute_Sequence_D", resourceCulture);
            }
        }
        
        internal static string CpdGroup_ResultAttribute_SequenceName {
            get {
                return ResourceManager.GetString("CpdGroup_ResultAttribute_SequenceName", resourceCulture);
            }
        }
        
        internal static string CpdGroup_ResultAttribute_SequenceName_A {
            get {
                return ResourceManager.GetString("CpdGroup_ResultAttribute_SequenceName_A", resourceCulture);
            }
        }
        
        internal static string CpdGroup_ResultAttribute_SequenceName_D {
            get {
                return ResourceManager.GetString("CpdGroup_ResultAttribute_SequenceName_D", resourceCulture);
            }
        }
        
        internal static string CpdGroup_ResultAttribute_SingleIonFeatures {
            get {
                return ResourceManager.GetString("CpdGroup_ResultAttribute_SingleIonFeatures", resourceCulture);
            }
        }
        
        internal static string CpdGroup_ResultAttribute_SingleIonFeatures_A {
            get {
                return ResourceManager.GetString("CpdGroup_ResultAttribute_SingleIonFeatures_A", resourceCulture);
            }
        }
        
        internal static string CpdGroup_ResultAttribute_SingleIonFeatures_D {
            get {
                return ResourceManager.GetString("CpdGroup_ResultAttribute_SingleIonFeatures_D", resourceCulture);
            }
        }
        
        internal static string CpdGroup_ResultAttribute_TgtScoreMax {
            get {
                return ResourceManager.GetString("CpdGroup_ResultAttribute_TgtScoreMax", resourceCulture);
            }
        }
        
        internal static string CpdGroup_ResultAttribute_TgtScoreMax_A {
            get {
                return ResourceManager.GetString("CpdGroup_ResultAttribute_TgtScoreMax_A", resourceCulture);
            }
        }
        
        internal static string CpdGroup_ResultAttribute_TgtScoreMax_D {
            get {
                return ResourceManager.GetString("CpdGroup_ResultAttribute_TgtScoreMax_D", resourceCulture);
            }
        }
        
        internal static string CpdGroup_ResultAttribute_TgtScorePctRSD {
            get {
                return ResourceManager.GetString("CpdGroup_ResultAttribute_TgtScorePctRSD", resourceCulture);
            }
        }
        
        internal static string CpdGroup_ResultAttribute_TgtScorePctRSD_A {
            get {
                return ResourceManager.GetString("CpdGroup_ResultAttribute_TgtScorePctRSD_A", resourceCulture);
            }
        }
        
        internal static string CpdGroup_ResultAttribute_TgtScorePctRSD_D {
            get {
                return ResourceManager.GetString("CpdGroup_ResultAttribute_TgtScorePctRSD_D", resourceCulture);
            }
        }
        
        internal static string CpdGroup_ResultAttribute_VolumeAverage {
            get {
                return ResourceManager.GetString("CpdGroup_ResultAttribute_VolumeAverage", resourceCulture);
            }
        }
        
        internal static string CpdGroup_ResultAttribute_VolumeAverage_A {
            get {
                return ResourceManager.GetString("CpdGroup_ResultAttribute_VolumeAverage_A", resourceCulture);
            }
        }
        
        internal static string CpdGroup_ResultAttribute_VolumeAverage_D {
            get {
                return ResourceManager.GetString("CpdGroup_ResultAttribute_VolumeAverage_D", resourceCulture);
            }
        }
        
        internal static string CpdGroup_ResultAttribute_VolumeMax {
            get {
                return ResourceManager.GetString("CpdGroup_ResultAttribute_VolumeMax", resourceCulture);
            }
        }
        
        internal static string CpdGroup_ResultAttribute_VolumeMax_A {
            get {
                return ResourceManager.GetString("CpdGroup_ResultAttribute_VolumeMax_A", resourceCulture);
            }
        }
        
        internal static string CpdGroup_ResultAttribute_VolumeMax_D {
            get {
                return ResourceManager.GetString("CpdGroup_ResultAttribute_VolumeMax_D", resourceCulture);
            }
        }
        
        internal static string CpdGroup_ResultAttribute_VolumeMedian {
            get {
                return ResourceManager.GetString("CpdGroup_ResultAttribute_VolumeMedian", resourceCulture);
            }
        }
        
        internal static string CpdGroup_ResultAttribute_VolumeMedian_A {
            get {
                return ResourceManager.GetString("CpdGroup_ResultAttribute_VolumeMedian_A", resourceCulture);
            }
        }
        
        internal static string CpdGroup_ResultAttribute_VolumeMedian_D {
            get {
                return ResourceManager.GetString("CpdGroup_ResultAttribute_VolumeMedian_D", resourceCulture);
            }
        }
        
        internal static string CpdGroup_ResultAttribute_VolumeMin {
            get {
                return ResourceManager.GetString("CpdGroup_ResultAttribute_VolumeMin", resourceCulture);
            }
        }
        
        internal static string CpdGroup_ResultAttribute_VolumeMin_A {
            get {
                return ResourceManager.GetString("CpdGroup_ResultAttribute_VolumeMin_A", resourceCulture);
            }
        }
        
        internal static string CpdGroup_ResultAttribute_VolumeMin_D {
            get {
                return ResourceManager.GetString("CpdGroup_ResultAttribute_VolumeMin_D", resourceCulture);
            }
        }
        
        internal static string CpdGroup_ResultAttribute_Width {
            get {
                return ResourceManager.GetString("CpdGroup_ResultAttribute_Width", resourceCulture);
            }
        }
        
        internal static string CpdGroup_ResultAttribute_Width_A {
            get {
                return ResourceManager.GetString("CpdGroup_ResultAttribute_Width_A", resourceCulture);
            }
        }
        
        internal static string CpdGroup_ResultAttribute_Width_D {
            get {
                return ResourceManager.GetString("CpdGroup_ResultAttribute_Width_D", resourceCulture);
            }
        }
        
        internal static string CycleSummed {
            get {
                return ResourceManager.GetString("CycleSummed", resourceCulture);
            }
        }
        
        internal static string DAR_Progress_Finding_DAR_Peaks_0 {
            get {
                return ResourceManager.GetString("DAR_Progress_Finding_DAR_Peaks_0", resourceCulture);
            }
        }
        
        internal static string DAR_ResultAttribute_DARPeakLabel_0 {
            get {
                return ResourceManager.GetString("DAR_ResultAttribute_DARPeakLabel_0", resourceCulture);
            }
        }
        
        internal static string DataUnit_Is_Unspecified {
            get {
                return ResourceManager.GetString("DataUnit_Is_Unspecified", resourceCulture);
            }
        }
        
        internal static string DataValueType_Is_Unspecified {
            get {
                return ResourceManager.GetString("DataValueType_Is_Unspecified", resourceCulture);
            }
        }
        
        internal static string Deconv {
            get {
                return ResourceManager.GetString("Deconv", resourceCulture);
            }
        }
        
        internal static string DeconvCount {
            get {
                return ResourceManager.GetString("DeconvCount", resourceCulture);
            }
        }
        
        internal static string Deconvoluted {
            get {
                return ResourceManager.GetString("Deconvoluted", resourceCulture);
            }
        }
        
        internal static string DeconvolutedCount {
            get {
                return ResourceManager.GetString("DeconvolutedCount", resourceCulture);
            }
        }
        
        internal static string DeconvolutedDARMsPeak_ResultAttribute_CenterX {
            get {
                return ResourceManager.GetString("DeconvolutedDARMsPeak_ResultAttribute_CenterX", resourceCulture);
            }
        }
        
        internal static string DeconvolutedDARMsPeak_ResultAttribute_CenterX_A {
            get {
                return ResourceManager.GetString("DeconvolutedDARMsPeak_ResultAttribute_CenterX_A", resourceCulture);
            }
        }
        
        internal static string DeconvolutedDARMsPeak_ResultAttribute_CenterX_D {
            get {
                return ResourceManager.GetString("DeconvolutedDARMsPeak_ResultAttribute_CenterX_D", resourceCulture);
            }
        }
        
        internal static string DeconvolutedDARMsPeak_ResultAttribute_EndX {
            get {
                return ResourceManager.GetString("DeconvolutedDARMsPeak_ResultAttribute_EndX", resourceCulture);
            }
        }
        
        internal static string DeconvolutedDARMsPeak_ResultAttribute_EndX_A {
            get {
                return ResourceManager.GetString("DeconvolutedDARMsPeak_ResultAttribute_EndX_A", resourceCulture);
            }
        }
        
        internal static string DeconvolutedDARMsPeak_ResultAttribute_EndX_D {
            get {
                return ResourceManager.GetString("DeconvolutedDARMsPeak_ResultAttribute_EndX_D", resourceCulture);
            }
        }
        
        internal static string DeconvolutedDARMsPeak_ResultAttribute_HeightPercent {
            get {
                return ResourceManager.GetString("DeconvolutedDARMsPeak_ResultAttribute_HeightPercent", resourceCulture);
            }
        }
        
        internal static string DeconvolutedDARMsPeak_ResultAttribute_HeightPercent_A {
            get {
                return ResourceManager.GetString("DeconvolutedDARMsPeak_ResultAttribute_HeightPercent_A", resourceCulture);
            }
        }
        
        internal static string DeconvolutedDARMsPeak_ResultAttribute_HeightPercent_D {
            get {
                return ResourceManager.GetString("DeconvolutedDARMsPeak_ResultAttribute_HeightPercent_D", resourceCulture);
            }
        }
        
        internal static string DeconvolutedDARMsPeak_ResultAttribute_StartX {
            get {
                return ResourceManager.GetString("DeconvolutedDARMsPeak_ResultAttribute_StartX", resourceCulture);
            }
        }
        
        internal static string DeconvolutedDARMsPeak_ResultAttribute_StartX_A {
            get {
                return ResourceManager.GetString("DeconvolutedDARMsPeak_ResultAttribute_StartX_A", resourceCulture);
            }
        }
        
        internal static string DeconvolutedDARMsPeak_ResultAttribute_StartX_D {
            get {
                return ResourceManager.GetString("DeconvolutedDARMsPeak_ResultAttribute_StartX_D", resourceCulture);
            }
        }
        
        internal static string DeconvolutedIonSetMsPeak_ResultAttribute_CalculatedMass {
            get {
                return ResourceManager.GetString("DeconvolutedIonSetMsPeak_ResultAttribute_CalculatedMass", resourceCulture);
            }
        }
        
        internal static string DeconvolutedIonSetMsPeak_ResultAttribute_CalculatedMass_A {
            get {
                return ResourceManager.GetString("DeconvolutedIonSetMsPeak_ResultAttribute_CalculatedMass_A", resourceCulture);
            }
        }
        
        internal static string DeconvolutedIonSetMsPeak_ResultAttribute_CalculatedMass_D {
            get {
                return ResourceManager.GetString("DeconvolutedIonSetMsPeak_ResultAttribute_CalculatedMass_D", resourceCulture);
            }
        }
        
        internal static string DeconvolutedIonSetMsPeak_ResultAttribute_CalculatedMz_D {
            get {
                return ResourceManager.GetString("DeconvolutedIonSetMsPeak_ResultAttribute_CalculatedMz_D", resourceCulture);
            }
        }
        
        internal static string DeconvolutedIonSetMsPeak_ResultAttribute_CenterX {
            get {
                return ResourceManager.GetString("DeconvolutedIonSetMsPeak_ResultAttribute_CenterX", resourceCulture);
            }
        }
        
        internal static string DeconvolutedIonSetMsPeak_ResultAttribute_CenterX_A {
            get {
                return ResourceManager.GetString("DeconvolutedIonSetMsPeak_ResultAttribute_CenterX_A", resourceCulture);
            }
        }
        
        internal static string DeconvolutedIonSetMsPeak_ResultAttribute_CenterX_D {
            get {
                return ResourceManager.GetString("DeconvolutedIonSetMsPeak_ResultAttribute_CenterX_D", resourceCulture);
            }
        }
        
        internal static string DeconvolutedIonSetMsPeak_ResultAttribute_ChargeState {
            get {
                return ResourceManager.GetString("DeconvolutedIonSetMsPeak_ResultAttribute_ChargeState", resourceCulture);
            }
        }
        
        internal static string DeconvolutedIonSetMsPeak_ResultAttribute_ChargeState_A {
            get {
                return ResourceManager.GetString("DeconvolutedIonSetMsPeak_ResultAttribute_ChargeState_A", resourceCulture);
            }
        }
        
        internal static string DeconvolutedIonSetMsPeak_ResultAttribute_ChargeState_D {
            get {
                return ResourceManager.GetString("DeconvolutedIonSetMsPeak_ResultAttribute_ChargeState_D", resourceCulture);
            }
        }
        
        internal static string DeconvolutedIonSetMsPeak_ResultAttribute_Difference {
            get {
                return ResourceManager.GetString("DeconvolutedIonSetMsPeak_ResultAttribute_Difference", resourceCulture);
            }
        }
        
        internal static string DeconvolutedIonSetMsPeak_ResultAttribute_Difference_A {
            get {
                return ResourceManager.GetString("DeconvolutedIonSetMsPeak_ResultAttribute_Difference_A", resourceCulture);
            }
        }
        
        internal static string DeconvolutedIonSetMsPeak_ResultAttribute_Difference_D {
            get {
                return ResourceManager.GetString("DeconvolutedIonSetMsPeak_ResultAttribute_Difference_D", resourceCulture);
            }
        }
        
        internal static string DeconvolutedIonSetMsPeak_ResultAttribute_Height_D {
            get {
                return ResourceManager.GetString("DeconvolutedIonSetMsPeak_ResultAttribute_Height_D", resourceCulture);
            }
        }
        
        internal static string DeconvolutedIonSetMsPeak_ResultAttribute_HeightPercent_D {
            get {
                return ResourceManager.GetString("DeconvolutedIonSetMsPeak_ResultAttribute_HeightPercent_D", resourceCulture);
            }
        }
        
        internal static string DeconvolutedIonSetMsPeak_ResultAttribute_Mass {
            get {
                return ResourceManager.GetString("DeconvolutedIonSetMsPeak_ResultAttribute_Mass", resourceCulture);
            }
        }
        
        internal static string DeconvolutedIonSetMsPeak_ResultAttribute_Mass_A {
            get {
                return ResourceManager.GetString("DeconvolutedIonSetMsPeak_ResultAttribute_Mass_A", resourceCulture);
            }
        }
        
        internal static string DeconvolutedIonSetMsPeak_ResultAttribute_Mass_D {
            get {
                return ResourceManager.GetString("DeconvolutedIonSetMsPeak_ResultAttribute_Mass_D", resourceCulture);
            }
        }
        
        internal static string DeconvolutedIonSetMsPeak_ResultAttribute_MassDifference {
            get {
                return ResourceManager.GetString("DeconvolutedIonSetMsPeak_ResultAttribute_MassDifference", resourceCulture);
            }
        }
        
        internal static string DeconvolutedIonSetMsPeak_ResultAttribute_MassDifference_A {
            get {
                return ResourceManager.GetString("DeconvolutedIonSetMsPeak_ResultAttribute_MassDifference_A", resourceCulture);
            }
        }
        
        internal static string DeconvolutedIonSetMsPeak_ResultAttribute_MassDifference_D {
            get {
                return ResourceManager.GetString("DeconvolutedIonSetMsPeak_ResultAttribute_MassDifference_D", resourceCulture);
            }
        }
        
        internal static string DeconvolutedIonSetMsPeak_ResultAttribute_MaxY {
            get {
                return ResourceManager.GetString("DeconvolutedIonSetMsPeak_ResultAttribute_MaxY", resourceCulture);
            }
        }
        
        internal static string DeconvolutedIonSetMsPeak_ResultAttribute_MaxY_A {
            get {
                return ResourceManager.GetString("DeconvolutedIonSetMsPeak_ResultAttribute_MaxY_A", resourceCulture);
            }
        }
        
        internal static string DeconvolutedIonSetMsPeak_ResultAttribute_MaxY_D {
            get {
                return ResourceManager.GetString("DeconvolutedIonSetMsPeak_ResultAttribute_MaxY_D", resourceCulture);
            }
        }
        
        internal static string DeconvolutedIonSetMsPeak_ResultAttribute_PeakNumber {
            get {
                return ResourceManager.GetString("DeconvolutedIonSetMsPeak_ResultAttribute_PeakNumber", resourceCulture);
            }
        }
        
        internal static string DeconvolutedIonSetMsPeak_ResultAttribute_PeakNumber_A {
            get {
                return ResourceManager.GetString("DeconvolutedIonSetMsPeak_ResultAttribute_PeakNumber_A", resourceCulture);
            }
        }
        
        internal static string DeconvolutedIonSetMsPeak_ResultAttribute_PeakNumber_D {
            get {
                return ResourceManager.GetString("DeconvolutedIonSetMsPeak_ResultAttribute_PeakNumber_D", resourceCulture);
            }
        }
        
        internal static string DeconvolutedIonSetMsPeak_ResultAttribute_RelativeDifference {
            get {
                return ResourceManager.GetString("DeconvolutedIonSetMsPeak_ResultAttribute_RelativeDifference", resourceCulture);
            }
        }
        
        internal static string DeconvolutedIonSetMsPeak_ResultAttribute_RelativeDifference_A {
            get {
                return ResourceManager.GetString("DeconvolutedIonSetMsPeak_ResultAttribute_RelativeDifference_A", resourceCulture);
            }
        }
        
        internal static string DeconvolutedIonSetMsPeak_ResultAttribute_RelativeDifference_D {
            get {
                return ResourceManager.GetString("DeconvolutedIonSetMsPeak_ResultAttribute_RelativeDifference_D", resourceCulture);
            }
        }
        
        internal static string DeconvolutedMsPeak_ResultAttribute_CenterX {
            get {
                return ResourceManager.GetString("DeconvolutedMsPeak_ResultAttribute_CenterX", resourceCulture);
            }
        }
        
        internal static string DeconvolutedMsPeak_ResultAttribute_CenterX_A {
            get {
                return ResourceManager.GetString("DeconvolutedMsPeak_ResultAttribute_CenterX_A", resourceCulture);
            }
        }
        
        internal static string DeconvolutedMsPeak_ResultAttribute_CenterX_D {
            get {
                return ResourceManager.GetString("DeconvolutedMsPeak_ResultAttribute_CenterX_D", resourceCulture);
            }
        }
        
        internal static string DeconvolutedMsPeak_ResultAttribute_ChargeState {
            get {
                return ResourceManager.GetString("DeconvolutedMsPeak_ResultAttribute_ChargeState", resourceCulture);
            }
        }
        
        internal static string DeconvolutedMsPeak_ResultAttribute_ChargeState_A {
            get {
                return ResourceManager.GetString("DeconvolutedMsPeak_ResultAttribute_ChargeState_A", resourceCulture);
            }
        }
        
        internal static string DeconvolutedMsPeak_ResultAttribute_ChargeState_D {
            get {
                return ResourceManager.GetString("DeconvolutedMsPeak_ResultAttribute_ChargeState_D", resourceCulture);
            }
        }
        
        internal static string DeconvolutedMsPeak_ResultAttribute_EndX {
            get {
                return ResourceManager.GetString("DeconvolutedMsPeak_ResultAttribute_EndX", resourceCulture);
            }
        }
        
        internal static string DeconvolutedMsPeak_ResultAttribute_EndX_A {
            get {
                return ResourceManager.GetString("DeconvolutedMsPeak_ResultAttribute_EndX_A", resourceCulture);
            }
        }
        
        internal static string DeconvolutedMsPeak_ResultAttribute_EndX_D {
            get {
                return ResourceManager.GetString("DeconvolutedMsPeak_ResultAttribute_EndX_D", resourceCulture);
            }
        }
        
        internal static string DeconvolutedMsPeak_ResultAttribute_GeneratedMolecularFormula {
            get {
                return ResourceManager.GetString("DeconvolutedMsPeak_ResultAttribute_GeneratedMolecularFormula", resourceCulture);
            }
        }
        
        internal static string DeconvolutedMsPeak_ResultAttribute_GeneratedMolecularFormula_A {
            get {
                return ResourceManager.GetString("DeconvolutedMsPeak_ResultAttribute_GeneratedMolecularFormula_A", resourceCulture);
            }
        }
        
        internal static string DeconvolutedMsPeak_ResultAttribute_Height_D {
            get {
                return ResourceManager.GetString("DeconvolutedMsPeak_ResultAttribute_Height_D", resourceCulture);
            }
        }
        
        internal static string DeconvolutedMsPeak_ResultAttribute_HeightPercent_D {
            get {
                return ResourceManager.GetString("DeconvolutedMsPeak_ResultAttribute_HeightPercent_D", resourceCulture);
            }
        }
        
        internal static string DeconvolutedMsPeak_ResultAttribute_MatchScore {
            get {
                return ResourceManager.GetString("DeconvolutedMsPeak_ResultAttribute_MatchScore", resourceCulture);
            }
        }
        
        internal static string DeconvolutedMsPeak_ResultAttribute_MatchScore_A {
            get {
                return ResourceManager.GetString("DeconvolutedMsPeak_ResultAttribute_MatchScore_A", resourceCulture);
            }
        }
        
        internal static string DeconvolutedMsPeak_ResultAttribute_MatchScore_D {
            get {
                return ResourceManager.GetString("DeconvolutedMsPeak_ResultAttribute_MatchScore_D", resourceCulture);
            }
        }
        
        internal static string DeconvolutedMsPeak_ResultAttribute_MaxY {
            get {
                return ResourceManager.GetString("DeconvolutedMsPeak_ResultAttribute_MaxY", resourceCulture);
            }
        }
        
        internal static string DeconvolutedMsPeak_ResultAttribute_MaxY_A {
            get {
                return ResourceManager.GetString("DeconvolutedMsPeak_ResultAttribute_MaxY_A", resourceCulture);
            }
        }
        
        internal static string DeconvolutedMsPeak_ResultAttribute_MaxY_D {
            get {
                return ResourceManager.GetString("DeconvolutedMsPeak_ResultAttribute_MaxY_D", resourceCulture);
            }
        }
        
        internal static string DeconvolutedMsPeak_ResultAttribute_PeakNumber {
            get {
                return ResourceManager.GetString("DeconvolutedMsPeak_ResultAttribute_PeakNumber", resourceCulture);
            }
        }
        
        internal static string DeconvolutedMsPeak_ResultAttribute_PeakNumber_A {
            get {
                return ResourceManager.GetString("DeconvolutedMsPeak_ResultAttribute_PeakNumber_A", resourceCulture);
            }
        }
        
        internal static string DeconvolutedMsPeak_ResultAttribute_PeakNumber_D {
            get {
                return ResourceManager.GetString("DeconvolutedMsPeak_ResultAttribute_PeakNumber_D", resourceCulture);
            }
        }
        
        internal static string DeconvolutedMsPeak_ResultAttribute_Resolution {
            get {
                return ResourceManager.GetString("DeconvolutedMsPeak_ResultAttribute_Resolution", resourceCulture);
            }
        }
        
        internal static string DeconvolutedMsPeak_ResultAttribute_Resolution_A {
            get {
                return ResourceManager.GetString("DeconvolutedMsPeak_ResultAttribute_Resolution_A", resourceCulture);
            }
        }
        
        internal static string DeconvolutedMsPeak_ResultAttribute_Resolution_D {
            get {
                return ResourceManager.GetString("DeconvolutedMsPeak_ResultAttribute_Resolution_D", resourceCulture);
            }
        }
        
        internal static string DeconvolutedMsPeak_ResultAttribute_SaturationWarning {
            get {
                return ResourceManager.GetString("DeconvolutedMsPeak_ResultAttribute_SaturationWarning", resourceCulture);
            }
        }
        
        internal static string DeconvolutedMsPeak_ResultAttribute_SaturationWarning_A {
            get {
                return ResourceManager.GetString("DeconvolutedMsPeak_ResultAttribute_SaturationWarning_A", resourceCulture);
            }
        }
        
        internal static string DeconvolutedMsPeak_ResultAttribute_SaturationWarning_D {
            get {
                return ResourceManager.GetString("DeconvolutedMsPeak_ResultAttribute_SaturationWarning_D", resourceCulture);
            }
        }
        
        internal static string DeconvolutedMsPeak_ResultAttribute_StartX {
            get {
                return ResourceManager.GetString("DeconvolutedMsPeak_ResultAttribute_StartX", resourceCulture);
            }
        }
        
        internal static string DeconvolutedMsPeak_ResultAttribute_StartX_A {
            get {
                return ResourceManager.GetString("DeconvolutedMsPeak_ResultAttribute_StartX_A", resourceCulture);
            }
        }
        
        internal static string DeconvolutedMsPeak_ResultAttribute_StartX_D {
            get {
                return ResourceManager.GetString("DeconvolutedMsPeak_ResultAttribute_StartX_D", resourceCulture);
            }
        }
        
        internal static string DeconvolutedMsPeak_ResultAttribute_Width {
            get {
                return ResourceManager.GetString("DeconvolutedMsPeak_ResultAttribute_Width", resourceCulture);
            }
        }
        
        internal static string DeconvolutedMsPeak_ResultAttribute_Width_A {
            get {
                return ResourceManager.GetString("DeconvolutedMsPeak_ResultAttribute_Width_A", resourceCulture);
            }
        }
        
        internal static string DeconvolutedMsPeak_ResultAttribute_Width_D {
            get {
                return ResourceManager.GetString("DeconvolutedMsPeak_ResultAttribute_Width_D", resourceCulture);
            }
        }
        
        internal static string Default_value_must_be {
            get {
                return ResourceManager.GetString("Default_value_must_be", resourceCulture);
            }
        }
        
        internal static string DefaultPrinter {
            get {
                return ResourceManager.GetString("DefaultPrinter", resourceCulture);
            }
        }
        
        internal static string Description_Chrom_Is_Null {
            get {
                return ResourceManager.GetString("Description_Chrom_Is_Null", resourceCulture);
            }
        }
        
        internal static string Devicedelayinfo_ErrorRTNegative {
            get {
                return ResourceManager.GetString("Devicedelayinfo_ErrorRTNegative", resourceCulture);
            }
        }
        
        internal static string Devicedelayinfo_TimeNegative {
            get {
                return ResourceManager.GetString("Devicedelayinfo_TimeNegative", resourceCulture);
            }
        }
        
        internal static string DeviceName_ADC {
            get {
                return ResourceManager.GetString("DeviceName_ADC", resourceCulture);
            }
        }
        
        internal static string DeviceName_DAD {
            get {
                return ResourceManager.GetString("DeviceName_DAD", resourceCulture);
            }
        }
        
        internal static string DeviceName_VWD {
            get {
                return ResourceManager.GetString("DeviceName_VWD", resourceCulture);
            }
        }
        
        internal static string ElementLimitList_InvalidMessage {
            get {
                return ResourceManager.GetString("ElementLimitList_InvalidMessage", resourceCulture);
            }
        }
        
        internal static string Empty {
            get {
                return ResourceManager.GetString("Empty", resourceCulture);
            }
        }
        
        internal static string Error_PathNotInProject_0 {
            get {
                return ResourceManager.GetString("Error_PathNotInProject_0", resourceCulture);
            }
        }
        
        internal static string Exp_EmptyMassRange {
            get {
                return ResourceManager.GetString("Exp_EmptyMassRange", resourceCulture);
            }
        }
        
        internal static string Exp_IncorrectPeakFilter {
            get {
                return ResourceManager.GetString("Exp_IncorrectPeakFilter", resourceCulture);
            }
        }
        
        internal static string Exp_IncorrectRangeType {
            get {
                return ResourceManager.GetString("Exp_IncorrectRangeType", resourceCulture);
            }
        }
        
        internal static string Exp_IncorrectType {
            get {
                return ResourceManager.GetString("Exp_IncorrectType", resourceCulture);
            }
        }
        
        internal static string Exp_MinMaxRangeOnly {
            get {
                return ResourceManager.GetString("Exp_MinMaxRangeOnly", resourceCulture);
            }
        }
        
        internal static string Exp_NoSingleWidth {
            get {
                return ResourceManager.GetString("Exp_NoSingleWidth", resourceCulture);
            }
        }
        
        internal static string Exp_RangeLimits {
            get {
                return ResourceManager.GetString("Exp_RangeLimits", resourceCulture);
            }
        }
    }
}
