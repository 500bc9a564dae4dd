/*
 * Holds smoothing settings as keyed parameters: the smoothing function, an integer function width
 * and a Gaussian width. The constructor adds all three with defaults, limits and display names,
 * and the typed properties read and write them through the indexer. Validate applies a minimum
 * function width that depends on the chosen function. For Gaussian smoothing it also requires the
 * Gaussian width not to exceed the function width. Setting SmoothingFunction toggles whether the
 * Gaussian width applies and raises a change event for it.
 */
using System;

namespace Agilent.MassSpectrometry.DataAnalysis
{
	#region Using Directives
	#endregion

    /// <summary>
    /// Parameter set for Smoothing Parameters
    /// </summary>
    [Serializable]
	public class PSetSmoothing : ParameterSet, IPSetSmoothing
	{
        #region Constants

        /// <summary>
        /// Smoothing function key
        /// </summary>
        public static readonly string KeySmoothFunction = "SmoothingFunction";

        /// <summary>
        /// Function width parameter key
        /// </summary>
        public static readonly string KeyFunctionWidth = "FunctionWidth";

        /// <summary>
        /// Gaussian width parameter key
        /// </summary>
        public static readonly string KeyGaussianWidth = "GaussianWidth";

        #endregion

        #region Private Members
        private readonly int m_version;
        #endregion

        #region Constructor/Destructor

        /// <summary>
        /// Parameter-less contructor
        /// </summary>
        public PSetSmoothing()
        {
            // Each parameter is stored first and then read back, so the settings below apply to
            // the instance held under the key. Savitzky-Golay is the default function.
            var smoothFunction = new EnumParameter<SmoothingFunctionType>();
            this.SetParameter(KeySmoothFunction, smoothFunction);
            smoothFunction = this.GetParameter(PSetSmoothing.KeySmoothFunction) as EnumParameter<SmoothingFunctionType>;
	        smoothFunction.Value = SmoothingFunctionType.SavitzkyGolay;
	        smoothFunction.DefaultValue = SmoothingFunctionType.SavitzkyGolay;
            smoothFunction.DisplayName = Resources.PSetSmooth_SmoothingFunction;


            // Function width defaults to 7 with no decimals and no unit conversion. Both limit
            // types are None, so the lowest accepted width for each function is set by the checks
            // in Validate.
            var functionWidth = new LongParameter(7, 7, DataValueType.Long, DataUnit.Count, DisplayPrecisionType.DecimalPlaces, 0) { ConversionSupport = ConversionSupport.NoneAssumeSame };
            this.SetParameter(KeyFunctionWidth, functionWidth);
            functionWidth = this.GetParameter(PSetSmoothing.KeyFunctionWidth) as LongParameter;
            var limitsFunctionWidth = new LongParameterLimit(1, long.MaxValue, LimitType.None, LimitType.None);
            functionWidth.SetLimits(limitsFunctionWidth);
            functionWidth.DisplayName = Resources.PSetSmooth_FunctionWidth;

            // Gaussian width defaults to 5.0 as a percent with one decimal. Its lower end is
            // exclusive and it has no upper end.
            var gaussianWidth = new DoubleParameter(5.0, 5.0, DataValueType.Percent, DataUnit.Percent, DisplayPrecisionType.DecimalPlaces, 1) { ConversionSupport = ConversionSupport.NoneAssumeSame };
            this.SetParameter(KeyGaussianWidth, gaussianWidth);
            gaussianWidth = this.GetParameter(PSetSmoothing.KeyGaussianWidth) as DoubleParameter;
            var limitsGaussianWidth = new DoubleParameterLimit(0.0, long.MaxValue, LimitType.Exclusive, LimitType.None);
            gaussianWidth.SetLimits(limitsGaussianWidth);
            gaussianWidth.DisplayName = Resources.PSetSmooth_GaussianWidth;

            // Called after all three keys exist. The Gaussian width is reportable only for
            // Gaussian smoothing, which the Savitzky-Golay default is not.
            UpdateReportableFlags();
        }

