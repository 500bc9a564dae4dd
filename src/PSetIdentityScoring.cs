namespace Agilent.MassSpectrometry.DataAnalysis
{
    using System;

    /// <summary>
    /// Contains the parameter definitions supporting identity 
    /// scoring.  Identity scoring is the first stage in the 
    /// identity algorithm that is used to assign weights to 
    /// candidate identity matches.
    /// </summary>
    [Serializable]
    public class PSetIdentityScoring :
        ParameterSet, IPSetIdentityScoring
    {
        #region public static fields ..............................................

        /// <summary>
        /// Key for retrieving the MS Mass Coefficient MDa parameter.
        /// </summary>
        public static readonly string KeyMsMassCoeffMDa = "MsMassCoeffMDa";

        /// <summary>
        /// Key for retrieving the MS Mass Coefficient Ppm parameter.
        /// </summary>
        public static readonly string KeyMsMassCoeffPpm = "MsMassCoeffPpm";

        /// <summary>
        /// Key for retrieving the MSMS Mass Coefficient MDa parameter.
        /// </summary>
        public static readonly string KeyMsMsMassCoeffMDa = "MsMsMassCoeffMDa";

        /// <summary>
        /// Key for retrieving the MSMS Mass Coefficient Ppm parameter.
        /// </summary>
        public static readonly string KeyMsMsMassCoeffPpm = "MsMsMassCoeffPpm";

        /// <summary>
        /// Key for retrieving the MS Abundance Pct Sigma.
        /// </summary>
        public static readonly string KeyMsAbundSigmaPct = "MsAbundancePct";

        /// <summary>
        /// Key for retrieving the RT Sigma Min value.
        /// </summary>
        public static readonly string KeyRtSigmaMin = "RtSigmaMin";

        /// <summary>
        /// Key for retrieving the Mass Score weight parameter.
        /// </summary>
        public static readonly string KeyMassWt = "MassScoreWeight";

        /// <summary>
        /// Key for retrieving the Score weight parameter.
        /// </summary>
        public static readonly string KeyIsoAbundWt = "AbundanceScoreWeight";

        /// <summary>
        /// Key for retrieving the Spacing Score weight parameter.
        /// </summary>
        public static readonly string KeyIsoSpacingWt = "SpacingScoreWeight";

        /// <summary>
        /// Key for retrieving the RT Score weight parameter.
        /// </summary>
        public static readonly string KeyRtWt = "RtScoreWeight";

        /// <summary>
        /// Key for retrieving the MSMS Score weight parameter.
        /// </summary>
        public static readonly string KeyMsMsWt = "MsMsScoreWeight";

        /// <summary>
        /// Key for Retention Time error.
        /// </summary>
        public static readonly string KeyRententionTimeError = "RententionTimeError";

        #endregion

        #region Private Fields

        private readonly int m_version;

        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor.  Initializes parameters with default values.
        /// </summary>
        public PSetIdentityScoring()
        {
            // Parameter set description must be defined here, because
            //  parameters are explicitly constructed in the structure below.
            DisplayName = Resources.PSetIdentityScoring_DisplayName;

            // Creation order sets the order parameters are added to the set; each Create method
            // stores its parameter under a key before configuring it, so later steps such as
            // UpdateReportableFlags can look them up.
            CreateMsMassCoeffMDaParameter();
            CreateMsMassCoeffPpmParameter();

            CreateMsMsMassCoeffMDaParameter();
            CreateMsMsMassCoeffPpmParameter();

            CreateMsAbundancePctParameter();
            // The RT sigma parameter under KeyRtSigmaMin is not created here, so a new set holds
            // no value for that key; only the retention time error parameter is built.
            CreateRetentionTimeParameter();

            CreateAbundanceScoreWeightParameter();
            CreateMassScoreWeightParameter();
            CreateSpacingScoreWeightParameter();
            // Passing null makes CreateRtScoreWeightParameter build a fresh parameter with a
            // default of 100 and limits of 0 to 100.
            CreateRtScoreWeightParameter(null);
            CreateMsMsScoreWeightParameter();

            // Must follow every Create call, because it indexes each weight key and the retention
            // time error key and would find nothing for a key not yet stored.
            UpdateReportableFlags();

            // InitializeForAppFeatureConfiguration must be called as the last step of construction
            InitializeForAppFeatureConfiguration();
        }

        /// <summary>
        /// Constructs PSetIdentityScoring.
        /// </summary>
        /// <param name="source">Source for PSetIdentityScoring.</param>
        public PSetIdentityScoring(PSetIdentityScoring source)
            :
            base(source)
        {
            // The copied set comes from the base copy, so the reportable flags are set again on
            // the copied parameters rather than relying on the source's flags.
            this.UpdateReportableFlags();
        }
        #endregion

        #region ICollectionElement Members

        /// <summary>
        /// Gets a copy of this parameter set.
        /// </summary>
        /// <returns>Returns the clone of this object.</returns>
        protected override IParameter MakeClone()
        {
            return new PSetIdentityScoring(this);
        }
        #endregion

        /// <summary>
        /// Override the base Validate method to ensure that at least one
        /// of the scoring weights is non-zero.
        /// </summary>
        /// <returns>Returns True if this ParameterSet is valid.</returns>
        public override bool Validate()
        {
            // Validation reads and then writes several parameters' IsValid and ValidationMessage,
            // so it holds the lock on this set for the whole check to keep those writes together.
            lock (this)
            {
                bool isValid = base.Validate();

                // The weight check runs only when the base validation passes; if the base fails,
                // the individual weight messages are left as the base set them.
                if (isValid == true)
                {
                    DoubleParameter isoSpacingWt = this[KeyIsoSpacingWt] as DoubleParameter;
                    DoubleParameter isoAbundWt = this[KeyIsoAbundWt] as DoubleParameter;
                    DoubleParameter massWt = this[KeyMassWt] as DoubleParameter;
                    DoubleParameter rtWt = this[KeyRtWt] as DoubleParameter;
          
                    // The MSMS weight is not part of this rule, so a set whose only non-zero
                    // weight is MsMsScoreWeight still fails validation. Exact comparison with 0.0
                    // means a weight such as 0.001 counts as non-zero.
                    if (isoSpacingWt.Value == 0.0 && isoAbundWt.Value == 0.0
                        && massWt.Value == 0.0 && rtWt.Value == 0.0)
                    {
                        // All four weights are flagged together, since no single one is at fault
                        // when all are zero.
                        isoSpacingWt.IsValid = false;
                        isoSpacingWt.ValidationMessage = "Atleast one of the weight values must be non-zero";
                        isoAbundWt.IsValid = false;
                        isoAbundWt.ValidationMessage = "Atleast one of the weight values must be non-zero";
                        massWt.IsValid = false;
                        massWt.ValidationMessage = "Atleast one of the weight values must be non-zero";
                        rtWt.IsValid = false;
                        rtWt.ValidationMessage = "Atleast one of the weight values must be non-zero";
                        isValid = false;
                    }
                }

                this.IsValid = isValid;

                // Flags are set again after validation so they hold whatever the base validation
                // did to the parameters.
                this.UpdateReportableFlags();

                return isValid;
            }
        }

        /// <summary>
        /// Marks the scoring parameters as reportable.
        /// </summary>
        private void UpdateReportableFlags()
        {
            this[KeyIsoAbundWt].IsReportable = true;
            this[KeyIsoSpacingWt].IsReportable = true;
            this[KeyMassWt].IsReportable = true;
            this[KeyRtWt].IsReportable = true;
            this[KeyMsMsWt].IsReportable = true;
            this[KeyRententionTimeError].IsReportable = true;
        }

        /// <summary>
        /// Every lookup of the RT weight key passes through here. A missing RT weight is created
        /// with defaults; an existing one keeps its value and limits and only has its display name
        /// set again. Other keys go straight to the base lookup.
        /// </summary>
        protected override IParameter VGetParameter(string key)
        {
            if (key == PSetIdentityScoring.KeyRtWt)
            {
                if (!this.ContainsKey(key))
                {
                    this.CreateRtScoreWeightParameter(null);
                }
                else
                {
                    // GetParameter is used rather than the indexer, which may route back through
                    // VGetParameter and recurse.
                    DoubleParameter dp = this.GetParameter(
                        PSetIdentityScoring.KeyRtWt) as DoubleParameter;

                    this.CreateRtScoreWeightParameter(dp);
                }
            }

            return base.VGetParameter(key);
        }

        #region IPSetIdentityScoring Members

        /// <summary>
        /// Create a new clone of this object using MakeClone(), effectively
        /// bypassing the overridden base class method.
        /// </summary>
        /// <returns>Returns a copy of this object as IPSetIdentityScoring.</returns>
        public IPSetIdentityScoring Clone()
        {
            // Returns null if MakeClone yields an object that does not implement
            // IPSetIdentityScoring; MakeClone here always returns a PSetIdentityScoring.
            return this.MakeClone() as IPSetIdentityScoring;
        }

        /// <summary>
        /// Compares this parameter set with another identity scoring parameter set.
        /// </summary>
        /// <param name="other">The parameter set to compare with.</param>
        /// <returns>Returns True if both parameter sets are equal.</returns>
        public bool Equals(IPSetIdentityScoring other)
        {
            // Equality is the base parameter set comparison; a null or non-ParameterSet argument
            // is handled by the base method.
            return base.Equals((IParameterSet)other);
        }

        /// <summary>
        /// Gets or sets the MS Mass Coefficient MDa value
        /// </summary>
        double IPSetIdentityScoring.MsMassErrorCoeffMDa
        {
            get
            {
                // Each accessor looks the parameter up by key on every call, so it reads and
                // writes the value held in the set, not a cached copy.
                IDoubleParameter p = this[PSetIdentityScoring.KeyMsMassCoeffMDa] as IDoubleParameter;
                return p.Value;
            }
            set
            {
                IDoubleParameter p = this[PSetIdentityScoring.KeyMsMassCoeffMDa] as IDoubleParameter;
                p.Value = value;
            }
        }

        /// <summary>
        /// Gets or sets the MS Mass Coefficient Ppm value.
        /// </summary>
        double IPSetIdentityScoring.MsMassErrorCoeffPpm
        {
            get
            {
                IDoubleParameter p = this[PSetIdentityScoring.KeyMsMassCoeffPpm] as IDoubleParameter;
                return p.Value;
            }
            set
            {
                IDoubleParameter p = this[PSetIdentityScoring.KeyMsMassCoeffPpm] as IDoubleParameter;
                p.Value = value;
            }
        }

        /// <summary>
        /// Gets or sets the value of the MSMS Mass Coefficient MDa.
        /// </summary>
        double IPSetIdentityScoring.MsMsMassErrorCoeffMDa
        {
            get
            {
                IDoubleParameter p = this[PSetIdentityScoring.KeyMsMsMassCoeffMDa] as IDoubleParameter;
                return p.Value;
            }
            set
            {
                IDoubleParameter p = this[PSetIdentityScoring.KeyMsMsMassCoeffMDa] as IDoubleParameter;
                p.Value = value;
            }
        }

        /// <summary>
        /// Gets or sets the value of the MSMS Mass Coefficient Ppm.
        /// </summary>
        double IPSetIdentityScoring.MsMsMassErrorCoeffPpm
        {
            get
            {
                IDoubleParameter p = this[PSetIdentityScoring.KeyMsMsMassCoeffPpm] as IDoubleParameter;
                return p.Value;
            }
            set
            {
                IDoubleParameter p = this[PSetIdentityScoring.KeyMsMsMassCoeffPpm] as IDoubleParameter;
                p.Value = value;
            }
        }

        /// <summary>
        /// Gets or sets the MS Abundance Pct Sigma value.
        /// </summary>
        double IPSetIdentityScoring.MsAbundanceErrorPct
        {
            get
            {
                IDoubleParameter p = this[PSetIdentityScoring.KeyMsAbundSigmaPct] as IDoubleParameter;
                return p.Value;
            }
            set
            {
                IDoubleParameter p = this[PSetIdentityScoring.KeyMsAbundSigmaPct] as IDoubleParameter;
                p.Value = value;
            }
        }

        /// <summary>
        /// Gets or sets the value of the Mass score weight.
        /// </summary>
        double IPSetIdentityScoring.MassScoreWeight
        {
            get
            {
                IDoubleParameter p = this[PSetIdentityScoring.KeyMassWt] as IDoubleParameter;
                return p.Value;
            }
            set
            {
                IDoubleParameter p = this[PSetIdentityScoring.KeyMassWt] as IDoubleParameter;
                p.Value = value;
            }
        }

        /// <summary>
        /// Gets or sets the value of the abundance score weight.
        /// </summary>
        double IPSetIdentityScoring.AbundanceScoreWeight
        {
            get
            {
                IDoubleParameter p =
                    this[PSetIdentityScoring.KeyIsoAbundWt] as IDoubleParameter;
                return p.Value;
            }
            set
            {
                IDoubleParameter p =
                    this[PSetIdentityScoring.KeyIsoAbundWt] as IDoubleParameter;
                p.Value = value;
            }
        }

        /// <summary>
        /// Gets or sets the value of the spacing score weight.
        /// </summary>
        double IPSetIdentityScoring.SpacingScoreWeight
        {
            get
            {

                IDoubleParameter p = this[PSetIdentityScoring.KeyIsoSpacingWt] as IDoubleParameter;
                return p.Value;
            }
            set
            {
                IDoubleParameter p = this[PSetIdentityScoring.KeyIsoSpacingWt] as IDoubleParameter;
                p.Value = value;
            }
        }

        /// <summary>
        /// Gets or sets the value of the RT score weight.
        /// </summary>
        double IPSetIdentityScoring.RetentionTimeScoreWeight
        {
            get
            {

                IDoubleParameter p = this[PSetIdentityScoring.KeyRtWt] as IDoubleParameter;
                return p.Value;
            }
            set
            {
                IDoubleParameter p = this[PSetIdentityScoring.KeyRtWt] as IDoubleParameter;
                p.Value = value;
            }
        }

        /// <summary>
        /// Gets or sets the value of the MSMS score weight.
        /// </summary>
        double IPSetIdentityScoring.MsMsScoreWeight
        {
            get
            {

                IDoubleParameter p = this[PSetIdentityScoring.KeyMsMsWt] as IDoubleParameter;
                return p.Value;
            }
            set
            {
                IDoubleParameter p = this[PSetIdentityScoring.KeyMsMsWt] as IDoubleParameter;
                p.Value = value;
            }
        }

       /// <summary>
        /// Gets or sets the value of the Retention Time error.
        /// </summary>
        double IPSetIdentityScoring.RententionTimeError
        {
            get
            {

                IDoubleParameter p = this[PSetIdentityScoring.KeyRententionTimeError] as IDoubleParameter;
                return p.Value;
            }
            set
            {
                IDoubleParameter p = this[PSetIdentityScoring.KeyRententionTimeError] as IDoubleParameter;
                p.Value = value;
            }
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Create the parameter for the 'MsMassCoeffMDa' value.
        /// </summary>
        private void CreateMsMassCoeffMDaParameter()
        {
            // Default 2.0 with a display precision of 1 decimal; ConversionSupport.None below
            // keeps the value in the stated unit.
            DoubleParameter p = new DoubleParameter(2.0, 2.0,
               DataValueType.None, DataUnit.Da, DisplayPrecisionType.Default,1);

            this.SetParameter(PSetIdentityScoring.KeyMsMassCoeffMDa, p);

            // The parameter is read back from the set after storing it, and the limits and display
            // name are applied to the stored instance.
            p = this.GetParameter(PSetIdentityScoring.KeyMsMassCoeffMDa) as DoubleParameter;
            p.ConversionSupport = ConversionSupport.None;

            // Both ends inclusive, so 0 and 100 are accepted.
            DoubleParameterLimit lim =
                new DoubleParameterLimit(0.0, 100.0,
                    LimitType.Inclusive, LimitType.Inclusive);
            p.SetLimits(lim);

            p.DisplayName = Resources.PSetIdentityScoring_MsMassCoeffMDa;
        }

        /// <summary>
        /// Create the parameter for the 'MsMassCoeffPpm' parameter.
        /// </summary>
        private void CreateMsMassCoeffPpmParameter()
        {
            // Default 5.6 ppm, allowed range 0 to 100 ppm inclusive.
            DoubleParameter p =
                new DoubleParameter(
                5.6, 5.6,
               DataValueType.MassHuntrTolerance,
                DataUnit.Ppm, DisplayPrecisionType.Default, 1);

            this.SetParameter(PSetIdentityScoring.KeyMsMassCoeffPpm,
                p);

            p = this.GetParameter(PSetIdentityScoring.KeyMsMassCoeffPpm)
                    as DoubleParameter;
            p.ConversionSupport = ConversionSupport.None;

            DoubleParameterLimit lim =
                new DoubleParameterLimit(0.0, 100.0,
                    LimitType.Inclusive, LimitType.Inclusive);
            p.SetLimits(lim);

            p.DisplayName = Resources.PSetIdentityScoring_MsMassCoeffPpm;
        }

        /// <summary>
        /// Create the parameter for the 'MsMsMassCoeffMDa' value.
        /// </summary>
        private void CreateMsMsMassCoeffMDaParameter()
        {
            // Default 5.0, limits 0 to 100 inclusive, same shape as the MS coefficient.
            DoubleParameter p = new DoubleParameter(5.0, 5.0,
               DataValueType.None, DataUnit.Da, DisplayPrecisionType.Default,1);

            this.SetParameter(PSetIdentityScoring.KeyMsMsMassCoeffMDa, p);

            p = this.GetParameter(PSetIdentityScoring.KeyMsMsMassCoeffMDa) as DoubleParameter;
            p.ConversionSupport = ConversionSupport.None;

            DoubleParameterLimit lim =
                new DoubleParameterLimit(0.0, 100.0,
                    LimitType.Inclusive, LimitType.Inclusive);
            p.SetLimits(lim);

            p.DisplayName = Resources.PSetIdentityScoring_MsMsMassCoeffMDa;
        }

        /// <summary>
        /// Create the parameter for the 'MsMsMassCoeffPpm'
        /// value.
        /// </summary>
        private void CreateMsMsMassCoeffPpmParameter()
        {
            // Default 7.5 ppm for MSMS, wider than the 5.6 ppm MS default.
            DoubleParameter p =
                new DoubleParameter(
                7.5, 7.5,
               DataValueType.MassHuntrTolerance,
                DataUnit.Ppm, DisplayPrecisionType.Default, 1);

            this.SetParameter(PSetIdentityScoring.KeyMsMsMassCoeffPpm,
                p);

            p = this.GetParameter(PSetIdentityScoring.KeyMsMsMassCoeffPpm)
                    as DoubleParameter;
            p.ConversionSupport = ConversionSupport.None;
            
            DoubleParameterLimit lim =
                new DoubleParameterLimit(0.0, 100.0,
                    LimitType.Inclusive, LimitType.Inclusive);
            p.SetLimits(lim);

            p.DisplayName = Resources.PSetIdentityScoring_MsMsMassCoeffPpm;
        }

        /// <summary>
        /// Create the parameter for the 'MsAbundancePctSigma'
        /// value.
        /// </summary>
        private void CreateMsAbundancePctParameter()
        {
            // Default 7.5 percent, range 0 to 100 percent inclusive.
            DoubleParameter p =
                new DoubleParameter(
                7.5, 7.5,
               DataValueType.MassHuntrTolerance,
                DataUnit.Percent, DisplayPrecisionType.Default, 1);

            this.SetParameter(PSetIdentityScoring.KeyMsAbundSigmaPct,
                p);

            p = this.GetParameter(PSetIdentityScoring.KeyMsAbundSigmaPct)
                    as DoubleParameter;
            p.ConversionSupport = ConversionSupport.None;

            DoubleParameterLimit lim =
                new DoubleParameterLimit(0.0, 100.0,
                    LimitType.Inclusive, LimitType.Inclusive);
            p.SetLimits(lim);

            p.DisplayName = Resources.PSetIdentityScoring_MsAbundancePct;
        }

        /// <summary>
        /// Create the parameter for the 'MsRtSigmaMin'
        /// value.
        /// </summary>
        private void CreateMsRtSigmaParameter()
        {
            // Default 7.5 with a limit of 0 to 2, so the default lies outside its own range.
            DoubleParameter p =
                new DoubleParameter(
                7.5, 7.5,
               DataValueType.MassHuntrTolerance,
                DataUnit.Percent, DisplayPrecisionType.Default, 1);

            this.SetParameter(PSetIdentityScoring.KeyRtSigmaMin,
                p);

            p = this.GetParameter(PSetIdentityScoring.KeyRtSigmaMin)
                    as DoubleParameter;
            p.ConversionSupport = ConversionSupport.None;

            DoubleParameterLimit lim =
                new DoubleParameterLimit(0.0, 2.0,
                    LimitType.Inclusive, LimitType.Inclusive);
            p.SetLimits(lim);

            // The display name is the abundance resource, not an RT resource.
            p.DisplayName = Resources.PSetIdentityScoring_MsAbundancePct;
        }

        /// <summary>
        /// Create the Mass Score weight parameter.
        /// </summary>
        private void CreateMassScoreWeightParameter()
        {
            // Weight parameters use the two-value constructor with no unit or precision; each is
            // limited to 0 to 100 inclusive.
            DoubleParameter p =
                new DoubleParameter(
                100.0, 100.0);

            this.SetParameter(PSetIdentityScoring.KeyMassWt,
                p);

            p = this.GetParameter(PSetIdentityScoring.KeyMassWt)
                    as DoubleParameter;
            p.ConversionSupport = ConversionSupport.None;

            DoubleParameterLimit lim =
                new DoubleParameterLimit(0.0, 100.0,
                    LimitType.Inclusive, LimitType.Inclusive);

            p.SetLimits(lim);

            p.DisplayName = Resources.PSetIdentityScoring_MassScoreWeight;
        }

        /// <summary>
        /// Create the abundance score weight parameter.
        /// </summary>
        private void CreateAbundanceScoreWeightParameter()
        {
            // Default abundance weight is 60, against 100 for mass and RT and 50 for spacing and
            // MSMS.
            DoubleParameter p =
                new DoubleParameter(
                60.0, 60.0);

            this.SetParameter(PSetIdentityScoring.KeyIsoAbundWt,
                p);

            p = this.GetParameter(PSetIdentityScoring.KeyIsoAbundWt)
                    as DoubleParameter;
            p.ConversionSupport = ConversionSupport.None;

            DoubleParameterLimit lim =
                new DoubleParameterLimit(0.0, 100.0,
                    LimitType.Inclusive, LimitType.Inclusive);
            p.SetLimits(lim);

            p.DisplayName =
                Resources.PSetIdentityScoring_AbundanceScoreWeight;
        }

        /// <summary>
        /// Create the spacing score weight parameter.
        /// </summary>
        private void CreateSpacingScoreWeightParameter()
        {
            DoubleParameter p =
                new DoubleParameter(
                50.0, 50.0);

            this.SetParameter(PSetIdentityScoring.KeyIsoSpacingWt,
                p);

            p = this.GetParameter(PSetIdentityScoring.KeyIsoSpacingWt)
                    as DoubleParameter;
            p.ConversionSupport = ConversionSupport.None;

            DoubleParameterLimit lim =
                new DoubleParameterLimit(0.0, 100.0,
                    LimitType.Inclusive, LimitType.Inclusive);

            p.SetLimits(lim);

            p.DisplayName =
                Resources.PSetIdentityScoring_SpacingScoreWeight;
        }

        /// <summary>
        /// Create the RT score weight parameter.
        /// </summary>
        private void CreateRtScoreWeightParameter(DoubleParameter dp)
        {
            // A null argument creates, stores and limits a new parameter; a non-null one keeps its
            // value and limits, and only its display name is set below.
            if (dp == null)
            {
                dp = new DoubleParameter(
                    100.0, 100.0);

                this.SetParameter(PSetIdentityScoring.KeyRtWt,
                                  dp);

                dp = this.GetParameter(PSetIdentityScoring.KeyRtWt)
                        as DoubleParameter;
                dp.ConversionSupport = ConversionSupport.None;

                DoubleParameterLimit lim =
                    new DoubleParameterLimit(0.0, 100.0,
                        LimitType.Inclusive, LimitType.Inclusive);

                dp.SetLimits(lim);
            }
            // Runs on both paths, so the display name is refreshed each time the RT weight is
            // fetched through VGetParameter.
            dp.DisplayName = Resources.PSetIdentityScoring_RtScoreWeight;
        }

        /// <summary>
        /// Create the MSMS score weight parameter.
        /// </summary>
        private void CreateMsMsScoreWeightParameter()
        {
            DoubleParameter p =
                new DoubleParameter(
                50.0, 50.0);

            this.SetParameter(PSetIdentityScoring.KeyMsMsWt,
                p);

            p = this.GetParameter(PSetIdentityScoring.KeyMsMsWt)
                    as DoubleParameter;
            p.ConversionSupport = ConversionSupport.None;

            DoubleParameterLimit lim =
                new DoubleParameterLimit(0.0, 100.0,
                    LimitType.Inclusive, LimitType.Inclusive);

            p.SetLimits(lim);

            p.DisplayName = Resources.PSetIdentityScoring_MsMsScoreWeight;
        }

        /// <summary>
        /// Create the Retention Time Score parameter.
        /// </summary>
        private void CreateRetentionTimeParameter()
        {
            // Default 0.115 shown with 3 decimals. No ConversionSupport is set here, unlike the
            // other parameters.
            DoubleParameter p =
                new DoubleParameter(
                0.115, 0.115,
                DataValueType.Unspecified,
                DataUnit.Unspecified, DisplayPrecisionType.Default, 3);

            this.SetParameter(PSetIdentityScoring.KeyRententionTimeError, p );

            p = this.GetParameter(PSetIdentityScoring.KeyRententionTimeError)
                    as DoubleParameter;

            // Lower bound exclusive, so zero is rejected while 10 is accepted; for example 0.001
            // passes and 0.0 fails.
            DoubleParameterLimit lim =
                new DoubleParameterLimit(0.0, 10.0,
                    LimitType.Exclusive, LimitType.Inclusive);

            p.SetLimits(lim);

            p.DisplayName = Resources.PSetIdentityScoring_Rentention_Time_Error;
        }

        #endregion
    }
}
