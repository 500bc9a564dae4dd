using System;
using System.Text;

namespace Agilent.MassSpectrometry.DataAnalysis
{
	/// <summary>
	/// The IPSet interface provides limited access to a PSetFindCpdsAutoMsMs object
	/// </summary>
	[Serializable]
	public class PSetFindCpdsAutoMsMs : ParameterSet, IPSetFindCpdsAutoMsMs
	{
		private readonly int m_version;

		#region Constructors
		/// <summary>
		/// This constructor creates the parameter set 
		/// </summary>
		public PSetFindCpdsAutoMsMs()
			: base()
		{
			DoubleParameter param = null;
			DoubleParameterLimit limit = null;
			BoolParameter bparam = null;
			LongParameter lparam = null;
			LongParameterLimit longLimit = null;
			EnumParameter<BackgroundSourceType> backSourceType = null;

			param = new DoubleParameter(0.25, 0.25, DataValueType.TypeRetentionTime, DataUnit.Min);
			param.ConversionSupport = ConversionSupport.ConvertUnitFactor;
			SetParameter(KeyRetentionTimeWindow, param);
			param = GetParameter(KeyRetentionTimeWindow) as DoubleParameter;

			// The retention time window must be from 0 to 2 minutes, inclusive. The default is
			// 0.25.
			limit = new DoubleParameterLimit(0, 2, LimitType.Inclusive, LimitType.Inclusive);
			param.SetLimits(limit);
			param.DisplayName = Resources.PSetFindCpdAutoMSMS_RetentionTimeWindow;
			// Set the A threshold to default equal to 1000.  The thershold can not be negative.
			param = new DoubleParameter(1000, 1000, DataValueType.TypeAbundance, 
				DataUnit.Unitless, DisplayPrecisionType.DisplayPrecision, 0); 
			param.ConversionSupport = ConversionSupport.ConvertNoFactor;
			SetParameter(KeyAbundanceThresholdPositive, param);
			param = GetParameter(KeyAbundanceThresholdPositive) as DoubleParameter;
			// Lower bound 0 with no upper bound. The same limit object is also applied to the
			// negative threshold below.
			limit = new DoubleParameterLimit(0, 0, LimitType.Inclusive, LimitType.NotSupported);
			param.SetLimits(limit);
			param.DisplayName = Resources.PSetFindCpdAutoMSMS_PositiveMSMSTICThreshold;

			param = new DoubleParameter(1000, 1000, DataValueType.TypeAbundance,
				DataUnit.Unitless, DisplayPrecisionType.DisplayPrecision, 0);
			param.ConversionSupport = ConversionSupport.ConvertNoFactor;
			SetParameter(KeyAbundanceThresholdNegative, param);
			param = GetParameter(KeyAbundanceThresholdNegative) as DoubleParameter;
			param.SetLimits(limit);
			param.DisplayName = Resources.PSetFindCpdAutoMSMS_NegativeMSMSTICThreshold;

			param = new DoubleParameter(0.05, 0.05, DataValueType.TypeMass, DataUnit.MassUnits);
            param.ConversionSupport = ConversionSupport.ConvertUnitFactor;
			SetParameter(KeyMzTolerance, param);
			param = GetParameter(KeyMzTolerance) as DoubleParameter;
			// The tolerance must be from 0.001 to 1 m/z, inclusive.
			limit = new DoubleParameterLimit(0.001, 1, LimitType.Inclusive, LimitType.Inclusive);
			param.SetLimits(limit);
			param.DisplayName = Resources.PSetFindCpdAutoMSMS_MassMatchTolerance;

			bparam = new BoolParameter(false);
			SetParameter(KeyLimitCompounds, bparam);
			bparam = GetParameter(KeyLimitCompounds) as BoolParameter;
			bparam.Value = false;
			bparam.DefaultValue = false;
			bparam.DisplayName = Resources.PSetFindCpdAutoMSMS_LimitToLargest;

			lparam = new LongParameter(50, 50);
			lparam.ConversionSupport = ConversionSupport.ConvertNoFactor;
			SetParameter(KeyMaxCompounds, lparam);
			lparam = GetParameter(KeyMaxCompounds) as LongParameter;
			// At least one compound, with no upper bound.
			longLimit = new LongParameterLimit(1, 0, LimitType.Inclusive, LimitType.NotSupported);
			lparam.SetLimits(longLimit);
			lparam.DisplayName = Resources.PSetFindCpdAutoMSMS_MaxNumberCpds;

			lparam = new LongParameter(5, 5);
			lparam.ConversionSupport = ConversionSupport.ConvertNoFactor;
			SetParameter(KeyMaxBackgroundCnt, lparam);
			lparam = GetParameter(KeyMaxBackgroundCnt) as LongParameter;
			// At least one background compound, with no upper bound.
			longLimit = new LongParameterLimit(1, 0, LimitType.Inclusive, LimitType.NotSupported);
			lparam.SetLimits(longLimit);
			lparam.DisplayName = Resources.PSetFindCpdAutoMSMS_OmitBackgroundCpds;

			bparam = new BoolParameter(true);
			SetParameter(KeyGenerateMsMsChrom, bparam);
			bparam = GetParameter(KeyGenerateMsMsChrom) as BoolParameter;
			bparam.Value = true;
			bparam.DefaultValue = true;
			bparam.DisplayName = Resources.PSetFindCpdAutoMSMS_ExtractECC;

			bparam = new BoolParameter(true);
			SetParameter(KeyGenerateMsChrom, bparam);
			bparam = GetParameter(KeyGenerateMsChrom) as BoolParameter;
			bparam.Value = true;
			bparam.DefaultValue = true;
			bparam.DisplayName = Resources.PSetFindCpdAutoMSMS_ExtractEIC;

			param = new DoubleParameter(75.0, 75.0, DataValueType.TypeMass, DataUnit.MassUnits);
			param.ConversionSupport = ConversionSupport.ConvertNoFactor;
            SetParameter(KeyEicMzExpansion, param);
            param = GetParameter(KeyEicMzExpansion) as DoubleParameter;

			// The expansion must be at least 50 m/z, with no upper bound. The default is 75.
			limit = new DoubleParameterLimit(50, 0, LimitType.Inclusive, LimitType.NotSupported);
			param.SetLimits(limit);
			param.DisplayName = Resources.PSetFindCpdAutoMSMS_EICSingleMzExpansion;

			param = new DoubleParameter(0.5, 0.5, DataValueType.TypeRetentionTime, DataUnit.Min);
			param.ConversionSupport = ConversionSupport.ConvertUnitFactor;
			SetParameter(KeyMinimumEicWidth, param);
			param = GetParameter(KeyMinimumEicWidth) as DoubleParameter;
			// Neither bound is enforced on the minimum width.
			limit = new DoubleParameterLimit(0, 0, LimitType.NotSupported, LimitType.NotSupported);
			param.SetLimits(limit);

			// Created with false, then set to true for both its value and its default.
			bparam = new BoolParameter(false);
			SetParameter(KeyIntegrateEic, bparam);
			bparam = GetParameter(KeyIntegrateEic) as BoolParameter;
            bparam.Value = true;
            bparam.DefaultValue = true;

            CreateGenerateMsMsSpec(null);

			bparam = new BoolParameter(false);
			SetParameter(KeyGenerateMsSpectra, bparam);
			bparam = GetParameter(KeyGenerateMsSpectra) as BoolParameter;
			bparam.Value = false;
			bparam.DefaultValue = false;
			bparam.DisplayName = Resources.PSetFindCpdAutoMSMS_ExtractMS;

			backSourceType = new EnumParameter<BackgroundSourceType>();
			SetParameter(KeyBackgroundSource, backSourceType);
			backSourceType = GetParameter(KeyBackgroundSource) as EnumParameter<BackgroundSourceType>;
			SetBackGroundSources(backSourceType);
			backSourceType.Value = BackgroundSourceType.AllCompounds;
			backSourceType.DefaultValue = BackgroundSourceType.AllCompounds;
			backSourceType.DisplayName = Resources.PSetFindCpdAutoMSMS_MSBackgroundSubtraction;

			// Created here with a default of 100000, limited to 0 to 100000 inclusive.
			CreatebgThresholdMult(null);

			CreateUseFragmentMassParameter();
			CreateFragmentMassParameter(null);
			CreateNeutralLossParameter(null);
			CreateMassFilterParameter();
			CreateSingleMzWidthParameter();
			CreateSinglePpmWidthParameter();
			CreateAsymmetricMzWidthLowParameter();
			CreateAsymmetricMzWidthHighParameter();
			CreateSingleMzExpansionModeParameter();
			CreateMatchAllFragmentsParameter();

            CreateExtractMsMsSpecPerCE(null);

			// Runs last because it reads every key created above.
			VUpdateReportableFlags();
		}

