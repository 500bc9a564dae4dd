namespace Agilent.MassSpectrometry.DataAnalysis {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal partial class Resources {
        
        /// <summary>
        ///   Looks up a localized string similar to Neutral Species Def.
        /// </summary>
        internal static string PSetMassHunterProcessing_NeutralSpeciesDefinition {
            get {
                return ResourceManager.GetString("PSetMassHunterProcessing_NeutralSpeciesDefinition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Number of Biomolecules.
        /// </summary>
        internal static string PSetMassHunterProcessing_NumberOfBiomolecules {
            get {
                return ResourceManager.GetString("PSetMassHunterProcessing_NumberOfBiomolecules", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Number of Compounds.
        /// </summary>
        internal static string PSetMassHunterProcessing_NumberOfCompounds {
            get {
                return ResourceManager.GetString("PSetMassHunterProcessing_NumberOfCompounds", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Positive Ions Def.
        /// </summary>
        internal static string PSetMassHunterProcessing_PositiveIons {
            get {
                return ResourceManager.GetString("PSetMassHunterProcessing_PositiveIons", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Prefer Profile Raw Spectra.
        /// </summary>
        internal static string PSetMassHunterProcessing_PreferProfileRawSpectra {
            get {
                return ResourceManager.GetString("PSetMassHunterProcessing_PreferProfileRawSpectra", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove Baseline.
        /// </summary>
        internal static string PSetMassHunterProcessing_RemoveBaseline {
            get {
                return ResourceManager.GetString("PSetMassHunterProcessing_RemoveBaseline", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove Spikes.
        /// </summary>
        internal static string PSetMassHunterProcessing_RemoveSpikes {
            get {
                return ResourceManager.GetString("PSetMassHunterProcessing_RemoveSpikes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove Wide Peaks.
        /// </summary>
        internal static string PSetMassHunterProcessing_RemoveWidePeaks {
            get {
                return ResourceManager.GetString("PSetMassHunterProcessing_RemoveWidePeaks", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Restrict EIC Range.
        /// </summary>
        internal static string PSetMassHunterProcessing_RestrictEicRange {
            get {
                return ResourceManager.GetString("PSetMassHunterProcessing_RestrictEicRange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Restrict MZ Range.
        /// </summary>
        internal static string PSetMassHunterProcessing_RestrictMzRange {
            get {
                return ResourceManager.GetString("PSetMassHunterProcessing_RestrictMzRange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Restrict Retention Times.
        /// </summary>
        internal static string PSetMassHunterProcessing_RestrictRetentionTimes {
            get {
                return ResourceManager.GetString("PSetMassHunterProcessing_RestrictRetentionTimes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retention times.
        /// </summary>
        internal static string PSetMassHunterProcessing_RetentionTimeRange {
            get {
                return ResourceManager.GetString("PSetMassHunterProcessing_RetentionTimeRange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Salt Dominated Pos Ions.
        /// </summary>
        internal static string PSetMassHunterProcessing_SaltDominatedPosIon {
            get {
                return ResourceManager.GetString("PSetMassHunterProcessing_SaltDominatedPosIon", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Single MZ Expansion Mode.
        /// </summary>
        internal static string PSetMassHunterProcessing_SingleMzExpansionMode {
            get {
                return ResourceManager.GetString("PSetMassHunterProcessing_SingleMzExpansionMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Single MZ Width.
        /// </summary>
        internal static string PSetMassHunterProcessing_SingleMzWidth {
            get {
                return ResourceManager.GetString("PSetMassHunterProcessing_SingleMzWidth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Smoothing.
        /// </summary>
        internal static string PSetMassHunterProcessing_Smoothing {
            get {
                return ResourceManager.GetString("PSetMassHunterProcessing_Smoothing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Smooth Peaks.
        /// </summary>
        internal static string PSetMassHunterProcessing_SmoothPeaks {
            get {
                return ResourceManager.GetString("PSetMassHunterProcessing_SmoothPeaks", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Typical spectral peak width.
        /// </summary>
        internal static string PSetMassHunterProcessing_SpecTimesPeakWidth {
            get {
                return ResourceManager.GetString("PSetMassHunterProcessing_SpecTimesPeakWidth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Target Data Type.
        /// </summary>
        internal static string PSetMassHunterProcessing_TargetDataType {
            get {
                return ResourceManager.GetString("PSetMassHunterProcessing_TargetDataType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Multiple of peak width.
        /// </summary>
        internal static string PSetMassHunterProcessing_TimesPeakWidth {
            get {
                return ResourceManager.GetString("PSetMassHunterProcessing_TimesPeakWidth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tolerance.
        /// </summary>
        internal static string PSetMassHunterProcessing_Tolerance {
            get {
                return ResourceManager.GetString("PSetMassHunterProcessing_Tolerance", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tolerance Unit.
        /// </summary>
        internal static string PSetMassHunterProcessing_ToleranceUnit {
            get {
                return ResourceManager.GetString("PSetMassHunterProcessing_ToleranceUnit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Typical RT peak width.
        /// </summary>
        internal static string PSetMassHunterProcessing_TypicalRTPeakWidth {
            get {
                return ResourceManager.GetString("PSetMassHunterProcessing_TypicalRTPeakWidth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to RadicalIons are unidentified ions.
        /// </summary>
        internal static string PSetMassHunterProcessing_UnidentifiedIonsAreRadical {
            get {
                return ResourceManager.GetString("PSetMassHunterProcessing_UnidentifiedIonsAreRadical", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Use peaks with height &gt;=.
        /// </summary>
        internal static string PSetMassHunterProcessing_UsePeaksWithHeight {
            get {
                return ResourceManager.GetString("PSetMassHunterProcessing_UsePeaksWithHeight", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Use measurements with S/N &gt; or =.
        /// </summary>
        internal static string PSetMassHunterProcessing_UsePeaksWithSNR {
            get {
                return ResourceManager.GetString("PSetMassHunterProcessing_UsePeaksWithSNR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error in MassHunter Processing preferences: Minimum of spectral region size {0} can not be larger than maximum of spectral region size {1}..
        /// </summary>
        internal static string PSetMassHunterProcessing_ValidationMsg_1 {
            get {
                return ResourceManager.GetString("PSetMassHunterProcessing_ValidationMsg_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error in MassHunter Processing preferences: Typical spectral peak width {0} of a peak has to be in between the minimum and maximum of spectral region size, {1} and {2} which in turn are calcuated from minimum and maximum of spectral region on m/z axis: also the fact that we can have 1, 2 and 4GHz ADC read outs..
        /// </summary>
        internal static string PSetMassHunterProcessing_ValidationMsg_2 {
            get {
                return ResourceManager.GetString("PSetMassHunterProcessing_ValidationMsg_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Abundance filter type.
        /// </summary>
        internal static string PSetMassHunterResultFilters_AbundFilterType {
            get {
                return ResourceManager.GetString("PSetMassHunterResultFilters_AbundFilterType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Biomolecules without isotopes.
        /// </summary>
        internal static string PSetMassHunterResultFilters_BiomoleculesWithoutIsotopes {
            get {
                return ResourceManager.GetString("PSetMassHunterResultFilters_BiomoleculesWithoutIsotopes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hide biomolecules without masses.
        /// </summary>
        internal static string PSetMassHunterResultFilters_BiomoleculesWithoutMasses {
            get {
                return ResourceManager.GetString("PSetMassHunterResultFilters_BiomoleculesWithoutMasses", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Charge states.
        /// </summary>
        internal static string PSetMassHunterResultFilters_ChargeStates {
            get {
                return ResourceManager.GetString("PSetMassHunterResultFilters_ChargeStates", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Compounds without isotopes.
        /// </summary>
        internal static string PSetMassHunterResultFilters_CpdsWithoutIsotopes {
            get {
                return ResourceManager.GetString("PSetMassHunterResultFilters_CpdsWithoutIsotopes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hide compounds without masses.
        /// </summary>
        internal static string PSetMassHunterResultFilters_CpdsWithoutMasses {
            get {
                return ResourceManager.GetString("PSetMassHunterResultFilters_CpdsWithoutMasses", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Database.
        /// </summary>
        internal static string PSetMassHunterResultFilters_Database {
            get {
                return ResourceManager.GetString("PSetMassHunterResultFilters_Database", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Filter options.
        /// </summary>
        internal static string PSetMassHunterResultFilters_FilterOptions {
            get {
                return ResourceManager.GetString("PSetMassHunterResultFilters_FilterOptions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Limit display of ions to mass range of.
        /// </summary>
        internal static string PSetMassHunterResultFilters_LimitedMassRangeDisp {
            get {
                return ResourceManager.GetString("PSetMassHunterResultFilters_LimitedMassRangeDisp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mass range.
        /// </summary>
        internal static string PSetMassHunterResultFilters_MassRange {
            get {
                return ResourceManager.GetString("PSetMassHunterResultFilters_MassRange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Limit number of feature candidates to.
        /// </summary>
        internal static string PSetMassHunterResultFilters_MaxCpds {
            get {
                return ResourceManager.GetString("PSetMassHunterResultFilters_MaxCpds", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Target(s).
        /// </summary>
        internal static string PSetMassHunterResultFilters_NeutralLossMass {
            get {
                return ResourceManager.GetString("PSetMassHunterResultFilters_NeutralLossMass", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hide ions of height less than.
        /// </summary>
        internal static string PSetMassHunterResultFilters_PeakHeight {
            get {
                return ResourceManager.GetString("PSetMassHunterResultFilters_PeakHeight", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Limit ion heights to at least.
        /// </summary>
        internal static string PSetMassHunterResultFilters_PeakHeightCounts {
            get {
                return ResourceManager.GetString("PSetMassHunterResultFilters_PeakHeightCounts", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hide results of quality score less than.
        /// </summary>
        internal static string PSetMassHunterResultFilters_QualityScore {
            get {
                return ResourceManager.GetString("PSetMassHunterResultFilters_QualityScore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Restrict compound charge states.
        /// </summary>
        internal static string PSetMassHunterResultFilters_RestrictChargeStates {
            get {
                return ResourceManager.GetString("PSetMassHunterResultFilters_RestrictChargeStates", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Restrict masses.
        /// </summary>
        internal static string PSetMassHunterResultFilters_RestrictMasses {
            get {
                return ResourceManager.GetString("PSetMassHunterResultFilters_RestrictMasses", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Restrict retention time.
        /// </summary>
        internal static string PSetMassHunterResultFilters_RestrictRetentionTime {
            get {
                return ResourceManager.GetString("PSetMassHunterResultFilters_RestrictRetentionTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Restrict ions to neutral loss of.
        /// </summary>
        internal static string PSetMassHunterResultFilters_RestrictToNeutralLosses {
            get {
                return ResourceManager.GetString("PSetMassHunterResultFilters_RestrictToNeutralLosses", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retention time.
        /// </summary>
        internal static string PSetMassHunterResultFilters_RetentionTime {
            get {
                return ResourceManager.GetString("PSetMassHunterResultFilters_RetentionTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error with Results Filter Settings:  Maximum mass must be greater than minimum mass.
        /// </summary>
        internal static string PSetMassHunterResultFilters_ValidationMsg_1 {
            get {
                return ResourceManager.GetString("PSetMassHunterResultFilters_ValidationMsg_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error with Results Filter Settings:  DB Mass Match Tolerance between 0 and 10000.
        /// </summary>
        internal static string PSetMassHunterResultFilters_ValidationMsg_2 {
            get {
                return ResourceManager.GetString("PSetMassHunterResultFilters_ValidationMsg_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error with Results Filter Settings:  Maximum Retention Time must be greater than Minimum Retention Time.
        /// </summary>
        internal static string PSetMassHunterResultFilters_ValidationMsg_3 {
            get {
                return ResourceManager.GetString("PSetMassHunterResultFilters_ValidationMsg_3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error with Results Filter Settings:  Maximum Charge State must be greater than Minimum Charge State.
        /// </summary>
        internal static string PSetMassHunterResultFilters_ValidationMsg_4 {
            get {
                return ResourceManager.GetString("PSetMassHunterResultFilters_ValidationMsg_4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Get BPC.
        /// </summary>
        internal static string PSetMassListOptions_BPC {
            get {
                return ResourceManager.GetString("PSetMassListOptions_BPC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Get BPC within mz range.
        /// </summary>
        internal static string PSetMassListOptions_BPCMzRange {
            get {
                return ResourceManager.GetString("PSetMassListOptions_BPCMzRange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Extract Mass Spectrum from.
        /// </summary>
        internal static string PSetMassListOptions_ChromToFindMassSpec {
            get {
                return ResourceManager.GetString("PSetMassListOptions_ChromToFindMassSpec", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Generate Analysis Report.
        /// </summary>
        internal static string PSetMassListOptions_GenAnalysisRpt {
            get {
                return ResourceManager.GetString("PSetMassListOptions_GenAnalysisRpt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Generate Formula for each peak.
        /// </summary>
        internal static string PSetMassListOptions_GenFormulaForEachPeak {
            get {
                return ResourceManager.GetString("PSetMassListOptions_GenFormulaForEachPeak", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Generate Formula (no D/B Hits).
        /// </summary>
        internal static string PSetMassListOptions_GenFormulaNoDbHits {
            get {
                return ResourceManager.GetString("PSetMassListOptions_GenFormulaNoDbHits", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show Signal A Too.
        /// </summary>
        internal static string PSetMassListOptions_GetSignalA {
            get {
                return ResourceManager.GetString("PSetMassListOptions_GetSignalA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Look up individual peaks in database.
        /// </summary>
        internal static string PSetMassListOptions_IdentifyUsingIndividualPeaks {
            get {
                return ResourceManager.GetString("PSetMassListOptions_IdentifyUsingIndividualPeaks", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Search for each peak in Library: Setup &gt; Database....
        /// </summary>
        internal static string PSetMassListOptions_IdentifyUsingLibSearch {
            get {
                return ResourceManager.GetString("PSetMassListOptions_IdentifyUsingLibSearch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Maximum peak to identify.
        /// </summary>
        internal static string PSetMassListOptions_MaxPeaksToIdentify {
            get {
                return ResourceManager.GetString("PSetMassListOptions_MaxPeaksToIdentify", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Generate Molecular Formula (if no database entry exists).
        /// </summary>
        internal static string PSetMassListOptions_MfgIfNoLibrarySearch {
            get {
                return ResourceManager.GetString("PSetMassListOptions_MfgIfNoLibrarySearch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to None.
        /// </summary>
        internal static string PSetMassListOptions_NoIdentification {
            get {
                return ResourceManager.GetString("PSetMassListOptions_NoIdentification", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Search Library for each peak: Setup &gt; Database....
        /// </summary>
        internal static string PSetMassListOptions_SearchDbForEachPeak {
            get {
                return ResourceManager.GetString("PSetMassListOptions_SearchDbForEachPeak", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Get Signal A.
        /// </summary>
        internal static string PSetMassListOptions_SignalA {
            get {
                return ResourceManager.GetString("PSetMassListOptions_SignalA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Total Ion Chromatogram (Signal B).
        /// </summary>
        internal static string PSetMassListOptions_TIC {
            get {
                return ResourceManager.GetString("PSetMassListOptions_TIC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Get Signal F (BPC).
        /// </summary>
        internal static string PSetMassListOptions_TWC {
            get {
                return ResourceManager.GetString("PSetMassListOptions_TWC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The retention time corresponding to the ion mass was:.
        /// </summary>
        internal static string PSetMassRT_Mass {
            get {
                return ResourceManager.GetString("PSetMassRT_Mass", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Ion mass corresponding to the retention time was:.
        /// </summary>
        internal static string PSetMassRT_RT {
            get {
                return ResourceManager.GetString("PSetMassRT_RT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Automatically save data as.
        /// </summary>
        internal static string PSetMessagePreferences_AutoSaveAs {
            get {
                return ResourceManager.GetString("PSetMessagePreferences_AutoSaveAs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Do not confirm delete.
        /// </summary>
        internal static string PSetMessagePreferences_SuppressDelMsgBox {
            get {
                return ResourceManager.GetString("PSetMessagePreferences_SuppressDelMsgBox", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Do not confirm undocked data saving.
        /// </summary>
        internal static string PSetMessagePreferences_SuppressSaveMsgBox {
            get {
                return ResourceManager.GetString("PSetMessagePreferences_SuppressSaveMsgBox", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Do not confirm switch to CDV.
        /// </summary>
        internal static string PSetMessagePreferences_SuppressSwitchToCDVMsgBox {
            get {
                return ResourceManager.GetString("PSetMessagePreferences_SuppressSwitchToCDVMsgBox", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Extract MRM Chromatogram.
        /// </summary>
        internal static string PSetMRMSettings_ExtractMRMChromatogram {
            get {
                return ResourceManager.GetString("PSetMRMSettings_ExtractMRMChromatogram", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Extract MRM Spectrum.
        /// </summary>
        internal static string PSetMRMSettings_ExtractMRMSpectrum {
            get {
                return ResourceManager.GetString("PSetMRMSettings_ExtractMRMSpectrum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Group transitions by compound name.
        /// </summary>
        internal static string PSetMRMSettings_GroupTransitionsByCompoundName {
            get {
                return ResourceManager.GetString("PSetMRMSettings_GroupTransitionsByCompoundName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Use peak area when returning abundant peak (else to return abundant, use peak height).
        /// </summary>
        internal static string PSetMRMSettings_UsePeakAreaForAbundantPeak {
            get {
                return ResourceManager.GetString("PSetMRMSettings_UsePeakAreaForAbundantPeak", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Plot Lines.
        /// </summary>
        internal static string PSetMSAnnotation_PlotLines {
            get {
                return ResourceManager.GetString("PSetMSAnnotation_PlotLines", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Use Expanded Title.
        /// </summary>
        internal static string PSetMSChromPlotTitleDef_UseExpandedTitle {
            get {
                return ResourceManager.GetString("PSetMSChromPlotTitleDef_UseExpandedTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error with MS Chromatogram Plot title definition:  Compound filenames specifier is not valid..
        /// </summary>
        internal static string PSetMSChromPlotTitleDef_ValidationMsg_1 {
            get {
                return ResourceManager.GetString("PSetMSChromPlotTitleDef_ValidationMsg_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error with MS Chromatogram Plot title definition:  IntensityThreshold specifier is not valid..
        /// </summary>
        internal static string PSetMSChromPlotTitleDef_ValidationMsg_2 {
            get {
                return ResourceManager.GetString("PSetMSChromPlotTitleDef_ValidationMsg_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error in Baseline Calculation preferences:  SensitiveNoiseReductionFactorForSmallChanges must be a positive integer..
        /// </summary>
        internal static string PSetMSChromPlotTitleDef_ValidationMsg_3 {
            get {
                return ResourceManager.GetString("PSetMSChromPlotTitleDef_ValidationMsg_3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error in Baseline Calculation preferences:  SensitiveNoiseReductionFactorForLargeChanges must be a positive integer..
        /// </summary>
        internal static string PSetMSChromPlotTitleDef_ValidationMsg_4 {
            get {
                return ResourceManager.GetString("PSetMSChromPlotTitleDef_ValidationMsg_4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to b-ion.
        /// </summary>
        internal static string PSetMSMSPeakLabel_byionB {
            get {
                return ResourceManager.GetString("PSetMSMSPeakLabel_byionB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to b2-ion.
        /// </summary>
        internal static string PSetMSMSPeakLabel_byionB2 {
            get {
                return ResourceManager.GetString("PSetMSMSPeakLabel_byionB2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to b3-ion.
        /// </summary>
        internal static string PSetMSMSPeakLabel_byionB3 {
            get {
                return ResourceManager.GetString("PSetMSMSPeakLabel_byionB3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to b-ion-H2O.
        /// </summary>
        internal static string PSetMSMSPeakLabel_byionBH2O {
            get {
                return ResourceManager.GetString("PSetMSMSPeakLabel_byionBH2O", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to b-ion-NH3.
        /// </summary>
        internal static string PSetMSMSPeakLabel_byionBNH3 {
            get {
                return ResourceManager.GetString("PSetMSMSPeakLabel_byionBNH3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Immonium Ion.
        /// </summary>
        internal static string PSetMSMSPeakLabel_byionImmoniumIon {
            get {
                return ResourceManager.GetString("PSetMSMSPeakLabel_byionImmoniumIon", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show C-term Ladder.
        /// </summary>
        internal static string PSetMSMSPeakLabel_byionShowCTermLadder {
            get {
                return ResourceManager.GetString("PSetMSMSPeakLabel_byionShowCTermLadder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show N-term Ladder.
        /// </summary>
        internal static string PSetMSMSPeakLabel_byionShowNTermLadder {
            get {
                return ResourceManager.GetString("PSetMSMSPeakLabel_byionShowNTermLadder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to y-ion.
        /// </summary>
        internal static string PSetMSMSPeakLabel_byionY {
            get {
                return ResourceManager.GetString("PSetMSMSPeakLabel_byionY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to y2-ion.
        /// </summary>
        internal static string PSetMSMSPeakLabel_byionY2 {
            get {
                return ResourceManager.GetString("PSetMSMSPeakLabel_byionY2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to y3-ion.
        /// </summary>
        internal static string PSetMSMSPeakLabel_byionY3 {
            get {
                return ResourceManager.GetString("PSetMSMSPeakLabel_byionY3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to y-ion-H2O.
        /// </summary>
        internal static string PSetMSMSPeakLabel_byionYH2O {
            get {
                return ResourceManager.GetString("PSetMSMSPeakLabel_byionYH2O", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to y-ion-NH3.
        /// </summary>
        internal static string PSetMSMSPeakLabel_byionYNH3 {
            get {
                return ResourceManager.GetString("PSetMSMSPeakLabel_byionYNH3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to A-ion.
        /// </summary>
        internal static string PSetMSMSPeakLabel_OligoIonA {
            get {
                return ResourceManager.GetString("PSetMSMSPeakLabel_OligoIonA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to A-ion/B-ion.
        /// </summary>
        internal static string PSetMSMSPeakLabel_OligoIonAB {
            get {
                return ResourceManager.GetString("PSetMSMSPeakLabel_OligoIonAB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to B-ion.
        /// </summary>
        internal static string PSetMSMSPeakLabel_OligoIonB {
            get {
                return ResourceManager.GetString("PSetMSMSPeakLabel_OligoIonB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to C-ion.
        /// </summary>
        internal static string PSetMSMSPeakLabel_OligoIonC {
            get {
                return ResourceManager.GetString("PSetMSMSPeakLabel_OligoIonC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to D-ion.
        /// </summary>
        internal static string PSetMSMSPeakLabel_OligoIonD {
            get {
                return ResourceManager.GetString("PSetMSMSPeakLabel_OligoIonD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to D-ion-H2O.
        /// </summary>
        internal static string PSetMSMSPeakLabel_OligoIonDH2O {
            get {
                return ResourceManager.GetString("PSetMSMSPeakLabel_OligoIonDH2O", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to W-ion.
        /// </summary>
        internal static string PSetMSMSPeakLabel_OligoIonW {
            get {
                return ResourceManager.GetString("PSetMSMSPeakLabel_OligoIonW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to W-ion-H2O.
        /// </summary>
        internal static string PSetMSMSPeakLabel_OligoIonWH2O {
            get {
                return ResourceManager.GetString("PSetMSMSPeakLabel_OligoIonWH2O", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to X-ion.
        /// </summary>
        internal static string PSetMSMSPeakLabel_OligoIonX {
            get {
                return ResourceManager.GetString("PSetMSMSPeakLabel_OligoIonX", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Y-ion.
        /// </summary>
        internal static string PSetMSMSPeakLabel_OligoIonY {
            get {
                return ResourceManager.GetString("PSetMSMSPeakLabel_OligoIonY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Z-ion.
        /// </summary>
        internal static string PSetMSMSPeakLabel_OligoIonZ {
            get {
                return ResourceManager.GetString("PSetMSMSPeakLabel_OligoIonZ", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Primary Peak Labels Color.
        /// </summary>
        internal static string PSetMSMSPeakLabel_PrimaryPeakLabel {
            get {
                return ResourceManager.GetString("PSetMSMSPeakLabel_PrimaryPeakLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Secondary Peak Labels Color.
        /// </summary>
        internal static string PSetMSMSPeakLabel_SecondaryPeakLabel {
            get {
                return ResourceManager.GetString("PSetMSMSPeakLabel_SecondaryPeakLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to MS/MS maximum number of peaks.
        /// </summary>
        internal static string PSetMSPeakFilter_MaximumPeakCount {
            get {
                return ResourceManager.GetString("PSetMSPeakFilter_MaximumPeakCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to MS/MS absolute peak height threshold.
        /// </summary>
        internal static string PSetMSPeakFilter_PeakHeightAbsThreshold {
            get {
                return ResourceManager.GetString("PSetMSPeakFilter_PeakHeightAbsThreshold", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Label peaks with % height &gt;.
        /// </summary>
        internal static string PSetMSPeakFilter_PeakHeightPctThreshold {
            get {
                return ResourceManager.GetString("PSetMSPeakFilter_PeakHeightPctThreshold", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to MS  Allow overlap with other labels.
        /// </summary>
        internal static string PSetMSPeakLabel_AllowOverlapWithOtherLabels {
            get {
                return ResourceManager.GetString("PSetMSPeakLabel_AllowOverlapWithOtherLabels", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Allow overlap with peak.
        /// </summary>
        internal static string PSetMSPeakLabel_AllowOverlapWithPeak {
            get {
                return ResourceManager.GetString("PSetMSPeakLabel_AllowOverlapWithPeak", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show DAR Label.
        /// </summary>
        internal static string PSetMSPeakLabel_DARPeakLabel {
            get {
                return ResourceManager.GetString("PSetMSPeakLabel_DARPeakLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show DAR Labels.
        /// </summary>
        internal static string PSetMSPeakLabel_DARPeakLabels {
            get {
                return ResourceManager.GetString("PSetMSPeakLabel_DARPeakLabels", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Label top plot only.
        /// </summary>
        internal static string PSetMSPeakLabel_LabelTopPlotOnly {
            get {
                return ResourceManager.GetString("PSetMSPeakLabel_LabelTopPlotOnly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error in MS  Peak Labeling preferences: Labeling peaks with %height greater than or equal to 0. MetFinder will label top 25 peaks by default..
        /// </summary>
        internal static string PSetMSPeakLabel_ValidationMsg_1 {
            get {
                return ResourceManager.GetString("PSetMSPeakLabel_ValidationMsg_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Vertical labels.
        /// </summary>
        internal static string PSetMSPeakLabel_VerticalLabels {
            get {
                return ResourceManager.GetString("PSetMSPeakLabel_VerticalLabels", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Use Expanded Title.
        /// </summary>
        internal static string PSetMSSpectrumPlotTitleDef_UseExpandedTitle {
            get {
                return ResourceManager.GetString("PSetMSSpectrumPlotTitleDef_UseExpandedTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error with MS Spectrum Plot title definition:   Compound filenames specifier is not valid..
        /// </summary>
        internal static string PSetMSSpectrumPlotTitleDef_ValidationMsg_1 {
            get {
                return ResourceManager.GetString("PSetMSSpectrumPlotTitleDef_ValidationMsg_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error with MS Spectrum Plot title definition:  IntensityThreshold specifier is not valid..
        /// </summary>
        internal static string PSetMSSpectrumPlotTitleDef_ValidationMsg_2 {
            get {
                return ResourceManager.GetString("PSetMSSpectrumPlotTitleDef_ValidationMsg_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Compute waveform mass list.
        /// </summary>
        internal static string PSetMzDataExportOptions_ComputeDeisotope {
            get {
                return ResourceManager.GetString("PSetMzDataExportOptions_ComputeDeisotope", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to MS Level.
        /// </summary>
        internal static string PSetMzDataExportOptions_MSLevelType {
            get {
                return ResourceManager.GetString("PSetMzDataExportOptions_MSLevelType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mass Spectrum Type to Use.
        /// </summary>
        internal static string PSetMzDataExportOptions_MSStorageModeToUse {
            get {
                return ResourceManager.GetString("PSetMzDataExportOptions_MSStorageModeToUse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to must not be empty. Please enter a valid mz range..
        /// </summary>
        internal static string PSetMzRangeCollection_EmptyRanges {
            get {
                return ResourceManager.GetString("PSetMzRangeCollection_EmptyRanges", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Limit some operations to mz ranges.
        /// </summary>
        internal static string PSetMzRangeCollection_LimitOperationsToMzRanges {
            get {
                return ResourceManager.GetString("PSetMzRangeCollection_LimitOperationsToMzRanges", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error in Other Chromatogram Plot preferences:  XIC chromatograms Saturation Limit must be an integer &gt;= 0..
        /// </summary>
        internal static string PSetOtherChromPlotTitleDef_ValidationMsg_1 {
            get {
                return ResourceManager.GetString("PSetOtherChromPlotTitleDef_ValidationMsg_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error in Other Chromatogram Plot preferences:  SIR chromatograms Saturation Limit must be an integer &gt;= 0..
        /// </summary>
        internal static string PSetOtherChromPlotTitleDef_ValidationMsg_2 {
            get {
                return ResourceManager.GetString("PSetOtherChromPlotTitleDef_ValidationMsg_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Average scans above.
        /// </summary>
        internal static string PSetPeakSpectrumExtraction_AvgScansAbovePercent {
            get {
                return ResourceManager.GetString("PSetPeakSpectrumExtraction_AvgScansAbovePercent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Check for Saturation and Correct.
        /// </summary>
        internal static string PSetPeakSpectrumExtraction_CheckForSaturation {
            get {
                return ResourceManager.GetString("PSetPeakSpectrumExtraction_CheckForSaturation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No Evaluate options don&apos;t require background.
        /// </summary>
        internal static string PSetPeakSpectrumExtraction_Evaluate_No_Background {
            get {
                return ResourceManager.GetString("PSetPeakSpectrumExtraction_Evaluate_No_Background", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Exclude TOF spectra.
        /// </summary>
        internal static string PSetPeakSpectrumExtraction_ExcludeTofSpec {
            get {
                return ResourceManager.GetString("PSetPeakSpectrumExtraction_ExcludeTofSpec", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select MS Background.
        /// </summary>
        internal static string PSetPeakSpectrumExtraction_MSBackgroundSource {
            get {
                return ResourceManager.GetString("PSetPeakSpectrumExtraction_MSBackgroundSource", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select MSMS Background.
        /// </summary>
        internal static string PSetPeakSpectrumExtraction_MSMSBackgroundSource {
            get {
                return ResourceManager.GetString("PSetPeakSpectrumExtraction_MSMSBackgroundSource", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Restrict MZ range to those in data.
        /// </summary>
        internal static string PSetPeakSpectrumExtraction_RestrictMzRange {
            get {
                return ResourceManager.GetString("PSetPeakSpectrumExtraction_RestrictMzRange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Return empty spectrum.
        /// </summary>
        internal static string PSetPeakSpectrumExtraction_Return_Empty_Spectrum {
            get {
                return ResourceManager.GetString("PSetPeakSpectrumExtraction_Return_Empty_Spectrum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Time range.
        /// </summary>
        internal static string PSetPeakSpectrumExtraction_TimeRange {
            get {
                return ResourceManager.GetString("PSetPeakSpectrumExtraction_TimeRange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TimeRanges (start:stop:step).
        /// </summary>
        internal static string PSetPeakSpectrumExtraction_TimeRanges {
            get {
                return ResourceManager.GetString("PSetPeakSpectrumExtraction_TimeRanges", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TOF Saturation Range:.
        /// </summary>
        internal static string PSetPeakSpectrumExtraction_Tof_Saturation_Mz_Range_Option {
            get {
                return ResourceManager.GetString("PSetPeakSpectrumExtraction_Tof_Saturation_Mz_Range_Option", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TOF Saturation limit.
        /// </summary>
        internal static string PSetPeakSpectrumExtraction_TOFSaturationLimit {
            get {
                return ResourceManager.GetString("PSetPeakSpectrumExtraction_TOFSaturationLimit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Use apex scan.
        /// </summary>
        internal static string PSetPeakSpectrumExtraction_UseApexScan {
            get {
                return ResourceManager.GetString("PSetPeakSpectrumExtraction_UseApexScan", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select UV Background.
        /// </summary>
        internal static string PSetPeakSpectrumExtraction_UVBackgroundSource {
            get {
                return ResourceManager.GetString("PSetPeakSpectrumExtraction_UVBackgroundSource", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Spectrum extraction background subtraction: number of peaks tested for saturation must be at least 3..
        /// </summary>
        internal static string PSetPeakSpectrumExtraction_Validate_Msg_1 {
            get {
                return ResourceManager.GetString("PSetPeakSpectrumExtraction_Validate_Msg_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Spectrum extraction background subtraction: TIC Saturation correction must be one of the following numbers: 3,4,5,6,7,8,9,10..
        /// </summary>
        internal static string PSetPeakSpectrumExtraction_Validate_Msg_2 {
            get {
                return ResourceManager.GetString("PSetPeakSpectrumExtraction_Validate_Msg_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Spectrum extraction background subtraction: TIC Saturation Limit must be between 1e5 and 1e10..
        /// </summary>
        internal static string PSetPeakSpectrumExtraction_Validate_Msg_3 {
            get {
                return ResourceManager.GetString("PSetPeakSpectrumExtraction_Validate_Msg_3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Spectrum extraction background subtraction: TOF Tic Saturation correction must be one of the following numbers: 3,4,5,6,7,8,9,10..
        /// </summary>
        internal static string PSetPeakSpectrumExtraction_Validate_Msg_4 {
            get {
                return ResourceManager.GetString("PSetPeakSpectrumExtraction_Validate_Msg_4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Estimated Absolute Abundance Filter.
        /// </summary>
        internal static string PSetPeptideDeconvolution_AbsoluteAbundanceFilter {
            get {
                return ResourceManager.GetString("PSetPeptideDeconvolution_AbsoluteAbundanceFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Include MS Only Features.
        /// </summary>
        internal static string PSetPeptideDeconvolution_IncludeMS1OnlyFeatures {
            get {
                return ResourceManager.GetString("PSetPeptideDeconvolution_IncludeMS1OnlyFeatures", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to MS/MS Data Isolation Width.
        /// </summary>
        internal static string PSetPeptideDeconvolution_MSMSDataIsolationWidth {
            get {
                return ResourceManager.GetString("PSetPeptideDeconvolution_MSMSDataIsolationWidth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Relative Abundance Filter (%).
        /// </summary>
        internal static string PSetPeptideDeconvolution_RelativeAbundanceFilter {
            get {
                return ResourceManager.GetString("PSetPeptideDeconvolution_RelativeAbundanceFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Use Absolute Abundance Filter.
        /// </summary>
        internal static string PSetPeptideDeconvolution_UseAbsoluteAbundanceFilter {
            get {
                return ResourceManager.GetString("PSetPeptideDeconvolution_UseAbsoluteAbundanceFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to One plot per page.
        /// </summary>
        internal static string PSetPlotReportSettings_OnePlotPerPage {
            get {
                return ResourceManager.GetString("PSetPlotReportSettings_OnePlotPerPage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Printer Name.
        /// </summary>
        internal static string PSetPlotReportSettings_PrinterName {
            get {
                return ResourceManager.GetString("PSetPlotReportSettings_PrinterName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Report Contents.
        /// </summary>
        internal static string PSetPlotReportSettings_ReportContents {
            get {
                return ResourceManager.GetString("PSetPlotReportSettings_ReportContents", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Report Destination.
        /// </summary>
        internal static string PSetPlotReportSettings_ReportDestination {
            get {
                return ResourceManager.GetString("PSetPlotReportSettings_ReportDestination", resourceCulture);
            }
        }
    }
}
