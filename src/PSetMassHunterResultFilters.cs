using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;

namespace Agilent.MassSpectrometry.DataAnalysis
{
/// <summary>
/// A Parameter Set that defines the Results Filters.
/// </summary>
[Serializable()]
public class PSetMassHunterResultFilters : ParameterSet, IPSetMassHunterResultFilters
	{

		readonly int m_version; // version of parameter set
		/// <summary>
		/// The constructor.  All parameters are Initialized here.
		/// </summary>
		public PSetMassHunterResultFilters():base()
		{
			// Create an abundance filter which contains all the options available
			CreateAbundanceFilter(null);

			// Create the x% peak height threshold: default of 2.5%  and range of 0% to 100%
			DoubleParameter pkHght = new DoubleParameter(2.5,2.5,DataValueType.Percent,
				DataUnit.Percent,DisplayPrecisionType.Decimal,3);
            pkHght.ConversionSupport = ConversionSupport.Unsupported;
			SetParameter(KeyPeakHeightPctThreshold,pkHght);
            // The parameter is fetched back after SetParameter so that the limits and display name
            // set below go to the instance the set holds, not just to the local object. The same
            // pattern is followed for every parameter in this class.
            pkHght = GetParameter(KeyPeakHeightPctThreshold) as DoubleParameter;
			// Percent threshold: 0 is allowed and 100 is excluded, so valid values are 0 <= x <
			// 100.
			DoubleParameterLimit limit0 = new DoubleParameterLimit(0.0,100.0,LimitType.Closed,LimitType.Open);
			pkHght.SetLimits(limit0);
			pkHght.DisplayName = Resources.PSetMassHunterResultFilters_PeakHeight;

			// Create the peak height threshold: default of 5000 and unbounded range
			DoubleParameter pkAbs = new DoubleParameter(5000.0, 5000.0, DataValueType.Integer,DataUnit.Undefined,
                                         DisplayPrecisionType.Decimal, 0);
            pkAbs.ConversionSupport = ConversionSupport.Unsupported;
			SetParameter(KeyPeakHeightAbsThreshold,pkAbs);
            pkAbs = GetParameter(KeyPeakHeightAbsThreshold) as DoubleParameter;
			// The absolute threshold has no upper bound and must be 0 or more.
			DoubleParameterLimit limit2 = new DoubleParameterLimit(0.0,0.0,LimitType.Closed,LimitType.None);
			pkAbs.SetLimits(limit2);
			pkAbs.DisplayName = Resources.PSetMassHunterResultFilters_PeakHeightCounts;

			// Create the max count
			CreateMaxCountParameter(null);

			// Create the AcqTimeRange Parameters
			BoolParameter limAcqRangeParam = new BoolParameter(false);
			SetParameter(PSetMassHunterResultFilters.KeyLimitedAcqTimeRange, limAcqRangeParam);
            limAcqRangeParam = GetParameter(PSetMassHunterResultFilters.KeyLimitedAcqTimeRange) as BoolParameter;
			limAcqRangeParam.DefaultValue = false;
			limAcqRangeParam.DisplayName = Resources.PSetMassHunterResultFilters_RestrictRetentionTime;

			RangeCollectionParameter _acqTimeRange = new RangeCollectionParameter();
			_acqTimeRange.ConversionSupport = ConversionSupport.ScanInternally;
			SetParameter(PSetMassHunterResultFilters.KeyAcqTimeRanges, _acqTimeRange);
            _acqTimeRange = GetParameter(PSetMassHunterResultFilters.KeyAcqTimeRanges) as RangeCollectionParameter;
			
			// Retention time range ends must be strictly greater than 0 and have no upper bound.
			limit0 = new DoubleParameterLimit(0.0,0.0,LimitType.Open,LimitType.None);
			DoubleParameterLimit limit1 = new DoubleParameterLimit(0.0,0.0,LimitType.Open,LimitType.None);
			RangeCollectionParameterLimit rangeCollLimitOriginal = new RangeCollectionParameterLimit(limit0,limit1);
			_acqTimeRange.SetLimits(rangeCollLimitOriginal);
			_acqTimeRange.DisplayName = Resources.PSetMassHunterResultFilters_RetentionTime;

			// Retention times are shown in minutes as single floats with 3 decimals. The default
			// value is then given the same units so that default and current value match.
			SetAppropriateDataUnitAndType(_acqTimeRange.Value);
			SetUnitAndPrecision(_acqTimeRange.DefaultValue,_acqTimeRange.Value);


			// Create the ChargeState Collection
			limit0 = new DoubleParameterLimit(0.0,0.0,LimitType.Closed,LimitType.None);
			limit1 = new DoubleParameterLimit(0.0,0.0,LimitType.Closed,LimitType.None);
			RangeParameterLimit rangeLimitOriginal = new RangeParameterLimit(limit0,limit1);

			BoolParameter limChargeStateParam = new BoolParameter(false);
			SetParameter(PSetMassHunterResultFilters.KeyLimitedChargeStates,limChargeStateParam);
            limChargeStateParam = GetParameter(PSetMassHunterResultFilters.KeyLimitedChargeStates) as BoolParameter;
			limChargeStateParam.DefaultValue = false;
			limChargeStateParam.DisplayName = Resources.PSetMassHunterResultFilters_RestrictChargeStates;

			RangeParameter _chargeState = new RangeParameter();
			_chargeState.Value.DataValueType = DataValueType.Integer;
			_chargeState.Value.DataUnit = DataUnit.Undefined;
			_chargeState.Value.PrecisionType = DisplayPrecisionType.Decimal;
			_chargeState.Value.PrecisionDigits = 0;
            _chargeState.ConversionSupport = ConversionSupport.Unsupported;
			SetParameter(PSetMassHunterResultFilters.KeyChargeStates,_chargeState);
            _chargeState = GetParameter(PSetMassHunterResultFilters.KeyChargeStates) as RangeParameter;

			// Each end of the charge state range must lie between 1 and 10, both ends included.
			limit0 = new DoubleParameterLimit(1.0,10.0,LimitType.Closed,LimitType.Closed);
			limit1 = new DoubleParameterLimit(1.0,10.0,LimitType.Closed,LimitType.Closed);
			rangeLimitOriginal = new RangeParameterLimit(limit0,limit1);
			_chargeState.SetLimits(rangeLimitOriginal);
			_chargeState.DisplayName = Resources.PSetMassHunterResultFilters_ChargeStates;

			// Create the Neutral Losses Collection after setting the major parameters
			BoolParameter findNeutLossParam = new BoolParameter(false);
			SetParameter(PSetMassHunterResultFilters.KeyFindNeutralLosses,findNeutLossParam);
            findNeutLossParam = GetParameter(PSetMassHunterResultFilters.KeyFindNeutralLosses) as BoolParameter;
			findNeutLossParam.DefaultValue = false;
			findNeutLossParam.DisplayName = Resources.PSetMassHunterResultFilters_RestrictToNeutralLosses;

			ICoreList<double> _defaultLossMsses = new CoreList<double>();
			ICoreList<double> _neutralLossMsses = new CoreList<double>();
			DoubleListParameter _limitedMasses = new DoubleListParameter(_defaultLossMsses,_neutralLossMsses,
                    DataValueType.Mass,DataUnit.Daltons,DisplayPrecisionType.Decimal, 4);
            _limitedMasses.ConversionSupport = ConversionSupport.ScanInternally;
            SetParameter(PSetMassHunterResultFilters.KeyNeutralLossMasses, _limitedMasses);
            _limitedMasses = GetParameter(PSetMassHunterResultFilters.KeyNeutralLossMasses) as DoubleListParameter;

            // Neutral loss masses must be strictly greater than 0 Da and have no upper bound. The
            // list starts empty.
            limit0 = new DoubleParameterLimit(0.0,0.0,LimitType.Open,LimitType.None);
			_limitedMasses.SetLimits(limit0);
			_limitedMasses.DisplayName = Resources.PSetMassHunterResultFilters_NeutralLossMass;

			// Only the display names of the two inclusion options depend on this flag; their
			// values do not.
			bool isBioconfirm = AppFeatureConfig.IsBioconfirm();
			// Create the Compounds with Zero Isotopes option.
			EnumParameter<InclusionType> genericCpdInclConfig = new EnumParameter<InclusionType>();
			SetParameter(PSetMassHunterResultFilters.KeyNoIsotopeCpds,genericCpdInclConfig);
            genericCpdInclConfig = GetParameter(PSetMassHunterResultFilters.KeyNoIsotopeCpds) as EnumParameter<InclusionType>;
			genericCpdInclConfig.Value = InclusionType.PreventInclusion;
			genericCpdInclConfig.DefaultValue = InclusionType.PreventInclusion;
			genericCpdInclConfig.DisplayName = isBioconfirm ? Resources.PSetMassHunterResultFilters_BiomoleculesWithoutIsotopes : Resources.PSetMassHunterResultFilters_CpdsWithoutIsotopes;
			
			// Create the Compounds with Zero Masses option.
			EnumParameter<InclusionType> cpdChargInclConfig = new EnumParameter<InclusionType>();
			SetParameter(PSetMassHunterResultFilters.KeyNoMassCpds,cpdChargInclConfig);
            cpdChargInclConfig = GetParameter(PSetMassHunterResultFilters.KeyNoMassCpds) as EnumParameter<InclusionType>;
			cpdChargInclConfig.Value = InclusionType.PreventInclusion;
			cpdChargInclConfig.DefaultValue = InclusionType.PreventInclusion;
			cpdChargInclConfig.DisplayName = isBioconfirm ? Resources.PSetMassHunterResultFilters_BiomoleculesWithoutMasses : Resources.PSetMassHunterResultFilters_CpdsWithoutMasses;

			// Create the MassRange Collection after setting the parameters used in CreateMassRange
			CreateLimitedMassRange(null);
			CreateMassRange(null);
			CreateMassTolerance(null);
			CreateMassFilterOptions();
			CreateMassSourceIsDatabase();

			// Create the quality score  Score of 70% here
			CreateQualityScore(null);

			// This must run last because it reads LimitedMassRange, MassSourceIsDatabase and the
			// other properties, and every key it indexes must already exist.
			UpdateReportableFlags();
		}

