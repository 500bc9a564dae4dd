using System;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// This class holds setting for the amount of panes there will be
    /// in the result viewer.
    /// </summary>
    [Serializable]
    public class PSetPaneCount : ParameterSet, IPSetPaneCount
    {
        #region keys
        /// <summary>
        /// Key for the chromatogram results plot parameter
        /// </summary>
        public static readonly string KeyChromResultsPlots = "ChromResultsPlots";

        /// <summary>
        /// Key for the spectrum results plot parameter
        /// </summary>
        public static readonly string KeySpecResultsPlots = "SpecResultsPlots";

        /// <summary>
        /// Key for the spectrum preview plot parameter
        /// </summary>
        public static readonly string KeySpecPreviewPlots = "SpecPreviewPlots";

        /// <summary>
        /// Key for the Deconvoluted MS results plot parameter
        /// </summary>
        public static readonly string KeyDeconvolutedMsResultPlots = "DeconvolutedMsResultPlots";

        /// <summary>
        /// Key for the UV results plot parameter
        /// </summary>
        public static readonly string KeyUVResultPlots = "UVResultPlots";

        /// <summary>
        /// Key for the MS CPD (Components plot) parameter
        /// </summary>
        public static readonly string KeyCpdMsSpectrumResultsPlots = "CpdMsSpectrumResultsPlots";

        /// <summary>
        /// Key for the MS/MS CPD (Components plot) parameter
        /// </summary>
        public static readonly string KeyCpdMsMsSpectrumResultsPlots = "CpdMsMsSpectrumResultsPlots";

        /// <summary>
        /// Key for the CPD chromatogram (Components plot) parameter
        /// </summary>
        public static readonly string KeyCpdChromResultsPlots = "CpdChromResultsPlots";

        /// <summary>
        /// Key for the sample chromatogram (chrom plot) parameter
        /// </summary>
        public static readonly string KeySampleChromResultsPlots = "SampleChromResultsPlots";
        #endregion

        /// <summary>
        /// Version for serialization and de-serialization.
        /// </summary>
        private readonly int m_version;

        #region constructors
        /// <summary>
        /// Initializes a new instance of the PSetPaneCount class.
        /// </summary>
        public PSetPaneCount()
        {
            // Every pane count is limited to 1 to 30, both ends included; a value of 0 or 31 fails
            // the limit.
            LongParameter param = new LongParameter(2, 2,
                DataValueType.Unspecified,
                DataUnit.Unspecified,
                DisplayPrecisionType.Unknown,
                0);
            param.ConversionSupport = ConversionSupport.NeverConvertable;
            // SetParameter may keep its own instance, so the parameter is fetched back by key
            // before its limits are set.
            SetParameter(KeyChromResultsPlots, param);
            param = GetParameter(KeyChromResultsPlots) as LongParameter;
            LongParameterLimit paramLimit = new LongParameterLimit(1, 30,
                LimitType.InclusiveLimit,
                LimitType.InclusiveLimit);
            param.SetLimits(paramLimit);

            // Spectrum result panes default to 3, and the other pane kinds default to 2.
            param = new LongParameter(3, 3,
                DataValueType.Unspecified,
                DataUnit.Unspecified,
                DisplayPrecisionType.Unknown,
                0);
            param.ConversionSupport = ConversionSupport.NeverConvertable;
            SetParameter(KeySpecResultsPlots, param);
            param = GetParameter(KeySpecResultsPlots) as LongParameter;
            paramLimit = new LongParameterLimit(1, 30,
                LimitType.InclusiveLimit,
                LimitType.InclusiveLimit);
            param.SetLimits(paramLimit);

            // Spectrum preview panes also default to 3.
            param = new LongParameter(3, 3,
                DataValueType.Unspecified,
                DataUnit.Unspecified,
                DisplayPrecisionType.Unknown,
                0);
            param.ConversionSupport = ConversionSupport.NeverConvertable;
            SetParameter(KeySpecPreviewPlots, param);
            param = GetParameter(KeySpecPreviewPlots) as LongParameter;
            paramLimit = new LongParameterLimit(1, 30,
                LimitType.InclusiveLimit,
                LimitType.InclusiveLimit);
            param.SetLimits(paramLimit);

            // These six parameters are also created on demand by VGetParameter for older saved
            // sets, so the defaults must stay the same in both paths.
            CreateDeconvolutedPlots();
            CreateUVPlots();
            CreateCpdMsSpectrumPlots();
            CreateCpdMsMsSpectrumPlots();
            CreateCpdChromPlots();
            CreateSampleChromPlots();
        }


        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="source"></param>
        public PSetPaneCount(PSetPaneCount source)
            : base(source)
        {
        }

        /// <summary>
        /// Creates the plots needed for the deconvoluted MS results
        /// </summary>
        private void CreateDeconvolutedPlots()
        {
            // Each on-demand helper builds its parameter with a default of 2 and the same 1 to 30
            // limit.
            LongParameter param = new LongParameter(2, 2,
                DataValueType.Unspecified,
                DataUnit.Unspecified,
                DisplayPrecisionType.Unknown,
                0);
            param.ConversionSupport = ConversionSupport.NeverConvertable;
            SetParameter(KeyDeconvolutedMsResultPlots, param);
            param = GetParameter(KeyDeconvolutedMsResultPlots) as LongParameter;
            LongParameterLimit paramLimit = new LongParameterLimit(1, 30,
                LimitType.InclusiveLimit,
                LimitType.InclusiveLimit);
            param.SetLimits(paramLimit);
        }

        /// <summary>
        /// Creates the plots needed for UV results
        /// </summary>
        private void CreateUVPlots()
        {
            LongParameter param = new LongParameter(2, 2,
                DataValueType.Unspecified,
                DataUnit.Unspecified,
                DisplayPrecisionType.Unknown,
                0);
            param.ConversionSupport = ConversionSupport.NeverConvertable;
            SetParameter(KeyUVResultPlots, param);
            param = GetParameter(KeyUVResultPlots) as LongParameter;
            LongParameterLimit paramLimit = new LongParameterLimit(1, 30,
                LimitType.InclusiveLimit,
                LimitType.InclusiveLimit);
            param.SetLimits(paramLimit);
        }

        /// <summary>
        /// Creates the paramter needed for sample chroms
        /// </summary>
        private void CreateSampleChromPlots()
        {
            LongParameter param = new LongParameter(2, 2,
                DataValueType.Unspecified,
                DataUnit.Unspecified,
                DisplayPrecisionType.Unknown,
                0);
            param.ConversionSupport = ConversionSupport.NeverConvertable;
            SetParameter(KeySampleChromResultsPlots, param);
            param = GetParameter(KeySampleChromResultsPlots) as LongParameter;
            LongParameterLimit paramLimit = new LongParameterLimit(1, 30,
                LimitType.InclusiveLimit,
                LimitType.InclusiveLimit);
            param.SetLimits(paramLimit);
        }

        /// <summary>
        /// Creates the paramter needed for cpd chroms
        /// </summary>
        private void CreateCpdChromPlots()
        {
            LongParameter param = new LongParameter(2, 2,
                DataValueType.Unspecified,
                DataUnit.Unspecified,
                DisplayPrecisionType.Unknown,
                0);
            param.ConversionSupport = ConversionSupport.NeverConvertable;
            SetParameter(KeyCpdChromResultsPlots, param);
            param = GetParameter(KeyCpdChromResultsPlots) as LongParameter;
            LongParameterLimit paramLimit = new LongParameterLimit(1, 30,
                LimitType.InclusiveLimit,
                LimitType.InclusiveLimit);
            param.SetLimits(paramLimit);
        }


        /// <summary>
        /// Creates the paramter needed for cpd ms/ms spec plots
        /// </summary>
        private void CreateCpdMsMsSpectrumPlots()
        {
            LongParameter param = new LongParameter(2, 2,
                DataValueType.Unspecified,
                DataUnit.Unspecified,
                DisplayPrecisionType.Unknown,
                0);
            param.ConversionSupport = ConversionSupport.NeverConvertable;
            SetParameter(KeyCpdMsMsSpectrumResultsPlots, param);
            param = GetParameter(KeyCpdMsMsSpectrumResultsPlots) as LongParameter;
            LongParameterLimit paramLimit = new LongParameterLimit(1, 30,
                LimitType.InclusiveLimit,
                LimitType.InclusiveLimit);
            param.SetLimits(paramLimit);
        }


        /// <summary>
        /// Creates the paramter needed for cpd ms spec plots
        /// </summary>
        private void CreateCpdMsSpectrumPlots()
        {
            LongParameter param = new LongParameter(2, 2,
                DataValueType.Unspecified,
                DataUnit.Unspecified,
                DisplayPrecisionType.Unknown,
                0);
            param.ConversionSupport = ConversionSupport.NeverConvertable;
            SetParameter(KeyCpdMsSpectrumResultsPlots, param);
            param = GetParameter(KeyCpdMsSpectrumResultsPlots) as LongParameter;
            LongParameterLimit paramLimit = new LongParameterLimit(1, 30,
                LimitType.InclusiveLimit,
                LimitType.InclusiveLimit);
            param.SetLimits(paramLimit);
        }
        #endregion

        #region virtual methods
        /// <summary>
        /// Abstract method implementation in the ParameterSet class.
        /// </summary>
        /// <returns></returns>
        protected override IParameter MakeClone()
        {
            return new PSetPaneCount(this);
        }

        /// <summary>
        /// Virtual method that allows ParameterSet implementations to
        /// define their own validate.
        /// </summary>
        /// <returns>true if the parameter is valid.</returns>
        public override bool Validate()
        {
            // Validation takes the same lock that other members use when locking this instance.
            lock (this)
            {
                bool valid = base.Validate();
                base.IsValid = valid;

                return valid;
            }
        }

        /// <summary>
        /// Validate parameter call that protects the movement of older
        /// settings to newer settings by importing this parameter if
        /// it was never instantiated.
        /// </summary>
        /// <param name="key">Key identifying the parameter to get.</param>
        /// <returns></returns>
        protected override IParameter VGetParameter(string key)
        {
            // Test to see if this is a parameter added after this class was 
            // instantiated for the first time and previously serialized.
            if (key == KeyDeconvolutedMsResultPlots)
            {
                // The parameter is created only when it is absent, so a value loaded from saved
                // settings is never overwritten with the default.
                if (!this.ContainsKey(key))
                {
                    CreateDeconvolutedPlots();
                }
            }
            else if (key == KeyUVResultPlots)
            {
                if (!this.ContainsKey(key))
                {
                    CreateUVPlots();
                }
            }
            else if (key == KeyCpdMsSpectrumResultsPlots)
            {
                if (!this.ContainsKey(key))
                {
                    CreateCpdMsSpectrumPlots();
                }
            }
            else if (key == KeyCpdMsMsSpectrumResultsPlots)
            {
                if (!this.ContainsKey(key))
                {
                    CreateCpdMsMsSpectrumPlots();
                }
            }
            else if (key == KeyCpdChromResultsPlots)
            {
                if (!this.ContainsKey(key))
                {
                    CreateCpdChromPlots();
                }
            }
            else if (key == KeySampleChromResultsPlots)
            {
                if (!this.ContainsKey(key))
                {
                    CreateSampleChromPlots();
                }
            }

            // Keys not handled above go straight to the base lookup, with no fallback.
            return base.VGetParameter(key);
        }
        #endregion

        #region convenience methods
        /// <summary>
        /// Returns a newly cloned object as an IPSetPaneCount object, which
        /// allows the caller to only view the settings exposed on that interface,
        /// hiding all other settings.
        /// </summary>
        /// <returns></returns>
        public new IPSetPaneCount Clone()
        {
            return MakeClone() as IPSetPaneCount;
        }

        /// <summary>
        /// Performs an Equals test.
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public bool Equals(IPSetPaneCount other)
        {
            // Pane sets have no extra fields, so equality comes down to the base parameter
            // comparison.
            return base.Equals(other);
        }  
        #endregion

        #region properties
        /// <summary>
        /// Count of the chromatogram results panes that will be displayed.
        /// </summary>
        public long ChromResultsPlots
        {
            get
            {
              // Read through the indexer, which goes through VGetParameter, so missing panes from
              // older sets are created with defaults on first access.
              ILongParameter p = (ILongParameter)this[KeyChromResultsPlots];
              return p.Value;
            }
            set
            {
                ILongParameter p = (ILongParameter)this[KeyChromResultsPlots];
                p.Value = value;
            }
        }

        /// <summary>
        /// Count of the spectrum result panes that will be displayed.
        /// </summary>
        public long SpecResultsPlots
        {
            get
            {
                ILongParameter p = (ILongParameter)this[KeySpecResultsPlots];
                return p.Value;
            }
            set
            {
                ILongParameter p = (ILongParameter)this[KeySpecResultsPlots];
                p.Value = value;
            }
        }

        /// <summary>
        /// Count of the spectrum preview panes that will be displayed.
        /// </summary>
        public long SpecPreviewPlots
        {
            get
            {
                ILongParameter p = (ILongParameter)this[KeySpecPreviewPlots];
                return p.Value;
            }
            set
            {
                ILongParameter p = (ILongParameter)this[KeySpecPreviewPlots];
                p.Value = value;
            }
        }

        /// <summary>
        /// Count of mass spectrum result panes displied.
        /// </summary>
        public long DeconvolutedMsResultPlots
        {
            get
            {
                ILongParameter p = (ILongParameter)this[KeyDeconvolutedMsResultPlots];
                return p.Value;
            }
            set
            {
                ILongParameter p = (ILongParameter)this[KeyDeconvolutedMsResultPlots];
                p.Value = value;
            }
        }

        /// <summary>
        /// Count of the UV result panes that will be displayed.
        /// </summary>
        public long UVResultPlots
        {
            get
            {
                ILongParameter p = (ILongParameter)this[KeyUVResultPlots];
                return p.Value;
            }
            set
            {
                ILongParameter p = (ILongParameter)this[KeyUVResultPlots];
                p.Value = value;
            }
        }

        /// <summary>
        /// Controls the number of CPD Spectrum (MS) plots to display in Results Viewer.
        /// </summary>
        public long CpdMsSpectrumResultsPlots
        {
            get
            {
                ILongParameter p = (ILongParameter)this[KeyCpdMsSpectrumResultsPlots];
                return p.Value;
            }
            set
            {
                ILongParameter p = (ILongParameter)this[KeyCpdMsSpectrumResultsPlots];
                p.Value = value;
            }
        }

        /// <summary>
        /// Controls the number of CPD Spectrum (MS/MS) plots to display in Results Viewer.
        /// </summary>
        public long CpdMsMsSpectrumResultsPlots
        {
            get
            {
                ILongParameter p = (ILongParameter)this[KeyCpdMsMsSpectrumResultsPlots];
                return p.Value;
            }
            set
            {
                ILongParameter p = (ILongParameter)this[KeyCpdMsMsSpectrumResultsPlots];
                p.Value = value;
            }
        }

        /// <summary>
        /// Controls the number of CPD Chromatogram plots to display in Results Viewer.
        /// </summary>
        public long CpdChromResultsPlots
        {
            get
            {
                ILongParameter p = (ILongParameter)this[KeyCpdChromResultsPlots];
                return p.Value;
            }
            set
            {
                ILongParameter p = (ILongParameter)this[KeyCpdChromResultsPlots];
                p.Value = value;
            }
        }

        /// <summary>
        /// Controls the number of sample chromatogram plots to display in Results Viewer.
        /// </summary>
        public long SampleChromResultsPlots
        {
            get
            {
                ILongParameter p = (ILongParameter)this[KeySampleChromResultsPlots];
                return p.Value;
            }
            set
            {
                ILongParameter p = (ILongParameter)this[KeySampleChromResultsPlots];
                p.Value = value;
            }
        }
        #endregion
    }
}
