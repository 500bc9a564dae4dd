/*
 * Holds the settings for a signal-to-noise calculation as keyed parameters in a ParameterSet.
 * These cover whether it runs on integration, the signal kind, the noise type and multiplier,
 * manual noise regions or automatic noise lengths, a dynamic time window and the minimum assigned
 * noise choice. The constructor adds every parameter with its default, limits and display name.
 * The typed properties read and write those same entries through the indexer by their key
 * constants. VGetParameter adds any of seven later keys on lookup when the set lacks them.
 * Validate checks only the fields of the active noise mode, flags offending parameters and
 * refreshes which entries are reportable.
 */
using System;
using System.Globalization;
using System.Text;

namespace Agilent.MassSpectrometry.DataAnalysis
{
	#region Using 

	#endregion

	/// <summary>
	/// PSet required to perform signal to noise calculation.
	/// </summary>
	[Serializable]
	public class PSetSignalToNoise : ParameterSet, IPSetSignalToNoise
	{
		#region Constants

		/// <summary>
		/// RunOnIntegration parameter key.
		/// </summary>
		public static readonly string KeyRunOnIntegration = "RunOnIntegration";

		/// <summary>
		/// SignalType parameter key.
		/// </summary>
		public static readonly string KeySignalType = "SignalType";

		/// <summary>
		/// NoiseType parameter key.
		/// </summary>
		public static readonly string KeyNoiseType = "NoiseType";

		/// <summary>
		/// NoiseMultiplier parameter key.
		/// </summary>
		public static readonly string KeyNoiseMultiplier = "NoiseMultiplier";

        /// <summary>
        /// AutoNoiseRangeSelection parameter key.
        /// </summary>
        public static readonly string KeyAutoNoiseRangeSelection = "AutoNoiseRangeSelection";

		/// <summary>
		/// NoiseRanges parameter key.
		/// </summary>
		public static readonly string KeyNoiseRegions = "NoiseRegions";

        /// <summary>
        /// DesiredNoiseLengthInMin parameter key.
        /// </summary>
        public static readonly string KeyDesiredNoiseLengthInMin = "DesiredNoiseLengthInMin";

		/// <summary>
		/// MinimumNoiseLengthInMin parameter key.
		/// </summary>
		public static readonly string KeyMinimumNoiseLengthInMin = "MinimumNoiseLengthInMin";

		/// <summary>
		/// StartTimeInMin parameter key.
		/// </summary>
		public static readonly string KeyStartTimeInMin = "StartTimeInMin";

        /// <summary>
        /// EndTimeInMin parameter key.
        /// </summary>
        public static readonly string KeyEndTimeInMin = "EndTimeInMin";

		/// <summary>
		/// NoiseRegionWidthInMin parameter key.
		/// </summary>
		public static readonly string KeyNoiseRegionWidthInMin = "NoiseRegionWidthInMin";

		/// <summary>
		/// MinimumAssignedNoiseOptions parameter key.
		/// </summary>
		public const string KeyMinimumAssignedNoiseOptions = "MinimumAssignedNoiseOptions";

		/// <summary>
		/// CustomMinimumAssignedNoise parameter key.
		/// </summary>
		public const string KeyCustomMinimumAssignedNoise = "CustomMinimumAssignedNoise";

		#endregion


		#region Private Members

		private readonly int m_version;
		/// <summary>
		/// Multiplier for automatic RMS noise. No code in this class changes it after this
		/// initializer, except that the copy constructor carries over a source's value. It is
		/// exposed read-only through NoiseMultiplierAutoRMS.
		/// </summary>
		private double m_noiseMultiplierAutoRMS = 1.0;
		#endregion

		#region Constructor/Destructor