		/// <summary>
		/// Creates the mass range collection when null is passed; otherwise it only reapplies the
		/// display name, limits and units to the existing parameter. This lets VGetParameter repair
		/// a collection loaded from an older saved set.
		/// </summary>
		private void CreateMassRange(RangeCollectionParameter massRange)
		{
			if(massRange == null)
			{
				massRange = new RangeCollectionParameter();
                massRange.ConversionSupport = ConversionSupport.ScanInternally;
                SetParameter(PSetMassHunterResultFilters.KeyMassRangeCollection,massRange);
                massRange = GetParameter(PSetMassHunterResultFilters.KeyMassRangeCollection) as RangeCollectionParameter;
			}
			massRange.DisplayName = Resources.PSetMassHunterResultFilters_MassRange;	
			DoubleParameterLimit limit0 = new DoubleParameterLimit(0.0, 0.0, LimitType.Open,LimitType.None);
			DoubleParameterLimit limit1 = new DoubleParameterLimit(0.0, 0.0, LimitType.Open,LimitType.None);	
			RangeCollectionParameterLimit rangeCollLimitOriginal = new RangeCollectionParameterLimit(limit0,limit1);
			
			massRange.SetLimits(rangeCollLimitOriginal);

			SetAppropriateDataUnitAndTypeForMassRange(massRange.Value);
			SetUnitAndPrecisionForMassRange(massRange.DefaultValue,massRange.Value);
		}

		private void CreateLimitedMassRange(BoolParameter limMassRange)
		{
			if(limMassRange == null)
			{
				limMassRange = new BoolParameter(false);
				SetParameter(PSetMassHunterResultFilters.KeyLimitedMassRange,limMassRange);
                limMassRange = GetParameter(PSetMassHunterResultFilters.KeyLimitedMassRange) as BoolParameter;
				limMassRange.DefaultValue = false;
			}
			limMassRange.DisplayName = Resources.PSetMassHunterResultFilters_LimitedMassRangeDisp;
		}