		/// <summary>
		/// Copies every parameter through the base class, then recomputes report flags because they
		/// depend on the copied values.
		/// </summary>
		public PSetFindCpdsAutoMsMs(PSetFindCpdsAutoMsMs source) : base(source)
		{
		VUpdateReportableFlags();
		}

        /// <summary>
        /// With null, the multiplier is created with a default of 100000 and stored. In every case
        /// the 0 to 100000 inclusive limits are applied to the parameter that is held.
        /// </summary>
        private void CreatebgThresholdMult(DoubleParameter bgThresholdMult)
        {
            if (bgThresholdMult == null)
            {
                bgThresholdMult = new DoubleParameter(100000, 100000, DataValueType.TypeDouble, DataUnit.Best,
                                                      DisplayPrecisionType.DisplayPrecision, 1);
                bgThresholdMult.ConversionSupport = ConversionSupport.ConvertNoFactor;              
                SetParameter(KeyBackgroundThresholdMult, bgThresholdMult);
                bgThresholdMult = GetParameter(KeyBackgroundThresholdMult) as DoubleParameter;
                bgThresholdMult.DisplayName = Resources.PSetFindCpdAutoMSMS_ExceptTIC;         
      
            }
            DoubleParameterLimit limit = new DoubleParameterLimit(0, 100000, LimitType.Inclusive, LimitType.Inclusive);
            bgThresholdMult.SetLimits(limit);
        }
        /// <summary>
        /// With null, the parameter is created as true and stored. When an existing parameter is
        /// passed in, its value and default are forced to true.
        /// </summary>
        private void CreateExtractMsMsSpecPerCE(BoolParameter extractMsMsSpecCE)
        {
            if (extractMsMsSpecCE == null)
            {
                extractMsMsSpecCE =  new BoolParameter(true);
                base.SetParameter(KeyExtractMsMsSpectrumPerCE, extractMsMsSpecCE);
                extractMsMsSpecCE = GetParameter(KeyExtractMsMsSpectrumPerCE) as BoolParameter;
                extractMsMsSpecCE.DisplayName = Resources.PsetExtractMsMsSpectrumPerCE;
            }
            else
            {
                extractMsMsSpecCE.Value = true;
                extractMsMsSpecCE.DefaultValue = true;
            }
            
        }
        /// <summary>
        /// With null, the parameter is created as true and stored. When an existing parameter is
        /// passed in, its value and default are forced to true.
        /// </summary>
        private void CreateGenerateMsMsSpec(BoolParameter generateMsMsSpec)
        {
            if (generateMsMsSpec == null)
            {
                generateMsMsSpec = new BoolParameter(true);
                SetParameter(KeyGenerateMsMsSpectra, generateMsMsSpec);
                generateMsMsSpec = GetParameter(KeyGenerateMsMsSpectra) as BoolParameter;
                generateMsMsSpec.DisplayName = Resources.PSetFindCpdAutoMSMS_ExtractMS;
            }
            else
            {
                generateMsMsSpec.Value = true;
                generateMsMsSpec.DefaultValue = true;
            }
        }

		protected override IParameter MakeClone()
		{
			return new PSetFindCpdsAutoMsMs(this);
		}

