/*
 * Exposes localized text as static, read-only string properties on the internal Resources class.
 * Each getter passes a fixed key literal and the shared resourceCulture member to the class's
 * ResourceManager, and returns whatever string comes back. These getters cache nothing, so each
 * read does a fresh lookup. A change to resourceCulture, or to the thread's UI culture when
 * resourceCulture is null, shows up on the next read. The properties have no setters and hold no
 * state of their own, so they can be read in any order and from any caller.
 */
namespace Agilent.MassSpectrometry.DataAnalysis {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal partial class Resources {

        /// <summary>
        /// The literal passed to GetString is the resource key, and it is separate from the
        /// property name. Renaming only the property leaves the lookup working. Editing only the
        /// literal makes the getter return null whenever the new key is absent from the resource
        /// set, and names are compared case-sensitively by default.
        /// </summary>
        internal static string PSetWindowReport_MaxSpecPeaks {
            get {
                // When resourceCulture is null, GetString resolves against the current thread's
                // CurrentUICulture. Otherwise it starts at that culture and falls back through its
                // parent cultures to the neutral resources, returning the first entry it finds for
                // the key.
                return ResourceManager.GetString("PSetWindowReport_MaxSpecPeaks", resourceCulture);
            }
        }
        
        internal static string PSetWindowReport_OverlaidSignals {
            get {
                return ResourceManager.GetString("PSetWindowReport_OverlaidSignals", resourceCulture);
            }
        }
        
        internal static string PSetWindowReport_OverwriteExistingData {
            get {
                return ResourceManager.GetString("PSetWindowReport_OverwriteExistingData", resourceCulture);
            }
        }
        
        internal static string PSetWindowReport_ReportContents {
            get {
                return ResourceManager.GetString("PSetWindowReport_ReportContents", resourceCulture);
            }
        }
        
        internal static string PSetWindowReport_ReportDestination {
            get {
                return ResourceManager.GetString("PSetWindowReport_ReportDestination", resourceCulture);
            }
        }
        
        internal static string PSetWindowReport_ResultsToInclude {
            get {
                return ResourceManager.GetString("PSetWindowReport_ResultsToInclude", resourceCulture);
            }
        }
        
        internal static string PSetWindowReport_SelectedTemplate {
            get {
                return ResourceManager.GetString("PSetWindowReport_SelectedTemplate", resourceCulture);
            }
        }
        
        internal static string PSetWindowReport_SortingColumnNames {
            get {
                return ResourceManager.GetString("PSetWindowReport_SortingColumnNames", resourceCulture);
            }
        }
        
        internal static string PSetWindowReport_SortingOrder {
            get {
                return ResourceManager.GetString("PSetWindowReport_SortingOrder", resourceCulture);
            }
        }
        
        internal static string PSetWindowReport_UseBlockingCall {
            get {
                return ResourceManager.GetString("PSetWindowReport_UseBlockingCall", resourceCulture);
            }
        }
        
        internal static string PSetWindowReport_VisibleColumns {
            get {
                return ResourceManager.GetString("PSetWindowReport_VisibleColumns", resourceCulture);
            }
        }
        
        /// <summary>
        /// The PSetWindowReportOptions_ keys are a separate prefix group from the PSetWindowReport_
        /// keys above. A translation added under one prefix is never returned for a key under the
        /// other.
        /// </summary>
        internal static string PSetWindowReportOptions_CenterText {
            get {
                return ResourceManager.GetString("PSetWindowReportOptions_CenterText", resourceCulture);
            }
        }
        
        internal static string PSetWindowReportOptions_Footer {
            get {
                return ResourceManager.GetString("PSetWindowReportOptions_Footer", resourceCulture);
            }
        }
        
        internal static string PSetWindowReportOptions_LeftText {
            get {
                return ResourceManager.GetString("PSetWindowReportOptions_LeftText", resourceCulture);
            }
        }
        
        internal static string PSetWindowReportOptions_OnePgWide {
            get {
                return ResourceManager.GetString("PSetWindowReportOptions_OnePgWide", resourceCulture);
            }
        }
        