		private void CreateMassTolerance(DoubleParameter massTolreance)
		{
			if(massTolreance == null)
			{
                massTolreance = new DoubleParameter(5.0, 5.0,DataValueType.Double, DataUnit.Ppm,DisplayPrecisionType.Decimal, 3);
                massTolreance.ConversionSupport = ConversionSupport.Unsupported;
                SetParameter(PSetMassHunterResultFilters.KeyMassTolerance,massTolreance );
                massTolreance = GetParameter(PSetMassHunterResultFilters.KeyMassTolerance) as DoubleParameter;
				// Tolerance must satisfy 0 < x <= 1000 ppm, so a tolerance of exactly 0 is
				// rejected.
				DoubleParameterLimit limit0 = new DoubleParameterLimit(0.0,1000,LimitType.Open,LimitType.Closed);
				massTolreance.SetLimits(limit0);	
				massTolreance.DisplayName = string.Empty;			
			}
			// The default is reset to 5 ppm even for a tolerance loaded from a saved set, while
			// the loaded value itself is kept.
			massTolreance.DefaultValue = 5;   //nominal tolerance of 5 ppm
		}

		private void CreateMassFilterOptions()
		{
			List<MassHunterMassFilterOptions> filterMassValueChoice = new List<MassHunterMassFilterOptions>();
			  
			EnumParameter<MassHunterMassFilterOptions> filterOptions = new EnumParameter<MassHunterMassFilterOptions>();
			SetParameter(PSetMassHunterResultFilters.KeyFilterOptions,filterOptions );
            filterOptions = GetParameter(PSetMassHunterResultFilters.KeyFilterOptions) as EnumParameter<MassHunterMassFilterOptions>;

			filterOptions.Value = MassHunterMassFilterOptions.InclusionFilter;

			filterOptions.DefaultValue = MassHunterMassFilterOptions.InclusionFilter;
			filterOptions.DisplayName = Resources.PSetMassHunterResultFilters_FilterOptions;
			
			filterMassValueChoice.Add(MassHunterMassFilterOptions.InclusionFilter);
			filterMassValueChoice.Add(MassHunterMassFilterOptions.BioConfirm);
			// Only InclusionFilter and BioConfirm can be chosen, even if the enum defines other
			// members.
			filterOptions.RestrictValueToChoices = true;
			filterOptions.ValueChoices = filterMassValueChoice.ToArray();
		}

		private void CreateMassSourceIsDatabase()
		{
			BoolParameter massSrcIsDB = new BoolParameter(false);
			SetParameter(PSetMassHunterResultFilters.KeyMassSourceIsDatabase, massSrcIsDB);
            massSrcIsDB = GetParameter(PSetMassHunterResultFilters.KeyMassSourceIsDatabase) as BoolParameter;
			massSrcIsDB.DefaultValue = false;
			massSrcIsDB.DisplayName = Resources.PSetMassHunterResultFilters_Database;
		}

		private void CreateMaxCountParameter(LongParameter maxCnt)
		{
			if(maxCnt == null)
			{
				maxCnt = new LongParameter(100, 100, DataValueType.Integer,DataUnit.Undefined, DisplayPrecisionType.Decimal,0);
                maxCnt.ConversionSupport = ConversionSupport.Unsupported;
                SetParameter(PSetMassHunterResultFilters.KeyMaximumCount,maxCnt);
                maxCnt = GetParameter(PSetMassHunterResultFilters.KeyMaximumCount) as LongParameter; 
				// The count must be at least 1 and less than Int32.MaxValue, even though the
				// parameter holds a long.
				LongParameterLimit maxCntLimit = new LongParameterLimit(1,Int32.MaxValue,LimitType.Closed,LimitType.Open);
				maxCnt.SetLimits(maxCntLimit);
				maxCnt.DisplayName = Resources.PSetMassHunterResultFilters_MaxCpds;
			}
			else
			{
				// A loaded count gets the same limits as a new one, so older saved limits are
				// replaced.
				LongParameterLimit maxCntLimit = new LongParameterLimit(1,Int32.MaxValue,LimitType.Closed,LimitType.Open);
				maxCnt.SetLimits(maxCntLimit);
			}
		}

		private void CreateQualityScore(DoubleParameter qltyScore)
		{
			
			if(qltyScore == null)
			{
				qltyScore = new DoubleParameter(70,70, DataValueType.Integer,DataUnit.Undefined,DisplayPrecisionType.Decimal,2);
                qltyScore.ConversionSupport = ConversionSupport.Unsupported;
                SetParameter(PSetMassHunterResultFilters.KeyQualityScore,qltyScore);
                qltyScore = GetParameter(PSetMassHunterResultFilters.KeyQualityScore) as DoubleParameter;
				// The quality score must be between 0 and 100, both ends included. The default of
				// 70 is reapplied to loaded scores as well.
				DoubleParameterLimit limit0 = new DoubleParameterLimit(0,100,LimitType.Closed,LimitType.Closed);
				qltyScore.SetLimits(limit0);	
			}
			qltyScore.DefaultValue = 70;
			qltyScore.DisplayName = Resources.PSetMassHunterResultFilters_QualityScore;
		}

		private void CreateAbundanceFilter(EnumParameter<PeakFilterType> abundanceFilter)
		{
			if(abundanceFilter == null)
			{
				abundanceFilter = new EnumParameter<PeakFilterType>();
				SetParameter(KeyAbundanceFilterType,abundanceFilter);
                abundanceFilter = GetParameter(KeyAbundanceFilterType) as EnumParameter<PeakFilterType>;
				abundanceFilter.RestrictValueToChoices = true;
				// Only these four filter types can be chosen. The default of no filtering leaves
				// every threshold unreported.
				abundanceFilter.ValueChoices = new PeakFilterType[4]{PeakFilterType.NoFilteringApplied,PeakFilterType.AbsolutePeakHeight,
					PeakFilterType.RelatvePeakHeight,
					PeakFilterType.MaximumPeakCount};
				abundanceFilter.Value = PeakFilterType.NoFilteringApplied;
				abundanceFilter.DisplayName = Resources.PSetMassHunterResultFilters_AbundFilterType;
			}
			
			abundanceFilter.DefaultValue = PeakFilterType.NoFilteringApplied;
		}

