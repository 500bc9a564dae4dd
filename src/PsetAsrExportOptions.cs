namespace Agilent.MassSpectrometry.DataAnalysis
{
    using System;

    /// <summary>
    /// Represents a ASR exporting options.
    /// </summary>
    [Serializable]
    public class PsetAsrExportOptions : ParameterSet, IPSetAsrExportOptions
    {
        /// <summary>
        /// Key for the parameter PeakWindow.
        /// </summary>
        public static readonly string KeyPeakWindow = "PeakWindow";

        /// <summary>
        /// The peak window label.
        /// </summary>
        private static readonly string m_PeakWindow = "Peak window:";

        /// <summary>
        /// Initializes a new instance of the PsetAsrExportOptions class.
        /// </summary>
        public PsetAsrExportOptions()
        {
            // The default and current peak window are both 0.04 minutes, shown with two digits.
            DoubleParameter doubleParamPeakWindow = new DoubleParameter(
                                0.04,
                                0.04,
                                DataValueType.Value,
                                DataUnit.minute,
                                DisplayPrecisionType.Undefined,
                                2);
            // Conversion is turned off, so the value stays in minutes.
            doubleParamPeakWindow.ConversionSupport = ConversionSupport.None;
            SetParameter(KeyPeakWindow, doubleParamPeakWindow);
            doubleParamPeakWindow = GetParameter(KeyPeakWindow) as DoubleParameter;
            // Only the lower bound is active: the window must be above 0, and the upper bound is
            // undefined.
            DoubleParameterLimit peakWindowLimit = new DoubleParameterLimit(0, 0, LimitType.Open, LimitType.Undefined);

            doubleParamPeakWindow.SetLimits(peakWindowLimit);
            doubleParamPeakWindow.DisplayName = Resources.PSetASRExportOptions_PeakWindow;
        }

        /// <summary>
        /// Initializes a new instance of the PsetAsrExportOptions class. 
        /// </summary>
        /// <param name="source">
        /// The source.
        /// </param>
        public PsetAsrExportOptions(PsetAsrExportOptions source)
            : base(source)
        {
            // Only the copy constructor sets the flag; the default constructor leaves IsReportable
            // as the base set initialises it.
            UpdateReportableFlags();
        }

        #region Methods

        /// <summary>
        /// The make clone.
        /// </summary>
        /// <returns>
        /// IParameter.
        /// </returns>
        protected override IParameter MakeClone()
        {
            return new PsetAsrExportOptions(this);
        }

        /// <summary>
        /// The validate.
        /// </summary>
        /// <returns>
        /// System.Boolean.
        /// </returns>
        public override bool Validate()
        {
            return base.Validate();
        }

        /// <summary>
        /// The update reportable flags.
        /// </summary>
        private void UpdateReportableFlags()
        {
            this[KeyPeakWindow].IsReportable = true;
        }

        #endregion

        #region IPSetAsrExportOptions Properties

        /// <summary>
        /// Gets or sets a value of the property PeakWindow.
        /// </summary>
        /// <value>
        /// Peak windows to include.
        /// </value>
        public double PeakWindow
        {
            // The value is read as IDoubleParameter; a parameter of another type under this key
            // makes the cast null and the access throw.
            get { return (this[KeyPeakWindow] as IDoubleParameter).Value; }
            set { (this[KeyPeakWindow] as IDoubleParameter).Value = value; }
        }

        #endregion

        #region IPSetAsrExportOptions Members

        /// <summary>
        /// Clones the current instance.
        /// </summary>
        /// <returns>A copy of the current instance.</returns>
        public IPSetAsrExportOptions Clone()
        {
            return MakeClone() as IPSetAsrExportOptions;
        }

        /// <summary>
        /// Compares the current instance with the given one.
        /// </summary>
        /// <param name="other">The other instance to be compared to.</param>
        /// <returns>
        /// True is equal, otherwise False.
        /// </returns>
        public bool Equals(IPSetAsrExportOptions other)
        {
            return base.Equals(other);
        }

        #endregion
    }
}