        internal static string PSetWindowReportOptions_Orientation {
            get {
                return ResourceManager.GetString("PSetWindowReportOptions_Orientation", resourceCulture);
            }
        }
        
        internal static string PSetWindowReportOptions_RightText {
            get {
                return ResourceManager.GetString("PSetWindowReportOptions_RightText", resourceCulture);
            }
        }
        
        /// <summary>
        /// Properties appear in case-insensitive alphabetical order of their keys: Pure_ sorts
        /// after PSetWindowReportOptions_, and str_ sorts between Starting and StringCamel_.
        /// Keeping that order makes a duplicate or misspelled key easy to spot beside its
        /// neighbours.
        /// </summary>
        internal static string Pure_Polynomial_Calibration_Not_Supported {
            get {
                return ResourceManager.GetString("Pure_Polynomial_Calibration_Not_Supported", resourceCulture);
            }
        }
        
        internal static string Qual_ResultAttribute_PrecursorMZ_D {
            get {
                return ResourceManager.GetString("Qual_ResultAttribute_PrecursorMZ_D", resourceCulture);
            }
        }
        
        internal static string Range_Not_Supported_By_DelayAdjuster {
            get {
                return ResourceManager.GetString("Range_Not_Supported_By_DelayAdjuster", resourceCulture);
            }
        }
        
        /// <summary>
        /// Like every getter here, this one returns the stored text unchanged. It does no trimming,
        /// formatting or null substitution, so callers see exactly what the resource entry for the
        /// active culture holds.
        /// </summary>
        internal static string ReadOnly_Directory {
            get {
                return ResourceManager.GetString("ReadOnly_Directory", resourceCulture);
            }
        }
        
        internal static string ReferenceWavelengthWidth {
            get {
                return ResourceManager.GetString("ReferenceWavelengthWidth", resourceCulture);
            }
        }
        
        internal static string ResultAttributeList_InvalidMessage {
            get {
                return ResourceManager.GetString("ResultAttributeList_InvalidMessage", resourceCulture);
            }
        }
        
        /// <summary>
        /// SamplePurity_ has three variants, plain, _A and _D, for each of CannotMeasure, Fail and
        /// Pass, giving nine keys in all. Each variant is its own entry, so choosing a variant
        /// means choosing the property. A culture that lacks one variant falls back to that same
        /// key's parent-culture text, never to a sibling variant.
        /// </summary>
        internal static string SamplePurity_CannotMeasure {
            get {
                return ResourceManager.GetString("SamplePurity_CannotMeasure", resourceCulture);
            }
        }
        
        internal static string SamplePurity_CannotMeasure_A {
            get {
                return ResourceManager.GetString("SamplePurity_CannotMeasure_A", resourceCulture);
            }
        }
        
        internal static string SamplePurity_CannotMeasure_D {
            get {
                return ResourceManager.GetString("SamplePurity_CannotMeasure_D", resourceCulture);
            }
        }
        
        internal static string SamplePurity_Fail {
            get {
                return ResourceManager.GetString("SamplePurity_Fail", resourceCulture);
            }
        }
        
        internal static string SamplePurity_Fail_A {
            get {
                return ResourceManager.GetString("SamplePurity_Fail_A", resourceCulture);
            }
        }
        
        internal static string SamplePurity_Fail_D {
            get {
                return ResourceManager.GetString("SamplePurity_Fail_D", resourceCulture);
            }
        }
        
        internal static string SamplePurity_Pass {
            get {
                return ResourceManager.GetString("SamplePurity_Pass", resourceCulture);
            }
        }
        
        internal static string SamplePurity_Pass_A {
            get {
                return ResourceManager.GetString("SamplePurity_Pass_A", resourceCulture);
            }
        }
        
        internal static string SamplePurity_Pass_D {
            get {
                return ResourceManager.GetString("SamplePurity_Pass_D", resourceCulture);
            }
        }
        
        /// <summary>
        /// The SendTOPcdlErr_ keys and the SendToPCDLErr_ key below are spelled with different
        /// capitalization. Each literal has to keep its exact casing to match its stored entry,
        /// because the default lookup is case-sensitive.
        /// </summary>
        internal static string SendTOPcdlErr_EmptyPath {
            get {
                return ResourceManager.GetString("SendTOPcdlErr_EmptyPath", resourceCulture);
            }
        }
        
