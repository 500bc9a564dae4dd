using System;
using System.ComponentModel;
using System.Text;
using Agilent.MassSpectrometry.DataAnalysis;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Parameter set for the mass calculator.
    /// </summary>
    [Serializable]public class PSetMassCalculator : ParameterSet, IPSetMassCalculator
    {
        /// <summary>
        /// Keys for specific Parameters to avoid string mismatch or discrepancy in update, if key values change.
        /// </summary>
        public static readonly string KeyBaseFormula = "BaseFormula";
        /// <summary>
        /// Change active polarity key
        /// </summary>
        public static readonly string KeyActivePolarity = "ActivePolarity";
        /// <summary>
        /// Positive species definitions key
        /// </summary>
        public static readonly string KeyPosSpeciesDef = "PosSpeciesDef";
        /// <summary>
        /// Negative species definitions key
        /// </summary>
        public static readonly string KeyNegSpeciesDef = "NegSpeciesDef";
        /// <summary>
        /// Charge range key
        /// </summary>
        public static readonly string KeyChargeRange = "ChargeRange";
        /// <summary>
        /// Compare masses key
        /// </summary>
        public static readonly string KeyCompareMasses = "CompareMasses";
        /// <summary>
        /// Comparison value key
        /// </summary>
        public static readonly string KeyComparisonMz = "ComparisonMz";
        private readonly int m_version;

        /// <summary>
        /// Parameterless constructor for PSetMassCalculator.
        /// </summary>
        public PSetMassCalculator()
            : base()
        {
            // The display name comes from the resource table, so its text follows the UI language.
            base.DisplayName = Resources.PSetMassCalculator_MassCalculator;
            // Passing null makes the helper create the base formula parameter and give it its
            // default value, not just set its default.
            this.CreateBaseFormulaParameter(null);

            #region PSetMassCalculator: Active Polarity
            // Define the default active polarity parameter
            EnumParameter<IonPolarity> activePolarityParam = new EnumParameter<IonPolarity>();
            // The parameter is registered first and then read back through GetParameter, so the
            // defaults and choices below go on the instance the set holds.
            base.SetParameter(KeyActivePolarity, activePolarityParam);
            // Update the object for the invoked constructor. Set the data type 
            // Default
            activePolarityParam = ((IParameter)this.GetParameter(KeyActivePolarity)) as EnumParameter<IonPolarity>;
            activePolarityParam.Value = IonPolarity.Positive;
            activePolarityParam.DefaultValue = IonPolarity.Positive;
            // With RestrictValueToChoices on, the value can only be one of the two polarities
            // listed in ValueChoices.
            activePolarityParam.RestrictValueToChoices = true;
            activePolarityParam.ValueChoices = new IonPolarity[] { IonPolarity.Positive, IonPolarity.Negative };
            #endregion

            #region PSetMassCalculator: PosSpeciesDef
            // Define the default Positive species definition parameter
            SpeciesDefinitionListParameter speciesDefParam = new SpeciesDefinitionListParameter();
            // Default positive species: M, M+, and the charge carriers H+ (active), Na+ and K+.
            ICoreList<ISpeciesDefinition> speciesDefList = new CoreList<ISpeciesDefinition>();
            ISpeciesDefinition spDef = new SpeciesDefinition((int)SpeciesType.MolecularIon, 0, 0, null, false);
            speciesDefList.Add(spDef);
            spDef = new SpeciesDefinition((int)SpeciesType.MolecularIon, -1, 0, null, false);
            speciesDefList.Add(spDef);
            spDef = new SpeciesDefinition((int)SpeciesType.MolecularIon, -1, 1, "H", true);
            speciesDefList.Add(spDef);
            spDef = new SpeciesDefinition((int)SpeciesType.MolecularIon, -1, 1, "Na", false);
            speciesDefList.Add(spDef);
            spDef = new SpeciesDefinition((int)SpeciesType.MolecularIon, -1, 1, "K", false);
            speciesDefList.Add(spDef);
            speciesDefParam.Value = speciesDefList;
            // DefaultValue takes a clone so that later edits to Value do not also change the
            // default.
            speciesDefParam.DefaultValue = speciesDefList.Clone();
            base.SetParameter(KeyPosSpeciesDef, speciesDefParam);
            #endregion

            #region PSetMassCalculator: NegSpeciesDef
            // Define the default negative species definition parameter
            SpeciesDefinitionListParameter speciesDefParam1 = new SpeciesDefinitionListParameter();
            // Default negative species: M, M-, the hydrogen loss M-H (active) that IsNegativeHydrogenDeduct
            // looks for, and the charge carriers Cl (active), Br, COOH and CH3COOH.
            ICoreList<ISpeciesDefinition> speciesDefList1 = new CoreList<ISpeciesDefinition>();
            ISpeciesDefinition spDef1 = new SpeciesDefinition((int)SpeciesType.MolecularIon, 0, 0, null, false);
            speciesDefList1.Add(spDef1);
            spDef1 = new SpeciesDefinition((int)SpeciesType.MolecularIon, 1, 0, null, false);
            speciesDefList1.Add(spDef1);
            spDef1 = new SpeciesDefinition((int)SpeciesType.MolecularIon, 1, -1, "H", true);
            speciesDefList1.Add(spDef1);
            spDef1 = new SpeciesDefinition((int)SpeciesType.MolecularIon, 1, 1, "Cl", true);
            speciesDefList1.Add(spDef1);
            spDef1 = new SpeciesDefinition((int)SpeciesType.MolecularIon, 1, 1, "Br", false);
            speciesDefList1.Add(spDef1);        
            spDef1 = new SpeciesDefinition((int)SpeciesType.MolecularIon, 1, 1, "COOH", false);
            speciesDefList1.Add(spDef1);
            spDef1 = new SpeciesDefinition((int)SpeciesType.MolecularIon, 1, 1, "CH3COOH", false);
            speciesDefList1.Add(spDef1);
            speciesDefParam1.Value = speciesDefList1;
            // A clone is stored as the default for the same reason as on the positive list.
            speciesDefParam1.DefaultValue = speciesDefList1.Clone();
            base.SetParameter(KeyNegSpeciesDef, speciesDefParam1);
            #endregion

            #region PSetMassCalculator: ChargeRange
            // Null makes the helper create the charge range with a default of 1 to 1 before it
            // sets the limits.
            this.CreateChargeRangeParameter(null);
            #endregion

            #region PSetMassCalculator: CompareMasses
            // Define the default compare masses parameter
            BoolParameter compareMassesParam = new BoolParameter(false);
            base.SetParameter(KeyCompareMasses, compareMassesParam);
            // Update the object for the invoked constructor. Set the data type 
            // Default
            compareMassesParam = ((IParameter)this.GetParameter(KeyCompareMasses)) as BoolParameter;
            compareMassesParam.Value = false;
            compareMassesParam.DefaultValue = false;
            #endregion

            #region PSetMassCalculator: ComparisonMz
            //Define the default comparison mass
            DoubleParameter comparisonMzParam = new DoubleParameter(100.0, 100.0, DataValueType.Double, DataUnit.MZ, DisplayPrecisionType.DecimalPlaces, 3);
            // TypeAandV is used here, while the charge range uses ConversionSupport.None.
            comparisonMzParam.ConversionSupport = ConversionSupport.TypeAandV;
            base.SetParameter(KeyComparisonMz, comparisonMzParam);
            // Update the object for the invoked constructor. Set the data type 
            // Default
            comparisonMzParam = ((IParameter)this.GetParameter(KeyComparisonMz)) as DoubleParameter;
            // The comparison m/z is limited to 1 to 100000 at both ends. The default of 100 lies
            // inside that range.
            DoubleParameterLimit limits = new DoubleParameterLimit(1.0, 100000.0, LimitType.Finite, LimitType.Finite);
            comparisonMzParam.SetLimits(limits);
            #endregion
        }


        /// <summary>
        /// Creates the charge range parameter when null is passed, and always (re)applies the 1 to
        /// 99 limits. A parameter loaded without limits therefore gets them when VGetParameter
        /// passes it in.
        /// </summary>
        private void CreateChargeRangeParameter(RangeParameter chargeRange)
        {
            if (chargeRange == null)
            {
                // The default is a single charge of 1, with zero decimal places so that it
                // displays as an integer.
                IRange range = new MinMaxRange(1, 1);
                range.DataValueType = DataValueType.Undefined;
                range.DataUnit = DataUnit.Undefined;
                range.PrecisionType = DisplayPrecisionType.DecimalPlaces;
                range.PrecisionDigits = 0;
                // The same range instance is passed as both value and default. It is assigned
                // again after the read-back below.
                chargeRange = new RangeParameter(range, range);
                chargeRange.ConversionSupport = ConversionSupport.None;
                base.SetParameter(KeyChargeRange, chargeRange);
                // Update the object for the invoked constructor. Set the data type 
                // Default
                chargeRange = ((IParameter)this.GetParameter(KeyChargeRange)) as RangeParameter;
                chargeRange.DefaultValue = range;
                chargeRange.Value = range;
            }
            // The start and end are each limited to 1 to 99, so a charge of zero or below is
            // outside the limits.
            DoubleParameterLimit rangeStartLimits = new DoubleParameterLimit(1, 99, LimitType.Finite, LimitType.Finite);
            DoubleParameterLimit rangeEndLimits = new DoubleParameterLimit(1, 99, LimitType.Finite, LimitType.Finite);
            RangeParameterLimit limit = new RangeParameterLimit(rangeStartLimits, rangeEndLimits);
            chargeRange.SetLimits(limit);
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="source"></param>
        public PSetMassCalculator(PSetMassCalculator source)
            : base(source)
        {
        }

        /// <summary>
        /// Protected virtual method used to clone value objects being returned by the indexer or enumerator.  Must be over-ridden if ParameterSet
        /// contains any non-simple types (types that do not implement ICloneable) or is to be accessed by a user thread that is different from the owning thread.
        /// </summary>
        /// <returns></returns>
        protected override IParameter MakeClone()
        {
            return (new PSetMassCalculator(this));
        }

        /// <summary>
        /// Sets allOkay to desiredState and marks the named parameter. A failure gets the resource
        /// message and a pass clears the message. With true, allOkay can be set back to true, so
        /// callers only pass false after a failure.
        /// </summary>
        private void UpdateValidationState(ref bool allOkay, bool desiredState, string paramKey)
        {
            allOkay = desiredState;
            string validationMessage;
            if (!desiredState)
            {
                StringBuilder msg = new StringBuilder();
                msg.Append(Resources.PSetMassCalculator_ValidationMessage_1);
                validationMessage = msg.ToString();
            }
            else
            {
                validationMessage = string.Empty;
            }
            // base[paramKey] must already exist, because the indexer is used without a check.
            base[paramKey].IsValid = desiredState;
            base[paramKey].ValidationMessage = validationMessage;
        }

        /// <summary>
        /// Matches only the exact hydrogen-loss shape: base count 1, electron count 1, modifier
        /// count -1 and modifier formula "H". Any other count or formula returns false.
        /// </summary>
        private bool IsNegativeHydrogenDeduct(ISpeciesDefinition negativeSpecies)
        {
            if (negativeSpecies.BaseCount.Equals(1))
            {
                if (negativeSpecies.ElectronCount.Equals(1))
                {
                    if (negativeSpecies.ModifierCount.Equals(-1))
                    {
                        // Equals is case-sensitive here, so "h" does not match. ModifierFormula
                        // being null would throw.
                        if (negativeSpecies.ModifierFormula.Equals("H"))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Overridden Validate method that checks the positive and negative species definitions.
        /// </summary>
        /// <returns></returns>
        public override bool Validate()
        {
            // The lock keeps the per-parameter flags and base.IsValid consistent while Validate
            // runs on the same instance.
            lock (this)
            {
                bool isValid = base.Validate();
                // The species checks run only when the base validation passed. Otherwise its
                // result is stored as it is.
                if (isValid)
                {
                    // There must have a molecular ion M value 
                    // There must be a Proton, Sodium or Ammonium
                    bool moleculeIonPresent = false;
                    bool chargeCarrierPresent = false;

                    // In the positive list, MolecularIon and ChargeCarrier set flags and
                    // MassAddition is accepted. Any other type marks the list invalid and stops
                    // the loop.
                    for (int i = 0; i < PositiveSpeciesDefinitions.Count; i++)
                    {
                        if (PositiveSpeciesDefinitions[i].SpeciesType == SpeciesType.MolecularIon)
                        {
                            moleculeIonPresent = true;
                        }
                        else if (PositiveSpeciesDefinitions[i].SpeciesType == SpeciesType.ChargeCarrier)
                        {
                            chargeCarrierPresent = true;
                        }
                        else if (PositiveSpeciesDefinitions[i].SpeciesType == SpeciesType.MassAddition)
                        {
                            // Valid
                        }
                        else // For SpeciesType.MolecularIonMassCompare
                        {
                            UpdateValidationState(ref isValid, false, KeyPosSpeciesDef);
                            break;
                        }
                    }
                    // Both a molecular ion and a charge carrier are required. An empty list fails
                    // this check.
                    if (!moleculeIonPresent || !chargeCarrierPresent)
                    {
                        UpdateValidationState(ref isValid, false, KeyPosSpeciesDef);
                    }

                    // The flags are reset so that results from the positive list do not carry over
                    // into the negative check.
                    moleculeIonPresent = false;
                    chargeCarrierPresent = false;
                    bool hydrogenPresent = false; // This is to make sure that Hydrogen is not included as charge carrier

                    for (int i = 0; i < NegativeSpeciesDefinitions.Count; i++)
                    {
                        if (NegativeSpeciesDefinitions[i].SpeciesType == SpeciesType.MolecularIon)
                        {
                            moleculeIonPresent = true;
                        }
                        else if (NegativeSpeciesDefinitions[i].SpeciesType == SpeciesType.ChargeCarrier)
                        {
                            chargeCarrierPresent = true;
                        }
                        else if (IsNegativeHydrogenDeduct(NegativeSpeciesDefinitions[i]))
                        {
                            hydrogenPresent = true;
                        }
                        else if (NegativeSpeciesDefinitions[i].SpeciesType == SpeciesType.MassAddition)
                        {
                            // Valid
                        }
                        else // For SpeciesType.MolecularIonMassCompare
                        {
                            UpdateValidationState(ref isValid, false, KeyNegSpeciesDef);
                            break;
                        }
                    }
                    // The negative list additionally needs a hydrogen-loss entry that is not typed
                    // as MolecularIon or ChargeCarrier.
                    if (!moleculeIonPresent || !chargeCarrierPresent || !hydrogenPresent)
                    {
                        UpdateValidationState(ref isValid, false, KeyNegSpeciesDef);
                    }

                } // end if (isValid)
                // Each species failure has already marked its own parameter. The overall result is
                // stored on the set as well.
                base.IsValid = isValid;
                return isValid;
            }
        }

        /// <summary>
        /// Returns the requested parameter specified by key.
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        protected override IParameter VGetParameter(string key)
        {
            #region Determine if the KeyBaseFormula parameter allready exists because there were older compatible versions of this parameter set without it
            // Sets saved before this key existed have no base formula. The parameter is created on
            // first access, and an existing one gets its default reapplied.
            if (key == KeyBaseFormula)
            {
                if (!this.ContainsKey(key))
                {
                    this.CreateBaseFormulaParameter(null);
                }
                else
                {
                    StringParameter sp = ((IParameter)this.GetParameter(KeyBaseFormula)) as StringParameter;
                    this.CreateBaseFormulaParameter(sp);
                }
            }

            #endregion

            #region Determine if the KeyChargeRange allready exists because there were older versions of this parameter set which did not include it.
            // The same applies to the charge range. A missing parameter is created, and an
            // existing one has its 1 to 99 limits reapplied.
            if (key == KeyChargeRange)
            {
                if (!this.ContainsKey(key))
                {
                    this.CreateChargeRangeParameter(null);
                }
                else
                {
                    RangeParameter rp = ((IParameter)this.GetParameter(KeyChargeRange)) as RangeParameter;
                    this.CreateChargeRangeParameter(rp);
                }
            }
            #endregion

            // This is reached only after the two checks above, so both keys exist when they are
            // requested.
            IParameter temp = base.VGetParameter(key);
            return temp;
        }

        private void CreateBaseFormulaParameter(StringParameter baseFormula)
        {
            if (baseFormula == null)
            {
                baseFormula = new StringParameter();
                base.SetParameter(KeyBaseFormula, baseFormula);
                baseFormula = ((IParameter)this.GetParameter(KeyBaseFormula)) as StringParameter;
                // The value is set only for a new parameter. An existing parameter keeps its
                // stored value and only gets its default set.
                baseFormula.Value = "C9[13C]1H9ClN4O2S";
            }
            baseFormula.DefaultValue = "C9[13C]1H9ClN4O2S";
        }

        /// <summary>
        /// Generate one level deep copy of this Mass Calculator parameters.
        /// </summary>
        /// <returns>Returns cloned instance of IPSetMassCalculator</returns>
        public IPSetMassCalculator Clone()
        {
            return MakeClone() as IPSetMassCalculator;
        }

        /// <summary>
        /// Returns true if the object contains equivalent property values to those of IPSetMassCalculator, false otherwise.
        /// </summary>
        /// <param name="other">The other instance  of  the IPSetMassCalculator being compared.</param>
        /// <returns>Returns true if the object contains equivalent property values to those of IPSetMassCalculator, false otherwise.</returns>
        public bool Equals(IPSetMassCalculator other)
        {
            return base.Equals(other);
        }

        #region IPSetMassCalculator Members

        /// <summary>
        /// Base Formula to calculate Base mass - For example, an acid or base, or for example a covelent molecule
        /// </summary>
        public string BaseFormula
        {
            get
            {
                IStringParameter formulaParameter = (IStringParameter)this[KeyBaseFormula];
                return formulaParameter.Value;
            }
            set
            {
                // The formula is checked before it is stored. An invalid formula throws and leaves
                // the current value unchanged.
                if (MSCalculator.FormulaIsValid(value))
                {
                    IStringParameter formulaParameter = (IStringParameter)this[KeyBaseFormula];
                    formulaParameter.Value = value;
                }
                else
                {
                    throw new System.SystemException("Base formula is not a valid formula");
                }
            }
        }

        /// <summary>
        /// Enum containing Positive or Negative polarity
        /// </summary>
        public IonPolarity ActivePolarity
        {
            get
            {
                IEnumParameter<IonPolarity> polarityParameter = (IEnumParameter<IonPolarity>)this[KeyActivePolarity];
                return polarityParameter.Value;
            }
            set
            {
                IEnumParameter<IonPolarity> polarityParameter = (IEnumParameter<IonPolarity>)this[KeyActivePolarity];
                polarityParameter.Value = value;
            }
        }

        /// <summary>
        /// Positive species definition parameter
        /// </summary>
        public ICoreList<ISpeciesDefinition> PositiveSpeciesDefinitions
        {
            get
            {
                ISpeciesDefinitionListParameter speciesDefinitionParameter = (ISpeciesDefinitionListParameter)this[KeyPosSpeciesDef];
                return speciesDefinitionParameter.Value;
            }
            set
            {
                ISpeciesDefinitionListParameter speciesDefinitionParameter = (ISpeciesDefinitionListParameter)this[KeyPosSpeciesDef];
                speciesDefinitionParameter.Value = value;
            }
        }

        /// <summary>
        /// Negative species definition parameter
        /// </summary>
        public ICoreList<ISpeciesDefinition> NegativeSpeciesDefinitions
        {
            get
            {
                ISpeciesDefinitionListParameter speciesDefinitionParameter = (ISpeciesDefinitionListParameter)this[KeyNegSpeciesDef];
                return speciesDefinitionParameter.Value;
            }
            set
            {
                ISpeciesDefinitionListParameter speciesDefinitionParameter = (ISpeciesDefinitionListParameter)this[KeyNegSpeciesDef];
                speciesDefinitionParameter.Value = value;
            }
        }

        /// <summary>
        /// Gets or sets the charge range.
        /// The first number is for the low charge limit, the second is for the high charge limit
        /// The minimum charge value is 1
        /// </summary>
        public IRange ChargeRange
        {
            get
            {
                IRangeParameter chargeRangeParameter = (IRangeParameter)this[KeyChargeRange];
                return chargeRangeParameter.Value;
            }
            set
            {
                // Only a MinMaxRange is accepted. Any other IRange throws with the resource
                // message.
                if (value is MinMaxRange)
                {
                    MinMaxRange r = value as MinMaxRange;
                    double min = r.Min;
                    double max = r.Max;

                    int imin = Convert.ToInt32(min);
                    int imax = Convert.ToInt32(max);
                    // Each end must be a whole number. For example, 1 to 3 is accepted, while 1.5
                    // would round to 2, fail the equality check and throw.
                    if ((imin == min) && (imax == max))
                    {
                        IRangeParameter chargeRangeParameter = (IRangeParameter)this[KeyChargeRange];
                        chargeRangeParameter.Value = value;
                    }
                    else
                    {
                        throw new System.SystemException("Charge range should contain only integers");
                    }
                }
                else
                {
                    throw new System.SystemException(Resources.MinMax_Or_CenterWidth_Range_Allowed);
                }

            }
        }

        /// <summary>
        /// Gets or Sets the value of the flag to compare the neutral mass calculated, for the base formula was matching the targeted mass.
        /// </summary>
        public bool CompareMasses
        {
            get
            {
                IBoolParameter parameter = (IBoolParameter)this[KeyCompareMasses];
                return parameter.Value;
            }
            set
            {
                IBoolParameter parameter = (IBoolParameter)this[KeyCompareMasses];
                parameter.Value = value;
            }
        }

        /// <summary>
        /// Gets or Sets the value of the target mass for comparison.
        /// </summary>
        public double ComparisonMz
        {
            get
            {
                IDoubleParameter parameter = (IDoubleParameter)this[KeyComparisonMz];
                return parameter.Value;
            }
            set
            {
                IDoubleParameter parameter = (IDoubleParameter)this[KeyComparisonMz];
                parameter.Value = value;
            }
        }

        #endregion
    }
}