		/// <summary>
		/// Makes a new parameter set with the same values as the source.
		/// </summary>
		/// <param name="source"></param>
		public PSetMassHunterResultFilters(PSetMassHunterResultFilters source):base(source)
		{
			// Flags are recalculated from the copied values so the copy reports the same
			// parameters as the source.
			UpdateReportableFlags();
		}

		private void SetAppropriateDataUnitAndType(RangeCollection rangeCol)
		{
			rangeCol.DataUnit = DataUnit.Minutes;
			rangeCol.DataValueType = DataValueType.SingleFloat;
			rangeCol.PrecisionType = DisplayPrecisionType.Decimal;
			rangeCol.PrecisionDigits = 3;
			// Null entries are skipped. Every other range takes the same unit and precision as the
			// collection.
			for(int i=0; i<rangeCol.Count; i++)
			{
				IRange rg = rangeCol[i];
				if (rg != null)
				{
					rg.DataValueType = DataValueType.SingleFloat;
					rg.DataUnit = DataUnit.Minutes;
					rg.PrecisionType = DisplayPrecisionType.Decimal;
					rg.PrecisionDigits = 3;
				}
			}
		}

		/// <summary>
		/// Copies units, value type and precision from the current value onto the collection and
		/// each of its ranges. The copying goes one way only, from rangeFromSet to
		/// rangeCollectionToSet.
		/// </summary>
		private void SetUnitAndPrecision(RangeCollection rangeCollectionToSet,RangeCollection rangeFromSet)
		{
			rangeCollectionToSet.DataUnit = rangeFromSet.DataUnit;
			rangeCollectionToSet.DataValueType = rangeFromSet.DataValueType;
			rangeCollectionToSet.PrecisionDigits = rangeFromSet.PrecisionDigits;
			rangeCollectionToSet.PrecisionType = rangeFromSet.PrecisionType;

			for(int i=0;i<rangeCollectionToSet.Count;i++)
			{
				rangeCollectionToSet[i].DataUnit = rangeFromSet.DataUnit;
				rangeCollectionToSet[i].DataValueType = rangeFromSet.DataValueType;
				rangeCollectionToSet[i].PrecisionDigits = rangeFromSet.PrecisionDigits;
                rangeCollectionToSet[i].PrecisionType = rangeFromSet.PrecisionType;
			}
		}

		/// <summary>
		/// Makes a copy of this parameter set.
		/// </summary>
		/// <returns></returns>
		protected override IParameter MakeClone() 
		{
			return new PSetMassHunterResultFilters(this);
		}

		/// <summary>
		/// A range whose start equals its end has zero width. For example, 5.0 to 5.0 makes this
		/// return false. An empty collection returns true, so callers check IsEmpty separately.
		/// </summary>
		private bool AreRangeWidthsGreaterThanZero(RangeCollection rangeColl)
		{
			for(int i=0; i<rangeColl.Count;i++)
			{
				if(rangeColl[i].Start == rangeColl[i].End)
				{
					return false;
				}
			}
			return true; 
		}

		/// <summary>
		/// Validates this parameter set
		/// </summary>
		/// <returns>true - valid; false - invalid</returns>
		public override bool Validate() 
		{
			// The whole validation and the flag update are done under a lock on this instance, so
			// two threads cannot interleave the per-parameter IsValid updates.
			lock(this)
			{
				// The range and list checks below run only when every parameter already passes its
				// own limits. When base validation fails, the earlier per-parameter messages stay
				// as they were.
				bool isValid = base.Validate(); // validates all parameters in set
				if (isValid)
				{
					// Acquisition Time Range
					if(LimitedAcqTimeRange)
					{
						// When the retention time restriction is on, the check fails if there are
						// no ranges or if any range has zero width.
						if(AcqTimeRanges.IsEmpty()||(!AreRangeWidthsGreaterThanZero(AcqTimeRanges)))
						{
							isValid = false;
							StringBuilder msg = new StringBuilder();
							msg.Append(Resources.PSetMassHunterResultFilters_ValidationMsg_1);
							this[KeyAcqTimeRanges].IsValid = false;
							this[KeyAcqTimeRanges].ValidationMessage = msg.ToString();
						}
					} 
					else
					{
						// With the restriction off, any earlier error on the ranges is cleared, so
						// a stale message does not linger.
						this[KeyAcqTimeRanges].IsValid = true;
						this[KeyAcqTimeRanges].ValidationMessage = String.Empty;				
					}
 
					// Mass Range
					if(LimitedMassRange & !MassSourceIsDatabase)
					{
						if(MassRange.IsEmpty())
						{
							isValid = false;
							StringBuilder msg = new StringBuilder();
							msg.Append(Resources.PSetMassHunterResultFilters_ValidationMsg_2);
							this[KeyMassRangeCollection].IsValid = false;
							this[KeyMassRangeCollection].ValidationMessage = msg.ToString();					
						}
					} 
					else
					{
						this[KeyMassRangeCollection].IsValid = true;
						this[KeyMassRangeCollection].ValidationMessage = String.Empty;				
					}
  
					// Charge States
					if(LimitedChargeStates)
					{
						// Charge states are checked only for emptiness; the 1 to 10 limits are
						// enforced by base validation.
						if(ChargeStates.IsEmpty())
						{
							isValid = false;
							StringBuilder msg = new StringBuilder();
							msg.Append(Resources.PSetMassHunterResultFilters_ValidationMsg_3);
							this[KeyChargeStates].IsValid = false;
							this[KeyChargeStates].ValidationMessage = msg.ToString();
						}
					} 
					else
					{
						this[KeyChargeStates].IsValid = true;
						this[KeyChargeStates].ValidationMessage = String.Empty;				
					}
  
					// Neutral Losses
					if(FindNeutralLosses)
					{
						// Turning on neutral losses with an empty mass list makes the set invalid.
						if(NeutralLossMasses.Count==0)
						{
							isValid = false;
							StringBuilder msg = new StringBuilder();
							msg.Append(Resources.PSetMassHunterResultFilters_ValidationMsg_4);
							this[KeyNeutralLossMasses].IsValid = false;
							this[KeyNeutralLossMasses].ValidationMessage = msg.ToString();
						}
					}
					else
					{
						this[KeyNeutralLossMasses].IsValid = true;
						this[KeyNeutralLossMasses].ValidationMessage = String.Empty;				
					}
				}

				this.IsValid = isValid;
				// Report flags are refreshed after every validation, whether it passes or fails,
				// so they follow the current switch values.
				this.UpdateReportableFlags();
				return isValid;
			}
		}