		/// <summary>
		/// Locked on this instance so that validation and the report flags it updates are not
		/// interleaved with another call. The filter-list checks run only when the base validation
		/// passed. When the base validation fails, the list flags keep whatever they held before.
		/// </summary>
		public override bool Validate()
		{
			lock (this)
			{
				bool valid = base.Validate();

				if (valid)
				{
					// A mass filter needs at least one mass. An empty list for the selected filter
					// makes the whole set invalid. The list that is not selected is always cleared
					// to valid, so an error left from an earlier filter choice does not stay
					// attached to it.
					if (this.UseFragmentMass)
					{
						if (this.MassFilter == MassFilterType.FragmentMass)
						{
							this[KeyNeutralLoss].IsValid = true;
							this[KeyNeutralLoss].ValidationMessage = String.Empty;

							if (this.FragmentMass.Count == 0)
							{
								valid = false;
								StringBuilder sb;

								sb = new StringBuilder();
								sb.Append(Resources.PSetFindCpdsAutoMsMs_FragmentMassNotEmpty);
								this[KeyFragmentMass].IsValid = false;
								this[KeyFragmentMass].ValidationMessage = sb.ToString();
							}
							else
							{
								this[KeyFragmentMass].IsValid = true;
								this[KeyFragmentMass].ValidationMessage = String.Empty;
							}
						}
						else
						{
							// Any filter value other than FragmentMass is checked as NeutralLoss
							// here.
							this[KeyFragmentMass].IsValid = true;
							this[KeyFragmentMass].ValidationMessage = String.Empty;

							if (this.NeutralLoss.Count == 0)
							{
								valid = false;
								StringBuilder sb;

								sb = new StringBuilder();
								sb.Append(Resources.PSetFindCpdsAutoMsMs_NeutralLosesNotEmpty);
								this[KeyNeutralLoss].IsValid = false;
								this[KeyNeutralLoss].ValidationMessage = sb.ToString();
							}
							else
							{
								this[KeyNeutralLoss].IsValid = true;
								this[KeyNeutralLoss].ValidationMessage = String.Empty;
							}
						}
					}
					else
					{
						// With fragment masses turned off, neither list is checked, and any
						// earlier errors on them are cleared.
						this[KeyFragmentMass].IsValid = true;
						this[KeyFragmentMass].ValidationMessage = String.Empty;
						this[KeyNeutralLoss].IsValid = true;
						this[KeyNeutralLoss].ValidationMessage = String.Empty;
					}
				}

				this.IsValid = valid;

				// Report flags are recomputed whether or not the set is valid, because they follow
				// the current values.
				VUpdateReportableFlags();

				return valid;
			}
		}

		/// <summary>
		/// Makes sure the optional keys below exist before the base lookup, so the typed properties
		/// find a parameter of the expected type even in a set built without them.
		/// </summary>
		protected override IParameter VGetParameter(string key)
		{
			// An existing background multiplier keeps its value but has its 0 to 100000 limits
			// applied again on each lookup.
			if (key == PSetFindCpdsAutoMsMs.KeyBackgroundThresholdMult)
			{
				if (!ContainsKey(key))
				{
                    CreatebgThresholdMult(null);
				}
				else
				{
					DoubleParameter param = GetParameter(KeyBackgroundThresholdMult) as DoubleParameter;
                    CreatebgThresholdMult(param);
				}
			}
			else if (key == PSetFindCpdsAutoMsMs.KeyUseFragmentMass)
			{
				if (!ContainsKey(key))
				{
					CreateUseFragmentMassParameter();
				}
			}
			else if (key == PSetFindCpdsAutoMsMs.KeyMassFilter)
			{
				if (!ContainsKey(key))
				{
					CreateMassFilterParameter();
				}
			}
			else if (key == PSetFindCpdsAutoMsMs.KeySingleMzWidth)
			{
				if (!ContainsKey(key))
				{
					CreateSingleMzWidthParameter();
				}
			}
			else if (key == PSetFindCpdsAutoMsMs.KeySinglePpmWidth)
			{
				if (!ContainsKey(key))
				{
					CreateSinglePpmWidthParameter();
				}
			}
			else if (key == PSetFindCpdsAutoMsMs.KeyAsymmetricMzWidthLow)
			{
				if (!ContainsKey(key))
				{
					CreateAsymmetricMzWidthLowParameter();
				}
			}
			else if (key == PSetFindCpdsAutoMsMs.KeyAsymmetricMzWidthHigh)
			{
				if (!ContainsKey(key))
				{
					CreateAsymmetricMzWidthHighParameter();
				}
			}
			else if (key == PSetFindCpdsAutoMsMs.KeySingleMzExpansionMode)
			{
				if (!ContainsKey(key))
				{
					CreateSingleMzExpansionModeParameter();
				}
			}
			else if (key == PSetFindCpdsAutoMsMs.KeyFragmentMass)
			{
				// An existing fragment-mass list is passed back through CreateMassListParameter,
				// which resets its conversion mode, limits and display name on every lookup.
				if (ContainsKey(key))
				{
					DoubleListParameter param = GetParameter(key) as DoubleListParameter;
					CreateFragmentMassParameter(param);
				}
				else
				{
					CreateFragmentMassParameter(null);
				}
			}
			else if (key == PSetFindCpdsAutoMsMs.KeyNeutralLoss)
			{
				// Same handling as the fragment-mass list, for the neutral-loss list.
				if (ContainsKey(key))
				{
					DoubleListParameter param = GetParameter(key) as DoubleListParameter;
					CreateNeutralLossParameter(param);
				}
				else
				{
					CreateNeutralLossParameter(null);
				}
			}
            else if (key == PSetFindCpdsAutoMsMs.KeyExtractMsMsSpectrumPerCE)
            {
                if (!ContainsKey(key))
                {
                    CreateExtractMsMsSpecPerCE(null);
                }
            }
            else if (key == PSetFindCpdsAutoMsMs.KeyGenerateMsMsSpectra)
            {
                if (!ContainsKey(key))
                {
                    CreateGenerateMsMsSpec(null);
                }
            }

			// The base lookup runs after any missing key has been created here.
			return base.VGetParameter(key);
		}

		/// <summary>
		/// Creates a copy of this parameter set.
		/// </summary>
		public IPSetFindCpdsAutoMsMs Clone()
		{
			return MakeClone() as IPSetFindCpdsAutoMsMs;
		}

		/// <summary>
		/// Compares this parameter set with another one.
		/// </summary>
		public bool Equals(IPSetFindCpdsAutoMsMs other)
		{
			return base.Equals((IParameterSet)other);
		}

