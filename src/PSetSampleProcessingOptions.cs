using System;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Holds all the parameters necessary for processing a data file.
    /// </summary>
    [Serializable]
    public class PSetSampleProcessingOptions : ParameterSet, IPSetSampleProcessingOptions
    {
        /// <summary>
        /// These keys name the entries in the parameter table. Both are boolean options that
        /// default to false.
        /// </summary>
        public static readonly string KeyUseMethodSettings = "UseMethodSettings";
        public static readonly string KeyUseSampleResultMethod = "UseSampleResultMethod";

        /// <summary>
        /// Initializes a new instance of the <see cref="PSetSampleProcessingOptions"/>
        /// class.
        /// </summary>
        public PSetSampleProcessingOptions()
        {
            // The parameter is fetched back after SetParameter, so Value and DefaultValue are set
            // on the instance the table holds.
            BoolParameter param = new BoolParameter();
            SetParameter(KeyUseMethodSettings, param);

            param = GetParameter(KeyUseMethodSettings) as BoolParameter;
            param.Value = false;
            param.DefaultValue = false;

            param = new BoolParameter();
            SetParameter(KeyUseSampleResultMethod, param);

            param = GetParameter(KeyUseSampleResultMethod) as BoolParameter;
            param.Value = false;
            param.DefaultValue = false;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PSetSampleProcessingOptions" />
        /// class using the supplied parameters.
        /// </summary>
        /// <param name="source"> Source object from which to create copy. </param>
        public PSetSampleProcessingOptions(PSetSampleProcessingOptions source)
            : base(source)
        {
        }

        #region ICloneable Members

        /// <summary>
        /// Clone interface method
        /// </summary>
        /// <returns> cloned object </returns>
        protected override IParameter MakeClone()
        {
            return new PSetSampleProcessingOptions(this);
        }

        #endregion

        #region IPSetSampleProcessingOptions Members

        /// <summary>
        /// (Client calls this explicitly!) Validates entire parameter set.
        /// This implementation is a place-holder.
        /// </summary>
        /// <returns>True if parameter set is valid, false otherwise.</returns>
        public override bool Validate()
        {
            // Only the base checks apply, and the result is stored in IsValid under the instance
            // lock.
            lock (this)
            {
                bool isValid = base.Validate();

                IsValid = isValid;
                return isValid;
            }
        }

        /// <summary>
        /// Returns a deep copy of the object.
        /// </summary>
        /// <returns>A deep copy of the object.</returns>
        public IPSetSampleProcessingOptions Clone()
        {
            return MakeClone() as IPSetSampleProcessingOptions;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets a boolean controlling whether the method settings in the GC and MS files should be restored when processing a sample.
        /// </summary>
        public bool UseMethodSettings
        {
            get
            {
                // The "as" cast gives null if the entry has another type, and reading Value would
                // then throw.
                IBoolParameter param = this[KeyUseMethodSettings] as IBoolParameter;
                return param.Value;
            }
            set
            {
                IBoolParameter param = this[KeyUseMethodSettings] as IBoolParameter;
                param.Value = value;
            }
        }

        /// <summary>
        /// Gets or sets a boolean controlling whether the method settings in the sample results file should be used or not.
        /// </summary>
        public bool UseSampleResultMethod
        {
            get
            {
                IBoolParameter param = this[KeyUseSampleResultMethod] as IBoolParameter;
                return param.Value;
            }
            set
            {
                IBoolParameter param = this[KeyUseSampleResultMethod] as IBoolParameter;
                param.Value = value;
            }
        }
        #endregion

    }
}