		/// <summary>
		/// Makes certain flags are set to the correct states
		/// so that reports contain the correct parameters
		/// </summary>
		private void UpdateReportableFlags()
		{
			// Hard code these flags off.  They are never applicable.
			this[KeyNoIsotopeCpds].IsReportable = false;
			this[KeyNoMassCpds].IsReportable = false;

			// Abundance Filter
			PeakFilterType filtType = AbundanceFilterType;
			// All four abundance parameters are first turned off. Then only those whose bit is set
			// in the filter type are turned back on. PeakFilterType is tested as bit flags, so a
			// value that combines the RelatvePeakHeight and MaximumPeakCount bits reports both the
			// percent threshold and the maximum count.
			this[KeyAbundanceFilterType].IsReportable = false;
			this[KeyPeakHeightAbsThreshold].IsReportable = false;
			this[KeyPeakHeightPctThreshold].IsReportable = false;
			this[KeyMaximumCount].IsReportable = false;

			if (((int)filtType&(int)PeakFilterType.RelatvePeakHeight) >0)
			{
				this[KeyPeakHeightPctThreshold].IsReportable=true;
			}

			if (((int)filtType&(int)PeakFilterType.AbsolutePeakHeight) >0)
			{
				this[KeyPeakHeightAbsThreshold].IsReportable=true;
			}

			if (((int)filtType&(int)PeakFilterType.MaximumPeakCount) >0)
			{
				this[KeyMaximumCount].IsReportable=true;
			}

			// Mass Filtering
			if(LimitedMassRange)
			{
				// The filter option, tolerance and database source appear in reports only while
				// the mass range restriction is on.
				this[KeyFilterOptions].IsReportable = true; 
				this[KeyMassTolerance].IsReportable = true; 
				this[KeyMassSourceIsDatabase].IsReportable = true;
			}
			else
			{
				this[KeyFilterOptions].IsReportable = false; 
				this[KeyMassTolerance].IsReportable = false; 
				this[KeyMassSourceIsDatabase].IsReportable = false;
			}

			if(MassSourceIsDatabase)
			{
				this[KeyMassRangeCollection].IsReportable = false; 
			}
			else
			{
				this[KeyMassRangeCollection].IsReportable = true;
			}

			// Acq Time Range
			this[KeyLimitedAcqTimeRange].IsReportable = !LimitedAcqTimeRange;
			// Each collection is reported only while its restriction is switched on.
			this[KeyAcqTimeRanges].IsReportable = LimitedAcqTimeRange;

			// Mass Range
			this[KeyLimitedMassRange].IsReportable = !LimitedMassRange;
			this[KeyMassRangeCollection].IsReportable = LimitedMassRange;

			// Charge States
			this[KeyLimitedChargeStates].IsReportable = !LimitedChargeStates;
			this[KeyChargeStates].IsReportable = LimitedChargeStates;

			// Limit Losses
			this[KeyFindNeutralLosses].IsReportable = !FindNeutralLosses;
			this[KeyNeutralLossMasses].IsReportable = FindNeutralLosses;

			// Always true!
			this[KeyQualityScore].IsReportable = true;
		}

		/// <summary>
		/// Parameters missing from older saved sets are created here on first request. Existing
		/// ones are passed back through their Create method so that limits, defaults and display
		/// names match the current ones. Any new parameter must be handled here as well as in the
		/// constructor, or it will be absent after loading an older set.
		/// </summary>
		protected override IParameter VGetParameter(string key)
		{
			if (key==KeyFilterOptions) // If being asked for, make it!
			{
				if(!ContainsKey(key))
				{
					CreateMassFilterOptions();
				}
			}

			else if (key == KeyMassTolerance) // If being asked for, make it!
			{
				if(!ContainsKey(key))
				{
					CreateMassTolerance(null);
				}
				else
				{
					DoubleParameter massTol = GetParameter(KeyMassTolerance) as DoubleParameter;
					CreateMassTolerance(massTol);
				}
			}

			else if (key == KeyMassSourceIsDatabase) // If being asked for, make it!
			{
				if(!ContainsKey(key))
				{
					CreateMassSourceIsDatabase();
				}
			}

			else if (key == KeyLimitedMassRange) // If being asked for, make it!
			{
				if(!ContainsKey(key))
				{
					CreateLimitedMassRange(null);
				}
				else
				{
					BoolParameter limBool = GetParameter(KeyLimitedMassRange) as BoolParameter;
					CreateLimitedMassRange(limBool);
				}
			}

			else if (key == KeyMassRangeCollection) // If being asked for, make it!
			{
				if(!ContainsKey(key))
				{
					CreateMassRange(null);
				}
				else
				{
					RangeCollectionParameter rgCollParam = GetParameter(KeyMassRangeCollection) as 
												RangeCollectionParameter;
					CreateMassRange(rgCollParam);
				}
			}

			else if (key == KeyMassRange)// remove this parameter, if requested - obsolete.
			{
				if(ContainsKey(key))
				{
					RemoveParameter(key);	
					return base.VGetParameter(KeyMassRangeCollection);
				}
			}

			else if (key == KeyMaximumCount)// If being asked for, make it!
			{
				if(!ContainsKey(key))
				{
					CreateMaxCountParameter(null);
				}
				else
				{
					LongParameter maxCount = GetParameter(KeyMaximumCount) as 
						LongParameter;
					CreateMaxCountParameter(maxCount);
				}
			}

			else if (key == KeyQualityScore)// If being asked for, make it!
			{
				if(!ContainsKey(key))
				{
					CreateQualityScore(null);
				}
				else
				{
					DoubleParameter qltyScore = GetParameter(KeyQualityScore) as 
						DoubleParameter;
					CreateQualityScore(qltyScore);
				}
			}


			else if (key == KeyAbundanceFilterType)// If being asked for, make it!
			{
				if(!ContainsKey(key))
				{
					CreateAbundanceFilter(null);
				}
				else
				{
					EnumParameter<PeakFilterType> absFilter = GetParameter(KeyAbundanceFilterType) as 
						EnumParameter<PeakFilterType>;
					CreateAbundanceFilter(absFilter);
				}
			}

			// return the stuff
			return base.VGetParameter(key);
		}

