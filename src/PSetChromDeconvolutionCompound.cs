using System;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// PSetChromDeconvolutionCompound.
    /// </summary>
    [Serializable]
    public class PSetChromDeconvolutionCompound : ParameterSet, IPSetChromDeconvolutionCompound
    {
        /// <summary>
        /// Ensures internal version consistency.
        /// </summary>
        private readonly int m_version;

        #region Parameter Keys

        /// <summary>
        /// Key to ParameterSet
        /// </summary>
        public static readonly string KeyMinimumPercentHeight = "MinimumPercentHeight";

        /// <summary>
        /// Key to ParameterSet
        /// </summary>
        public static readonly string KeyEnableMinimumPercentHeight = "EnableMinimumPercentHeight";

        /// <summary>
        /// Key to ParameterSet
        /// </summary>
        public static readonly string KeyEnableMinimumAbsoluteHeight = "EnableMinimumAbsoluteHeight";

        /// <summary>
        /// Key to ParameterSet
        /// </summary>
        public static readonly string KeyRelativeArea = "RelativeArea";

        /// <summary>
        /// Key to ParameterSet
        /// </summary>
        public static readonly string KeyEnableRelativeArea = "EnableRelativeArea";

        /// <summary>
        /// Key to ParameterSet
        /// </summary>
        public static readonly string KeyEnableAbsoluteArea = "EnableAbsoluteArea";

        /// <summary>
        /// Key to ParameterSet
        /// </summary>
        public static readonly string KeyMinimumAbsoluteHeight = "MinimumAbsoluteHeight";

        /// <summary>
        /// Key to ParameterSet
        /// </summary>
        public static readonly string KeyAbsoluteArea = "AbsoluteArea";

        #endregion


        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="PSetChromDeconvolutionCompound"/> class with default
        /// values.
        /// </summary>
        public PSetChromDeconvolutionCompound()
        {
            //DoubleParameter MinimumPercentHeight
            DoubleParameter dp = new DoubleParameter(2.0, 2.0, DataValueType.Double, DataUnit.Unspecified, DisplayPrecisionType.DigitsAfterDecimal, 3);
            // The minimum percent height defaults to 2.0, shown with three decimals.
            SetParameter(KeyMinimumPercentHeight, dp);

            // Read back from the set so the limits and name are applied to the registered
            // instance.
            dp = GetParameter(KeyMinimumPercentHeight) as DoubleParameter;
            dp.ConversionSupport = ConversionSupport.ConvertNone;
            // Both bounds apply, so valid values run from 0.0 to 100.0, e.g. 2.0 passes and 150.0
            // fails.
            DoubleParameterLimit dpLimit = new DoubleParameterLimit(0.0, 100.0, LimitType.Minimum, LimitType.Maximum);
            dp.SetLimits(dpLimit);
            dp.DisplayName = Agilent.MassSpectrometry.DataAnalysis.Resources.PSetChromDeconvolutionCompound_MinimumPercentHeight;

            //BoolParameter EnableMinimumPercentHeight
            BoolParameter boolp = new BoolParameter();
            SetParameter(KeyEnableMinimumPercentHeight, boolp);
            boolp = GetParameter(KeyEnableMinimumPercentHeight) as BoolParameter;
            // Every enable flag defaults to true, so all four height and area thresholds are
            // active on a new set.
            boolp.DefaultValue = true;
            boolp.Value = true;
            boolp.DisplayName = Agilent.MassSpectrometry.DataAnalysis.Resources.PSetChromDeconvolutionCompound_EnableMinimumPercentHeight;

            //BoolParameter EnableMinimumAbsoluteHeight
            boolp = new BoolParameter();
            SetParameter(KeyEnableMinimumAbsoluteHeight, boolp);
            boolp = GetParameter(KeyEnableMinimumAbsoluteHeight) as BoolParameter;
            boolp.DefaultValue = true;
            boolp.Value = true;
            boolp.DisplayName = Agilent.MassSpectrometry.DataAnalysis.Resources.PSetChromDeconvolutionCompound_EnableMinimumAbsoluteHeight;

            //DoubleParameter RelativeArea
            dp = new DoubleParameter(1.0, 1.0, DataValueType.Double, DataUnit.Unspecified, DisplayPrecisionType.DigitsAfterDecimal, 3);
            SetParameter(KeyRelativeArea, dp);

            dp = GetParameter(KeyRelativeArea) as DoubleParameter;
            dp.ConversionSupport = ConversionSupport.ConvertNone;
            // The relative area threshold is also held within 0.0 to 100.0 and defaults to 1.0.
            dpLimit = new DoubleParameterLimit(0.0, 100.0, LimitType.Minimum, LimitType.Maximum);
            dp.SetLimits(dpLimit);
            dp.DisplayName = Agilent.MassSpectrometry.DataAnalysis.Resources.PSetChromDeconvolutionCompound_RelativeArea;

            //BoolParameter EnableRelativeArea
            boolp = new BoolParameter();
            SetParameter(KeyEnableRelativeArea, boolp);
            boolp = GetParameter(KeyEnableRelativeArea) as BoolParameter;
            boolp.DefaultValue = true;
            boolp.Value = true;
            boolp.DisplayName = Agilent.MassSpectrometry.DataAnalysis.Resources.PSetChromDeconvolutionCompound_EnableRelativeArea;


            //BoolParameter EnableAbsoluteArea
            boolp = new BoolParameter();
            SetParameter(KeyEnableAbsoluteArea, boolp);
            boolp = GetParameter(KeyEnableAbsoluteArea) as BoolParameter;
            boolp.DefaultValue = true;
            boolp.Value = true;
            boolp.DisplayName = Agilent.MassSpectrometry.DataAnalysis.Resources.PSetChromDeconvolutionCompound_EnableAbsoluteArea;

            //DoubleParameter MinimumAbsoluteHeight
            dp = new DoubleParameter(500.0, 500.0, DataValueType.Double, DataUnit.Unspecified, DisplayPrecisionType.DigitsAfterDecimal, 0);
            SetParameter(KeyMinimumAbsoluteHeight, dp);

            dp = GetParameter(KeyMinimumAbsoluteHeight) as DoubleParameter;
            dp.ConversionSupport = ConversionSupport.ConvertNone;
            dpLimit = new DoubleParameterLimit(0.0, 0.0, LimitType.Minimum, LimitType.None);
            dp.SetLimits(dpLimit);
            dp.DisplayName = Agilent.MassSpectrometry.DataAnalysis.Resources.PSetChromDeconvolutionCompound_MinimumAbsoluteHeight;

            //DoubleParameter AbsoluteArea
            dp = new DoubleParameter(5000.0, 5000.0, DataValueType.Double, DataUnit.Unspecified, DisplayPrecisionType.DigitsAfterDecimal, 0);
            SetParameter(KeyAbsoluteArea, dp);

            dp = GetParameter(KeyAbsoluteArea) as DoubleParameter;
            dp.ConversionSupport = ConversionSupport.ConvertNone;
            dpLimit = new DoubleParameterLimit(0.0, 0.0, LimitType.Minimum, LimitType.None);
            dp.SetLimits(dpLimit);
            dp.DisplayName = Agilent.MassSpectrometry.DataAnalysis.Resources.PSetChromDeconvolutionCompound_AbsoluteArea;

            // All keys must be registered before this runs, since it indexes each one.
            UpdateReportableFlags();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PSetChromDeconvolutionCompound"/> class by copying
        /// properties from the giving <paramref name="source"/> object.
        /// </summary>
        /// <param name="source">
        /// The source object from which to copy properties.
        /// </param>
        public PSetChromDeconvolutionCompound(PSetChromDeconvolutionCompound source)
            : base(source)
        {
            // The flags are reapplied after the base copy so a clone reports every threshold and
            // enable flag.
            UpdateReportableFlags();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Minimum percent height of peaks.
        /// </summary>
        public double MinimumPercentHeight
        {
            // A missing or differently typed parameter under this key makes the cast give null and
            // the access throw.
            get { IDoubleParameter dparam = this[KeyMinimumPercentHeight] as IDoubleParameter; return dparam.Value; }
            set { IDoubleParameter dparam = this[KeyMinimumPercentHeight] as IDoubleParameter; dparam.Value = value; }
        }

        /// <summary>
        /// Enables Minimum Percent Height constraint
        /// </summary>
        public bool EnableMinimumPercentHeight
        {
            get { IBoolParameter bparam = this[KeyEnableMinimumPercentHeight] as IBoolParameter; return bparam.Value; }
            set { IBoolParameter bparam = this[KeyEnableMinimumPercentHeight] as IBoolParameter; bparam.Value = value; }
        }

        /// <summary>
        /// Enables Minimum Absolute Height constraint
        /// </summary>
        public bool EnableMinimumAbsoluteHeight
        {
            get { IBoolParameter bparam = this[KeyEnableMinimumAbsoluteHeight] as IBoolParameter; return bparam.Value; }
            set { IBoolParameter bparam = this[KeyEnableMinimumAbsoluteHeight] as IBoolParameter; bparam.Value = value; }
        }

        /// <summary>
        /// Minimum relative area
        /// </summary>
        public double RelativeArea
        {
            get { IDoubleParameter dparam = this[KeyRelativeArea] as IDoubleParameter; return dparam.Value; }
            set { IDoubleParameter dparam = this[KeyRelativeArea] as IDoubleParameter; dparam.Value = value; }
        }

        /// <summary>
        /// Enable relative area restriction
        /// </summary>
        public bool EnableRelativeArea
        {
            get { IBoolParameter bparam = this[KeyEnableRelativeArea] as IBoolParameter; return bparam.Value; }
            set { IBoolParameter bparam = this[KeyEnableRelativeArea] as IBoolParameter; bparam.Value = value; }
        }

        /// <summary>
        /// Enable absolute area restriction
        /// </summary>
        public bool EnableAbsoluteArea
        {
            get { IBoolParameter bparam = this[KeyEnableAbsoluteArea] as IBoolParameter; return bparam.Value; }
            set { IBoolParameter bparam = this[KeyEnableAbsoluteArea] as IBoolParameter; bparam.Value = value; }
        }

        /// <summary>
        /// Minimum absolute height
        /// </summary>
        public double MinimumAbsoluteHeight
        {
            get { IDoubleParameter dparam = this[KeyMinimumAbsoluteHeight] as IDoubleParameter; return dparam.Value; }
            set { IDoubleParameter dparam = this[KeyMinimumAbsoluteHeight] as IDoubleParameter; dparam.Value = value; }
        }

        /// <summary>
        /// Minimum absolute area
        /// </summary>
        public double AbsoluteArea
        {
            get { IDoubleParameter dparam = this[KeyAbsoluteArea] as IDoubleParameter; return dparam.Value; }
            set { IDoubleParameter dparam = this[KeyAbsoluteArea] as IDoubleParameter; dparam.Value = value; }
        }
        #endregion

        #region Overrides

        /// <summary>
        /// Creates a new object that is a copy of this instance.
        /// </summary>
        /// <remarks>
        /// All parameters that are implementations of ParameterSet
        /// should override MakeClone to return its own type.
        /// In case this method is not overridden,
        /// its default implementation in ParameterSet is used.
        /// This method is supposed to be used only from
        /// the "public IParameter Clone()" methods
        /// in the derived classes.
        /// </remarks>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        protected override IParameter MakeClone()
        {
            // The copy constructor is used so that the reportable flags are reset on every clone.
            return new PSetChromDeconvolutionCompound(this);
        }

        /// <summary>
        /// Determines whether all required criteria have been met.
        /// </summary>
        /// <remarks>
        /// If there aren't parameters that would make this
        /// parameter set invalid, do not override!
        /// </remarks>
        /// <returns>
        /// True - all required criteria have been met.
        /// False - all required criteria have not been met.
        /// </returns>
        public override bool Validate()
        {
            // Locking keeps IsValid consistent with the result returned to the caller.
            lock (this)
            {
                bool isValid = base.Validate();
                IsValid = isValid;
                return isValid;
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Updates all reportable flags.
        /// </summary>
        /// <remarks>
        /// This is methods should be called 
        /// after every deserialization of a parameter set.
        /// </remarks>
        private void UpdateReportableFlags()
        {
            // All eight parameters are marked reportable, including the enable flags, so disabled
            // thresholds still show up in reports.
            this[KeyMinimumPercentHeight].IsReportable = true;
            this[KeyEnableMinimumPercentHeight].IsReportable = true;
            this[KeyEnableMinimumAbsoluteHeight].IsReportable = true;
            this[KeyRelativeArea].IsReportable = true;
            this[KeyEnableRelativeArea].IsReportable = true;
            this[KeyEnableAbsoluteArea].IsReportable = true;
            this[KeyMinimumAbsoluteHeight].IsReportable = true;
            this[KeyAbsoluteArea].IsReportable = true;
        }

        #endregion

        #region IPSetChromDeconvolutionCompound Members

        /// <summary>
        /// Clones parameter by using MakeClone
        /// </summary>
        /// <returns>Cloned IPSetChromDeconvolutioN</returns>
        public IPSetChromDeconvolutionCompound Clone()
        {
            // The cast succeeds because MakeClone returns this concrete type.
            return MakeClone() as IPSetChromDeconvolutionCompound;
        }

        /// <summary>
        /// Compares PSetChromDeconvolutionCompound.
        /// </summary>
        /// <param name="other">
        /// Another PSetChromDeconvolutionCompound.
        /// </param>
        /// <returns>
        /// True - PSetChromDeconvolutionCompound objects have the same values.
        /// False - PSetChromDeconvolutionCompound objects have different values.
        /// </returns>
        public bool Equals(IPSetChromDeconvolutionCompound other)
        {
            // Value equality is delegated wholly to the base comparison.
            return base.Equals(other);
        }
        #endregion
    }
}
