namespace Agilent.MassSpectrometry.DataAnalysis
{
    using System;

    /// <summary>
    /// Class to hold the charge carrier parameters used for deconvolution.
    /// </summary>
    [Serializable]
    public class PSetRiDeconvolution : ParameterSet, IPSetRiDeconvolution
    {
        /// <summary>
        /// Key for the positive charge carrier parameter.
        /// </summary>
        public static readonly string KeyPositiveChargeCarrier = "PositiveChargeCarrier";

        /// <summary>
        /// Key for the negative charge carrier parameter.
        /// </summary>
        public static readonly string KeyNegativeChargeCarrier = "NegativeChargeCarrier";

        private readonly int m_version;

        /// <summary>
        /// Initializes a new instance of the PSetRiDeconvolution class.
        /// </summary>
        public PSetRiDeconvolution()
        {
            // Positive defaults to "+H" and negative to "-H"; each parameter is stored first, then
            // read back before its values are set.
            StringParameter ionizationMethodParam = new StringParameter();
            this.SetParameter(PSetRiDeconvolution.KeyPositiveChargeCarrier, ionizationMethodParam);

            ionizationMethodParam = this.GetParameter(PSetRiDeconvolution.KeyPositiveChargeCarrier) as StringParameter;
            ionizationMethodParam.DefaultValue = "+H";
            ionizationMethodParam.Value = "+H";
            ionizationMethodParam.DisplayName = Resources.PSetRiDeconvolution_PositiveChargeCarrier;

            StringParameter fileParam = new StringParameter();
            this.SetParameter(PSetRiDeconvolution.KeyNegativeChargeCarrier, fileParam);

            fileParam = this.GetParameter(PSetRiDeconvolution.KeyNegativeChargeCarrier) as StringParameter;
            fileParam.Value = "-H";
            fileParam.DefaultValue = "-H";
            fileParam.DisplayName = Resources.PSetRiDeconvolution_NegativeChargeCarrier;
        }

        /// <summary>
        /// Creates a instance of PSetRiDeconvolution class.
        /// </summary>
        /// <param name="source">PSetRiDeconvolution object</param>
        public PSetRiDeconvolution(PSetRiDeconvolution source)
            : base(source)
        {
        }

        #region Public Properties

        /// <summary>
        /// Gets or sets the negative charge carrier parameter.
        /// </summary>
        public string NegativeChargeCarrier
        {
            get
            {
                // The string is returned as stored; this set performs no format check on the
                // carrier text.
                IStringParameter filename = this[KeyNegativeChargeCarrier] as IStringParameter;
                return filename.Value;
            }

            set
            {
                IStringParameter filename = this[KeyNegativeChargeCarrier] as IStringParameter;
                filename.Value = value;                
            }
        }

        /// <summary>
        /// Gets or sets the positive charge carrier parameter.
        /// </summary>
        public string PositiveChargeCarrier
        {
            get
            {
                IStringParameter filename = this[KeyPositiveChargeCarrier] as IStringParameter;
                return filename.Value;
            }

            set
            {
                IStringParameter filename = this[KeyPositiveChargeCarrier] as IStringParameter;
                filename.Value = value;
            }
        }

        #endregion // Public Properties

        /// <summary>
        /// Returns an identical copy of this instance of the parameter set.
        /// </summary>
        /// <returns>A clone of this instance.</returns>
        public IPSetRiDeconvolution Clone()
        {
            return this.MakeClone() as IPSetRiDeconvolution;
        }

        /// <summary>
        /// Compares itself with the other parameter set.  Returns true if that parameter set
        /// is of the same type as this parameter set and the parameters of this parameter set
        /// are the same as the parameters of the other parameter set.
        /// </summary>
        /// <param name="other">The other  parameter set.</param>
        /// <returns>True/False depending on whether the parameter sets are the same.</returns>
        public bool Equals(IPSetRiDeconvolution other)
        {
            return base.Equals(other);
        }

        /// <summary>
        /// Copies this object and creates a new instance.
        /// </summary>
        /// <returns>IParameter object</returns>
        protected override IParameter MakeClone()
        {
            return new PSetRiDeconvolution( this );
        }
    }
}
