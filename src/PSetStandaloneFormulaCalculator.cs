namespace Agilent.MassSpectrometry.DataAnalysis
{
    using System;

    /// <summary>
    /// PSetStandaloneFormulaCalculator is a class to hold the parameters to be used by the formula calculator.
    /// </summary>
    [Serializable]
    public class PSetStandaloneFormulaCalculator : ParameterSet, IPSetStandaloneFormulaCalculator
    {
        /// <summary>
        /// Holds the key for the IPSetIdentityScoring parameter.
        /// </summary>
        public static readonly string KeyIdentityScoring = "IdentityScoring";

        /// <summary>
        /// Holds the key for the IPSetFormulCalculator parameter.
        /// </summary>
        public static readonly string KeyFormulaCalculator = "FormulaCalculator";

        private int m_version;

        /// <summary>
        /// Creates an instance of the PSetStandaloneFormulaCalculator class.
        /// </summary>
        public PSetStandaloneFormulaCalculator()
        {
            // The identity scoring set is created eagerly here, while the formula calculator set
            // below is also created eagerly for new instances but lazily for copies that lack it.
            PSetIdentityScoring pSet = new PSetIdentityScoring();
            this.SetParameter(KeyIdentityScoring, pSet);

            // Passing null makes CreateFormulaCalculator build and store a fresh formula
            // calculator set with the default element limits and observed m/z.
            this.CreateFormulaCalculator(null);
        }

        /// <summary>
        /// Creates an instance of the PSetStandaloneFormulaCalculator class.
        /// </summary>
        /// <param name="source">IPSetStandaloneFormulaCalculator object</param>
        [CLSCompliant(false)]
        public PSetStandaloneFormulaCalculator(IPSetStandaloneFormulaCalculator source)
            : base(source)
        {
        }

        #region Public Methods

        /// <summary>
        /// Gets or sets the PSetFormulaCalculator object.
        /// </summary>
        [CLSCompliant(false)]
        public IPSetFormulaCalculator PSetFormulaCalculator
        {
            get
            {
                return this[KeyFormulaCalculator] as IPSetFormulaCalculator;
            }

            set
            {
                // The setter accepts only the concrete PSetFormulaCalculator type; any other
                // implementation of the interface, or null, throws InvalidCastException before
                // validation runs.
                PSetFormulaCalculator local = value as PSetFormulaCalculator;
                if (local == null)
                {
                    throw new InvalidCastException("Wrong type of Pset formula calculator.");
                }

                // Validation runs before storing, so an invalid set never replaces the one already
                // held under the key.
                if (!local.Validate())
                {
                    throw new ArgumentException("Invalid PSet for setting formula calculator.");
                }

                this.SetParameter(KeyFormulaCalculator, value);
            }
        }

        /// <summary>
        /// Gets or sets the PSetIdentityScoring object.
        /// </summary>
        public IPSetIdentityScoring PSetIdentityScoring
        {
            get
            {
                return this[KeyIdentityScoring] as IPSetIdentityScoring;
            }

            set
            {
                // Same rule as the formula calculator setter: null or a foreign implementation
                // throws, and an invalid set is rejected before it is stored.
                PSetIdentityScoring local = value as PSetIdentityScoring;
                if (local == null)
                {
                    throw new InvalidCastException("Wrong type of Pset identity scoring.");
                }

                if (!local.Validate())
                {
                    throw new ArgumentException("Invalid PSet for setting identity scoring.");
                }

                this.SetParameter(KeyIdentityScoring, value);
            }
        }

        /// <summary>
        /// Returns an identical copy of this instance of the parameter set.
        /// </summary>
        /// <returns>A clone of this instance.</returns>
        [CLSCompliant(false)]
        public IPSetStandaloneFormulaCalculator Clone()
        {
            return MakeClone() as IPSetStandaloneFormulaCalculator;
        }

        /// <summary>
        /// Compares itself with the other parameter set.  Returns true if that parameter set
        /// is of the same type as this parameter set and the parameters of this parameter set
        /// are the same as the parameters of the other parameter set.
        /// </summary>
        /// <param name="other">The other  parameter set.</param>
        /// <returns>True/False depending on whether the parameter sets are the same.</returns>
        [CLSCompliant(false)]
        public bool Equals(IPSetStandaloneFormulaCalculator other)
        {
            return base.Equals(other);
        }

        /// <summary>
        /// Creates an identical copy of this object.
        /// </summary>
        /// <returns>IParameter object</returns>
        protected override IParameter MakeClone()
        {
            return new PSetStandaloneFormulaCalculator(this);
        }

        /// <summary>
        /// Determines whether all the Parameters stored in the ParameterSet have valid values. 
        /// </summary>
        /// <returns>True if all the Parameters stored in the ParameterSet have
        /// valid values, false otherwise.</returns>
        public override bool Validate()
        {
            lock (this)
            {
                // IsValid is refreshed on every call, so it reflects the last validation rather
                // than the state at construction.
                bool flag = base.Validate();

                this.IsValid = flag;

                return flag;
            }
        }

        /// <summary>
        /// Gets the associated parameter specified by the given key.
        /// </summary>
        /// <param name="key">The specified key.</param>
        /// <returns>If found, an IParameter corresponding to the specified key.</returns>
        protected override IParameter VGetParameter(string key)
        {
            // If this key was specified but missing create a new PSetFormulaCalculator parameter.
            // This is to ensure that we only create and add when needed (version 1.6)
            if (key == KeyFormulaCalculator)
            {
                // A set copied or read without the formula calculator entry gets one created on
                // first access, so the getter below never returns null for a missing key.
                if (!this.ContainsKey(key))
                {
                    // The element is missing, add it but do not store on disk here.
                    this.CreateFormulaCalculator(null);
                }
                else
                {
                    // When the entry exists it is passed through unchanged;
                    // CreateFormulaCalculator does nothing for a non-null argument, so stored
                    // values are not overwritten.
                    PSetFormulaCalculator pSetFormulaCalculator = this.GetParameter(KeyFormulaCalculator) as PSetFormulaCalculator;
                    this.CreateFormulaCalculator(pSetFormulaCalculator);
                }
            }

            // Now we are sure the element exists
            return base.VGetParameter(key);
        }

        #endregion  // Public Methods

        #region Private Methods

        /// <summary>
        /// Creates an instance of the PSetFormulaCalculator class if a PSetFormulaCalculator does not exist.
        /// </summary>
        /// <param name="pSetFormulaCalculator">PSet formula calculator object</param>
        private void CreateFormulaCalculator(PSetFormulaCalculator pSetFormulaCalculator)
        {
            ICoreList<IElementLimit> defaultElementLimitList = null;

            // PSetFormulaCalculator is missing or was stored in old format
            if (pSetFormulaCalculator == null)
            {
                // The new set is stored first and then read back through GetParameter, so later
                // edits apply to the instance actually held under the key.
                pSetFormulaCalculator = new PSetFormulaCalculator();
                this.SetParameter(KeyFormulaCalculator, pSetFormulaCalculator);

                pSetFormulaCalculator = this.GetParameter(KeyFormulaCalculator) as PSetFormulaCalculator;
                defaultElementLimitList = pSetFormulaCalculator.ElementLimits;

                // Add [13C] to ElementLimitList
                IElementLimit elementLimit = new ElementLimit("[13C]", 0, 1);
                // The [13C] limit of 0 to 1 is added to the default list before that list is
                // assigned as both Value and DefaultValue, so resetting to default keeps it.
                defaultElementLimitList.Add(elementLimit);

                // Set ElementLimits
                (pSetFormulaCalculator[Agilent.MassSpectrometry.DataAnalysis.PSetFormulaCalculator.KeyElementLimits] as ElementLimitListParameter).Value = defaultElementLimitList;

                // Set ObservedMz: 286.0239 for beta-carotene, default value
                (pSetFormulaCalculator[Agilent.MassSpectrometry.DataAnalysis.PSetFormulaCalculator.KeyObservedMz] as IDoubleParameter).Value = 286.0239;
                (pSetFormulaCalculator[Agilent.MassSpectrometry.DataAnalysis.PSetFormulaCalculator.KeyObservedMz] as IDoubleParameter).DefaultValue = 286.0239;

                // Set the default value of the element limits as well
                (pSetFormulaCalculator[Agilent.MassSpectrometry.DataAnalysis.PSetFormulaCalculator.KeyElementLimits] as ElementLimitListParameter).DefaultValue = defaultElementLimitList.Clone();
            }
        }

        #endregion
    }
}