        internal static string SendTOPcdlErr_LibNotFound {
            get {
                return ResourceManager.GetString("SendTOPcdlErr_LibNotFound", resourceCulture);
            }
        }
        
        internal static string SendTOPcdlErr_MasterLibSelected {
            get {
                return ResourceManager.GetString("SendTOPcdlErr_MasterLibSelected", resourceCulture);
            }
        }
        
        internal static string SendTOPcdlErr_OldLibSelected {
            get {
                return ResourceManager.GetString("SendTOPcdlErr_OldLibSelected", resourceCulture);
            }
        }
        
        /// <summary>
        /// This key stands alone with the SendToPCDLErr_ capitalization. Normalizing its casing to
        /// match the four keys above would require renaming the stored entry as well.
        /// </summary>
        internal static string SendToPCDLErr_SelectAtLeastOnePCDLUpdateOption {
            get {
                return ResourceManager.GetString("SendToPCDLErr_SelectAtLeastOnePCDLUpdateOption", resourceCulture);
            }
        }
        
        internal static string SignalWavelengthWidth {
            get {
                return ResourceManager.GetString("SignalWavelengthWidth", resourceCulture);
            }
        }
        
        /// <summary>
        /// Smo, SmoCount, Smooth and SmoothCount are four independent keys with no shared text. The
        /// same holds for the parallel Sub, SubCount, Subtract and SubtractCount group further
        /// down, so changing one entry leaves its neighbours as they were.
        /// </summary>
        internal static string Smo {
            get {
                return ResourceManager.GetString("Smo", resourceCulture);
            }
        }
        
        internal static string SmoCount {
            get {
                return ResourceManager.GetString("SmoCount", resourceCulture);
            }
        }
        
        internal static string Smooth {
            get {
                return ResourceManager.GetString("Smooth", resourceCulture);
            }
        }
        
        internal static string SmoothCount {
            get {
                return ResourceManager.GetString("SmoothCount", resourceCulture);
            }
        }
        
        internal static string SNR_StringFormat_0_1_2 {
            get {
                return ResourceManager.GetString("SNR_StringFormat_0_1_2", resourceCulture);
            }
        }
        
        /// <summary>
        /// The Source_/SourceParameter_/SourceSpec_ keys are read the same way as the rest. No type
        /// checking happens here; these getters only supply text to whichever code reports the
        /// condition.
        /// </summary>
        internal static string Source_Is_Not_Of_ColorParameter {
            get {
                return ResourceManager.GetString("Source_Is_Not_Of_ColorParameter", resourceCulture);
            }
        }
        
        internal static string SourceParameter_Not_Of_Type_DoubleParameter {
            get {
                return ResourceManager.GetString("SourceParameter_Not_Of_Type_DoubleParameter", resourceCulture);
            }
        }
        
        internal static string SourceParameter_Not_Type_PSetPlotReportSettings {
            get {
                return ResourceManager.GetString("SourceParameter_Not_Type_PSetPlotReportSettings", resourceCulture);
            }
        }
        
        internal static string SourceSpec_HasToBe_MSUVSpectrum {
            get {
                return ResourceManager.GetString("SourceSpec_HasToBe_MSUVSpectrum", resourceCulture);
            }
        }
        
        internal static string SpeciesDefinitionParameter_InvalidMessage {
            get {
                return ResourceManager.GetString("SpeciesDefinitionParameter_InvalidMessage", resourceCulture);
            }
        }
        
        internal static string Spectra_Are_Incompletely_Constructed {
            get {
                return ResourceManager.GetString("Spectra_Are_Incompletely_Constructed", resourceCulture);
            }
        }
        
        /// <summary>
        /// StarIndicator, ThreeDotSign and TransitionSign are looked up through the resource set
        /// just like longer messages. Each culture can therefore supply its own characters for
        /// them, and no constant in this class overrides the stored value.
        /// </summary>
        internal static string StarIndicator {
            get {
                return ResourceManager.GetString("StarIndicator", resourceCulture);
            }
        }
        