		/// <summary>
		/// Parameterless constructor. Sets parameters collection and its default value.
		/// </summary>
		public PSetSignalToNoise()
		{
			string str = string.Empty;
			// With no format arguments this yields the literal text. That text is the container
			// part of each resource lookup key built below.
			string containerKey = string.Format(CultureInfo.InvariantCulture, "PSetSignalToNoise");

			// Run on integration parameter
			var runOnIntegration = new BoolParameter();
			// Each parameter is stored under its key and then read back, so the lines that follow
			// configure the instance the set holds for that key rather than only the local object.
			this.SetParameter(KeyRunOnIntegration, runOnIntegration);
			runOnIntegration = this.GetParameter(PSetSignalToNoise.KeyRunOnIntegration) as BoolParameter;
			runOnIntegration.Value = false;
			runOnIntegration.DefaultValue = false;
			// The display name is looked up from a resource key composed of the container name and
			// the parameter key through the StringFormat_0_1 format resource.
			str = string.Format(CultureInfo.InvariantCulture, Resources.StringFormat_0_1, containerKey, KeyRunOnIntegration);
			runOnIntegration.DisplayName = BaseUtilities.GetResourceString(str, true);


			// Signal type parameter
			var signalType = new EnumParameter<ResultAttribute>();
			this.SetParameter(PSetSignalToNoise.KeySignalType, signalType);
			signalType = this.GetParameter(PSetSignalToNoise.KeySignalType) as EnumParameter<ResultAttribute>;
			signalType.RestrictValueToChoices = true;
			// Only two signal kinds can be chosen: the combined absolute-signal, area and height
			// flags (also the default), or height alone. Any other flag combination is rejected
			// because RestrictValueToChoices is set, which must come before the value is set.
			signalType.ValueChoices = new ResultAttribute[] { ResultAttribute.AbsSignalText | ResultAttribute.AreaText | ResultAttribute.HeightText, ResultAttribute.HeightText };
			signalType.Value = ResultAttribute.AbsSignalText | ResultAttribute.AreaText | ResultAttribute.HeightText;
			signalType.DefaultValue = ResultAttribute.AbsSignalText | ResultAttribute.AreaText | ResultAttribute.HeightText;
			str = string.Format(CultureInfo.InvariantCulture, Resources.StringFormat_0_1, containerKey, KeySignalType);
			signalType.DisplayName = BaseUtilities.GetResourceString(str, true);

			// Noise type parameter
			var noiseType = new EnumParameter<NoiseType>();
			this.SetParameter(KeyNoiseType, noiseType);
			noiseType = this.GetParameter(PSetSignalToNoise.KeyNoiseType) as EnumParameter<NoiseType>;
			// The default noise type is not MeanAndMultiplier, so the multiplier starts out
			// unreportable once UpdateReportableFlags runs at the end of the constructor.
			noiseType.Value = NoiseType.MS6520USP11;
			noiseType.DefaultValue = NoiseType.MS6520USP11;
			str = string.Format(CultureInfo.InvariantCulture, Resources.StringFormat_0_1, containerKey, KeyNoiseType);
			noiseType.DisplayName = BaseUtilities.GetResourceString(str, true);

			// Noise multiplier parameter
			var multiplier = new DoubleParameter(1.0, 1.0, DataValueType.Percent, DataUnit.Percent, DisplayPrecisionType.DecimalPlaces, 1) { ConversionSupport = ConversionSupport.NoneAssumeSame };
			this.SetParameter(PSetSignalToNoise.KeyNoiseMultiplier, multiplier);
			multiplier = this.GetParameter(PSetSignalToNoise.KeyNoiseMultiplier) as DoubleParameter;
			// The multiplier defaults to 1.0, shown with one decimal as a percent value with no
			// unit conversion. This inclusive limit spans 1 through 9, so for example 0.5 or 10
			// lies outside it.
			var limitsMultiplier = new DoubleParameterLimit(1, 9, LimitType.Inclusive, LimitType.Inclusive);
			multiplier.SetLimits(limitsMultiplier);

            // Auto noise range selection parameter
            var autoRangeSelection = new BoolParameter();
            this.SetParameter(PSetSignalToNoise.KeyAutoNoiseRangeSelection, autoRangeSelection);
            autoRangeSelection = this.GetParameter(PSetSignalToNoise.KeyAutoNoiseRangeSelection) as BoolParameter;
            // Automatic selection is on by default. Unless the noise type is Dynamic or this is
            // switched off, Validate therefore checks the minimum against the desired noise length
            // rather than the manual regions. It gets no display name, and UpdateReportableFlags
            // marks it unreportable.
            autoRangeSelection.Value = true;
            autoRangeSelection.DefaultValue = true;

	        // Noise regions
			var noiseRegions = new RangeCollectionParameter() {ConversionSupport = ConversionSupport.Auto};
			this.SetParameter(KeyNoiseRegions, noiseRegions);
			noiseRegions = this.GetParameter(PSetSignalToNoise.KeyNoiseRegions) as RangeCollectionParameter;
			// LimitType.None is used on both ends, so these zero values set no bound on noise
			// region positions.
			var minimum = new DoubleParameterLimit(0, 0, LimitType.None, LimitType.None);
			var maximum = new DoubleParameterLimit(0, 0, LimitType.None, LimitType.None);
			var limitsNR = new RangeCollectionParameterLimit(minimum, maximum);
			noiseRegions.SetLimits(limitsNR);
			str = string.Format(CultureInfo.InvariantCulture, Resources.StringFormat_0_1, containerKey, KeyNoiseRegions);
			noiseRegions.DisplayName = BaseUtilities.GetResourceString(str, true);

			//Data unit and precision
			SetAppropriateDataUnitAndType(noiseRegions.Value);
			// The current value is first set to minutes with three decimal places. Then its unit,
			// value type and precision are copied onto the default value and each range in it, so
			// both collections display alike. Swapping these two calls would copy the settings
			// from before the change.
			SetUnitAndPrecision(noiseRegions.DefaultValue, noiseRegions.Value);

			// These parameters are added by the same Create methods that VGetParameter uses to add
			// them on demand, so their defaults are defined in one place.
			CreateDesiredNoiseLengthParam();
			CreateMinimumNoiseLengthParam();
			CreateStartTimeInMin();
			CreateEndTimeInMin();
			CreateNoiseRegionWidthInMin();
			CreateMinimumAssignedNoiseOptions();
			CreateCustomMinimumAssignedNoise();

			// Runs last because it touches every key added above, and because the multiplier's
			// reportability depends on the noise type set earlier.
			UpdateReportableFlags();
        }

		
		/// <summary>
		/// Copy constructor.
		/// </summary>
		/// <param name="source">PSetSignalToNoise object that is being copied</param>
		public PSetSignalToNoise(PSetSignalToNoise source)
			: base(source)
		{
			// This field is not held as a parameter, so it is carried over explicitly. The
			// reportable flags are then recomputed from the copied noise type.
			this.m_noiseMultiplierAutoRMS= source.m_noiseMultiplierAutoRMS;
			UpdateReportableFlags();
		}

