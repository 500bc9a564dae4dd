/*
 * Holds the settings for extracting one chromatogram, either mass spectral (scan, TIC, BPC, SIM,
 * MRM, neutral loss) or from another device (DAD, VWD, ADC, instrument curve), as a keyed
 * parameter set. The constructor registers every parameter with defaults, limits and display
 * names. It then narrows the allowed enum choices from file information: scan types, polarities,
 * ionization modes and device tables. Setters for chromatogram type, MS level, scan type and
 * device re-narrow the dependent choices and fire one parameter-changed event listing the keys
 * they touched. The narrowing helpers must run in order (chromatogram types, MS level, scan type,
 * polarity) because each reads the value the step before may have reset. The set also builds a
 * display description, validates range inputs, decides which parameters are reportable, and
 * rebuilds its choices after reading XML.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
#region InDaMaMethod
#endregion

namespace Agilent.MassSpectrometry.DataAnalysis
{
	/// <summary>
	/// Binary serialization skips the fields marked NonSerialized, so a deserialized instance has
	/// no file information, no cached scan information and both device flags cleared; its choices
	/// stay as they were when it was serialized until file information is assigned again.
	/// </summary>
	[Serializable]
	public class PSetExtractChrom : ParameterSet, IPSetExtractChrom, IPSetExtractChrom2
	{
		private readonly int m_version;

		/// <summary>
		/// Static and writable, so one assignment changes every instance. DesiredMSStorage returns
		/// this format wherever the stored value is PrimaryFromMethod, and its setter stores this
		/// format in place of PrimaryFromMethod.
		/// </summary>
		public static DesiredMSStorageType ChromExtractionFormat = DesiredMSStorageType.ProfileSpectrum;

		/// <summary>
		/// Each key names one parameter in the base set. ReadXml matches the "id" attribute of each
		/// Parameter element against these strings, so changing a key's text stops saved XML from
		/// mapping onto that parameter.
		/// </summary>
		public static readonly string KeyScanRange;
		public static readonly string KeyChromatogramType;
		public static readonly string KeyMSLevelFilter;
		public static readonly string KeyMSScanType;
		public static readonly string KeyIonPolarity;
		public static readonly string KeySingleMzWidth;
		public static readonly string KeySinglePpmWidth;
		public static readonly string KeyAsymmetricMzWidthLow;
		public static readonly string KeyAsymmetricMzWidthHigh;
		public static readonly string KeySingleMzExpansionMode;
		public static readonly string KeyIncludeMassRange;
		public static readonly string KeyMzOfInterestFilter;
		public static readonly string KeyIntegrate;
		public static readonly string KeyFragmentorVoltage;
		public static readonly string KeyCollisionEnergy;
		public static readonly string KeyCompensationField;
		public static readonly string KeyDispersionField;
		public static readonly string KeyIonizationMode;
		public static readonly string KeySingleChromatogram;
		public static readonly string KeyDoCycleSum;
		public static readonly string KeyExtractOneChromPerScanSeg;
		public static readonly string KeyScanSegmentNumber;
		public static readonly string KeyYValueInCounts;
		public static readonly string KeyChargeStateLimit;
		public static readonly string KeyDesiredMSStorageType;
		public static readonly string KeyQuadDetectorGain;
		public static readonly string KeyQuadEMV;

		/// <summary>
		/// Assigns every key, including the device and signal keys declared further down, before
		/// any instance can use them. It also evaluates the app-feature check once per application
		/// domain; the result becomes the Integrate default of every set built afterwards.
		/// </summary>
		static PSetExtractChrom()
		{
			KeyScanRange = "ScanRange";
			KeyChromatogramType = "ChromatogramType";
			KeyMSLevelFilter = "MSLevel";
			KeyMSScanType = "MSScanType";
			KeyIonPolarity = "IonPolarity";
			KeySingleMzWidth = "SingleMzWidth";
			KeySinglePpmWidth = "SinglePpmWidth";
			KeyAsymmetricMzWidthLow = "AsymmetricMzWidthLow";
			KeyAsymmetricMzWidthHigh = "AsymmetricMzWidthHigh";
			KeySingleMzExpansionMode = "SingleMzExpansionMode";
			KeyIncludeMassRange = "IncludeMassRanges";
			KeyMzOfInterestFilter = "MzOfInterest";
			KeyIntegrate = "Integrate";
			KeyFragmentorVoltage = "FragmentorVoltage";
			KeyCollisionEnergy = "CollisionEnergy";
			KeyCompensationField = "CompensationField";
			KeyDispersionField = "DispersionField";
			KeyIonizationMode = "IonizationMode";
			KeySingleChromatogram = "SingleChromatogram";
			KeyDoCycleSum = "DoCycleSum";
			KeyExtractOneChromPerScanSeg = "ExtractOneChromPerScanSeg";
			KeyScanSegmentNumber = "ScanSegmentNumber";
			KeyYValueInCounts = "YValueInCounts";
			KeyChargeStateLimit = "ChargeStateLimit";
			KeyDesiredMSStorageType = "DesiredMSStorage";
			KeyQuadDetectorGain = "QuadDetectorGain";
			KeyQuadEMV = "QuadEMV";
			KeyDeviceName = "DeviceName";
			KeyOrdinalNumber = "OrdinalNumber";
			KeySignalName = "SignalName";
			KeySignalWavelength = "SignalWavelength";
			KeyUseReference = "UseReference";
			KeyReferenceWavelength = "ReferenceWavelength";
			KeySignalDescription = "SignalDecsription";
			// Read by DoConstruct as both value and default of Integrate, so a set created under
			// these feature flags starts with Integrate on.
			s_isBioConfirmOrQual = AppFeatureConfig.IsBioconfirm() || AppFeatureConfig.IsQual();
		}

		#region InDaMaMethod
		/// <summary>
		/// Filled from the "MultipleDevicesPresent" column of the selected device row by SetDevice
		/// and SetMultipleDevicesPresent. GetActualLimitString reads it to choose between ordinal 1
		/// and OrdinalNumber, and Equals compares it.
		/// </summary>
		[NonSerializedAttribute()]
		private bool m_bMultipleDevicesPresent;
		/// <summary>
		/// Filled from the device row's "Type" column by Convert.ToInt16. It is exposed read-only
		/// as DeviceType, copied by VCopyFrom and compared in Equals.
		/// </summary>
		private int m_deviceType;
		public static readonly string KeyDeviceName;
		public static readonly string KeyOrdinalNumber;
		public static readonly string KeySignalName;
		public static readonly string KeySignalWavelength;
		public static readonly string KeyUseReference;
		public static readonly string KeyReferenceWavelength;
		public static readonly string KeySignalDescription;

		/// <summary>
		/// Source of every device table, signal table and wavelength limit. While it is null, the
		/// device helpers return null, false or an empty string instead of querying.
		/// </summary>
		[NonSerializedAttribute()]
		private IBDAFileInformation m_FileInformation;
		/// <summary>
		/// Set only when the file reports MS data and hands back scan information. Most
		/// choice-narrowing code branches on whether it is null: with it, choices come from the
		/// file; without it, fixed default lists are used.
		/// </summary>
		[NonSerializedAttribute()]
		private IBDAMSScanFileInformation m_MSScanFileInformation;
		/// <summary>
		/// Scratch list rebuilt on each GetMzOfInterestForAllMSN call; it keeps the distinct m/z
		/// values in the order first met.
		/// </summary>
		private List<double> m_MzForAllMSN;

		/// <summary>
		/// Scratch flags. The SetIonPolarityForAll helpers clear them, set them per scan type, and
		/// SetIonPolarity reads them straight afterwards; they carry no meaning between calls.
		/// </summary>
		private bool m_FlagPositive;
		private bool m_FlagNegative;
		private bool m_FlagMixed;

		/// <summary>
		/// Lazily filled caches of the device tables; ClearCachedDataTables drops both so the next
		/// read queries the current file information.
		/// </summary>
		private DataTable m_CombinedDeviceTable;
		private DataTable m_InstrumentDeviceTable;

		/// <summary>
		/// Copied into RestrictValueToChoices each time a choice list is rebuilt. When false, enum
		/// parameters accept values outside their current choices.
		/// </summary>
		[NonSerializedAttribute()]
		private bool m_doValueChoiceValidation;
		/// <summary>
		/// When true, UpdateCurrentChromType leaves the chromatogram type alone even if it is
		/// missing from the current choices.
		/// </summary>
		[NonSerializedAttribute()]
		private bool m_belongToMethod;
		protected static bool s_isBioConfirmOrQual;

		/// <summary>
		/// Empties both cached tables and drops the references. SetFileInfoAndChromTypes calls it
		/// first so rows from a previous file are never matched against a new one.
		/// </summary>
		public void ClearCachedDataTables()
		{
			if (m_CombinedDeviceTable != null)
			{
				m_CombinedDeviceTable.Clear();
				m_CombinedDeviceTable = null;
			}
			if (m_InstrumentDeviceTable != null)
			{
				m_InstrumentDeviceTable.Clear();
				m_InstrumentDeviceTable = null;
			}
		}
		/// <summary>
		/// Queries the file only while the cache is empty, so a null answer is retried on the next
		/// read. Returns null while no file information is set.
		/// </summary>
		private DataTable CombinedDeviceTable
		{
			get
			{
				if (m_CombinedDeviceTable == null)
				{
					if (m_FileInformation != null)
					{
						m_CombinedDeviceTable = m_FileInformation.GetDeviceTable(StoredDataType.CombinedDeviceData);
					}
				}
				return m_CombinedDeviceTable;
			}
		}
		/// <summary>
		/// Same lazy pattern as CombinedDeviceTable, for instrument stream data; BSChrom devices
		/// are looked up here.
		/// </summary>
		private DataTable InstrumentDeviceTable
		{
			get
			{
				if (m_InstrumentDeviceTable == null)
				{
					if (m_FileInformation != null)
					{
						m_InstrumentDeviceTable = m_FileInformation.GetDeviceTable(StoredDataType.InstrumentDeviceStreamData);
					}
				}
				return m_InstrumentDeviceTable;
			}
		}
		#endregion

		#region CTOR

		/// <summary>
		/// The default form enables value-choice validation, so enum parameters reject values
		/// outside the narrowed choices.
		/// </summary>
		public PSetExtractChrom()
			: this(true) // Default constructor creates the most complete PSet
		{
		}

		/// <summary>
		/// Passing false lets the enum parameters hold values outside their choice lists, for
		/// example a value read from a method before file information narrows the lists.
		/// </summary>
		public PSetExtractChrom(bool doEnumValueChoiceValidation)
		{
			this.DoConstruct(doEnumValueChoiceValidation);
		}

		/// <summary>
		/// Registers every parameter. Each block creates a parameter, stores it with SetParameter,
		/// reads it back with GetParameter and configures the instance the set returns, not the
		/// local one. Afterwards it narrows the choices, sets reportable flags and lets the base
		/// adapt to the app-feature configuration.
		/// </summary>
		private void DoConstruct(bool doEnumValueChoiceValidation)
		{
			// Must be assigned before the parameter blocks below, which read it to decide
			// RestrictValueToChoices.
			m_doValueChoiceValidation = doEnumValueChoiceValidation;

			// Validation of chrom type parameter value depends on additional file information equiplemental
			EnumParameter<ChromType> epChromType = new EnumParameter<ChromType>();
			SetParameter(PSetExtractChrom.KeyChromatogramType, epChromType);
			epChromType = this.GetParameter(PSetExtractChrom.KeyChromatogramType) as EnumParameter<ChromType>;
			epChromType.Value = ChromType.MsScanXY;
			epChromType.DefaultValue = ChromType.MsScanXY;
			epChromType.DisplayName = Resources.PSetExtractChrom_ChromatogramType;
            // With validation off, a ChromType outside the later-narrowed choices is kept rather
            // than rejected.
            if (!m_doValueChoiceValidation)
          		epChromType.RestrictValueToChoices = false;
	
			// The value given to the constructor is overwritten straight away by the static
			// feature flag.
			BoolParameter bpIntegrate = new BoolParameter(false);
			SetParameter(PSetExtractChrom.KeyIntegrate, bpIntegrate);
			bpIntegrate = this.GetParameter(PSetExtractChrom.KeyIntegrate) as BoolParameter;
			bpIntegrate.Value = s_isBioConfirmOrQual;
			bpIntegrate.DefaultValue = s_isBioConfirmOrQual;
			bpIntegrate.DisplayName = Resources.PSetExtractChrom_Integrate;


			// Validation of this parameter value depends on additional file information equiplemental
			EnumParameter<MSLevel> epMSLevel = new EnumParameter<MSLevel>();
			SetParameter(PSetExtractChrom.KeyMSLevelFilter, epMSLevel);
			epMSLevel = this.GetParameter(PSetExtractChrom.KeyMSLevelFilter) as EnumParameter<MSLevel>;
			// MSAny is the default; SetMSLevelFilter and SetMSLevelForNoFileInfo later replace it
			// with the first choice if MSAny is no longer offered.
			epMSLevel.Value = Agilent.MassSpectrometry.MSLevel.MSAny;
			epMSLevel.DefaultValue = Agilent.MassSpectrometry.MSLevel.MSAny;
			epMSLevel.DisplayName = Resources.PSetExtractChrom_MSLevel;
            if (!m_doValueChoiceValidation)
          		epMSLevel.RestrictValueToChoices = false;
	

			// Validation of this parameter value depends on additional file information equiplemental
			EnumParameter<MSScanType> epMSScanType = new EnumParameter<MSScanType>();
			SetParameter(PSetExtractChrom.KeyMSScanType, epMSScanType);
			epMSScanType = this.GetParameter(PSetExtractChrom.KeyMSScanType) as EnumParameter<MSScanType>;
			epMSScanType.Value = Agilent.MassSpectrometry.MSScanType.AllMSAndMSN;
			epMSScanType.DefaultValue = Agilent.MassSpectrometry.MSScanType.AllMSAndMSN;
			epMSScanType.DisplayName = Resources.PSetExtractChrom_MSScanType;
            if (!m_doValueChoiceValidation)
          		epMSScanType.RestrictValueToChoices = false;
	
			
			// Validation of this parameter value depends on additional file information equiplemental
			EnumParameter<IonPolarity> epIonPolarity = new EnumParameter<IonPolarity>();
			SetParameter(PSetExtractChrom.KeyIonPolarity, epIonPolarity);
			epIonPolarity = this.GetParameter(PSetExtractChrom.KeyIonPolarity) as EnumParameter<IonPolarity>;
			epIonPolarity.Value = Agilent.MassSpectrometry.IonPolarity.Mixed;
			epIonPolarity.DefaultValue = Agilent.MassSpectrometry.IonPolarity.Mixed;
			epIonPolarity.DisplayName = Resources.PSetExtractChrom_IonPolarity;
            if (!m_doValueChoiceValidation)
          		epIonPolarity.RestrictValueToChoices = false;
	
			// Validation of this parameter value depends on additional file information equiplemental
			RangeCollectionParameter rcpMzOfInterest = new RangeCollectionParameter();
			rcpMzOfInterest.ConversionSupport = ConversionSupport.ConvertForward;
			SetParameter(PSetExtractChrom.KeyMzOfInterestFilter, rcpMzOfInterest);
			rcpMzOfInterest = this.GetParameter(PSetExtractChrom.KeyMzOfInterestFilter) as RangeCollectionParameter;

			// Both halves of the limit pass 0 and 0 with LimitType.Unbounded as the second type,
			// the same pattern the scan-range limit uses with both types Unbounded.
			DoubleParameterLimit MzLowerLimitOfInterest = new DoubleParameterLimit(0, 0, LimitType.Range, LimitType.Unbounded);
			DoubleParameterLimit MzUpperLimitOfInterest = new DoubleParameterLimit(0, 0, LimitType.Range, LimitType.Unbounded);
			RangeCollectionParameterLimit rclMzOfInterest = new RangeCollectionParameterLimit(MzLowerLimitOfInterest, MzUpperLimitOfInterest);
			rcpMzOfInterest.SetLimits(rclMzOfInterest);

			rcpMzOfInterest.DisplayName = Resources.PSetExtractChrom_MzOfInterest;
			// Gives the value collection atomic mass units, double values and one decimal digit;
			// the next line copies these onto the default collection so value and default display
			// alike.
			SetAppropriateDataUnitAndType(rcpMzOfInterest.Value);
			SetUnitAndPrecision(rcpMzOfInterest.DefaultValue, rcpMzOfInterest.Value);

			// Validation of this parameter value depeinds on ChromatogrType, MSLevelFilter, MSScanTypeFilter, IonPolarityFilter parameter setting
			RangeParameter repScanSegNum = new RangeParameter();
			repScanSegNum.Value.DataValueType = DataValueType.LongInteger;
			repScanSegNum.Value.DataUnit = DataUnit.Unknown;
			repScanSegNum.Value.PrecisionType = DisplayPrecisionType.DecimalDigits;
			repScanSegNum.Value.PrecisionDigits = 0;
			repScanSegNum.ConversionSupport = ConversionSupport.None;
			repScanSegNum.DisplayName = Resources.PSetExtractChrom_ScanSegmentNumber;
			SetParameter(PSetExtractChrom.KeyScanSegmentNumber, repScanSegNum);

			// Validation of this parameter value depeinds on ChromatogrType, MSLevelFilter, MSScanTypeFilter, IonPolarityFilter parameter setting
			RangeCollectionParameter rcpIncludeMassRanges = new RangeCollectionParameter();
			rcpIncludeMassRanges.ConversionSupport = ConversionSupport.ConvertForward;
			SetParameter(PSetExtractChrom.KeyIncludeMassRange, rcpIncludeMassRanges);
			rcpIncludeMassRanges = this.GetParameter(PSetExtractChrom.KeyIncludeMassRange) as RangeCollectionParameter;

			MzLowerLimitOfInterest = new DoubleParameterLimit(0, 0, LimitType.Range, LimitType.Unbounded);
			MzUpperLimitOfInterest = new DoubleParameterLimit(0, 0, LimitType.Range, LimitType.Unbounded);
			rclMzOfInterest = new RangeCollectionParameterLimit(MzLowerLimitOfInterest, MzUpperLimitOfInterest);
			rcpIncludeMassRanges.SetLimits(rclMzOfInterest);

			rcpIncludeMassRanges.DisplayName = Resources.PSetExtractChrom_IncludeMassRanges;
			// Stays off until a chromatogram type that extracts by mass ranges is chosen.
			rcpIncludeMassRanges.Applicable = false;

			SetAppropriateDataUnitAndType(rcpIncludeMassRanges.Value);
			SetUnitAndPrecision(rcpIncludeMassRanges.DefaultValue, rcpIncludeMassRanges.Value);

			// Starts not applicable; the ChromatogramType setter enables it for TIC, BPC and
			// neutral loss, where GetChromName passes it as the merge flag that joins ranges with
			// a plus sign.
			BoolParameter bpSingleChromatogram = new BoolParameter(false);
			SetParameter(PSetExtractChrom.KeySingleChromatogram, bpSingleChromatogram);
			bpSingleChromatogram = this.GetParameter(PSetExtractChrom.KeySingleChromatogram) as BoolParameter;
			bpSingleChromatogram.Value = false;
			bpSingleChromatogram.Applicable = false;
			bpSingleChromatogram.DefaultValue = false;
			bpSingleChromatogram.DisplayName = Resources.PSetExtractChrom_SingleChromatogram;

			// Starts applicable and on. The ChromatogramType setter turns applicability off for
			// non-MS and SIM types, and GetChromName adds the cycle-summed suffix only when both
			// Applicable and Value are true.
			BoolParameter bpDoCycleSum = new BoolParameter(true);
			SetParameter(PSetExtractChrom.KeyDoCycleSum, bpDoCycleSum);
			bpDoCycleSum = this.GetParameter(PSetExtractChrom.KeyDoCycleSum) as BoolParameter;
			bpDoCycleSum.DisplayName = Resources.PSetExtractChrom_DoCycleSum;
			bpDoCycleSum.Value = true;
			bpDoCycleSum.Applicable = true;
			bpDoCycleSum.DefaultValue = true;

			// The same range object is handed to the constructor and later assigned as both
			// default and value. The limit halves are built from 0 and 600, and the
			// FragmentorVoltage setter accepts only MinMaxRange values.
			IRange rgFragmentorVoltage = new MinMaxRange();
			rgFragmentorVoltage.DataValueType = DataValueType.Voltage;
			rgFragmentorVoltage.DataUnit = DataUnit.Volt;
			rgFragmentorVoltage.PrecisionType = DisplayPrecisionType.DecimalDigits;
			rgFragmentorVoltage.PrecisionDigits = 1;
			RangeParameter repFragmentorVoltage = new RangeParameter(rgFragmentorVoltage, rgFragmentorVoltage);
			repFragmentorVoltage.ConversionSupport = ConversionSupport.None;
			SetParameter(PSetExtractChrom.KeyFragmentorVoltage, repFragmentorVoltage);
			repFragmentorVoltage = this.GetParameter(PSetExtractChrom.KeyFragmentorVoltage) as RangeParameter;
			DoubleParameterLimit FragmentorVoltageLowerLimit = new DoubleParameterLimit(0, 600, LimitType.Range, LimitType.Limited);
			DoubleParameterLimit FragmentorVoltageUpperLimit = new DoubleParameterLimit(0, 600, LimitType.Range, LimitType.Limited);
			RangeParameterLimit FragmentorVoltageLimit = new RangeParameterLimit(FragmentorVoltageLowerLimit, FragmentorVoltageUpperLimit);
			repFragmentorVoltage.DefaultValue = rgFragmentorVoltage;
			repFragmentorVoltage.Value = rgFragmentorVoltage;
			repFragmentorVoltage.SetLimits(FragmentorVoltageLimit);
			repFragmentorVoltage.DisplayName = Resources.PSetExtractChrom_FragmentorVoltage;

			// MS/MS Entry
			// Validation of this parameter value depeinds on DeviceRelation, MeasuementSegmentRelation parameter setting
			EnumParameter<IonizationMode> epIonizationMode = new EnumParameter<IonizationMode>();
			SetParameter(PSetExtractChrom.KeyIonizationMode, epIonizationMode);
			epIonizationMode = this.GetParameter(PSetExtractChrom.KeyIonizationMode) as EnumParameter<IonizationMode>;
			epIonizationMode.Value = IonizationMode.Undefined;
			epIonizationMode.DefaultValue = IonizationMode.Undefined;
			epIonizationMode.DisplayName = Resources.PSetExtractChrom_IonizationMode;
            if(!m_doValueChoiceValidation)
				epIonizationMode.RestrictValueToChoices = false;
	
			// Same layout as fragmentor voltage, with limit halves built from -500 and 500.
			IRange rgCollisionEnergy = new MinMaxRange();
			rgCollisionEnergy.DataValueType = DataValueType.Voltage;
			rgCollisionEnergy.DataUnit = DataUnit.Volt;
			rgCollisionEnergy.PrecisionType = DisplayPrecisionType.DecimalDigits;
			rgCollisionEnergy.PrecisionDigits = 1;
			RangeParameter repCollisionEnergy = new RangeParameter(rgCollisionEnergy, rgCollisionEnergy);
			repCollisionEnergy.ConversionSupport = ConversionSupport.None;
			SetParameter(PSetExtractChrom.KeyCollisionEnergy, repCollisionEnergy);
			repCollisionEnergy = this.GetParameter(PSetExtractChrom.KeyCollisionEnergy) as RangeParameter;
			DoubleParameterLimit CollisionEnergyLowerLimit = new DoubleParameterLimit(-500, 500, LimitType.Range, LimitType.Limited);
			DoubleParameterLimit CollisionEnergyUpperLimit = new DoubleParameterLimit(-500, 500, LimitType.Range, LimitType.Limited);
			RangeParameterLimit CollisionEnergyLimit = new RangeParameterLimit(CollisionEnergyLowerLimit, CollisionEnergyUpperLimit);
			repCollisionEnergy.DefaultValue = rgCollisionEnergy;
			repCollisionEnergy.Value = rgCollisionEnergy;
			repCollisionEnergy.SetLimits(CollisionEnergyLimit);
			repCollisionEnergy.DisplayName = Resources.PSetExtractChrom_CollisionEnergy;

			// The expansion mode decides which range type SetIncludeMassRanges builds and which
			// type UpdateMassesOnExpansionModeChange converts existing ranges to.
			EnumParameter<SingleMzExpansionMode> epSingleMzExpansionMode = new EnumParameter<SingleMzExpansionMode>();
			SetParameter(PSetExtractChrom.KeySingleMzExpansionMode, epSingleMzExpansionMode);
			epSingleMzExpansionMode = this.GetParameter(PSetExtractChrom.KeySingleMzExpansionMode) as EnumParameter<SingleMzExpansionMode>;
			epSingleMzExpansionMode.DisplayName = Resources.PSetExtractChrom_SingleMzExpansionMode;
			epSingleMzExpansionMode.Value = Agilent.MassSpectrometry.DataAnalysis.SingleMzExpansionMode.AbsoluteMz;
			epSingleMzExpansionMode.DefaultValue = Agilent.MassSpectrometry.DataAnalysis.SingleMzExpansionMode.AbsoluteMz;
            if (!m_doValueChoiceValidation)
				epSingleMzExpansionMode.RestrictValueToChoices = false;
           
		
			// Half-width in atomic mass units. Range builders double it: with 0.5, m/z 300 becomes
			// CenterWidthRange(300, 1.0).
			DoubleParameter dpSingleMzWidth = new DoubleParameter(0.5, 0.5, DataValueType.Double, DataUnit.AtomicMassUnit, DisplayPrecisionType.DecimalDigits, 1);
			dpSingleMzWidth.ConversionSupport = ConversionSupport.ConvertForward;
			SetParameter(PSetExtractChrom.KeySingleMzWidth, dpSingleMzWidth);
			dpSingleMzWidth = this.GetParameter(PSetExtractChrom.KeySingleMzWidth) as DoubleParameter;
			DoubleParameterLimit AbsEntryLimit = new DoubleParameterLimit(0, 0, LimitType.Range, LimitType.Unbounded);
			dpSingleMzWidth.SetLimits(AbsEntryLimit);
			dpSingleMzWidth.DisplayName = Resources.PSetExtractChrom_SingleMzWidth;

			// Half-width in ppm, also doubled when used: 100 becomes a width argument of 200. Its
			// limit is built from 1 and 1000 with LimitType.Limited.
			DoubleParameter dpSinglePpmWidth = new DoubleParameter(100, 100, DataValueType.LongInteger, DataUnit.Unknown, DisplayPrecisionType.DecimalDigits, 1);
			dpSinglePpmWidth.ConversionSupport = ConversionSupport.None;
			SetParameter(PSetExtractChrom.KeySinglePpmWidth, dpSinglePpmWidth);
			dpSinglePpmWidth = this.GetParameter(PSetExtractChrom.KeySinglePpmWidth) as DoubleParameter;
			dpSinglePpmWidth.DisplayName = Resources.PSetExtractChrom_SinglePpmWidth;
			AbsEntryLimit = new DoubleParameterLimit(1, 1000, LimitType.Range, LimitType.Limited);
			dpSinglePpmWidth.SetLimits(AbsEntryLimit);

            // Lower-side offset for asymmetric ranges, passed to AsymmetricRange unchanged (not
            // doubled); limit built from 0 and 10.
            DoubleParameter dpAsymmetricMzWidthLow = new DoubleParameter(0.3, 0.3, DataValueType.Double, DataUnit.AtomicMassUnit, DisplayPrecisionType.DecimalDigits, 1);
            dpAsymmetricMzWidthLow.ConversionSupport = ConversionSupport.ConvertForward;
            SetParameter(PSetExtractChrom.KeyAsymmetricMzWidthLow, dpAsymmetricMzWidthLow);
            dpAsymmetricMzWidthLow = this.GetParameter(PSetExtractChrom.KeyAsymmetricMzWidthLow) as DoubleParameter;
            dpAsymmetricMzWidthLow.DisplayName = Resources.PSetExtractChrom_AsymmetricMzWidthLow;
            AbsEntryLimit = new DoubleParameterLimit(0, 10, LimitType.Range, LimitType.Limited);
            dpAsymmetricMzWidthLow.SetLimits(AbsEntryLimit);

            // Upper-side offset, the partner of the lower one; the defaults 0.3 and 0.7 give a
            // window that is wider above the center than below it.
            DoubleParameter dpAsymmetricMzWidthHigh = new DoubleParameter(0.7, 0.7, DataValueType.Double, DataUnit.AtomicMassUnit, DisplayPrecisionType.DecimalDigits, 1);
            dpAsymmetricMzWidthHigh.ConversionSupport = ConversionSupport.ConvertForward;
            SetParameter(PSetExtractChrom.KeyAsymmetricMzWidthHigh, dpAsymmetricMzWidthHigh);
            dpAsymmetricMzWidthHigh = this.GetParameter(PSetExtractChrom.KeyAsymmetricMzWidthHigh) as DoubleParameter;
            dpAsymmetricMzWidthHigh.DisplayName = Resources.PSetExtractChrom_AsymmetricMzWidthHigh;
            AbsEntryLimit = new DoubleParameterLimit(0, 10, LimitType.Range, LimitType.Limited);
            dpAsymmetricMzWidthHigh.SetLimits(AbsEntryLimit);

			// Time range in minutes with three decimal digits; both limit halves are Unbounded, so
			// any start and end are accepted.
			IRange rgMinMaxTime = new MinMaxRange();
			rgMinMaxTime.DataValueType = DataValueType.TimeFloatingPoint;
			rgMinMaxTime.DataUnit = DataUnit.Minute;
			rgMinMaxTime.PrecisionType = DisplayPrecisionType.DecimalDigits;
			rgMinMaxTime.PrecisionDigits = 3;
			RangeParameter repScanRange = new RangeParameter(rgMinMaxTime, rgMinMaxTime);
			repScanRange.ConversionSupport = ConversionSupport.ConvertForward;
			SetParameter(PSetExtractChrom.KeyScanRange, repScanRange);
			repScanRange = this.GetParameter(PSetExtractChrom.KeyScanRange) as RangeParameter;
			DoubleParameterLimit TimeLowerLimit = new DoubleParameterLimit(0.000, 0.000, LimitType.Unbounded, LimitType.Unbounded);
			DoubleParameterLimit TimeUpperLimit = new DoubleParameterLimit(0.000, 0.000, LimitType.Unbounded, LimitType.Unbounded);
			RangeParameterLimit TimeLimit = new RangeParameterLimit(TimeLowerLimit, TimeUpperLimit);
			repScanRange.DefaultValue = rgMinMaxTime;
			repScanRange.Value = rgMinMaxTime;
			repScanRange.SetLimits(TimeLimit);
			repScanRange.DisplayName = Resources.PSetExtractChrom_ScanRange;

			// When true, GetTransitionParameterStr shows the "all" label instead of "any" for an
			// unresolved MRM transition; UpdateReportableFlags never reports it.
			BoolParameter bpExtractOneChromPerScanSeg = new BoolParameter(false);
			SetParameter(PSetExtractChrom.KeyExtractOneChromPerScanSeg, bpExtractOneChromPerScanSeg);
			bpExtractOneChromPerScanSeg = this.GetParameter(PSetExtractChrom.KeyExtractOneChromPerScanSeg) as BoolParameter;
			bpExtractOneChromPerScanSeg.DisplayName = Resources.PSetExtractChrom_ExtractOneChromPerScanSeg;
			bpExtractOneChromPerScanSeg.Value = false;
			bpExtractOneChromPerScanSeg.DefaultValue = false;

			// Defaults to true and is never reportable; UpdateReportableFlags clears its flag on
			// every pass.
			BoolParameter bpYValueInCounts = new BoolParameter(true);
			SetParameter(PSetExtractChrom.KeyYValueInCounts, bpYValueInCounts);
			bpYValueInCounts = this.GetParameter(PSetExtractChrom.KeyYValueInCounts) as BoolParameter;
			bpYValueInCounts.DisplayName = Resources.PSetExtractChrom_YValueInCounts;
			bpYValueInCounts.Value = true;
			bpYValueInCounts.DefaultValue = true;

			// Default charge states 1 to 3 as whole numbers, with limit halves built from 1 and 9.
			// VGetParameter rebuilds exactly this parameter when a set lacks the key.
			IRange rgChargeStateLimit = new MinMaxRange(1.0, 3.0);
			rgChargeStateLimit.DataValueType = DataValueType.LongInteger;
			rgChargeStateLimit.DataUnit = DataUnit.Unknown;
			rgChargeStateLimit.PrecisionType = DisplayPrecisionType.DecimalDigits;
			rgChargeStateLimit.PrecisionDigits = 0;
			RangeParameter repChargeStateLimit = new RangeParameter(rgChargeStateLimit, rgChargeStateLimit);
			repChargeStateLimit.ConversionSupport = ConversionSupport.None;
			SetParameter(PSetExtractChrom.KeyChargeStateLimit, repChargeStateLimit);
			repChargeStateLimit = this.GetParameter(PSetExtractChrom.KeyChargeStateLimit) as RangeParameter;
			DoubleParameterLimit ChargeStateLimitLowerLimit = new DoubleParameterLimit(1, 9, LimitType.Range, LimitType.Limited);
			DoubleParameterLimit ChargeStateLimitUpperLimit = new DoubleParameterLimit(1, 9, LimitType.Range, LimitType.Limited);
			RangeParameterLimit ChargeStateLimit = new RangeParameterLimit(ChargeStateLimitLowerLimit, ChargeStateLimitUpperLimit);
			repChargeStateLimit.DefaultValue = rgChargeStateLimit;
			repChargeStateLimit.Value = rgChargeStateLimit;
			repChargeStateLimit.SetLimits(ChargeStateLimit);
			repChargeStateLimit.DisplayName = Resources.PSetExtractChrom_ChargeStateLimit;

			// Starts as PrimaryFromMethod. The DesiredMSStorage getter maps that value to the
			// static ChromExtractionFormat, and the parameter is never reportable.
			EnumParameter<DesiredMSStorageType> epDesiredMSStorage = new EnumParameter<DesiredMSStorageType>();
			SetParameter(PSetExtractChrom.KeyDesiredMSStorageType, epDesiredMSStorage);
			epDesiredMSStorage = this.GetParameter(PSetExtractChrom.KeyDesiredMSStorageType) as EnumParameter<DesiredMSStorageType>;
			epDesiredMSStorage.Value = DesiredMSStorageType.PrimaryFromMethod;
			epDesiredMSStorage.DefaultValue = DesiredMSStorageType.PrimaryFromMethod;
			epDesiredMSStorage.DisplayName = Resources.PSetExtractChrom_DesiredMSStorage;
            if (!m_doValueChoiceValidation)
          		epDesiredMSStorage.RestrictValueToChoices = false;
		

			// Compensation field range; limit halves are built from -1000 and 1000.
			// SetCompensationDispersionFields later enables it only when the file reports
			// compensation field values.
			IRange rgMSLockMass = new MinMaxRange();
			rgMSLockMass.DataValueType = DataValueType.Voltage;
			rgMSLockMass.DataUnit = DataUnit.MatchUnits;
			rgMSLockMass.PrecisionType = DisplayPrecisionType.DecimalDigits;
			rgMSLockMass.PrecisionDigits = 2;
			RangeParameter repCompensationField = new RangeParameter(rgMSLockMass, rgMSLockMass);
			repCompensationField.ConversionSupport = ConversionSupport.None;
			SetParameter(PSetExtractChrom.KeyCompensationField, repCompensationField);
			repCompensationField = this.GetParameter(PSetExtractChrom.KeyCompensationField) as RangeParameter;
			DoubleParameterLimit MSLockMassLowerLimit = new DoubleParameterLimit(-1000, 1000, LimitType.Range, LimitType.Limited);
			DoubleParameterLimit MSLockMassUpperLimit = new DoubleParameterLimit(-1000, 1000, LimitType.Range, LimitType.Limited);
			RangeParameterLimit MSLockMassLimit = new RangeParameterLimit(MSLockMassLowerLimit, MSLockMassUpperLimit);
			repCompensationField.DefaultValue = rgMSLockMass;
			repCompensationField.Value = rgMSLockMass;
			repCompensationField.SetLimits(MSLockMassLimit);
			repCompensationField.DisplayName = Resources.PSetExtractChrom_CompensationField;

			// Same configuration as the compensation field, gated by the file's dispersion field
			// values.
			IRange rgMSDuty = new MinMaxRange();
			rgMSDuty.DataValueType = DataValueType.Voltage;
			rgMSDuty.DataUnit = DataUnit.MatchUnits;
			rgMSDuty.PrecisionType = DisplayPrecisionType.DecimalDigits;
			rgMSDuty.PrecisionDigits = 2;
			RangeParameter repDispersionField = new RangeParameter(rgMSDuty, rgMSDuty);
			repDispersionField.ConversionSupport = ConversionSupport.None;
			SetParameter(PSetExtractChrom.KeyDispersionField, repDispersionField);
			repDispersionField = this.GetParameter(PSetExtractChrom.KeyDispersionField) as RangeParameter;
			MSLockMassLowerLimit = new DoubleParameterLimit(-1000, 1000, LimitType.Range, LimitType.Limited);
			MSLockMassUpperLimit = new DoubleParameterLimit(-1000, 1000, LimitType.Range, LimitType.Limited);
			MSLockMassLimit = new RangeParameterLimit(MSLockMassLowerLimit, MSLockMassUpperLimit);
			repDispersionField.DefaultValue = rgMSDuty;
			repDispersionField.Value = rgMSDuty;
			repDispersionField.SetLimits(MSLockMassLimit);
			repDispersionField.DisplayName = Resources.PSetExtractChrom_DispersionField;

			// Unbounded on both halves and never reportable; UpdateReportableFlags clears its flag
			// on every pass.
			IRange rgQuadEMV = new MinMaxRange();
			rgQuadEMV.DataValueType = DataValueType.Voltage;
			rgQuadEMV.DataUnit = DataUnit.MatchUnits;
			RangeParameter repQuadEMV = new RangeParameter(rgQuadEMV, rgQuadEMV);
			repQuadEMV.ConversionSupport = ConversionSupport.None;
			SetParameter(PSetExtractChrom.KeyQuadEMV, repQuadEMV);
			repQuadEMV = this.GetParameter(PSetExtractChrom.KeyQuadEMV) as RangeParameter;
			DoubleParameterLimit QuadEMVLowerLimit = new DoubleParameterLimit(0, 0, LimitType.Unbounded, LimitType.Unbounded);
			DoubleParameterLimit QuadEMVUpperLimit = new DoubleParameterLimit(0, 0, LimitType.Unbounded, LimitType.Unbounded);
			RangeParameterLimit QuadEMVLimit = new RangeParameterLimit(QuadEMVLowerLimit, QuadEMVUpperLimit);
			repQuadEMV.DefaultValue = rgQuadEMV;
			repQuadEMV.Value = rgQuadEMV;
			repQuadEMV.SetLimits(QuadEMVLimit);
			repQuadEMV.DisplayName = Resources.PSetExtractChrom_QuadEMV;

			// Whole-number factor, unbounded, never reportable.
			IRange rgQuadDetectorGain = new MinMaxRange();
			rgQuadDetectorGain.DataValueType = DataValueType.LongInteger;
			rgQuadDetectorGain.DataUnit = DataUnit.Factor;
			RangeParameter repQuadDetectorGain = new RangeParameter(rgQuadDetectorGain, rgQuadDetectorGain);
			repQuadDetectorGain.ConversionSupport = ConversionSupport.None;
			SetParameter(PSetExtractChrom.KeyQuadDetectorGain, repQuadDetectorGain);
			repQuadDetectorGain = this.GetParameter(PSetExtractChrom.KeyQuadDetectorGain) as RangeParameter;
			QuadEMVLowerLimit = new DoubleParameterLimit(0, 0, LimitType.Unbounded, LimitType.Unbounded);
			QuadEMVUpperLimit = new DoubleParameterLimit(0, 0, LimitType.Unbounded, LimitType.Unbounded);
			QuadEMVLimit = new RangeParameterLimit(QuadEMVLowerLimit, QuadEMVUpperLimit);
			repQuadDetectorGain.DefaultValue = rgQuadDetectorGain;
			repQuadDetectorGain.Value = rgQuadDetectorGain;
			repQuadDetectorGain.SetLimits(QuadEMVLimit);
			repQuadDetectorGain.DisplayName = Resources.PSetExtractChrom_QuadDetectorGain;

			#region InDaMaMethod
			// An empty DeviceName means no device: IsCurrentDevicePresent returns false for it,
			// and SetDevice then picks the first row of the device table.
			StringParameter spDeviceName = new StringParameter(string.Empty);
			SetParameter(PSetExtractChrom.KeyDeviceName, spDeviceName);
			spDeviceName = this.GetParameter(PSetExtractChrom.KeyDeviceName) as StringParameter;
			spDeviceName.DisplayName = Resources.PSetExtractChrom_DeviceName;
			spDeviceName.Value = string.Empty;
			spDeviceName.DefaultValue = string.Empty;

			// Ordinal 1 to 9. It is appended to DeviceName to build the key matched against each
			// table's "DisplayName" column, so device "Dev" with ordinal 2 is looked up as "Dev2".
			LongParameter lpOrdinalNumber = new LongParameter(1, 1, DataValueType.LongInteger, DataUnit.Unknown, DisplayPrecisionType.DecimalDigits, 0);
			lpOrdinalNumber.ConversionSupport = ConversionSupport.None;
			SetParameter(PSetExtractChrom.KeyOrdinalNumber, lpOrdinalNumber);
			lpOrdinalNumber = this.GetParameter(PSetExtractChrom.KeyOrdinalNumber) as LongParameter;
			lpOrdinalNumber.DisplayName = Resources.PSetExtractChrom_OrdinalNumber;
			LongParameterLimit OrdinalNumberLimit = new LongParameterLimit(1, 9, LimitType.Range, LimitType.Limited);
			lpOrdinalNumber.SetLimits(OrdinalNumberLimit);

			StringParameter spSignalName = new StringParameter(string.Empty);
			SetParameter(PSetExtractChrom.KeySignalName, spSignalName);
			spSignalName = this.GetParameter(PSetExtractChrom.KeySignalName) as StringParameter;
			spSignalName.DisplayName = Resources.PSetExtractChrom_SignalName;
			spSignalName.Value = string.Empty;
			spSignalName.DefaultValue = string.Empty;

			// Wavelength window in nanometers, center 250 and width 40. The first limit half is
			// built from 190 and 600, the second from 2 and 600; UpdateWavelengthLimits later
			// replaces the first half with the device's x-axis limit.
			IRange rgMMC = new CenterWidthRange(250, 40);
			rgMMC.DataValueType = DataValueType.Wavelength;
			rgMMC.DataUnit = DataUnit.Nanometer;
			rgMMC.PrecisionType = DisplayPrecisionType.DecimalDigits;
			rgMMC.PrecisionDigits = 0;
			RangeParameter repSignalWavelength = new RangeParameter(rgMMC, rgMMC);
			repSignalWavelength.ConversionSupport = ConversionSupport.None;
			SetParameter(PSetExtractChrom.KeySignalWavelength, repSignalWavelength);
			repSignalWavelength = this.GetParameter(PSetExtractChrom.KeySignalWavelength) as RangeParameter;
			repSignalWavelength.DisplayName = Resources.PSetExtractChrom_SignalWavelength;
			DoubleParameterLimit wlLower = new DoubleParameterLimit(190, 600, LimitType.Range, LimitType.Limited);
			DoubleParameterLimit wlUpper = new DoubleParameterLimit(2, 600, LimitType.Range, LimitType.Limited);
			RangeParameterLimit wlLimit = new RangeParameterLimit(wlLower, wlUpper);
			repSignalWavelength.SetLimits(wlLimit);

			BoolParameter bpUseReference = new BoolParameter(false);
			SetParameter(PSetExtractChrom.KeyUseReference, bpUseReference);
			bpUseReference = this.GetParameter(PSetExtractChrom.KeyUseReference) as BoolParameter;
			bpUseReference.DisplayName = Resources.PSetExtractChrom_UseReference;
			bpUseReference.Value = false;
			bpUseReference.DefaultValue = false;

			// A separate range object for the reference wavelength, sharing the same limit object
			// as the signal wavelength.
			rgMMC = new CenterWidthRange(250, 40);
			rgMMC.DataValueType = DataValueType.Wavelength;
			rgMMC.DataUnit = DataUnit.Nanometer;
			rgMMC.PrecisionType = DisplayPrecisionType.DecimalDigits;
			rgMMC.PrecisionDigits = 0;
			RangeParameter repReferenceWavelength = new RangeParameter(rgMMC, rgMMC);
			repReferenceWavelength.ConversionSupport = ConversionSupport.None;
			SetParameter(PSetExtractChrom.KeyReferenceWavelength, repReferenceWavelength);
			repReferenceWavelength = this.GetParameter(PSetExtractChrom.KeyReferenceWavelength) as RangeParameter;
			repReferenceWavelength.DisplayName = Resources.PSetExtractChrom_ReferenceWavelength;
			repReferenceWavelength.SetLimits(wlLimit);

			StringParameter spSignalDescription = new StringParameter(string.Empty);
			SetParameter(PSetExtractChrom.KeySignalDescription, spSignalDescription);
			spSignalDescription = this.GetParameter(PSetExtractChrom.KeySignalDescription) as StringParameter;
			spSignalDescription.DisplayName = Resources.PSetExtractChrom_SignalDecsription;
			spSignalDescription.Value = string.Empty;
			spSignalDescription.DefaultValue = string.Empty;

			// Runs after every parameter exists, because the narrowing helpers index the set by
			// key. Reportable flags are computed afterwards because narrowing can change the
			// chromatogram type and MS level they depend on.
			SetDefaultFileInformation();
			UpdateReportableFlags();
			#endregion

            base.InitializeForAppFeatureConfiguration();
        }

		/// <summary>
		/// The base constructor copies the parameters; DoConstruct is not run. Choices are
		/// re-derived from the source's file information, which does nothing beyond clearing caches
		/// when that is null. m_belongToMethod is not copied here, so the copy starts with it
		/// false.
		/// </summary>
		public PSetExtractChrom(PSetExtractChrom source): base(source)
		{
			m_doValueChoiceValidation = source.m_doValueChoiceValidation;
			SetFileInfoAndChromTypes(source.FileInformation);
			UpdateReportableFlags();
		}
		#endregion

		#region Parameter Relation Methods

		/// <summary>
		/// Copies unit, value type and precision from the collection onto one range, so a newly
		/// built range displays like the ranges already in the collection.
		/// </summary>
		private void SetUnitAndPrecisionForARange(IRange rangeToSet, RangeCollection rangeFromSet)
		{
			rangeToSet.DataUnit = rangeFromSet.DataUnit;
			rangeToSet.DataValueType = rangeFromSet.DataValueType;
			rangeToSet.PrecisionDigits = rangeFromSet.PrecisionDigits;
			rangeToSet.PrecisionType = rangeFromSet.PrecisionType;
		}

		/// <summary>
		/// Copies collection-level unit and precision onto the target collection and onto each of
		/// its elements; DoConstruct uses it to align the default collections with their value
		/// collections.
		/// </summary>
		private void SetUnitAndPrecision(RangeCollection rangeCollectionToSet, RangeCollection rangeFromSet)
		{
			rangeCollectionToSet.DataUnit = rangeFromSet.DataUnit;
			rangeCollectionToSet.DataValueType = rangeFromSet.DataValueType;
			rangeCollectionToSet.PrecisionDigits = rangeFromSet.PrecisionDigits;
			rangeCollectionToSet.PrecisionType = rangeFromSet.PrecisionType;
			for (int i = 0; i < rangeCollectionToSet.Count; i++)
			{
				rangeCollectionToSet[i].DataUnit = rangeFromSet.DataUnit;
				rangeCollectionToSet[i].DataValueType = rangeFromSet.DataValueType;
				rangeCollectionToSet[i].PrecisionDigits = rangeFromSet.PrecisionDigits;
				rangeCollectionToSet[i].PrecisionType = rangeFromSet.PrecisionType;
			}
		}


		/// <summary>
		/// Rewrites each range in place to the range type of the current expansion mode, keeping
		/// its center and using the current widths. Types are compared exactly with GetType, so
		/// ranges already of the target type keep their old widths and other range types are left
		/// untouched.
		/// </summary>
		private void UpdateMassesOnExpansionModeChange(RangeCollection rangeColl)
		{
			SingleMzExpansionMode expMode = SingleMzExpansionMode;
			double massWidth = this.SingleMzWidth;
			double ppmWidth = this.SinglePpmWidth;
            double masswidthHigh= this.AsymmetricMzWidthHigh;
            double masswidthLow = this.AsymmetricMzWidthLow;
            // AbsoluteMz: ppm and asymmetric ranges become CenterWidthRange with twice
            // SingleMzWidth, so a ppm range centered at 500 with width 0.5 becomes
            // CenterWidthRange(500, 1.0).
            if (expMode == SingleMzExpansionMode.AbsoluteMz)
			{
				//Change these masses to the currently set range
				for (int i = 0; i < rangeColl.Count; i++)
				{
					//for masses that were set based on ppm
					if (((IRange)rangeColl[i]).GetType() == typeof(CenterWidthPpmRange))
					{
						CenterWidthPpmRange r = (CenterWidthPpmRange)rangeColl[i];
						CenterWidthRange cw = new CenterWidthRange(r.Center, massWidth * 2);
						SetUnitAndPrecisionForARange(cw, rangeColl);
						rangeColl[i] = cw;
					}
					else if (((IRange)rangeColl[i]).GetType() == typeof(AsymmetricRange))
					{
						AsymmetricRange r = (AsymmetricRange)rangeColl[i];
						CenterWidthRange cw = new CenterWidthRange(r.Center, massWidth * 2);
						SetUnitAndPrecisionForARange(cw, rangeColl);
						rangeColl[i] = cw;
					}
				}
			}
			else if (expMode == SingleMzExpansionMode.Ppm)
			{
				// Ppm: absolute and asymmetric ranges become CenterWidthPpmRange with twice
				// SinglePpmWidth; at 100 ppm a range at 500 becomes CenterWidthPpmRange(500, 200).
				for (int i = 0; i < rangeColl.Count; i++)
				{
					//for masses that were set based on mz
					if (((IRange)rangeColl[i]).GetType() == typeof(CenterWidthRange))
					{
						CenterWidthRange r = (CenterWidthRange)rangeColl[i];
						CenterWidthPpmRange cw = new CenterWidthPpmRange(r.Center, ppmWidth * 2);
						SetUnitAndPrecisionForARange(cw, rangeColl);
						rangeColl[i] = cw;
					}
					else if (((IRange)rangeColl[i]).GetType() == typeof(AsymmetricRange))
					{
						AsymmetricRange r = (AsymmetricRange)rangeColl[i];
						CenterWidthPpmRange cw = new CenterWidthPpmRange(r.Center, ppmWidth * 2);
						SetUnitAndPrecisionForARange(cw, rangeColl);
						rangeColl[i] = cw;
					}
				}
			}
            else if (expMode == SingleMzExpansionMode.AsymmetricMz)
            {
                // AsymmetricMz: absolute and ppm ranges become AsymmetricRange with the low and
                // high offsets as they are, so at the defaults a range at 500 becomes
                // AsymmetricRange(500, 0.3, 0.7).
                for (int i = 0; i < rangeColl.Count; i++)
                {
                    //for masses that were set based on mz
                    if (((IRange)rangeColl[i]).GetType() == typeof(CenterWidthRange))
                    {
                        CenterWidthRange r = (CenterWidthRange)rangeColl[i];
                        AsymmetricRange cw = new AsymmetricRange(r.Center,masswidthLow, masswidthHigh);
                        SetUnitAndPrecisionForARange(cw, rangeColl);
                        rangeColl[i] = cw;
                    }

                    else if (((IRange)rangeColl[i]).GetType() == typeof(CenterWidthPpmRange))
                    {
                        CenterWidthPpmRange r = (CenterWidthPpmRange)rangeColl[i];
                        AsymmetricRange cw = new AsymmetricRange(r.Center, masswidthLow, masswidthHigh);
                        SetUnitAndPrecisionForARange(cw, rangeColl);
                        rangeColl[i] = cw;
                    }
                }
            }

			}

        
		

		/// <summary>
		/// Joins the ranges' value strings into one label. maxValues is a budget on the character
		/// counts each range reports, with 0 meaning no budget; the unit string taken from the
		/// first range is added at the end.
		/// </summary>
		private static string GetValueString(RangeCollection rangeColl, bool mergeMasses, int maxValues, bool withUnits)
		{
			if (rangeColl.Count == 0)
				return string.Empty;

			string unitStr = string.Empty;
			IRange unitRange = null;
			StringBuilder sb = new StringBuilder();

			if (rangeColl.Count > 0 && withUnits)
			{
				unitRange = rangeColl[0];
				unitStr = BaseUtilities.GetEnumString(unitRange.DataUnit, unitRange.DataValueType, StringType.UnitsString, StringCasing.None, true);
			}

			int charCount = 0;
			for (int i = 0; i < rangeColl.Count; i++)
			{
				int numOfChars = 0;
				unitRange = rangeColl[i];
				string valueStr = unitRange.ValueString(false, out numOfChars);
				// A range is appended only while the running count plus its own count stays within
				// the budget. With a budget of 4 and ranges reporting 3 characters each, the first
				// is appended (0+3), the second would reach 6, so an ellipsis is appended and the
				// loop stops.
				if (maxValues == 0 || charCount + numOfChars <= maxValues)
				{
					// The separator depends on the running count rather than the index: merged
					// masses are joined with a plus sign, others with a comma and a space.
					if (charCount != 0)
					{
						if (mergeMasses)
							sb.AppendFormat(CultureInfo.CurrentUICulture, Resources.StringFormat0123, Resources.PlusSign, valueStr, string.Empty, string.Empty);
						else
							sb.AppendFormat(CultureInfo.CurrentUICulture, Resources.StringFormat0123, Resources.CommaSign, " ", valueStr, string.Empty);
					}
					else //i == 0
					{
						sb.AppendFormat(CultureInfo.CurrentUICulture, Resources.StringFormat0123, valueStr, string.Empty, string.Empty, String.Empty);
					}
				}
				else
				{
					sb.AppendFormat(CultureInfo.CurrentUICulture, Resources.ThreeDotSign);
					break;
				}
				charCount += numOfChars;
			}
			// If even the first range exceeds the budget, only the ellipsis is written and the
			// count stays 0, so no unit is added.
			if (charCount > 0)
			{
				if (withUnits)
					sb.AppendFormat(CultureInfo.CurrentUICulture, Resources.StringFormat0123, " ", unitStr, string.Empty, String.Empty);
			}
			return sb.ToString();

		}

		/// <summary>
		/// Returns "center of the first m/z-of-interest range, transition sign, center of the first
		/// include range". When either collection is empty or a center cannot be read, it returns
		/// the "any" label, or the "all" label when one chromatogram per scan segment is requested.
		/// </summary>
		private string GetTransitionParameterStr(RangeCollection rangeColl1, RangeCollection rangeColl2, bool extended, bool extractOneChromPerScanSeg)
		{
			string transitionStr = string.Empty;
			if (rangeColl1.IsEmpty() || rangeColl2.IsEmpty())
			{
				if (!extractOneChromPerScanSeg)
				{
					transitionStr = Resources.anySign;
				}
				else
				{
					transitionStr = Resources.allSign;
				}
			}
			else
			{
				bool success1 = false, success2 = false;
				double val1 = this.GetCenterValFromRangeColl(rangeColl1, out success1);
				double val2 = this.GetCenterValFromRangeColl(rangeColl2, out success2);

				if (success1 && success2)
					transitionStr = this.CreateTransitionStr(val1, val2, extended);
				else
				{
					if (!extractOneChromPerScanSeg)
					{
						transitionStr = Resources.anySign;
					}
					else
					{
						transitionStr = Resources.allSign;
					}
				}
			}
			return transitionStr;
		}

		/// <summary>
		/// Reads only the first range; callers must make sure the collection is not empty. success
		/// is true only for the three center-based range types, and the center is read through the
		/// interface that matches the current expansion mode; if the mode matches none of the three
		/// branches, it returns 0.0 with success still true.
		/// </summary>
		private double GetCenterValFromRangeColl(RangeCollection rangeColl, out bool success)
		{
			if (rangeColl[0].GetType() == typeof(CenterWidthRange) || rangeColl[0].GetType() == typeof(CenterWidthPpmRange) || rangeColl[0].GetType() == typeof(AsymmetricRange))
			{
				success = true;
				SingleMzExpansionMode expMode = this.SingleMzExpansionMode;
				if (expMode == SingleMzExpansionMode.AbsoluteMz)
				{
					ICenterWidthRange range = rangeColl[0] as ICenterWidthRange;
					return range.Center;
				}
				else if (expMode == SingleMzExpansionMode.Ppm)
				{
					ICenterWidthPpmRange ppmRange = rangeColl[0] as ICenterWidthPpmRange;
					return ppmRange.Center;
				}
                else if (expMode == SingleMzExpansionMode.AsymmetricMz)
                {
                    IAsymmetricRange asymRange = rangeColl[0] as IAsymmetricRange;
                    return asymRange.Center;
	    }	
				
				return 0.0;
			}
			else
			{
				success = false;
				return 0.0;
			}
		}

		/// <summary>
		/// Formats the precursor with the m/z-of-interest precision and the product with the
		/// include-range precision. extended adds three digits to each, so the default one decimal
		/// digit becomes four.
		/// </summary>
		private string CreateTransitionStr(double val1, double val2, bool extended)
		{
			string transitionStr = string.Empty;
			DisplayPrecisionType precisionType = this.MzOfInterestFilter.PrecisionType;
			long numPrecisionDigits = this.MzOfInterestFilter.PrecisionDigits;

			if (extended)
				numPrecisionDigits = numPrecisionDigits + 3;

			transitionStr = BaseUtilities.FormatDouble(val1, precisionType, numPrecisionDigits, false);
			transitionStr = transitionStr + Resources.TransitionSign;
			precisionType = this.IncludeMassRanges.PrecisionType;
			numPrecisionDigits = this.IncludeMassRanges.PrecisionDigits;

			if (extended)
				numPrecisionDigits = numPrecisionDigits + 3;

			transitionStr = transitionStr + BaseUtilities.FormatDouble(val2, precisionType, numPrecisionDigits, false);
			return transitionStr;
		}


		/// <summary>
		/// Builds the description shown for this chromatogram and stores it in m_displayName. Parts
		/// are appended in order: polarity sign, type-specific body, scan type, m/z of interest,
		/// then integrate, cycle-summed and charge-state suffixes. Description passes this
		/// instance, so ChromatogramType and pSetExtract read the same values.
		/// </summary>
		private string GetChromName(PSetExtractChrom pSetExtract)
		{
			StringBuilder displayName = new StringBuilder();
			if ((this.ChromatogramType == ChromType.MsScanXY) ||
				(this.ChromatogramType == ChromType.MsChromFromTIC) ||
				(this.ChromatogramType == ChromType.MsChromFromBPC) ||
				(this.ChromatogramType == ChromType.MrmChromFromTIC) ||
				(this.ChromatogramType == ChromType.NeutralLoss)) //Mass spec chromatograms
			{
				// decorate the display name with the polarity of the extracted chromatogram - otherwise, any two chromatograms with the same name
				// will overwrite each other in the display (this would affect only MS chromatograms)
				EnumParameter<IonPolarity> epIonPolarity = pSetExtract[PSetExtractChrom.KeyIonPolarity] as EnumParameter<IonPolarity>;

				// Only Positive and Negative add a sign; Mixed adds nothing.
				if (epIonPolarity.Value == IonPolarity.Positive)
				{
					displayName.Append(Resources.PlusSign);
				}
				else if (epIonPolarity.Value == IonPolarity.Negative)
				{
					displayName.Append(Resources.MinusSign);
				}
			}
			EnumParameter<ChromType> epChromType = pSetExtract[PSetExtractChrom.KeyChromatogramType] as EnumParameter<ChromType>;
			RangeCollectionParameter rcpIncludeMassRanges = pSetExtract[PSetExtractChrom.KeyIncludeMassRange] as RangeCollectionParameter;
			RangeCollection rcIncludeMassRanges = rcpIncludeMassRanges.Value;
			string durationOrRD = string.Empty;
			string strChromType = string.Empty;
			switch (epChromType.Value)
			{
				// A scan chromatogram shows only its type name, with no masses.
				case ChromType.MsScanXY:
					{
						strChromType = BaseUtilities.GetEnumString(ChromType.MsScanXY, DataValueType.Integer, StringType.ShortString, StringCasing.FirstUpper, true);
						displayName.Append(strChromType);
					}
					break;
				case ChromType.MsChromFromTIC:
					{
						strChromType = BaseUtilities.GetEnumString(ChromType.MsChromFromTIC, DataValueType.Integer, StringType.ShortString, StringCasing.FirstUpper, true);
						displayName.Append(strChromType);
						// Ranges are listed within a budget of four characters. SingleChromatogram
						// is the merge flag, so merged ranges are joined with a plus sign; with no
						// ranges the body ends in a lower-cased "all" in brackets.
						durationOrRD = GetValueString(rcIncludeMassRanges, this.SingleChromatogram, 4, true);
						if ((durationOrRD != null) && (durationOrRD.Length > 0))
						{
							displayName.AppendFormat(CultureInfo.CurrentUICulture, Resources.StringFormat0123, " ", Resources.OpenBracketSign, durationOrRD, Resources.CloseBracketSign);
						}
						else
						{
							displayName.AppendFormat(CultureInfo.CurrentUICulture, Resources.StringFormat0123, " ", Resources.OpenBracketSign, Resources.allSign.ToLower(CultureInfo.CurrentUICulture),
													 Resources.CloseBracketSign);
						}
					}
					break;
				case ChromType.MsChromFromBPC:
					{
						strChromType = BaseUtilities.GetEnumString(ChromType.MsChromFromBPC, DataValueType.Integer, StringType.ShortString, StringCasing.FirstUpper, true);
						displayName.Append(strChromType);
						durationOrRD = GetValueString(rcIncludeMassRanges, this.SingleChromatogram, 4, true);
						if ((durationOrRD != null) && (durationOrRD.Length > 0))
						{
							displayName.AppendFormat(CultureInfo.CurrentUICulture, Resources.StringFormat0123, " ", Resources.OpenBracketSign, durationOrRD, Resources.CloseBracketSign);
						}
						else
						{
							displayName.AppendFormat(CultureInfo.CurrentUICulture, Resources.StringFormat0123, " ", Resources.OpenBracketSign, Resources.allSign.ToLower(CultureInfo.CurrentUICulture),
													 Resources.CloseBracketSign);
						}
					}
					break;
				case ChromType.NeutralLoss:
					{
						strChromType = BaseUtilities.GetEnumString(ChromType.NeutralLoss, DataValueType.Integer, StringType.ShortString, StringCasing.FirstUpper, true);
						displayName.Append(strChromType);
						durationOrRD = GetValueString(rcIncludeMassRanges, this.SingleChromatogram, 4, true);
						if ((durationOrRD != null) && (durationOrRD.Length > 0))
						{
							displayName.AppendFormat(CultureInfo.CurrentUICulture, Resources.StringFormat0123, " ", Resources.OpenBracketSign, durationOrRD, Resources.CloseBracketSign);
						}
						else
						{
							displayName.AppendFormat(CultureInfo.CurrentUICulture, Resources.StringFormat0123, " ", Resources.OpenBracketSign, Resources.allSign.ToLower(CultureInfo.CurrentUICulture),
													 Resources.CloseBracketSign);
						}
					}
					break;
				case ChromType.MrmChromFromTIC:
					{
						strChromType = BaseUtilities.GetEnumString(ChromType.MrmChromFromTIC, DataValueType.Integer, StringType.ShortString, StringCasing.FirstUpper, true);
						displayName.Append(strChromType);
						// MRM shows the transition built from the first m/z-of-interest and
						// include ranges; when no transition can be built, the lower-cased any/all
						// label is bracketed instead.
						durationOrRD = GetTransitionParameterStr(MzOfInterestFilter, IncludeMassRanges, false, ExtractOneChromatogramPerScanSegment);
						if ((durationOrRD != Resources.allSign) && (durationOrRD != Resources.anySign))
						{
							displayName.AppendFormat(CultureInfo.CurrentUICulture, Resources.StringFormat0123, " ", Resources.OpenBracketSign, durationOrRD, Resources.CloseBracketSign);
						}
						else
						{
							if (durationOrRD == Resources.anySign)
								displayName.AppendFormat(CultureInfo.CurrentUICulture, Resources.StringFormat0123, " ", Resources.OpenBracketSign, Resources.anySign.ToLower(CultureInfo.CurrentUICulture),
														 Resources.CloseBracketSign);
							else if (durationOrRD == Resources.allSign)
								displayName.AppendFormat(CultureInfo.CurrentUICulture, Resources.StringFormat0123, " ", Resources.OpenBracketSign, Resources.allSign.ToLower(CultureInfo.CurrentUICulture),
														 Resources.CloseBracketSign);
						}
					}
					break;
				// Non-MS bodies name the device as DeviceName followed directly by the ordinal,
				// then signal name and description joined by the colon sign.
				case ChromType.DADChrom:
					{
						strChromType = BaseUtilities.GetEnumString(ChromType.DADChrom, DataValueType.Integer, StringType.ShortString, StringCasing.FirstUpper, true);
						displayName.Append(Resources.OtherChromatogram);
						displayName.Append(" " + Resources.MinusSign + " " + strChromType + " " + Resources.OpenBracketSign + DeviceName.ToString() + OrdinalNumber.ToString()
												+ " " +
											   SignalName + Resources.ColonSign + SignalDescription + Resources.CloseBracketSign);
					}
					break;
				case ChromType.VWDChrom:
					{
						strChromType = BaseUtilities.GetEnumString(ChromType.VWDChrom, DataValueType.Integer, StringType.ShortString, StringCasing.FirstUpper, true);
						displayName.Append(Resources.OtherChromatogram);
						displayName.Append(" " + Resources.MinusSign + " " + strChromType + " " + Resources.OpenBracketSign + DeviceName.ToString() +
												OrdinalNumber.ToString() + Resources.CloseBracketSign);
					}
					break;
				case ChromType.ADCChrom:
					{
						strChromType = BaseUtilities.GetEnumString(ChromType.ADCChrom, DataValueType.Integer, StringType.ShortString, StringCasing.FirstUpper, true);
						displayName.Append(Resources.OtherChromatogram);
						displayName.Append(" " + Resources.MinusSign + " " + strChromType + " " + Resources.OpenBracketSign + DeviceName.ToString() +
												OrdinalNumber.ToString() + Resources.CloseBracketSign);
					}
					break;
				// The instrument curve uses its own label and no type string, but otherwise has
				// the same device and signal part as DAD.
				case ChromType.BSChrom:
					{
						displayName.Append(Resources.InstrumentCurve);
						displayName.Append(" " + Resources.OpenBracketSign + DeviceName.ToString() + OrdinalNumber.ToString() + " " +
											   SignalName + Resources.ColonSign + SignalDescription + Resources.CloseBracketSign);
					}
					break;
				// SIMChromFromTIC and UVChrom have no case of their own and land here. They are
				// also missing from the mass spectral checks above and below, so they get no
				// polarity sign, scan type or cycle-sum suffix.
				default:
					displayName.Append(Resources.MSChromatogram);
					break;
			}
			if ((this.ChromatogramType == ChromType.MsScanXY) ||
				(this.ChromatogramType == ChromType.MsChromFromTIC) ||
				(this.ChromatogramType == ChromType.MsChromFromBPC) ||
				(this.ChromatogramType == ChromType.MrmChromFromTIC) ||
				(this.ChromatogramType == ChromType.NeutralLoss)) //Mass spec chromatograms
			{
				EnumParameter<MSScanType> epScanType = pSetExtract[PSetExtractChrom.KeyMSScanType] as EnumParameter<MSScanType>;
				string scanType = string.Empty;
				// Maps each scan type to its label; a value without a case leaves the label empty.
				switch (epScanType.Value)
				{
					case MSScanType.AllMSAndMSN:
						{
							scanType = Resources.MSScanType_All;
						}
						break;
					case MSScanType.AllMSN:
						{
							scanType = Resources.MSScanType_AllMSN;
						}
						break;
					case MSScanType.AllMS:
						{
							scanType = Resources.MSScanType_AllMS;
						}
						break;
					case MSScanType.Scan:
						{
							scanType = Resources.MSScanType_Scan;
						}
						break;
					case MSScanType.HighResolutionScan:
						{
							scanType = Resources.MSScanType_HighResolutionScan;
						}
						break;
					case MSScanType.SelectedIon:
						{
							scanType = Resources.MSScanType_SelectedIon;
						}
						break;
					case MSScanType.MultipleReaction:
						{
							scanType = Resources.MSScanType_MultipleReaction;
						}
						break;
					case MSScanType.ProductIon:
						{
							scanType = Resources.MSScanType_ProductIon;
						}
						break;
					case MSScanType.PrecursorIon:
						{
							scanType = Resources.MSScanType_PrecursorIon;
						}
						break;
					case MSScanType.NeutralLoss:
						{
							scanType = Resources.MSScanType_NeutralLoss;
						}
						break;
					case MSScanType.NeutralGain:
						{
							scanType = Resources.MSScanType_NeutralGain;
						}
						break;
				}
				displayName.Append(scanType);

				// MRM is skipped because its transition already shows the m/z values.
				if (this.ChromatogramType != ChromType.MrmChromFromTIC)
				{
					RangeCollectionParameter rcpMzOfInterest = pSetExtract[PSetExtractChrom.KeyMzOfInterestFilter] as RangeCollectionParameter;
					RangeCollection rcMzOfInterest = rcpMzOfInterest.Value;
					string mzOfInterestStr = string.Empty;
					// The bitwise test is true for any scan type sharing a bit with AllMSN, so
					// only MS/MS scan types get the bracketed m/z-of-interest list; it is limited
					// to four characters and includes units.
					if (((int)epScanType.Value & ((int)MSScanType.AllMSN)) > 0)
					{
						mzOfInterestStr = rcMzOfInterest.ValueString(4, true);
						if ((mzOfInterestStr != null) && (mzOfInterestStr.Length > 0))
						{
							displayName.AppendFormat(CultureInfo.CurrentUICulture, Resources.StringFormat0123, " ", Resources.OpenBracketSign, mzOfInterestStr, Resources.CloseBracketSign);
						}
					}
				}
			}

			BoolParameter bpIntegrate = pSetExtract[PSetExtractChrom.KeyIntegrate] as BoolParameter;
			if (bpIntegrate.Value)
			{
				displayName.AppendFormat(CultureInfo.CurrentUICulture, Resources.StringFormat0123, " ", Resources.OpenBracketSign, Resources.Integrate, Resources.CloseBracketSign);
			}

			EnumParameter<ChromType> epChromatogramType = pSetExtract[PSetExtractChrom.KeyChromatogramType] as EnumParameter<ChromType>;
			if ((epChromatogramType.Value == ChromType.MsScanXY) ||
			(epChromatogramType.Value == ChromType.MsChromFromTIC) ||
			(epChromatogramType.Value == ChromType.MsChromFromBPC) ||
			(epChromatogramType.Value == ChromType.MrmChromFromTIC) ||
			(epChromatogramType.Value == ChromType.NeutralLoss)) //Mass spec chromatograms
			{
				BoolParameter bpDoCycleSum = pSetExtract[PSetExtractChrom.KeyDoCycleSum] as BoolParameter;
				// Both conditions are needed: the ChromatogramType setter can leave the value true
				// while making the parameter not applicable, for example for SIM.
				if (bpDoCycleSum.Applicable && bpDoCycleSum.Value)
				{
					displayName.AppendFormat(CultureInfo.CurrentUICulture, Resources.StringFormat0123, " ", Resources.OpenBracketSign, Resources.CycleSummed, Resources.CloseBracketSign);
				}
			}

			// Only neutral-loss chromatograms show their charge-state range.
			if (this.ChromatogramType == ChromType.NeutralLoss)
			{
				RangeParameter repChargeStateLimit = pSetExtract[PSetExtractChrom.KeyChargeStateLimit] as RangeParameter;
				string chargeStateStr = repChargeStateLimit.ValueString;
				displayName.AppendFormat(CultureInfo.CurrentUICulture, Resources.StringFormat0123, " ", Resources.OpenBracketSign, chargeStateStr, Resources.CloseBracketSign);
			}

            m_displayName = displayName.ToString();
			return m_displayName;
		}
        
		/// <summary>
		/// Replaces every include range with one range per m/z, built by the current expansion
		/// mode. With SingleMzWidth 0.5, m/z 400 becomes CenterWidthRange(400, 1.0); in Ppm mode at
		/// 100 ppm it becomes CenterWidthPpmRange(400, 200). An empty list leaves the collection
		/// empty.
		/// </summary>
		public void SetIncludeMassRanges(List<double> mzValues)
		{
            IncludeMassRanges.Clear();
            for (int i = 0; i < mzValues.Count; i++)
			{
				IRange range = null;
                if (SingleMzExpansionMode == SingleMzExpansionMode.AbsoluteMz)
				{
					range = new CenterWidthRange(mzValues[i], SingleMzWidth * 2);
				}
                else if (SingleMzExpansionMode == SingleMzExpansionMode.Ppm)
				{
					range = new CenterWidthPpmRange(mzValues[i], SinglePpmWidth * 2);
				}
                else if(SingleMzExpansionMode == SingleMzExpansionMode.AsymmetricMz)
                {
                    range=new AsymmetricRange(mzValues[i],AsymmetricMzWidthLow,AsymmetricMzWidthHigh);
                }

				// Each new range takes the collection's unit and precision before it is added.
				SetUnitAndPrecisionForARange(range, IncludeMassRanges);
                IncludeMassRanges.Add(range);
			}
		}

		/// <summary>
		/// In Ppm mode only, replaces each CenterWidthPctRange with a CenterWidthPpmRange of the
		/// same center, using WidthPct as the width argument; other ranges are cloned. The
		/// collection is assigned back only if at least one range was replaced, and that assignment
		/// also runs UpdateMassesOnExpansionModeChange.
		/// </summary>
		public void UpdateIncludeMassRanges()
		{
			if (SingleMzExpansionMode == SingleMzExpansionMode.Ppm)
			{
				bool includeMassRangesUpdated = false;
				RangeCollection rangeColl = new RangeCollection();
                RangeCollection m_includeMassRanges = IncludeMassRanges;
				rangeColl.DataUnit = m_includeMassRanges.DataUnit;
				rangeColl.DataValueType = m_includeMassRanges.DataValueType;
				rangeColl.PrecisionDigits = m_includeMassRanges.PrecisionDigits;
				rangeColl.PrecisionType = m_includeMassRanges.PrecisionType;
				if (m_includeMassRanges != null && m_includeMassRanges.Count > 0)
				{
					foreach (IRange range in m_includeMassRanges)
					{
						IRange newRange = null;
						CenterWidthPctRange centerPctRange = range as CenterWidthPctRange;
						if (centerPctRange != null)
						{
							newRange = new CenterWidthPpmRange(centerPctRange.Center, centerPctRange.WidthPct);
							newRange.DataUnit = m_includeMassRanges.DataUnit;
							newRange.DataValueType = m_includeMassRanges.DataValueType;
							newRange.PrecisionDigits = m_includeMassRanges.PrecisionDigits;
							newRange.PrecisionType = m_includeMassRanges.PrecisionType;
							includeMassRangesUpdated = true;
						}
						else
						{
							newRange = range.Clone();
						}
						rangeColl.Add(newRange);
					}
				}
				if (includeMassRangesUpdated)
				{
					this.SetUnitAndPrecision(rangeColl, m_includeMassRanges);
					IncludeMassRanges = rangeColl;
				}
			}
		}


		#endregion

		#region Value Choice Methods

		#region InDaMaMethod
		/// <summary>
		/// Applies new file information and re-narrows every choice. A null argument only clears
		/// the caches and keeps the previous file information. The MS steps run in dependency
		/// order: chromatogram types, then MS level (reads the type), scan type (reads the level),
		/// polarity (reads the scan type), then the rest.
		/// </summary>
		private void SetFileInfoAndChromTypes(IBDAFileInformation fileInfo)
		{
			ClearCachedDataTables();
			if (fileInfo != null)
			{
				m_FileInformation = fileInfo;
				if (m_FileInformation != null)
				{
					if (m_FileInformation.IsMSDataPresent())
					{
						m_MSScanFileInformation = m_FileInformation.MSScanFileInformation;
						if (m_MSScanFileInformation != null)
						{
							// SetChromTypes rebuilds the chromatogram list from its MS base, which
							// is why the non-MS types are appended only afterwards.
							SetChromTypes();
							SetMSLevelFilter();
							SetMSScanType();
							SetIonPolarity();
							SetMzOfInterest();
							SetFragmentorVoltages();
							SetIonizationModes();
							SetCompensationDispersionFields();
						}
					}
					if (m_FileInformation.IsNonMSDataPresent())
					{
						// Adds the non-MS types the file has data for. If the current type is a
						// non-MS type, a device is chosen from the matching table; SetUVChromTypes
						// then prunes DAD, VWD and ADC to what that device stores.
						AppendNonMsChroms();
						if ((this.ChromatogramType == ChromType.DADChrom) ||
							(this.ChromatogramType == ChromType.VWDChrom) ||
							(this.ChromatogramType == ChromType.ADCChrom))
						{
							SetDevice(StoredDataType.CombinedDeviceData);
						}
						else if (this.ChromatogramType == ChromType.BSChrom)
						{
							SetDevice(StoredDataType.InstrumentDeviceStreamData);
						}
						SetUVChromTypes();
					}
					// Runs last so the current type is checked against the fully built list.
					UpdateCurrentChromType();
				}
			}
		}

		#endregion

		/// <summary>
		/// Fixed MS level choices used while no scan information is present; neutral loss allows
		/// only MSN. The current value is not reset here.
		/// </summary>
		private void SetMSLevelForNoFileInfo()
		{
			EnumParameter<MSLevel> epMSLevel = this[PSetExtractChrom.KeyMSLevelFilter] as EnumParameter<MSLevel>;
			epMSLevel.RestrictValueToChoices = this.m_doValueChoiceValidation;
			if (this.ChromatogramType == ChromType.NeutralLoss)
			{
                epMSLevel.ValueChoices = new MSLevel[] { MSLevel.MSN };
			}
			else
			{
				epMSLevel.ValueChoices = new MSLevel[] { MSLevel.MSAny, MSLevel.MS, MSLevel.MSN };
			}
		}

		/// <summary>
		/// Without scan information all three polarities are offered.
		/// </summary>
		private void SetIonPolarityForNoFileInfo()
		{
			EnumParameter<IonPolarity> epIonPolarty = this[PSetExtractChrom.KeyIonPolarity] as EnumParameter<IonPolarity>;
			epIonPolarty.RestrictValueToChoices = this.m_doValueChoiceValidation;
			epIonPolarty.ValueChoices = new IonPolarity[] { IonPolarity.Mixed, IonPolarity.Positive, IonPolarity.Negative };
		}

		/// <summary>
		/// Fixed scan-type choices per MS level, used without scan information; at MSN the
		/// neutral-loss chromatogram allows only product ion. Every branch makes collision energy
		/// applicable and reportable, and the current value is not reset here.
		/// </summary>
		private void SetScanTypeForNoFileInfo()
		{
			EnumParameter<MSScanType> epScanType = this[PSetExtractChrom.KeyMSScanType] as EnumParameter<MSScanType>;
			epScanType.RestrictValueToChoices = this.m_doValueChoiceValidation;
			if (this.MSLevelFilter == MSLevel.MSAny)
			{
				epScanType.ValueChoices = new MSScanType[] { MSScanType.AllMSAndMSN };
				this[PSetExtractChrom.KeyCollisionEnergy].Applicable = true;
				this[PSetExtractChrom.KeyCollisionEnergy].IsReportable = true;
			}
			else if (this.MSLevelFilter == MSLevel.MS)
			{
				epScanType.ValueChoices = new MSScanType[] { MSScanType.AllMS, MSScanType.HighResolutionScan, MSScanType.Scan, MSScanType.SelectedIon };
				this[PSetExtractChrom.KeyCollisionEnergy].Applicable = true;
				this[PSetExtractChrom.KeyCollisionEnergy].IsReportable = true;
			}
			else if (this.MSLevelFilter == MSLevel.MSN)
			{
				if (this.ChromatogramType == ChromType.NeutralLoss)
				{
					epScanType.ValueChoices = new MSScanType[] { MSScanType.ProductIon };
				}
				else
				{
					epScanType.ValueChoices = new MSScanType[] { MSScanType.AllMSN, MSScanType.MultipleReaction, MSScanType.NeutralGain, MSScanType.NeutralLoss, MSScanType.PrecursorIon, MSScanType.ProductIon };
				}
				this[PSetExtractChrom.KeyCollisionEnergy].Applicable = true;
				this[PSetExtractChrom.KeyCollisionEnergy].IsReportable = true;
			}

		}

		/// <summary>
		/// Rebuilds the chromatogram choices from a base list (UVChrom is included only under the
		/// bioconfirm feature check), then keeps MRM, SIM and neutral loss only when the file's
		/// scan types contain them. Any non-MS types appended earlier are dropped. Without scan
		/// information the base list stays whole.
		/// </summary>
		private void SetChromTypes()
		{
			EnumParameter<ChromType> epChromType = this[PSetExtractChrom.KeyChromatogramType] as EnumParameter<ChromType>;
			epChromType.RestrictValueToChoices = this.m_doValueChoiceValidation;
            epChromType.ValueChoices = AppFeatureConfig.IsBioconfirm() ? new ChromType[] { ChromType.MsScanXY, ChromType.MsChromFromBPC, ChromType.MsChromFromTIC, ChromType.SIMChromFromTIC, ChromType.MrmChromFromTIC, ChromType.NeutralLoss, ChromType.UVChrom } : new ChromType[] { ChromType.MsScanXY, ChromType.MsChromFromBPC, ChromType.MsChromFromTIC, ChromType.SIMChromFromTIC, ChromType.MrmChromFromTIC, ChromType.NeutralLoss };
			if (m_MSScanFileInformation != null)
			{
				MSScanType availableScanTypes = m_MSScanFileInformation.ScanTypes;
				// The test (flag & available) == flag holds only when every bit of the flag is set
				// in the available scan types.
				if (((int)MSScanType.MultipleReaction & (int)availableScanTypes) == (int)MSScanType.MultipleReaction)
				{
					this.UpdateMRMChromType(true);
				}
				else
				{
					this.UpdateMRMChromType(false);
				}
				if (((int)MSScanType.SelectedIon & (int)availableScanTypes) == (int)MSScanType.SelectedIon)
				{
					this.UpdateSIMChromType(true);
				}
				else
				{
					this.UpdateSIMChromType(false);
				}

				// Neutral loss also needs the scan information to report a quadrupole device, not
				// just product-ion scans.
				if (((int)MSScanType.ProductIon & (int)availableScanTypes) == (int)MSScanType.ProductIon &&
					m_MSScanFileInformation.DeviceType == Agilent.MassSpectrometry.DataAnalysis.DeviceType.Quadrupole)
				{
					this.UpdateNeutralLossChromType(true);
				}
				else
				{
					this.UpdateNeutralLossChromType(false);
				}

			}
		}

		/// <summary>
		/// Moves the chromatogram type to the first choice when it is missing from the current
		/// choices. Method parameter sets skip this so a type stored in a method survives a file
		/// that lacks it.
		/// </summary>
		private void UpdateCurrentChromType()
		{
			if (this.IsMethodPset)// No need to go through further setting
			{
				return;
			}
			EnumParameter<ChromType> epChromType = this[PSetExtractChrom.KeyChromatogramType] as EnumParameter<ChromType>;
			ChromType[] chromTypeChoices = epChromType.ValueChoices;
			bool doesPresent = false;
			for (int i = 0; i < chromTypeChoices.Length; i++)
			{
				if (this.ChromatogramType == chromTypeChoices[i])
				{
					doesPresent = true;
					break;
				}
			}
			if (!doesPresent)
			{
				this.ChromatogramType = chromTypeChoices[0];
			}
		}

		/// <summary>
		/// Builds MS level choices from the file. MRM and neutral loss allow only MSN and SIM only
		/// MS; other types start with MSAny, add MS when any full-scan, high-resolution or SIM
		/// scans exist, and add MSN when any MS/MS scan type exists. A file with Scan and
		/// ProductIon gives [MSAny, MS, MSN]; with only Scan, [MSAny, MS].
		/// </summary>
		private void SetMSLevelFilter()
		{
			MSLevel[] dummy_choices = new MSLevel[3];
			MSScanType availableScanTypes = m_MSScanFileInformation.ScanTypes;
			int dummy_index = 0;
			if (this.ChromatogramType == ChromType.MrmChromFromTIC)
			{
				dummy_choices[dummy_index++] = MSLevel.MSN;
			}
			else if (this.ChromatogramType == ChromType.NeutralLoss)
			{
				dummy_choices[dummy_index++] = MSLevel.MSN;
			}
			else if (this.ChromatogramType == ChromType.SIMChromFromTIC)
			{
				dummy_choices[dummy_index++] = MSLevel.MS;
			}
			else
			{
				dummy_choices[dummy_index++] = MSLevel.MSAny;
				if ((((int)MSScanType.Scan & (int)availableScanTypes) == (int)MSScanType.Scan) ||
					((((int)MSScanType.HighResolutionScan & (int)availableScanTypes) == (int)MSScanType.HighResolutionScan)) ||
					((((int)MSScanType.SelectedIon & (int)availableScanTypes) == (int)MSScanType.SelectedIon)))
				{
					dummy_choices[dummy_index++] = MSLevel.MS;
				}
				if ((((int)MSScanType.ProductIon & (int)availableScanTypes) == (int)MSScanType.ProductIon) ||
					(((int)MSScanType.PrecursorIon & (int)availableScanTypes) == (int)MSScanType.PrecursorIon) ||
					(((int)MSScanType.NeutralLoss & (int)availableScanTypes) == (int)MSScanType.NeutralLoss) ||
					(((int)MSScanType.NeutralGain & (int)availableScanTypes) == (int)MSScanType.NeutralGain) ||
					(((int)MSScanType.MultipleReaction & (int)availableScanTypes) == (int)MSScanType.MultipleReaction))
				{
					dummy_choices[dummy_index++] = MSLevel.MSN;
				}
			}

			// Copies the filled part of the three-slot buffer into an array of exact length.
			MSLevel[] choices = new MSLevel[dummy_index];
			for (int i = 0; i < dummy_index; i++)
				choices[i] = dummy_choices[i];

			EnumParameter<MSLevel> epMSLevel = this[PSetExtractChrom.KeyMSLevelFilter] as EnumParameter<MSLevel>;
			epMSLevel.RestrictValueToChoices = this.m_doValueChoiceValidation;
			epMSLevel.ValueChoices = choices;
			bool choicesContainValue = false;
			for (int i = 0; i < choices.Length; i++)
			{
				if (this.MSLevelFilter == choices[i])
				{
					choicesContainValue = true;
					break;
				}
			}
			// Assigning through the MSLevelFilter property also re-narrows scan types and polarity
			// and fires that property's change event.
			if (!choicesContainValue)
				this.MSLevelFilter = choices[0];
		}

		/// <summary>
		/// Adds MRM to the choices when flag is true and removes it when false; an added type goes
		/// to the end of the list.
		/// </summary>
		private void UpdateMRMChromType(bool flag)
		{
			List<ChromType> validChromType = new List<ChromType>();
			EnumParameter<ChromType> epChromType = this[PSetExtractChrom.KeyChromatogramType] as EnumParameter<ChromType>;
			for (int i = 0; i < epChromType.ValueChoices.Length; i++)
			{
				validChromType.Add(epChromType.ValueChoices[i]);
			}
			if ((!validChromType.Contains(ChromType.MrmChromFromTIC)) && (flag != false))
			{
				validChromType.Add(ChromType.MrmChromFromTIC);
			}
			else if (validChromType.Contains(ChromType.MrmChromFromTIC) && (!flag))
			{
				validChromType.Remove(ChromType.MrmChromFromTIC);
			}
			epChromType.ValueChoices = validChromType.ToArray();
		}

		/// <summary>
		/// Same add-or-remove pattern for SIM.
		/// </summary>
		private void UpdateSIMChromType(bool flag)
		{
			List<ChromType> validChromType = new List<ChromType>();
			EnumParameter<ChromType> epChromType = this[PSetExtractChrom.KeyChromatogramType] as EnumParameter<ChromType>;
			for (int i = 0; i < epChromType.ValueChoices.Length; i++)
			{
				validChromType.Add(epChromType.ValueChoices[i]);
			}
			if ((!validChromType.Contains(ChromType.SIMChromFromTIC)) && (flag != false))
			{
				validChromType.Add(ChromType.SIMChromFromTIC);
			}
			else if (validChromType.Contains(ChromType.SIMChromFromTIC) && (!flag))
			{
				validChromType.Remove(ChromType.SIMChromFromTIC);
			}
			epChromType.ValueChoices = validChromType.ToArray();
		}

		/// <summary>
		/// Same add-or-remove pattern for neutral loss.
		/// </summary>
		private void UpdateNeutralLossChromType(bool flag)
		{
			List<ChromType> validChromType = new List<ChromType>();
			EnumParameter<ChromType> epChromType = this[PSetExtractChrom.KeyChromatogramType] as EnumParameter<ChromType>;
			for (int i = 0; i < epChromType.ValueChoices.Length; i++)
			{
				validChromType.Add(epChromType.ValueChoices[i]);
			}
			if ((!validChromType.Contains(ChromType.NeutralLoss)) && (flag != false))
			{
				validChromType.Add(ChromType.NeutralLoss);
			}
			else if (validChromType.Contains(ChromType.NeutralLoss) && (!flag))
			{
				validChromType.Remove(ChromType.NeutralLoss);
			}
			epChromType.ValueChoices = validChromType.ToArray();
		}

		/// <summary>
		/// Builds scan-type choices from the current chromatogram type and MS level. MRM, neutral
		/// loss and SIM each pin one scan type, and MSAny allows only AllMSAndMSN. At MS and MSN
		/// the file's scan types are collected, and the AllMS or AllMSN aggregate is put first only
		/// when more than one is present.
		/// </summary>
		private void SetMSScanType()
		{
			MSScanType availableScanTypes = m_MSScanFileInformation.ScanTypes;
			EnumParameter<MSScanType> epScanType = this[PSetExtractChrom.KeyMSScanType] as EnumParameter<MSScanType>;
			epScanType.RestrictValueToChoices = this.m_doValueChoiceValidation;
			if (this.ChromatogramType == ChromType.MrmChromFromTIC)
			{
				epScanType.ValueChoices = new MSScanType[] { MSScanType.MultipleReaction };
			}
			else if (this.ChromatogramType == ChromType.NeutralLoss)
			{
				epScanType.ValueChoices = new MSScanType[] { MSScanType.ProductIon };
			}
			else if (this.ChromatogramType == ChromType.SIMChromFromTIC)
			{
				epScanType.ValueChoices = new MSScanType[] { MSScanType.SelectedIon };
			}
			else if (this.MSLevelFilter == MSLevel.MSAny)
			{
				epScanType.ValueChoices = new MSScanType[] { MSScanType.AllMSAndMSN };
				this[PSetExtractChrom.KeyCollisionEnergy].Applicable = true;
				this[PSetExtractChrom.KeyCollisionEnergy].IsReportable = true;
			}
			else if (this.MSLevelFilter == MSLevel.MS)
			{
				int availableNum = 0;
				MSScanType[] possibleChoices = new MSScanType[4];
				if (((int)MSScanType.HighResolutionScan & (int)availableScanTypes) == (int)MSScanType.HighResolutionScan)
				{
					possibleChoices[availableNum++] = MSScanType.HighResolutionScan;
				}
				if (((int)MSScanType.Scan & (int)availableScanTypes) == (int)MSScanType.Scan)
				{
					possibleChoices[availableNum++] = MSScanType.Scan;
				}
				if (((int)MSScanType.SelectedIon & (int)availableScanTypes) == (int)MSScanType.SelectedIon)
				{
					possibleChoices[availableNum++] = MSScanType.SelectedIon;
				}
				MSScanType[] choices;
				// Two or more scan types get an aggregate entry in front: Scan and SelectedIon
				// give [AllMS, Scan, SelectedIon], while Scan alone gives just [Scan].
				if (availableNum > 1)
				{
					choices = new MSScanType[availableNum + 1];
					choices[0] = MSScanType.AllMS;
					for (int i = 0; i < availableNum; i++)
					{
						choices[i + 1] = possibleChoices[i];
					}
				}
				else
				{
					choices = new MSScanType[availableNum];
					for (int i = 0; i < availableNum; i++)
					{
						choices[i] = possibleChoices[i];
					}
				}
				epScanType.ValueChoices = choices;
				this[PSetExtractChrom.KeyCollisionEnergy].Applicable = true;
				this[PSetExtractChrom.KeyCollisionEnergy].IsReportable = true;
			}
			else if (this.MSLevelFilter == MSLevel.MSN)
			{
				int availableNum = 0;
				MSScanType[] possibleChoices = new MSScanType[6];
				if (((int)MSScanType.MultipleReaction & (int)availableScanTypes) == (int)MSScanType.MultipleReaction)
				{
					possibleChoices[availableNum++] = MSScanType.MultipleReaction;
				}
				if (((int)MSScanType.NeutralGain & (int)availableScanTypes) == (int)MSScanType.NeutralGain)
				{
					possibleChoices[availableNum++] = MSScanType.NeutralGain;
				}
				if (((int)MSScanType.NeutralLoss & (int)availableScanTypes) == (int)MSScanType.NeutralLoss)
				{
					possibleChoices[availableNum++] = MSScanType.NeutralLoss;
				}
				if (((int)MSScanType.PrecursorIon & (int)availableScanTypes) == (int)MSScanType.PrecursorIon)
				{
					possibleChoices[availableNum++] = MSScanType.PrecursorIon;
				}
				if (((int)MSScanType.ProductIon & (int)availableScanTypes) == (int)MSScanType.ProductIon)
				{
					possibleChoices[availableNum++] = MSScanType.ProductIon;
				}
				MSScanType[] choices;
				// Same rule at MSN: MRM and ProductIon give [AllMSN, MultipleReaction,
				// ProductIon].
				if (availableNum > 1)
				{
					choices = new MSScanType[availableNum + 1];
					choices[0] = MSScanType.AllMSN;
					for (int i = 0; i < availableNum; i++)
					{
						choices[i + 1] = possibleChoices[i];
					}
				}
				else
				{
					choices = new MSScanType[availableNum];
					for (int i = 0; i < availableNum; i++)
					{
						choices[i] = possibleChoices[i];
					}
				}
				epScanType.ValueChoices = choices;
				this[PSetExtractChrom.KeyCollisionEnergy].Applicable = true;
				this[PSetExtractChrom.KeyCollisionEnergy].IsReportable = true;
			}
			bool contains = false;
			for (int i = 0; i < epScanType.ValueChoices.Length; i++)
			{
				if (this.MSScanTypeFilter == epScanType.ValueChoices[i])
				{
					contains = true;
					break;
				}
			}
			// Assigning through the MSScanTypeFilter property also rebuilds the polarity choices
			// and fires that property's event.
			if (!contains)
				this.MSScanTypeFilter = epScanType.ValueChoices[0];
		}

		/// <summary>
		/// Neutral-loss chromatograms use a different label for the include ranges.
		/// </summary>
		private void SetIncludeMassRangesLabel()
		{
			RangeCollectionParameter rcpIncludeMassRanges = this[PSetExtractChrom.KeyIncludeMassRange] as RangeCollectionParameter;
			if (this.ChromatogramType == ChromType.NeutralLoss)
			{
				rcpIncludeMassRanges.DisplayName = Resources.PSetExtractChrom_IncludeMassRanges_1;
			}
			else
			{
				rcpIncludeMassRanges.DisplayName = Resources.PSetExtractChrom_IncludeMassRanges;
			}
		}

		/// <summary>
		/// Only ever sets flags, never clears them, so calling it for several scan types ORs their
		/// polarities; Mixed sets all three flags.
		/// </summary>
		private void SetIonPolarityFlag(IBDAMSScanTypeInformation scanInfo)
		{
			if (scanInfo.IonPolarities == IonPolarity.Positive)
			{
				m_FlagPositive = true;
			}
			else if (scanInfo.IonPolarities == IonPolarity.Negative)
			{
				m_FlagNegative = true;
			}
			else if (scanInfo.IonPolarities == IonPolarity.Mixed)
			{
				m_FlagMixed = true;
				m_FlagPositive = true;
				m_FlagNegative = true;
			}
		}

		/// <summary>
		/// Clears the flags, then merges the polarities of every scan type present in the file. The
		/// scanInfo argument is replaced inside before it is read.
		/// </summary>
		private void SetIonPolarityForAll(IBDAMSScanTypeInformation scanInfo)
		{
			MSScanType availableScanTypes = m_MSScanFileInformation.ScanTypes;
			m_FlagPositive = false;
			m_FlagNegative = false;
			m_FlagMixed = false;
			if (((int)MSScanType.Scan & (int)availableScanTypes) == (int)MSScanType.Scan)
			{
				scanInfo = m_MSScanFileInformation.GetMSScanTypeInformation(MSScanType.Scan);
				if (scanInfo != null)
				{
					this.SetIonPolarityFlag(scanInfo);
				}
			}
			if (((int)MSScanType.HighResolutionScan & (int)availableScanTypes) == (int)MSScanType.HighResolutionScan)
			{
				scanInfo = m_MSScanFileInformation.GetMSScanTypeInformation(MSScanType.HighResolutionScan);
				if (scanInfo != null)
				{
					this.SetIonPolarityFlag(scanInfo);
				}
			}
			if (((int)MSScanType.SelectedIon & (int)availableScanTypes) == (int)MSScanType.SelectedIon)
			{
				scanInfo = m_MSScanFileInformation.GetMSScanTypeInformation(MSScanType.SelectedIon);
				if (scanInfo != null)
				{
					this.SetIonPolarityFlag(scanInfo);
				}
			}
			if (((int)MSScanType.MultipleReaction & (int)availableScanTypes) == (int)MSScanType.MultipleReaction)
			{
				scanInfo = m_MSScanFileInformation.GetMSScanTypeInformation(MSScanType.MultipleReaction);
				if (scanInfo != null)
				{
					this.SetIonPolarityFlag(scanInfo);
				}
			}
			if (((int)MSScanType.NeutralGain & (int)availableScanTypes) == (int)MSScanType.NeutralGain)
			{
				scanInfo = m_MSScanFileInformation.GetMSScanTypeInformation(MSScanType.NeutralGain);
				if (scanInfo != null)
				{
					this.SetIonPolarityFlag(scanInfo);
				}
			}
			if (((int)MSScanType.NeutralLoss & (int)availableScanTypes) == (int)MSScanType.NeutralLoss)
			{
				scanInfo = m_MSScanFileInformation.GetMSScanTypeInformation(MSScanType.NeutralLoss);
				if (scanInfo != null)
				{
					this.SetIonPolarityFlag(scanInfo);
				}
			}
			if (((int)MSScanType.PrecursorIon & (int)availableScanTypes) == (int)MSScanType.PrecursorIon)
			{
				scanInfo = m_MSScanFileInformation.GetMSScanTypeInformation(MSScanType.PrecursorIon);
				if (scanInfo != null)
				{
					this.SetIonPolarityFlag(scanInfo);
				}
			}
			if (((int)MSScanType.ProductIon & (int)availableScanTypes) == (int)MSScanType.ProductIon)
			{
				scanInfo = m_MSScanFileInformation.GetMSScanTypeInformation(MSScanType.ProductIon);
				if (scanInfo != null)
				{
					this.SetIonPolarityFlag(scanInfo);
				}
			}
		}

		/// <summary>
		/// Same merge, limited to the MS1 scan types: scan, high-resolution scan and selected ion.
		/// </summary>
		private void SetIonPolarityForAllMS(IBDAMSScanTypeInformation scanInfo)
		{
			MSScanType availableScanTypes = m_MSScanFileInformation.ScanTypes;
			m_FlagPositive = false;
			m_FlagNegative = false;
			m_FlagMixed = false;
			if (((int)MSScanType.Scan & (int)availableScanTypes) == (int)MSScanType.Scan)
			{
				scanInfo = m_MSScanFileInformation.GetMSScanTypeInformation(MSScanType.Scan);
				if (scanInfo != null)
				{
					this.SetIonPolarityFlag(scanInfo);
				}
			}
			if (((int)MSScanType.HighResolutionScan & (int)availableScanTypes) == (int)MSScanType.HighResolutionScan)
			{
				scanInfo = m_MSScanFileInformation.GetMSScanTypeInformation(MSScanType.HighResolutionScan);
				if (scanInfo != null)
				{
					this.SetIonPolarityFlag(scanInfo);
				}
			}
			if (((int)MSScanType.SelectedIon & (int)availableScanTypes) == (int)MSScanType.SelectedIon)
			{
				scanInfo = m_MSScanFileInformation.GetMSScanTypeInformation(MSScanType.SelectedIon);
				if (scanInfo != null)
				{
					this.SetIonPolarityFlag(scanInfo);
				}
			}
		}

		/// <summary>
		/// Same merge, limited to the MS/MS scan types.
		/// </summary>
		private void SetIonPolarityForAllMSN(IBDAMSScanTypeInformation scanInfo)
		{
			MSScanType availableScanTypes = m_MSScanFileInformation.ScanTypes;
			m_FlagPositive = false;
			m_FlagNegative = false;
			m_FlagMixed = false;
			if (((int)MSScanType.MultipleReaction & (int)availableScanTypes) == (int)MSScanType.MultipleReaction)
			{
				scanInfo = m_MSScanFileInformation.GetMSScanTypeInformation(MSScanType.MultipleReaction);
				if (scanInfo != null)
				{
					this.SetIonPolarityFlag(scanInfo);
				}
			}
			if (((int)MSScanType.NeutralGain & (int)availableScanTypes) == (int)MSScanType.NeutralGain)
			{
				scanInfo = m_MSScanFileInformation.GetMSScanTypeInformation(MSScanType.NeutralGain);
				if (scanInfo != null)
				{
					this.SetIonPolarityFlag(scanInfo);
				}
			}
			if (((int)MSScanType.NeutralLoss & (int)availableScanTypes) == (int)MSScanType.NeutralLoss)
			{
				scanInfo = m_MSScanFileInformation.GetMSScanTypeInformation(MSScanType.NeutralLoss);
				if (scanInfo != null)
				{
					this.SetIonPolarityFlag(scanInfo);
				}
			}
			if (((int)MSScanType.PrecursorIon & (int)availableScanTypes) == (int)MSScanType.PrecursorIon)
			{
				scanInfo = m_MSScanFileInformation.GetMSScanTypeInformation(MSScanType.PrecursorIon);
				if (scanInfo != null)
				{
					this.SetIonPolarityFlag(scanInfo);
				}
			}
			if (((int)MSScanType.ProductIon & (int)availableScanTypes) == (int)MSScanType.ProductIon)
			{
				scanInfo = m_MSScanFileInformation.GetMSScanTypeInformation(MSScanType.ProductIon);
				if (scanInfo != null)
				{
					this.SetIonPolarityFlag(scanInfo);
				}
			}
		}

		/// <summary>
		/// Builds polarity choices for the current scan type. If the file has information for that
		/// exact type, Mixed offers all three and anything else offers that one polarity. The
		/// aggregate scan types merge flags across their member types, and any other scan type
		/// offers all three.
		/// </summary>
		private void SetIonPolarity()
		{
			MSScanType availableScanTypes = m_MSScanFileInformation.ScanTypes;
			EnumParameter<IonPolarity> epIonPolarity = this[PSetExtractChrom.KeyIonPolarity] as EnumParameter<IonPolarity>;
			// A file without mass spectral data makes polarity not applicable, but choices are
			// still built below.
			if (!m_MSScanFileInformation.FileHasMassSpectralData)
			{
				epIonPolarity.Applicable = false;
				epIonPolarity.IsReportable = false;
			}
			epIonPolarity.RestrictValueToChoices = this.m_doValueChoiceValidation;
			IBDAMSScanTypeInformation scanInfo = m_MSScanFileInformation.GetMSScanTypeInformation(this.MSScanTypeFilter);
			epIonPolarity.RestrictValueToChoices = this.m_doValueChoiceValidation;
			if (scanInfo != null)
			{
				if (scanInfo.IonPolarities == IonPolarity.Mixed)
				{
					epIonPolarity.ValueChoices = new IonPolarity[] { IonPolarity.Positive, IonPolarity.Negative, IonPolarity.Mixed };
				}
				else
				{
					epIonPolarity.ValueChoices = new IonPolarity[] { scanInfo.IonPolarities };
				}
			}
			else if (this.MSScanTypeFilter == MSScanType.AllMSAndMSN)
			{
				this.SetIonPolarityForAll(scanInfo);
				IonPolarity[] dummy = new IonPolarity[3];
				int availableNum = 0;
				if (m_FlagPositive)
				{
					dummy[availableNum++] = IonPolarity.Positive;
				}
				if (m_FlagNegative)
				{
					dummy[availableNum++] = IonPolarity.Negative;
				}
				if (m_FlagMixed)
				{
					dummy[availableNum++] = IonPolarity.Mixed;
				}
				IonPolarity[] choices = new IonPolarity[availableNum];
				for (int i = 0; i < availableNum; i++)
				{
					choices[i] = dummy[i];
				}
				epIonPolarity.ValueChoices = choices;
			}
			else if (this.MSScanTypeFilter == MSScanType.AllMS)
			{
				this.SetIonPolarityForAllMS(scanInfo);
				IonPolarity[] dummy = new IonPolarity[3];
				int availableNum = 0;
				if (m_FlagPositive)
				{
					dummy[availableNum++] = IonPolarity.Positive;
				}
				if (m_FlagNegative)
				{
					dummy[availableNum++] = IonPolarity.Negative;
				}
				if (m_FlagMixed)
				{
					dummy[availableNum++] = IonPolarity.Mixed;
				}
				IonPolarity[] choices = new IonPolarity[availableNum];
				for (int i = 0; i < availableNum; i++)
				{
					choices[i] = dummy[i];
				}
				epIonPolarity.ValueChoices = choices;
			}
			else if (this.MSScanTypeFilter == MSScanType.AllMSN)
			{
				this.SetIonPolarityForAllMSN(scanInfo);
				IonPolarity[] dummy = new IonPolarity[3];
				int availableNum = 0;
				if (m_FlagPositive)
				{
					dummy[availableNum++] = IonPolarity.Positive;
				}
				if (m_FlagNegative)
				{
					dummy[availableNum++] = IonPolarity.Negative;
				}
				if (m_FlagMixed)
				{
					dummy[availableNum++] = IonPolarity.Mixed;
				}
				IonPolarity[] choices = new IonPolarity[availableNum];
				for (int i = 0; i < availableNum; i++)
				{
					choices[i] = dummy[i];
				}
				epIonPolarity.ValueChoices = choices;
			}
			else
			{
				epIonPolarity.ValueChoices = new IonPolarity[] { IonPolarity.Positive, IonPolarity.Negative, IonPolarity.Mixed };
			}
			// Mixed is offered only when both Positive and Negative are available
			List<IonPolarity> listAvailableIonPolarities = new List<IonPolarity>();
			for (int i = 0; i < epIonPolarity.ValueChoices.Length; i++)
			{
				listAvailableIonPolarities.Add(epIonPolarity.ValueChoices[i]);
			}
			if (!listAvailableIonPolarities.Contains(IonPolarity.Mixed))//invalid Mixed
			{
				if (listAvailableIonPolarities.Contains(IonPolarity.Positive) && listAvailableIonPolarities.Contains(IonPolarity.Negative))
				{
					listAvailableIonPolarities.Add(IonPolarity.Mixed);
				}
			}
			else//valid Mixed
			{
				if (!listAvailableIonPolarities.Contains(IonPolarity.Positive) || !listAvailableIonPolarities.Contains(IonPolarity.Negative))
				{
					listAvailableIonPolarities.Remove(IonPolarity.Mixed);
				}
			}
			epIonPolarity.ValueChoices = listAvailableIonPolarities.ToArray();
			// To comfirm whether current IonPolarity is contained in the value_choices
			bool contains = false;
			for (int i = 0; i < epIonPolarity.ValueChoices.Length; i++)
			{
				if (this.IonPolarityFilter == epIonPolarity.ValueChoices[i])
				{
					contains = true;
					break;
				}
			}
			// The direct property assignment falls back to the first choice, which is Positive
			// whenever Positive is available.
			if (!contains)
				this.IonPolarityFilter = epIonPolarity.ValueChoices[0];
		}
		/// <summary>
		/// The m/z-of-interest filter applies only at MSN. Its label follows the scan type; the
		/// neutral-loss product-ion case is tested before the general product-ion case so it gets
		/// its own label.
		/// </summary>
		private void SetMzOfInterest()
		{
			RangeCollectionParameter rcpMzOfInterest = this[PSetExtractChrom.KeyMzOfInterestFilter] as RangeCollectionParameter;
			if (this.MSLevelFilter == MSLevel.MSN)
			{
				rcpMzOfInterest.Applicable = true;
				rcpMzOfInterest.IsReportable = true;
			}
			else
			{
				rcpMzOfInterest.Applicable = false;
				rcpMzOfInterest.IsReportable = false;
			}

			if (this.MSScanTypeFilter == MSScanType.AllMSN)
			{
				rcpMzOfInterest.DisplayName = Resources.PSetExtractChrom_MzOfInterest;
			}
			else if ((this.MSScanTypeFilter == MSScanType.ProductIon) && (this.ChromatogramType == ChromType.NeutralLoss))
			{
				rcpMzOfInterest.DisplayName = Resources.PSetExtractChrom_MzOfInterest_1;
			}
			else if ((this.MSScanTypeFilter == MSScanType.MultipleReaction) || (this.MSScanTypeFilter == MSScanType.ProductIon))
			{
				rcpMzOfInterest.DisplayName = Resources.PSetExtractChrom_MzOfInterest_2;
			}
			else if ((this.MSScanTypeFilter == MSScanType.NeutralLoss) || (this.MSScanTypeFilter == MSScanType.NeutralGain))
			{
				rcpMzOfInterest.DisplayName = Resources.PSetExtractChrom_MzOfInterest_3;
			}
			else if (this.MSScanTypeFilter == MSScanType.PrecursorIon)
			{
				rcpMzOfInterest.DisplayName = Resources.PSetExtractChrom_MzOfInterest_4;
			}
			else
			{
				rcpMzOfInterest.DisplayName = Resources.PSetExtractChrom_MzOfInterest;
			}
		}

		/// <summary>
		/// Adds the scan type's m/z values that are not yet in the list; duplicates are found by
		/// exact double equality, and first-seen order is kept.
		/// </summary>
		private void AddMzForAllMSNList(IBDAMSScanTypeInformation scanInfo)
		{
			double[] mzOfInterest = scanInfo.MzOfInterest;
			for (int i = 0; i < mzOfInterest.Length; i++)
			{
				if (!m_MzForAllMSN.Contains(mzOfInterest[i]))
				{
					m_MzForAllMSN.Add(mzOfInterest[i]);
				}
			}
		}

		/// <summary>
		/// Returns the union of m/z-of-interest values over the MS/MS scan types in a fixed order:
		/// MRM, neutral gain, neutral loss, precursor, product. MRM [200, 300] and product [300,
		/// 450] give [200, 300, 450].
		/// </summary>
		private double[] GetMzOfInterestForAllMSN()
		{
			m_MzForAllMSN = new List<double>();
			MSScanType availableScanTypes = m_MSScanFileInformation.ScanTypes;
			if (((int)MSScanType.MultipleReaction & (int)availableScanTypes) == (int)MSScanType.MultipleReaction)
			{
				IBDAMSScanTypeInformation scanInfo = m_MSScanFileInformation.GetMSScanTypeInformation(MSScanType.MultipleReaction);
				if (scanInfo != null)
				{
					this.AddMzForAllMSNList(scanInfo);
				}
			}
			if (((int)MSScanType.NeutralGain & (int)availableScanTypes) == (int)MSScanType.NeutralGain)
			{
				IBDAMSScanTypeInformation scanInfo = m_MSScanFileInformation.GetMSScanTypeInformation(MSScanType.NeutralGain);
				if (scanInfo != null)
				{
					this.AddMzForAllMSNList(scanInfo);
				}
			}
			if (((int)MSScanType.NeutralLoss & (int)availableScanTypes) == (int)MSScanType.NeutralLoss)
			{
				IBDAMSScanTypeInformation scanInfo = m_MSScanFileInformation.GetMSScanTypeInformation(MSScanType.NeutralLoss);
				if (scanInfo != null)
				{
					this.AddMzForAllMSNList(scanInfo);
				}
			}
			if (((int)MSScanType.PrecursorIon & (int)availableScanTypes) == (int)MSScanType.PrecursorIon)
			{
				IBDAMSScanTypeInformation scanInfo = m_MSScanFileInformation.GetMSScanTypeInformation(MSScanType.PrecursorIon);
				if (scanInfo != null)
				{
					this.AddMzForAllMSNList(scanInfo);
				}
			}
			if (((int)MSScanType.ProductIon & (int)availableScanTypes) == (int)MSScanType.ProductIon)
			{
				IBDAMSScanTypeInformation scanInfo = m_MSScanFileInformation.GetMSScanTypeInformation(MSScanType.ProductIon);
				if (scanInfo != null)
				{
					this.AddMzForAllMSNList(scanInfo);
				}
			}
			double[] ret = new double[m_MzForAllMSN.Count];
			m_MzForAllMSN.CopyTo(ret);
			return ret;
		}

		/// <summary>
		/// Passes through the file's MRM transitions; null without scan information.
		/// </summary>
		public IRange[] GetTransitions()
		{
			if (m_MSScanFileInformation != null)
			{
				return m_MSScanFileInformation.MRMTransitions;
			}
			return null;
		}

		public double[] GetSimIons()
		{
			if (m_MSScanFileInformation != null)
			{
				return m_MSScanFileInformation.SIMIons;
			}
			return null;
		}

		/// <summary>
		/// Suggests m/z values for the current scan type. If the file has information for that
		/// type, its list is copied; the aggregate AllMSAndMSN and AllMSN both get the MS/MS union;
		/// other types, or no scan information, return null.
		/// </summary>
		public double[] GetMzOfInterestSuggestions()
		{
			if (m_MSScanFileInformation != null)
			{
				IBDAMSScanTypeInformation scanInfo = this.m_MSScanFileInformation.GetMSScanTypeInformation(this.MSScanTypeFilter);
				if (scanInfo != null)
				{
					double[] retVal = new double[scanInfo.MzOfInterest.Length];
					for (int i = 0; i < scanInfo.MzOfInterest.Length; i++)
					{
						retVal[i] = scanInfo.MzOfInterest[i];
					}
					return retVal;
				}
				else
				{
					if (this.MSScanTypeFilter == MSScanType.AllMSAndMSN)
					{
						double[] retVal = this.GetMzOfInterestForAllMSN(); // union of the lists of all MSN scan types
						return retVal;
					}
					else if (this.MSScanTypeFilter == MSScanType.AllMSN)
					{
						double[] retVal = this.GetMzOfInterestForAllMSN();
						return retVal;
					}
					else
						return null;
				}
			}
			else
				return null;
		}

		/// <summary>
		/// Offers Undefined first, then each ionization mode whose bits are all set in the file's
		/// modes; the twelve-slot buffer holds Undefined plus the eleven modes tested. Without scan
		/// information the full list is offered.
		/// </summary>
		private void SetIonizationModes()
		{
			EnumParameter<IonizationMode> epIonizationMode = this[PSetExtractChrom.KeyIonizationMode] as EnumParameter<IonizationMode>;
			epIonizationMode.RestrictValueToChoices = this.m_doValueChoiceValidation;
			if (m_MSScanFileInformation != null)
			{
				IonizationMode availableIonModes = m_MSScanFileInformation.IonModes;
				IonizationMode[] dummy_choices = new IonizationMode[12];
				int available_num = 0;
				dummy_choices[available_num++] = IonizationMode.Undefined;
				if (((int)IonizationMode.AppCI & (int)availableIonModes) == (int)IonizationMode.AppCI)
				{
					dummy_choices[available_num++] = IonizationMode.AppCI;
				}
				if (((int)IonizationMode.Nanospray & (int)availableIonModes) == (int)IonizationMode.Nanospray)
				{
					dummy_choices[available_num++] = IonizationMode.Nanospray;
				}
				if (((int)IonizationMode.MALDI & (int)availableIonModes) == (int)IonizationMode.MALDI)
				{
					dummy_choices[available_num++] = IonizationMode.MALDI;
				}
				if (((int)IonizationMode.ESI & (int)availableIonModes) == (int)IonizationMode.ESI)
				{
					dummy_choices[available_num++] = IonizationMode.ESI;
				}
				if (((int)IonizationMode.APCI & (int)availableIonModes) == (int)IonizationMode.APCI)
				{
					dummy_choices[available_num++] = IonizationMode.APCI;
				}
				if (((int)IonizationMode.MultiMode & (int)availableIonModes) == (int)IonizationMode.MultiMode)
				{
					dummy_choices[available_num++] = IonizationMode.MultiMode;
				}
				if (((int)IonizationMode.EI & (int)availableIonModes) == (int)IonizationMode.EI)
				{
					dummy_choices[available_num++] = IonizationMode.EI;
				}
				if (((int)IonizationMode.NICI & (int)availableIonModes) == (int)IonizationMode.NICI)
				{
					dummy_choices[available_num++] = IonizationMode.NICI;
				}
				if (((int)IonizationMode.FieldIonization & (int)availableIonModes) == (int)IonizationMode.FieldIonization)
				{
					dummy_choices[available_num++] = IonizationMode.FieldIonization;
				}
				if (((int)IonizationMode.APPI & (int)availableIonModes) == (int)IonizationMode.APPI)
				{
					dummy_choices[available_num++] = IonizationMode.APPI;
				}
				if (((int)IonizationMode.Other & (int)availableIonModes) == (int)IonizationMode.Other)
				{
					dummy_choices[available_num++] = IonizationMode.Other;
				}

				IonizationMode[] choices = new IonizationMode[available_num];
				for (int i = 0; i < available_num; i++)
				{
					choices[i] = dummy_choices[i];
				}
				epIonizationMode.ValueChoices = choices;

			}
			else
			{
				epIonizationMode.ValueChoices = new IonizationMode[] { IonizationMode.Undefined, IonizationMode.Other, IonizationMode.AppCI, IonizationMode.Nanospray, IonizationMode.MALDI, IonizationMode.ESI, IonizationMode.APCI, IonizationMode.MultiMode, IonizationMode.EI, IonizationMode.NICI, IonizationMode.FieldIonization, IonizationMode.APPI };
			}

			bool isValid = false;
			for (int index = 0; index < epIonizationMode.ValueChoices.Length; index++)
			{
				if (this.IonizationMode == epIonizationMode.ValueChoices[index])
				{
					isValid = true;
					break;
				}
			}
			// Unlike the other narrowing helpers, this also moves the default to the first choice
			// (Undefined) when the current mode is not offered.
			if (!isValid)
			{
				this.IonizationMode = epIonizationMode.ValueChoices[0];
				epIonizationMode.DefaultValue = epIonizationMode.ValueChoices[0];
			}
		}

		/// <summary>
		/// Each field is applicable and reportable only when the file reports values for it;
		/// without scan information both stay enabled so they can be edited freely.
		/// </summary>
		private void SetCompensationDispersionFields()
		{
			RangeParameter repCompensationField = this[PSetExtractChrom.KeyCompensationField] as RangeParameter;
			RangeParameter repDispersionField = this[PSetExtractChrom.KeyDispersionField] as RangeParameter;
			if (m_MSScanFileInformation != null)
			{
				if (m_MSScanFileInformation.CompensationFieldValues.Count == 0)
				{
					repCompensationField.Applicable = false;
					repCompensationField.IsReportable = false;
				}
				else
				{
					repCompensationField.Applicable = true;
					repCompensationField.IsReportable = true;
				}
				if (m_MSScanFileInformation.DispersionFieldValues.Count == 0)
				{
					repDispersionField.Applicable = false;
					repDispersionField.IsReportable = false;
				}
				else
				{
					repDispersionField.Applicable = true;
					repDispersionField.IsReportable = true;
				}
			}
			else
			{
				repCompensationField.Applicable = true;
				repCompensationField.IsReportable = true;
				repDispersionField.Applicable = true;
				repDispersionField.IsReportable = true;
			}
		}

		/// <summary>
		/// Same gating as the compensation field, driven by the file's fragmentor voltages.
		/// </summary>
		private void SetFragmentorVoltages()
		{
			RangeParameter repFragmentorVoltage = this[PSetExtractChrom.KeyFragmentorVoltage] as RangeParameter;
			if (m_MSScanFileInformation != null)
			{
				if (m_MSScanFileInformation.FragmentorVoltages.Count == 0)
				{
					repFragmentorVoltage.Applicable = false;
					repFragmentorVoltage.IsReportable = false;
				}
				else
				{
					repFragmentorVoltage.Applicable = true;
					repFragmentorVoltage.IsReportable = true;
				}
			}
			else
			{
				repFragmentorVoltage.Applicable = true;
				repFragmentorVoltage.IsReportable = true;
			}
		}

		/// <summary>
		/// Pass-through accessors; each returns null while no scan information is present.
		/// </summary>
		public ICoreList<double> GetFragmentorVolages()
		{
			if (m_MSScanFileInformation != null)
			{
				return m_MSScanFileInformation.FragmentorVoltages;
			}
			return null;
		}

		public ICoreList<double> GetCollisionEnergies()
		{
			if (m_MSScanFileInformation != null)
			{
				return m_MSScanFileInformation.CollisionEnergies;
			}
			return null;
		}

		public System.Collections.Generic.IList<float> GetCompensationFieldValues()
		{
			if (m_MSScanFileInformation != null)
			{
				return m_MSScanFileInformation.CompensationFieldValues;
			}
			return null;
		}

		public System.Collections.Generic.IList<float> GetDispersionFieldValues()
		{
			if (m_MSScanFileInformation != null)
			{
				return m_MSScanFileInformation.DispersionFieldValues;
			}
			return null;
		}

		#region InDaMaMethod
		/// <summary>
		/// Adds non-MS chromatogram types for the data the file holds: DAD for chromatogram data,
		/// VWD and ADC together for UV chromatogram data, BSChrom for instrument stream data. It
		/// only adds, never removes, and reads the tables directly rather than through the caches.
		/// </summary>
		private void AppendNonMsChroms()
		{
			List<ChromType> validChroms = new List<ChromType>();
			EnumParameter<ChromType> epChromType = this[PSetExtractChrom.KeyChromatogramType] as EnumParameter<ChromType>;
			for (int i = 0; i < epChromType.ValueChoices.Length; i++)
			{
				validChroms.Add(epChromType.ValueChoices[i]);
			}

			if ((m_FileInformation != null) && (m_FileInformation.IsNonMSDataPresent()))
			{
				DataTable spectrumDevices = m_FileInformation.GetDeviceTable(StoredDataType.ChromatogramData);
				if (spectrumDevices != null)
					if (spectrumDevices.Rows.Count > 0)
						if (!validChroms.Contains(ChromType.DADChrom))
							validChroms.Add(ChromType.DADChrom);

				DataTable uvChromDevices = m_FileInformation.GetDeviceTable(StoredDataType.UvChromatogramData);
				if (uvChromDevices != null)
				{
					if (uvChromDevices.Rows.Count > 0)
					{
						if (!validChroms.Contains(ChromType.VWDChrom))
							validChroms.Add(ChromType.VWDChrom);
						if (!validChroms.Contains(ChromType.ADCChrom))
							validChroms.Add(ChromType.ADCChrom);
					}
				}
				DataTable streamDevices = m_FileInformation.GetDeviceTable(StoredDataType.InstrumentDeviceStreamData);
				if (streamDevices != null)
					if (streamDevices.Rows.Count > 0)
						if (!validChroms.Contains(ChromType.BSChrom))
							validChroms.Add(ChromType.BSChrom);
			}
			epChromType.ValueChoices = validChroms.ToArray();
			

		}
		#endregion

		#region InDaMaMethod
		/// <summary>
		/// Lists the "DisplayName" column of the cached table for the requested kind. Null is
		/// returned when there is no file, no non-MS data, another data kind, or an empty table.
		/// </summary>
		public string[] GetDeviceDisplayStrings(StoredDataType storedDataType)
		{
			if ((m_FileInformation != null) && (m_FileInformation.IsNonMSDataPresent()))
			{
				DataTable spectrumDevices = null;
				if (storedDataType == StoredDataType.CombinedDeviceData)
				{
					spectrumDevices = this.CombinedDeviceTable;

					string[] devices = null;
					if ((spectrumDevices != null) && (spectrumDevices.Rows.Count > 0))
					{
						devices = new string[spectrumDevices.Rows.Count];
						for (int i = 0; i < spectrumDevices.Rows.Count; i++)
						{
							DataRow dr = spectrumDevices.Rows[i];
							devices[i] = dr["DisplayName"].ToString();
						}
					}
					return devices;
				}
				else if (storedDataType == StoredDataType.InstrumentDeviceStreamData)
				{
					spectrumDevices = this.InstrumentDeviceTable;

					string[] devices = null;
					if ((spectrumDevices != null) && (spectrumDevices.Rows.Count > 0))
					{
						devices = new string[spectrumDevices.Rows.Count];
						for (int i = 0; i < spectrumDevices.Rows.Count; i++)
						{
							DataRow dr = spectrumDevices.Rows[i];
							devices[i] = dr["DisplayName"].ToString();
						}
					}
					return devices;
				}
			}
			return null;
		}
		#endregion

		#region InDaMaMethod
		/// <summary>
		/// True when DeviceName plus ordinal matches a "DisplayName" row in the table for the data
		/// kind; chromatogram and UV chromatogram data are both looked up in the combined table. An
		/// empty DeviceName or missing file information gives false.
		/// </summary>
		private bool IsCurrentDevicePresent(StoredDataType storedDataType)
		{
			bool retVal = false;
			if ((m_FileInformation != null) && (DeviceName != ""))
			{
				if (m_FileInformation.IsNonMSDataPresent())
				{
					DataTable devices = null;
					if ((storedDataType == StoredDataType.CombinedDeviceData) || (storedDataType == StoredDataType.ChromatogramData)
						|| (storedDataType == StoredDataType.UvChromatogramData))
					{
						devices = this.CombinedDeviceTable;
					}
					else if (storedDataType == StoredDataType.InstrumentDeviceStreamData)
					{
						devices = this.InstrumentDeviceTable;
					}
					if ((devices != null) && (devices.Rows.Count > 0))
					{
						retVal = false;
						for (int i = 0; i < devices.Rows.Count; i++)
						{
							if ((DeviceName + OrdinalNumber.ToString(CultureInfo.CurrentUICulture)) == devices.Rows[i]["DisplayName"].ToString())
							{
								retVal = true;
								break;
							}
						}
					}
					else
					{
						retVal = false;
					}
				}
				else
				{
					retVal = false;
				}
			}
			else
			{
				retVal = false;
			}
			return retVal;
		}
		#endregion

		#region InDaMaMethod
		/// <summary>
		/// Keeps the current device if it is present. Otherwise it takes the first table row: name
		/// from "Name", type and multiple-device flag from their columns, and the ordinal from the
		/// row only when a single device is present (1 otherwise). It then refreshes wavelength
		/// limits and UV chromatogram types.
		/// </summary>
		private void SetDevice(StoredDataType storedDataType)
		{
			if (!this.IsCurrentDevicePresent(storedDataType))
			{
				DataTable devices = null;
				if (storedDataType == StoredDataType.CombinedDeviceData)
				{
					devices = this.CombinedDeviceTable;
				}
				else if (storedDataType == StoredDataType.InstrumentDeviceStreamData)
				{
					devices = this.InstrumentDeviceTable;
				}
				if ((devices != null) && (devices.Rows.Count > 0))
				{
					(this[PSetExtractChrom.KeyDeviceName] as StringParameter).Value = devices.Rows[0]["Name"].ToString();
					m_deviceType = Convert.ToInt16(devices.Rows[0]["Type"], CultureInfo.CurrentUICulture);
					m_bMultipleDevicesPresent = Convert.ToBoolean(devices.Rows[0]["MultipleDevicesPresent"], CultureInfo.CurrentUICulture);
					if (!m_bMultipleDevicesPresent)
					{
						(this[PSetExtractChrom.KeyOrdinalNumber] as LongParameter).Value = Convert.ToInt64(devices.Rows[0]["OrdinalNumber"], CultureInfo.CurrentUICulture);
					}
					else
					{
						(this[PSetExtractChrom.KeyOrdinalNumber] as LongParameter).Value = 1;
					}
					this.UpdateWavelengthLimits();
					this.SetUVChromTypes();
				}
			}
		}
		#endregion

		#region InDaMaMethod
		/// <summary>
		/// Runs only when the current device is in the combined table. It adds or removes DAD, VWD
		/// and ADC depending on which data that device stores.
		/// </summary>
		private void SetUVChromTypes()
		{
			List<ChromType> validChroms = new List<ChromType>();
			EnumParameter<ChromType> epChromType = this[PSetExtractChrom.KeyChromatogramType] as EnumParameter<ChromType>;
			if ((m_FileInformation != null) && (this.IsCurrentDevicePresent(StoredDataType.CombinedDeviceData)))
			{
				for (int i = 0; i < epChromType.ValueChoices.Length; i++)
				{
					validChroms.Add(epChromType.ValueChoices[i]);
				}
				ChromType[] chromTypes = null;
				long devOrdNum = this.OrdinalNumber;
				if (m_FileInformation.IsStoredDataTypePresent(DeviceName + devOrdNum.ToString(CultureInfo.CurrentUICulture), StoredDataType.ChromatogramData))
				{
					if (!validChroms.Contains(ChromType.DADChrom))
						validChroms.Add(ChromType.DADChrom);
				}
				else
				{
					if (validChroms.Contains(ChromType.DADChrom))
						validChroms.Remove(ChromType.DADChrom);
				}
				// for VWD chromtype
				if (m_FileInformation.IsStoredDataTypePresent(DeviceName + devOrdNum.ToString(CultureInfo.CurrentUICulture), StoredDataType.UvChromatogramData))
				{
					if (!validChroms.Contains(ChromType.VWDChrom))
						validChroms.Add(ChromType.VWDChrom);
					if (!validChroms.Contains(ChromType.ADCChrom))
						validChroms.Add(ChromType.ADCChrom);
				}
				else
				{
					if (validChroms.Contains(ChromType.VWDChrom))
						validChroms.Remove(ChromType.VWDChrom);
					if (validChroms.Contains(ChromType.ADCChrom))
						validChroms.Remove(ChromType.ADCChrom);
				}
				chromTypes = new ChromType[validChroms.Count];
				chromTypes = validChroms.ToArray();
				epChromType.RestrictValueToChoices = this.m_doValueChoiceValidation;
				epChromType.ValueChoices = chromTypes;

				// The fallback is written straight to the parameter, so the ChromatogramType
				// setter's device logic and event do not run; DAD is chosen when allowed, VWD
				// otherwise.
				if (!validChroms.Contains(epChromType.Value))
				{
					if (!validChroms.Contains(ChromType.DADChrom))
						epChromType.Value = ChromType.VWDChrom;
					else
						epChromType.Value = ChromType.DADChrom;
				}

			}
		}
		#endregion

		/// <summary>
		/// Sets the no-file choices first, so the set is usable even if the device configuration
		/// cannot be loaded. It then applies the device configuration as file information. Any
		/// exception falls back to appending non-MS types and pruning UV types with whatever file
		/// information is already held.
		/// </summary>
		public void SetDefaultFileInformation()
		{
			this.SetChromTypes();
			this.SetMSLevelForNoFileInfo();
			this.SetScanTypeForNoFileInfo();
			this.SetIonPolarityForNoFileInfo();
			this.SetMzOfInterest();
			this.SetFragmentorVoltages();
			this.SetIonizationModes();
			this.SetCompensationDispersionFields();
			#region InDaMaMethod
			try
			{
				this.SetFileInfoAndChromTypes(DeviceConfigInfo.GetDeviceConfigInformation());
			}
			catch (Exception)
			{
				this.AppendNonMsChroms();
				this.SetUVChromTypes();
			}
			#endregion
		}

		#region InDaMaMethod
		public bool IsMethodPset
		{
			get
			{
				return m_belongToMethod;
			}
			set
			{
				m_belongToMethod = value;
			}
		}

		/// <summary>
		/// Returns "SignalName:SignalDescription" for each row of the current device's signal
		/// table, or null when the device is absent or the table is null.
		/// </summary>
		public string[] GetSignalNameDescription(StoredDataType storedDataType)
		{
			string[] signalNameAndDescriptions = null;
			if (m_FileInformation != null)
			{
				if ((m_FileInformation.IsNonMSDataPresent()) && (this.IsCurrentDevicePresent(storedDataType)))
				{
					DataTable streamSignals = m_FileInformation.GetSignalTable(DeviceName + OrdinalNumber.ToString(CultureInfo.CurrentUICulture), storedDataType);
					if (streamSignals != null)
					{
						signalNameAndDescriptions = new string[streamSignals.Rows.Count];
						for (int i = 0; i < streamSignals.Rows.Count; i++)
						{
							DataRow dr = streamSignals.Rows[i];
							signalNameAndDescriptions[i] = dr["SignalName"].ToString() + Resources.ColonSign + dr["SignalDescription"].ToString();
						}
					}
				}
			}
			return signalNameAndDescriptions;
		}

		/// <summary>
		/// Same lookup as GetSignalNameDescription, returning only the "SignalName" column.
		/// </summary>
		public string[] GetSignalName(StoredDataType storedDataType)
		{
			string[] signalNames = null;
			if (m_FileInformation != null)
			{
				if ((m_FileInformation.IsNonMSDataPresent()) && (this.IsCurrentDevicePresent(storedDataType)))
				{
					DataTable signalNamesAndDescs = m_FileInformation.GetSignalTable(DeviceName + OrdinalNumber.ToString(CultureInfo.CurrentUICulture), storedDataType);
					if (signalNamesAndDescs != null)
					{
						signalNames = new string[signalNamesAndDescs.Rows.Count];
						for (int i = 0; i < signalNamesAndDescs.Rows.Count; i++)
						{
							DataRow dr = signalNamesAndDescs.Rows[i];
							signalNames[i] = dr["SignalName"].ToString();
						}
					}
				}
			}
			return signalNames;
		}

		/// <summary>
		/// Same lookup, returning only the "SignalDescription" column.
		/// </summary>
		public string[] GetSignalDescription(StoredDataType storedDataType)
		{
			string[] signalDescs = null;
			if (m_FileInformation != null)
			{
				if ((m_FileInformation.IsNonMSDataPresent()) && (this.IsCurrentDevicePresent(storedDataType)))
				{
					DataTable signalNamesAndDescs = m_FileInformation.GetSignalTable(DeviceName + OrdinalNumber.ToString(CultureInfo.CurrentUICulture), storedDataType);
					if (signalNamesAndDescs != null)
					{
						signalDescs = new string[signalNamesAndDescs.Rows.Count];
						for (int i = 0; i < signalNamesAndDescs.Rows.Count; i++)
						{
							DataRow dr = signalNamesAndDescs.Rows[i];
							signalDescs[i] = dr["SignalDescription"].ToString();
						}
					}
				}
			}
			return signalDescs;
		}

		/// <summary>
		/// Reads the multiple-device flag from the row matching DeviceName plus ordinal; if no row
		/// matches, the flag keeps its previous value.
		/// </summary>
		private void SetMultipleDevicesPresent(StoredDataType storedDataType)
		{
			DataTable spectrumDevices = null;
			if (storedDataType == StoredDataType.CombinedDeviceData)
			{
				spectrumDevices = this.CombinedDeviceTable;
			}
			else if (storedDataType == StoredDataType.InstrumentDeviceStreamData)
			{
				spectrumDevices = this.InstrumentDeviceTable;
			}
			if ((spectrumDevices != null) && (spectrumDevices.Rows.Count > 0))
			{
				for (int i = 0; i < spectrumDevices.Rows.Count; i++)
				{
					if ((DeviceName + OrdinalNumber.ToString(CultureInfo.CurrentUICulture)) == spectrumDevices.Rows[i]["DisplayName"].ToString())
					{
						m_bMultipleDevicesPresent = Convert.ToBoolean(spectrumDevices.Rows[i]["MultipleDevicesPresent"], CultureInfo.CurrentUICulture);
						break;
					}
				}
			}
		}

		/// <summary>
		/// Reads the device type from the chromatogram data table rather than the combined cache;
		/// it requires m_FileInformation to be set. The type is unchanged when no row matches.
		/// </summary>
		private void SetDeviceType()
		{
			DataTable spectrumDevices = null;
			spectrumDevices = this.m_FileInformation.GetDeviceTable(StoredDataType.ChromatogramData);
			if ((spectrumDevices != null) && (spectrumDevices.Rows.Count > 0))
			{
				for (int i = 0; i < spectrumDevices.Rows.Count; i++)
				{
					if ((DeviceName + OrdinalNumber.ToString(CultureInfo.CurrentUICulture)) == spectrumDevices.Rows[i]["DisplayName"].ToString())
					{
						m_deviceType = Convert.ToInt16(spectrumDevices.Rows[i]["Type"], CultureInfo.CurrentUICulture);
						break;
					}
				}
			}
		}

		/// <summary>
		/// Looks up the given display name in the table chosen by the current chromatogram type; MS
		/// types and names with no match give false.
		/// </summary>
		public bool GetMultipleDevicesPresent(string devicenameordinalnum)
		{
			DataTable spectrumDevices = null;
			bool retVal = false;
			if ((ChromatogramType == ChromType.DADChrom) || (ChromatogramType == ChromType.VWDChrom) || (ChromatogramType == ChromType.ADCChrom))
			{
				spectrumDevices = this.CombinedDeviceTable;
			}
			else if (ChromatogramType == ChromType.BSChrom)
			{
				spectrumDevices = this.InstrumentDeviceTable;
			}
			if ((spectrumDevices != null) && (spectrumDevices.Rows.Count > 0))
			{
				for (int i = 0; i < spectrumDevices.Rows.Count; i++)
				{
					if (devicenameordinalnum == spectrumDevices.Rows[i]["DisplayName"].ToString())
					{
						retVal = Convert.ToBoolean(spectrumDevices.Rows[i]["MultipleDevicesPresent"], CultureInfo.CurrentUICulture);
						break;
					}
				}
			}
			return retVal;
		}
		#endregion

		#endregion

		/// <summary>
		/// Cloning goes through the copy constructor, so the clone re-derives its choices from the
		/// same file information.
		/// </summary>
		protected override IParameter MakeClone()
		{
			var copy = new PSetExtractChrom(this);
			return copy as IParameter;
		}

		/// <summary>
		/// Runs the base checks, then adds rules that need several parameters: TIC and neutral-loss
		/// chromatograms must have at least one include range, and an ADC signal wavelength must
		/// fall inside the device's x-axis limit. All of this happens under lock on the instance.
		/// </summary>
		public override bool Validate()
		{
			bool isValid = true;
			lock (this)
			{
				isValid = base.Validate();
				if ((this.ChromatogramType == ChromType.MsChromFromTIC) && this.IncludeMassRanges.IsEmpty())
				{
					isValid = false;
					this[PSetExtractChrom.KeyIncludeMassRange].IsValid = false;
					string strChromType = BaseUtilities.GetEnumString(ChromType.MsChromFromTIC, DataValueType.Integer, StringType.ShortString, StringCasing.FirstUpper, true);
					this[PSetExtractChrom.KeyIncludeMassRange].ValidationMessage = string.Format(CultureInfo.CurrentUICulture, Resources.Exp_EmptyMassRange, strChromType);
				}
				if ((ChromatogramType == ChromType.NeutralLoss) && this.IncludeMassRanges.IsEmpty())
				{
					isValid = false;
					string targetChromType = BaseUtilities.GetEnumString(ChromType.NeutralLoss, DataValueType.Integer, StringType.ShortString, StringCasing.FirstUpper, true);
					this[PSetExtractChrom.KeyIncludeMassRange].IsValid = false;
					this[PSetExtractChrom.KeyIncludeMassRange].ValidationMessage = string.Format(CultureInfo.CurrentUICulture, Resources.Exp_EmptyMassRange, targetChromType);
				}
				#region InDaMaMethod
				if (m_FileInformation != null && this.ChromatogramType == ChromType.ADCChrom)
				{
					try
					{
						IRange wLRange = this.m_FileInformation.GetSpectrumXAxisLimit(DeviceName + OrdinalNumber.ToString(CultureInfo.CurrentUICulture));
						if (wLRange != null)
						{
							ICenterWidthRange cw = this.SignalWavelength as CenterWidthRange;
							// With a limit of 190 to 600, a signal center of 650 fails, and the
							// message is formatted with 190 and 600.
							if (!((wLRange.Start <= cw.Center) && (wLRange.End >= cw.Center)))
							{
								isValid = false;
								this[PSetExtractChrom.KeySignalWavelength].IsValid = false;
								this[PSetExtractChrom.KeySignalWavelength].ValidationMessage = string.Format(CultureInfo.CurrentUICulture, Resources.Exp_RangeLimits, Resources.SignalWavelengthWidth, wLRange.Start, wLRange.End);
							}
							if (this.UseReference)
							{
								ICenterWidthRange cwref = this.ReferenceWavelength as CenterWidthRange;
								// The reference check compares the limit start with the reference
								// center and the limit end with the reference range's end.
								if (!((wLRange.Start <= cwref.Center) && (wLRange.End >= cwref.End)))
								{
									isValid = false;
									this[PSetExtractChrom.KeyReferenceWavelength].IsValid = false;
									this[PSetExtractChrom.KeyReferenceWavelength].ValidationMessage = string.Format(CultureInfo.CurrentUICulture, Resources.Exp_RangeLimits, Resources.ReferenceWavelengthWidth, wLRange.Start, wLRange.End);
								}
							}
						}
					}
					catch (ArgumentOutOfRangeException)
					{
					}
				}
				#endregion
			}
			// Stored on the base after the lock is released, then the reportable flags are
			// refreshed for the current state.
			base.IsValid = isValid;
			this.UpdateReportableFlags();
			return isValid;
		}

		/// <summary>
		/// Decides which parameters appear in reports from the chromatogram type, MS level,
		/// expansion mode and device name; only IsReportable is touched, not Applicable. Storage
		/// type, the two quad values, one-per-segment and counts flags are never reported.
		/// </summary>
		private void UpdateReportableFlags()
		{
			this[PSetExtractChrom.KeyChromatogramType].IsReportable = true;
			this[PSetExtractChrom.KeyIntegrate].IsReportable = true;
			this[PSetExtractChrom.KeyDesiredMSStorageType].IsReportable = false;
			this[PSetExtractChrom.KeyQuadEMV].IsReportable = false;
			this[PSetExtractChrom.KeyQuadDetectorGain].IsReportable = false;
            #region NON-MS Chromatogram flags
            // Non-MS types hide every MS parameter and show the device and signal ones; the
            // device-name checks below then hide what does not apply to that device.
            if ((ChromatogramType == ChromType.DADChrom) ||
                (ChromatogramType == ChromType.VWDChrom) ||
                (ChromatogramType == ChromType.ADCChrom) ||
                (ChromatogramType == ChromType.BSChrom))
            {
				this[PSetExtractChrom.KeyMSLevelFilter].IsReportable = false;
				this[PSetExtractChrom.KeyMSScanType].IsReportable = false;
				this[PSetExtractChrom.KeyIonPolarity].IsReportable = false;
				this[PSetExtractChrom.KeyMzOfInterestFilter].IsReportable = false;
				this[PSetExtractChrom.KeyIncludeMassRange].IsReportable = false;
				this[PSetExtractChrom.KeySingleChromatogram].IsReportable = false;
				this[PSetExtractChrom.KeyDoCycleSum].IsReportable = false;
				this[PSetExtractChrom.KeyFragmentorVoltage].IsReportable = false;
				this[PSetExtractChrom.KeyIonizationMode].IsReportable = false;
				this[PSetExtractChrom.KeyCollisionEnergy].IsReportable = false;
				this[PSetExtractChrom.KeySingleMzExpansionMode].IsReportable = false;
                this[PSetExtractChrom.KeySingleMzWidth].IsReportable = false;
                this[PSetExtractChrom.KeySinglePpmWidth].IsReportable = false;
                this[PSetExtractChrom.KeyAsymmetricMzWidthLow].IsReportable = false;
                this[PSetExtractChrom.KeyAsymmetricMzWidthHigh].IsReportable = false;
                this[PSetExtractChrom.KeyChargeStateLimit].IsReportable = false;
				this[PSetExtractChrom.KeyDeviceName].IsReportable = true;
				this[PSetExtractChrom.KeyOrdinalNumber].IsReportable = true;
				this[PSetExtractChrom.KeySignalName].IsReportable = true;
				this[PSetExtractChrom.KeySignalWavelength].IsReportable = true;
				this[PSetExtractChrom.KeyUseReference].IsReportable = true;
				this[PSetExtractChrom.KeyReferenceWavelength].IsReportable = true;
				this[PSetExtractChrom.KeySignalDescription].IsReportable = true;
				if (ChromatogramType == ChromType.BSChrom)
				{
					this[PSetExtractChrom.KeySignalWavelength].IsReportable = false;
					this[PSetExtractChrom.KeyUseReference].IsReportable = false;
					this[PSetExtractChrom.KeyReferenceWavelength].IsReportable = false;
				}
				// The device name is compared with resource strings, so these overrides depend on
				// DeviceName holding exactly that text.
				if (this.DeviceName.Equals(Resources.DeviceName_DAD))
				{
					if (ChromatogramType == ChromType.DADChrom)
					{
						this[PSetExtractChrom.KeySignalWavelength].IsReportable = false;
						this[PSetExtractChrom.KeyUseReference].IsReportable = false;
						this[PSetExtractChrom.KeyReferenceWavelength].IsReportable = false;
						this[PSetExtractChrom.KeySignalDescription].IsReportable = false;
					}
					if (ChromatogramType == ChromType.VWDChrom)
					{
						this[PSetExtractChrom.KeySignalName].IsReportable = false;
						this[PSetExtractChrom.KeySignalDescription].IsReportable = false;
						this[PSetExtractChrom.KeySignalWavelength].IsReportable = false;
						this[PSetExtractChrom.KeyUseReference].IsReportable = false;
						this[PSetExtractChrom.KeyReferenceWavelength].IsReportable = false;
					}
					if (ChromatogramType == ChromType.ADCChrom)
					{
						this[PSetExtractChrom.KeySignalName].IsReportable = false;
						this[PSetExtractChrom.KeySignalDescription].IsReportable = false;
						this[PSetExtractChrom.KeySignalWavelength].IsReportable = true;
						// For ADC on this device, UseReference is reported only while it is false
						// and the reference wavelength only while it is true.
						if (UseReference)
						{
							this[PSetExtractChrom.KeyUseReference].IsReportable = false;
							this[PSetExtractChrom.KeyReferenceWavelength].IsReportable = true;
						}
						else
						{
							this[PSetExtractChrom.KeyUseReference].IsReportable = true;
							this[PSetExtractChrom.KeyReferenceWavelength].IsReportable = false;
						}
					}
				}
				else if (this.DeviceName.Equals(Resources.DeviceName_VWD))
				{
					this[PSetExtractChrom.KeySignalDescription].IsReportable = false;
					this[PSetExtractChrom.KeySignalWavelength].IsReportable = false;
					this[PSetExtractChrom.KeyUseReference].IsReportable = false;
					this[PSetExtractChrom.KeyReferenceWavelength].IsReportable = false;
				}
				else if (this.DeviceName.Equals(Resources.DeviceName_ADC))
				{
					this[PSetExtractChrom.KeyChromatogramType].IsReportable = false;
					this[PSetExtractChrom.KeySignalName].IsReportable = false;
					this[PSetExtractChrom.KeySignalDescription].IsReportable = false;
					this[PSetExtractChrom.KeySignalWavelength].IsReportable = false;
					this[PSetExtractChrom.KeyUseReference].IsReportable = false;
					this[PSetExtractChrom.KeyReferenceWavelength].IsReportable = false;
				}
			}

			#endregion
			else
			{
				this[PSetExtractChrom.KeyMSLevelFilter].IsReportable = true; //MSLevel
				this[PSetExtractChrom.KeyMSScanType].IsReportable = true; //MSScanType
				this[PSetExtractChrom.KeyIonPolarity].IsReportable = true;//Polarity
				this[PSetExtractChrom.KeyFragmentorVoltage].IsReportable = true;
				// m/z of interest is reported only at MSN, and include ranges are hidden for scan
				// and MRM chromatograms, which do not use them.
				this[PSetExtractChrom.KeyMzOfInterestFilter].IsReportable = false;
				if (MSLevelFilter == MSLevel.MSN)
				{
					this[PSetExtractChrom.KeyMzOfInterestFilter].IsReportable = true;
				}
				this[PSetExtractChrom.KeyIncludeMassRange].IsReportable = true;
				if ((ChromatogramType == ChromType.MsScanXY) || (ChromatogramType == ChromType.MrmChromFromTIC))
				{
					this[PSetExtractChrom.KeyIncludeMassRange].IsReportable = false;
				}
				if ((ChromatogramType == ChromType.MsChromFromTIC) || (ChromatogramType == ChromType.NeutralLoss))
				{
					this[PSetExtractChrom.KeySingleChromatogram].IsReportable = true;
				}
				else
				{
					this[PSetExtractChrom.KeySingleChromatogram].IsReportable = false;
				}
				if (ChromatogramType == ChromType.NeutralLoss)
				{
					this[PSetExtractChrom.KeyChargeStateLimit].IsReportable = true;
				}
				else
				{
					this[PSetExtractChrom.KeyChargeStateLimit].IsReportable = false;
				}
				this[PSetExtractChrom.KeyDoCycleSum].IsReportable = true;
				this[PSetExtractChrom.KeyIonizationMode].IsReportable = true;
				this[PSetExtractChrom.KeyCollisionEnergy].IsReportable = true;
				// Collision energy is hidden at the MS1 level.
				if (MSLevelFilter == MSLevel.MS)
				{
					this[PSetExtractChrom.KeyCollisionEnergy].IsReportable = false;
				}
				this[PSetExtractChrom.KeySingleMzExpansionMode].IsReportable = true;
				// Only the width parameters of the current expansion mode are reported.
				if (this.SingleMzExpansionMode == SingleMzExpansionMode.AbsoluteMz)
				{
					this[PSetExtractChrom.KeySingleMzWidth].IsReportable = true;
                    this[PSetExtractChrom.KeySinglePpmWidth].IsReportable = false;
                    this[PSetExtractChrom.KeyAsymmetricMzWidthLow].IsReportable = false;
                    this[PSetExtractChrom.KeyAsymmetricMzWidthHigh].IsReportable = false;
                }
				else if (this.SingleMzExpansionMode == SingleMzExpansionMode.Ppm)
				{
					this[PSetExtractChrom.KeySinglePpmWidth].IsReportable = true;
					this[PSetExtractChrom.KeySingleMzWidth].IsReportable = false;
                    this[PSetExtractChrom.KeyAsymmetricMzWidthLow].IsReportable = false;
                    this[PSetExtractChrom.KeyAsymmetricMzWidthHigh].IsReportable = false;
                }
                else if (this.SingleMzExpansionMode == SingleMzExpansionMode.AsymmetricMz)
                {
                    this[PSetExtractChrom.KeyAsymmetricMzWidthLow].IsReportable = true;
                    this[PSetExtractChrom.KeyAsymmetricMzWidthHigh].IsReportable = true;
                    this[PSetExtractChrom.KeySinglePpmWidth].IsReportable = false;
                    this[PSetExtractChrom.KeySingleMzWidth].IsReportable = false;
                }

				this[PSetExtractChrom.KeyDeviceName].IsReportable = false;
				this[PSetExtractChrom.KeyOrdinalNumber].IsReportable = false;
				this[PSetExtractChrom.KeySignalName].IsReportable = false;
				this[PSetExtractChrom.KeySignalWavelength].IsReportable = false;
				this[PSetExtractChrom.KeyUseReference].IsReportable = false;
				this[PSetExtractChrom.KeyReferenceWavelength].IsReportable = false;
				this[PSetExtractChrom.KeySignalDescription].IsReportable = false;
			}

			this[PSetExtractChrom.KeyExtractOneChromPerScanSeg].IsReportable = false;
			this[PSetExtractChrom.KeyYValueInCounts].IsReportable = false;

		}

		#region InDaMaMethod
		/// <summary>
		/// Formats the device's wavelength limit as a range message; flag chooses the signal or the
		/// reference label. A single device is looked up with ordinal 1, several with
		/// OrdinalNumber. Missing file information or limit gives an empty string.
		/// </summary>
		public string GetActualLimitString(bool flag)
		{
			if (m_FileInformation != null)
			{
				IRange wLRange;
				if (!MultipleDevicesPresent)
				{
					wLRange = m_FileInformation.GetSpectrumXAxisLimit(DeviceName + Convert.ToString(1, CultureInfo.CurrentUICulture));
				}
				else
				{
					wLRange = m_FileInformation.GetSpectrumXAxisLimit(DeviceName + OrdinalNumber.ToString(CultureInfo.CurrentUICulture));
				}
				if (wLRange != null)
				{
					if (flag)
					{
						return string.Format(CultureInfo.CurrentUICulture,
											 Resources.Exp_RangeLimits,
											 Resources.SignalWavelengthWidth,
											 wLRange.Start,
											 wLRange.End);

					}
					else
					{
						return string.Format(CultureInfo.CurrentUICulture,
											 Resources.Exp_RangeLimits,
											 Resources.ReferenceWavelengthWidth,
											 wLRange.Start,
											 wLRange.End);
					}
				}
				else
				{
					return string.Empty;
				}
			}
			return string.Empty;
		}
		#endregion

		/// <summary>
		/// Copies another PSetExtractChrom under lock; any other type throws ArgumentException. The
		/// base copy runs without an event, and one event is raised at the end if requested, so
		/// listeners see a single change. A source without file information leaves this set's own
		/// file information in place.
		/// </summary>
		protected override void VCopyFrom(IParameterSet source, bool fireChangedEvent)
		{
			lock (this)
			{
				PSetExtractChrom pSet = source as PSetExtractChrom;
				if (pSet == null)
				{
					StringBuilder msg = new StringBuilder();
					msg.AppendFormat(CultureInfo.CurrentUICulture, Resources.Exp_IncorrectType, this.GetType().ToString());
					throw new ArgumentException(msg.ToString());
				}
				base.VCopyFrom(source, false);
				#region InDaMaMethod
				m_belongToMethod = pSet.m_belongToMethod;
				IBDAFileInformation fileInfo = pSet.FileInformation;
				if (fileInfo != null)
				{
					// The source's file information is cloned before choices are re-narrowed from
					// it.
					this.SetFileInfoAndChromTypes(fileInfo.Clone());
				}
				m_bMultipleDevicesPresent = pSet.MultipleDevicesPresent;
				m_deviceType = pSet.DeviceType;
				#endregion
				if (fireChangedEvent)
				{
					RaiseValueChangeEvent();
				}
			}
		}

		/// <summary>
		/// Reads the "usagekey" attribute, then each Parameter element: an existing parameter with
		/// that id reads the subtree, an unknown id gets a new parameter from NewParameterForID,
		/// and ids for which no parameter can be made are skipped. The reader is closed afterwards.
		/// </summary>
		public override void ReadXml(System.Xml.XmlReader reader)
		{
			// Move to Element Node so that the base knows which Element it is reading.
			if (reader.ReadState == System.Xml.ReadState.Initial)
			{
				reader.Read();
			}
			UsageKey = reader.GetAttribute("usagekey");
			while (reader.Read())
			{
				if (reader.NodeType == System.Xml.XmlNodeType.Element && reader.IsStartElement() && reader.LocalName == "Parameter")
				{
					IParameter param = null;
					string paramid = reader.GetAttribute("id");
					if (paramid != null && paramid.Length > 0)
					{
						if (GetParameter(paramid) != null)
						{
							param = GetParameter(paramid);
						}
						else
						{
							param = NewParameterForID(paramid);
							if (param != null)
							{
								AddParameter(paramid, param);
							}
						}
					}
					if (param != null)
					{
						param.ReadXml(reader.ReadSubtree());
					}
				}
			}
			reader.Close();
			// After loading, legacy percent ranges become ppm ranges. Chromatogram choices are
			// rebuilt from the MS base list (non-MS types are not appended here), and the MS
			// choices are narrowed again from scan information or the no-file defaults.
			UpdateIncludeMassRanges();
			this.SetChromTypes();
			if (m_MSScanFileInformation != null)
			{
				this.SetMSLevelFilter();
				this.SetMSScanType();
				this.SetIonPolarity();
			}
			else
			{
				this.SetMSLevelForNoFileInfo();
				this.SetScanTypeForNoFileInfo();
				this.SetIonPolarityForNoFileInfo();
			}
			this.SetMzOfInterest();
			this.SetFragmentorVoltages();
			this.SetIonizationModes();
		}

		/// <summary>
		/// Creates the charge-state and storage-type parameters on first access when the set lacks
		/// them, for example after reading XML that has no entries for them, with the same defaults
		/// DoConstruct uses; every other key goes straight to the base.
		/// </summary>
		protected override IParameter VGetParameter(string key)
		{
			#region InDaMaMethod
			if (key == PSetExtractChrom.KeyChargeStateLimit)
			{
				if (!this.ContainsKey(key))
				{
					IRange rgChargeStateLimit = new MinMaxRange(1.0, 3.0);
					rgChargeStateLimit.DataValueType = DataValueType.LongInteger;
					rgChargeStateLimit.DataUnit = DataUnit.Unknown;
					rgChargeStateLimit.PrecisionType = DisplayPrecisionType.DecimalDigits;
					rgChargeStateLimit.PrecisionDigits = 0;
					RangeParameter repChargeStateLimit = new RangeParameter(rgChargeStateLimit, rgChargeStateLimit);
					repChargeStateLimit.ConversionSupport = ConversionSupport.None;
					this.SetParameter(PSetExtractChrom.KeyChargeStateLimit, repChargeStateLimit);
					repChargeStateLimit = this.GetParameter(PSetExtractChrom.KeyChargeStateLimit) as RangeParameter;
					DoubleParameterLimit ChargeStateLimitLowerLimit = new DoubleParameterLimit(1, 9, LimitType.Range, LimitType.Limited);
					DoubleParameterLimit ChargeStateLimitUpperLimit = new DoubleParameterLimit(1, 9, LimitType.Range, LimitType.Limited);
					RangeParameterLimit ChargeStateLimit = new RangeParameterLimit(ChargeStateLimitLowerLimit, ChargeStateLimitUpperLimit);
					repChargeStateLimit.DefaultValue = rgChargeStateLimit;
					repChargeStateLimit.Value = rgChargeStateLimit;
					repChargeStateLimit.SetLimits(ChargeStateLimit);
					repChargeStateLimit.DisplayName = Resources.PSetExtractChrom_ChargeStateLimit;
				}
			}
			else if (key == PSetExtractChrom.KeyDesiredMSStorageType)
			{
				if (!this.ContainsKey(key))
				{
					EnumParameter<DesiredMSStorageType> epDesiredMSStorage = new EnumParameter<DesiredMSStorageType>();
					this.SetParameter(PSetExtractChrom.KeyDesiredMSStorageType, epDesiredMSStorage);
					epDesiredMSStorage = this.GetParameter(PSetExtractChrom.KeyDesiredMSStorageType) as EnumParameter<DesiredMSStorageType>;
					epDesiredMSStorage.Value = DesiredMSStorageType.PrimaryFromMethod;
					epDesiredMSStorage.DefaultValue = DesiredMSStorageType.PrimaryFromMethod;
		            if (!m_doValueChoiceValidation)
				        epDesiredMSStorage.RestrictValueToChoices = false;
				
				}
			}
			#endregion
			return base.VGetParameter(key);
		}

		public bool YValueInCounts
		{
			get
			{
				IBoolParameter bpYValueInCounts = this[PSetExtractChrom.KeyYValueInCounts] as IBoolParameter;
				return bpYValueInCounts.Value;
			}
			set
			{
				IBoolParameter bpYValueInCounts = this[PSetExtractChrom.KeyYValueInCounts] as IBoolParameter;
				bpYValueInCounts.Value = value;
			}
		}

		/// <summary>
		/// Rebuilt on every read; each read also overwrites m_displayName.
		/// </summary>
		public string Description
		{
			get
			{
				return this.GetChromName(this);
			}
		}

		public bool ExtractOneChromatogramPerScanSegment
		{
			get
			{
				IBoolParameter bpExtractOneChromPerScanSeg = this[PSetExtractChrom.KeyExtractOneChromPerScanSeg] as IBoolParameter;
				return bpExtractOneChromPerScanSeg.Value;
			}
			set
			{
				IBoolParameter bpExtractOneChromPerScanSeg = this[PSetExtractChrom.KeyExtractOneChromPerScanSeg] as IBoolParameter;
				bpExtractOneChromPerScanSeg.Value = value;
			}
		}

		public IRange ScanSegmentNumber
		{
			get
			{
				IRangeParameter rpScanSegmentNumber = this[PSetExtractChrom.KeyScanSegmentNumber] as IRangeParameter;
				return rpScanSegmentNumber.Value;
			}
			set
			{
				IRangeParameter rpScanSegmentNumber = this[PSetExtractChrom.KeyScanSegmentNumber] as IRangeParameter;
				rpScanSegmentNumber.Value = value;
			}
		}

		public bool DoCycleSum
		{
			get
			{
				IBoolParameter bpDoCycleSum = this[PSetExtractChrom.KeyDoCycleSum] as IBoolParameter;
				return bpDoCycleSum.Value;
			}
			set
			{
				IBoolParameter bpDoCycleSum = this[PSetExtractChrom.KeyDoCycleSum] as IBoolParameter;
				bpDoCycleSum.Value = value;
			}
		}

		public bool Integrate
		{
			get
			{
				IBoolParameter bpIntegrate = this[PSetExtractChrom.KeyIntegrate] as IBoolParameter;
				return bpIntegrate.Value;
			}
			set
			{
				IBoolParameter bpIntegrate = this[PSetExtractChrom.KeyIntegrate] as IBoolParameter;
				bpIntegrate.Value = value;
			}
		}


		public IRange ScanRange
		{
			get
			{
				IRangeParameter rpScanTime = this[PSetExtractChrom.KeyScanRange] as IRangeParameter;
				return rpScanTime.Value;
			}
			set
			{
				IRangeParameter rpScanTime = this[PSetExtractChrom.KeyScanRange] as IRangeParameter;
				rpScanTime.Value = value;
			}
		}

		/// <summary>
		/// Stores the new type first, because the helpers below read it, then adjusts the dependent
		/// parameters per type. It fires one event listing the affected keys. Non-MS types disable
		/// cycle summing and pick a device from the matching table; UVChrom is handled like a scan
		/// chromatogram.
		/// </summary>
		public ChromType ChromatogramType
		{
			get
			{
				IEnumParameter<ChromType> epChromType = this[PSetExtractChrom.KeyChromatogramType] as IEnumParameter<ChromType>;
				return epChromType.Value;
			}
			set
			{
				IEnumParameter<ChromType> epChromType = this[PSetExtractChrom.KeyChromatogramType] as IEnumParameter<ChromType>;
				epChromType.Value = value;
				List<string> evalParamList = new List<string>();
				if ((value == ChromType.DADChrom) || (value == ChromType.VWDChrom) || (value == ChromType.ADCChrom))
				{
					this[PSetExtractChrom.KeyDoCycleSum].Applicable = false;
					this[PSetExtractChrom.KeyDoCycleSum].IsReportable = false;
					this.SetDevice(StoredDataType.CombinedDeviceData);

					evalParamList.Add(PSetExtractChrom.KeyDoCycleSum);
					evalParamList.Add(PSetExtractChrom.KeyDeviceName);
					evalParamList.Add(PSetExtractChrom.KeyOrdinalNumber);
					evalParamList.Add(PSetExtractChrom.KeyChromatogramType);
				}
				else if (value == ChromType.BSChrom)
				{
					this[PSetExtractChrom.KeyDoCycleSum].Applicable = false;
					this[PSetExtractChrom.KeyDoCycleSum].IsReportable = false;
					this.SetDevice(StoredDataType.InstrumentDeviceStreamData);

					evalParamList.Add(PSetExtractChrom.KeyDoCycleSum);
					evalParamList.Add(PSetExtractChrom.KeyDeviceName);
					evalParamList.Add(PSetExtractChrom.KeyOrdinalNumber);
					evalParamList.Add(PSetExtractChrom.KeyChromatogramType);
				}
				else if (value == ChromType.MsScanXY || value == ChromType.UVChrom)
				{
					// With scan information, SetMSLevelFilter may assign MSLevelFilter through its
					// property, which re-narrows scan type and polarity and fires that property's
					// own event before this setter's event.
					if (m_MSScanFileInformation != null)
					{
						this.SetMSLevelFilter();
						this.SetMSScanType();
						this.SetIonPolarity();
					}
					else
					{
						this.SetMSLevelForNoFileInfo();
						this.SetScanTypeForNoFileInfo();
					}
					this.SetMzOfInterest();
					this.SetIncludeMassRangesLabel();
					this[PSetExtractChrom.KeyIncludeMassRange].Applicable = false;
					this[PSetExtractChrom.KeyIncludeMassRange].IsReportable = false;
					this[PSetExtractChrom.KeySingleChromatogram].Applicable = false;
					this[PSetExtractChrom.KeySingleChromatogram].IsReportable = false;
					this[PSetExtractChrom.KeyChargeStateLimit].Applicable = false;
					this[PSetExtractChrom.KeyChargeStateLimit].IsReportable = false;

					evalParamList.Add(PSetExtractChrom.KeyChargeStateLimit);
					evalParamList.Add(PSetExtractChrom.KeyIncludeMassRange);
					evalParamList.Add(PSetExtractChrom.KeySingleChromatogram);
					evalParamList.Add(PSetExtractChrom.KeyDoCycleSum);
					evalParamList.Add(PSetExtractChrom.KeyMSLevelFilter);
					evalParamList.Add(PSetExtractChrom.KeyMSScanType);
					evalParamList.Add(PSetExtractChrom.KeyIonPolarity);
				}
				else if (value == ChromType.MsChromFromTIC || value == ChromType.MsChromFromBPC)
				{
					if (m_MSScanFileInformation != null)
					{
						this.SetMSLevelFilter();
						this.SetMSScanType();
						this.SetIonPolarity();
					}
					else
					{
						this.SetMSLevelForNoFileInfo();
						this.SetScanTypeForNoFileInfo();
					}
					this.SetMzOfInterest();
					this.SetIncludeMassRangesLabel();
					this[PSetExtractChrom.KeyIncludeMassRange].Applicable = true;
					this[PSetExtractChrom.KeyIncludeMassRange].IsReportable = true;
					this[PSetExtractChrom.KeySingleChromatogram].Applicable = true;
					this[PSetExtractChrom.KeySingleChromatogram].IsReportable = true;
					this[PSetExtractChrom.KeyChargeStateLimit].Applicable = false;
					this[PSetExtractChrom.KeyChargeStateLimit].IsReportable = false;

					evalParamList.Add(PSetExtractChrom.KeyChargeStateLimit);
					evalParamList.Add(PSetExtractChrom.KeyIncludeMassRange);
					evalParamList.Add(PSetExtractChrom.KeySingleChromatogram);
					evalParamList.Add(PSetExtractChrom.KeyDoCycleSum);
					evalParamList.Add(PSetExtractChrom.KeyMSLevelFilter);
					evalParamList.Add(PSetExtractChrom.KeyMSScanType);
					evalParamList.Add(PSetExtractChrom.KeyIonPolarity);
				}
				else if (value == ChromType.MrmChromFromTIC)
				{
					this[PSetExtractChrom.KeyDoCycleSum].Applicable = true;
					this[PSetExtractChrom.KeyDoCycleSum].IsReportable = true;
					if (m_MSScanFileInformation != null)
					{
						this.SetMSLevelFilter();
						this.SetMSScanType();
						this.SetIonPolarity();
					}
					else
					{
						// Without scan information the MS level and scan type are pinned directly
						// on their parameters, so the MSLevelFilter and MSScanTypeFilter setters
						// and their events do not run.
						MSLevel[] msLevelChoices = new MSLevel[] { MSLevel.MSN };
						EnumParameter<MSLevel> epMSLevel = this[PSetExtractChrom.KeyMSLevelFilter] as EnumParameter<MSLevel>;
						epMSLevel.RestrictValueToChoices = this.m_doValueChoiceValidation;
						epMSLevel.ValueChoices = msLevelChoices;
						if (this.MSLevelFilter != MSLevel.MSN)
							epMSLevel.Value = MSLevel.MSN;
						MSScanType[] scanChoices = new MSScanType[] { MSScanType.MultipleReaction };
						EnumParameter<MSScanType> epScanType = this[PSetExtractChrom.KeyMSScanType] as EnumParameter<MSScanType>;
						epScanType.RestrictValueToChoices = this.m_doValueChoiceValidation;
						epScanType.ValueChoices = scanChoices;
						if (this.MSScanTypeFilter != MSScanType.MultipleReaction)
						{
							epScanType.Value = MSScanType.MultipleReaction;
						}
					}
					this[PSetExtractChrom.KeyChargeStateLimit].Applicable = false;
					this[PSetExtractChrom.KeyChargeStateLimit].IsReportable = false;

					evalParamList.Add(PSetExtractChrom.KeyChargeStateLimit);
					evalParamList.Add(PSetExtractChrom.KeyDoCycleSum);
					evalParamList.Add(PSetExtractChrom.KeyMSLevelFilter);
					evalParamList.Add(PSetExtractChrom.KeyMSScanType);
					evalParamList.Add(PSetExtractChrom.KeyIonPolarity);
				}
				else if (value == ChromType.SIMChromFromTIC)
				{
					this[PSetExtractChrom.KeyDoCycleSum].Applicable = false;
					this[PSetExtractChrom.KeyDoCycleSum].IsReportable = false;
					if (m_MSScanFileInformation != null)
					{
						this.SetMSLevelFilter();
						this.SetMSScanType();
						this.SetIonPolarity();
					}
					else
					{
						MSLevel[] msLevelChoices = new MSLevel[] { MSLevel.MS };
						EnumParameter<MSLevel> epMSLevel = this[PSetExtractChrom.KeyMSLevelFilter] as EnumParameter<MSLevel>;
						epMSLevel.RestrictValueToChoices = this.m_doValueChoiceValidation;
						epMSLevel.ValueChoices = msLevelChoices;
						if (this.MSLevelFilter != MSLevel.MS)
							epMSLevel.Value = MSLevel.MS;
						MSScanType[] scanChoices = new MSScanType[] { MSScanType.SelectedIon };
						EnumParameter<MSScanType> epScanType = this[PSetExtractChrom.KeyMSScanType] as EnumParameter<MSScanType>;
						epScanType.RestrictValueToChoices = this.m_doValueChoiceValidation;
						epScanType.ValueChoices = scanChoices;
						if (this.MSScanTypeFilter != MSScanType.SelectedIon)
						{
							epScanType.Value = MSScanType.SelectedIon;
						}
					}
					this[PSetExtractChrom.KeyChargeStateLimit].Applicable = false;
					this[PSetExtractChrom.KeyChargeStateLimit].IsReportable = false;

					evalParamList.Add(PSetExtractChrom.KeyChargeStateLimit);
					evalParamList.Add(PSetExtractChrom.KeyDoCycleSum);
					evalParamList.Add(PSetExtractChrom.KeyMSLevelFilter);
					evalParamList.Add(PSetExtractChrom.KeyMSScanType);
					evalParamList.Add(PSetExtractChrom.KeyIonPolarity);
				}
				else if (value == ChromType.NeutralLoss)
				{
					if (m_MSScanFileInformation != null)
					{
						this.SetMSLevelFilter();
						this.SetMSScanType();
						this.SetIonPolarity();
					}
					else
					{
						MSLevel[] msLevelChoices = new MSLevel[] { MSLevel.MSN };
						EnumParameter<MSLevel> epMSLevel = this[PSetExtractChrom.KeyMSLevelFilter] as EnumParameter<MSLevel>;
						epMSLevel.RestrictValueToChoices = this.m_doValueChoiceValidation;
						epMSLevel.ValueChoices = msLevelChoices;
						if (this.MSLevelFilter != MSLevel.MSN)
							epMSLevel.Value = MSLevel.MSN;
						MSScanType[] scanChoices = new MSScanType[] { MSScanType.ProductIon };
						EnumParameter<MSScanType> epScanType = this[PSetExtractChrom.KeyMSScanType] as EnumParameter<MSScanType>;
						epScanType.RestrictValueToChoices = this.m_doValueChoiceValidation;
						epScanType.ValueChoices = scanChoices;
						if (this.MSScanTypeFilter != MSScanType.ProductIon)
						{
							epScanType.Value = MSScanType.ProductIon;
						}
					}
					this.SetMzOfInterest();
					this.SetIncludeMassRangesLabel();
					this[PSetExtractChrom.KeyIncludeMassRange].Applicable = true;
					this[PSetExtractChrom.KeyIncludeMassRange].IsReportable = true;
					this[PSetExtractChrom.KeySingleChromatogram].Applicable = true;
					this[PSetExtractChrom.KeySingleChromatogram].IsReportable = true;
					this[PSetExtractChrom.KeyChargeStateLimit].Applicable = true;
					this[PSetExtractChrom.KeyChargeStateLimit].IsReportable = true;

					evalParamList.Add(PSetExtractChrom.KeyChargeStateLimit);
					evalParamList.Add(PSetExtractChrom.KeyIncludeMassRange);
					evalParamList.Add(PSetExtractChrom.KeySingleChromatogram);
					evalParamList.Add(PSetExtractChrom.KeyDoCycleSum);
					evalParamList.Add(PSetExtractChrom.KeyMSLevelFilter);
					evalParamList.Add(PSetExtractChrom.KeyMSScanType);
					evalParamList.Add(PSetExtractChrom.KeyIonPolarity);
					evalParamList.Add(PSetExtractChrom.KeyMzOfInterestFilter);
				}
				// One event carries every key this change may have affected, so listeners can
				// refresh them together.
				string[] evalParamArray = evalParamList.ToArray();
				ParameterChangedEventArgs evalEventArgs = new ParameterChangedEventArgs(evalParamArray);
				base.FireParameterChangedEvent(evalEventArgs);
			}
		}

		/// <summary>
		/// Changing the level re-narrows scan type and polarity from scan information. Without it,
		/// MRM keeps its single scan type and other types use the fixed no-file lists. The
		/// m/z-of-interest label and applicability are then refreshed and one event is fired.
		/// </summary>
		public MSLevel MSLevelFilter
		{
			get
			{
				IEnumParameter<MSLevel> epMSLevel = this[PSetExtractChrom.KeyMSLevelFilter] as IEnumParameter<MSLevel>;
				return epMSLevel.Value;
			}
			set
			{
				IEnumParameter<MSLevel> epMSLevel = this[PSetExtractChrom.KeyMSLevelFilter] as IEnumParameter<MSLevel>;
				epMSLevel.Value = value;
				if (m_MSScanFileInformation != null)
				{
					this.SetMSScanType();
					this.SetIonPolarity();
				}
				else if (this.ChromatogramType == ChromType.MrmChromFromTIC)
				{
					MSScanType[] scanChoices = new MSScanType[] { MSScanType.MultipleReaction };
					EnumParameter<MSScanType> epScanType = this[PSetExtractChrom.KeyMSScanType] as EnumParameter<MSScanType>;
					epScanType.RestrictValueToChoices = this.m_doValueChoiceValidation;
					epScanType.ValueChoices = scanChoices;
					if (this.MSScanTypeFilter != MSScanType.MultipleReaction)
					{
						epScanType.Value = MSScanType.MultipleReaction;
					}
				}
				else
				{
					this.SetScanTypeForNoFileInfo();
				}
				this.SetMzOfInterest();
				string[] evalParamArray = new string[] { PSetExtractChrom.KeyMSScanType, PSetExtractChrom.KeyIonPolarity, PSetExtractChrom.KeyMzOfInterestFilter, PSetExtractChrom.KeyCollisionEnergy };
				ParameterChangedEventArgs evalEventArgs = new ParameterChangedEventArgs(evalParamArray);
				base.FireParameterChangedEvent(evalEventArgs);
			}
		}

		/// <summary>
		/// Changing the scan type rebuilds polarity choices (only with scan information) and the
		/// m/z-of-interest label, then fires an event for those two keys.
		/// </summary>
		public MSScanType MSScanTypeFilter
		{
			get
			{
				IEnumParameter<MSScanType> epMSScanType = this[PSetExtractChrom.KeyMSScanType] as IEnumParameter<MSScanType>;
				return epMSScanType.Value;
			}
			set
			{
				IEnumParameter<MSScanType> epMSScanType = this[PSetExtractChrom.KeyMSScanType] as IEnumParameter<MSScanType>;
				epMSScanType.Value = value;
				if (m_MSScanFileInformation != null)
				{
					this.SetIonPolarity();
				}
				this.SetMzOfInterest();
				string[] evalParamArray = new string[] { PSetExtractChrom.KeyIonPolarity, PSetExtractChrom.KeyMzOfInterestFilter };
				ParameterChangedEventArgs evalEventArgs = new ParameterChangedEventArgs(evalParamArray);
				base.FireParameterChangedEvent(evalEventArgs);
			}
		}

		/// <summary>
		/// Stores the polarity with no cascade and no event.
		/// </summary>
		public IonPolarity IonPolarityFilter
		{
			get
			{
				IEnumParameter<IonPolarity> epIonPolarity = this[PSetExtractChrom.KeyIonPolarity] as IEnumParameter<IonPolarity>;
				return epIonPolarity.Value;
			}
			set
			{
				IEnumParameter<IonPolarity> epIonPolarity = this[PSetExtractChrom.KeyIonPolarity] as IEnumParameter<IonPolarity>;
				epIonPolarity.Value = value;
			}
		}

		public double SingleMzWidth
		{
			get
			{
				IDoubleParameter pSingleMzWidth = this[PSetExtractChrom.KeySingleMzWidth] as IDoubleParameter;
				return pSingleMzWidth.Value;
			}
			set
			{
				IDoubleParameter pSingleMzWidth = this[PSetExtractChrom.KeySingleMzWidth] as IDoubleParameter;
				pSingleMzWidth.Value = value;
			}
		}

		public double SinglePpmWidth
		{
			get
			{
				IDoubleParameter pSinglePpmWidth = this[PSetExtractChrom.KeySinglePpmWidth] as IDoubleParameter;
				return pSinglePpmWidth.Value;
			}
			set
			{
				IDoubleParameter pSinglePpmWidth = this[PSetExtractChrom.KeySinglePpmWidth] as IDoubleParameter;
				pSinglePpmWidth.Value = value;
			}
		}

        public double AsymmetricMzWidthLow
        {
            get
            {
                IDoubleParameter pAsymmetricMzWidthLow = this[PSetExtractChrom.KeyAsymmetricMzWidthLow] as IDoubleParameter;
                return pAsymmetricMzWidthLow.Value;
            }
            set
            {
                IDoubleParameter pAsymmetricMzWidthLow = this[PSetExtractChrom.KeyAsymmetricMzWidthLow] as IDoubleParameter;
                pAsymmetricMzWidthLow.Value = value;
            }
        }

        public double AsymmetricMzWidthHigh
        {
            get
            {
                IDoubleParameter pAsymmetricMzWidthHigh = this[PSetExtractChrom.KeyAsymmetricMzWidthHigh] as IDoubleParameter;
                return pAsymmetricMzWidthHigh.Value;
            }
            set
            {
                IDoubleParameter pAsymmetricMzWidthHigh = this[PSetExtractChrom.KeyAsymmetricMzWidthHigh] as IDoubleParameter;
                pAsymmetricMzWidthHigh.Value = value;
            }
        }

		/// <summary>
		/// Changing the mode does not convert existing ranges; conversion happens when
		/// MzOfInterestFilter or IncludeMassRanges is assigned next.
		/// </summary>
		public SingleMzExpansionMode SingleMzExpansionMode
		{
			get
			{
				IEnumParameter<SingleMzExpansionMode> epMzExpansionMode = this[PSetExtractChrom.KeySingleMzExpansionMode] as IEnumParameter<SingleMzExpansionMode>;
				return epMzExpansionMode.Value;
			}
			set
			{
				IEnumParameter<SingleMzExpansionMode> epMzExpansionMode = this[PSetExtractChrom.KeySingleMzExpansionMode] as IEnumParameter<SingleMzExpansionMode>;
				epMzExpansionMode.Value = value;
			}
		}

		public RangeCollection MzOfInterestFilter
		{
			get
			{
				IRangeCollectionParameter rcpMzOfInterest = this[PSetExtractChrom.KeyMzOfInterestFilter] as IRangeCollectionParameter;
				return rcpMzOfInterest.Value;
			}
			// Removes entries from the passed collection itself until at most 100 remain: 120
			// entries lose indexes 100 to 119. The stored ranges are then converted to the current
			// expansion mode.
			set
			{
				IRangeCollectionParameter rcpMzOfInterest = this[PSetExtractChrom.KeyMzOfInterestFilter] as IRangeCollectionParameter;
				if (value.Count > 100)
				{
					while (value.Count > 100)
						value.RemoveAt(100);
				}
				rcpMzOfInterest.Value = value;
				this.UpdateMassesOnExpansionModeChange(rcpMzOfInterest.Value);
			}
		}
		/// <summary>
		/// Sets atomic mass units, double values and one decimal digit on the collection and on
		/// each non-null range in it.
		/// </summary>
		private void SetAppropriateDataUnitAndType(RangeCollection rangeCol)
		{
			rangeCol.DataUnit = DataUnit.AtomicMassUnit;
			rangeCol.DataValueType = DataValueType.Double;
			rangeCol.PrecisionType = DisplayPrecisionType.DecimalDigits;
			rangeCol.PrecisionDigits = 1;
			for (int rngIdx = 0; rngIdx < rangeCol.Count; rngIdx++)
			{
				IRange rng = rangeCol[rngIdx];
				if (rng != null)
				{
					rng.DataValueType = DataValueType.Double;
					rng.DataUnit = DataUnit.AtomicMassUnit;
					rng.PrecisionType = DisplayPrecisionType.DecimalDigits;
					rng.PrecisionDigits = 1;
				}
			}
		}
		public RangeCollection IncludeMassRanges
		{
			get
			{
				IRangeCollectionParameter rcpIncludeMassRange = this[PSetExtractChrom.KeyIncludeMassRange] as IRangeCollectionParameter;
				return rcpIncludeMassRange.Value;
			}
			// Unlike MzOfInterestFilter there is no count cap; the stored ranges are converted to
			// the current expansion mode.
			set
			{
				IRangeCollectionParameter rcpIncludeMassRange = this[PSetExtractChrom.KeyIncludeMassRange] as IRangeCollectionParameter;
				rcpIncludeMassRange.Value = value;
				this.UpdateMassesOnExpansionModeChange(rcpIncludeMassRange.Value);
			}
		}

		public IRange FragmentorVoltage
		{
			get
			{
				IRangeParameter repFragmentorVoltage = this[PSetExtractChrom.KeyFragmentorVoltage] as IRangeParameter;
				return repFragmentorVoltage.Value;
			}
			// Accepts MinMaxRange or a type derived from it; any other range type throws
			// SystemException with the resource message. The following range setters apply the
			// same rule.
			set
			{
				if (value is MinMaxRange)
				{
					IRangeParameter repFragmentorVoltage = this[PSetExtractChrom.KeyFragmentorVoltage] as IRangeParameter;
					repFragmentorVoltage.Value = value;
				}
				else
				{
					throw new SystemException(Resources.Exp_MinMaxRangeOnly);
				}
			}
		}

		public IRange CollisionEnergy
		{
			get
			{
				IRangeParameter repCollisionEnergy = this[PSetExtractChrom.KeyCollisionEnergy] as IRangeParameter;
				return repCollisionEnergy.Value;
			}
			set
			{
				if (value is MinMaxRange)
				{
					IRangeParameter repCollisionEnergy = this[PSetExtractChrom.KeyCollisionEnergy] as IRangeParameter;
					repCollisionEnergy.Value = value;
				}
				else
				{
					throw new SystemException(Resources.Exp_MinMaxRangeOnly);
				}
			}
		}

		public IRange CompensationField
		{
			get
			{
				IRangeParameter repCompensationField = this[PSetExtractChrom.KeyCompensationField] as IRangeParameter;
				return repCompensationField.Value;
			}
			set
			{
				if (value is MinMaxRange)
				{
					IRangeParameter repCompensationField = this[PSetExtractChrom.KeyCompensationField] as IRangeParameter;
					repCompensationField.Value = value;
				}
				else
				{
					throw new SystemException(Resources.Exp_MinMaxRangeOnly);
				}
			}
		}

		public IRange DispersionField
		{
			get
			{
				IRangeParameter repDispersionField = this[PSetExtractChrom.KeyDispersionField] as IRangeParameter;
				return repDispersionField.Value;
			}
			set
			{
				if (value is MinMaxRange)
				{
					IRangeParameter repDispersionField = this[PSetExtractChrom.KeyDispersionField] as IRangeParameter;
					repDispersionField.Value = value;
				}
				else
				{
					throw new SystemException(Resources.Exp_MinMaxRangeOnly);
				}
			}
		}

		public IonizationMode IonizationMode
		{
			get
			{
				IEnumParameter<IonizationMode> epIonizationMode = this[PSetExtractChrom.KeyIonizationMode] as IEnumParameter<IonizationMode>;
				return epIonizationMode.Value;
			}
			set
			{
				IEnumParameter<IonizationMode> epIonizationMode = this[PSetExtractChrom.KeyIonizationMode] as IEnumParameter<IonizationMode>;
				epIonizationMode.Value = value;
			}
		}

		public bool SingleChromatogram
		{
			get
			{
				IBoolParameter bpSingleChromatogram = this[PSetExtractChrom.KeySingleChromatogram] as IBoolParameter;
				return bpSingleChromatogram.Value;
			}
			set
			{
				IBoolParameter bpSingleChromatogram = this[PSetExtractChrom.KeySingleChromatogram] as IBoolParameter;
				bpSingleChromatogram.Value = value;
			}
		}

		public IRange ChargeStateLimits
		{
			get
			{
				IRangeParameter repChargeStateLimit = this[PSetExtractChrom.KeyChargeStateLimit] as IRangeParameter;
				return repChargeStateLimit.Value;
			}
			set
			{
				if (value is MinMaxRange)
				{
					IRangeParameter repChargeStateLimit = this[PSetExtractChrom.KeyChargeStateLimit] as IRangeParameter;
					repChargeStateLimit.Value = value;
				}
				else
				{
					throw new SystemException(Resources.Exp_MinMaxRangeOnly);
				}
			}
		}

		public DesiredMSStorageType DesiredMSStorage
		{
			get
			{
				IEnumParameter<DesiredMSStorageType> epDesiredMSStorage = this[PSetExtractChrom.KeyDesiredMSStorageType] as IEnumParameter<DesiredMSStorageType>;
				if (epDesiredMSStorage.Value == DesiredMSStorageType.PrimaryFromMethod)
				{
					return ChromExtractionFormat;
				}
				else
				{
					return epDesiredMSStorage.Value;
				}
			}
			// PrimaryFromMethod is never stored through this setter; the current
			// ChromExtractionFormat is stored in its place, so a later change to the static format
			// does not reach this set.
			set
			{
				IEnumParameter<DesiredMSStorageType> epDesiredMSStorage = this[PSetExtractChrom.KeyDesiredMSStorageType] as IEnumParameter<DesiredMSStorageType>;
				if (value == DesiredMSStorageType.PrimaryFromMethod)
				{
					epDesiredMSStorage.Value = ChromExtractionFormat;
				}
				else
				{
					epDesiredMSStorage.Value = value;
				}
			}
		}

		public IRange QuadEMV
		{
			get
			{
				IRangeParameter repQuadEMV = this[PSetExtractChrom.KeyQuadEMV] as IRangeParameter;
				return repQuadEMV.Value;
			}
			set
			{
				IRangeParameter repQuadEMV = this[PSetExtractChrom.KeyQuadEMV] as IRangeParameter;
				repQuadEMV.Value = value;
			}
		}

		public IRange QuadDetectorGain
		{
			get
			{
				IRangeParameter repQuadDetectorGain = this[PSetExtractChrom.KeyQuadDetectorGain] as IRangeParameter;
				return repQuadDetectorGain.Value;
			}
			set
			{
				IRangeParameter repQuadDetectorGain = this[PSetExtractChrom.KeyQuadDetectorGain] as IRangeParameter;
				repQuadDetectorGain.Value = value;
			}
		}

		#region InDaMaMethod
		/// <summary>
		/// For a device with UV chromatogram data, sets the first limit half of both wavelength
		/// parameters to the device's x-axis start and end while keeping the second half. When the
		/// device gives no limit, the 190/600 and 2/600 defaults are restored.
		/// </summary>
		private void UpdateWavelengthLimits()
		{
			if (m_FileInformation != null)
			{
				try
				{

					string deviceName = DeviceName + OrdinalNumber.ToString(CultureInfo.CurrentUICulture);
					bool isWaveLengthData = m_FileInformation.IsStoredDataTypePresent(deviceName, StoredDataType.UvChromatogramData);
					if (isWaveLengthData)
					{
						IRange wLRange = m_FileInformation.GetSpectrumXAxisLimit(deviceName);
						if (wLRange != null)
						{
							DoubleParameterLimit WavelenthLowerLimit = new DoubleParameterLimit(wLRange.Start, wLRange.End, LimitType.Range, LimitType.Limited);
							IRangeParameter repSignalwavelength = this[PSetExtractChrom.KeySignalWavelength] as IRangeParameter;
							RangeParameterLimit WavelengthLimit = new RangeParameterLimit(WavelenthLowerLimit, repSignalwavelength.Limits.Second);
							repSignalwavelength.SetLimits(WavelengthLimit);
							repSignalwavelength = null;
							repSignalwavelength = this[PSetExtractChrom.KeyReferenceWavelength] as IRangeParameter;
							WavelengthLimit = new RangeParameterLimit(WavelenthLowerLimit, repSignalwavelength.Limits.Second);
							repSignalwavelength.SetLimits(WavelengthLimit);
							repSignalwavelength = null;
						}
						else
						{
							DoubleParameterLimit WavelenthLowerLimit = new DoubleParameterLimit(190, 600, LimitType.Range, LimitType.Limited);
							DoubleParameterLimit WavelenthUpperLimit = new DoubleParameterLimit(2, 600, LimitType.Range, LimitType.Limited);
							RangeParameterLimit WavelengthLimit = new RangeParameterLimit(WavelenthLowerLimit, WavelenthUpperLimit);
							IRangeParameter repSignalwavelength = this[PSetExtractChrom.KeySignalWavelength] as IRangeParameter;
							repSignalwavelength.SetLimits(WavelengthLimit);
							repSignalwavelength = null;
							repSignalwavelength = this[PSetExtractChrom.KeyReferenceWavelength] as IRangeParameter;
							repSignalwavelength.SetLimits(WavelengthLimit);
							repSignalwavelength = null;
						}
					}
				}
				catch (ArgumentOutOfRangeException)
				{
					// The exception is rethrown unchanged, so callers such as the DeviceName
					// setter see it.
					throw;
				}
			}
		}
		#endregion

		#region InDaMaMethod
		public int DeviceType
		{
			get
			{
				return m_deviceType;
			}
		}

		public bool MultipleDevicesPresent
		{
			get
			{
				return m_bMultipleDevicesPresent;
			}
		}

		public string DeviceName
		{
			get
			{
				IStringParameter spDeviceName = this[PSetExtractChrom.KeyDeviceName] as IStringParameter;
				return spDeviceName.Value;
			}
			// Storing a new name refreshes wavelength limits and UV chromatogram types, and for
			// DAD, VWD and ADC also the device type, then fires an event. The multiple-device flag
			// is not refreshed here.
			set
			{
				IStringParameter spDeviceName = this[PSetExtractChrom.KeyDeviceName] as IStringParameter;
				spDeviceName.Value = value;
				this.UpdateWavelengthLimits();
				this.SetUVChromTypes();
				if ((ChromatogramType == ChromType.DADChrom) || (ChromatogramType == ChromType.VWDChrom) || (ChromatogramType == ChromType.ADCChrom))
				{
					this.SetDeviceType();
				}
				string[] evalParamArray = new string[] { PSetExtractChrom.KeyDeviceName, PSetExtractChrom.KeyChromatogramType };
				ParameterChangedEventArgs evalEventArgs = new ParameterChangedEventArgs(evalParamArray);
				base.FireParameterChangedEvent(evalEventArgs);
			}
		}

		/// <summary>
		/// Writes name and ordinal directly to their parameters, so the DeviceName and
		/// OrdinalNumber setters' cascades do not run. It then performs the combined refresh once,
		/// including the multiple-device flag, and fires a single event for both keys.
		/// </summary>
		public void UpdateDeviceNameOrdinalNumber(string device, long ordinalNumber)
		{
			IStringParameter spDeviceName = this[PSetExtractChrom.KeyDeviceName] as IStringParameter;
			spDeviceName.Value = device;
			ILongParameter lpOrdinalNumber = this[PSetExtractChrom.KeyOrdinalNumber] as ILongParameter;
			lpOrdinalNumber.Value = ordinalNumber;
			this.UpdateWavelengthLimits();
			this.SetUVChromTypes();
			if ((ChromatogramType == ChromType.DADChrom) || (ChromatogramType == ChromType.VWDChrom) || (ChromatogramType == ChromType.ADCChrom))
			{
				this.SetDeviceType();
				this.SetMultipleDevicesPresent(StoredDataType.CombinedDeviceData);
			}
			else if (ChromatogramType == ChromType.BSChrom)
			{
				this.SetMultipleDevicesPresent(StoredDataType.InstrumentDeviceStreamData);
			}
			string[] evalParamArray = new string[] { PSetExtractChrom.KeyDeviceName, PSetExtractChrom.KeyOrdinalNumber, PSetExtractChrom.KeyChromatogramType };
			ParameterChangedEventArgs evalEventArgs = new ParameterChangedEventArgs(evalParamArray);
			base.FireParameterChangedEvent(evalEventArgs);
		}

		public long OrdinalNumber
		{
			get
			{
				ILongParameter lpOrdinalNumber = this[PSetExtractChrom.KeyOrdinalNumber] as ILongParameter;
				return lpOrdinalNumber.Value;
			}
			// Changing only the ordinal refreshes UV chromatogram types and the multiple-device
			// flag but not the wavelength limits.
			set
			{
				ILongParameter lpOrdinalNumber = this[PSetExtractChrom.KeyOrdinalNumber] as ILongParameter;
				lpOrdinalNumber.Value = value;
				this.SetUVChromTypes();
				if ((ChromatogramType == ChromType.DADChrom) || (ChromatogramType == ChromType.VWDChrom) || (ChromatogramType == ChromType.ADCChrom))
				{
					this.SetMultipleDevicesPresent(StoredDataType.CombinedDeviceData);
				}
				else if (ChromatogramType == ChromType.BSChrom)
				{
					this.SetMultipleDevicesPresent(StoredDataType.InstrumentDeviceStreamData);
				}
				string[] evalParamArray = new string[] { PSetExtractChrom.KeyOrdinalNumber, PSetExtractChrom.KeyChromatogramType };
				ParameterChangedEventArgs evalEventArgs = new ParameterChangedEventArgs(evalParamArray);
				base.FireParameterChangedEvent(evalEventArgs);
			}
		}

		public string SignalName
		{
			get
			{
				IStringParameter spSignalName = this[PSetExtractChrom.KeySignalName] as IStringParameter;
				return spSignalName.Value;
			}
			set
			{
				IStringParameter spSignalName = this[PSetExtractChrom.KeySignalName] as IStringParameter;
				spSignalName.Value = value;
			}
		}

		public IRange SignalWavelength
		{
			get
			{
				IRangeParameter repSignalWavelength = this[PSetExtractChrom.KeySignalWavelength] as IRangeParameter;
				return repSignalWavelength.Value;
			}
			// Requires exactly CenterWidthRange, compared with GetType, so derived types are
			// rejected too; Validate relies on this when it reads the center.
			set
			{
				if (value.GetType() == typeof(CenterWidthRange))
				{
					IRangeParameter repSignalWavelength = this[PSetExtractChrom.KeySignalWavelength] as IRangeParameter;
					repSignalWavelength.Value = value;
				}
				else
				{
					throw new SystemException(string.Format(CultureInfo.CurrentUICulture, Resources.Exp_IncorrectRangeType,
															PSetExtractChrom.KeySignalWavelength, typeof(CenterWidthRange).Name));
				}
			}
		}

		public bool UseReference
		{
			get
			{
				IBoolParameter bpUseReference = this[PSetExtractChrom.KeyUseReference] as IBoolParameter;
				return bpUseReference.Value;
			}
			set
			{
				IBoolParameter bpUseReference = this[PSetExtractChrom.KeyUseReference] as IBoolParameter;
				bpUseReference.Value = value;
			}
		}

		public IRange ReferenceWavelength
		{
			get
			{
				IRangeParameter repReferenceWavelength = this[PSetExtractChrom.KeyReferenceWavelength] as IRangeParameter;
				return repReferenceWavelength.Value;
			}
			set
			{
				if (value.GetType() == typeof(CenterWidthRange))
				{
					IRangeParameter repReferenceWavelength = this[PSetExtractChrom.KeyReferenceWavelength] as IRangeParameter;
					repReferenceWavelength.Value = value;
				}
				else
				{
					throw new SystemException(string.Format(CultureInfo.CurrentUICulture, Resources.Exp_IncorrectRangeType,
														 PSetExtractChrom.KeyReferenceWavelength, typeof(CenterWidthRange).Name));
				}
			}
		}

		public string SignalDescription
		{
			get
			{
				IStringParameter spSignalDescription = this[PSetExtractChrom.KeySignalDescription] as IStringParameter;
				return spSignalDescription.Value;
			}
			set
			{
				IStringParameter spSignalDescription = this[PSetExtractChrom.KeySignalDescription] as IStringParameter;
				spSignalDescription.Value = value;
			}
		}
		#endregion
		#region InDaMaMethod
		public IBDAFileInformation FileInformation
		{
			get
			{
				return m_FileInformation;
			}
			// Empties the chromatogram choices before applying the new file information. Assigning
			// null leaves the list empty and keeps the previous file information, because
			// SetFileInfoAndChromTypes does nothing else for null.
			set
			{
				EnumParameter<ChromType> epChromType = this[PSetExtractChrom.KeyChromatogramType] as EnumParameter<ChromType>;
				epChromType.ValueChoices = new ChromType[] { };
				this.SetFileInfoAndChromTypes(value);
			}

		}
		#endregion
		#region IPSETExtractcahrom
		
		public IPSetExtractChrom Clone()
		{
			return MakeClone() as IPSetExtractChrom;
		}
		

		/// <summary>
		/// Equal only when the base parameter comparison succeeds and the multiple-device flag and
		/// device type also match; file information is not compared.
		/// </summary>
		public bool Equals(IPSetExtractChrom other)
		{
			bool retValue = base.Equals(other as IParameterSet);
			if (retValue)
			{
				if (m_bMultipleDevicesPresent == other.MultipleDevicesPresent)
				{
					if (m_deviceType == other.DeviceType)
					{
						retValue = true;
					}
					else
					{
						retValue = false;
					}
				}
				else
				{
					retValue = false;
				}
			}
			return retValue;
		}

		#endregion
	}
}