		/// <summary>
		/// Decides which parameters show up in reports.
		/// </summary>
		protected virtual void VUpdateReportableFlags()
		{
			this[KeyGenerateMsMsChrom].IsReportable = true;
			this[KeyGenerateMsChrom].IsReportable = true;
			this[KeyGenerateMsMsSpectra].IsReportable = true;
			this[KeyGenerateMsSpectra].IsReportable = true;
			this[KeyRetentionTimeWindow].IsReportable = true;
			this[KeyAbundanceThresholdPositive].IsReportable = true;
			this[KeyAbundanceThresholdNegative].IsReportable = true;
			this[KeyMzTolerance].IsReportable = true;
			this[KeyMaxBackgroundCnt].IsReportable = true;
			this[KeyBackgroundThresholdMult].IsReportable = true;
			this[KeyMinimumEicWidth].IsReportable = false;
			this[KeyIntegrateEic].IsReportable = false;

			// The on/off switch is reported only when limiting is off. The maximum count is
			// reported only when limiting is on, so a report never shows both.
			bool limitCompounds = LimitCompounds;
			this[KeyLimitCompounds].IsReportable = !limitCompounds;
			this[KeyMaxCompounds].IsReportable = limitCompounds;

			// The m/z expansion is reported only when MS chromatograms are extracted, and the
			// background source only when MS spectra are extracted.
			this[KeyEicMzExpansion].IsReportable = this[KeyGenerateMsChrom].IsReportable && GenerateMsChrom;
			this[KeyBackgroundSource].IsReportable = this[KeyGenerateMsSpectra].IsReportable && GenerateMsSpectra;

			this[KeyUseFragmentMass].IsReportable = true;
			bool useFragmentMass = UseFragmentMass;

			// All filter window and list flags are cleared first. The switches below then turn on
			// only the entries that the selected expansion mode and filter type actually use.
			this[KeyAsymmetricMzWidthHigh].IsReportable = false;
			this[KeyAsymmetricMzWidthLow].IsReportable = false;
			this[KeySingleMzWidth].IsReportable = false;
			this[KeySinglePpmWidth].IsReportable = false;
			this[KeyMassFilter].IsReportable = useFragmentMass;
			this[KeyFragmentMass].IsReportable = false;
			this[KeyNeutralLoss].IsReportable = false;
			this[KeyMatchAllFragments].IsReportable = useFragmentMass;

			if (useFragmentMass)
			{
				// Only the width parameter or parameters of the selected mode are reported. For
				// example, AsymmetricMzWidth reports both the low and the high width, and neither
				// single width.
				switch (this.SingleMzExpansionMode)
				{
					case SingleMzExpansionMode.SingleMzWidth:
						this[KeySingleMzWidth].IsReportable = true;
						break;
					case SingleMzExpansionMode.SinglePpmWidth:
						this[KeySinglePpmWidth].IsReportable = true;
						break;
					case SingleMzExpansionMode.AsymmetricMzWidth:
						this[KeyAsymmetricMzWidthHigh].IsReportable = true;
						this[KeyAsymmetricMzWidthLow].IsReportable = true;
						break;
				}

				switch (this.MassFilter)
				{
					case MassFilterType.FragmentMass:
						this[KeyFragmentMass].IsReportable = true;
						break;
					case MassFilterType.NeutralLoss:
						this[KeyNeutralLoss].IsReportable = true;
						break;
				}
			}

			// This key is only ever set to reportable here, never cleared. Since
			// GenerateMsMsSpectra is always marked reportable above, it ends up reportable on
			// every call.
			if (this[KeyGenerateMsMsSpectra].IsReportable)
			{
				this[KeyExtractMsMsSpectrumPerCE].IsReportable = true;
			}
		}

		/// <summary>
		/// Choices are limited to AllCompounds and Tic, and values outside the choices are
		/// rejected.
		/// </summary>
		private void SetBackGroundSources(EnumParameter<BackgroundSourceType> backSourceType)
		{
			backSourceType.RestrictValueToChoices = true;
			backSourceType.ValueChoices = new BackgroundSourceType[] { BackgroundSourceType.AllCompounds, BackgroundSourceType.Tic };
		}

		private void CreateUseFragmentMassParameter()
		{
			BoolParameter bparam = new BoolParameter();
			SetParameter(KeyUseFragmentMass, bparam);
			bparam = GetParameter(KeyUseFragmentMass) as BoolParameter;
			bparam.DefaultValue = false;
			bparam.Value = false;
			bparam.DisplayName = Resources.PSetFindCpdsAutoMsMs_UseFragmentMass;
		}

		private void CreateMassFilterParameter()
		{
			EnumParameter<MassFilterType> massFilter = new EnumParameter<MassFilterType>();
			SetParameter(KeyMassFilter, massFilter);
			massFilter = GetParameter(KeyMassFilter) as EnumParameter<MassFilterType>;
			// Only the fragment-mass and neutral-loss filters can be chosen. The default is
			// FragmentMass.
			massFilter.ValueChoices = new MassFilterType[] { MassFilterType.FragmentMass, MassFilterType.NeutralLoss };
			massFilter.Value = MassFilterType.FragmentMass;
			massFilter.DefaultValue = MassFilterType.FragmentMass;
			massFilter.DisplayName = Resources.PSetFindCpdsAutoMsMs_MassFilter;
		}

		private void CreateFragmentMassParameter(DoubleListParameter param)
		{
			CreateMassListParameter(param, KeyFragmentMass, Resources.PSetFindCpdsAutoMsMs_FragmentMass);
		}

		private void CreateNeutralLossParameter(DoubleListParameter param)
		{
			CreateMassListParameter(param, KeyNeutralLoss, Resources.PSetFindCpdsAutoMsMs_NeutralLoss);
		}