		/// <summary>
		/// Copies the collection-level unit, value type, precision digits and precision type from
		/// rangeFromSet onto rangeCollectionToSet and onto every range that collection holds.
		/// </summary>
		private void SetUnitAndPrecision(RangeCollection rangeCollectionToSet, RangeCollection rangeFromSet)
		{
			rangeCollectionToSet.DataUnit = rangeFromSet.DataUnit;
			rangeCollectionToSet.DataValueType = rangeFromSet.DataValueType;
			rangeCollectionToSet.PrecisionDigits = rangeFromSet.PrecisionDigits;
			rangeCollectionToSet.PrecisionType = rangeFromSet.PrecisionType;

			for (int i = 0; i < rangeCollectionToSet.Count; ++i)
			{
				rangeCollectionToSet[i].DataUnit  = rangeFromSet.DataUnit;
				rangeCollectionToSet[i].DataValueType  = rangeFromSet.DataValueType;
				rangeCollectionToSet[i].PrecisionDigits = rangeFromSet.PrecisionDigits;
				rangeCollectionToSet[i].PrecisionType = rangeFromSet.PrecisionType;
			}
		}

		/// <summary>
		/// Sets a range collection and each non-null range in it to double values in minutes with
		/// three decimal places. Null entries are left as they are.
		/// </summary>
		private void SetAppropriateDataUnitAndType(RangeCollection rangeCol)
		{
			rangeCol.DataUnit = DataUnit.Minute;
			rangeCol.DataValueType = DataValueType.Double;
			rangeCol.PrecisionType = DisplayPrecisionType.DecimalPlaces;
			rangeCol.PrecisionDigits = 3;
			for(int i = 0; i < rangeCol.Count; i++)
			{
				IRange currentRange = rangeCol[i];
				if (currentRange!=null)
				{
					currentRange.DataValueType = DataValueType.Double;
					currentRange.DataUnit = DataUnit.Minute;
					currentRange.PrecisionType = DisplayPrecisionType.DecimalPlaces;
					currentRange.PrecisionDigits = 3;
				}
			}
		}

		#endregion

		#region Protected members
		/// <summary>
		/// Clone helper method.
		/// </summary>
		/// <returns>PSetSignalToNoise clone</returns>
		protected override IParameter MakeClone()
		{
			// Cloning goes through the copy constructor, so the clone gets the base copy plus the
			// auto-RMS multiplier and freshly computed reportable flags.
			return new PSetSignalToNoise(this);
		}

