/*
 * Builds the positive-polarity probable species parameter set. It holds default positive charge
 * carriers, one water neutral loss, a charge state range, and dimer and trimer switches under the
 * base class keys. The copy constructor copies through the base and restores the polarity.
 * VGetParameter intercepts the charge carrier and charge state range keys, creating a missing
 * parameter or rebuilding an existing one's default from AppFeatureConfig before the base lookup.
 */
using System;


namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Represents a positive species definition.
    /// </summary>
    [Serializable]
    public class PSetProbablePosSpecies : PSetProbableSpecies
    {
        /// <summary>
        /// The m_version.
        /// </summary>
        private readonly int m_version;

        /// <summary>
        /// Initializes a new instance of the PSetProbablePosSpecies class.
        /// </summary>
        public PSetProbablePosSpecies()
        {
            // Marks the set as positive before the positive variants of the shared keys are filled
            // in.
            m_IonPolarity = IonPolarity.Positive;
            // With null, the helper creates and registers a new charge carriers parameter.
            CreatePositiveChargeCarriersParam(null);

            // positive NeutralLoss
            ICoreList<ISpeciesDefinition> neutralSp = new CoreList<ISpeciesDefinition>();

            ISpeciesDefinition spDef = new SpeciesDefinition(1, -1, 0, null, false);
            SpeciesDefinitionListParameter spDefListParamPosNeutralLoss = new SpeciesDefinitionListParameter();

            // The neutral loss list holds one species definition whose NeutralLoss is H2O, and
            // that list serves as both value and default.
            neutralSp = new CoreList<ISpeciesDefinition>();
            spDef = new SpeciesDefinition(1, 0, 0, null, false);
            spDef.NeutralLoss = "H2O";
            neutralSp.Add(spDef);

            spDefListParamPosNeutralLoss.Value = neutralSp;
            spDefListParamPosNeutralLoss.DefaultValue = neutralSp;
            spDefListParamPosNeutralLoss.DisplayName = Resources.PSetProbableSpecies_PositiveNeutralLoss;
            // The neutral loss parameter is configured in full before it is stored.
            SetParameter(PSetProbableSpecies.KeyNeutralLosses, spDefListParamPosNeutralLoss);

            // Creates the charge state range with 1 to 1000 limits and the feature-dependent
            // default.
            CreatePositiveChargeStateRangeParam(null);

            BoolParameter boolParamDimers = new BoolParameter(false);
            SetParameter(PSetProbableSpecies.KeyDimers, boolParamDimers);
            // Fetches the stored instance back, so the following settings apply to what the set
            // holds for the key.
            boolParamDimers = GetParameter(PSetProbableSpecies.KeyDimers) as BoolParameter;
            boolParamDimers.Value = false;
            boolParamDimers.DefaultValue = false;
            boolParamDimers.DisplayName = Resources.PSetProbableSpecies_PositiveDimer;

            BoolParameter boolParamTrimers = new BoolParameter(false);
            SetParameter(PSetProbableSpecies.KeyTrimers, boolParamTrimers);
            boolParamTrimers = GetParameter(PSetProbableSpecies.KeyTrimers) as BoolParameter;
            boolParamTrimers.Value = false;
            boolParamTrimers.DefaultValue = false;
            boolParamTrimers.DisplayName = Resources.PSetProbableSpecies_PositiveTimer;
            UpdateReportableFlags();
        }

        /// <summary>
        /// Initializes a new instance of the PSetProbablePosSpecies class.
        /// </summary>
        /// <param name="source">
        /// The source.
        /// </param>
        public PSetProbablePosSpecies(PSetProbablePosSpecies source)
            : base(source)
        {
            // Sets the polarity again after the base copy, so every copy of this class is
            // positive.
            m_IonPolarity = IonPolarity.Positive;
            UpdateReportableFlags();
        }

        /// <summary>
        /// The make clone.
        /// </summary>
        /// <returns>
        /// IParameter.
        /// </returns>
        protected override IParameter MakeClone()
        {
            return new PSetProbablePosSpecies(this);
        }

        /// <summary>
        /// The validate.
        /// </summary>
        /// <returns>
        /// System.Boolean.
        /// </returns>
        public override bool Validate()
        {
            // Keeps validation, the IsValid update and the flag refresh together under a lock on
            // this instance.
            lock (this)
            {
                var ok = base.Validate();
                IsValid = ok;
                UpdateReportableFlags();
                return ok;
            }
        }

        /// <summary>
        /// The v get parameter.
        /// </summary>
        /// <param name="key">
        /// The key.
        /// </param>
        /// <returns>
        /// IParameter.
        /// </returns>
        protected override IParameter VGetParameter(string key)
        {
            // A missing charge carriers parameter is created in full, while an existing one keeps
            // its Value and only has its default rebuilt.
            if (key == KeyChargeCarriers)
            {
                if (!ContainsKey(key))
                {
                    CreatePositiveChargeCarriersParam(null);
                }
                else
                {
                    var paramList = GetParameter(KeyChargeCarriers) as SpeciesDefinitionListParameter;
                    CreatePositiveChargeCarriersParam(paramList);
                }
            }
            else if (key == KeyChargeStateRange)
            {
                // Same rule for the charge state range: it is created when absent, and otherwise
                // only its default is refreshed.
                if (!ContainsKey(key))
                {
                    CreatePositiveChargeStateRangeParam(null);
                }
                else
                {
                    var paramList = GetParameter(KeyChargeStateRange) as RangeParameter;
                    CreatePositiveChargeStateRangeParam(paramList);
                }
            }

            // All keys are finally resolved by the base lookup.
            return base.VGetParameter(key);
        }

        /// <summary>
        /// The update reportable flags.
        /// </summary>
        private void UpdateReportableFlags()
        {
        }

        /// <summary>
        /// The create positive charge carriers param.
        /// </summary>
        /// <param name="positiveChargeCarriers">
        /// The positive charge carriers.
        /// </param>
        private void CreatePositiveChargeCarriersParam(SpeciesDefinitionListParameter positiveChargeCarriers)
        {
            // A new list is built on each call.
            ICoreList<ISpeciesDefinition> posIons = new CoreList<ISpeciesDefinition>();

            ISpeciesDefinition spDef = new SpeciesDefinition(1, -1, 0, null, false);

            // Here noProtons equals IsBioconfirm itself. With it false, the list has five entries
            // (the plain definition, H, Na, K and NH4) and K's last argument is false. With it
            // true, the plain definition is left out, giving four entries, and K's last argument
            // becomes true.
            var noProtons = AppFeatureConfig.IsBioconfirm();

            if (!noProtons)
                posIons.Add(spDef);

            // Every positive entry passes -1 as its second argument, the opposite sign to the
            // negative set.
            spDef = new SpeciesDefinition(1, -1, 1, "H", true);
            posIons.Add(spDef);

            spDef = new SpeciesDefinition(1, -1, 1, "Na", true);
            posIons.Add(spDef);

            spDef = new SpeciesDefinition(1, -1, 1, "K", noProtons);
            posIons.Add(spDef);

            spDef = new SpeciesDefinition(1, -1, 1, "NH4", true);
            posIons.Add(spDef);

            // Null means no parameter exists yet, so one is created with this list as its Value
            // and stored under the charge carriers key.
            if (positiveChargeCarriers == null)
            {
                positiveChargeCarriers = new SpeciesDefinitionListParameter();
                positiveChargeCarriers.Value = posIons;
                positiveChargeCarriers.DisplayName = Resources.PSetProbableSpecies_PositiveIons;
                SetParameter(PSetProbableSpecies.KeyChargeCarriers, positiveChargeCarriers);
                positiveChargeCarriers = GetParameter(PSetProbableSpecies.KeyChargeCarriers) as SpeciesDefinitionListParameter;
            }

            // Runs for new and existing parameters alike, replacing only the default and leaving
            // an existing Value untouched.
            positiveChargeCarriers.DefaultValue = posIons;
        }

        /// <summary>
        /// The create positive charge state range param.
        /// </summary>
        /// <param name="positiveChargeStateRange">
        /// The positive charge state range.
        /// </param>
        private void CreatePositiveChargeStateRangeParam(RangeParameter positiveChargeStateRange)
        {
            // The default range is 1 to 3 when IsBioconfirm returns true and 1 to 1 otherwise,
            // with zero decimal digits.
            IRange range = new MinMaxRange(1, AppFeatureConfig.IsBioconfirm() ? 3 : 1);
            range.DataValueType = DataValueType.Unit;
            range.DataUnit = DataUnit.Custom;
            range.PrecisionType = DisplayPrecisionType.Undefined;
            range.PrecisionDigits = 0;
            // Only a new parameter receives the open 1 to 1000 limits, the initial Value and the
            // display name.
            if (positiveChargeStateRange == null)
            {
                positiveChargeStateRange = new RangeParameter();
                SetParameter(PSetProbableSpecies.KeyChargeStateRange, positiveChargeStateRange);
                positiveChargeStateRange = GetParameter(PSetProbableSpecies.KeyChargeStateRange) as RangeParameter;
                positiveChargeStateRange.ConversionSupport = ConversionSupport.None;
                RangeParameterLimit rangeLimit = new RangeParameterLimit(1, 1000, LimitType.Open, LimitType.Open);
                positiveChargeStateRange.SetLimits(rangeLimit);
                positiveChargeStateRange.Value = range;
                positiveChargeStateRange.DisplayName = Resources.PSetProbableSpecies_PositiveChargeStateRange;
            }

            // The default is replaced on every call, so it follows the current feature
            // configuration.
            positiveChargeStateRange.DefaultValue = range;
        }
    }
}
