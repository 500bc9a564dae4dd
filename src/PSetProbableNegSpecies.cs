/*
 * Builds the negative-polarity probable species parameter set. It holds default negative charge
 * carriers, one water neutral loss, a charge state range, and dimer and trimer switches, all
 * stored under the base class keys. The constructor fills every parameter once, and the copy
 * constructor relies on the base copy and only restores the polarity. Lookups of the charge
 * carrier and charge state range keys pass through VGetParameter. It creates a missing parameter,
 * or rebuilds an existing one's default from the current AppFeatureConfig, before the base lookup
 * runs.
 */
using System;


namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Represents a negative species definition.
    /// </summary>
    [Serializable]
    public class PSetProbableNegSpecies : PSetProbableSpecies
    {
        /// <summary>
        /// The m_version.
        /// </summary>
        private readonly int m_version;

        /// <summary>
        /// Initializes a new instance of the PSetProbableNegSpecies class.
        /// </summary>
        public PSetProbableNegSpecies()
        {
            // Marks the set as negative; the parameters built next are the negative variants
            // stored under the shared base keys.
            m_IonPolarity = IonPolarity.Negative;
            // Passing null makes the helper create and register a new charge carriers parameter
            // instead of refreshing an existing one.
            CreateNegativeChargeCarriersParam(null);

            // negative NeutralLoss
            var spDefListParamNegNeutralLoss = new SpeciesDefinitionListParameter();
            ICoreList<ISpeciesDefinition> neutralSp = new CoreList<ISpeciesDefinition>();

            neutralSp = new CoreList<ISpeciesDefinition>();
            ISpeciesDefinition spDef = new SpeciesDefinition(1, 1, 0, null, false);

            // The neutral loss list ends up with a single entry, a species definition whose
            // NeutralLoss is H2O, and that list is given as both the value and the default.
            neutralSp = new CoreList<ISpeciesDefinition>();
            spDef = new SpeciesDefinition(1, 0, 0, null, false);
            spDef.NeutralLoss = "H2O";
            neutralSp.Add(spDef);

            spDefListParamNegNeutralLoss.Value = neutralSp;
            spDefListParamNegNeutralLoss.DefaultValue = neutralSp;
            spDefListParamNegNeutralLoss.DisplayName =
                Resources.PSetProbableSpecies_NegativeNeutralLoss;
            // This parameter is fully configured before SetParameter, whereas the boolean
            // parameters below are configured after being fetched back from the set.
            SetParameter(PSetProbableSpecies.KeyNeutralLosses, spDefListParamNegNeutralLoss);

            // Creates the charge state range with its 1 to 1000 limits and the feature-dependent
            // default range.
            CreateNegativeChargeStateRangeParam(null);

            BoolParameter boolParamDimers = new BoolParameter(false);
            SetParameter(PSetProbableSpecies.KeyDimers, boolParamDimers);
            // Fetches the parameter back under its key, so the settings below go to the instance
            // the set holds for that key rather than only to the local object.
            boolParamDimers = GetParameter(PSetProbableSpecies.KeyDimers) as BoolParameter;
            boolParamDimers.Value = false;
            boolParamDimers.DefaultValue = false;
            boolParamDimers.DisplayName = Resources.PSetProbableSpecies_NegativeDimer;

            BoolParameter boolParamTrimers = new BoolParameter(false);
            SetParameter(PSetProbableSpecies.KeyTrimers, boolParamTrimers);
            // Same fetch-back step as for dimers, so the trimer settings apply to the stored
            // instance.
            boolParamTrimers = GetParameter(PSetProbableSpecies.KeyTrimers) as BoolParameter;
            boolParamTrimers.Value = false;
            boolParamTrimers.DefaultValue = false;
            boolParamTrimers.DisplayName = Resources.PSetProbableSpecies_NegativeTimer;
            UpdateReportableFlags();
        }

        /// <summary>
        /// Initializes a new instance of the PSetProbableNegSpecies class.
        /// </summary>
        /// <param name="source">
        /// The source.
        /// </param>
        public PSetProbableNegSpecies(PSetProbableNegSpecies source)
            : base(source)
        {
            // The base copy constructor copies the parameters, and the polarity is set again here
            // so every copy of this class is negative.
            m_IonPolarity = IonPolarity.Negative;
            UpdateReportableFlags();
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
            // Charge carrier lookups are intercepted. A missing parameter is created with full
            // defaults, while an existing one keeps its Value and only has its DefaultValue
            // rebuilt from the current feature configuration.
            if (key == KeyChargeCarriers)
            {
                if (!ContainsKey(key))
                {
                    CreateNegativeChargeCarriersParam(null);
                }
                else
                {
                    var intParamChargeCarriers = GetParameter(KeyChargeCarriers) as SpeciesDefinitionListParameter;
                    CreateNegativeChargeCarriersParam(intParamChargeCarriers);
                }
            }
            else if (key == KeyChargeStateRange)
            {
                // The charge state range follows the same rule: it is created when absent, and
                // otherwise only its default range is refreshed.
                if (!ContainsKey(key))
                {
                    CreateNegativeChargeStateRangeParam(null);
                }
                else
                {
                    var paramList = GetParameter(KeyChargeStateRange) as RangeParameter;
                    CreateNegativeChargeStateRangeParam(paramList);
                }
            }

            // Every key, including the two handled above, is finally resolved by the base lookup.
            return base.VGetParameter(key);
        }

        /// <summary>
        /// The make clone.
        /// </summary>
        /// <returns>
        /// IParameter.
        /// </returns>
        protected override IParameter MakeClone()
        {
            return new PSetProbableNegSpecies(this);
        }

        /// <summary>
        /// The validate.
        /// </summary>
        /// <returns>
        /// System.Boolean.
        /// </returns>
        public override bool Validate()
        {
            // The lock keeps validation, the IsValid update and the flag refresh together for
            // callers that also lock on this instance.
            lock (this)
            {
                var ok = base.Validate();
                IsValid = ok;
                UpdateReportableFlags();
                return ok;
            }
        }

        /// <summary>
        /// The update reportable flags.
        /// </summary>
        private void UpdateReportableFlags()
        {
        }

        /// <summary>
        /// The create negative charge carriers param.
        /// </summary>
        /// <param name="negativeChargeCarriers">
        /// The negative charge carriers.
        /// </param>
        private void CreateNegativeChargeCarriersParam(SpeciesDefinitionListParameter negativeChargeCarriers)
        {
            // A new list is built on every call, and which entries go into it depends on
            // AppFeatureConfig.IsBioconfirm.
            ICoreList<ISpeciesDefinition> negIons = new CoreList<ISpeciesDefinition>();
            negIons = new CoreList<ISpeciesDefinition>();

            ISpeciesDefinition spDef = new SpeciesDefinition(1, 1, 0, null, false);

            // noProtons is true when IsBioconfirm returns false. With IsBioconfirm false the list
            // holds seven entries: the plain definition, H, Cl, Br, HCOO, CH3COO and CF3COO. With
            // it true only five remain: H, Cl, Br, HCOO and CH3COO.
            var noProtons = !AppFeatureConfig.IsBioconfirm();
            if (noProtons)
                negIons.Add(spDef);

            // Every negative entry passes 1 as its second argument, and the last argument is true
            // only for H, HCOO and CH3COO.
            spDef = new SpeciesDefinition(1, 1, -1, "H", true);
            negIons.Add(spDef);

            spDef = new SpeciesDefinition(1, 1, 1, "Cl", false);
            negIons.Add(spDef);

            spDef = new SpeciesDefinition(1, 1, 1, "Br", false);
            negIons.Add(spDef);

            spDef = new SpeciesDefinition(1, 1, 1, "HCOO", true);
            negIons.Add(spDef);

            spDef = new SpeciesDefinition(1, 1, 1, "CH3COO", true);
            negIons.Add(spDef);

            if (noProtons)
            {
                spDef = new SpeciesDefinition(1, 1, 1, "CF3COO", false);
                negIons.Add(spDef);
            }

            // A null argument means no parameter exists yet, so one is created with this list as
            // both Value and default and stored under the charge carriers key.
            if (negativeChargeCarriers == null)
            {
                negativeChargeCarriers = new SpeciesDefinitionListParameter();
                negativeChargeCarriers.Value = negIons;
                negativeChargeCarriers.DisplayName = Resources.PSetProbableSpecies_NegativeIons;
                negativeChargeCarriers.DefaultValue = negIons;
                SetParameter(PSetProbableSpecies.KeyChargeCarriers, negativeChargeCarriers);
                negativeChargeCarriers = GetParameter(PSetProbableSpecies.KeyChargeCarriers) as SpeciesDefinitionListParameter;
            }

            // Reached for both new and existing parameters; an existing parameter's Value is left
            // as it was and only its default is replaced.
            negativeChargeCarriers.DefaultValue = negIons;
        }

        /// <summary>
        /// The create negative charge state range param.
        /// </summary>
        /// <param name="negativeChargeStateRange">
        /// The negative charge state range.
        /// </param>
        private void CreateNegativeChargeStateRangeParam(RangeParameter negativeChargeStateRange)
        {
            // The default range runs from 1 to 3 when IsBioconfirm returns true and from 1 to 1
            // otherwise, and it is shown as a unit value with zero decimal digits.
            IRange range = new MinMaxRange(1, AppFeatureConfig.IsBioconfirm() ? 3 : 1);
            range.DataValueType = DataValueType.Unit;
            range.DataUnit = DataUnit.Custom;
            range.PrecisionType = DisplayPrecisionType.Undefined;
            range.PrecisionDigits = 0;

            // Only a newly created parameter gets the 1 to 1000 open limits, an initial Value and
            // a display name; an existing one keeps its own.
            if (negativeChargeStateRange == null)
            {
                negativeChargeStateRange = new RangeParameter();
                SetParameter(PSetProbableSpecies.KeyChargeStateRange, negativeChargeStateRange);
                negativeChargeStateRange = GetParameter(PSetProbableSpecies.KeyChargeStateRange) as RangeParameter;
                negativeChargeStateRange.ConversionSupport = ConversionSupport.None;
                RangeParameterLimit rangeLimit = new RangeParameterLimit(1, 1000, LimitType.Open, LimitType.Open);
                negativeChargeStateRange.SetLimits(rangeLimit);
                negativeChargeStateRange.Value = range;
                negativeChargeStateRange.DisplayName = Resources.PSetProbableSpecies_NegativeChargeStateRange;
            }

            // The default range is replaced on every call, so it tracks the feature configuration
            // at the time of each lookup.
            negativeChargeStateRange.DefaultValue = range;
        }
    }
}