		/// <summary>
		/// Shared setup for the fragment-mass and neutral-loss lists. With null, a new empty list
		/// parameter is stored under the key. With an existing parameter that still uses
		/// ConvertNoFactor, it is overwritten from a template that carries a clone of its current
		/// values, so the masses survive while type, unit and precision are replaced.
		/// </summary>
		private void CreateMassListParameter(DoubleListParameter param, string key, string displayName)
		{
			// The values are cloned so the template does not share its list with the parameter it
			// is copied into.
			ICoreList<double> values = (param != null) ? param.Value.Clone() : new CoreList<double>();
			DoubleListParameter template = new DoubleListParameter(values, new CoreList<double>(),
				DataValueType.TypeMass, DataUnit.MassUnits, DisplayPrecisionType.DisplayPrecision, 4);
			template.UsageKey = key;

			if (param == null)
			{
				SetParameter(key, template);
				param = GetParameter(key) as DoubleListParameter;
			}
			else if (param.ConversionSupport == ConversionSupport.ConvertNoFactor)
			{
				// Parameters already on ConvertUnitFactor are left as they are, apart from the
				// settings below.
				param.CopyFrom(template);
			}

			// Applied in every case, so after this call the list always converts by unit factor,
			// accepts values from 0 with no upper bound, and carries the given display name.
			param.ConversionSupport = ConversionSupport.ConvertUnitFactor;
			param.SetLimits(new DoubleParameterLimit(0, double.MaxValue, LimitType.Inclusive, LimitType.NotSupported));
			param.DisplayName = displayName;
		}

		private void CreateMatchAllFragmentsParameter()
		{
			BoolParameter bparam = new BoolParameter();
			SetParameter(KeyMatchAllFragments, bparam);
			bparam = GetParameter(KeyMatchAllFragments) as BoolParameter;
			bparam.DefaultValue = false;
			bparam.Value = false;
			bparam.DisplayName = Resources.PSetFindCpdsAutoMsMs_MatchAllFragments;
		}

		private void CreateSingleMzWidthParameter()
		{
			DoubleParameter param = new DoubleParameter(0.5, 0.5, DataValueType.TypeMass, DataUnit.MassUnits,
				DisplayPrecisionType.DisplayPrecision, 1);
			param.ConversionSupport = ConversionSupport.ConvertUnitFactor;
			SetParameter(KeySingleMzWidth, param);
			param = GetParameter(KeySingleMzWidth) as DoubleParameter;
			param.DisplayName = Resources.PSetExcludeMass_SingleMzWidth;
			// Lower bound 0 with no upper bound. The default is 0.5 m/z.
			param.SetLimits(new DoubleParameterLimit(0, 0, LimitType.Inclusive, LimitType.NotSupported));
		}

		private void CreateSinglePpmWidthParameter()
		{
			DoubleParameter param = new DoubleParameter(100, 100, DataValueType.TypeDouble, DataUnit.Best,
				DisplayPrecisionType.DisplayPrecision, 1);
			param.ConversionSupport = ConversionSupport.ConvertNoFactor;
			SetParameter(KeySinglePpmWidth, param);
			param = GetParameter(KeySinglePpmWidth) as DoubleParameter;
			param.DisplayName = Resources.PSetExcludeMass_SinglePpmWidth;
			// The ppm width must be from 10 to 1000, inclusive. It is not unit-converted because
			// ppm is a ratio. The default is 100.
			param.SetLimits(new DoubleParameterLimit(10, 1000, LimitType.Inclusive, LimitType.Inclusive));
		}

		private void CreateAsymmetricMzWidthLowParameter()
		{
			DoubleParameter param = new DoubleParameter(0.3, 0.3, DataValueType.TypeMass, DataUnit.MassUnits,
				DisplayPrecisionType.DisplayPrecision, 1);
			param.ConversionSupport = ConversionSupport.ConvertUnitFactor;
			SetParameter(KeyAsymmetricMzWidthLow, param);
			param = GetParameter(KeyAsymmetricMzWidthLow) as DoubleParameter;
			param.DisplayName = Resources.PSetExcludeMass_AsymmetricMzWidthLow;
			// From 0 to 10 m/z, inclusive. The default of 0.3 below the mass pairs with the 0.7
			// default above it.
			param.SetLimits(new DoubleParameterLimit(0, 10, LimitType.Inclusive, LimitType.Inclusive));
		}

		private void CreateAsymmetricMzWidthHighParameter()
		{
			DoubleParameter param = new DoubleParameter(0.7, 0.7, DataValueType.TypeMass, DataUnit.MassUnits,
				DisplayPrecisionType.DisplayPrecision, 1);
			param.ConversionSupport = ConversionSupport.ConvertUnitFactor;
			SetParameter(KeyAsymmetricMzWidthHigh, param);
			param = GetParameter(KeyAsymmetricMzWidthHigh) as DoubleParameter;
			param.DisplayName = Resources.PSetExcludeMass_AsymmetricMzWidthHigh;
			// From 0 to 10 m/z, inclusive. The default of 0.7 is the amount added above the mass.
			param.SetLimits(new DoubleParameterLimit(0, 10, LimitType.Inclusive, LimitType.Inclusive));
		}

		private void CreateSingleMzExpansionModeParameter()
		{
			EnumParameter<SingleMzExpansionMode> mode = new EnumParameter<SingleMzExpansionMode>();
			SetParameter(KeySingleMzExpansionMode, mode);
			mode = GetParameter(KeySingleMzExpansionMode) as EnumParameter<SingleMzExpansionMode>;
			mode.DisplayName = Resources.PSetFindCpdsAutoMsMs_SingleMzExpansionMode;
			mode.Value = SingleMzExpansionMode.SingleMzWidth;
			mode.DefaultValue = SingleMzExpansionMode.SingleMzWidth;
		}

		#endregion

		#region Public Interface

		public double RetentionTimeWindow
		{
			get { return (this[KeyRetentionTimeWindow] as IDoubleParameter).Value; }
			set { (this[KeyRetentionTimeWindow] as IDoubleParameter).Value = value; }
		}

		public double AbundanceThresholdPositive
		{
			get { return (this[KeyAbundanceThresholdPositive] as IDoubleParameter).Value; }
			set { (this[KeyAbundanceThresholdPositive] as IDoubleParameter).Value = value; }
		}

		public double AbundanceThresholdNegative
		{
			get { return (this[KeyAbundanceThresholdNegative] as IDoubleParameter).Value; }
			set { (this[KeyAbundanceThresholdNegative] as IDoubleParameter).Value = value; }
		}