		/// <summary>
		/// Validate the PSet.
		/// </summary>
		/// <returns>True if Pset is valid, false otherwise.</returns>
		public override bool Validate()
		{
			// Locks on the instance while IsValid and messages are set on several parameters, so
			// two Validate calls on the same set do not interleave.
			lock (this)
			{
				bool bIsValid = base.Validate();
				// retVal tracks only the manual-region checks; the Dynamic and automatic branches
				// clear bIsValid directly.
				bool retVal = true;
				if (bIsValid)
				{
					// Only the checks for the active mode run. A Dynamic noise type checks the
					// time window; otherwise manual regions or automatic noise lengths are
					// checked, depending on AutoNoiseRangeSelection.
					if (this.NoiseTypeDefinition == NoiseType.Dynamic)
					{
						var startTime = this.GetParameter(KeyStartTimeInMin) as DoubleParameter;
						var endTime = this.GetParameter(KeyEndTimeInMin) as DoubleParameter;
						var regionWidth = this.GetParameter(KeyNoiseRegionWidthInMin) as DoubleParameter;

						// When start equals end, both this check and the next fail, so both
						// parameters carry a message. With start 0 and end 10, neither fails.
						if (startTime.Value >= endTime.Value)
						{
							bIsValid = false;
							startTime.IsValid = false;
							// The start-time message is formatted with the start parameter's lower
							// limit.
							startTime.ValidationMessage = string.Format(Resources.PSetSignalToNoise_ErrString, startTime.Limits.Minimum);
						}

						if (endTime.Value <= startTime.Value)
						{
							bIsValid = false;
							endTime.IsValid = false;
							endTime.ValidationMessage = Resources.PSetSignalToNoise_ErrString1;
						}

						// The width must be strictly smaller than the window. With the defaults 0,
						// 10 and 0.25 it passes, while a width of 10 fails. When end precedes
						// start the difference is negative, so any positive width also fails here.
						if (regionWidth.Value >= (endTime.Value - startTime.Value))
						{
							bIsValid = false;
							regionWidth.IsValid = false;
							regionWidth.ValidationMessage = string.Format(Resources.PSetSignalToNoise_ErrString2, regionWidth.Limits.Minimum);
						}
					}
					else
					{
                        if (!AutoNoiseRangeSelection)
                        {
                            var noiseRegionsParam = this[KeyNoiseRegions] as RangeCollectionParameter;
                            RangeCollection currentRangeCol = noiseRegionsParam.Value;

                            StringBuilder validationMessage = null;

                            // Manual mode needs at least one region; an empty collection fails
                            // with its own message.
                            int count = currentRangeCol.Count;
                            if (count == 0)
                            {
                                validationMessage = new StringBuilder();
                                validationMessage.AppendFormat(CultureInfo.CurrentUICulture, Resources.PSetSignalToNoise_ErrString3);
                                retVal = false;
                                noiseRegionsParam.IsValid = false;
                            }
                            else
                            {
                                // The loop stops at the first bad range, so only one message is
                                // reported even when several ranges are invalid. Each range must
                                // be a min/max range. A non-empty one must not start and end at
                                // the same point: 2.0 to 2.0 fails, while an empty range passes
                                // this check.
                                for (int i = 0; i < count; i++)
                                {
                                    if (!(currentRangeCol[i] is IMinMaxRange))
                                    {
                                        validationMessage = new StringBuilder();
                                        validationMessage.AppendFormat(CultureInfo.CurrentUICulture, Resources.Exp_MinMaxRangeOnly);
                                        retVal = false;
                                        noiseRegionsParam.IsValid = false;
                                        break;
                                    }
                                    if ((!(currentRangeCol[i].IsEmpty())) && (currentRangeCol[i].Start == currentRangeCol[i].End))
                                    {
                                        validationMessage = new StringBuilder();
                                        validationMessage.AppendFormat(CultureInfo.CurrentUICulture, Resources.Exp_NoSingleWidth);
                                        retVal = false;
                                        noiseRegionsParam.IsValid = false;
                                        break;
                                    }
                                }
                            }
                            // A message is built on every path that clears retVal. Only then are
                            // the whole set marked invalid and the message attached to the regions
                            // parameter.
                            if (!retVal && validationMessage != null)
                            {
                                bIsValid = false;
                                noiseRegionsParam.ValidationMessage = validationMessage.ToString();
                            }
                        }
                        else
                        {
                            //check if minimum is less than or equal to desired
                            var minimumNoiseLengthInMin = this.GetParameter(KeyMinimumNoiseLengthInMin) as DoubleParameter;
                            var desiredNoiseLengthInMin = this.GetParameter(KeyDesiredNoiseLengthInMin) as DoubleParameter;
                            // Equal values are allowed. With the defaults 0.1 and 1.0 the check
                            // passes; a minimum of 1.5 fails, and the message quotes a range from
                            // 0 to the desired length.
                            if (minimumNoiseLengthInMin.Value > desiredNoiseLengthInMin.Value)
                            {
                                bIsValid = false;
                                minimumNoiseLengthInMin.IsValid = false;
                                minimumNoiseLengthInMin.ValidationMessage = string.Format(Resources.Exp_RangeLimits, minimumNoiseLengthInMin.DisplayName, 0, desiredNoiseLengthInMin.Value);
                            }
                        }
					}
				}
				// IsValid is assigned even when base validation failed. The flags are refreshed
				// because the noise type may have changed since they were last set.
				this.IsValid = bIsValid;
				UpdateReportableFlags();
				return bIsValid;
			}
		}