        internal static string Starting {
            get {
                return ResourceManager.GetString("Starting", resourceCulture);
            }
        }
        
        internal static string StartingMFGFor_0 {
            get {
                return ResourceManager.GetString("StartingMFGFor_0", resourceCulture);
            }
        }
        
        /// <summary>
        /// str_Width and str_Widths are separate entries. The plural is not built from the singular
        /// in code, so each culture controls both forms independently.
        /// </summary>
        internal static string str_And {
            get {
                return ResourceManager.GetString("str_And", resourceCulture);
            }
        }
        
        internal static string str_Center {
            get {
                return ResourceManager.GetString("str_Center", resourceCulture);
            }
        }
        
        internal static string str_CpdChroms {
            get {
                return ResourceManager.GetString("str_CpdChroms", resourceCulture);
            }
        }
        
        internal static string str_DeconSpectra {
            get {
                return ResourceManager.GetString("str_DeconSpectra", resourceCulture);
            }
        }
        
        internal static string str_In {
            get {
                return ResourceManager.GetString("str_In", resourceCulture);
            }
        }
        
        internal static string str_MaxRange {
            get {
                return ResourceManager.GetString("str_MaxRange", resourceCulture);
            }
        }
        
        internal static string str_MinRange {
            get {
                return ResourceManager.GetString("str_MinRange", resourceCulture);
            }
        }
        
        internal static string str_MSMSSpectra {
            get {
                return ResourceManager.GetString("str_MSMSSpectra", resourceCulture);
            }
        }
        
        internal static string str_Percent {
            get {
                return ResourceManager.GetString("str_Percent", resourceCulture);
            }
        }
        
        internal static string str_PPM {
            get {
                return ResourceManager.GetString("str_PPM", resourceCulture);
            }
        }
        
        /// <summary>
        /// str_RangeMesg, str_MinRange and str_MaxRange are three distinct keys. Each getter
        /// returns only its own entry and none of them combines the others.
        /// </summary>
        internal static string str_RangeMesg {
            get {
                return ResourceManager.GetString("str_RangeMesg", resourceCulture);
            }
        }
        
        internal static string str_UVSpectra {
            get {
                return ResourceManager.GetString("str_UVSpectra", resourceCulture);
            }
        }
        
        internal static string str_Width {
            get {
                return ResourceManager.GetString("str_Width", resourceCulture);
            }
        }
        
        internal static string str_Widths {
            get {
                return ResourceManager.GetString("str_Widths", resourceCulture);
            }
        }
        
        internal static string str_With {
            get {
                return ResourceManager.GetString("str_With", resourceCulture);
            }
        }
        
        /// <summary>
        /// The StringCamel_ and StringLower_ pairs store capitalized and lowercase forms as
        /// separate entries instead of deriving one with ToLower or ToUpper. Each translation
        /// therefore decides its own capitalization, which culture-specific casing rules might not
        /// reproduce.
        /// </summary>
        internal static string StringCamel_Biomolecule {
            get {
                return ResourceManager.GetString("StringCamel_Biomolecule", resourceCulture);
            }
        }
        
        internal static string StringCamel_Compound {
            get {
                return ResourceManager.GetString("StringCamel_Compound", resourceCulture);
            }
        }
        
        /// <summary>
        /// StringFormat_0_1, StringFormat_0_1_2 and StringFormat0123 differ in naming style and are
        /// looked up under their own literals. Editing the text of one leaves the other two
        /// untouched.
        /// </summary>
        internal static string StringFormat_0_1 {
            get {
                return ResourceManager.GetString("StringFormat_0_1", resourceCulture);
            }
        }
        
        internal static string StringFormat_0_1_2 {
            get {
                return ResourceManager.GetString("StringFormat_0_1_2", resourceCulture);
            }
        }
        
        internal static string StringFormat0123 {
            get {
                return ResourceManager.GetString("StringFormat0123", resourceCulture);
            }
        }
        
        internal static string StringLower_biomolecule {
            get {
                return ResourceManager.GetString("StringLower_biomolecule", resourceCulture);
            }
        }
        
        internal static string StringLower_compound {
            get {
                return ResourceManager.GetString("StringLower_compound", resourceCulture);
            }
        }
        