        /// <summary>
        /// Copy Constructor
        /// </summary>
        /// <param name="source">Source PSetSmoothing</param>
        public PSetSmoothing(PSetSmoothing source)
            : base(source)
        {
            // Recomputes reportability from the copied smoothing function.
            UpdateReportableFlags();
        }
        #endregion

        #region protected members

        /// <summary>
        /// Clone the PSet
        /// </summary>
        /// <returns>IParameter</returns>
        protected override IParameter MakeClone()
        {
            return new PSetSmoothing(this);
        }

        /// <summary>
        /// Validate the PSet
        /// </summary>
        /// <returns>true if valid, false otherwise</returns>
        public override bool Validate()
        {
            // Locks on the instance for the whole check, so the validity flags and messages on the
            // parameters are set together.
            lock (this)
            {
                bool isValid = base.Validate();

                if (isValid)
                {
                    // Function-specific checks run only when base validation passes. Any function
                    // value other than the three handled below falls to the default case and adds
                    // no check.
                    var funcionWidthParam = (ILongParameter)this[KeyFunctionWidth];
                    var gaussianWidthParam = (IDoubleParameter)this[KeyGaussianWidth];
                    var smoothingFunctionParam = (IEnumParameter<SmoothingFunctionType>)this[KeySmoothFunction];
                    SmoothingFunctionType smoothingFunctionType = this.SmoothingFunction;

                    switch (smoothingFunctionType)
                    {
                        // Gaussian needs a width of at least 3, and the Gaussian width may then
                        // not exceed the function width. Width 7 with Gaussian width 5 passes;
                        // Gaussian width 8 fails and marks the width, Gaussian width and function
                        // parameters invalid with one shared message.
                        case SmoothingFunctionType.Gaussian:
                            {
                                if (funcionWidthParam.Value < 3)
                                {
                                    isValid = false;
                                    var validationMessage = new System.Text.StringBuilder();
                                    validationMessage.AppendFormat(Resources.PSetSmooth_ValidationMsg_1);
                                    funcionWidthParam.IsValid = false;
                                    funcionWidthParam.ValidationMessage = validationMessage.ToString();
                                    smoothingFunctionParam.IsValid = false;
                                    smoothingFunctionParam.ValidationMessage = validationMessage.ToString();
                                }
                                else
                                {
                                    if (gaussianWidthParam.Value > funcionWidthParam.Value || funcionWidthParam.Value <= 0)
                                    {
                                        isValid = false;
                                        var validationMessage = new System.Text.StringBuilder();
                                        validationMessage.AppendFormat(Resources.PSetSmooth_ValidationMsg_2);
                                        funcionWidthParam.IsValid = false;
                                        funcionWidthParam.ValidationMessage = validationMessage.ToString();
                                        gaussianWidthParam.IsValid = false;
                                        gaussianWidthParam.ValidationMessage = validationMessage.ToString();
                                        smoothingFunctionParam.IsValid = false;
                                        smoothingFunctionParam.ValidationMessage = validationMessage.ToString();
                                    }
                                }
                                break;
                            }
                        // Savitzky-Golay needs a width of at least 4, so the default of 7 passes.
                        case SmoothingFunctionType.SavitzkyGolay:
                            {
                                if (funcionWidthParam.Value < 4)
                                {
                                    isValid = false;
                                    var validationMessage = new System.Text.StringBuilder();
                                    validationMessage.AppendFormat(Resources.PSetSmooth_ValidationMsg_3);
                                    funcionWidthParam.IsValid = false;
                                    funcionWidthParam.ValidationMessage = validationMessage.ToString();
                                    smoothingFunctionParam.IsValid = false;
                                    smoothingFunctionParam.ValidationMessage = validationMessage.ToString();
                                }
                                break;
                            }
                        // Box needs a width of at least 6. For example, a width of 5 marks both
                        // the width and function parameters invalid with the same message.
                        case SmoothingFunctionType.Box:
                            {
                                if (funcionWidthParam.Value < 6)
                                {
                                    isValid = false;
                                    var validationMessage = new System.Text.StringBuilder();
                                    validationMessage.AppendFormat(Resources.PSetSmooth_ValidationMsg_4);
                                    funcionWidthParam.IsValid = false;
                                    funcionWidthParam.ValidationMessage = validationMessage.ToString();
                                    smoothingFunctionParam.IsValid = false;
                                    smoothingFunctionParam.ValidationMessage = validationMessage.ToString();
                                }
                                break;
                            }
                        default:
                            break;
                    }
                }

                // The set's own IsValid reflects this call even after a base failure. Flags are
                // refreshed in case the function changed since construction.
                this.IsValid = isValid;
                UpdateReportableFlags();
                return isValid;
            }
        }