		public double MzTolerance
		{
			get { return (this[KeyMzTolerance] as IDoubleParameter).Value; }
			set { (this[KeyMzTolerance] as IDoubleParameter).Value = value; }
		}

		public BackgroundSourceType BackgroundSource
		{
			get { return (this[KeyBackgroundSource] as IEnumParameter<BackgroundSourceType>).Value; }
			// The value is assigned first, and the two-entry choice restriction is then applied to
			// the stored parameter again.
			set
			{
				IEnumParameter<BackgroundSourceType> param = this[KeyBackgroundSource] as IEnumParameter<BackgroundSourceType>;
				param.Value = value;
				SetBackGroundSources(param as EnumParameter<BackgroundSourceType>);
			}
		}

		public bool GenerateMsChrom
		{
			get { return (this[KeyGenerateMsChrom] as IBoolParameter).Value; }
			set { (this[KeyGenerateMsChrom] as IBoolParameter).Value = value; }
		}

		public bool GenerateMsMsChrom
		{
			get { return (this[KeyGenerateMsMsChrom] as IBoolParameter).Value; }
			set { (this[KeyGenerateMsMsChrom] as IBoolParameter).Value = value; }
		}

		public bool GenerateMsSpectra
		{
			get { return (this[KeyGenerateMsSpectra] as IBoolParameter).Value; }
			set { (this[KeyGenerateMsSpectra] as IBoolParameter).Value = value; }
		}

		public bool GenerateMsMsSpectra
		{
			get { return (this[KeyGenerateMsMsSpectra] as IBoolParameter).Value; }
			set { (this[KeyGenerateMsMsSpectra] as IBoolParameter).Value = value; }
		}

		public bool IntegrateEic
		{
			get { return (this[KeyIntegrateEic] as IBoolParameter).Value; }
			set { (this[KeyIntegrateEic] as IBoolParameter).Value = value; }
		}

		public double MinimumEicWidth
		{
			get { return (this[KeyMinimumEicWidth] as IDoubleParameter).Value; }
			set { (this[KeyMinimumEicWidth] as IDoubleParameter).Value = value; }
		}

		public double EicMzExpansion
		{
			get { return (this[KeyEicMzExpansion] as IDoubleParameter).Value; }
			set { (this[KeyEicMzExpansion] as IDoubleParameter).Value = value; }
		}

		public double BackgroundThresholdMultiplier
		{
			get { return (this[KeyBackgroundThresholdMult] as IDoubleParameter).Value; }
			set { (this[KeyBackgroundThresholdMult] as IDoubleParameter).Value = value; }
		}

		public long MaxBackgroundCount
		{
			get { return (this[KeyMaxBackgroundCnt] as ILongParameter).Value; }
			set { (this[KeyMaxBackgroundCnt] as ILongParameter).Value = value; }
		}

		public bool LimitCompounds
		{
			get { return (this[KeyLimitCompounds] as IBoolParameter).Value; }
			set { (this[KeyLimitCompounds] as IBoolParameter).Value = value; }
		}

		public long MaxCompounds
		{
			get { return (this[KeyMaxCompounds] as ILongParameter).Value; }
			set { (this[KeyMaxCompounds] as ILongParameter).Value = value; }
		}

		public bool UseFragmentMass
		{
			get { return (this[KeyUseFragmentMass] as IBoolParameter).Value; }
			set { (this[KeyUseFragmentMass] as IBoolParameter).Value = value; }
		}

		public MassFilterType MassFilter
		{
			get { return (this[KeyMassFilter] as IEnumParameter<MassFilterType>).Value; }
			set { (this[KeyMassFilter] as IEnumParameter<MassFilterType>).Value = value; }
		}

		public ICoreList<double> FragmentMass
		{
			get { return (this[KeyFragmentMass] as IDoubleListParameter).Value; }
			set { (this[KeyFragmentMass] as IDoubleListParameter).Value = value; }
		}

		public ICoreList<double> NeutralLoss
		{
			get { return (this[KeyNeutralLoss] as IDoubleListParameter).Value; }
			set { (this[KeyNeutralLoss] as IDoubleListParameter).Value = value; }
		}

		public bool MatchAllFragments
		{
			get { return (this[KeyMatchAllFragments] as IBoolParameter).Value; }
			set { (this[KeyMatchAllFragments] as IBoolParameter).Value = value; }
		}

		public double SingleMzWidth
		{
			get { return (this[KeySingleMzWidth] as IDoubleParameter).Value; }
			set { (this[KeySingleMzWidth] as IDoubleParameter).Value = value; }
		}

		public double SinglePpmWidth
		{
			get { return (this[KeySinglePpmWidth] as IDoubleParameter).Value; }
			set { (this[KeySinglePpmWidth] as IDoubleParameter).Value = value; }
		}

		public double AsymmetricMzWidthLow
		{
			get { return (this[KeyAsymmetricMzWidthLow] as IDoubleParameter).Value; }
			set { (this[KeyAsymmetricMzWidthLow] as IDoubleParameter).Value = value; }
		}

		public double AsymmetricMzWidthHigh
		{
			get { return (this[KeyAsymmetricMzWidthHigh] as IDoubleParameter).Value; }
			set { (this[KeyAsymmetricMzWidthHigh] as IDoubleParameter).Value = value; }
		}

		public SingleMzExpansionMode SingleMzExpansionMode
		{
			get { return (this[KeySingleMzExpansionMode] as IEnumParameter<SingleMzExpansionMode>).Value; }
			set { (this[KeySingleMzExpansionMode] as IEnumParameter<SingleMzExpansionMode>).Value = value; }
		}

		public bool ExtractMsMsSpectrumPerCE
		{
			get { return (this[KeyExtractMsMsSpectrumPerCE] as BoolParameter).Value; }
			set { (this[KeyExtractMsMsSpectrumPerCE] as BoolParameter).Value = value; }
		}

		/// <summary>
		/// This key value is used to access the RetentionTimeWindow parameter.  
		/// </summary>
		/// <remarks>
		/// <para>The retention time window is a maximum time span between features to be 
		/// considered for a compound. (default = 0.25 min)</para>
		/// </remarks>
		public static readonly string KeyRetentionTimeWindow = "RetentionTimeWindow";