        internal static string Sub {
            get {
                return ResourceManager.GetString("Sub", resourceCulture);
            }
        }
        
        internal static string SubCount {
            get {
                return ResourceManager.GetString("SubCount", resourceCulture);
            }
        }
        
        internal static string Subtract {
            get {
                return ResourceManager.GetString("Subtract", resourceCulture);
            }
        }
        
        internal static string SubtractCount {
            get {
                return ResourceManager.GetString("SubtractCount", resourceCulture);
            }
        }
        
        internal static string ThreeDotSign {
            get {
                return ResourceManager.GetString("ThreeDotSign", resourceCulture);
            }
        }
        
        /// <summary>
        /// These long descriptive keys carry no special handling. The getter returns only the
        /// stored text, and raising or reporting the condition is left to the code that reads it.
        /// </summary>
        internal static string TimeToMass_Calculation_WithMoreThanTwoSteps_NotSupported {
            get {
                return ResourceManager.GetString("TimeToMass_Calculation_WithMoreThanTwoSteps_NotSupported", resourceCulture);
            }
        }
        
        internal static string TOF_PeakFinder_Does_Not_Support_ManualIntegration {
            get {
                return ResourceManager.GetString("TOF_PeakFinder_Does_Not_Support_ManualIntegration", resourceCulture);
            }
        }
        
        internal static string TransitionSign {
            get {
                return ResourceManager.GetString("TransitionSign", resourceCulture);
            }
        }
        
        /// <summary>
        /// UnlimitedVal is returned as stored text. A culture can translate it like any other
        /// entry, so comparing a displayed value against this string only works within one culture.
        /// </summary>
        internal static string UnlimitedVal {
            get {
                return ResourceManager.GetString("UnlimitedVal", resourceCulture);
            }
        }
        
        internal static string UseEntireRangeForNormalizationEach {
            get {
                return ResourceManager.GetString("UseEntireRangeForNormalizationEach", resourceCulture);
            }
        }
        
        /// <summary>
        /// ValMustBe, ValMustBeAllowedVal, Value_must_be, ValueMustBe, ValueInList and
        /// ValueNotListed are six distinct keys despite similar names. Each getter reads only its
        /// own entry, so merging or renaming them means changing both the literals and the stored
        /// entries.
        /// </summary>
        internal static string ValMustBe {
            get {
                return ResourceManager.GetString("ValMustBe", resourceCulture);
            }
        }
        
        internal static string ValMustBeAllowedVal {
            get {
                return ResourceManager.GetString("ValMustBeAllowedVal", resourceCulture);
            }
        }
        
        internal static string Value_must_be {
            get {
                return ResourceManager.GetString("Value_must_be", resourceCulture);
            }
        }
        
        internal static string ValueInList {
            get {
                return ResourceManager.GetString("ValueInList", resourceCulture);
            }
        }
        
        internal static string ValueMustBe {
            get {
                return ResourceManager.GetString("ValueMustBe", resourceCulture);
            }
        }
        
        internal static string ValueNotListed {
            get {
                return ResourceManager.GetString("ValueNotListed", resourceCulture);
            }
        }
        
        /// <summary>
        /// The lowercase property name values is legal C#, and because identifiers are
        /// case-sensitive it does not clash with a capitalized member of the same spelling. Its key
        /// literal is lowercase as well and must stay that way to match its entry.
        /// </summary>
        internal static string values {
            get {
                return ResourceManager.GetString("values", resourceCulture);
            }
        }
        
        /// <summary>
        /// If no resource set at all can be located for the culture chain, GetString throws
        /// MissingManifestResourceException instead of returning null. That failure would surface
        /// from any getter in this class, not only these last two.
        /// </summary>
        internal static string X_DataUnit_MSChrom_Is_Unspecified {
            get {
                return ResourceManager.GetString("X_DataUnit_MSChrom_Is_Unspecified", resourceCulture);
            }
        }
        
        internal static string X_Unit_MSChrom_Not_Supported {
            get {
                return ResourceManager.GetString("X_Unit_MSChrom_Not_Supported", resourceCulture);
            }
        }
    }
}