		/// <summary>
		/// Update reportable flags.
		/// </summary>
		private void UpdateReportableFlags()
		{
            // Every flag is set on each call, so repeated calls give the same result. Only the
            // multiplier's flag varies, following whether the noise type is MeanAndMultiplier; the
            // auto-selection switch is never reported.
            this[KeyAutoNoiseRangeSelection].IsReportable = false;
			this[KeySignalType].IsReportable = true;
			this[KeyNoiseType].IsReportable = true;
			this[KeyNoiseRegions].IsReportable = true;
			this[KeyRunOnIntegration].IsReportable = true;
			this[KeyDesiredNoiseLengthInMin].IsReportable = true;
			this[KeyMinimumNoiseLengthInMin].IsReportable = true;
			this[KeyNoiseMultiplier].IsReportable = this.NoiseTypeDefinition == NoiseType.MeanAndMultiplier;
			this[KeyStartTimeInMin].IsReportable = true;
			this[KeyEndTimeInMin].IsReportable = true;
			this[KeyNoiseRegionWidthInMin].IsReportable = true;
			this[KeyMinimumAssignedNoiseOptions].IsReportable = true;
			this[KeyCustomMinimumAssignedNoise].IsReportable = true;
		}

		/// <summary>
		/// Overriding the getparameter to create parameters for derived class.
		/// </summary>
		/// <param name="key">Key of parameter accessed</param>
		/// <returns>The parameter if it exists otherwise null</returns>
		protected override IParameter VGetParameter(string key)
		{
			// Each of the seven keys built by a Create method is added with its defaults when
			// looked up on a set that lacks it, and then the base lookup runs for every key. The
			// Create methods store the key before reading it back, so that read finds the key
			// present and does not create it again.
			if (key == KeyDesiredNoiseLengthInMin)
			{
				if (!this.ContainsKey(key))
				{
					CreateDesiredNoiseLengthParam();
				}
			}
			else if (key == KeyMinimumNoiseLengthInMin)
			{
				if (!this.ContainsKey(key))
				{
					CreateMinimumNoiseLengthParam();
				}
			}
			else if (key == KeyStartTimeInMin)
			{
				if (!this.ContainsKey(key))
				{
					CreateStartTimeInMin();
				}
			}
			else if (key == KeyEndTimeInMin)
			{
				if (!this.ContainsKey(key))
				{
					CreateEndTimeInMin();
				}
			}
			else if (key == KeyNoiseRegionWidthInMin)
			{
				if (!this.ContainsKey(key))
				{
					CreateNoiseRegionWidthInMin();
				}
			}
			else if (key == KeyMinimumAssignedNoiseOptions)
			{
				if (!this.ContainsKey(key))
				{
					CreateMinimumAssignedNoiseOptions();
				}
			}
			else if (key == KeyCustomMinimumAssignedNoise)
			{
				if (!this.ContainsKey(key))
				{
					CreateCustomMinimumAssignedNoise();
				}
			}
			return base.VGetParameter(key);
		}
		#endregion

		#region IPSetSignalToNoise Members

		/// <summary>
		/// Clone mathod
		/// </summary>
		/// <returns>IPSetSignalToNoise</returns>
		public IPSetSignalToNoise Clone()
		{
			// Returns the result of MakeClone, which runs the copy constructor, as the interface
			// type.
			return MakeClone() as IPSetSignalToNoise;
		}