		/// <summary>
		/// Clone method
		/// </summary>
		/// <returns></returns>
		public IPSetMassHunterResultFilters Clone()
		{
			return MakeClone() as IPSetMassHunterResultFilters;
		}

		/// <summary>
		/// Equals method
		/// </summary>
		/// <param name="other"></param>
		/// <returns></returns>
		public bool Equals(IPSetMassHunterResultFilters other)
		{
			return base.Equals(other);
		}

		/// <summary>
		/// Reads in the parameters.
		/// </summary>
		/// <param name="paramUsageKey"></param>
		/// <param name="reader"></param>
		protected override void VReadObsoleteParameter(string paramUsageKey, XmlReader reader)
		{

			// Converts a saved single mass range into one entry of the mass range collection. An
			// empty or null range is dropped, so the collection stays as it was.
			if ((paramUsageKey == PSetMassHunterResultFilters.KeyMassRange))
			{
				RangeParameter oldMassRange = new RangeParameter();
				oldMassRange.ReadXml(reader.ReadSubtree());
				if(oldMassRange != null)
				{
					IRange rg = oldMassRange.Value;
					if(rg != null && !rg.IsEmpty())
					{
						RangeCollectionParameter massRange = (GetParameter(KeyMassRangeCollection) as RangeCollectionParameter);
						// The added range still carries the units it was saved with. The next two
						// calls change it and the collection to Daltons per charge with 4
						// decimals.
						massRange.Value.Add(oldMassRange.Value);
						// convert the unit.  
						SetAppropriateDataUnitAndTypeForMassRange(massRange.Value);
						SetUnitAndPrecisionForMassRange(massRange.DefaultValue,massRange.Value);
					}
				}
			}
		}

		/// <summary>
		/// Indicates whether results are restricted to the acquisition time ranges.
		/// </summary>
		public bool LimitedAcqTimeRange
		{
			get 
			{ 
				IBoolParameter bp = this[KeyLimitedAcqTimeRange] as IBoolParameter;
				return bp.Value;
			}
			set 
			{ 
				IBoolParameter bp = this[KeyLimitedAcqTimeRange] as IBoolParameter;
				bp.Value = value;
				if (!value)
				{
					// must set applicable to false first
					// since IsReportable cannot be true if Applicable
					// is not true first.
					this[KeyAcqTimeRanges].Applicable=false;
				}
				else
				{
					this[KeyAcqTimeRanges].Applicable=true;
				}
			}
		}

		/// <summary>
		/// Access to acqTimeRanges
		/// </summary>
		public RangeCollection AcqTimeRanges
		{
			get 
			{ 
				IRangeCollectionParameter rp = this[KeyAcqTimeRanges] as IRangeCollectionParameter;
				return rp.Value;
			}
			set 
			{ 
				IRangeCollectionParameter rp = this[KeyAcqTimeRanges] as IRangeCollectionParameter;
				rp.Value = value;
			}
		}

		/// <summary>
		/// Indicates the chosen range of masses - do not find compounds
		/// outside this range.
		/// </summary>
		public bool LimitedMassRange
		{
			get 
			{ 
				IBoolParameter bp = this[KeyLimitedMassRange] as IBoolParameter;
				return bp.Value;
			}
			set 
			{ 
				IBoolParameter bp = this[KeyLimitedMassRange] as IBoolParameter;
				bp.Value = value;
				if (!value)
				{
					// must set applicable to false first
					// since IsReportable cannot be true if Applicable
					// is not true first.
					this[KeyMassRangeCollection].Applicable=false;
				}
				else
				{
					this[KeyMassRangeCollection].Applicable=true;
				}
			}
		}

		/// <summary>
		/// Access to the mass range range object
		/// </summary>
		public RangeCollection MassRange
		{
			get 
			{ 
				IRangeCollectionParameter rp = this[KeyMassRangeCollection] as IRangeCollectionParameter;
				return rp.Value;
			}
			set 
			{ 
				IRangeCollectionParameter rp = this[KeyMassRangeCollection] as IRangeCollectionParameter;
				rp.Value = value;
				// A collection assigned from outside is converted to Daltons per charge with 4
				// decimals, including all of its ranges.
				SetAppropriateDataUnitAndTypeForMassRange(rp.Value);
			}
		}

		/// <summary>
		/// Indicates whether results are restricted to the chosen range of charge states.
		/// </summary>
		public bool LimitedChargeStates
		{
			get 
			{ 
				IBoolParameter bp = this[KeyLimitedChargeStates] as IBoolParameter;
				return bp.Value;
			}
			set 
			{ 
				IBoolParameter bp = this[KeyLimitedChargeStates] as IBoolParameter;
				bp.Value = value;
				if (!value)
				{
					// must set applicable to false first
					// since IsReportable cannot be true if Applicable
					// is not true first.
					this[KeyChargeStates].Applicable=false;
				}
				else
				{
					this[KeyChargeStates].Applicable=true;
				}
			}
		}

