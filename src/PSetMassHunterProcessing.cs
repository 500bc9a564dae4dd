/*
 * Stores a processing method's settings (time and m/z ranges, peak filters, ion species,
 * smoothing, extraction and MS/MS options) as named entries in the base ParameterSet. Each entry
 * is a typed parameter that carries a value, a default, limits, a display name and flags. The
 * constructor builds every entry through small Create helpers. Each helper registers a new
 * parameter with SetParameter and then configures the instance fetched back with GetParameter.
 * Typed properties read and write the entries by their Key strings, and a few setters also toggle
 * the Applicable flag of dependent entries. VGetParameter creates or re-configures entries that a
 * loaded or copied set lacks, ReadXml restores code-built defaults after loading, and
 * UpdateReportableFlags chooses from the current switches which entries appear in reports.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;

namespace Agilent.MassSpectrometry.DataAnalysis
{
  /// <summary>
  /// Defines a set of parameters/attributes to direct the scan algorithm while
  /// calculating profiles/chromatogram.
  /// </summary>
  [Serializable]
  public class PSetMassHunterProcessing : ParameterSet, IPSetMassHunterProcessing
  {
    #region Private members.
    private readonly int m_version;
    #endregion

    #region Construction and destruction.

    /// <summary>
    /// Creates a new, empty instance of <see cref="PSetMassHunterProcessing"/>.
    /// </summary>
    public PSetMassHunterProcessing()
    {
      // Every entry in this constructor follows one pattern. It builds a parameter with its
      // initial value, registers it under its key with SetParameter, and then fetches it back with
      // GetParameter. The default, limits and display name are applied to that fetched instance,
      // so the settings land on the object the set actually holds rather than on the local
      // reference.
      BoolParameter limitedAcqTimeRange = new BoolParameter( false );
      SetParameter( KeyLimitedAcqTimeRange, limitedAcqTimeRange );
      limitedAcqTimeRange = GetParameter( KeyLimitedAcqTimeRange ) as BoolParameter;
      limitedAcqTimeRange.DefaultValue = false;
      limitedAcqTimeRange.DisplayName = Resources.PSetMassHunterProcessing_RestrictRetentionTimes;

      // Passing null selects CreateAcqTimeRange's create-and-register branch. VGetParameter passes
      // an existing entry instead, so that only the limits and display name are re-applied. The
      // other Create helpers that take an argument use the same null convention.
      CreateAcqTimeRange( null );

      // Both range switches are stored directly through SetParameter rather than through the
      // LimitedAcqTimeRange and LimitedMzRange setters. As a result, the Applicable flags those
      // setters maintain on the range entries are not touched during construction.
      BoolParameter limitedMzRange = new BoolParameter( false );
      SetParameter( KeyLimitedMzRange, limitedMzRange );
      limitedMzRange = GetParameter( KeyLimitedMzRange ) as BoolParameter;
      limitedMzRange.DefaultValue = false;
      limitedMzRange.DisplayName = Resources.PSetMassHunterProcessing_RestrictMzRange;

      // The m/z range is described as mass-to-charge in milli mass units and is shown with four
      // significant digits. These value settings are made on the local object before it is
      // registered; the limits and display name follow on the fetched one.
      RangeParameter mzRange = new RangeParameter();
      mzRange.Value.DataValueType = DataValueType.MassToCharge;
      mzRange.Value.DataUnit = DataUnit.MilliMassUnitAmu;
      mzRange.Value.PrecisionType = DisplayPrecisionType.SignificantDigits;
      mzRange.Value.PrecisionDigits = 4;
      mzRange.ConversionSupport = ConversionSupport.All;
      SetParameter( KeyMzRange, mzRange );
      mzRange = GetParameter( KeyMzRange ) as RangeParameter;
      // Both ends of the m/z range get a GreaterThan limit at 0, with LimitType.None on the other
      // side. CreateAcqTimeRange gives the start of the time range a GreaterThanEqual limit
      // instead, so the two ranges treat a start of 0 differently.
      DoubleParameterLimit lowerLimit = new DoubleParameterLimit( 0, 0,
       LimitType.GreaterThan, LimitType.None );
      DoubleParameterLimit upperLimit = new DoubleParameterLimit( 0, 0,
       LimitType.GreaterThan, LimitType.None );
      RangeParameterLimit rangeParameterLimit = new RangeParameterLimit( lowerLimit, upperLimit );
      mzRange.SetLimits( rangeParameterLimit );
      mzRange.DisplayName = Resources.PSetMassHunterProcessing_MzRange;

      // The peak filter decides which of the two thresholds below is reported.
      // UpdateReportableFlags reports SnrThreshold only for SignalToNoise and
      // PeakHeightAbsThreshold otherwise. With the AbsHeight default, a new set reports the
      // 600-count height threshold.
      CreatePeakFilterType( null );

      // The signal-to-noise threshold starts at 5. It is unitless, has no unit conversion, shows
      // one significant digit and carries a GreaterThan limit at 0.
      DoubleParameter snrThreshold = new DoubleParameter( 5, 5,
       DataValueType.Unspecified, DataUnit.None, DisplayPrecisionType.SignificantDigits, 1 );
      snrThreshold.ConversionSupport = ConversionSupport.None;
      SetParameter( KeySnrThreshold, snrThreshold );
      snrThreshold = GetParameter( KeySnrThreshold ) as DoubleParameter;
      DoubleParameterLimit snrLimit = new DoubleParameterLimit( 0, 0,
       LimitType.GreaterThan, LimitType.None );
      snrThreshold.SetLimits( snrLimit );
      snrThreshold.DisplayName = Resources.PSetMassHunterProcessing_UsePeaksWithSNR;

      // The absolute height threshold starts at 600 absolute counts of ion abundance and shows no
      // decimal digits. Unlike the SNR threshold, its limit at 0 is GreaterThanEqual.
      DoubleParameter peakHeightAbsThreshold = new DoubleParameter( 600, 600,
       DataValueType.IonAbundance, DataUnit.AbsoluteCounts, DisplayPrecisionType.SignificantDigits, 0 );
      peakHeightAbsThreshold.ConversionSupport = ConversionSupport.None;
      SetParameter( KeyPeakHeightAbsThreshold, peakHeightAbsThreshold );
      peakHeightAbsThreshold = GetParameter( KeyPeakHeightAbsThreshold ) as DoubleParameter;
      DoubleParameterLimit peakHeightAbsLimit = new DoubleParameterLimit( 0, 0,
       LimitType.GreaterThanEqual, LimitType.None );
      peakHeightAbsThreshold.SetLimits( peakHeightAbsLimit );
      peakHeightAbsThreshold.DisplayName = Resources.PSetMassHunterProcessing_UsePeaksWithHeight;

      // Both species lists are filled from GetDefaultPositiveSpecies and
      // GetDefaultNegativeSpecies. ReadXml uses the same builders to restore their defaults after
      // loading.
      CreatePosSpeciesDefinitionListParameter( null );

      CreateNegSpeciesDefinitionListParameter( null );

      // Salt-dominated positive ion handling starts off. UpdateReportableFlags marks this entry
      // reportable on every call.
      BoolParameter saltDominatedPosIon = new BoolParameter( false );
      SetParameter( KeyPositiveSaltDominated, saltDominatedPosIon );
      saltDominatedPosIon = GetParameter( KeyPositiveSaltDominated ) as BoolParameter;
      saltDominatedPosIon.DefaultValue = false;
      saltDominatedPosIon.DisplayName = Resources.PSetMassHunterProcessing_SaltDominatedPosIon;

      // CreateMaximumZ and CreatePeptidicIsotopeDist set IsReportable false on their entries, and
      // UpdateReportableFlags repeats that on every call.
      CreateMaximumZ( null );

      CreatePeptidicIsotopeDist( null );

      CreateMaxPeaksPerSpectrum( null );

      // The raw-spectrum switch gates several dependents. Its setter toggles Applicable on the
      // background and profile-preference entries, and UpdateReportableFlags reports the clip and
      // m/z expansion entries only while it is on.
      BoolParameter includeRepresentativeRawSpec = new BoolParameter( false );
      SetParameter( KeyExtractRawSpectra, includeRepresentativeRawSpec );
      includeRepresentativeRawSpec = GetParameter( KeyExtractRawSpectra ) as BoolParameter;
      includeRepresentativeRawSpec.DefaultValue = false;
      includeRepresentativeRawSpec.DisplayName = Resources.PSetMassHunterProcessing_IncludeRepresentativeRawSpec;

      // The background source starts and defaults to BackgroundSourceType.None. No choice
      // restriction is applied, and UpdateReportableFlags hides this entry on every call.
      EnumParameter<BackgroundSourceType> rawSpectrumBgrnd = new EnumParameter<BackgroundSourceType>();
      SetParameter( KeyRawSpectrumBgrnd, rawSpectrumBgrnd );
      rawSpectrumBgrnd = GetParameter( KeyRawSpectrumBgrnd ) as EnumParameter<BackgroundSourceType>;
      rawSpectrumBgrnd.Value = BackgroundSourceType.None;
      rawSpectrumBgrnd.DefaultValue = BackgroundSourceType.None;
      rawSpectrumBgrnd.DisplayName = Resources.PSetMassHunterProcessing_Background;

      // The radicals entry is marked reportable inside its own helper. UpdateReportableFlags does
      // not list its key, so the true flag set at creation stays as it is.
      CreateAssumeRadicals( null );

      CreateTarrgetDataType();

      CreateNeutralSpeciesDefinitions();

      // These helpers take no argument and create and register a fresh entry each time they run.
      // VGetParameter calls the same helpers when a key is missing, so new sets and sets loaded
      // without these keys get identical defaults.
      CreateExtractEIC();
      CreateExtractECC();
      CreateExtractMFESpectrum();
      CreateClipRawSpectrum();
      CreateSingleMzExpansionMode();
      CreateSingleMzWidth();
      CreateAsymWidthLow();
      CreateAsymWidthHigh();
      CreateUseChromRTPeakWidth();
      CreateChromRTPeaKWidth();
      CreateSmoothChromatogram();
      CreateChromSmoothingPeakWidthMultiplier();
      CreateRemoveBaselne();
      CreateBaselineLength();
      CreateRemoveSpikes();
      CreateMaxSpikeWidth();
      CreateSmoothSpectrumPeaks();
      CreateSpecSmoothingPeakWidthMultiplier();
      CreateRemoveWidePeaks();
      // CreateMinPeaKWidth is the one helper in this run that takes an argument. VGetParameter
      // also uses it to re-apply the limit, default and display name to an entry that already
      // exists.
      CreateMinPeaKWidth( null );
      CreateDisplayLargest();
      CreateNumberOfCompounds();

      // The profile preference, MS/MS, tolerance window and EIC range entries below follow the
      // same create-register-configure pattern as the helpers above.
      CreatePreferProfileRawSpectrumParameter();

      CreateExrtactMSMSSpectrumParameter();

      CreateAverageMSMSspecforCEParameter();

      CreateMSMSSingleMzExpansionModeParameter();

      // CreateToleranceWindowParameter registers three entries in one call: the ppm tolerance
      // value, the m/z tolerance value and the unit choice between them.
      CreateToleranceWindowParameter();

      CreateMSMSDeIsotopeSpec();

      CreateRestricEicRangeParameter();
      CreateEicRangeMinimumSpanParameter();
      CreateEicRangeWidthMultiplierParameter();

      // UpdateReportableFlags indexes nearly every key, so it must run after all entries above
      // exist. It sets report flags from the starting switch values; for example, it reports the
      // height threshold and hides the SNR threshold, because the filter starts at AbsHeight.
      this.UpdateReportableFlags();

      // InitializeForAppFeatureConfiguration runs last, once the full set of entries and report
      // flags is in place.
      InitializeForAppFeatureConfiguration();
    }

    /// <summary>
    /// Sets target data type (TOF, QTOF).
    /// </summary>
    private void CreateTarrgetDataType()
    {
      // The target data type is restricted to these three choices, in this order, with TOF as both
      // the starting and the default value.
      MassHunterTargetDataType[] valueChoices = new MassHunterTargetDataType[] {
        MassHunterTargetDataType.QTOF,
        MassHunterTargetDataType.Unknown,
        MassHunterTargetDataType.TOF };
      EnumParameter<MassHunterTargetDataType> targetDataType = new EnumParameter<MassHunterTargetDataType>();
      SetParameter( KeyTargetDataType, targetDataType );
      targetDataType = GetParameter( KeyTargetDataType ) as EnumParameter<MassHunterTargetDataType>;
      targetDataType.RestrictValueToChoices = true;
      targetDataType.ValueChoices = valueChoices;
      targetDataType.Value = MassHunterTargetDataType.TOF;
      targetDataType.DefaultValue = MassHunterTargetDataType.TOF;
      targetDataType.DisplayName = Resources.PSetMassHunterProcessing_TargetDataType;
    }


    /// <summary>
    /// Creates the neutral species definitions parameter member.
    /// </summary>
    private void CreateNeutralSpeciesDefinitions()
    {
      // Two neutral species are defined, one per neutral loss: H2O and H3PO4. Each is built with a
      // null species string and a false final argument. Unlike most helpers, this one configures
      // the local object completely and registers it with SetParameter last, so there is no
      // fetch-back step.
      SpeciesDefinitionListParameter neutralSpecDef = new SpeciesDefinitionListParameter();
      ICoreList<ISpeciesDefinition> defaultNeutralSpecies = new CoreList<ISpeciesDefinition>();
      ISpeciesDefinition neutralSpec = new SpeciesDefinition( 1, 0, 0, null, false );
      neutralSpec.NeutralLoss = "H2O";
      defaultNeutralSpecies.Add( neutralSpec );
      neutralSpec = new SpeciesDefinition( 1, 0, 0, null, false );
      neutralSpec.NeutralLoss = "H3PO4";
      defaultNeutralSpecies.Add( neutralSpec );
      // The same list instance is passed as both Value and DefaultValue.
      neutralSpecDef.Value = defaultNeutralSpecies;
      neutralSpecDef.DefaultValue = defaultNeutralSpecies;
      neutralSpecDef.DisplayName = Resources.PSetMassHunterProcessing_NeutralSpeciesDefinition;
      SetParameter( KeyNeutralSpeciesDefinitions, neutralSpecDef );
    } //CreateNeutralSpeciesDefinitions

    /// <summary>
    /// Plain boolean switches like this one start false, register, and set DefaultValue to match;
    /// they carry no limits. VGetParameter calls them only when the key is missing, so an existing
    /// entry keeps its loaded state.
    /// </summary>
    private void CreateExtractEIC()
    {
      BoolParameter extractEIC = new BoolParameter( false );
      SetParameter( KeyExtractEIC, extractEIC );
      extractEIC = GetParameter( KeyExtractEIC ) as BoolParameter;
      extractEIC.DefaultValue = false;
      extractEIC.DisplayName = Resources.PSetMassHunterProcessing_IncludeRepresentativeRawSpec;
    } //CreateExtractEIC

    private void CreateExtractECC()
    {
      BoolParameter extractECC = new BoolParameter( false );
      SetParameter( KeyExtractECC, extractECC );
      extractECC = GetParameter( KeyExtractECC ) as BoolParameter;
      extractECC.DefaultValue = false;
      extractECC.DisplayName = Resources.PSetMassHunterProcessing_ExtractECC;
    } //CreateExtractECC

    private void CreateExtractMFESpectrum()
    {
      BoolParameter extractMFESpectrumParam = new BoolParameter( false );
      SetParameter( KeyExtractMFESpectrum, extractMFESpectrumParam );
      extractMFESpectrumParam = GetParameter( KeyExtractMFESpectrum ) as BoolParameter;
      extractMFESpectrumParam.DefaultValue = false;
      extractMFESpectrumParam.DisplayName = Resources.PSetMassHunterProcessing_ExtractMFESpec;
    } //CreateExtractMFESpectrum

    private void CreateClipRawSpectrum()
    {
      BoolParameter clipRawSpectrumParam = new BoolParameter( false );
      SetParameter( KeyClipRawSpectrum, clipRawSpectrumParam );
      clipRawSpectrumParam = GetParameter( KeyClipRawSpectrum ) as BoolParameter;
      clipRawSpectrumParam.DefaultValue = false;
      clipRawSpectrumParam.DisplayName = Resources.PSetMassHunterProcessing_ClipExtractedRawSpec;
    } //CreateClipRawSpectrum

    /// <summary>
    /// The expansion mode is limited to Asymmetrical and FixedWidth. The starting value is set
    /// before the choice list is attached. UpdateReportableFlags reads this mode to report either
    /// SingleMzWidth or the two asymmetrical widths.
    /// </summary>
    private void CreateSingleMzExpansionMode()
    {
      List<SingleMzExpansionMode> valueChoices = new List<SingleMzExpansionMode>();
      EnumParameter<SingleMzExpansionMode> singleMzExpansionModeParam = new EnumParameter<SingleMzExpansionMode>();
      SetParameter( KeySingleMzExpansionMode, singleMzExpansionModeParam );
      singleMzExpansionModeParam = GetParameter( KeySingleMzExpansionMode ) as EnumParameter<SingleMzExpansionMode>;
      singleMzExpansionModeParam.Value = SingleMzExpansionMode.Asymmetrical;
      singleMzExpansionModeParam.DefaultValue = SingleMzExpansionMode.Asymmetrical;
      singleMzExpansionModeParam.RestrictValueToChoices = true;
      valueChoices.Add( SingleMzExpansionMode.Asymmetrical );
      valueChoices.Add( SingleMzExpansionMode.FixedWidth );
      singleMzExpansionModeParam.ValueChoices = valueChoices.ToArray();
      singleMzExpansionModeParam.DisplayName = Resources.PSetMassHunterProcessing_SingleMzExpansionMode;
    } //CreateSingleMzExpansionMode

    private void CreateSingleMzWidth()
    {
      // The fixed width starts at 10 milli mass units and is shown with one significant digit. It
      // allows full unit conversion and has a GreaterThanEqual limit built at 1, with no upper
      // limit.
      DoubleParameter singleMzWidthParam = new DoubleParameter( 10, 10,
        DataValueType.MassToCharge,
        DataUnit.MilliMassUnitAmu,
        DisplayPrecisionType.SignificantDigits,
        1 );
      singleMzWidthParam.ConversionSupport = ConversionSupport.All;
      SetParameter( KeySingleMzWidth, singleMzWidthParam );
      singleMzWidthParam = GetParameter( KeySingleMzWidth ) as DoubleParameter;
      var limits = new DoubleParameterLimit( 1, 0, LimitType.GreaterThanEqual, LimitType.None );
      singleMzWidthParam.SetLimits( limits );
      singleMzWidthParam.DisplayName = Resources.PSetMassHunterProcessing_SingleMzWidth;
    } //CreateSingleMzWidth

    private void CreateAsymWidthLow()
    {
      // The asymmetrical low-side value starts at 5 milli mass units and the high-side value
      // (CreateAsymWidthHigh) at 10, so by default the low side is half the high side. Both use
      // the same GreaterThanEqual limit at 1 as the fixed width.
      DoubleParameter asymWidthLowParam = new DoubleParameter( 5, 5,
        DataValueType.MassToCharge,
        DataUnit.MilliMassUnitAmu,
        DisplayPrecisionType.SignificantDigits,
        1 );
      asymWidthLowParam.ConversionSupport = ConversionSupport.All;
      SetParameter( KeyAsymWidthLow, asymWidthLowParam );
      asymWidthLowParam = GetParameter( KeyAsymWidthLow ) as DoubleParameter;
      var limits = new DoubleParameterLimit( 1, 0, LimitType.GreaterThanEqual, LimitType.None );
      asymWidthLowParam.SetLimits( limits );
      asymWidthLowParam.DisplayName = Resources.PSetMassHunterProcessing_AsymWidthLow;
    } //CreateAsymWidthLow

    private void CreateAsymWidthHigh()
    {
      DoubleParameter asymWidthHighParam = new DoubleParameter( 10, 10,
        DataValueType.MassToCharge,
        DataUnit.MilliMassUnitAmu,
        DisplayPrecisionType.SignificantDigits,
        1 );
      asymWidthHighParam.ConversionSupport = ConversionSupport.All;
      SetParameter( KeyAsymWidthHigh, asymWidthHighParam );
      asymWidthHighParam = GetParameter( KeyAsymWidthHigh ) as DoubleParameter;
      var limits = new DoubleParameterLimit( 1, 0, LimitType.GreaterThanEqual, LimitType.None );
      asymWidthHighParam.SetLimits( limits );
      asymWidthHighParam.DisplayName = Resources.PSetMassHunterProcessing_AsymWidthHigh;
    } //CreateAsymWidthHigh

    /// <summary>
    /// UseChromRTPeakWidth starts false. The width itself is held separately by ChromRTPeaKWidth.
    /// </summary>
    private void CreateUseChromRTPeakWidth()
    {
      BoolParameter useChromRTPeakWidthParam = new BoolParameter( false );
      SetParameter( KeyUseChromRTPeakWidth, useChromRTPeakWidthParam );
      useChromRTPeakWidthParam = GetParameter( KeyUseChromRTPeakWidth ) as BoolParameter;
      useChromRTPeakWidthParam.DefaultValue = false;
      useChromRTPeakWidthParam.DisplayName = Resources.PSetMassHunterProcessing_TypicalRTPeakWidth;
    } //CreateUseChromRTPeakWidth

    private void CreateChromRTPeaKWidth()
    {
      // The chromatographic peak width starts at 0.2 minutes of acquisition time, shown with three
      // significant digits. It is convertible between units and has a GreaterThanEqual limit at 0.
      // VGetParameter also forces DefaultValue to 0.2 on loaded sets, so the two numbers must
      // change together.
      DoubleParameter chromRTPeaKWidthParam = new DoubleParameter( 0.2, 0.2,
        DataValueType.AcqTime,
        DataUnit.Minutes,
        DisplayPrecisionType.SignificantDigits,
        3 );
      chromRTPeaKWidthParam.ConversionSupport = ConversionSupport.All;
      SetParameter( KeyChromRTPeaKWidth, chromRTPeaKWidthParam );
      chromRTPeaKWidthParam = GetParameter( KeyChromRTPeaKWidth ) as DoubleParameter;
      var limits = new DoubleParameterLimit( 0, 0, LimitType.GreaterThanEqual, LimitType.None );
      chromRTPeaKWidthParam.SetLimits( limits );
      chromRTPeaKWidthParam.DisplayName = Resources.PSetMassHunterProcessing_Min;
    } //CreateChromRTPeaKWidth

    private void CreateSmoothChromatogram()
    {
      // Chromatogram smoothing starts on. VGetParameter also forces DefaultValue to true on loaded
      // sets, so change both places together.
      BoolParameter smoothChromatogramParam = new BoolParameter( true );
      SetParameter( KeySmoothChromatogram, smoothChromatogramParam );
      smoothChromatogramParam = GetParameter( KeySmoothChromatogram ) as BoolParameter;
      smoothChromatogramParam.DefaultValue = true;
      smoothChromatogramParam.DisplayName = Resources.PSetMassHunterProcessing_Smoothing;
    } //CreateSmoothChromatogram

    private void CreateChromSmoothingPeakWidthMultiplier()
    {
      // The chromatogram smoothing multiplier is a unitless 0.2 with three significant digits, no
      // unit conversion and a GreaterThan limit at 0.
      DoubleParameter chromSmoothingPeakWidthMultiplierParam = new DoubleParameter( 0.2, 0.2,
        DataValueType.Unspecified,
        DataUnit.None,
        DisplayPrecisionType.SignificantDigits,
        3 );
      chromSmoothingPeakWidthMultiplierParam.ConversionSupport = ConversionSupport.None;
      SetParameter( KeyChromSmoothingPeakWidthMultiplier, chromSmoothingPeakWidthMultiplierParam );
      chromSmoothingPeakWidthMultiplierParam = GetParameter( KeyChromSmoothingPeakWidthMultiplier ) as DoubleParameter;
      var limits = new DoubleParameterLimit( 0, 0, LimitType.GreaterThan, LimitType.None );
      chromSmoothingPeakWidthMultiplierParam.SetLimits( limits );
      chromSmoothingPeakWidthMultiplierParam.DisplayName = Resources.PSetMassHunterProcessing_TimesPeakWidth;
    } //CreateChromSmoothingPeakWidthMultiplier

    private void CreateRemoveBaselne()
    {
      // Baseline removal starts on. VGetParameter forces DefaultValue to true on loaded sets as
      // well.
      BoolParameter removeBaselneParam = new BoolParameter( true );
      SetParameter( KeyRemoveBaselne, removeBaselneParam );
      removeBaselneParam = GetParameter( KeyRemoveBaselne ) as BoolParameter;
      removeBaselneParam.DefaultValue = true;
      removeBaselneParam.DisplayName = Resources.PSetMassHunterProcessing_RemoveBaseline;
    } //CreateRemoveBaselne

    private void CreateBaselineLength()
    {
      // The baseline length is a unitless 50 with a GreaterThan limit at 0. VGetParameter
      // re-applies DefaultValue 50 to loaded sets, so keep the two in step.
      DoubleParameter baselineLengthParam = new DoubleParameter( 50, 50,
        DataValueType.Unspecified,
        DataUnit.None,
        DisplayPrecisionType.SignificantDigits,
        3 );
      baselineLengthParam.ConversionSupport = ConversionSupport.None;
      SetParameter( KeyBaselineLength, baselineLengthParam );
      baselineLengthParam = GetParameter( KeyBaselineLength ) as DoubleParameter;
      var limits = new DoubleParameterLimit( 0, 0, LimitType.GreaterThan, LimitType.None );
      baselineLengthParam.SetLimits( limits );
      baselineLengthParam.DisplayName = Resources.PSetMassHunterProcessing_Length;
    } //CreateBaselineLength

    private void CreateRemoveSpikes()
    {
      // Spike removal starts off. The spike width it would use is held by MaxSpikeWidth.
      BoolParameter removeSpikesParam = new BoolParameter( false );
      SetParameter( KeyRemoveSpikes, removeSpikesParam );
      removeSpikesParam = GetParameter( KeyRemoveSpikes ) as BoolParameter;
      removeSpikesParam.DefaultValue = false;
      removeSpikesParam.DisplayName = Resources.PSetMassHunterProcessing_RemoveSpikes;
    } //CreateRemoveSpikes

    private void CreateMaxSpikeWidth()
    {
      // The maximum spike width is a unitless 0.25 with a GreaterThan limit at 0 and no unit
      // conversion.
      DoubleParameter maxSpikeWidthParam = new DoubleParameter( 0.25, 0.25,
        DataValueType.Unspecified,
        DataUnit.None,
        DisplayPrecisionType.SignificantDigits,
        3 );
      maxSpikeWidthParam.ConversionSupport = ConversionSupport.None;
      SetParameter( KeyMaxSpikeWidth, maxSpikeWidthParam );
      maxSpikeWidthParam = GetParameter( KeyMaxSpikeWidth ) as DoubleParameter;
      var limits = new DoubleParameterLimit( 0, 0, LimitType.GreaterThan, LimitType.None );
      maxSpikeWidthParam.SetLimits( limits );
      maxSpikeWidthParam.DisplayName = Resources.PSetMassHunterProcessing_MaxSpikeWidth;
    } //CreateMaxSpikeWidth

    private void CreateSmoothSpectrumPeaks()
    {
      // Spectrum peak smoothing starts on. VGetParameter forces the same true default on loaded
      // sets.
      BoolParameter smoothSpectrumPeaksParam = new BoolParameter( true );
      SetParameter( KeySmoothSpectrumPeaks, smoothSpectrumPeaksParam );
      smoothSpectrumPeaksParam = GetParameter( KeySmoothSpectrumPeaks ) as BoolParameter;
      smoothSpectrumPeaksParam.DefaultValue = true;
      smoothSpectrumPeaksParam.DisplayName = Resources.PSetMassHunterProcessing_SmoothPeaks;
    } //CreateSmoothSpectrumPeaks

    private void CreateSpecSmoothingPeakWidthMultiplier()
    {
      // The spectrum smoothing multiplier starts at 1 with a GreaterThan limit at 0. VGetParameter
      // resets DefaultValue to 1 on loaded sets, matching this value.
      DoubleParameter specSmoothingPeakWidthMultiplierParam = new DoubleParameter( 1, 1,
        DataValueType.Unspecified,
        DataUnit.None,
        DisplayPrecisionType.SignificantDigits,
        3 );
      specSmoothingPeakWidthMultiplierParam.ConversionSupport = ConversionSupport.None;
      SetParameter( KeySpecSmoothingPeakWidthMultiplier, specSmoothingPeakWidthMultiplierParam );
      specSmoothingPeakWidthMultiplierParam = GetParameter( KeySpecSmoothingPeakWidthMultiplier ) as DoubleParameter;
      var limts = new DoubleParameterLimit( 0, 0, LimitType.GreaterThan, LimitType.None );
      specSmoothingPeakWidthMultiplierParam.SetLimits( limts );
      specSmoothingPeakWidthMultiplierParam.DisplayName = Resources.PSetMassHunterProcessing_SpecTimesPeakWidth;
    } //CreateSpecSmoothingPeakWidthMultiplier

    private void CreateRemoveWidePeaks()
    {
      // Wide-peak removal starts off. The related width is held by MinPeaKWidth.
      BoolParameter removeWidePeaksParam = new BoolParameter( false );
      SetParameter( KeyRemoveWidePeaks, removeWidePeaksParam );
      removeWidePeaksParam = GetParameter( KeyRemoveWidePeaks ) as BoolParameter;
      removeWidePeaksParam.DefaultValue = false;
      removeWidePeaksParam.DisplayName = Resources.PSetMassHunterProcessing_RemoveWidePeaks;
    } //CreateRemoveWidePeaks

    private void CreateMinPeaKWidth(DoubleParameter minPeaKWidth)
    {
      // With null, a new unitless entry starting at 10 is created and registered; with an existing
      // entry, the value is left alone. In either case, the GreaterThan limit at 0, DefaultValue
      // 10 and the display name are then re-applied. For example, a set loaded with a value of 25
      // keeps 25 but gets default 10 and the current limit.
      if (null == minPeaKWidth)
      {
        minPeaKWidth = new DoubleParameter( 10, 10,
          DataValueType.Unspecified,
          DataUnit.None,
          DisplayPrecisionType.SignificantDigits,
          3 );
        minPeaKWidth.ConversionSupport = ConversionSupport.None;
        SetParameter( KeyMinPeaKWidth, minPeaKWidth );
        minPeaKWidth = GetParameter( KeyMinPeaKWidth ) as DoubleParameter;
      }
      var limits = new DoubleParameterLimit( 0, 0, LimitType.GreaterThan, LimitType.None );
      minPeaKWidth.SetLimits( limits );
      // ReadXml falls back to the entry's DefaultValue when a loaded MinPeaKWidth fails
      // validation.
      minPeaKWidth.DefaultValue = 10;
      minPeaKWidth.DisplayName = Resources.PSetMassHunterProcessing_MinPeakWidth;
    } //CreateMinPeaKWidth

    private void CreateDisplayLargest()
    {
      // Display-largest starts off. UpdateReportableFlags reports NumberOfCompounds only while
      // this switch is on.
      BoolParameter displayLargestParam = new BoolParameter( false );
      SetParameter( KeyDisplayLargest, displayLargestParam );
      displayLargestParam = GetParameter( KeyDisplayLargest ) as BoolParameter;
      displayLargestParam.DefaultValue = false;
      displayLargestParam.DisplayName = Resources.PSetMassHunterProcessing_DisplayLargest;
    } //CreateDisplayLargest

    private void CreateNumberOfCompounds()
    {
      // The compound count is a whole number starting at 100, shown with no decimal digits, with a
      // GreaterThan limit at 0.
      LongParameter numberOfCompoundsParam = new LongParameter( 100, 100,
        DataValueType.Unspecified,
        DataUnit.None,
        DisplayPrecisionType.SignificantDigits,
        0 );
      numberOfCompoundsParam.ConversionSupport = ConversionSupport.None;
      SetParameter( KeyNumberOfCompounds, numberOfCompoundsParam );
      numberOfCompoundsParam = GetParameter( KeyNumberOfCompounds ) as LongParameter;
      var limits = new LongParameterLimit( 0, 0, LimitType.GreaterThan, LimitType.None );
      numberOfCompoundsParam.SetLimits( limits );

      // The label is chosen once, when the entry is created, from AppFeatureConfig.IsBioconfirm().
      // VGetParameter runs this helper only for a missing key, so an existing entry keeps the
      // label it already has.
      numberOfCompoundsParam.DisplayName = (AppFeatureConfig.IsBioconfirm()) 
                                           ? Resources.PSetMassHunterProcessing_NumberOfBiomolecules
                                           : Resources.PSetMassHunterProcessing_NumberOfCompounds;
    } //CreateNumberOfCompounds

    private void CreateAssumeRadicals(BoolParameter assumeRadicals)
    {
      // With null, the entry is created starting false and marked reportable. An existing entry
      // keeps its value and reportable flag and only gets its display name again.
      if (null == assumeRadicals)
      {
        assumeRadicals = new BoolParameter( false );
        SetParameter( KeyAssumeUnidentifiedIonsAreRadicals, assumeRadicals );
        assumeRadicals = GetParameter( KeyAssumeUnidentifiedIonsAreRadicals ) as BoolParameter;
        assumeRadicals.DefaultValue = false;
        assumeRadicals.IsReportable = true;
      }
      assumeRadicals.DisplayName = Resources.PSetMassHunterProcessing_UnidentifiedIonsAreRadical;
    }

    private void CreateAcqTimeRange(RangeParameter acqTimeRange)
    {
      // With null, a range is created in minutes of acquisition time, with three significant
      // digits and full conversion. Both paths then re-apply the limits (start GreaterThanEqual 0,
      // end GreaterThan 0) and the display name, so a loaded range gets the current limits without
      // losing its values.
      if (null == acqTimeRange)
      {
        acqTimeRange = new RangeParameter();
        acqTimeRange.Value.DataValueType = DataValueType.AcqTime;
        acqTimeRange.Value.DataUnit = DataUnit.Minutes;
        acqTimeRange.Value.PrecisionType = DisplayPrecisionType.SignificantDigits;
        acqTimeRange.Value.PrecisionDigits = 3;
        acqTimeRange.ConversionSupport = ConversionSupport.All;
        SetParameter( KeyAcqTimeRange, acqTimeRange );
        acqTimeRange = GetParameter( KeyAcqTimeRange ) as RangeParameter;
      }
      DoubleParameterLimit lowerLimit = new DoubleParameterLimit( 0, 0, LimitType.GreaterThanEqual, LimitType.None );
      DoubleParameterLimit upperLimit = new DoubleParameterLimit( 0, 0, LimitType.GreaterThan, LimitType.None );
      RangeParameterLimit rangeParameterLimit = new RangeParameterLimit( lowerLimit, upperLimit );
      acqTimeRange.SetLimits( rangeParameterLimit );
      acqTimeRange.DisplayName = Resources.PSetMassHunterProcessing_RetentionTimeRange;
    }

    private void CreatePeakFilterType(EnumParameter<PeakFilterType> peakFilter)
    {
      // On the create path, the choices are restricted to SignalToNoise and AbsHeight, with
      // AbsHeight as the value. An existing entry keeps its loaded value and choices. Both paths
      // reset DefaultValue to AbsHeight and give an empty display name.
      if (null == peakFilter)
      {
        peakFilter = new EnumParameter<PeakFilterType>();
        SetParameter( KeyPeakFilterType, peakFilter );
        peakFilter = GetParameter( KeyPeakFilterType ) as EnumParameter<PeakFilterType>;
        peakFilter.RestrictValueToChoices = true;
        peakFilter.ValueChoices = new PeakFilterType[] { PeakFilterType.SignalToNoise, PeakFilterType.AbsHeight };
        peakFilter.Value = PeakFilterType.AbsHeight;
      }
      peakFilter.DefaultValue = PeakFilterType.AbsHeight;
      peakFilter.DisplayName = String.Empty;
    }

    private void CreateMaxPeaksPerSpectrum(LongParameter maxPeaksPerSpectrum)
    {
      // A created entry starts at 500 peaks with a GreaterThanEqual limit at 1. The limit is
      // applied only on this create path, so an existing entry only has its display name
      // refreshed. UpdateReportableFlags hides this entry on every call.
      if (null == maxPeaksPerSpectrum)
      {
        maxPeaksPerSpectrum = new LongParameter( 500, 500, DataValueType.Unspecified,
         DataUnit.None, DisplayPrecisionType.SignificantDigits, 0 );
        maxPeaksPerSpectrum.ConversionSupport = ConversionSupport.None;
        SetParameter( KeyMaxPeaksPerSpectrum, maxPeaksPerSpectrum );
        maxPeaksPerSpectrum = GetParameter( KeyMaxPeaksPerSpectrum ) as LongParameter;
        LongParameterLimit maxPeaksPerSpectrumLimit = new LongParameterLimit( 1, 0,
         LimitType.GreaterThanEqual, LimitType.None );
        maxPeaksPerSpectrum.SetLimits( maxPeaksPerSpectrumLimit );
      }
      maxPeaksPerSpectrum.DisplayName = Resources.PSetMassHunterProcessing_MaxPeaksPerSpec;
    }

    private void CreatePreferProfileRawSpectrumParameter()
    {
      // This boolean is built with the parameterless constructor, so its Value is set to false
      // explicitly after the fetch-back. The ExtractRawSpectra setter toggles this entry's
      // Applicable flag, and it is reported only while raw spectrum extraction is on.
      BoolParameter preferProfileRawSpectrumParam = new BoolParameter();
      SetParameter( KeyPreferProfileRawSpectra, preferProfileRawSpectrumParam );
      preferProfileRawSpectrumParam = GetParameter( KeyPreferProfileRawSpectra ) as BoolParameter;
      preferProfileRawSpectrumParam.DefaultValue = false;
      preferProfileRawSpectrumParam.Value = false;
      preferProfileRawSpectrumParam.DisplayName = Resources.PSetMassHunterProcessing_PreferProfileRawSpectra;
    }

    private void CreateExrtactMSMSSpectrumParameter()
    {
      // This entry is also built with the parameterless constructor and forced to false.
      // UpdateReportableFlags does not list its key, so its report flag stays as the entry carries
      // it.
      BoolParameter exrtactMSMSSpectrumParam = new BoolParameter();
      SetParameter( KeyExrtactMSMSSpectrum, exrtactMSMSSpectrumParam );
      exrtactMSMSSpectrumParam = GetParameter( KeyExrtactMSMSSpectrum ) as BoolParameter;
      exrtactMSMSSpectrumParam.DefaultValue = false;
      exrtactMSMSSpectrumParam.Value = false;
      exrtactMSMSSpectrumParam.DisplayName = Resources.PSetMassHunterProcessing_ExrtactMSMSSpectrum;
    }

    private void CreateAverageMSMSspecforCEParameter()
    {
      BoolParameter averageMSMSspecforCEParam = new BoolParameter();
      SetParameter( KeyAverageMSMSspecforCE, averageMSMSspecforCEParam );
      averageMSMSspecforCEParam = GetParameter( KeyAverageMSMSspecforCE ) as BoolParameter;
      averageMSMSspecforCEParam.DefaultValue = false;
      averageMSMSspecforCEParam.Value = false;
      // The label is looked up by resource key text through BaseUtilities.GetResourceString rather
      // than a typed Resources property. The key text must match the resource name exactly.
      averageMSMSspecforCEParam.DisplayName = BaseUtilities.GetResourceString( "PSetMassHunterProcessing_AverageMSMSspecforCE", true );
    }

    private void CreateMSMSSingleMzExpansionModeParameter()
    {
      // The MS/MS expansion mode offers Asymmetrical as its only choice. Unlike the single-m/z
      // mode above, it does not set RestrictValueToChoices.
      EnumParameter<SingleMzExpansionMode> parameter = new EnumParameter<SingleMzExpansionMode>();
      SetParameter( KeyMSMSSingleMzExpansionMode, parameter );
      parameter = GetParameter( KeyMSMSSingleMzExpansionMode ) as EnumParameter<SingleMzExpansionMode>;
      parameter.ValueChoices = new SingleMzExpansionMode[] { SingleMzExpansionMode.Asymmetrical };
      parameter.Value = SingleMzExpansionMode.Asymmetrical;
      parameter.DefaultValue = SingleMzExpansionMode.Asymmetrical;
      parameter.DisplayName = BaseUtilities.GetResourceString( "PSetMassHunterProcessing_MSMSSingleMzExpansionMode", true );
    }

    /// <summary>
    /// This one helper registers three related entries. VGetParameter calls it when KeyTolerancePpm
    /// is missing; a request for KeyToleranceMz or KeyToleranceUnit alone does not trigger it.
    /// </summary>
    private void CreateToleranceWindowParameter()
    {
      // PPM
      var parameter = new DoubleParameter( 20, 20,
        DataValueType.Unspecified,
        DataUnit.None,
        DisplayPrecisionType.SignificantDigits, 2 );

      SetParameter( KeyTolerancePpm, parameter );
      // The fetched entry is cast directly, so an entry of another type under this key throws
      // InvalidCastException instead of giving null as the `as` casts elsewhere do.
      var setParameter = (DoubleParameter)GetParameter( KeyTolerancePpm );

      setParameter.ConversionSupport = ConversionSupport.None;
      // The ppm tolerance starts at 20 with two significant digits and no unit conversion. Its
      // limit is built from 0 and 100, with GreaterThanEqual on the lower side and LimitType.None
      // on the upper.
      var mmuLimits = new DoubleParameterLimit( 0, 100, LimitType.GreaterThanEqual, LimitType.None );
      setParameter.SetLimits( mmuLimits );
      setParameter.DisplayName = BaseUtilities.GetResourceString( "PSetMassHunterProcessing_Tolerance", true );

      //MZ
      var doubleParameter = new DoubleParameter( 0.05, 0.05,
        DataValueType.Unspecified,
        DataUnit.None,
        DisplayPrecisionType.SignificantDigits, 2 );

      SetParameter( KeyToleranceMz, doubleParameter );
      // The m/z tolerance starts at 0.05 and is built with the same limit arguments. It uses the
      // same display name resource as the ppm entry, so the two labels read the same.
      DoubleParameter mzParameter = (DoubleParameter)GetParameter( KeyToleranceMz );

      mzParameter.ConversionSupport = ConversionSupport.None;
      var mzLimits = new DoubleParameterLimit( 0, 100, LimitType.GreaterThanEqual, LimitType.None );
      mzParameter.SetLimits( mzLimits );
      mzParameter.DisplayName = BaseUtilities.GetResourceString( "PSetMassHunterProcessing_Tolerance", true );

      var enumParameter = new EnumParameter<ToleranceWindowMzPpm>();
      SetParameter( KeyToleranceUnit, enumParameter );

      var tuParameter = GetParameter( KeyToleranceUnit ) as EnumParameter<ToleranceWindowMzPpm>;
      // The unit offers ppm and mz and both starts and defaults to ppm. RestrictValueToChoices is
      // not set on it.
      tuParameter.ValueChoices = new[] {ToleranceWindowMzPpm.ppm, ToleranceWindowMzPpm.mz};
      tuParameter.Value = ToleranceWindowMzPpm.ppm;
      tuParameter.DefaultValue = ToleranceWindowMzPpm.ppm;
      tuParameter.DisplayName = BaseUtilities.GetResourceString( "PSetMassHunterProcessing_ToleranceUnit", true );
    }

    private void CreateMSMSDeIsotopeSpec()
    {
      // MS/MS de-isotoping starts on, with a matching default.
      BoolParameter msmsDeIsotopeSpec = new BoolParameter( true );
      SetParameter( KeyMSMSDeisotopeSpectrum, msmsDeIsotopeSpec );
      msmsDeIsotopeSpec = GetParameter( KeyMSMSDeisotopeSpectrum ) as BoolParameter;
      msmsDeIsotopeSpec.DefaultValue = true;
      msmsDeIsotopeSpec.DisplayName = Resources.PSetMassHunterProcessing_DeisotopeSpec;

    } //CreateMSMSDeIsotopeSpec

    private void CreateRestricEicRangeParameter()
    {
      // EIC range restriction starts on, and no DefaultValue is assigned here.
      // UpdateReportableFlags hides this entry and its two numeric companions on every call.
      BoolParameter restrictEicRange = new BoolParameter( true );

      SetParameter( KeyRestrictEicRange, restrictEicRange );
      restrictEicRange = GetParameter( KeyRestrictEicRange ) as BoolParameter;
      restrictEicRange.ConversionSupport = ConversionSupport.None;
      restrictEicRange.DisplayName = BaseUtilities.GetResourceString( "PSetMassHunterProcessing_RestrictEicRange", true );
    }   //CreateRestricEicRangeParameter

    private void CreateEicRangeMinimumSpanParameter()
    {
      // minimum span
      var eicRangeParameter = new DoubleParameter( 2.0, 2.0,
        DataValueType.Unspecified,
        DataUnit.None,
        DisplayPrecisionType.SignificantDigits, 2 );

      SetParameter( KeyEicRangeMinimumSpan, eicRangeParameter );
      var setEicRangeMinimumSpan = (DoubleParameter)GetParameter( KeyEicRangeMinimumSpan );

      setEicRangeMinimumSpan.ConversionSupport = ConversionSupport.None;
      // The EIC minimum span starts at 2.0 with two significant digits. Its limit is built from 1
      // and 100, with GreaterThanEqual on the lower side and LimitType.None on the upper.
      var eicRangeMinimumSpanLimits = new DoubleParameterLimit( 1, 100, LimitType.GreaterThanEqual, LimitType.None );
      setEicRangeMinimumSpan.SetLimits( eicRangeMinimumSpanLimits );
      setEicRangeMinimumSpan.DisplayName = BaseUtilities.GetResourceString( "PSetMassHunterProcessing_EicRangeMinimumSpan", true );
    }   //CreateEicRangeMinimumSpanParameter

    private void CreateEicRangeWidthMultiplierParameter()
    {
      // width multiplier
      var eicRangeWidthMultiplierParameter = new DoubleParameter( 10.0, 10.0,
        DataValueType.Unspecified,
        DataUnit.None,
        DisplayPrecisionType.SignificantDigits, 2 );

      SetParameter( KeyEicRangeWidthMultipler, eicRangeWidthMultiplierParameter );
      var setEicRangeWidthMultiplier = (DoubleParameter)GetParameter( KeyEicRangeWidthMultipler );

      setEicRangeWidthMultiplier.ConversionSupport = ConversionSupport.None;
      // The EIC width multiplier starts at 10.0 and is built with the same limit arguments as the
      // minimum span.
      var eicRangeWidthMultiplierLimits = new DoubleParameterLimit( 1, 100, LimitType.GreaterThanEqual, LimitType.None );
      setEicRangeWidthMultiplier.SetLimits( eicRangeWidthMultiplierLimits );
      setEicRangeWidthMultiplier.DisplayName = BaseUtilities.GetResourceString( "PSetMassHunterProcessing_EicRangeWidthMultipler", true );
    }   //CreateEicRangeWidthMultiplierParameter

    #region -------------  IonSpecies

    /// <summary>
    /// Given a PSetMassHunterProcessing, creates the INTERNAL (see: CreatePosSpeciesDefinitionListParameter())
    /// hardcoded positive species.
    /// </summary>
    /// <param name="posSpecDef">The given PSetMassHunterProcessing.</param>
    /// <remarks>
    /// int Mol, int Charge, int PolMult, string Species, bool IsSearchable.
    /// </remarks>
    private void CreatePosSpeciesDefinitionListParameter(SpeciesDefinitionListParameter posSpecDef)
    {
      // A fresh default list is built on every call. If no entry exists, that list becomes both
      // Value and DefaultValue of a new registered entry. If one exists, only DefaultValue is
      // replaced, so the species list held in Value is kept.
      var defaultPosSpecies = GetDefaultPositiveSpecies();

      if (null == posSpecDef)
      {

        posSpecDef = new SpeciesDefinitionListParameter();
        posSpecDef.Value = defaultPosSpecies;
        posSpecDef.DefaultValue = defaultPosSpecies;
        posSpecDef.DisplayName = Resources.PSetMassHunterProcessing_PositiveIons;
        SetParameter( KeyPositiveSpeciesDefinitions, posSpecDef );
      }
      else
      {
        posSpecDef.DefaultValue = defaultPosSpecies;
      }
    }


    /// <summary>
    /// Given a PSetMassHunterProcessing, creates the INTERNAL (see: CreateNegSpeciesDefinitionListParameter())
    /// hardcoded negative species.
    /// </summary>
    /// <param name="negSpecDef">The given PSetMassHunterProcessing.</param>
    /// <remarks>
    /// int Mol, int Charge, int PolMult, string Species, bool IsSearchable.
    /// </remarks>
    private void CreateNegSpeciesDefinitionListParameter(SpeciesDefinitionListParameter negSpecDef)
    {
      // Mirrors the positive helper with the six negative defaults. Called on an existing entry,
      // it changes only DefaultValue and never the stored species list.
      var defaultNegSpecies = GetDefaultNegativeSpecies();

      if (null == negSpecDef)
      {
        negSpecDef = new SpeciesDefinitionListParameter();
        negSpecDef.Value = defaultNegSpecies;
        negSpecDef.DefaultValue = defaultNegSpecies;
        negSpecDef.DisplayName = Resources.PSetMassHunterProcessing_NegativeIons;
        SetParameter( KeyNegativeSpeciesDefinitions, negSpecDef );
      }
      else
      {
        negSpecDef.DefaultValue = defaultNegSpecies;
      }
    }
    #endregion -------------  IonSpecies			

    #endregion

    #region Copy constructor.

    /// <summary>
    /// Creates a new instance of <see cref="PSetMassHunterProcessing"/> by copying the
    /// state of another.
    /// </summary>
    /// <param name="source">
    /// The other <see cref="PSetMassHunterProcessing"/> to copy from.
    /// </param>
    public PSetMassHunterProcessing(PSetMassHunterProcessing source)
      : base( source )
    {
      // No Create helpers run here; the entries come from base(source). Report flags are then
      // recomputed from the copied switch values rather than taken as they were.
      UpdateReportableFlags();
    }

    #endregion

    #region Protected methods.

    /// <summary>
    /// Creates a new instance of <see cref="PSetMassHunterProcessing"/> that is
    /// a copy of this object.
    /// </summary>
    /// <returns>
    /// The new instance of <see cref="PSetMassHunterProcessing"/>..
    /// </returns>
    protected override IParameter MakeClone()
    {
      // Cloning goes through the copy constructor, so every clone has its report flags recomputed.
      return new PSetMassHunterProcessing( this );
    }

    #endregion

    #region Public methods.

    /// <summary>
    /// Validates the current parameters, returning <b>true</b> if they are all valid,
    /// or <b>false</b> if any of them are not valid.
    /// </summary>
    /// <returns>
    /// <b>True</b> if current parameters are all valid; otherwise, <b>false</b>.
    /// </returns>
    public override bool Validate()
    {
      // The whole check runs under a lock on this instance, so two Validate calls on the same set
      // do not interleave their writes to validity flags and messages.
      lock (this)
      {
        // The range checks run only if the base validation passes. When it fails, both range
        // entries keep the validity state and messages left by an earlier call.
        bool isValid = base.Validate();
        if (isValid)
        {
          if (LimitedAcqTimeRange)
          {
            // A restricted time range fails when it is empty or shrinks to a point. For example,
            // with LimitedAcqTimeRange on and a range of 2.5 to 2.5 minutes, Start equals End, so
            // the set becomes invalid and the range entry receives ValidationMsg_1.
            if (AcqTimeRange.IsEmpty() || AcqTimeRange.Start == AcqTimeRange.End)
            {
              isValid = false;
              StringBuilder message = new StringBuilder();
              message.Append( Resources.PSetMassHunterProcessing_ValidationMsg_1 );
              this[KeyAcqTimeRange].IsValid = false;
              this[KeyAcqTimeRange].ValidationMessage = message.ToString();
            }
          }
          else
          {
            // With the switch off the range is not used, so any earlier failure mark and message
            // on it are cleared.
            this[KeyAcqTimeRange].IsValid = true;
            this[KeyAcqTimeRange].ValidationMessage = String.Empty;
          }
          if (LimitedMzRange)
          {
            // The m/z range follows the same rule as the time range, with ValidationMsg_2 as its
            // message.
            if (MzRange.IsEmpty() || MzRange.Start == MzRange.End)
            {
              isValid = false;
              StringBuilder message = new StringBuilder();
              message.Append( Resources.PSetMassHunterProcessing_ValidationMsg_2 );
              this[KeyMzRange].IsValid = false;
              this[KeyMzRange].ValidationMessage = message.ToString();
            }
          }
          else
          {
            this[KeyMzRange].IsValid = true;
            this[KeyMzRange].ValidationMessage = String.Empty;
          }
        }
        // The set's own IsValid mirrors the result. Report flags are refreshed on every
        // validation, so they pick up switches changed since construction.
        IsValid = isValid;
        UpdateReportableFlags();
        return isValid;
      }
    }

    /// <summary>
    /// Decides which entries appear in reports from the current switch values. It is called from
    /// the constructor, the copy constructor and Validate, and not from the property setters, so a
    /// switch change is reflected only after one of these runs.
    /// </summary>
    private void UpdateReportableFlags()
    {
      // These parameters are not available
      this[KeyMaxPeaksPerSpectrum].IsReportable = false;
      this[KeyPeakFilterType].IsReportable = false;
      this[KeyRawSpectrumBgrnd].IsReportable = false;
      this[KeyRestrictEicRange].IsReportable = false;
      this[KeyEicRangeMinimumSpan].IsReportable = false;
      this[KeyEicRangeWidthMultipler].IsReportable = false;

      // Each range reports either the range or its switch, never both. With LimitedAcqTimeRange
      // true, the time range is reported and the switch hidden; with it false, the switch is
      // reported and the range hidden.
      if (this.LimitedAcqTimeRange)
      {
        this[ KeyLimitedAcqTimeRange ].IsReportable = false;
        this[ KeyAcqTimeRange ].IsReportable = true;
      }
      else
      {
        this[ KeyLimitedAcqTimeRange ].IsReportable = true;
        this[ KeyAcqTimeRange ].IsReportable = false;
      }

      if (LimitedMzRange)
      {
        this[ KeyLimitedMzRange ].IsReportable = false;
        this[ KeyMzRange ].IsReportable = true;
      }
      else
      {
        this[ KeyLimitedMzRange ].IsReportable = true;
        this[ KeyMzRange ].IsReportable = false;
      }

      // Only the threshold that matches the filter type is reported. Any type other than
      // SignalToNoise falls to the height threshold.
      if (PeakFilterType == PeakFilterType.SignalToNoise)
      {
        this[ KeySnrThreshold ].IsReportable = true;
        this[ KeyPeakHeightAbsThreshold ].IsReportable = false;
      }
      else
      {
        this[ KeySnrThreshold ].IsReportable = false;
        this[ KeyPeakHeightAbsThreshold ].IsReportable = true;
      }

      // These entries are reported on every call regardless of state, while MaximumZ and
      // PeptidicIsotopeDistribution are hidden on every call.
      this[ KeyPositiveSpeciesDefinitions ].IsReportable = true;
      this[ KeyNegativeSpeciesDefinitions ].IsReportable = true;
      this[ KeyPositiveSaltDominated ].IsReportable = true;
      this[ KeyMaximumZ ].IsReportable = false;
      this[ KeyPeptidicIsotopeDistribution ].IsReportable = false;
      this[ KeyTargetDataType ].IsReportable = true;
      this[ KeyNeutralSpeciesDefinitions ].IsReportable = true;
      this[ KeyExtractEIC ].IsReportable = true;
      this[ KeyExtractECC ].IsReportable = true;
      this[ KeyExtractMFESpectrum ].IsReportable = true;
      this[ KeyExtractRawSpectra ].IsReportable = true;

      // The raw-spectrum dependents form a chain. ExtractRawSpectra gates ClipRawSpectrum and
      // PreferProfileRawSpectra, ClipRawSpectrum gates the expansion mode, and the mode picks the
      // width entries.
      if (ExtractRawSpectra)
      {
        this[KeyClipRawSpectrum].IsReportable = true;
        this[KeyPreferProfileRawSpectra].IsReportable = true;

        if (ClipRawSpectrum)
        {
          this[ KeySingleMzExpansionMode ].IsReportable = true;
          // Only the width entries for the current mode are set reportable here; the other mode's
          // width flags are left unchanged in this branch.
          if (SingleMzExpansionMode == SingleMzExpansionMode.FixedWidth)
          {
            this[ KeySingleMzWidth ].IsReportable = true;
          }
          else if (SingleMzExpansionMode == SingleMzExpansionMode.Asymmetrical)
          {
            this[ KeyAsymWidthLow ].IsReportable = true;
            this[ KeyAsymWidthHigh ].IsReportable = true;
          }
        }
        else
        {
          this[ KeySingleMzExpansionMode ].IsReportable = false;
          this[ KeySingleMzWidth ].IsReportable = false;
          this[ KeyAsymWidthLow ].IsReportable = false;
          this[ KeyAsymWidthHigh ].IsReportable = false;
        }
      }
      else
      {
        // With raw extraction off, every dependent in the chain is hidden.
        this[KeyClipRawSpectrum].IsReportable = false;
        this[ KeyPreferProfileRawSpectra ].IsReportable = false;
        this[ KeySingleMzExpansionMode ].IsReportable = false;
        this[ KeySingleMzWidth ].IsReportable = false;
        this[ KeyAsymWidthLow ].IsReportable = false;
        this[ KeyAsymWidthHigh ].IsReportable = false;
      }

      // The compound count is reported only while DisplayLargest is on, and DisplayLargest itself
      // is reported on every call.
      if (DisplayLargest)
      {
        this[ KeyNumberOfCompounds ].IsReportable = true;
      }
      else
      {
        this[ KeyNumberOfCompounds ].IsReportable = false;
      }

      this[ KeyDisplayLargest ].IsReportable = true;

    }

    #region Map backwards compatibility fix.

    /// <summary>
    /// Access to a subordinate parameter by string key.
    /// </summary>
    /// <param name="key">
    /// The string key value used to identify the desired item.
    /// </param>
    /// <returns>
    /// The parameter associated with <paramref name="key"/> or <b>null</b> if
    /// the <paramref name="key"/> does not identify an existing parameter.
    /// </returns>
    /// <remarks>
    /// Because our middleware must map one bit of data to multiple overlapping
    /// applications, we fix complications caused by parameters disappearing and
    /// appearing later in the middle of the persisted method sequences, and its
    /// order. Here we must create those parameters only when they are requested
    /// and not already contained.
    /// </remarks>
    protected override IParameter VGetParameter(string key)
    {
      // Each branch handles one key. A missing entry is created with its current defaults. For
      // some keys, an existing entry is passed back to its Create helper or has its DefaultValue
      // reset, so loaded sets pick up current limits, defaults and labels. Keys without a branch
      // go straight to the base lookup.
      if (key == KeyAssumeUnidentifiedIonsAreRadicals)
      {
        if (!ContainsKey( key ))
        {
          this.CreateAssumeRadicals( null );
        }
        else
        {
          // An existing radicals entry only has its display name refreshed; its value and
          // reportable flag stay as loaded.
          BoolParameter assumeRadicals = GetParameter( KeyAssumeUnidentifiedIonsAreRadicals ) as BoolParameter;
          this.CreateAssumeRadicals( assumeRadicals );
        }
      }
      else if (key == KeyTargetDataType)
      {
        // For this and most other keys, an existing entry is returned untouched and only a missing
        // one is created.
        if (!ContainsKey(key))
        {
          this.CreateTarrgetDataType();
        }
      }
      else if (key == KeyNeutralSpeciesDefinitions)
      {
        if (!ContainsKey(key))
        {
          this.CreateNeutralSpeciesDefinitions();
        }
      }
      else if (key == KeyExtractEIC)
      {
        if (!ContainsKey( key ))
        {
          CreateExtractEIC();
        }
      }
      else if (key == KeyExtractECC)
      {
        if (!ContainsKey( key ))
        {
          CreateExtractECC();
        }
      }
      else if (key == KeyExtractMFESpectrum)
      {
        if (!ContainsKey( key ))
        {
          CreateExtractMFESpectrum();
        }
      }
      else if (key == KeyClipRawSpectrum)
      {
        if (!ContainsKey( key ))
        {
          CreateClipRawSpectrum();
        }
      }
      else if ( key == KeyPreferProfileRawSpectra )
      {
        if (!ContainsKey( key ))
        {
          CreatePreferProfileRawSpectrumParameter();
        }
      }
      else if (key == KeySingleMzExpansionMode)
      {
        if (!ContainsKey( key ))
        {
          CreateSingleMzExpansionMode();
        }
      }
      else if (key == KeySingleMzWidth)
      {
        if (!ContainsKey( key ))
        {
          CreateSingleMzWidth();
        }
      }
      else if (key == KeyAsymWidthLow)
      {
        if (!ContainsKey( key ))
        {
          CreateAsymWidthLow();
        }
      }
      else if (key == KeyAsymWidthHigh)
      {
        if (!ContainsKey( key ))
        {
          CreateAsymWidthHigh();
        }
      }
      else if (key == KeyUseChromRTPeakWidth)
      {
        if (!ContainsKey( key ))
        {
          CreateUseChromRTPeakWidth();
        }
      }
      else if (key == KeyChromRTPeaKWidth)
      {
        if (!ContainsKey( key ))
        {
          CreateChromRTPeaKWidth();
        }
        else
        {
          // An existing chromatographic peak width keeps its loaded value but has its DefaultValue
          // forced to 0.2, matching CreateChromRTPeaKWidth.
          DoubleParameter donThis =  GetParameter( KeyChromRTPeaKWidth ) as DoubleParameter;
          donThis.DefaultValue = 0.2;
        }
      }
      else if (key == KeySmoothChromatogram)
      {
        if (!ContainsKey( key ))
        {
          CreateSmoothChromatogram();
        }
        else
        {
          // An existing smoothing switch keeps its value, and its DefaultValue is set to true to
          // match CreateSmoothChromatogram.
          BoolParameter donThis = GetParameter( KeySmoothChromatogram ) as BoolParameter;
          donThis.DefaultValue = true;
        }
      }
      else if (key == KeyChromSmoothingPeakWidthMultiplier)
      {
        if (!ContainsKey( key ))
        {
          CreateChromSmoothingPeakWidthMultiplier();
        }
      }
      else if (key == KeyRemoveBaselne)
      {
        if (!ContainsKey( key ))
        {
          CreateRemoveBaselne();
        }
        else
        {
          // An existing baseline switch gets DefaultValue true, matching CreateRemoveBaselne.
          BoolParameter donThis = GetParameter( KeyRemoveBaselne ) as BoolParameter;
          donThis.DefaultValue = true;
        }
      }
      else if (key == KeyBaselineLength)
      {
        if (!ContainsKey( key ))
        {
          CreateBaselineLength();
        }
        else
        {
          // An existing baseline length keeps its value, and its DefaultValue becomes 50 to match
          // CreateBaselineLength.
          DoubleParameter donThis = GetParameter( KeyBaselineLength ) as DoubleParameter;
          donThis.DefaultValue = 50;
        }
      }
      else if (key == KeyRemoveSpikes)
      {
        if (!ContainsKey( key ))
        {
          CreateRemoveSpikes();
        }
      }
      else if (key == KeyMaxSpikeWidth)
      {
        if (!ContainsKey( key ))
        {
          CreateMaxSpikeWidth();
        }
      }
      else if (key == KeySmoothSpectrumPeaks)
      {
        if (!ContainsKey( key ))
        {
          CreateSmoothSpectrumPeaks();
        }
        else
        {
          // An existing spectrum smoothing switch gets DefaultValue true, matching
          // CreateSmoothSpectrumPeaks.
          BoolParameter donThis = GetParameter( KeySmoothSpectrumPeaks ) as BoolParameter;
          donThis.DefaultValue = true;
        }
      }
      else if (key == KeySpecSmoothingPeakWidthMultiplier)
      {
        if (!ContainsKey( key ))
        {
          CreateSpecSmoothingPeakWidthMultiplier();
        }
        else
        {
          // An existing spectrum smoothing multiplier gets DefaultValue 1, matching
          // CreateSpecSmoothingPeakWidthMultiplier.
          DoubleParameter donThis = GetParameter( KeySpecSmoothingPeakWidthMultiplier ) as DoubleParameter;
          donThis.DefaultValue = 1;
        }
      }
      else if (key == KeyRemoveWidePeaks)
      {
        if (!ContainsKey( key ))
        {
          CreateRemoveWidePeaks();
        }
      }
      else if (key == KeyMinPeaKWidth)
      {
        if (!ContainsKey( key ))
        {
          CreateMinPeaKWidth( null );
        }
        else
        {
          // An existing minimum peak width goes through CreateMinPeaKWidth to get the GreaterThan
          // limit at 0, default 10 and label again, while its value is kept.
          DoubleParameter oldMinPeakWidth = GetParameter( KeyMinPeaKWidth ) as DoubleParameter;
          CreateMinPeaKWidth( oldMinPeakWidth );
        }
      }
      else if (key == KeyDisplayLargest)
      {
        if (!ContainsKey( key ))
        {
          CreateDisplayLargest();
        }
      }
      else if (key == KeyNumberOfCompounds)
      {
        if (!ContainsKey( key ))
        {
          CreateNumberOfCompounds();
        }
      }
      else if (key == KeyMaximumZ)
      {
        if (!ContainsKey( key ))
        {
          CreateMaximumZ( null );
        }
        else
        {
          // For an existing MaximumZ, CreateMaximumZ only sets IsReportable false; the limit and
          // label are applied only when the entry is created.
          LongParameter tmpParam = GetParameter( KeyMaximumZ ) as LongParameter;
          CreateMaximumZ( tmpParam );
        }
      }
      else if (key == KeyPeptidicIsotopeDistribution)
      {
        if (!ContainsKey( key ))
        {
          CreatePeptidicIsotopeDist( null );
        }
        else
        {
          // For an existing peptidic entry, the helper only hides it from reports.
          BoolParameter tmpParam = GetParameter( KeyPeptidicIsotopeDistribution ) as BoolParameter;
          CreatePeptidicIsotopeDist( tmpParam );
        }
      }
      else if (key == KeyAcqTimeRange)
      {
        if (!ContainsKey( key ))
        {
          CreateAcqTimeRange( null );
        }
        else
        {
          // An existing time range keeps its values but receives the current limits and label.
          RangeParameter acqTimeRange = GetParameter( KeyAcqTimeRange ) as RangeParameter;
          CreateAcqTimeRange( acqTimeRange );
        }
      }
      else if (key == KeyPeakFilterType)
      {
        if (!ContainsKey( key ))
        {
          CreatePeakFilterType( null );
        }
        else
        {
          // An existing peak filter keeps its value and choices but gets default AbsHeight and an
          // empty label.
          EnumParameter<PeakFilterType> peakFilter = GetParameter( KeyPeakFilterType ) as EnumParameter<PeakFilterType>;
          CreatePeakFilterType( peakFilter );
        }
      }
      else if (key == KeyMaxPeaksPerSpectrum)
      {
        if (!ContainsKey( key ))
        {
          CreateMaxPeaksPerSpectrum( null );
        }
        else
        {
          // An existing maximum peaks entry gets only its label refreshed.
          LongParameter maxPeaksPerSpectrum = GetParameter( KeyMaxPeaksPerSpectrum ) as LongParameter;
          CreateMaxPeaksPerSpectrum( maxPeaksPerSpectrum );
        }
      }
      else if (key == KeyExrtactMSMSSpectrum)
      {
        if (!ContainsKey( key ))
        {
          CreateExrtactMSMSSpectrumParameter();
        }
      }
      else if (key == KeyAverageMSMSspecforCE)
      {
        if (!ContainsKey( key ))
        {
          CreateAverageMSMSspecforCEParameter();
        }
      }
      else if ( key == KeyMSMSSingleMzExpansionMode )
      {
        if (!ContainsKey( key ))
        {
          CreateMSMSSingleMzExpansionModeParameter();
        }
      }
      else if ( key == KeyMSMSDeisotopeSpectrum )
      {
        if (!ContainsKey( key ))
        {
          CreateMSMSDeIsotopeSpec();
        }
      }
      else if ( key == KeyTolerancePpm )
      {
        if (!ContainsKey( key ))
        {
          // This branch creates all three tolerance entries when the ppm key is absent.
          CreateToleranceWindowParameter();
        }
      }
      else if ( key == KeyRestrictEicRange )
        {
        if (!ContainsKey( key ))
         {
          CreateRestricEicRangeParameter();
         }
        }
      else if ( key == KeyEicRangeMinimumSpan )
        {
        if (!ContainsKey( key ))
         {
          CreateEicRangeMinimumSpanParameter();
         }
        }
      else if ( key == KeyEicRangeWidthMultipler )
      {
        if (!ContainsKey( key ))
        {
          CreateEicRangeWidthMultiplierParameter();
        }
      }
      else if (key == KeyPositiveSpeciesDefinitions)
      {
        if (!ContainsKey( key ))
        {
          CreatePosSpeciesDefinitionListParameter( null );
        }
        else
        {
          // An existing positive species list keeps its Value; only its DefaultValue is replaced
          // with the code-built list.
          SpeciesDefinitionListParameter posSpecDef =
           GetParameter( KeyPositiveSpeciesDefinitions ) as SpeciesDefinitionListParameter;
          CreatePosSpeciesDefinitionListParameter( posSpecDef );
        }
      }
      else if (key == KeyNegativeSpeciesDefinitions)
      {
        if (!ContainsKey( key ))
        {
          CreateNegSpeciesDefinitionListParameter( null );
        }
        else
        {
          // The negative list is handled the same way: its stored species stay, and only the
          // default is replaced.
          SpeciesDefinitionListParameter negSpecDef =
           GetParameter( KeyNegativeSpeciesDefinitions ) as SpeciesDefinitionListParameter;
          CreateNegSpeciesDefinitionListParameter( negSpecDef );
        }
      }
      // After any creation or repair above, the actual lookup is done by the base class with the
      // same key.
      return base.VGetParameter( key );
    }
    #endregion

    /// <summary>
    /// Creates a new instance of <see cref="PSetMassHunterProcessing"/> that is
    /// a copy of this object.
    /// </summary>
    /// <returns>
    /// The new instance of <see cref="PSetMassHunterProcessing"/>.
    /// </returns>
    public IPSetMassHunterProcessing Clone()
    {
      // Returns a copy built by the copy constructor, with freshly computed report flags. The `as`
      // cast yields null only if an override of MakeClone returns a type that does not implement
      // IPSetMassHunterProcessing.
      return this.MakeClone() as IPSetMassHunterProcessing;
    }

    /// <summary>
    /// Compares the state of the current <see cref="PSetMassHunterProcessing"/> to
    /// another.
    /// </summary>
    /// <param name="other">
    /// The <see cref="PSetMassHunterProcessing"/> to compare to this one.
    /// </param>
    /// <returns>
    /// <b>true</b> if they are identical; otherwise, <b>false</b>.
    /// </returns>
    public bool Equals(IPSetMassHunterProcessing other)
    {
      // Equality is decided entirely by the base comparison; this class adds nothing to it.
      return base.Equals( other );
    }

    /// <summary>
    /// Reads the XML representation of the object from the stream.
    /// </summary>
    /// <param name="reader">
    /// XmlReader from which to read.
    /// </param>
    public override void ReadXml(XmlReader reader)
    {
      // The base reader loads the stored entries first. After that, the two species defaults are
      // replaced with the lists built in code, whatever the file held.
      base.ReadXml( reader );

      // Fix the default values for positive and negative species definitions.
      SpeciesDefinitionListParameter posSpecDef =
       GetParameter( KeyPositiveSpeciesDefinitions ) as SpeciesDefinitionListParameter;
      // Each builder call returns a new list, so DefaultValue never shares an instance with the
      // loaded Value.
      posSpecDef.DefaultValue = GetDefaultPositiveSpecies();
      SpeciesDefinitionListParameter negSpecDef =
       GetParameter( KeyNegativeSpeciesDefinitions ) as SpeciesDefinitionListParameter;
      negSpecDef.DefaultValue = GetDefaultNegativeSpecies();

      // Fix the default value for MinPeaKWidth parameter.
      DoubleParameter minPeaKWidth = GetParameter( KeyMinPeaKWidth ) as DoubleParameter;
      // A loaded minimum peak width that fails its own validation is replaced by its DefaultValue.
      // For example, a stored 0 is checked against the GreaterThan limit at 0 set by
      // CreateMinPeaKWidth.
      if (!minPeaKWidth.Validate())
      {
        minPeaKWidth.Value = minPeaKWidth.DefaultValue;
      }
    }

    /// <summary>
    /// Builds four positive species (H, Na, K and NH4), all with the same first three arguments (1,
    /// -1, 1). K is the only one passed false as the last argument. A new list is built on every
    /// call, so callers never share one.
    /// </summary>
    private ICoreList<ISpeciesDefinition> GetDefaultPositiveSpecies()
    {
      ICoreList<ISpeciesDefinition> defaultPosSpecies = new CoreList<ISpeciesDefinition>();
      ISpeciesDefinition posSpec = new SpeciesDefinition( 1, -1, 1, "H", true );
      defaultPosSpecies.Add( posSpec );
      posSpec = new SpeciesDefinition( 1, -1, 1, "Na", true );
      defaultPosSpecies.Add( posSpec );
      posSpec = new SpeciesDefinition( 1, -1, 1, "K", false );
      defaultPosSpecies.Add( posSpec );
      posSpec = new SpeciesDefinition( 1, -1, 1, "NH4", true );
      defaultPosSpecies.Add( posSpec );
      return defaultPosSpecies;
    }

    /// <summary>
    /// Builds six negative species: H, Cl, Br, HCOO, CH3COO and CF3COO. Br and CF3COO are passed
    /// false as the last argument. H is built with (1, 1, -1), while the others use (1, 1, 1).
    /// </summary>
    private ICoreList<ISpeciesDefinition> GetDefaultNegativeSpecies()
    {
      ICoreList<ISpeciesDefinition> defaultNegSpecies = new CoreList<ISpeciesDefinition>();
      ISpeciesDefinition negSpec = new SpeciesDefinition( 1, 1, -1, "H", true );
      defaultNegSpecies.Add( negSpec );
      negSpec = new SpeciesDefinition( 1, 1, 1, "Cl", true );
      defaultNegSpecies.Add( negSpec );
      negSpec = new SpeciesDefinition( 1, 1, 1, "Br", false );
      defaultNegSpecies.Add( negSpec );
      negSpec = new SpeciesDefinition( 1, 1, 1, "HCOO", true );
      defaultNegSpecies.Add( negSpec );
      negSpec = new SpeciesDefinition( 1, 1, 1, "CH3COO", true );
      defaultNegSpecies.Add( negSpec );
      negSpec = new SpeciesDefinition( 1, 1, 1, "CF3COO", false );
      defaultNegSpecies.Add( negSpec );
      return defaultNegSpecies;
    }

    #endregion

    #region IMassSpectrumAttributes members.
    /// <summary>
    /// Determines whether to restrict the retention time range.
    /// </summary>
    /// <value>
    /// <b>true</b>  to restrict the retention time range;
    /// <b>false</b> to include the entire retention time range.
    /// </value>
    public bool LimitedAcqTimeRange
    {
      // Reads the switch through the indexer. If the entry under this key is of another type, the
      // `as` cast gives null and the access to Value then throws.
      get
      {
        IBoolParameter limitedAcqTimeRangeParam = this[KeyLimitedAcqTimeRange] as IBoolParameter;
        return limitedAcqTimeRangeParam.Value;
      }
      set
      {
        IBoolParameter limitedAcqTimeRangeParam = this[KeyLimitedAcqTimeRange] as IBoolParameter;
        limitedAcqTimeRangeParam.Value = value;
        // Setting the switch also marks the time range applicable or not, keeping the two in step.
        // Report flags are not refreshed until UpdateReportableFlags next runs.
        if (!value)
        {
          this[ KeyAcqTimeRange ].Applicable = false;
        }
        else
        {
          this[ KeyAcqTimeRange ].Applicable = true;
        }
      }
    }

    /// <summary>
    /// Gets or sets the value range from which to use spectra.
    /// </summary>
    /// <value>The acq time range.</value>
    public IRange AcqTimeRange
    {
      get
      {
        IRangeParameter acqTimeRange = this[ KeyAcqTimeRange ] as IRangeParameter;
        // Returns the range object held by the parameter. When the switch is on, Validate tests it
        // for emptiness and for Start == End.
        return acqTimeRange.Value;
      }
      set
      {
        IRangeParameter acqTimeRange = this[ KeyAcqTimeRange ] as IRangeParameter;
        acqTimeRange.Value = value;
      }
    }

    /// <summary>
    /// Determines whether to restrict the m/z range.
    /// </summary>
    /// <value>
    /// <b>true</b>  to restrict the m/z range;
    /// <b>false</b> to include the entire m/z range.
    /// </value>
    public bool LimitedMzRange
    {
      get
      {
        IBoolParameter limitedMzRangeParam = this[KeyLimitedMzRange] as IBoolParameter;
        return limitedMzRangeParam.Value;
      }
      set
      {
        IBoolParameter limitedMzRangeParam = this[KeyLimitedMzRange] as IBoolParameter;
        limitedMzRangeParam.Value = value;
        // Keeps the m/z range's Applicable flag in step with the switch, in the same way as the
        // time range setter.
        if (!value)
        {
          this[ KeyMzRange ].Applicable = false;
        }
        else
        {
          this[ KeyMzRange ].Applicable = true;
        }
      }
    }

    /// <summary>
    /// Gets or sets the m/z range.
    /// </summary>
    /// <value>The m/z range.</value>
    public IRange MzRange
    {
      get
      {
        IRangeParameter mzRange = this[ KeyMzRange ] as IRangeParameter;
        // When LimitedMzRange is on, Validate checks this range with the same emptiness and Start
        // == End rule.
        return mzRange.Value;
      }
      set
      {
        IRangeParameter mzRange = this[ KeyMzRange ] as IRangeParameter;
        mzRange.Value = value;
      }
    }

    /// <summary>
    /// Gets or sets the peak filter type.
    /// </summary>
    /// <value>Absolute height or signal-to-noise ratio.</value>
    public PeakFilterType PeakFilterType
    {
      get
      {
        IEnumParameter<PeakFilterType> peakFilter = this[ KeyPeakFilterType ] as IEnumParameter<PeakFilterType>;
        return peakFilter.Value;
      }
      set
      {
        IEnumParameter<PeakFilterType> peakFilter = this[ KeyPeakFilterType ] as IEnumParameter<PeakFilterType>;
        peakFilter.Value = value;
        // Only the threshold that matches the new type is marked applicable, and the other
        // threshold's flag is left as it was. A value other than SignalToNoise or AbsHeight
        // changes neither flag.
        if (value == PeakFilterType.SignalToNoise)
        {
          this[ KeySnrThreshold ].Applicable = true;
        }
        else if (value == PeakFilterType.AbsHeight)
        {
          this[ KeyPeakHeightAbsThreshold ].Applicable = true;
        }
      }
    }

    /// <summary>
    /// Gets or sets the SNR (signal to noice ratio) threshold value to use peaks.
    /// </summary>
    /// <value>The SNR threshold.</value>
    public double SnrThreshold
    {
      get
      {
        IDoubleParameter snrThreshold = this[ KeySnrThreshold ] as IDoubleParameter;
        // This threshold is reported only while PeakFilterType is SignalToNoise.
        return snrThreshold.Value;
      }
      set
      {
        IDoubleParameter snrThreshold = this[ KeySnrThreshold ] as IDoubleParameter;
        snrThreshold.Value = value;
      }
    }

    /// <summary>
    /// Gets or sets the peak absolute height threshold value to use peaks.
    /// </summary>
    /// <value>The peak height threshold.</value>
    public double PeakHeightAbsThreshold
    {
      get
      {
        IDoubleParameter peakHeightAbsThreshold = this[ KeyPeakHeightAbsThreshold ] as IDoubleParameter;
        // This threshold is reported for any filter type other than SignalToNoise, which includes
        // the AbsHeight default.
        return peakHeightAbsThreshold.Value;
      }
      set
      {
        IDoubleParameter peakHeightAbsThreshold = this[ KeyPeakHeightAbsThreshold ] as IDoubleParameter;
        peakHeightAbsThreshold.Value = value;
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether the chemistry matches peptidic samples.
    /// </summary>
    /// <value>
    /// 	<b>true</b> if peptidic sample; otherwise, <b>false</b>.
    /// </value>
    public bool PeptidicIsotopeDistribution
    {
      get
      {
        IBoolParameter peptidicIsotopeDist =
         this[ KeyPeptidicIsotopeDistribution ] as IBoolParameter;
        // This entry is created unreportable and kept that way by UpdateReportableFlags.
        return peptidicIsotopeDist.Value;
      }
      set
      {
        IBoolParameter peptidicIsotopeDist =
         this[ KeyPeptidicIsotopeDistribution ] as IBoolParameter;
        peptidicIsotopeDist.Value = value;
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether positive salt AUTOPROCESS_DISPLAY is visible.
    /// </summary>
    /// <value>
    /// 	<b>true</b> if salt AUTOPROCESS_DISPLAY is positive; otherwise, <b>false</b>.
    /// </value>
    public bool PositiveSaltDominated
    {
      get
      {
        IBoolParameter saltDominatedPosIon = this[ KeyPositiveSaltDominated ] as IBoolParameter;
        return saltDominatedPosIon.Value;
      }
      set
      {
        IBoolParameter saltDominatedPosIon = this[ KeyPositiveSaltDominated ] as IBoolParameter;
        saltDominatedPosIon.Value = value;
      }
    }

    /// <summary>
    /// Gets or sets the positive names.
    /// </summary>
    /// <value>The positive names.</value>
    public ICoreList<ISpeciesDefinition> PositiveSpeciesDefinitions
    {
      get
      {
        ISpeciesDefinitionListParameter posSpec = this[ KeyPositiveSpeciesDefinitions ] as ISpeciesDefinitionListParameter;
        // Returns the list held by the entry. ReadXml and VGetParameter replace only DefaultValue,
        // so this list keeps whatever was loaded or assigned.
        return posSpec.Value;
      }
      set
      {
        ISpeciesDefinitionListParameter posSpec = this[ KeyPositiveSpeciesDefinitions ] as ISpeciesDefinitionListParameter;
        posSpec.Value = value;
      }
    }

    /// <summary>
    /// Gets or sets the negative names.
    /// </summary>
    /// <value>The negative names.</value>
    public ICoreList<ISpeciesDefinition> NegativeSpeciesDefinitions
    {
      get
      {
        ISpeciesDefinitionListParameter negSpec = this[ KeyNegativeSpeciesDefinitions ] as ISpeciesDefinitionListParameter;
        return negSpec.Value;
      }
      set
      {
        ISpeciesDefinitionListParameter negSpec = this[ KeyNegativeSpeciesDefinitions ] as ISpeciesDefinitionListParameter;
        negSpec.Value = value;
      }
    }

    /// <summary>
    /// Gets or sets the maximum number of peaks per spectrum.
    /// </summary>
    /// <value>0 corresponds to all peaks.</value>
    public long MaxPeaksPerSpectrum
    {
      get
      {
        ILongParameter maxPeaksPerSpectrum = this[ KeyMaxPeaksPerSpectrum ] as ILongParameter;
        // The entry is created at 500 with a GreaterThanEqual limit at 1 and is hidden from
        // reports.
        return maxPeaksPerSpectrum.Value;
      }
      set
      {
        ILongParameter maxPeaksPerSpectrum = this[ KeyMaxPeaksPerSpectrum ] as ILongParameter;
        maxPeaksPerSpectrum.Value = value;
      }
    }

    /// <summary>
    /// Determines whether to extract a representative raw spectrum.
    /// </summary>
    /// <value>
    /// 	<b>true</b> if extract raw spec; otherwise, <b>false</b>.
    /// </value>
    public bool ExtractRawSpectra
    {
      get
      {
        IBoolParameter extractRawSpectraParam = this[ KeyExtractRawSpectra ] as IBoolParameter;
        return extractRawSpectraParam.Value;
      }
      set
      {
        IBoolParameter extractRawSpectraParam = this[ KeyExtractRawSpectra ] as IBoolParameter;
        extractRawSpectraParam.Value = value;
        // Toggles Applicable on the background and profile-preference entries to follow the
        // switch. The clip and m/z expansion entries are affected only through report flags.
        if (!value)
        {
          this[ KeyRawSpectrumBgrnd ].Applicable = false;
          this[KeyPreferProfileRawSpectra].Applicable = false;
        }
        else
        {
          this[ KeyRawSpectrumBgrnd ].Applicable = true;
          this[KeyPreferProfileRawSpectra].Applicable = true;
        }
      }
    }

    /// <summary>
    /// Gets or sets whether the Find Compounds algorithm should prefer centroided or profile
    /// raw spectra.
    /// </summary>
    public bool PreferProfileRawSpectra
    {
      // Uses direct casts rather than `as`, so an entry of another type throws
      // InvalidCastException here.
      get { return ((IBoolParameter)this[ KeyPreferProfileRawSpectra ]).Value; }
      set { ((IBoolParameter)this[ KeyPreferProfileRawSpectra ]).Value = value; }
    }

    /// <summary>
    /// Gets or sets the source of raw spectrum background.
    /// </summary>
    /// <value>Channel.</value>
    public BackgroundSourceType RawSpectrumBackground
    {
      get
      {
        IEnumParameter<BackgroundSourceType> rawSpectrumBgrnd =
         this[ KeyRawSpectrumBgrnd ] as IEnumParameter<BackgroundSourceType>;
        // The entry starts at BackgroundSourceType.None and is hidden from reports on every
        // UpdateReportableFlags call.
        return rawSpectrumBgrnd.Value;
      }
      set
      {
        IEnumParameter<BackgroundSourceType> rawSpectrumBgrnd =
         this[ KeyRawSpectrumBgrnd ] as IEnumParameter<BackgroundSourceType>;
        rawSpectrumBgrnd.Value = value;
      }
    }

    /// <summary>
    /// Assign new neutral species to unknown adducts.
    /// </summary>
    /// <value><c>true</c> to try to identify neutral losses; otherwise, <c>false</c>.</value>
    public bool AssumeUnidentifiedIonsAreRadicals
    {
      get
      {
        IBoolParameter assumeRadicals =
          this[KeyAssumeUnidentifiedIonsAreRadicals] as IBoolParameter;
        // VGetParameter creates this entry if it is missing and otherwise refreshes its label, so
        // the property also works on sets loaded without the key.
        return assumeRadicals.Value;
      }
      set
      {
        IBoolParameter assumeRadicals =
          this[KeyAssumeUnidentifiedIonsAreRadicals] as IBoolParameter;
        assumeRadicals.Value = value;
      }
    }
    /// <summary>
    /// Indicates the type of data used to locate compounds.
    /// </summary>
    /// <value>Target data type (TOF, QTOF).</value>
    public MassHunterTargetDataType TargetDataType
    {
      get
      {
        IEnumParameter<MassHunterTargetDataType> targetDataType =
         this[ KeyTargetDataType ] as IEnumParameter<MassHunterTargetDataType>;
        // CreateTarrgetDataType restricts this entry to QTOF, Unknown and TOF, with TOF as the
        // default.
        return targetDataType.Value;
      }
      set
      {
        IEnumParameter<MassHunterTargetDataType> targetDataType =
         this[ KeyTargetDataType ] as IEnumParameter<MassHunterTargetDataType>;
        targetDataType.Value = value;
      }
    }


    /// <summary>
    /// Gets or sets the neutral names.
    /// </summary>
    /// <value>The neutral names.</value>
    public ICoreList<ISpeciesDefinition> NeutralSpeciesDefinitions
    {
      get
      {
        ISpeciesDefinitionListParameter neutralSpec =
         this[ KeyNeutralSpeciesDefinitions ] as ISpeciesDefinitionListParameter;
        // A new set starts with the two neutral-loss entries for H2O and H3PO4.
        return neutralSpec.Value;
      }
      set
      {
        ISpeciesDefinitionListParameter neutralSpec =
         this[ KeyNeutralSpeciesDefinitions ] as ISpeciesDefinitionListParameter;
        neutralSpec.Value = value;
      }
    }//NeutralSpeciesDefinitions

    /// <summary>
    /// Determines whether to extract and save EIC Spectra (for Naive EIC Thresholding StrategyType,
    ///	it determines if the Spectra data are avaible again (StrategyType==StrategyTypeValue.Automatic)).
    /// </summary>
    /// <value>
    /// 	<b>true</b> if extract EIC; otherwise, <b>false</b>.
    /// </value>
    public bool ExtractEIC
    {
      get
      {
        IBoolParameter extractEICParam = this[ KeyExtractEIC ] as IBoolParameter;
        // Starts false and is reported on every UpdateReportableFlags call.
        return extractEICParam.Value;
      }
      set
      {
        IBoolParameter extractEICParam = this[ KeyExtractEIC ] as IBoolParameter;
        extractEICParam.Value = value;
      }
    }//ExtactEIC

    /// <summary>
    /// Determines whether to extract and save ECC Spectra (for Naive EIC Thresholding StrategyType,
    ///	it determines if the Spectra data are avaible again (StrategyType==StrategyTypeValue.Automatic)).
    /// </summary>
    /// <value>
    /// 	<b>true</b> if extract ECC; otherwise, <b>false</b>.
    /// </value>
    public bool ExtractECC
    {
      get
      {
        IBoolParameter extractECCParam = this[ KeyExtractECC ] as IBoolParameter;
        return extractECCParam.Value;
      }
      set
      {
        IBoolParameter extractECCParam = this[ KeyExtractECC ] as IBoolParameter;
        extractECCParam.Value = value;
      }
    }//ExtractECC

    /// <summary>
    /// Determines whether to extract and save the MFE spectrum.
    /// </summary>
    /// <value>
    /// 	<b>true</b> if extract MFE spectrum; otherwise, <b>false</b>.
    /// </value>
    public bool ExtractMFESpectrum
    {
      get
      {
        IBoolParameter extractMFESpectrumParam = this[ KeyExtractMFESpectrum ] as IBoolParameter;
        return extractMFESpectrumParam.Value;
      }
      set
      {
        IBoolParameter extractMFESpectrumParam = this[ KeyExtractMFESpectrum ] as IBoolParameter;
        extractMFESpectrumParam.Value = value;
      }
    }//ExtractMFESpectrum

    /// <summary>
    /// Determines whether raw spectrum is clipped.
    /// </summary>
    /// <value>
    ///	<b>true</b> if render only the area under the curve; otherwise	, <b>false</b>.
    /// </value>

    public bool ClipRawSpectrum
    {
      get
      {
        IBoolParameter clipRawSpectrumParam = this[KeyClipRawSpectrum] as IBoolParameter;

        // This switch affects reports only while ExtractRawSpectra is on; it then gates the
        // expansion mode and width entries.
        return clipRawSpectrumParam.Value;
      }
      set
      {
        IBoolParameter clipRawSpectrumParam = this[KeyClipRawSpectrum] as IBoolParameter;
        clipRawSpectrumParam.Value = value;
      }
    }//ClipRawSpectrum

    /// <summary>
    /// Gets or sets SingleMzExpansionMode.
    /// </summary>
    /// <value>SingleMzExpansionMode.</value>
    public SingleMzExpansionMode SingleMzExpansionMode
    {
      get
      {
        IEnumParameter<SingleMzExpansionMode> singleMzExpansionModeParam = this[KeySingleMzExpansionMode] as IEnumParameter<SingleMzExpansionMode>;

        // The mode picks which width entries UpdateReportableFlags reports: SingleMzWidth for
        // FixedWidth, and AsymWidthLow with AsymWidthHigh for Asymmetrical.
        return singleMzExpansionModeParam.Value;
      }
      set
      {
        IEnumParameter<SingleMzExpansionMode> singleMzExpansionModeParam = this[KeySingleMzExpansionMode] as IEnumParameter<SingleMzExpansionMode>;
        singleMzExpansionModeParam.Value = value;
      }
    }//SingleMzExpansionMode

    /// <summary>
    /// Gets or sets float and quantity width in amu (unit mm-amu).
    /// </summary>
    /// <value>Float and quantity width in amu (unit mm-amu).</value>
    public double SingleMzWidth
    {
      get
      {
        IDoubleParameter singleMzWidthParam = this[KeySingleMzWidth] as IDoubleParameter;

        // The value is in milli mass units, as set up by CreateSingleMzWidth, and defaults to 10.
        return singleMzWidthParam.Value;
      }
      set
      {
        IDoubleParameter singleMzWidthParam = this[KeySingleMzWidth] as IDoubleParameter;
        singleMzWidthParam.Value = value;
      }
    }//SingleMzWidth

    /// <summary>
    /// Gets or sets float and quantity asymmetrical low side  value( unit mm-amu).
    /// </summary>
    /// <value>Float and quantity asymmetrical low side  value( unit mm-amu).</value>
    public double AsymWidthLow
    {
      get
      {
        IDoubleParameter asymWidthLowParam = this[KeyAsymWidthLow] as IDoubleParameter;

        // Defaults to 5 milli mass units, against 10 for the high side.
        return asymWidthLowParam.Value;
      }
      set
      {
        IDoubleParameter asymWidthLowParam = this[KeyAsymWidthLow] as IDoubleParameter;
        asymWidthLowParam.Value = value;
      }
    }//AsymWidthLow

    /// <summary>
    /// Gets or sets float and quantity asymmetrical high side  value( unit mm-amu).
    /// </summary>
    /// <value>Float and quantity asymmetrical high side  value( unit mm-amu).</value>
    public double AsymWidthHigh
    {
      get
      {
        IDoubleParameter asymWidthHighParam = this[KeyAsymWidthHigh] as IDoubleParameter;

        // Defaults to 10 milli mass units, with the same GreaterThanEqual limit at 1 as the low
        // side.
        return asymWidthHighParam.Value;
      }
      set
      {
        IDoubleParameter asymWidthHighParam = this[KeyAsymWidthHigh] as IDoubleParameter;
        asymWidthHighParam.Value = value;
      }
    }//AsymWidthHigh

    /// <summary>
    /// Gets or sets the boolean parameter, whether to use ChromRTPeakWidth.
    /// </summary>
    /// <value>Boolean parameter, whether to use ChromRTPeakWidth.</value>
    public bool UseChromRTPeakWidth
    {
      get
      {
        IBoolParameter useChromRTPeakWidthParam = this[KeyUseChromRTPeakWidth] as IBoolParameter;

        return useChromRTPeakWidthParam.Value;
      }
      set
      {
        IBoolParameter useChromRTPeakWidthParam = this[KeyUseChromRTPeakWidth] as IBoolParameter;
        useChromRTPeakWidthParam.Value = value;
      }
    }//UseChromRTPeakWidth

    /// <summary>
    /// Gets or sets the  double parameter,chromatogram retention time peak width.
    /// </summary>
    /// <value>Double parameter,chromatogram retention time peak  width.</value>
    public double ChromRTPeaKWidth
    {
      get
      {
        IDoubleParameter chromRTPeaKWidthParam = this[KeyChromRTPeaKWidth] as IDoubleParameter;

        // The value is in minutes and defaults to 0.2; VGetParameter re-applies that default to
        // loaded sets.
        return chromRTPeaKWidthParam.Value;
      }
      set
      {
        IDoubleParameter chromRTPeaKWidthParam = this[KeyChromRTPeaKWidth] as IDoubleParameter;
        chromRTPeaKWidthParam.Value = value;
      }
    }//ChromRTPeaKWidth

    /// <summary>
    /// Gets or sets the boolean parameter, whether to smooth Chromatogram.
    /// </summary>
    /// <value>Boolean parameter, whether to smooth Chromatogram.</value>
    public bool SmoothChromatogram
    {
      get
      {
        IBoolParameter smoothChromatogramParam = this[KeySmoothChromatogram] as IBoolParameter;

        return smoothChromatogramParam.Value;
      }
      set
      {
        IBoolParameter smoothChromatogramParam = this[KeySmoothChromatogram] as IBoolParameter;
        smoothChromatogramParam.Value = value;
      }
    }//SmoothChromatogram

    /// <summary>
    /// Gets or sets the chromatogram times peak width.
    /// </summary>
    /// <value>Chromatogram times peak width.</value>
    public double ChromSmoothingPeakWidthMultiplier
    {
      get
      {
        IDoubleParameter chromSmoothingPeakWidthMultiplierParam = this[KeyChromSmoothingPeakWidthMultiplier] as IDoubleParameter;

        // A unitless multiplier that defaults to 0.2.
        return chromSmoothingPeakWidthMultiplierParam.Value;
      }
      set
      {
        IDoubleParameter chromSmoothingPeakWidthMultiplierParam = this[KeyChromSmoothingPeakWidthMultiplier] as IDoubleParameter;
        chromSmoothingPeakWidthMultiplierParam.Value = value;
      }
    }//ChromSmoothingPeakWidthMultiplier

    /// <summary>
    /// Gets or sets the boolean parameter, whether to remove baselne.
    /// </summary>
    /// <value>Boolean parameter, whether to remove baselne.</value>
    public bool RemoveBaselne
    {
      get
      {
        IBoolParameter removeBaselneParam = this[KeyRemoveBaselne] as IBoolParameter;

        return removeBaselneParam.Value;
      }
      set
      {
        IBoolParameter removeBaselneParam = this[KeyRemoveBaselne] as IBoolParameter;
        removeBaselneParam.Value = value;
      }
    }//RemoveBaselne

    /// <summary>
    /// Gets or sets the double parameter, baseline length.
    /// </summary>
    /// <value>Double parameter, baseline length.</value>
    public double BaselineLength
    {
      get
      {
        IDoubleParameter baselineLengthParam = this[KeyBaselineLength] as IDoubleParameter;

        // A unitless value that defaults to 50; VGetParameter re-applies that default to loaded
        // sets.
        return baselineLengthParam.Value;
      }
      set
      {
        IDoubleParameter baselineLengthParam = this[KeyBaselineLength] as IDoubleParameter;
        baselineLengthParam.Value = value;
      }
    }//BaselineLength

    /// <summary>
    /// Gets or sets the boolean parameter, whether to remove spikes.
    /// </summary>
    /// <value>Boolean parameter, whether to remove spikes.</value>
    public bool RemoveSpikes
    {
      get
      {
        IBoolParameter removeSpikesParam = this[KeyRemoveSpikes] as IBoolParameter;

        return removeSpikesParam.Value;
      }
      set
      {
        IBoolParameter removeSpikesParam = this[KeyRemoveSpikes] as IBoolParameter;
        removeSpikesParam.Value = value;
      }
    }//RemoveSpikes

    /// <summary>
    /// Gets or sets the double parameter, ma spike width.
    /// </summary>
    /// <value>Double parameter, max spike width.</value>
    public double MaxSpikeWidth
    {
      get
      {
        IDoubleParameter maxSpikeWidthParam = this[KeyMaxSpikeWidth] as IDoubleParameter;

        // A unitless value that defaults to 0.25, with a GreaterThan limit at 0.
        return maxSpikeWidthParam.Value;
      }
      set
      {
        IDoubleParameter maxSpikeWidthParam = this[KeyMaxSpikeWidth] as IDoubleParameter;
        maxSpikeWidthParam.Value = value;
      }
    }//MaxSpikeWidth

    /// <summary>
    /// Gets or sets the boolean parameter, whether to smooth spectrum peaks.
    /// </summary>
    /// <value>Boolean parameter, whether to smooth spectrum peaks.</value>
    public bool SmoothSpectrumPeaks
    {
      get
      {
        IBoolParameter smoothSpectrumPeaksParam = this[KeySmoothSpectrumPeaks] as IBoolParameter;

        return smoothSpectrumPeaksParam.Value;
      }
      set
      {
        IBoolParameter smoothSpectrumPeaksParam = this[KeySmoothSpectrumPeaks] as IBoolParameter;
        smoothSpectrumPeaksParam.Value = value;
      }
    }//SmoothSpectrumPeaks

    /// <summary>
    /// Gets or sets the spectrum peaks times peak width.
    /// </summary>
    /// <value> Spectrum peaks times peak width.</value>
    public double SpecSmoothingPeakWidthMultiplier
    {
      get
      {
        IDoubleParameter specSmoothingPeakWidthMultiplierParam = this[KeySpecSmoothingPeakWidthMultiplier] as IDoubleParameter;

        // A unitless multiplier that defaults to 1; VGetParameter re-applies that default to
        // loaded sets.
        return specSmoothingPeakWidthMultiplierParam.Value;
      }
      set
      {
        IDoubleParameter specSmoothingPeakWidthMultiplierParam = this[KeySpecSmoothingPeakWidthMultiplier] as IDoubleParameter;
        specSmoothingPeakWidthMultiplierParam.Value = value;
      }
    }//SpecSmoothingPeakWidthMultiplier

    /// <summary>
    /// Gets or sets the boolean parameter, whether to remove wide peaks.
    /// </summary>
    /// <value>Boolean parameter, whether to remove wide peaks.</value>
    public bool RemoveWidePeaks
    {
      get
      {
        IBoolParameter removeWidePeaksParam = this[KeyRemoveWidePeaks] as IBoolParameter;

        return removeWidePeaksParam.Value;
      }
      set
      {
        IBoolParameter removeWidePeaksParam = this[KeyRemoveWidePeaks] as IBoolParameter;
        removeWidePeaksParam.Value = value;
      }
    }//RemoveWidePeaks

    /// <summary>
    /// Gets or sets the double parameter, the min peak width.
    /// </summary>
    /// <value>Double parameter, the min peak width.</value>
    public double MinPeaKWidth
    {
      get
      {
        IDoubleParameter minPeaKWidthParam = this[KeyMinPeaKWidth] as IDoubleParameter;

        // Defaults to 10. ReadXml replaces a loaded value that fails validation with the entry's
        // DefaultValue.
        return minPeaKWidthParam.Value;
      }
      set
      {
        IDoubleParameter minPeaKWidthParam = this[KeyMinPeaKWidth] as IDoubleParameter;
        minPeaKWidthParam.Value = value;
      }
    }//MinPeaKWidth

    /// <summary>
    /// Gets or sets the displayLargest.
    /// </summary>
    /// <value>Boolean parameter, whether to display Largestt.</value>
    public bool DisplayLargest
    {
      get
      {
        IBoolParameter displayLargestParam = this[KeyDisplayLargest] as IBoolParameter;

        // Gates whether NumberOfCompounds is reported.
        return displayLargestParam.Value;
      }
      set
      {
        IBoolParameter displayLargestParam = this[KeyDisplayLargest] as IBoolParameter;
        displayLargestParam.Value = value;
      }
    }//DisplayLargest

    /// <summary>
    /// Number of compounds value.
    /// </summary>
    /// <value>Number of compounds value.</value>
    public long NumberOfCompounds
    {
      get
      {
        ILongParameter numberOfCompoundsParam = this[KeyNumberOfCompounds] as ILongParameter;

        // A whole number that defaults to 100, with a GreaterThan limit at 0.
        return numberOfCompoundsParam.Value;
      }
      set
      {
        ILongParameter numberOfCompoundsParam = this[KeyNumberOfCompounds] as ILongParameter;
        numberOfCompoundsParam.Value = value;
      }
    }//NumberOfCompound

    /// <summary>
    /// Gets or sets the boolean parameter, exrtact MS/MS Spectrum.
    /// </summary>
    /// <value>Boolean parameter, exrtact MS/MS Spectrum.</value>
    public bool ExrtactMSMSSpectrum
    {
      get
      {
        IBoolParameter exrtactMSMSSpectrumParam = this[KeyExrtactMSMSSpectrum] as IBoolParameter;

        // Built with the parameterless constructor and forced to false at creation.
        return exrtactMSMSSpectrumParam.Value;
      }
      set
      {
        IBoolParameter exrtactMSMSSpectrumParam = this[KeyExrtactMSMSSpectrum] as IBoolParameter;
        exrtactMSMSSpectrumParam.Value = value;
      }
    }//ExrtactMSMSSpectrum

    /// <summary>
    /// Gets or sets the boolean parameter, average MS/MS spec for CE.
    /// </summary>
    /// <value>Boolean parameter, average MS/MS spec for CE.</value>
    public bool AverageMSMSspecforCE
    {
      get
      {
        IBoolParameter averageMSMSspecforCEParam = this[KeyAverageMSMSspecforCE] as IBoolParameter;

        return averageMSMSspecforCEParam.Value;
      }
      set
      {
        IBoolParameter averageMSMSspecforCEParam = this[KeyAverageMSMSspecforCE] as IBoolParameter;
        averageMSMSspecforCEParam.Value = value;
      }
    }//AverageMSMSspecforCE


    /// <summary>
    /// Gets or sets the SingleMzExpansionMode.
    /// </summary>
    /// <value>The SingleMzExpansionMode type.</value>
    public SingleMzExpansionMode MSMSSingleMzExpansionMode
    {
      get
      {
        IEnumParameter<SingleMzExpansionMode> parameter =
         this[KeyMSMSSingleMzExpansionMode] as IEnumParameter<SingleMzExpansionMode>;
        // CreateMSMSSingleMzExpansionMode offers Asymmetrical as the only choice and as the
        // default.
        return parameter.Value;
      }
      set
      {
        IEnumParameter<SingleMzExpansionMode> parameter =
         this[KeyMSMSSingleMzExpansionMode] as IEnumParameter<SingleMzExpansionMode>;
        parameter.Value = value;
      }
    }//MSMSSingleMzExpansionMode

    /// <summary>
    /// Gets or sets the value of the tolerance window in parts-per-million.
    /// </summary>
    /// <value>The tolerance window ppm.</value>
    public double TolerancePpm
    {
      get
      {
        // Defaults to 20 and uses a direct cast, so an entry of another type throws
        // InvalidCastException.
        IDoubleParameter parameter = (IDoubleParameter)this[KeyTolerancePpm];
        return parameter.Value;
      }
      set
      {
        IDoubleParameter parameter = (IDoubleParameter)this[KeyTolerancePpm];
        parameter.Value = value;
      }
    }//TolerancePpm

    /// <summary>
    /// Gets or sets the value of the tolerance window in mz window.
    /// </summary>
    /// <value>The mz window.</value>
    public double ToleranceMz
    {
      get
      {
        IDoubleParameter parameter = (IDoubleParameter)this[KeyToleranceMz];
        // Defaults to 0.05 and uses a direct cast like TolerancePpm.
        return parameter.Value;
      }
      set
      {
        IDoubleParameter parameter = (IDoubleParameter)this[KeyToleranceMz];
        parameter.Value = value;
      }
    }//ToleranceMz

    /// <summary>
    /// Tolerance Unit.
    /// </summary>
    /// <value>Tolerance unit.</value>
    public ToleranceWindowMzPpm ToleranceUnit
    {
      get
      {
        IEnumParameter<ToleranceWindowMzPpm> parameter = (IEnumParameter<ToleranceWindowMzPpm>)this[KeyToleranceUnit];
        // Offers ppm or mz and defaults to ppm.
        return parameter.Value;
      }
      set
      {
        IEnumParameter<ToleranceWindowMzPpm> parameter = (IEnumParameter<ToleranceWindowMzPpm>)this[KeyToleranceUnit];
        parameter.Value = value;
      }
    }

    /// <summary>
    /// Gets or sets the boolean parameter, msms spec de-isotoping.
    /// </summary>
    /// <value>Boolean parameter, msms spec de-isotopoing.</value>
    public bool MSMSDeisotopeSpectrum
    {
      get
      {
        IBoolParameter msmsDeIsoSpecParam = this[KeyMSMSDeisotopeSpectrum] as IBoolParameter;

        // Defaults to true.
        return msmsDeIsoSpecParam.Value;
      }
      set
      {
        IBoolParameter msmsDeIsoSpecParam = this[KeyMSMSDeisotopeSpectrum] as IBoolParameter;
        msmsDeIsoSpecParam.Value = value;
      }
    }        //MSMSDeisotopeSpectrum



    /// <summary>
    /// Gets or sets the boolean parameter, restrict the eic range value.
    /// </summary>
    /// <value>Boolean parameter, restrict the eic range value.</value>
    public bool RestrictEicRange
    {
      get
      {
        IBoolParameter restrictEicRange = this[KeyRestrictEicRange] as IBoolParameter;

        // Defaults to true and is hidden from reports on every UpdateReportableFlags call.
        return restrictEicRange.Value;
      }
      set
      {
        IBoolParameter restrictEicRange = this[KeyRestrictEicRange] as IBoolParameter;
        restrictEicRange.Value = value;
      }
    }     //RestrictEicRange


    /// <summary>
    /// Gets or sets the double parameter, the min Eic Range Span size.
    /// </summary>
    /// <value>Double parameter, the minimum Eic Range Span size.</value>
    public double EicRangeMinimumSpan
    {
      get
      {
        IDoubleParameter minimumSpanParameter = this[KeyEicRangeMinimumSpan] as IDoubleParameter;

        // Defaults to 2.0, with a GreaterThanEqual limit built at 1.
        return minimumSpanParameter.Value;
      }
      set
      {
        IDoubleParameter minimumSpanParameter = this[KeyEicRangeMinimumSpan] as IDoubleParameter;
        minimumSpanParameter.Value = value;
      }
    }     //EicRangeMinimumSpan

    /// <summary>
    /// Gets or sets the double parameter, the Eic Range width multiplier.
    /// </summary>
    /// <value>Double parameter, the Eic Range width multiplier.</value>
    public double EicRangeWidthMultiplier
    {
      get
      {
        IDoubleParameter widthMultiplier = this[KeyEicRangeWidthMultipler] as IDoubleParameter;

        // Defaults to 10.0, with the same limit arguments as the minimum span.
        return widthMultiplier.Value;
      }
      set
      {
        IDoubleParameter widthMultiplier = this[KeyEicRangeWidthMultipler] as IDoubleParameter;
        widthMultiplier.Value = value;
      }
    }     //EicRangeWidthMultiplier

    #endregion

    #region Maximum charge states to assign to compounds.
    private void CreateMaximumZ(LongParameter maxZ)
    {
      // With null, a whole-number entry is created starting at 4, with a limit built from 1 and 10
      // (GreaterThanEqual on both sides) and its label. An existing entry skips all of that. Both
      // paths set IsReportable false.
      if (null == maxZ)
      {
        maxZ = new LongParameter( 4, 4,
          DataValueType.Unspecified,
          DataUnit.None,
          DisplayPrecisionType.SignificantDigits,
          0 );
        maxZ.ConversionSupport = ConversionSupport.None;
        SetParameter( KeyMaximumZ, maxZ );
        maxZ = GetParameter( KeyMaximumZ ) as LongParameter;
        LongParameterLimit maxZLimit = new LongParameterLimit( 1, 10,
         LimitType.GreaterThanEqual, LimitType.GreaterThanEqual );
        maxZ.SetLimits( maxZLimit );
        maxZ.DisplayName = Resources.PSetMassHunterProcessing_MaxChargeStateToAssign;
      }
      maxZ.IsReportable = false;
    }

    private void CreatePeptidicIsotopeDist(BoolParameter peptidicIsotopeDist)
    {
      // With null, the entry is created starting false with its label. Both paths hide it from
      // reports.
      if (null == peptidicIsotopeDist)
      {
        peptidicIsotopeDist = new BoolParameter( false );
        SetParameter( KeyPeptidicIsotopeDistribution, peptidicIsotopeDist );
        peptidicIsotopeDist = GetParameter( KeyPeptidicIsotopeDistribution ) as BoolParameter;
        peptidicIsotopeDist.DefaultValue = false;
        peptidicIsotopeDist.DisplayName = Resources.PSetMassHunterProcessing_AssumePeptidicID;
      }
      peptidicIsotopeDist.IsReportable = false;
    }
    #endregion //Maximum charge states to assign to compounds.

    /// <summary>
    /// These strings are the keys for every SetParameter, GetParameter, ContainsKey and indexer
    /// call in the class, so they must be used exactly as written, spelling included.
    /// </summary>
    public static readonly string KeyLimitedAcqTimeRange = "LimitedAcqTimeRange";
    public static readonly string KeyAcqTimeRange = "AcqTimeRange";
    public static readonly string KeyLimitedMzRange = "LimitedMzRange";
    public static readonly string KeyMzRange = "MzRange";
    public static readonly string KeyPeakFilterType = "PeakFilterType";
    public static readonly string KeySnrThreshold = "SnrThreshold";
    public static readonly string KeyPeakHeightAbsThreshold = "PeakHeightAbsThreshold";
    public static readonly string KeyMaximumZ = "MaximumZ";
    public static readonly string KeyPeptidicIsotopeDistribution = "PeptidicIsotopeDistribution";
    public static readonly string KeyPositiveSaltDominated = "PositiveSaltDominated";
    public static readonly string KeyPositiveSpeciesDefinitions = "PositiveSpeciesDefinitions";
    public static readonly string KeyNegativeSpeciesDefinitions = "NegativeSpeciesDefinitions";
    public static readonly string KeyMaxPeaksPerSpectrum = "MaxPeaksPerSpectrum";
    public static readonly string KeyExtractRawSpectra = "ExtractRawSpectra";
    public static readonly string KeyPreferProfileRawSpectra = "PreferProfileRawSpectra";
    public static readonly string KeyRawSpectrumBgrnd = "RawSpectrumBackground";
    public static readonly string KeyAssumeUnidentifiedIonsAreRadicals = "AssumeUnidentifiedIonsAreRadicals";
    public static readonly string KeyTargetDataType = "TargetDataType";
    public static readonly string KeyNeutralSpeciesDefinitions = "NeutralSpeciesDefinitions";
    public static readonly string KeyExtractEIC = "ExtractEIC";
    public static readonly string KeyExtractECC = "ExtractECC";
    public static readonly string KeyExtractMFESpectrum = "ExtractMFESpectrum";
    public static readonly string KeyClipRawSpectrum = "ClipRawSpectrum";
    public static readonly string KeySingleMzExpansionMode = "SingleMzExpansionMode";
    public static readonly string KeySingleMzWidth = "SingleMzWidth";
    public static readonly string KeyAsymWidthLow = "AsymWidthLow";
    public static readonly string KeyAsymWidthHigh = "AsymWidthHigh";
    public static readonly string KeyUseChromRTPeakWidth = "UseChromRTPeakWidth";
    public static readonly string KeyChromRTPeaKWidth = "ChromRTPeaKWidth";
    public static readonly string KeySmoothChromatogram = "SmoothChromatogram";
    public static readonly string KeyChromSmoothingPeakWidthMultiplier = "ChromSmoothingPeakWidthMultiplier";
    public static readonly string KeyRemoveBaselne = "RemoveBaselne";
    public static readonly string KeyBaselineLength = "BaselineLength";
    public static readonly string KeyRemoveSpikes = "RemoveSpikes";
    public static readonly string KeyMaxSpikeWidth = "MaxSpikeWidth";
    public static readonly string KeySmoothSpectrumPeaks = "SmoothSpectrumPeaks";
    public static readonly string KeySpecSmoothingPeakWidthMultiplier = "SpecSmoothingPeakWidthMultiplier";
    public static readonly string KeyRemoveWidePeaks = "RemoveWidePeaks";
    public static readonly string KeyMinPeaKWidth = "MinPeaKWidth";
    /// <summary>
    /// Unlike the other keys, these two contain spaces.
    /// </summary>
    public static readonly string KeyDisplayLargest = "Display Largest";
    public static readonly string KeyNumberOfCompounds = "Number of Compounds";
    public static readonly string KeyExrtactMSMSSpectrum = "ExrtactMSMSSpectrum";
    public static readonly string KeyAverageMSMSspecforCE = "AverageMSMSspecforCE";
    public static readonly string KeyMSMSSingleMzExpansionMode = "MSMSSingleMzExpansionMode";
    public static readonly string KeyTolerancePpm = "TolerancePpm";
    public static readonly string KeyToleranceMz = "ToleranceMz";
    public static readonly string KeyToleranceUnit = "ToleranceUnit";
    public static readonly string KeyMSMSDeisotopeSpectrum = "MSMSDeisotopeSpectrum";
    public static readonly string KeyEicRangeMinimumSpan = "EicRangeMinimumSpan";
    public static readonly string KeyEicRangeWidthMultipler = "EicRangeWidthMultipler";
    public static readonly string KeyRestrictEicRange = "RestrictEicRange";
  }
}