		/// <summary>
		/// Run on Integration Enabled?
		/// </summary>
		public bool RunOnIntegration
		{
			get
			{
				// Each property reads or writes the Value of the parameter stored under its key,
				// so it shares state with the indexer, with Validate and with
				// UpdateReportableFlags.
				var tempValue = this[KeyRunOnIntegration] as IBoolParameter;
				return tempValue.Value;
			}
			set
			{
				var tempValue = this[KeyRunOnIntegration] as IBoolParameter;
				tempValue.Value = value;
			}
		}


		/// <summary>
		/// Signal type for system peak detection.
		/// </summary>
		public ResultAttribute SignalType
		{
			get
			{
				var tempValue = this[KeySignalType] as IEnumParameter<ResultAttribute>;
				return tempValue.Value;
			}
			set
			{
				var tempValue = this[KeySignalType] as IEnumParameter<ResultAttribute>;
				tempValue.Value = value;
			}

		}

		/// <summary>
		/// Noise type used for Signal-to-noise calculation.
		/// </summary>
		public NoiseType NoiseTypeDefinition
		{
			get
			{
				var tempValue = this[KeyNoiseType] as IEnumParameter<NoiseType>;
				return tempValue.Value;
			}
			set
			{
				var tempValue = this[KeyNoiseType] as IEnumParameter<NoiseType>;
				tempValue.Value = value;
			}
		}

		/// <summary>
		/// Noise multiplier.
		/// </summary>
		public double NoiseMultiplier
		{
			get
			{
				var tempValue = this[KeyNoiseMultiplier] as IDoubleParameter;
				return tempValue.Value;
			}
			set
			{
				var tempValue = this[KeyNoiseMultiplier] as IDoubleParameter;
				tempValue.Value = value;
			}
		}

        /// <summary>
        /// Whether noise ranges are selected automatically.
        /// </summary>
        public bool AutoNoiseRangeSelection
        {
            get
            {
                var tempValue = this[KeyAutoNoiseRangeSelection] as IBoolParameter;
                return tempValue.Value;
            }
            set
            {
                var tempValue = this[KeyAutoNoiseRangeSelection] as IBoolParameter;
                tempValue.Value = value;
            }
        }

		/// <summary>
		/// Noise regions
		/// </summary>
		public RangeCollection NoiseRegions
		{
			get
			{
				var tempValue = this[KeyNoiseRegions] as IRangeCollectionParameter;
				return tempValue.Value;
			}
			set
			{
				var tempValue = this[KeyNoiseRegions] as IRangeCollectionParameter;
				tempValue.Value = value;
			}
		}

        /// <summary>
        /// Desired noise length in minutes
        /// </summary>
        public double DesiredNoiseLengthInMin
        {
            get
            {
                var tempValue = this[KeyDesiredNoiseLengthInMin] as IDoubleParameter;
                return tempValue.Value;
            }
            set
            {
                var tempValue = this[KeyDesiredNoiseLengthInMin] as IDoubleParameter;
                tempValue.Value = value;
            }
        }

		/// <summary>
		/// Minimum noise length in minutes
		/// </summary>
		public double MinimumNoiseLengthInMin
		{
			get
			{
				var tempValue = this[KeyMinimumNoiseLengthInMin] as IDoubleParameter;
				return tempValue.Value;
			}
			set
			{
				var tempValue = this[KeyMinimumNoiseLengthInMin] as IDoubleParameter;
				tempValue.Value = value;
			}
		}

		/// <summary>
		/// End time in minutes
		/// </summary>
		public double EndTimeInMin
		{
			get
			{
				var tempValue = this[KeyEndTimeInMin] as IDoubleParameter;
				return tempValue.Value;
			}
			set
			{
				var tempValue = this[KeyEndTimeInMin] as IDoubleParameter;
				tempValue.Value = value;
			}
		}

		/// <summary>
		/// Noise region width in minutes
		/// </summary>
		public double NoiseRegionWidthInMin
		{
			get
			{
				var tempValue = this[KeyNoiseRegionWidthInMin] as IDoubleParameter;
				return tempValue.Value;
			}
			set
			{
				var tempValue = this[KeyNoiseRegionWidthInMin] as IDoubleParameter;
				tempValue.Value = value;
			}
		}

		/// <summary>
		/// Start time in minutes
		/// </summary>
		public double StartTimeInMin
		{
			get
			{
				var tempValue = this[KeyStartTimeInMin] as IDoubleParameter;
				return tempValue.Value;
			}
			set
			{
				var tempValue = this[KeyStartTimeInMin] as IDoubleParameter;
				tempValue.Value = value;
			}
		}