		/// <summary>
		/// Access to the chargeState range object
		/// </summary>
		public IRange ChargeStates
		{
			get 
			{ 
				IRangeParameter rp = this[KeyChargeStates] as IRangeParameter;
				return rp.Value;
			}
			set 
			{ 
				IRangeParameter rp = this[KeyChargeStates] as IRangeParameter;
				rp.Value = value;			
			}
		}

		/// <summary>
		/// Whether we are using an absolute height or relative peak height filter.
		/// Note that this filter is not always applicable, such as for instace when
		/// mass spectroscopy filtering is performed a posteori (after other filtering 
		/// is performed,as opposed to the new default of filtering results first
		/// based on mass.
		/// </summary>
		public PeakFilterType AbundanceFilterType
		{
			get 
			{ 
				IEnumParameter<PeakFilterType> ep = this[KeyAbundanceFilterType] as IEnumParameter<PeakFilterType>;
				return ep.Value;
			}
			set 
			{ 
				IEnumParameter<PeakFilterType> ep = this[KeyAbundanceFilterType] as IEnumParameter<PeakFilterType>;
				ep.Value = value;		
			}
		}

		/// <summary>
		/// Absolute Peak Height Threshold
		/// </summary>
		public double PeakHeightAbsThreshold
		{
			get 
			{
				IDoubleParameter ap = this[KeyPeakHeightAbsThreshold] as IDoubleParameter;
				return ap.Value;
			}
			set 
			{ 
				IDoubleParameter ap = this[KeyPeakHeightAbsThreshold] as IDoubleParameter;
				ap.Value = value;
			}
		}

		/// <summary>
		/// Percentage of the largest peak that is considered
		/// to be noise (no compounds will be included in the compound
		/// list that have peaks smaller/with less abundance than 
		/// this threshold.
		/// </summary>
		public double PeakHeightPctThreshold
		{
			get 
			{
				IDoubleParameter ap = this[KeyPeakHeightPctThreshold] as IDoubleParameter;
				return ap.Value;
			}
			set
			{ 
				IDoubleParameter ap = this[KeyPeakHeightPctThreshold] as IDoubleParameter;
				ap.Value = value;
			}
		}

		/// <summary>
		/// Maximum number of Compounds to keep in the Compound list
		/// </summary>
		public long MaximumCount
		{
			get 
			{
				ILongParameter mc = this[KeyMaximumCount] as ILongParameter;
				return mc.Value;
			}
			set 
			{ 
				ILongParameter mc = this[KeyMaximumCount] as ILongParameter;
				mc.Value = value;
			}
		}

		/// <summary>
		/// Whether you are looking to use the parent masses or look for 
		/// abundance filtering based on neutral losses.
		/// </summary>
		public bool FindNeutralLosses
		{
			get 
			{ 
				IBoolParameter bp = this[KeyFindNeutralLosses] as IBoolParameter;
				return bp.Value;
			}
			set 
			{ 
				IBoolParameter bp = this[KeyFindNeutralLosses] as IBoolParameter;
				bp.Value = value;
				if (!value)
				{
					// must set applicable to false first
					// since IsReportable cannot be true if Applicable
					// is not true first.
					this[KeyNeutralLossMasses].Applicable=false;
				}
				else
				{
					this[KeyNeutralLossMasses].Applicable=true;
				}
			}
		}

		/// <summary>
		/// Limited list of masses used for neutral loss abundance filtering
		/// </summary>
		public ICoreList<double> NeutralLossMasses
		{
			get 
			{ 
				IDoubleListParameter cp = this[KeyNeutralLossMasses] as IDoubleListParameter;
				return cp.Value;
			}
			set 
			{ 
				IDoubleListParameter cp = this[KeyNeutralLossMasses] as IDoubleListParameter;
				cp.Value = value;
			}
		}

		/// <summary>
		/// Include compounds with no isotope data.
		/// </summary>
		public InclusionType NoIsotopeCpds
		{
			get 
			{ 
				IEnumParameter<InclusionType> ep = this[KeyNoIsotopeCpds] as IEnumParameter<InclusionType>;
				return ep.Value;
			}
			set 
			{ 
				IEnumParameter<InclusionType> ep = this[KeyNoIsotopeCpds] as IEnumParameter<InclusionType>;
				ep.Value = value;
			}
		}

		/// <summary>
		/// Include compounds with no mass data.
		/// </summary>
		public InclusionType NoMassCpds
		{
			get 
			{ 
				IEnumParameter<InclusionType> ep = this[KeyNoMassCpds] as IEnumParameter<InclusionType>;
				return ep.Value;
			}
			set 
			{ 
				IEnumParameter<InclusionType> ep = this[KeyNoMassCpds] as IEnumParameter<InclusionType>;
				ep.Value = value;
			}
		}

		/// <summary>
		/// How to apply the mass filter
		/// </summary>
		public MassHunterMassFilterOptions FilterOptions
		{
			get 
			{ 
				IEnumParameter<MassHunterMassFilterOptions> ep = this[KeyFilterOptions] as IEnumParameter<MassHunterMassFilterOptions>;
				return ep.Value;
			}
			set 
			{ 
				IEnumParameter<MassHunterMassFilterOptions> ep = this[KeyFilterOptions] as IEnumParameter<MassHunterMassFilterOptions>;
				ep.Value = value;
			}
		}

		/// <summary>
		/// The mass tolerance in ppm
		/// </summary>
		public double MassTolerance
		{
			get 
			{
				IDoubleParameter massTol = this[KeyMassTolerance] as IDoubleParameter;
				return massTol.Value;
			}
			set 
			{ 
				IDoubleParameter massTol = this[KeyMassTolerance] as IDoubleParameter;
				massTol.Value = value;
			}
		}

		/// <summary>
		/// If true, ignore the positive inclusion and exclusion mass range collection
		/// because masses are obtained from a previously generated and saved database.
		/// </summary>
		public bool MassSourceIsDatabase
		{
			get
			{
				IBoolParameter massSrcIsDB = this[KeyMassSourceIsDatabase] as IBoolParameter;
				return massSrcIsDB.Value;
			}
			set
			{
				IBoolParameter massSrcIsDB = this[KeyMassSourceIsDatabase] as IBoolParameter;
				massSrcIsDB.Value = value;
			}
		}