        /// <summary>
        /// Update reportable flags.
        /// </summary>
        private void UpdateReportableFlags()
        {
            this[KeySmoothFunction].IsReportable = true;
            this[KeyFunctionWidth].IsReportable = true;
            this[KeyGaussianWidth].IsReportable = this.SmoothingFunction == SmoothingFunctionType.Gaussian;
        }
        #endregion

        #region IPSetSmoothing Members

        /// <summary>
        /// Smoothing function
        /// </summary>
        public SmoothingFunctionType SmoothingFunction
        {
            get
            {
                // Each property reads or writes the Value of the parameter stored under its key,
                // sharing state with the indexer and Validate.
                var tempValue = this[KeySmoothFunction] as IEnumParameter<SmoothingFunctionType>;
                return tempValue.Value;
            }
            set
            {
                var tempValue = this[KeySmoothFunction] as IEnumParameter<SmoothingFunctionType>;
                SmoothingFunctionType oldSmoothingFunction = tempValue.Value;
                tempValue.Value = value;
                // Only Gaussian smoothing uses the Gaussian width, so its Applicable flag follows
                // the new function. Its reportability is set separately by UpdateReportableFlags
                // during construction and Validate.
                if (value == SmoothingFunctionType.Gaussian)
                {
                    this[KeyGaussianWidth].Applicable = true;
                }
                else
                {
                    this[KeyGaussianWidth].Applicable = false;
                }
                // Raised on every set, even when the function is unchanged, so listeners can
                // re-read the Gaussian width's Applicable state.
                this.FireParameterChangedEvent(new ParameterChangedEventArgs(KeyGaussianWidth));
            }
        }

        /// <summary>
        /// Width of the Smoothing function
        /// </summary>
        public long FunctionWidth
        {
            get
            {
                var tempValue = this[KeyFunctionWidth] as ILongParameter;
                return tempValue.Value;
            }
            set
            {
                var tempValue = this[KeyFunctionWidth] as ILongParameter;
                tempValue.Value = value;
            }
        }

        /// <summary>
        /// Gaussian width.
        /// </summary>
        public double GaussianWidth
        {
            get
            {
                var tempValue = this[KeyGaussianWidth] as IDoubleParameter;
                return tempValue.Value;
            }
            set
            {
                var tempValue = this[KeyGaussianWidth] as IDoubleParameter;
                tempValue.Value = value;
            }
        }

        /// <summary>
        /// Clone the  IPSetSmoothing
        /// </summary>
        /// <returns>IPSetSmoothing</returns>
        [System.CLSCompliant(false)]
        public IPSetSmoothing Clone()
        {
            // Returns the result of MakeClone, which runs the copy constructor, as the interface
            // type.
            return this.MakeClone() as IPSetSmoothing;
        }

        /// <summary>
        /// IEquatable PSetSmoothing
        /// </summary>
        /// <param name="other">IPSetSmoothing object</param>
        /// <returns>True if equal False if not</returns>
        [System.CLSCompliant(false)]
        public bool Equals(IPSetSmoothing other)
        {
            // Equality is left to the base parameter set comparison.
            return base.Equals(other);
        }

        #endregion
	}
}