		/// <summary>
		/// Noise multiplier for the automatic RMS noise.
		/// </summary>
		public double NoiseMultiplierAutoRMS
		{
			get
			{
				return this.m_noiseMultiplierAutoRMS;
			}
		}

		/// <summary>
		/// Minimum assigned noise for DL value ID minimum assigned noise option.
		/// </summary>
		public MinimumAssignedNoiseOptions MinimumAssignedNoiseOptions
		{
			get
			{
				var tempValue = this[KeyMinimumAssignedNoiseOptions] as IEnumParameter<MinimumAssignedNoiseOptions>;
				return tempValue.Value;
			}
			set
			{
				var tempValue = this[KeyMinimumAssignedNoiseOptions] as IEnumParameter<MinimumAssignedNoiseOptions>;
				tempValue.Value = value;
			}
		}

		/// <summary>
		/// Custom minimum assigned noise for DL value ID custom minimum assigned noise option.
		/// </summary>
		public double CustomMinimumAssignedNoise
		{
			get
			{
				var tempValue = this[KeyCustomMinimumAssignedNoise] as IDoubleParameter;
				return tempValue.Value;
			}
			set
			{
				var tempValue = this[KeyCustomMinimumAssignedNoise] as IDoubleParameter;
				tempValue.Value = value;
			}
		}

		/// <summary>
		/// IEquatable PSetSignalToNoise.
		/// </summary>
		/// <param name="other">IPSetSignalToNoise object</param>
		/// <returns>True if equal False if not</returns>
		public bool Equals(IPSetSignalToNoise other)
		{
			// Equality is left to the base parameter set comparison.
			return base.Equals(other);
		}

		#endregion

		#region Create Parameter Methods
		private void CreateDesiredNoiseLengthParam()
		{
			// Desired noise length defaults to 1.0 minute with three decimals and allows automatic
			// unit conversion. Per the two limit types below, the lower end is inclusive and there
			// is no upper end.
			var desiredNoiseLengthInMin = new DoubleParameter(1.0, 1.0, DataValueType.Double, DataUnit.Minute, DisplayPrecisionType.DecimalPlaces, 3) { ConversionSupport = ConversionSupport.Auto };
			this.SetParameter(KeyDesiredNoiseLengthInMin, desiredNoiseLengthInMin);
			desiredNoiseLengthInMin = (DoubleParameter)this.GetParameter(PSetSignalToNoise.KeyDesiredNoiseLengthInMin);
			var limitsDesiredNoiseLengthInMin = new DoubleParameterLimit(0.0, 0, LimitType.Inclusive, LimitType.None);
			desiredNoiseLengthInMin.SetLimits(limitsDesiredNoiseLengthInMin);
			desiredNoiseLengthInMin.DisplayName = Resources.PSetSignalToNoise_DesiredNoiseLengthInMin;
		}

		private void CreateMinimumNoiseLengthParam()
		{
			// Minimum noise length defaults to 0.1 minute, below the 1.0 desired default, so the
			// automatic-mode check in Validate passes with defaults.
			var minimumNoiseLengthInMin = new DoubleParameter(0.1, 0.1, DataValueType.Double, DataUnit.Minute, DisplayPrecisionType.DecimalPlaces, 3) { ConversionSupport = ConversionSupport.Auto };
			this.SetParameter(KeyMinimumNoiseLengthInMin, minimumNoiseLengthInMin);
			minimumNoiseLengthInMin = (DoubleParameter)this.GetParameter(PSetSignalToNoise.KeyMinimumNoiseLengthInMin);
			var limitsMinimumNoiseLengthInMin = new DoubleParameterLimit(0.0, 0, LimitType.Inclusive, LimitType.None);
			minimumNoiseLengthInMin.SetLimits(limitsMinimumNoiseLengthInMin);
			minimumNoiseLengthInMin.DisplayName = Resources.PSetSignalToNoise_MinimumNoiseLengthInMin;
		}