		/// <summary>
		/// Quality score filter
		/// </summary>
		public double QualityScore
		{
			get 
			{
				IDoubleParameter cp = this[KeyQualityScore] as IDoubleParameter;
				return cp.Value;
			}
			set 
			{ 
				IDoubleParameter cp = this[KeyQualityScore] as IDoubleParameter;
				cp.Value = value;
			}
		}






		/// <summary>
		/// Sets appropriate units and type for Mass Range
		/// </summary>
		/// <param name="rangeCol"></param>
		private void SetAppropriateDataUnitAndTypeForMassRange(RangeCollection rangeCol)
		{
			// Mass ranges are shown in Daltons per charge as doubles with 4 decimals. Ranges that
			// are null inside the collection are skipped.
			rangeCol.DataUnit = DataUnit.DaltonsPerCharge;
			rangeCol.DataValueType = DataValueType.Double;
			rangeCol.PrecisionType = DisplayPrecisionType.Decimal;
			rangeCol.PrecisionDigits = 4;
			for(int i=0; i<rangeCol.Count; i++)
			{
				IRange rg = rangeCol[i];
				if (rg != null)
				{
					rg.DataValueType = DataValueType.Double;
					rg.DataUnit = DataUnit.DaltonsPerCharge;
					rg.PrecisionType = DisplayPrecisionType.Decimal;
					rg.PrecisionDigits = 4;
				}
			}
		}

		/// <summary>
		/// Copies units, value type and precision from rangeFromSet onto the collection and each of
		/// its ranges. rangeFromSet itself is not changed.
		/// </summary>
		private void SetUnitAndPrecisionForMassRange(RangeCollection rangeCollectionToSet,RangeCollection rangeFromSet)
		{
			rangeCollectionToSet.DataUnit = rangeFromSet.DataUnit;
			rangeCollectionToSet.DataValueType = rangeFromSet.DataValueType;
			rangeCollectionToSet.PrecisionDigits = rangeFromSet.PrecisionDigits;
			rangeCollectionToSet.PrecisionType = rangeFromSet.PrecisionType;

			for(int i=0;i<rangeCollectionToSet.Count;i++)
			{
				rangeCollectionToSet[i].DataUnit = rangeFromSet.DataUnit;
				rangeCollectionToSet[i].DataValueType = rangeFromSet.DataValueType ;
				rangeCollectionToSet[i].PrecisionDigits = rangeFromSet.PrecisionDigits;
				rangeCollectionToSet[i].PrecisionType = rangeFromSet.PrecisionType;
			}
		}

		/// <summary>
		/// Key for Limited AcqTime
		/// </summary>
		public static readonly string KeyLimitedAcqTimeRange = "LimitedAcqTimeRange";
		
		/// <summary>
		/// Key for AcqTime Range Collection
		/// </summary>
		public static readonly string KeyAcqTimeRanges = "AcqTimeRanges";
		/// <summary>
		/// Key for LimitedMass Range
		/// </summary>
		public static readonly string KeyLimitedMassRange = "LimitedMassRange";

		/// <summary>
		/// Key for Mass Range
		/// </summary>
		public static readonly string KeyMassRange = "MassRange";

		/// <summary>
		/// Key for Mass Range Collection
		/// </summary>
		public static readonly string KeyMassRangeCollection = "MassRangeCollection";
		
		/// <summary>
		/// Key for Limited Charge State 
		/// </summary>
		public static readonly string KeyLimitedChargeStates = "LimitedChargeStates";
		
		/// <summary>
		/// Key for Charge State range
		/// </summary>
		public static readonly string KeyChargeStates = "ChargeStates";

		/// <summary>
		/// Key for indentifying the Abundance Filter to use in the
		/// determination of mass correleation
		/// </summary>
		public static readonly string KeyAbundanceFilterType = "AbundanceFilterType";

		/// <summary>
		/// Key for the peak height absolute threshold.
		/// </summary>
		public static readonly string KeyPeakHeightAbsThreshold = "PeakHeightAbsThreshold";

		/// <summary>
		/// Key for the X percent peak height threshold parameter
		/// </summary>
		public static readonly string KeyPeakHeightPctThreshold = "PeakHeightPctThreshold";

		/// <summary>
		/// Key for the maximum number of compounds to keep in the compound list
		/// </summary>
		public static readonly string KeyMaximumCount = "MaximumCount";

		/// <summary>
		/// Key to denote whether the neutral loss filter is on or off
		/// </summary>
		public static readonly string KeyFindNeutralLosses = "FindNeutralLosses";

		/// <summary>
		/// Key for the neutral loss masses
		/// </summary>
		public static readonly string KeyNeutralLossMasses = "NeutralLossMasses";

		/// <summary>
		/// For including compounds with no isotopes - 
		/// Even though it is an abundance filter, this filter is actually
		/// applied later in the process.
		/// </summary>
		public static readonly string KeyNoIsotopeCpds = "NoIsotopeCpds";

		/// <summary>
		/// For including compounds with no masses - 
		/// Even though it is an abundance filter, this filter is actually
		/// applied later in the process.
		/// </summary>
		public static readonly string KeyNoMassCpds = "NoMassCpds";

		/// <summary>
		/// The masss tolerance in ppm
		/// </summary>
		public static readonly string KeyMassTolerance = "MassTolerance";

		/// <summary>
		/// Key for how the mass filter is applied.
		/// </summary>
		public static readonly string KeyFilterOptions = "FilterOption";

		/// <summary>
		/// When set, ignores the positive inclusion and exclusion mass
		/// range collection.  The ranges are instead *loaded from the
		/// previously generated database.
		/// </summary>
		public static readonly string KeyMassSourceIsDatabase = "MassSourceIsDatabase";

		/// <summary>
		/// Filters based on quality score
		/// </summary>
		public static readonly string KeyQualityScore = "QualityScore";
    }
}
