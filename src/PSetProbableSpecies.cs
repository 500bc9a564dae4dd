namespace Agilent.MassSpectrometry.DataAnalysis
{

    using System;

    [Serializable]
    public abstract class PSetProbableSpecies : ParameterSet, IPSetProbableSpecies
    {
        /// <summary>
        /// Polarity is exposed read-only, so only derived classes can set it; the base constructor
        /// leaves it at the enum default.
        /// </summary>
        protected IonPolarity m_IonPolarity;

        /// <summary>
        /// Constructor for the PSetProbableSpecies class
        /// </summary>
        public PSetProbableSpecies()
        {
        }

        /// <summary>
        /// Copy constructor for the PSetProbableSpecies class
        /// </summary>
        /// <param name="source">PSetProbableSpecies object</param>
        public PSetProbableSpecies( PSetProbableSpecies source )
            : base( source )
        {
        }

        #region Public Properties

        /// <summary>
        /// Gets/Sets the ISpeciesDefinitionListParameter 'ChargeCarriers' property
        /// </summary>
        public ICoreList<ISpeciesDefinition> ChargeCarriers
        {
            get
            {
                // The base constructor adds no parameters, so a derived class must register every
                // key used here or these accessors throw NullReferenceException.
                ISpeciesDefinitionListParameter chargeCarriers = this[KeyChargeCarriers] as ISpeciesDefinitionListParameter;

                return chargeCarriers.Value;
            }

            set
            {
                ISpeciesDefinitionListParameter chargeCarriers = this[KeyChargeCarriers] as ISpeciesDefinitionListParameter;
                chargeCarriers.Value = value;
            }
        }

        /// <summary>
        /// Gets/Sets the ISpeciesDefinitionListParameter 'NeutralLosses' property
        /// </summary>
        public ICoreList<ISpeciesDefinition> NeutralLosses
        {
            get
            {
                ISpeciesDefinitionListParameter neutralLosses = this[KeyNeutralLosses] as ISpeciesDefinitionListParameter;

                return neutralLosses.Value;
            }

            set
            {
                ISpeciesDefinitionListParameter neutralLosses = this[KeyNeutralLosses] as ISpeciesDefinitionListParameter;
                neutralLosses.Value = value;
            }
        }

        /// <summary>
        /// Gets/Sets the IRangeParameter 'ChargeStateRange' property
        /// </summary>
        public IRange ChargeStateRange
        {
            get
            {
                IRangeParameter chargeStateRange = this[KeyChargeStateRange] as IRangeParameter;

                return chargeStateRange.Value;
            }

            set
            {
                IRangeParameter chargeStateRange = this[KeyChargeStateRange] as IRangeParameter;
                chargeStateRange.Value = value;
            }
        }

        /// <summary>
        /// Gets/Sets whether to include dimers or not.
        /// </summary>
        public bool IncludeDimers
        {
            get
            {
                // The entry must be the concrete BoolParameter; any other IBoolParameter under
                // this key casts to null and the access throws.
                IBoolParameter parameter = this[KeyDimers] as BoolParameter;
                return parameter.Value;
            }

            set
            {
                IBoolParameter parameter = this[KeyDimers] as BoolParameter;
                parameter.Value = value;
            }
        }

        /// <summary>
        /// Gets/Sets whether to include trimers or not.
        /// </summary>
        public bool IncludeTrimers
        {
            get
            {
                IBoolParameter parameter = this[KeyTrimers] as BoolParameter;
                return parameter.Value;
            }

            set
            {
                IBoolParameter parameter = this[KeyTrimers] as BoolParameter;
                parameter.Value = value;
            }
        }


        /// <summary>
        /// Gets the ion polarity in PSetProbableSpecies.
        /// </summary>
        public IonPolarity IonPolarity
        {
            get
            {
                return m_IonPolarity;
            }
        }

        #endregion

        /// <summary>
        /// Returns an identical copy of this instance of the parameter set.
        /// </summary>
        /// <returns>A clone of this instance.</returns>
        public IPSetProbableSpecies Clone()
        {
            return this.MakeClone() as IPSetProbableSpecies;
        }

        /// <summary>
        /// Compares itself with the other parameter set.  Returns true if that parameter set
        /// is of the same type as this parameter set and the parameters of this parameter set
        /// are the same as the parameters of the other parameter set.
        /// </summary>
        /// <param name="other">The other  parameter set.</param>
        /// <returns>True/False depending on whether the parameter sets are the same.</returns>
        public bool Equals(IPSetProbableSpecies other)
        {
            return base.Equals(other);
        }

        /// <summary>
        /// Key for the charge carrier list.
        /// </summary>
        public static readonly string KeyChargeCarriers = "ChargeCarriers";

        /// <summary>
        /// Key for the neutral loss list.
        /// </summary>
        public static readonly string KeyNeutralLosses = "NeutralLosses";

        /// <summary>
        /// Key for the charge state range.
        /// </summary>
        public static readonly string KeyChargeStateRange = "ChargeStateRange";

        /// <summary>
        /// Key for whether dimers should be included or not.
        /// </summary>
        public static readonly string KeyDimers = "Dimers";

        /// <summary>
        /// Key for whether trimers should be included or not.
        /// </summary>
        public static readonly string KeyTrimers = "Trimers";
    }
}
