using System.ComponentModel;
using Agilent.MassSpectrometry.DataAnalysis.Properties;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The possible order of the AttrDef properties we are setting here.
    /// </summary>
    public enum AttributDefinitionOrder
    {
        /// <summary>
        /// Unspecified means order doesn't matter.
        /// </summary>
        Unspecified, 
        /// <summary>
        /// Specifies to return the category first, when the order is requested.
        /// </summary>
        CategoryAndDisplayName,
        /// <summary>
        /// Specifies to return the abbreviated name of the attribute.
        /// </summary>
        AbbreviatedName,
        /// <summary>
        /// Specifies the display name to be returned.
        /// </summary>
        DisplayName
    }

    /// <summary>
    /// Returns the display string for a boolean value of a result attribute.
    /// </summary>
    public delegate string BoolValueStringDelegate(ResultAttribute attribute, bool boolValue);

    /// <summary>
    /// Returns true if a computed result attribute has a value.
    /// </summary>
    public delegate bool ComputedHasValueDelegate(ResultAttribute attribute);

    /// <summary>
    /// Returns the computed value of a result attribute.
    /// </summary>
    public delegate object ComputedResultAttributeValueDelegate(ResultAttribute attribute);

    /// <summary>
    /// Various messages that might be displayed of the Core
    /// </summary>
    public enum CoreTypesMessages
    {
        /// <summary>
        /// MassSpec storage mode: "Data file storage mode doesn't support this calibration.  Averaged spectrum file required."
        /// </summary>
        [MessageType(UserMessageType.Warning)]
        IncompatibleStorageMode,

        /// <summary>
        /// MassSpec MS Stage: "Data file MS Stage doesn't support this calibration."
        /// </summary>
        [MessageType(UserMessageType.Warning)]
        IncompatibleMSStage,

        /// <summary>
        /// MassSpec Polarity: "Data file ionization polarity doesn't support this calibration."
        /// </summary>
        [MessageType(UserMessageType.Warning)]
        IncompatiblePolarity,

        /// <summary>
        /// MassSpec SamplingType: "Data file is sampled at regular intervals only, so we can't disable specific m/z.".
        /// Represented in Config Tuning.resx when compounds are calibrated.
        /// </summary>
        [MessageType(UserMessageType.Warning)]
        IncompatibleSamplingType,

        /// <summary>
        /// MassSpec Data file version:  Data file is from an older version and can't be read."
        /// </summary>
        [MessageType(UserMessageType.Warning)]
        OlderVersionDataFile,

        /// <summary>
        /// MassSpec ecm int eic:  Warning: can't produce an EIC from a deconvoluted spectrum.
        /// </summary>
        [MessageType(UserMessageType.Warning)]
        CantGetEicFromDeconvolutedSpectrum,

        /// <summary>
        /// MassSpec MSG_Non_Integrateable_Chromatogram
        /// </summary>
        [MessageType(UserMessageType.Information)]
        MSG_Non_Integrateable_Chromatogram,

        /// <summary>
        /// MassSpec Illegal_RTE_ManInt
        /// </summary>
        [MessageType(UserMessageType.Warning)]
        Illegal_RTE_ManInt,

        /// <summary>
        /// MassSpec Msg_NoNoiseRangeSpecified
        /// </summary>
        [MessageType(UserMessageType.Warning)]
        Msg_NoNoiseRangeSpecified,

        /// <summary>
        /// MassSpec FactoryInstalledMethodIsReadOnly
        /// </summary>
        [MessageType(UserMessageType.Warning)]
        FactoryInstalledMethodIsReadOnly,

        /// <summary>
        /// MassSpec Msg_DuplicateHydrogenIsotopes
        /// </summary>
        [MessageType(UserMessageType.Warning)]
        Msg_DuplicateHydrogenIsotopes,

        /// <summary>
        /// MassSpec DataWidthLessThanSmoothingWidth
        /// </summary>
        [MessageType(UserMessageType.Warning)]
        DataWidthLessThanSmoothingWidth,

        /// <summary>
        /// MassSpec FindCpdUtilities_Msg_WrongLevel
        /// </summary>
        [MessageType(UserMessageType.Warning)]
        FindCpdUtilities_Msg_WrongLevel,

        /// <summary>
        /// MassSpec FindCpdUtilities_Msg_NoChromOfStorageType
        /// </summary>
        [MessageType(UserMessageType.Warning)]
        FindCpdUtilities_Msg_NoChromOfStorageType,

        /// <summary>
        /// You are not diffing the same chromatogram.
        /// </summary>
        [MessageType(UserMessageType.Warning)]
        DifferentDataObjects,

        /// <summary>
        /// Please pick some M/Z of interest before finding compounds by M/Z.
        /// </summary>
        [MessageType(UserMessageType.Warning)]
        MSG_NO_MZ_OF_INTEREST,

        /// <summary>
        /// MassSpec Msg_NoNoisePoints
        /// </summary>
        [MessageType(UserMessageType.Warning)]
        Msg_NoNoisePoints,

        /// <summary>
        /// MassSpec Msg_TooFewNoisePoints
        /// </summary>
        [MessageType(UserMessageType.Warning)]
        Msg_TooFewNoisePoints,

        /// <summary>
        /// MassSpec Msg_MassCalcBadCombinations
        /// </summary>
        [MessageType(UserMessageType.Information)]
        Msg_MassCalcBadCombinations,

        /// <summary>
        /// MassSpec Incompatible_UV_Spectra_type
        /// </summary>
        [MessageType(UserMessageType.Warning)]
        Incompatible_UV_Spectra_type,

        /// <summary>
        /// MassSpec Msg_NoMsBackgroundSpectrum
        /// </summary>
        [MessageType(UserMessageType.Warning)]
        Msg_NoMsBackgroundSpectrum,

        /// <summary>
        /// MassSpec Msg_CantFindAllSpecifiedPeaks
        /// </summary>
        [MessageType(UserMessageType.Warning)]
        Msg_CantFindAllSpecifiedPeaks,

        /// <summary>
        /// MassSpec Msg_MfgNotPossibleNotEnoughElements
        /// </summary>
        [MessageType(UserMessageType.Warning)]
        Msg_MfgNotPossibleNotEnoughElements,

        /// <summary>
        /// MassSpec Msg_ManualMfgPeaksNotUnique
        /// </summary>
        [MessageType(UserMessageType.Warning)]
        Msg_ManualMfgPeaksNotUnique,

        /// <summary>
        /// MassSpec Msg_ManualMfgPeaksNotAdjacent
        /// </summary>
        [MessageType(UserMessageType.Warning)]
        Msg_ManualMfgPeaksNotAdjacent,

        /// <summary>
        /// MassSpec Msg_FbF_IntegratorNotSupported
        /// </summary>
        [MessageType(UserMessageType.Warning)]
        Msg_FbF_IntegratorNotSupported,

        /// <summary>
        /// MassSpec Msg_NoNoiseRangeFound
        /// </summary>
        [MessageType(UserMessageType.Warning)]
        Msg_NoNoiseRangeFound,

        /// <summary>
        /// MassSpec Msg_TooFewNoisePointsInAllWindows
        /// </summary>
        [MessageType(UserMessageType.Warning)]
        Msg_TooFewNoisePointsInAllWindows,

        /// <summary>
        /// MassSpec Msg_ExcelError
        /// </summary>
        [MessageType(UserMessageType.Warning)]
        Msg_ExcelError
    }
}
