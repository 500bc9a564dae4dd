using System;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Parameter set class for Algorithm to be used for Batch extractor.
    /// </summary>
    [Serializable]
    public class PSetBatchExtSelectAlgorithmType : ParameterSet, IPSetBatchExtSelectAlgorithmType
    {
        /// <summary>
        /// Represents the version of this class. 
        /// </summary>
        private readonly int m_version;

        /// <summary>
        /// The key for selecting the algorithm.
        /// </summary>
        public static readonly string KeyBatchExtSelectAlgorithmType = "SelectAlgorithmType";

        /// <summary>
        /// Constructor for PSetBatchExtSelectAlgorithmType.
        /// </summary>
        public PSetBatchExtSelectAlgorithmType()
            : base()
        {
            EnumParameter<BatchExtAlgorithmType> selectedalgorithm = new EnumParameter<BatchExtAlgorithmType>();
            this.SetParameter(KeyBatchExtSelectAlgorithmType, selectedalgorithm);

            // The entry is fetched back by key after registration, so the defaults are applied to
            // the instance the set holds.
            selectedalgorithm = this[KeyBatchExtSelectAlgorithmType] as EnumParameter<BatchExtAlgorithmType>;
            // The default is set before the value, and both are CompoundID, so a fresh set starts
            // at its default.
            selectedalgorithm.DefaultValue = BatchExtAlgorithmType.CompoundID;
            selectedalgorithm.Value = BatchExtAlgorithmType.CompoundID;
            selectedalgorithm.DisplayName = Resources.PSetBatchExtSelectAlgorithmType_SelectedAlgorithm;
        }

        /// <summary>
        /// Copy Constructor for PSetBatchExtSelectAlgorithmType.
        /// </summary>
        /// <param name="source">The source object for the copy constructor.</param>
        public PSetBatchExtSelectAlgorithmType(PSetBatchExtSelectAlgorithmType source)
            : base(source)
        {
        }

        /// <summary>
        /// Gets or sets the selected algorithm.
        /// </summary>
        public BatchExtAlgorithmType SelectedAlgorithm
        {
            get
            {
                EnumParameter<BatchExtAlgorithmType> param = this[KeyBatchExtSelectAlgorithmType] as EnumParameter<BatchExtAlgorithmType>;
                return param.Value;
            }

            set
            {
                EnumParameter<BatchExtAlgorithmType> param = this[KeyBatchExtSelectAlgorithmType] as EnumParameter<BatchExtAlgorithmType>;
                param.Value = value;
            }
        }

        /// <summary>
        /// This virtual method Makes the clone of this PSetBatchExtSelectAlgorithmType.
        /// </summary>
        /// <returns>IParameter.A IParameter object of the cloned algorithm selection.</returns>
        protected override IParameter MakeClone()
        {
            return new PSetBatchExtSelectAlgorithmType(this);
        }

        /// <summary>
        /// This method validates the algorithm selection.
        /// </summary>
        /// <returns>True if the algorithm selection is valid, otherwise returns false.</returns>
        public override bool Validate()
        {
            // This class adds no rules of its own; validation is only the base set check of its
            // entries.
            return base.Validate();
        }

        /// <summary>
        /// This method checks if the current object is equal to the input object.
        /// </summary>
        /// <param name="other">An object to compare.</param>
        /// <returns>true if the objects are equal; otherwise false.</returns>
        public bool Equals(IPSetBatchExtSelectAlgorithmType other)
        {
            return base.Equals(other);
        }

        /// <summary>
        /// The cloned object that was created.
        /// </summary>
        /// <returns>A deep copy of current instance.</returns>
        public IPSetBatchExtSelectAlgorithmType Clone()
        {
            return MakeClone() as IPSetBatchExtSelectAlgorithmType;
        }
    }
}