		/// <summary>
		/// This key value is used to access the AbundanceThresholdPos parameter.  
		/// </summary>
		/// <remarks>
		/// <para>The  abundance threshold for positive polarity MSMS data (default = 1000).  
		/// This parameter allows you to specify an abundance threshold for MSMS spectra.
		/// In order for a compound to be reported it must contain an abundance value that
		/// is greater than or equal to this threshold.  The outlined MSMS spectra file will
		/// be checked for an abundance value that meets the abundance threshold specified here
		/// in order to determine whether this compound should be reported.</para> 
		/// </remarks>
		public static readonly string KeyAbundanceThresholdPositive = "AbundanceThresholdPositive";

        /// <summary>
        /// This key value is used to access the AbundanceThresholdNeg parameter.  
        /// </summary>
        /// <remarks>
        /// <para>The  abundance threshold for negative polarity MSMS data (default = 1000).
        /// This parameter allows you to specify an abundance threshold for MSMS spectra.
        /// In order for a compound to be reported it must contain an abundance value that
        /// is greater than or equal to this threshold.  The outlined MSMS spectra file will
        /// be checked for an abundance value that meets the abundance threshold specified here
        /// in order to determine whether this compound should be reported.</para></remarks>
        public static readonly string KeyAbundanceThresholdNegative = "AbundanceThresholdNegative";
        /// <summary>
        /// This key value is used to access the MzTolerance parameter.  
        /// </summary>
        /// <remarks>
        /// <para>The mass tolerance for finding features with the same mass within a
        /// group (default = 0.05 m/z).</para></remarks>
        public static readonly string KeyMzTolerance = "MzTolerance";
        /// <summary>
        /// This key value is used to access the BackgroundSource parameter.  
        /// </summary>
        /// <remarks>
        /// <para>The source type for MS (default = TIC).</para>
        /// </remarks>
        public static readonly string KeyBackgroundSource = "BackgroundSource";
        /// <summary>
        /// This key value is used to access the GenerateMsChrom parameter.  
        /// </summary>
        /// <remarks>
        /// <para>true : to extract ion chromatograms from the MS data (default = true)</para>
        /// </remarks>
        public static readonly string KeyGenerateMsChrom = "GenerateMsChrom";
        /// <summary>
        /// This key value is used to access the GenerateMsMsChrom parameter.  
        /// </summary>
        /// <remarks>
        /// <para>true : to extract ion chromatograms from the MS/MS data (default = true)</para>
        /// </remarks>
        public static readonly string KeyGenerateMsMsChrom = "GenerateMsMsChrom";
        /// <summary>
        /// This key value is used to access the GenerateMsSpectra parameter.  
        /// </summary>
        /// <remarks>
        /// <para>true : to extract ion spectra from the MS data (default = false)</para>
        /// </remarks>
        public static readonly string KeyGenerateMsSpectra = "GenerateMsSpectra";
        /// <summary>
        /// This key value is used to access the GenerateMsMsSpectra parameter.  
        /// </summary>
        /// <remarks>
        /// <para>true : to extract ion spectra from the MSMS data (default = true)</para>
        /// </remarks>
        public static readonly string KeyGenerateMsMsSpectra = "GenerateMsMsSpectra";
        /// <summary>
        /// This key value is used to access the MinimumEicWidth parameter.  
        /// </summary>
        /// <remarks>
        /// <para>The minimum width of the extracted ion chromatogram for a compound
        /// (default = 0.5 min).</para></remarks>
        public static readonly string KeyMinimumEicWidth = "MinimumEicWidth";
        /// <summary>
        /// This key value is used to access the EicSingleMzExpansion parameter.  
        /// </summary>
        /// <remarks>
        /// <para>The wide mass window for extracted ion chromatograms when the compound
        /// has a single m/z (default = 75 m/z).  In certain cases, this parameter allows 
        /// you to search a wide m/z range for the compound of interest.  For example, if 
        /// you are looking for TMP which has a [M-H] of 265.15, and you enter 75 as the
        /// value for this parameter, the compound will be found even though the m/z is at
        /// 191.15.</para></remarks>
        public static readonly string KeyEicMzExpansion = "EicMzExpansion";
        /// <summary>
        /// This key value is used to access the IntegrateEic parameter.  
        /// </summary>
        /// <remarks>
        /// <para>true : To integrate the oulined MS chromatograms when reporting
        /// the compounds (default = true).</para>
        /// </remarks>
        public static readonly string KeyIntegrateEic = "IntegrateEic";
        /// <summary>
        /// This key value is used to access the MaxBackgroundCount parameter.  
        /// </summary>
        /// <remarks>
        /// <para>The maximum number of compounds that the software considered to be background
        /// signal (default = 5).  In the background signal processing; if the number of compounds
        /// is greater than this number, then the background signal is considered to be
        /// ion suppression.</para></remarks>
        public static readonly string KeyMaxBackgroundCnt = "MaxBackgoundCnt";
        /// <summary>
        /// This key value is used to access the BackgroundThresholdMult parameter.  
        /// </summary>
        /// <remarks>
        /// <para>The threshold multiplier relative to Ion Chromatogram (TIC) 
        /// (default = 100000).  This parameter is used to eliminate compounds
        /// from being reported as background compounds if the preliminary compounds
        /// are this many times greater than the TIC.</para></remarks>
        public static readonly string KeyBackgroundThresholdMult = "BackgroundThresholdMult";
        /// <summary>
        /// This key value is used to access the LimitCompounds parameter.  
        /// </summary>
        /// <remarks>
        /// <para>True to report only the largest peaks, false for no list limit
        /// (default = false).</para>
        /// </remarks>
        public static readonly string KeyLimitCompounds = "LimitNoOfCompounds";
        /// <summary>
        /// This key value is used to access the MaxCompounds parameter.  
        /// </summary>
        /// <remarks>
        /// <para>The maximum number of compounds to be reported (default = 50)</para>
        /// </remarks>
        public static readonly string KeyMaxCompounds = "MaxNoOfCompounds";
        /// <summary>
        /// This key value is used to access the UseFragmentMass parameter.  
        /// </summary>
        /// <remarks>
        /// <para>True: Use the fragment masses or neutral losses defined in this method to 
        /// extract chromatograms (default = false)</para>
        /// </remarks>
        public static readonly string KeyUseFragmentMass = "UseFragmentMass";
        /// <summary>
        /// This key value is used to access the FragmentMass parameter.  
        /// </summary>
        /// <remarks>
        /// <para>Setting this parameter is only necessary if you want to extract chromatograms if specific mass filters were applied
        /// during the Auto MS/MS run.  The fragment masses entered here will only be used if the UseFragmentMass key 
        /// is set to true and the MassFilter is set to FragmentMass</para>
        /// </remarks>
        public static readonly string KeyFragmentMass = "FragmentMass";
        /// <summary>
        /// This key value is used to access the NeutralLoss parameter.  
        /// </summary>
        /// <remarks>
        /// <para>Setting this parameter is only necessary if you want to extract chromatograms if specific mass filters were applied
        /// during the Auto MS/MS run.  The neutral losses entered here will only be used if the UseFragmentMass key 
        /// is set to true and the MassFilter is set to NeutralLoss</para>
        /// </remarks>
        public static readonly string KeyNeutralLoss = "NeutralLoss";
        /// <summary>
        /// This key value is used to access the MassFilter parameter.  
        /// </summary>
        /// <remarks>
        /// <para>Setting this parameter is only necessary if you want to extract chromatograms if specific mass filters were applied
        /// during the Auto MS/MS run.  This parameter only specifies which type of mass filter was applied, it is important to specify
        /// the correct mass value.  Masses or neutral losses can be specified using the FragmentMass and or NeutralLoss keys.  UseFragmentMass
        /// must be set to true for this parameter to take effect.</para>
        /// </remarks>
        public static readonly string KeyMassFilter = "MassFilter";
        /// <summary>
        /// This key value is used to access the SingleMzWidth parameter.  
        /// </summary>
        /// <remarks>
        /// <para>This parameter is only relevant when using a mass filter during the AutoMS/MS run.  The defined mass, or neutral loss is expanded using a symmetric mass window.  This parameter
        /// denotes the width of the extraction window to use.  SingleMzExpansionMode must be set to SingleMzWidth, magnitude of the isolation step width</para>
        /// </remarks>
        public static readonly string KeySingleMzWidth = "SingleMzWidth";
        /// <summary>
        /// This key value is used to access the SinglePpmWidth parameter.  
        /// </summary>
        /// <remarks>
        /// <para>This parameter is only relevant when using a mass filter during the AutoMS/MS run.  The defined mass, or neutral loss is expanded using a symmetric mass window.  This parameter
        /// denotes the width of the extraction window to use.  SingleMzExpansionMode must be set to SinglePpmWidth</para>
        /// </remarks>
        public static readonly string KeySinglePpmWidth = "SinglePpmWidth";
        /// <summary>
        /// This key value is used to access the AsymmetricMzWidthLow parameter.  
        /// </summary>
        /// <remarks>
        /// <para>This parameter is only relevant when using a mass filter during the AutoMS/MS run.  The defined mass, or neutral loss is expanded using an asymmetric mass window.  This parameter
        /// denotes the value subtracted from the base mass to arrive at the lower bound of the mass window.  SingleMzExpansionMode must be set to AsymmetricMzWidth.</para>
        /// </remarks>
        public static readonly string KeyAsymmetricMzWidthLow = "AsymmetricMzWidthLow";
        /// <summary>
        /// This key value is used to access the AsymmetricMzWidthHigh parameter.  
        /// </summary>
        /// <remarks>
        /// <para>This parameter is only relevant when using a mass filter during the AutoMS/MS run.  The defined mass, or neutral loss is expanded using an asymmetric mass window.  This parameter
        /// denotes the value added to the base mass to arrive at the upper bound of the mass window.  SingleMzExpansionMode must be set to AsymmetricMzWidth.</para>
        /// </remarks>
        public static readonly string KeyAsymmetricMzWidthHigh = "AsymmetricMzWidthHigh";
        /// <summary>
        /// This key value is used to access the SingleMzExpansionMode parameter.  
        /// </summary>
        /// <remarks>
        /// <para>This parameter is only relevant when using a mass filter during the AutoMS/MS run.  The defined mass, or neutral loss is expanded symmetrically or assymmetrically to
        /// form a mass window.  This parameter controls the manner in which the mass expanded.  SingleMzWidth will result in the use of a symmetric mass window of a defined width
        /// in m/z, centered around the specified mass or neutral loss.  SinglePpmWidth will result in the use of a symmetric mass window of a defined width, in ppm, centered around
        /// the specified mass or neutral loss.  AsymmetricMzWidth will result in the use of an asymmetric mass window of variable defined widths, in m/z, relative to the specified mass or
        /// neutral loss.  The desired parameter should be populated as outlined above to specify the desired mass or neutral loss as well as the width and units for the mass window.</para>
        /// </remarks>
        public static readonly string KeySingleMzExpansionMode = "SingleMzExpansionMode";
        /// <summary>
        /// This key value is used to access the MatchAllFragments parameter.  
        /// </summary>
        /// <remarks>
        /// <para>This parameter is only relevant when using a mass filter during the AutoMS/MS run.  By setting this parameter to true the software will only report compounds that <b> contain </b> a fragment mass or 
        /// neutral loss to defined in the UseFragmentMass, MassFilter, SingleMzWidth, SinglePpmWidth, SingleMzExpansionMode, AsymmetricMzWidthLow, AsymmetricMzWidthHigh and FragmentMass parameters.</para>
        /// </remarks>
        public static readonly string KeyMatchAllFragments = "MatchAllFragments";

        /// <summary>
        /// This key value is used to determine whether to extract the MSSpectrumPerCE 
        /// </summary>
        /// <remarks>
        /// <para>This parameter is only relevant when the data file contains multiple MS/MS spectra each with specific energy value.
        /// If the set for the data file has multiple MS/MS values a spectrum will be extracted for each CE value that falls
        /// within the specified retention window.</para>
        /// </remarks>
        public static readonly string KeyExtractMsMsSpectrumPerCE = "ExtractMsMsSpectrumPerCE";
		#endregion
    }
}
