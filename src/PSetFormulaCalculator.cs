/*
 * Holds every setting for a molecular-formula calculation as keyed parameters on a ParameterSet:
 * observed m/z, charge state, charge carriers, element limits, mass, error, score and DBE filters,
 * hit limits, mass-accuracy coefficients and ion species lists. The default constructor registers
 * each parameter under a string key, then configures it, then computes reportable flags last.
 * VGetParameter creates certain parameters on demand when their key is absent. For some keys that
 * are present, it re-applies fixed defaults while keeping the stored value. Typed properties read
 * and write through the indexer. Validate adds cross-parameter checks after the base checks and
 * refreshes the reportable flags.
 */
using System;
using System.Globalization;

using Agilent.MassSpectrometry.DataAnalysis;

#pragma warning disable 1591

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Class container for Formula Calculator Parameters
    /// </summary>
    [Serializable]
    public class PSetFormulaCalculator : ParameterSet, IPSetFormulaCalculator
    {
        #region create parameter construction

        /// <summary>
        /// Builds the complete default set. Each parameter is stored with SetParameter and then
        /// fetched back with GetParameter, and display names, defaults and limits are applied to
        /// the fetched instance. This way the settings land on whatever object the set holds under
        /// that key. UpdateReportableFlags runs at the end because it indexes every key and reads
        /// four toggles.
        /// </summary>
        public PSetFormulaCalculator()
        {
            // The set's display name comes from the resource table, like every parameter's display
            // name below.
            DisplayName = Resources.PSetFormulaCalculator_FormulaCalculator;

            // declaration area - creating the parameters
            DoubleParameter observedMz = new DoubleParameter(61.064791, 61.064791, Agilent.MassSpectrometry.DataAnalysis.DataValueType.Double, DataUnit.MzLong, DisplayPrecisionType.Decimal, 3);
            // Full conversion support is also used for the maximum m/z error and maximum mass. The
            // coefficient, score and charge-state parameters use None.
            observedMz.ConversionSupport = ConversionSupport.Full;
            // Registering first and re-reading the stored instance lets the limit below be applied
            // to the object that the set actually holds.
            SetParameter(KeyObservedMz, observedMz);

            DoubleParameter m_observedMz = GetParameter(KeyObservedMz) as DoubleParameter;
            // Accepted observed m/z runs from 2 through 10000, and both ends count as valid. For
            // example, 2 and 10000 are inside the range, while 1.9 is outside it.
            DoubleParameterLimit observedMzLimit = new DoubleParameterLimit(2, 10000, LimitType.Inclusive, LimitType.Inclusive);
            m_observedMz.SetLimits(observedMzLimit );


            #region function call to create parameters and populate them with appropriate values

            // Passing null makes the helper create and register a new charge-state parameter.
            // VGetParameter passes an existing instance to the same helper so that only the limits
            // are re-applied.
            CreateCharegeState(null);

            // A null argument creates the nitrogen-rule parameter with value Ignore. Either way
            // its default is forced to Ignore.
            CreateNitrogenRule(null);            

            // The single positive carrier string starts as "H" for both Value and DefaultValue.
            // Later writes go through PositiveAssumedChargeCarrier, which accepts only "electron",
            // "radical" or a formula that MSCalculator accepts.
            StringParameter posChargeCarrier = new StringParameter("H");
            SetParameter(KeyPosChargeCarrier, posChargeCarrier);
            StringParameter m_posChargeCarrier = GetParameter(KeyPosChargeCarrier) as StringParameter;
            m_posChargeCarrier.DisplayName = Resources.PSetFormulaCalculator_PositiveIons;
            m_posChargeCarrier.Value = "H";
            m_posChargeCarrier.DefaultValue = "H";

            // The negative carrier mirrors the positive one, with the same starting "H" and the
            // same setter rules in NegativeAssumedChargeCarrier.
            StringParameter negChargeCarrier = new StringParameter("H");
            SetParameter(KeyNegChargeCarrier, negChargeCarrier);
            StringParameter m_negChargeCarrier = GetParameter(KeyNegChargeCarrier) as StringParameter;
            m_negChargeCarrier.DisplayName = Resources.PSetFormulaCalculator_NegativeIons;
            m_negChargeCarrier.Value = "H";
            m_negChargeCarrier.DefaultValue = "H";

            // Default element ranges are C 3 to 60, H 0 to 120, O 0 to 30, N 0 to 30, S 0 to 5 and
            // Cl 0 to 3. All six have a maximum above zero, so the defaults pass the two-element
            // rule in Validate.
            ElementLimitListParameter elementLimit = new ElementLimitListParameter();
            SetParameter(KeyElementLimits, elementLimit);
            ElementLimitListParameter m_elementLimit = GetParameter(KeyElementLimits) as ElementLimitListParameter;
            ICoreList<IElementLimit> elementLimitslist = new CoreList<IElementLimit>();
            IElementLimit limit = new ElementLimit("C", 3, 60);
            elementLimitslist.Add(limit);
            limit = new ElementLimit("H", 0, 120);
            elementLimitslist.Add(limit);
            limit = new ElementLimit("O", 0, 30);
            elementLimitslist.Add(limit);
            limit = new ElementLimit("N", 0, 30);
            elementLimitslist.Add(limit);
            limit = new ElementLimit("S", 0, 5);
            elementLimitslist.Add(limit);
            limit = new ElementLimit("Cl", 0, 3);
            elementLimitslist.Add(limit);
            m_elementLimit.Value = elementLimitslist;
            // DefaultValue receives the result of Clone() rather than the same list instance that
            // went into Value.
            m_elementLimit.DefaultValue = elementLimitslist.Clone();
            m_elementLimit.DisplayName = Resources.PSetFormulaCalculator_ElementLimits;

            // Creates the maximum neutral mass parameter, with default 1000 and range 100 to 5000.
            CreateMaximumMass(null);

            // Maximum m/z error defaults to 7.5. Its unit choice is held separately under
            // KeyMzErrorUnits.
            DoubleParameter maximummzError = new DoubleParameter(7.5, 7.5, DataValueType.Double, DataUnit.MzLong, DisplayPrecisionType.Decimal, 3);
            maximummzError.ConversionSupport = ConversionSupport.Full;
            SetParameter(KeyMaximumMzError, maximummzError);
            DoubleParameter m_maximummzError = GetParameter(KeyMaximumMzError) as DoubleParameter;
            m_maximummzError.DisplayName = Resources.PSetFormulaCalculator_MaxMassError;
            // The lower bound is exclusive and the upper bound is inclusive. So 0 is rejected,
            // while any positive value up to and including 1000 is accepted.
            DoubleParameterLimit mzerrorlimit = new DoubleParameterLimit(0, 1000, LimitType.Exclusive, LimitType.Inclusive);
            m_maximummzError.SetLimits(mzerrorlimit);

            EnumParameter<DataUnit> massUnitParam = new EnumParameter<DataUnit>();
            SetParameter(KeyMzErrorUnits, massUnitParam);
            EnumParameter<DataUnit> m_massUnitParameter = GetParameter(KeyMzErrorUnits) as EnumParameter<DataUnit>;
            m_massUnitParameter.DisplayName = Resources.PSetFormulaCalculator_MzErrorUnits;
            m_massUnitParameter.Value = DataUnit.MassAccuracyPpm;
            m_massUnitParameter.DefaultValue = DataUnit.MassAccuracyPpm;
            // Restricting to choices limits the unit to the two listed values, mDa and ppm, with
            // ppm as the default.
            m_massUnitParameter.RestrictValueToChoices = true;
            m_massUnitParameter.ValueChoices = new DataUnit[2] { DataUnit.MassAccuracyMdaGeneric, DataUnit.MassAccuracyPpm };

            // The creators from here on each register one parameter with its own default, limits
            // and display name. The same no-argument creators are reused by VGetParameter when a
            // key is missing.
            CreateMinimumScore(null);

            CreateFilterOnScoreParameter();

            CreateFilterOnMassErrorParameter();

            CreateFilterOnDBEParameter();

            CreateMinDBEParameter();

            CreateMaxDBEParameter();

            CreateLimitHitsParameter();

            CreateMaxHitsParameter();

            CreateMsMassCoeffMDaParameter();

            CreateMsMassCoeffPpmParameter();

            CreateMsMsMassCoeffMDaParameter();

            CreateMsMsMassCoeffPpmParameter();

            CreateMsAbundancePctParameter();

            CreateFormulaGenerationRules();

            CreateTargetFormulaInResults();

            CreateTargetFormula();

            // Positive and negative species lists are built last among the parameters.
            // VGetParameter can also rebuild their defaults on demand.
            CreatePositiveChargeCarriers(null);

            CreateNegativeChargeCarriers(null);

            CreateGroupHits(null);

            // This call must follow every creator above, because it sets IsReportable on each key
            // and reads FilterOnScore, FilterOnMassError, FilterOnDBE and LimitNumberOfHits.
            UpdateReportableFlags();            

            #endregion
        }

        /// <summary>
        /// Copy Constructor
        /// </summary>
        /// <param name="source">Source to clone from</param>        
        public PSetFormulaCalculator(PSetFormulaCalculator source)
            : base(source)            
        {
            // The base constructor copies the parameters from the source. The reportable flags are
            // then recomputed from the copied toggle values.
            UpdateReportableFlags();
        }
        #endregion

        /// <summary>
        /// The override routes cloning through the copy constructor, so Clone() returns a new
        /// PSetFormulaCalculator that starts from this instance's parameters.
        /// </summary>
        protected override IParameter MakeClone()
        {
            return new PSetFormulaCalculator(this);
        }

        /// <summary>
        /// This method must be called before using the object.  It ensures the object is in a safe
        /// state by setting default parameters on launch and checked updated values.
        /// Before this method is called, the object might not be in a valid state, so do not encourage saving it
        /// </summary>
        /// <returns>Indicates if Parameter is in valid state</returns>
        public override bool Validate()
        {
            // Locking on the instance keeps two Validate calls on the same object from
            // interleaving their reads and their IsValid updates.
            lock (this)
            {
                // The cross-parameter checks run only if the base validation passes. If the base
                // fails, its result is stored unchanged.
                bool isValid = base.Validate();

                if (isValid)
                {
                    IDoubleParameter mindbe = this[KeyMinimumDBE] as IDoubleParameter;
                    IDoubleParameter maxdbe = this[KeyMaximumDBE] as IDoubleParameter;
                    // The DBE range fails only when the minimum exceeds the maximum. Equal values
                    // pass: min 5 with max 5 is accepted, while min 6 with max 5 marks both
                    // parameters invalid with the same message. This check runs whether or not
                    // FilterOnDBE is on.
                    if (mindbe.Value > maxdbe.Value)
                    {
                        isValid = false;
                        mindbe.IsValid = false;
                        maxdbe.IsValid = false;
                        mindbe.ValidationMessage = Resources.PSetFormulaCalculator_MinDBE_Must_Be_Less_MaxDBE;
                        maxdbe.ValidationMessage = Resources.PSetFormulaCalculator_MinDBE_Must_Be_Less_MaxDBE;
                    }
                   
                    IElementLimitListParameter elementslimit = this[KeyElementLimits] as IElementLimitListParameter;
                    ICoreList<IElementLimit> lst = elementslimit.Value;
                    // Counts element limits whose MaximumNumber is above zero, stopping as soon as
                    // two are found. For example, C 3..60 with every other maximum at 0 gives a
                    // count of 1, and an empty list gives 0. Both cases fail.
                    int count = 0;
                    foreach (IElementLimit limit in lst)
                    {
                        if (limit.MaximumNumber > 0)
                            count++;
                        if (count == 2)
                            break;
                    }
                    if (count < 2)
                    {
                        // Only the element-limit parameter is flagged, and its message is taken
                        // from the resource table.
                        elementslimit.IsValid = false;
                        elementslimit.ValidationMessage = Resources.PSetFormulaCalculator_ValidationMessage_1;
                        isValid = false;
                    }
                }

                // The set's own IsValid always reflects the final outcome of this call, including
                // a failure reported by the base.
                IsValid = isValid;
                // The flags are refreshed after validation so that reporting follows the toggle
                // values that were just validated.
                UpdateReportableFlags();
                return isValid;
            }
        }

        /// <summary>
        /// Observed m/z and charge state are never reportable. Nitrogen rule, carriers, element
        /// limits and maximum mass always are. For each filter toggle, the dependent values are
        /// reported when it is on and the toggle itself is reported when it is off, so exactly one
        /// side of each pair is reportable.
        /// </summary>
        private void UpdateReportableFlags()
        {
            this[KeyObservedMz].IsReportable = false;
            this[KeyChargeState].IsReportable = false;
            this[KeyNitrogenRule].IsReportable = true;
            this[KeyPosChargeCarrier].IsReportable = true;
            this[KeyNegChargeCarrier].IsReportable = true;
            this[KeyElementLimits].IsReportable = true;
            this[KeyMaximumMass].IsReportable = true;
            
            // With the default FilterOnScore of true, the minimum score is reportable and the
            // toggle is not.
            if (FilterOnScore)
            {
                this[KeyMinimumScore].IsReportable = true;
                this[KeyFilterOnScore].IsReportable = false;
            }
            else
            {
                this[KeyMinimumScore].IsReportable = false;
                this[KeyFilterOnScore].IsReportable = true;
            }

            // With the default FilterOnMassError of false, the maximum error and its units are
            // hidden and only the toggle is reportable.
            if (FilterOnMassError)
            {
                this[KeyMaximumMzError].IsReportable = true;
                this[KeyMzErrorUnits].IsReportable = true;
                this[KeyFilterOnMassError].IsReportable = false;
            }
            else
            {
                this[KeyMaximumMzError].IsReportable = false;
                this[KeyMzErrorUnits].IsReportable = false;
                this[KeyFilterOnMassError].IsReportable = true;
            }

            // With the default FilterOnDBE of false, the minimum and maximum DBE are hidden and
            // only the toggle is reportable.
            if (FilterOnDBE)
            {
                this[KeyMinimumDBE].IsReportable = true;
                this[KeyMaximumDBE].IsReportable = true;
                this[KeyFilterOnDBE].IsReportable = false;
            }
            else
            {
                this[KeyMinimumDBE].IsReportable = false;
                this[KeyMaximumDBE].IsReportable = false;
                this[KeyFilterOnDBE].IsReportable = true;
            }

            // With the default LimitNumberOfHits of true, MaxHits is reportable and the toggle is
            // not.
            if (LimitNumberOfHits)
            {
                this[KeyMaxHits].IsReportable = true;
                this[KeyLimitNumberOfHits].IsReportable = false;
            }
            else
            {
                this[KeyMaxHits].IsReportable = false;
                this[KeyLimitNumberOfHits].IsReportable = true;
            }

           
            // Grouping and both species lists are always reportable, regardless of any toggle.
            this[KeyGroupHitsWithSameFormula].IsReportable = true;
            this[KeyPositiveChargeCarrier].IsReportable = true;
            this[KeyNegativeChargeCarrier].IsReportable = true;
        }

        /// <summary>
        /// As collection is lazy initialized, only create parameter on demand 
        /// </summary>
        /// <param name="key">key for which parameter has to be returned</param>
        /// <returns>return said key parameter</returns>
        protected override IParameter VGetParameter(string key)
        {
            // For each handled key, the parameter is created with its defaults if absent. For some
            // keys it is also refreshed when present. Keys without a branch here, such as
            // ObservedMz, ElementLimits, MaximumMzError and MzErrorUnits, go straight to the base
            // lookup.
            if (key == KeyPositiveChargeCarrier)
            {
                // The species list is rebuilt on every lookup of this key. If absent, it is
                // created with the default list as its value. If present, its stored value is kept
                // and only DefaultValue is replaced with a fresh copy of the default list.
                if (!this.ContainsKey(key))
                {
                    CreatePositiveChargeCarriers(null);
                }
                else
                {
                    SpeciesDefinitionListParameter parameter = GetParameter(KeyPositiveChargeCarrier) as SpeciesDefinitionListParameter;
                    CreatePositiveChargeCarriers(parameter);
                }
            }
            else if (key == KeyNegativeChargeCarrier)
            {
                // This branch handles the negative species list with the same rules as the
                // positive one: create it when missing, otherwise refresh only its DefaultValue.
                if (!this.ContainsKey(key))
                {
                    CreateNegativeChargeCarriers(null);
                }
                else
                {
                    SpeciesDefinitionListParameter parameter = GetParameter(KeyNegativeChargeCarrier) as SpeciesDefinitionListParameter;
                    CreateNegativeChargeCarriers(parameter);
                }
            }
            else if (key == KeyFilterOnScore)
            {
                // Keys whose creator takes no argument are only created when missing. An existing
                // parameter of this kind is left completely untouched.
                if (!this.ContainsKey(key))
                {
                    CreateFilterOnScoreParameter();
                }
            }
            else if (key == KeyFilterOnMassError)
            {
                if (!this.ContainsKey(key))
                {
                    CreateFilterOnMassErrorParameter();
                }
            }
            else if (key == KeyFilterOnDBE)
            {
                if (!this.ContainsKey(key))
                {
                    CreateFilterOnDBEParameter();
                }
            }
            else if (key == KeyMinimumDBE)
            {
                if (!this.ContainsKey(key))
                {
                    CreateMinDBEParameter();
                }
            }
            else if (key == KeyMaximumDBE)
            {
                if (!this.ContainsKey(key))
                {
                    CreateMaxDBEParameter();
                }
            }
            else if (key == KeyLimitNumberOfHits)
            {
                if (!this.ContainsKey(key))
                {
                    CreateLimitHitsParameter();
                }
            }
            else if (key == KeyMaxHits)
            {
                if (!this.ContainsKey(key))
                {
                    CreateMaxHitsParameter();
                }
            }            
            else if (key == KeyMsMassCoeffMDa)
            {
                if (!this.ContainsKey(key))
                {
                    CreateMsMassCoeffMDaParameter();
                }
            }
            else if (key == KeyMsMassCoeffPpm)
            {
                if (!this.ContainsKey(key))
                {
                    CreateMsMassCoeffPpmParameter();
                }
            }
            else if (key == KeyMsMsMassCoeffMDa)
            {
                if (!this.ContainsKey(key))
                {
                    CreateMsMsMassCoeffMDaParameter();
                }
            }
            else if (key == KeyMsMsMassCoeffPpm)
            {
                if (!this.ContainsKey(key))
                {
                    CreateMsMsMassCoeffPpmParameter();
                }
            }
            else if (key == KeyMsAbundancePct)
            {
                if (!this.ContainsKey(key))
                {
                    CreateMsAbundancePctParameter();
                }
            }
            else if(key == KeyNitrogenRule)
            {
                // An existing nitrogen rule keeps its current value. Only its default is reset to
                // Ignore and its display name reassigned.
                if(!this.ContainsKey(key))
                {
                    CreateNitrogenRule(null);
                }
                else
                {
                    EnumParameter<NitrogenRule> param = GetParameter(KeyNitrogenRule) as EnumParameter<NitrogenRule>;
                    CreateNitrogenRule(param);
                }
            }
            else if (key == KeyMaximumMass)
            {
                // An existing maximum mass keeps its value and limits. Only its default of 1000
                // and its display name are reapplied, because limits are set only when the
                // parameter is new.
                if (!this.ContainsKey(key))
                {
                    CreateMaximumMass(null);
                }
                else
                {
                    DoubleParameter param = GetParameter(KeyMaximumMass) as DoubleParameter;
                    CreateMaximumMass(param);
                }
            }
            else if (key == KeyMinimumScore)
            {
                // An existing minimum score keeps its value, limits and display name. Only its
                // default of 35 is reapplied.
                if (!this.ContainsKey(key))
                {
                    CreateMinimumScore(null);
                }
                else
                {
                    DoubleParameter param = GetParameter(KeyMinimumScore) as DoubleParameter;
                    CreateMinimumScore(param);
                }
            }
            else if (key == KeyFormulaGenerationRules)
            {
                if (!this.ContainsKey(key))
                {
                    CreateFormulaGenerationRules();
                }
            }
            else if (key == KeyTargetFormula)
            {
                if (!this.ContainsKey(key))
                {
                    CreateTargetFormula();
                }
            }
            else if (key == KeyTargetFormulaInResults)
            {
                if (!this.ContainsKey(key))
                {
                    CreateTargetFormulaInResults();
                }
            }
            else if (key == KeyChargeState)
            {
                // An existing charge state gets its -100 to 100 limits reapplied, while its value
                // is kept.
                if (!this.ContainsKey(key))
                {
                    CreateCharegeState(null);
                }
                else
                {
                    LongParameter param = GetParameter(KeyChargeState) as LongParameter;
                    CreateCharegeState(param);
                }
            }
            else if (key == KeyGroupHitsWithSameFormula)
            {
                // An existing group-hits parameter keeps its value. Its default is set to true and
                // its display name reassigned.
                if (!this.ContainsKey(key))
                {
                    CreateGroupHits(null);
                }
                else
                {
                    BoolParameter param = GetParameter(KeyGroupHitsWithSameFormula) as BoolParameter;
                    CreateGroupHits(param);
                }
            }           
            // Once any missing parameter has been registered above, the base class performs the
            // actual lookup and returns the parameter.
            return base.VGetParameter(key);
        }

        /// <summary>
        /// Clone this instance.  Create a half depth copy of it
        /// For example, clone object my_cloned_instance = old_instance.Clone()
        /// </summary>
        /// <returns>object (type of this instance)</returns>
        [CLSCompliant(false)]
        public IPSetFormulaCalculator Clone()
        {
            // The object comes from MakeClone, and therefore from the copy constructor, and is
            // then cast to the interface.
            return this.MakeClone() as IPSetFormulaCalculator;
        }

        /// <summary>
        /// Compare with the specified parameter set
        /// </summary>
        /// <param name="other">Parameter set to compare with</param>
        [CLSCompliant(false)]
        public bool Equals(IPSetFormulaCalculator other)
        {
            // Equality is decided entirely by the base parameter-set comparison.
            return base.Equals(other);
        }

        /// <summary>
        /// This typed accessor and those that follow all fetch the parameter through the indexer,
        /// cast it to the expected interface, and read or write its Value.
        /// </summary>
        public double ObservedMz
        {
            get
            {
                IDoubleParameter p = this[KeyObservedMz] as IDoubleParameter;
                return p.Value;
            }

            set
            {
                IDoubleParameter p = this[KeyObservedMz] as IDoubleParameter;
                p.Value = value;
            }
        }

        /// <summary>
        /// Charge state is a long limited to -100 through 100 by CreateCharegeState, with a default
        /// of 1.
        /// </summary>
        public long ChargeState
        {
            get
            {
                ILongParameter p = this[KeyChargeState] as ILongParameter;
                return p.Value;
            }
            set
            {
                ILongParameter p = this[KeyChargeState] as ILongParameter;
                p.Value = value;
            }
        }

        /// <summary>
        /// The getter returns "electron" when the stored value is "radical", ignoring case and
        /// surrounding spaces. Any other stored value, including null or empty, is returned as is.
        /// </summary>
        public string PositiveAssumedChargeCarrier  
        {
            get
            {
                IStringParameter p = this[KeyPosChargeCarrier] as IStringParameter;
                if (!string.IsNullOrEmpty(p.Value) && p.Value.Trim().ToLower(CultureInfo.CurrentUICulture) == "radical")
                    return "electron";
                else
                    return p.Value;
            }
            set
            {
                // A null or empty value throws before anything is stored.
                if (string.IsNullOrEmpty(value))
                    throw new ArgumentNullException("Invalid charge carrier specified");

                IStringParameter p = this[KeyPosChargeCarrier] as IStringParameter;
                // The trim and lower-casing are used only for the keyword test. For example, "
                // Radical " and "ELECTRON" are both stored as "electron".
                string tempValue = value.Trim().ToLower(CultureInfo.CurrentUICulture);
                if (tempValue == "electron" || tempValue == "radical")
                {
                    p.Value = "electron";
                    return;
                }
                else if (MSCalculator.FormulaIsValid(value))
                {
                    p.Value = value;
                    return;
                }
                else
                    throw new SystemException("Positive assumed charge carrier is not valid");
            }
        }

        /// <summary>
        /// This accessor mirrors PositiveAssumedChargeCarrier but uses the negative-ion key:
        /// "radical" is read back as "electron", and the setter takes only the keywords or a
        /// formula that MSCalculator accepts.
        /// </summary>
        public string NegativeAssumedChargeCarrier 
        {
            get
            {
                IStringParameter p = this[KeyNegChargeCarrier] as IStringParameter;
                if (!string.IsNullOrEmpty(p.Value) && p.Value.Trim().ToLower(CultureInfo.CurrentUICulture) == "radical")
                    return "electron";
                else     
                    return p.Value;
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                    throw new ArgumentNullException("Invalid charge carrier specified");

                IStringParameter p = this[KeyNegChargeCarrier] as IStringParameter;
                string tempValue = value.Trim().ToLower(CultureInfo.CurrentUICulture);
                if (tempValue == "electron" || tempValue == "radical")
                {
                    p.Value = "electron";
                    return;
                }
                else if (MSCalculator.FormulaIsValid(value))
                {
                    p.Value = value;
                    return;
                }
                else
                    throw new SystemException("Negative assumed charge carrier is not valid");
            }
        }

        /// <summary>
        /// Returns all the active modifiers of positive ion species
        /// </summary>
        public ICoreList<string> PositiveAssumedChargeCarrierCollection
        {
            // Builds a new list on each read. Active electron species contribute "electron", other
            // active species contribute their ModifierFormula, and inactive species are skipped.
            // If no species is active, the list is empty.
            get
            {
                ICoreList<string> specieschargecarrier = new CoreList<string>();                
                foreach(ISpeciesDefinition item in PositiveSpeciesCollection)
                {
                    if(item.SpeciesType == SpeciesType.Electron && item.Active)
                    {
                        specieschargecarrier.Add("electron");
                    }
                    else if(item.Active)
                    {
                        specieschargecarrier.Add(item.ModifierFormula);
                    }
                }
                return specieschargecarrier;
            }
        }
        /// <summary>
        /// Returns all the active modifiers of Negative ion species
        /// </summary>
        public ICoreList<string> NegativeAssumedChargeCarrierCollection
        {
            // Applies the same filtering as the positive collection to the negative species list.
            get
            {
                ICoreList<string> specieschargecarrier = new CoreList<string>();
                foreach (ISpeciesDefinition item in NegativeSpeciesCollection)
                {
                    if (item.SpeciesType == SpeciesType.Electron && item.Active)
                    {
                        specieschargecarrier.Add("electron");
                    }
                    else if(item.Active)
                    {
                        specieschargecarrier.Add(item.ModifierFormula);
                    }
                }
                return specieschargecarrier;
            }
        }

        /// <summary>
        /// Reading this property goes through the indexer for KeyPositiveChargeCarrier. That key's
        /// VGetParameter branch creates the list if it is missing and refreshes its default
        /// otherwise.
        /// </summary>
        public ICoreList<ISpeciesDefinition> PositiveSpeciesCollection
        {
            get
            {
                ISpeciesDefinitionListParameter p = (this[KeyPositiveChargeCarrier]) as ISpeciesDefinitionListParameter;
                return p.Value;
            }

            // The setter replaces the whole species list and leaves the parameter's DefaultValue
            // as it was.
            set
            {
                ISpeciesDefinitionListParameter p = this[KeyPositiveChargeCarrier] as ISpeciesDefinitionListParameter;
                p.Value = value;
            }
        }

        
        /// <summary>
        /// This property is backed by KeyNegativeChargeCarrier, with the same on-demand creation
        /// and default refresh as the positive list.
        /// </summary>
        public ICoreList<ISpeciesDefinition> NegativeSpeciesCollection
        {
            get
            {
                ISpeciesDefinitionListParameter p = (this[KeyNegativeChargeCarrier]) as ISpeciesDefinitionListParameter;
                return p.Value;
            }

            set
            {
                ISpeciesDefinitionListParameter p = this[KeyNegativeChargeCarrier] as ISpeciesDefinitionListParameter;
                p.Value = value;
            }
        }

        /// <summary>
        /// Nitrogen rule starts as Ignore, and its default is forced to Ignore whenever the
        /// parameter is created or refreshed.
        /// </summary>
        public NitrogenRule NitrogenRule
        {
            get
            {
                IEnumParameter<NitrogenRule> p = this[KeyNitrogenRule] as IEnumParameter<NitrogenRule>;
                return p.Value;
            }

            set
            {
                IEnumParameter<NitrogenRule> p = this[KeyNitrogenRule] as IEnumParameter<NitrogenRule>;
                p.Value = value;
            }
        }

        /// <summary>
        /// Assigning a list replaces the element limits. Validate later requires at least two
        /// entries with a maximum above zero.
        /// </summary>
        public ICoreList<IElementLimit> ElementLimits
        {
            get
            {
                IElementLimitListParameter p = this[KeyElementLimits] as IElementLimitListParameter;
                return p.Value;
            }

            set
            {
                IElementLimitListParameter p = this[KeyElementLimits] as IElementLimitListParameter;
                p.Value = value;
            }
        }

        /// <summary>
        /// Maximum mass is limited to 100 through 5000, with a default of 1000.
        /// </summary>
        public double MaximumMass
        {
            get
            {
                IDoubleParameter p = this[KeyMaximumMass] as IDoubleParameter;
                return p.Value;
            }

            set
            {
                IDoubleParameter p = this[KeyMaximumMass] as IDoubleParameter;
                p.Value = value;
            }
        }

        /// <summary>
        /// This value is read in the units held by MzErrorUnits, and it is reported only while
        /// FilterOnMassError is on.
        /// </summary>
        public double MaximumMzError
        {
            get
            {
                IDoubleParameter p = this[KeyMaximumMzError] as IDoubleParameter;
                return p.Value;
            }

            set
            {
                IDoubleParameter p = this[KeyMaximumMzError] as IDoubleParameter;
                p.Value = value;
            }
        }

        /// <summary>
        /// The unit is restricted to MassAccuracyMdaGeneric or MassAccuracyPpm, with ppm as the
        /// default.
        /// </summary>
        public DataUnit MzErrorUnits
        {
            get
            {
                IEnumParameter<DataUnit> p = this[KeyMzErrorUnits] as IEnumParameter<DataUnit>;
                return p.Value;
            }

            set
            {
                IEnumParameter<DataUnit> p = this[KeyMzErrorUnits] as IEnumParameter<DataUnit>;
                p.Value = value;
            }
        }

        /// <summary>
        /// Minimum score is limited to 0 through 100, with a default of 35. It is reported only
        /// while FilterOnScore is on.
        /// </summary>
        public double MinimumScore
        {
            get
            {
                IDoubleParameter p = this[KeyMinimumScore] as IDoubleParameter;
                return p.Value;
            }

            set
            {
                IDoubleParameter p = this[KeyMinimumScore] as IDoubleParameter;
                p.Value = value;
            }
        }

        /// <summary>
        /// This toggle decides in UpdateReportableFlags whether the minimum score or the toggle
        /// itself is reported.
        /// </summary>
        public bool FilterOnScore
        {
            get
            {
                IBoolParameter p = this[KeyFilterOnScore] as IBoolParameter ;
                return p.Value;
            }
            set
            {
                IBoolParameter p = this[KeyFilterOnScore] as IBoolParameter;
                p.Value = value;
            }
        }

        /// <summary>
        /// This toggle decides whether the maximum error and its units are reported. It defaults to
        /// false.
        /// </summary>
        public bool FilterOnMassError
        {
            get
            {
                IBoolParameter p = this[KeyFilterOnMassError] as IBoolParameter;
                return p.Value;
            }
            set
            {
                IBoolParameter p = this[KeyFilterOnMassError] as IBoolParameter;
                p.Value = value;
            }
        }

        /// <summary>
        /// This toggle decides whether the DBE bounds are reported. It defaults to false.
        /// </summary>
        public bool FilterOnDBE
        {
            get
            {
                IBoolParameter p = this[KeyFilterOnDBE] as IBoolParameter;
                return p.Value;
            }
            set
            {
                IBoolParameter p = this[KeyFilterOnDBE] as IBoolParameter;
                p.Value = value;
            }
        }

        /// <summary>
        /// Minimum DBE is limited to -0.5 through 99. Validate rejects a minimum that is larger
        /// than MaximumDBE.
        /// </summary>
        public double MinimumDBE
        {
            get
            {
                IDoubleParameter p = this[KeyMinimumDBE] as IDoubleParameter;
                return p.Value;
            }

            set
            {
                IDoubleParameter p = this[KeyMinimumDBE] as IDoubleParameter;
                p.Value = value;
            }
        }

        /// <summary>
        /// Maximum DBE is limited to -0.5 through 99, with a default of 50.
        /// </summary>
        public double MaximumDBE
        {
            get
            {
                IDoubleParameter p = this[KeyMaximumDBE] as IDoubleParameter;
                return p.Value;
            }

            set
            {
                IDoubleParameter p = this[KeyMaximumDBE] as IDoubleParameter;
                p.Value = value;
            }
        }

        /// <summary>
        /// This toggle decides whether MaxHits or the toggle itself is reported. Its effective
        /// default is true.
        /// </summary>
        public bool LimitNumberOfHits
        {
            get
            {
                IBoolParameter p = this[KeyLimitNumberOfHits] as IBoolParameter;
                return p.Value;
            }
            set
            {
                IBoolParameter p = this[KeyLimitNumberOfHits] as IBoolParameter;
                p.Value = value;
            }
        }

        /// <summary>
        /// Maximum hits is limited to 1 through 100, with a default of 5.
        /// </summary>
        public long MaxHits
        {
            get
            {
                ILongParameter p = this[KeyMaxHits] as ILongParameter;
                return p.Value;
            }
            set
            {
                ILongParameter p = this[KeyMaxHits] as ILongParameter;
                p.Value = value;
            }
        }

        /// <summary>
        /// MS mass coefficient in mDa, with a default of 2.0 and a range of 0 through 100. The MS
        /// ppm, MS/MS mDa, MS/MS ppm and abundance values below follow the same pattern with their
        /// own defaults.
        /// </summary>
        public double MsMassCoeffMDa
        {
            get
            {
                IDoubleParameter p = this[KeyMsMassCoeffMDa] as IDoubleParameter;
                return p.Value;
            }
            set
            {
                IDoubleParameter p = this[KeyMsMassCoeffMDa] as IDoubleParameter;
                p.Value = value;
            }
        }

        public double MsMassCoeffPpm
        {
            get
            {
                IDoubleParameter p = this[KeyMsMassCoeffPpm] as IDoubleParameter;
                return p.Value;
            }
            set
            {
                IDoubleParameter p = this[KeyMsMassCoeffPpm] as IDoubleParameter;
                p.Value = value;
            }
        }

        public double MsMsMassCoeffMDa
        {
            get
            {
                IDoubleParameter p = this[KeyMsMsMassCoeffMDa] as IDoubleParameter;
                return p.Value;
            }
            set
            {
                IDoubleParameter p = this[KeyMsMsMassCoeffMDa] as IDoubleParameter;
                p.Value = value;
            }
        }

        public double MsMsMassCoeffPpm
        {
            get
            {
                IDoubleParameter p = this[KeyMsMsMassCoeffPpm] as IDoubleParameter;
                return p.Value;
            }
            set
            {
                IDoubleParameter p = this[KeyMsMsMassCoeffPpm] as IDoubleParameter;
                p.Value = value;
            }
        }

        /// <summary>
        /// Isotope abundance is a percentage from 0 through 100, with a default of 7.5.
        /// </summary>
        public double MsAbundancePct
        {
            get
            {
                IDoubleParameter p = this[KeyMsAbundancePct] as IDoubleParameter;
                return p.Value;
            }
            set
            {
                IDoubleParameter p = this[KeyMsAbundancePct] as IDoubleParameter;
                p.Value = value;
            }
        }

        /// <summary>
        /// Formula generation is restricted to TopN or GeneralFormula, with TopN as the default.
        /// </summary>
        public FormulaGenerationRules FormulaGenerationRules
        {
            get
            {
                IEnumParameter<FormulaGenerationRules> p = this[KeyFormulaGenerationRules] as IEnumParameter<FormulaGenerationRules>;
                return p.Value;
            }
            set
            {
                IEnumParameter<FormulaGenerationRules> p = this[KeyFormulaGenerationRules] as IEnumParameter<FormulaGenerationRules>;
                p.Value = value;
            }
        }

        /// <summary>
        /// The target formula defaults to an empty string. Unlike the carrier properties, the
        /// setter stores any value without checking it.
        /// </summary>
        public string TargetFormula
        {
            get
            {
                StringParameter p = this[KeyTargetFormula] as StringParameter;
                return p.Value;
            }
            set
            {
                StringParameter p = this[KeyTargetFormula] as StringParameter;
                p.Value = value;
            }
        }

        /// <summary>
        /// This flag defaults to false and is created on demand if the key is absent.
        /// </summary>
        public bool IncludeTargetFormulaInResults
        {
            get
            {
                BoolParameter p = this[KeyTargetFormulaInResults] as BoolParameter;
                return p.Value;
            }
            set
            {
                BoolParameter p = this[KeyTargetFormulaInResults] as BoolParameter;
                p.Value = value;
            }
        }

        /// <summary>
        /// Grouping defaults to true. An existing parameter keeps its value when VGetParameter
        /// refreshes it.
        /// </summary>
        public bool GroupHitsWithSameFormula
        {
            get 
            { 
                BoolParameter p = this[KeyGroupHitsWithSameFormula] as BoolParameter; 
                return p.Value; 
            }
            set 
            { 
                BoolParameter p = this[KeyGroupHitsWithSameFormula] as BoolParameter; 
                p.Value = value; 
            }
        }

        /// <summary>
        /// The score filter is created with both Value and DefaultValue set to true.
        /// </summary>
        private void CreateFilterOnScoreParameter()
        {
            BoolParameter filterOnScore = new BoolParameter(true);
            SetParameter(KeyFilterOnScore, filterOnScore);
            BoolParameter m_filterOnScore = GetParameter(KeyFilterOnScore) as BoolParameter;
            m_filterOnScore.Value = true;
            m_filterOnScore.DefaultValue = true;
            m_filterOnScore.DisplayName = Resources.PSetFormulaCalculator_MinimumOverallScore;
        }

        /// <summary>
        /// The mass-error filter is created with both Value and DefaultValue set to false.
        /// </summary>
        private void CreateFilterOnMassErrorParameter()
        {
            BoolParameter filterOnMoE = new BoolParameter(false);
            SetParameter(KeyFilterOnMassError, filterOnMoE);
            BoolParameter m_filterOnMoE = GetParameter(KeyFilterOnMassError) as BoolParameter;
            m_filterOnMoE.Value = false;
            m_filterOnMoE.DefaultValue = false;
            m_filterOnMoE.DisplayName = Resources.PSetFormulaCalculator_MaxMSMassError;
        }

        /// <summary>
        /// The DBE filter is created with both Value and DefaultValue set to false.
        /// </summary>
        private void CreateFilterOnDBEParameter()
        {
            BoolParameter filterOnDBE = new BoolParameter(false);
            SetParameter(KeyFilterOnDBE, filterOnDBE);
            BoolParameter m_filterOnDBE = GetParameter(KeyFilterOnDBE) as BoolParameter;
            m_filterOnDBE.Value = false;
            m_filterOnDBE.DefaultValue = false;
            m_filterOnDBE.DisplayName = Resources.PSetFormulaCalculator_RequireDBEFrom;
        }

        /// <summary>
        /// Minimum DBE starts at 0, shown with one decimal, and is limited to -0.5 through 99. Both
        /// bounds are inclusive.
        /// </summary>
        private void CreateMinDBEParameter()
        {
            DoubleParameter mindbe = new DoubleParameter(0, 0, DataValueType.General, DataUnit.General, DisplayPrecisionType.Decimal, 1);
            SetParameter(KeyMinimumDBE, mindbe);
            DoubleParameter m_mindbe = GetParameter(KeyMinimumDBE) as DoubleParameter;
            DoubleParameterLimit mindbelimit = new DoubleParameterLimit(-0.5, 99, LimitType.Inclusive, LimitType.Inclusive);
            m_mindbe.SetLimits(mindbelimit);
        }

        /// <summary>
        /// Maximum DBE starts at 50 and has the same -0.5 to 99 inclusive limits as the minimum. So
        /// the default range 0 to 50 passes the order check in Validate.
        /// </summary>
        private void CreateMaxDBEParameter()
        {
            DoubleParameter maxdbe = new DoubleParameter(50, 50, DataValueType.General, DataUnit.General, DisplayPrecisionType.Decimal, 1);
            SetParameter(KeyMaximumDBE, maxdbe);
            DoubleParameter m_maxdbe = GetParameter(KeyMaximumDBE) as DoubleParameter;
            DoubleParameterLimit maxdbelimit = new DoubleParameterLimit(-0.5, 99, LimitType.Inclusive, LimitType.Inclusive);
            m_maxdbe.SetLimits(maxdbelimit);
        }

        /// <summary>
        /// The constructor argument is false, but both Value and DefaultValue are then set to true,
        /// so the parameter as registered defaults to true.
        /// </summary>
        private void CreateLimitHitsParameter()
        {
            BoolParameter maxHits = new BoolParameter(false);
            SetParameter(KeyLimitNumberOfHits, maxHits);
            BoolParameter m_maxHits = GetParameter(KeyLimitNumberOfHits) as BoolParameter;
            m_maxHits.Value = true;
            m_maxHits.DefaultValue = true;
            m_maxHits.DisplayName = Resources.PSetFormulaCalculator_MaxHits;
        }

        /// <summary>
        /// Maximum hits defaults to 5, and both 1 and 100 are allowed values.
        /// </summary>
        private void CreateMaxHitsParameter()
        {
            LongParameter maxHits = new LongParameter(5, 5);
            SetParameter(KeyMaxHits, maxHits);
            LongParameter m_maxhits = GetParameter(KeyMaxHits) as LongParameter;
            m_maxhits.DisplayName = Resources.PSetFormulaCalculator_MaxHits;
            LongParameterLimit hitslimit = new LongParameterLimit(1, 100, LimitType.Inclusive, LimitType.Inclusive);
            m_maxhits.SetLimits(hitslimit);
        }

        /// <summary>
        /// Each coefficient creator sets its value and default together, turns conversion support
        /// off, limits the value to 0 through 100 and shows one decimal.
        /// </summary>
        private void CreateMsMassCoeffMDaParameter()
        {
            DoubleParameter msmasscoeffmda = new DoubleParameter(2.0, 2.0, DataValueType.MassAccuracy, DataUnit.MassAccuracyMdaGeneric, DisplayPrecisionType.Decimal, 1);
            SetParameter(KeyMsMassCoeffMDa, msmasscoeffmda);
            DoubleParameter m_msmassmda = GetParameter(KeyMsMassCoeffMDa) as DoubleParameter;
            m_msmassmda.ConversionSupport = Agilent.MassSpectrometry.DataAnalysis.ConversionSupport.None;
            DoubleParameterLimit masmdlimit = new DoubleParameterLimit(0.0, 100.0, LimitType.Inclusive, LimitType.Inclusive);
            m_msmassmda.SetLimits(masmdlimit);
            m_msmassmda.DisplayName = Resources.PSetFormulaCalculator_MSMassCoeff_MDa;
        }

        private void CreateMsMassCoeffPpmParameter()
        {
            DoubleParameter msmasscoeftppm = new DoubleParameter(5.6, 5.6, DataValueType.MassAccuracy, DataUnit.MassAccuracyPpm, DisplayPrecisionType.Decimal, 1);
            SetParameter(KeyMsMassCoeffPpm, msmasscoeftppm);
            DoubleParameter m_msmasscoeffppm = GetParameter(KeyMsMassCoeffPpm) as DoubleParameter;
            m_msmasscoeffppm.ConversionSupport = ConversionSupport.None;
            DoubleParameterLimit msmasscoeffppmlimit = new DoubleParameterLimit(0.0, 100.0, LimitType.Inclusive, LimitType.Inclusive);
            m_msmasscoeffppm.SetLimits(msmasscoeffppmlimit);
            m_msmasscoeffppm.DisplayName = Resources.PSetFormulaCalculator_MSMassCoeff_Ppm;
        }

        private void CreateMsMsMassCoeffMDaParameter()
        {
            DoubleParameter msmasscoeffmda = new DoubleParameter(2.5, 2.5, DataValueType.MassAccuracy, DataUnit.MassAccuracyMdaGeneric, DisplayPrecisionType.Decimal, 1);
            SetParameter(KeyMsMsMassCoeffMDa, msmasscoeffmda);
            DoubleParameter m_msmsmassmda = GetParameter(KeyMsMsMassCoeffMDa) as DoubleParameter;
            m_msmsmassmda.ConversionSupport = Agilent.MassSpectrometry.DataAnalysis.ConversionSupport.None;
            DoubleParameterLimit msmsmasmdlimit = new DoubleParameterLimit(0.0, 100.0, LimitType.Inclusive, LimitType.Inclusive);
            m_msmsmassmda.SetLimits(msmsmasmdlimit);
            m_msmsmassmda.DisplayName = Resources.PSetFormulaCalculator_MSMSMassCoeff_MDa;
        }

        private void CreateMsMsMassCoeffPpmParameter()
        {
            DoubleParameter msmsmasscoeffppm = new DoubleParameter(7.5, 7.5, DataValueType.MassAccuracy, DataUnit.MassAccuracyPpm, DisplayPrecisionType.Decimal, 1);
            SetParameter(KeyMsMsMassCoeffPpm, msmsmasscoeffppm);
            DoubleParameter m_msmsmassppm = GetParameter(KeyMsMsMassCoeffPpm) as DoubleParameter;
            m_msmsmassppm.ConversionSupport = Agilent.MassSpectrometry.DataAnalysis.ConversionSupport.None;
            DoubleParameterLimit msmsmasppmlimit = new DoubleParameterLimit(0.0, 100.0, LimitType.Inclusive, LimitType.Inclusive);
            m_msmsmassppm.SetLimits(msmsmasppmlimit);
            m_msmsmassppm.DisplayName = Resources.PSetFormulaCalculator_MSMSMassCoeff_Ppm;
        }

        private void CreateMsAbundancePctParameter()
        {
            DoubleParameter isotopeabundance = new DoubleParameter(7.5, 7.5, DataValueType.Percentage, DataUnit.Percent, DisplayPrecisionType.Decimal, 1);
            SetParameter(KeyMsAbundancePct, isotopeabundance);
            DoubleParameter m_isotopeabundance = GetParameter(KeyMsAbundancePct) as DoubleParameter;
            m_isotopeabundance.ConversionSupport = Agilent.MassSpectrometry.DataAnalysis.ConversionSupport.None;
            DoubleParameterLimit isotopelimit = new DoubleParameterLimit(0.0, 100.0, LimitType.Inclusive, LimitType.Inclusive);
            m_isotopeabundance.SetLimits(isotopelimit);
            m_isotopeabundance.DisplayName = Resources.PSetFormulaCalculator_IsotopeAbundance;
        }

        /// <summary>
        /// With null, a new parameter is registered and its value set to Ignore. With an existing
        /// parameter, the value is kept. Either way the default becomes Ignore and the display name
        /// is reassigned.
        /// </summary>
        private void CreateNitrogenRule(EnumParameter<NitrogenRule> nitrogenRule)
        {
            if(null == nitrogenRule)
            {
                nitrogenRule = new EnumParameter<NitrogenRule>();
                SetParameter(KeyNitrogenRule, nitrogenRule);
                nitrogenRule = GetParameter(KeyNitrogenRule) as EnumParameter<NitrogenRule>;
                nitrogenRule.Value = NitrogenRule.Ignore;
            }

            if(nitrogenRule.DefaultValue != NitrogenRule.Ignore)
            {
                nitrogenRule.DefaultValue = NitrogenRule.Ignore;
            }
            nitrogenRule.DisplayName = Resources.PSetFormulaCalculator_MSNitrogenRule;
        }

        /// <summary>
        /// Limits of 100 to 5000 are applied only when the parameter is newly created. The default
        /// and display name are applied on every call.
        /// </summary>
        private void CreateMaximumMass(DoubleParameter maxMass)
        {
            
            if (null == maxMass)
            {
                maxMass = new DoubleParameter(1000.0, 1000.0, DataValueType.MassAccuracy, DataUnit.Mass, DisplayPrecisionType.Decimal, 3);
                maxMass.ConversionSupport = ConversionSupport.Full;
                SetParameter(KeyMaximumMass, maxMass);
                maxMass = GetParameter(KeyMaximumMass) as DoubleParameter;
                DoubleParameterLimit maxmasslimit = new DoubleParameterLimit(100, 5000, LimitType.Inclusive, LimitType.Inclusive);
                maxMass.SetLimits(maxmasslimit);
            }
            maxMass.DefaultValue = 1000.0;
            maxMass.DisplayName = Resources.PSetFormulaCalculator_MaxNeutralMass;
        }

        /// <summary>
        /// The display name and the 0 to 100 limits are applied only on creation. The default of 35
        /// is reset on every call.
        /// </summary>
        private void CreateMinimumScore(DoubleParameter minScore)
        {

            if (null == minScore)
            {

                minScore = new DoubleParameter(35, 35, DataValueType.General, DataUnit.General, DisplayPrecisionType.Decimal, 3);
                minScore.ConversionSupport = ConversionSupport.None;
                SetParameter(KeyMinimumScore, minScore);
                minScore = GetParameter(KeyMinimumScore) as DoubleParameter;
                minScore.DisplayName = Resources.PSetFormulaCalculator_MinimumScore;
                DoubleParameterLimit minimumscorelimit = new DoubleParameterLimit(0.0, 100.0, LimitType.Inclusive, LimitType.Inclusive);
                minScore.SetLimits(minimumscorelimit);
            }
            minScore.DefaultValue = 35;
        }

        /// <summary>
        /// Registers the enum parameter, then sets its display name, its TopN value and default,
        /// and the two allowed choices.
        /// </summary>
        private void CreateFormulaGenerationRules()
        {

            EnumParameter<FormulaGenerationRules> formulagenenrationparameter = new EnumParameter<FormulaGenerationRules>();
            SetParameter(KeyFormulaGenerationRules, formulagenenrationparameter);
            
            formulagenenrationparameter = GetParameter(KeyFormulaGenerationRules) as EnumParameter<FormulaGenerationRules>;
            formulagenenrationparameter.DisplayName = Resources.PSetFormulaCalculator_FormulaGenerationRules;
            formulagenenrationparameter.Value = FormulaGenerationRules.TopN;
            formulagenenrationparameter.DefaultValue = FormulaGenerationRules.TopN;
            formulagenenrationparameter.RestrictValueToChoices = true;
            formulagenenrationparameter.ValueChoices = new FormulaGenerationRules[2] { FormulaGenerationRules.TopN, FormulaGenerationRules.GeneralFormula };
        }

        /// <summary>
        /// The target formula starts as an empty string for both Value and DefaultValue.
        /// </summary>
        private void CreateTargetFormula()
        {
            StringParameter targetformula = new StringParameter();
            SetParameter(KeyTargetFormula, targetformula);
            targetformula = GetParameter(KeyTargetFormula) as StringParameter;
            targetformula.DisplayName = Resources.PSetFormulaCalculator_TargetFormula;
            targetformula.Value = string.Empty;
            targetformula.DefaultValue = string.Empty;           
        }

        /// <summary>
        /// Including the target formula in results starts off, for both Value and DefaultValue.
        /// </summary>
        private void CreateTargetFormulaInResults()
        {
            BoolParameter includeTargetResult = new BoolParameter();
            SetParameter(KeyTargetFormulaInResults, includeTargetResult);
            includeTargetResult = GetParameter(KeyTargetFormulaInResults) as BoolParameter;
            includeTargetResult.DisplayName = Resources.PSetFormulaCalculator_TargetFormulaInResults;
            includeTargetResult.Value = false;
            includeTargetResult.DefaultValue = false;
        }

        /// <summary>
        /// A null argument creates a charge state of 1 with no decimals. Limits of -100 to 100,
        /// both inclusive, are set on the new or existing parameter.
        /// </summary>
        private void CreateCharegeState(LongParameter chargeState)
        {
            if(null == chargeState)
            {
                //chargestate parameter has to be created
                chargeState = new LongParameter(1, 1,DataValueType.General,DataUnit.General, DisplayPrecisionType.Decimal, 0);
                chargeState.ConversionSupport = ConversionSupport.None;
                SetParameter(KeyChargeState, chargeState);
                chargeState = GetParameter(KeyChargeState) as LongParameter;
            }

            LongParameterLimit limit = new LongParameterLimit(-100, 100, LimitType.Inclusive, LimitType.Inclusive); 
            chargeState.SetLimits(limit);
        }

        /// <summary>
        /// Each call builds a fresh eight-entry default list, the first entry having a null
        /// modifier. Because VGetParameter calls this for every lookup of the key, the default list
        /// is rebuilt each time.
        /// </summary>
        private void CreatePositiveChargeCarriers( SpeciesDefinitionListParameter positveChargeCarrier)
        {
            ICoreList<ISpeciesDefinition> speced = new CoreList<ISpeciesDefinition>();
            ISpeciesDefinition spec = new SpeciesDefinition(1, -1, 0, null, false);
            speced.Add(spec);

            spec = new SpeciesDefinition(1, -1, 1, "H", true);
            speced.Add(spec);

            spec = new SpeciesDefinition(1, -1, 1, "Na", true);
            speced.Add(spec);

            spec = new SpeciesDefinition(1, -1, 1, "K", false);
            speced.Add(spec);

            spec = new SpeciesDefinition(1, -1, 1, "NH4", true);
            speced.Add(spec);

            spec = new SpeciesDefinition(1, -1, 1, "C2H5", false);
            speced.Add(spec);

            spec = new SpeciesDefinition(1, -1, 1, "C3H5", false);
            speced.Add(spec);

            spec = new SpeciesDefinition(1, -1, 1, "C4H9", false);
            speced.Add(spec);

            // The DefaultValue gets its own clone, so edits to the live list do not change the
            // default. An existing parameter keeps its own Value and only receives the rebuilt defaults.
            if(null == positveChargeCarrier)
            {   
                positveChargeCarrier = new SpeciesDefinitionListParameter();
                positveChargeCarrier.Value = speced;
                positveChargeCarrier.DisplayName = Resources.PSetProbableSpecies_PositiveIons;
                SetParameter(KeyPositiveChargeCarrier, positveChargeCarrier);
                positveChargeCarrier = GetParameter(KeyPositiveChargeCarrier) as SpeciesDefinitionListParameter;
            }

            positveChargeCarrier.DefaultValue = speced.Clone();            
        }

        /// <summary>
        /// Builds a fresh seven-entry default list for negative ions, the first entry having a null
        /// modifier. As with the positive list, an existing parameter keeps its value and only
        /// DefaultValue is replaced.
        /// </summary>
        private void CreateNegativeChargeCarriers( SpeciesDefinitionListParameter negativeChargeCarrier)
        {
            ICoreList<ISpeciesDefinition> speced = new CoreList<ISpeciesDefinition>();
            ISpeciesDefinition spec = new SpeciesDefinition(1, 1, 0, null, false); 
            speced.Add(spec);

            spec = new SpeciesDefinition(1, 1, -1, "H", true);
            speced.Add(spec);

            spec = new SpeciesDefinition(1, 1, 1, "Cl", false);
            speced.Add(spec);

            spec = new SpeciesDefinition(1, 1, 1, "Br", false);
            speced.Add(spec);

            spec = new SpeciesDefinition(1, 1, 1, "HCOO", true);
            speced.Add(spec);

            spec = new SpeciesDefinition(1, 1, 1, "CH3COO", true);
            speced.Add(spec);

            spec = new SpeciesDefinition(1, 1, 1, "CF3COO", false);
            speced.Add( spec);
            
            if(null == negativeChargeCarrier)
            {                
                negativeChargeCarrier = new SpeciesDefinitionListParameter();
                negativeChargeCarrier.Value = speced;
                negativeChargeCarrier.DisplayName = Resources.PSetProbableSpecies_NegativeIons;
                SetParameter(KeyNegativeChargeCarrier, negativeChargeCarrier);
                negativeChargeCarrier = GetParameter(KeyNegativeChargeCarrier) as SpeciesDefinitionListParameter;
            }
            negativeChargeCarrier.DefaultValue = speced.Clone();
            
        }

        /// <summary>
        /// With null, a new parameter is registered with value true. Either way the default is set
        /// to true and the display name reassigned.
        /// </summary>
        private void CreateGroupHits(BoolParameter   groupHits)
        {
            if(null == groupHits)
            {
                groupHits = new BoolParameter();
                SetParameter(KeyGroupHitsWithSameFormula, groupHits);
                groupHits = GetParameter(KeyGroupHitsWithSameFormula) as BoolParameter;
                groupHits.Value = true;
            }

            groupHits.DefaultValue = true;
            groupHits.DisplayName = Resources.PSetFormulaCalculator_GroupHits;
        }

        /// <summary>
        /// These keys name each stored parameter. The constructor, the creators, VGetParameter,
        /// UpdateReportableFlags, Validate and the properties all look parameters up through these
        /// fields.
        /// </summary>
        public static readonly string KeyObservedMz = "ObservedMz";
        public static readonly string KeyChargeState = "ChargeState";
        public static readonly string KeyPosChargeCarrier = "PosChargeCarrier";
        public static readonly string KeyNegChargeCarrier = "NegChargeCarrier";
        public static readonly string KeyNitrogenRule = "NitrogenRule";
        public static readonly string KeyMaximumMass = "MaximumMass";
        public static readonly string KeyMaximumMzError = "MaximumMzError";
        public static readonly string KeyMzErrorUnits = "MzErrorUnits";
        public static readonly string KeyMinimumScore = "MinimumScore";
        public static readonly string KeyElementLimits = "ElementLimits";
        public static readonly string KeyFormulaGenerationRules = "FormulaGenerationRules";
        public static readonly string KeyFilterOnScore = "FilterOnScore";
        public static readonly string KeyFilterOnMassError = "FilterOnMassError";
        public static readonly string KeyFilterOnDBE = "FilterOnDBE";
        public static readonly string KeyMinimumDBE = "MinimumDBE";
        public static readonly string KeyMaximumDBE = "MaximumDBE";
        public static readonly string KeyLimitNumberOfHits = "LimitNumberOfHits";
        public static readonly string KeyMaxHits = "MaxHits";
        public static readonly string KeyMsMassCoeffMDa = "MsMassCoeffMDa";
        public static readonly string KeyMsMassCoeffPpm = "MsMassCoeffPpm";
        public static readonly string KeyMsMsMassCoeffMDa = "MsMsMassCoeffMDa";
        public static readonly string KeyMsMsMassCoeffPpm = "MsMsMassCoeffPpm";
        public static readonly string KeyMsAbundancePct = "MsAbundancePct";
        public static readonly string KeyTargetFormula = "TargetFormula";
        public static readonly string KeyTargetFormulaInResults = "TargetFormulaInResults";
        public static readonly string KeyGroupHitsWithSameFormula = "GroupHitsWithSameFormula ";
        public static readonly string KeyPositiveChargeCarrier = "PositiveChargeCarrier";
        public static readonly string KeyNegativeChargeCarrier = "NegativeChargeCarrier";

        private readonly int m_version;
    }
}