		private void CreateStartTimeInMin()
		{
			// Start time defaults to 0 minutes; its limit is inclusive at the lower end with no
			// upper end.
			var startTimeInMin = new DoubleParameter(0.0, 0.0, DataValueType.Double, DataUnit.Minute, DisplayPrecisionType.DecimalPlaces, 3) { ConversionSupport = ConversionSupport.Auto };
			this.SetParameter(KeyStartTimeInMin, startTimeInMin);
			startTimeInMin = (DoubleParameter)this.GetParameter(PSetSignalToNoise.KeyStartTimeInMin);
			var limitsStartTimeInMin = new DoubleParameterLimit(0.0, 0, LimitType.Inclusive, LimitType.None);
			startTimeInMin.SetLimits(limitsStartTimeInMin);
			startTimeInMin.DisplayName = Resources.PSetSignalToNoise_StartTimeInMin;
		}

		private void CreateEndTimeInMin()
		{
			// End time defaults to 10 minutes, giving a default dynamic window of 0 to 10 minutes.
			var endTimeInMin = new DoubleParameter(10, 10.0, DataValueType.Double, DataUnit.Minute, DisplayPrecisionType.DecimalPlaces, 3) { ConversionSupport = ConversionSupport.Auto };
			this.SetParameter(KeyEndTimeInMin, endTimeInMin);
			endTimeInMin = (DoubleParameter)this.GetParameter(PSetSignalToNoise.KeyEndTimeInMin);
			var limits = new DoubleParameterLimit(0, 0, LimitType.Inclusive, LimitType.None);
			endTimeInMin.SetLimits(limits);
			endTimeInMin.DisplayName = Resources.PSetSignalToNoise_EndTimeInMin;
		}

		private void CreateNoiseRegionWidthInMin()
		{
			// Width defaults to 0.25 minute. Its lower end is Exclusive, so a width equal to that
			// bound lies outside the limit, unlike the inclusive lower ends of the other time
			// parameters.
			var noiseRegionWidthInMin = new DoubleParameter(0.25, 0.25, DataValueType.Double, DataUnit.Minute, DisplayPrecisionType.DecimalPlaces, 3) { ConversionSupport = ConversionSupport.Auto };
			this.SetParameter(KeyNoiseRegionWidthInMin, noiseRegionWidthInMin);
			noiseRegionWidthInMin = (DoubleParameter)this.GetParameter(PSetSignalToNoise.KeyNoiseRegionWidthInMin);
			var limitsNoiseRegionWidthInMin = new DoubleParameterLimit(0, 0, LimitType.Exclusive, LimitType.None);
			noiseRegionWidthInMin.SetLimits(limitsNoiseRegionWidthInMin);
			noiseRegionWidthInMin.DisplayName = Resources.PSetSignalToNoise_NoiseRegionWidthInMin;
		}

		private void CreateMinimumAssignedNoiseOptions()
		{
			var minimumAssignedNoiseOptions = new EnumParameter<MinimumAssignedNoiseOptions>();
			this.SetParameter(KeyMinimumAssignedNoiseOptions, minimumAssignedNoiseOptions);
			minimumAssignedNoiseOptions = (EnumParameter<MinimumAssignedNoiseOptions>)this.GetParameter(PSetSignalToNoise.KeyMinimumAssignedNoiseOptions);
			// Starts at the Default member of MinimumAssignedNoiseOptions.
			minimumAssignedNoiseOptions.Value = MinimumAssignedNoiseOptions.Default;
			minimumAssignedNoiseOptions.DefaultValue = MinimumAssignedNoiseOptions.Default;
			minimumAssignedNoiseOptions.DisplayName = Resources.PSetSignalToNoise_MinimumAssignedNoiseOptions;
		}

		private void CreateCustomMinimumAssignedNoise()
		{
			// Custom noise defaults to 0.01 counts, shown with two decimals. The inclusive lower
			// limit below equals that default, so 0.01 is the smallest value within the limit.
			var customMinimumAssignedNoise = new DoubleParameter(0.01, 0.01, DataValueType.DoubleTo2Decimal, DataUnit.CountsTo2Decimal, DisplayPrecisionType.DecimalPlaces, 2) { ConversionSupport = ConversionSupport.Auto };
			this.SetParameter(KeyCustomMinimumAssignedNoise, customMinimumAssignedNoise);
			customMinimumAssignedNoise = (DoubleParameter)this.GetParameter(PSetSignalToNoise.KeyCustomMinimumAssignedNoise);
			var limitsCustomMinimumAssignedNoise = new DoubleParameterLimit(0.01, 0, LimitType.Inclusive, LimitType.None);
			customMinimumAssignedNoise.SetLimits(limitsCustomMinimumAssignedNoise);
			customMinimumAssignedNoise.DisplayName = Resources.PSetSignalToNoise_CustomMinimumAssignedNoise;
		}

		
		#endregion
    }
}
