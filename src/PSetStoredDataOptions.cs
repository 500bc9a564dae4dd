namespace Agilent.MassSpectrometry.DataAnalysis
{
    using System;

    [Serializable]
	public class PSetStoredDataOptions : ParameterSet, IPSetStoredDataOptions
    {
        public static readonly string KeyExtractionMode = "ExtractionMode";
        public static readonly string KeyChromExtractionMode = "ChromExtractionMode";

        private readonly int m_version;

        public PSetStoredDataOptions()
        {
            CreateSpecExtractionMode( null );
            CreateChromExtractionMode( null );
        }

        public PSetStoredDataOptions( PSetStoredDataOptions source ) : base( source )
        {
        }

        /// <summary>
        /// Chromatogram mode defaults to ProfileAndPeak; a non-null argument keeps its stored value
        /// and only has its display name refreshed.
        /// </summary>
        private void CreateChromExtractionMode( EnumParameter<DesiredMSStorageType> chromExtractionMode )
        {
            /// Chromatogram extraction mode is missing or was stored in old format
            if ( chromExtractionMode == null )
            {
                // The parameter is stored before the value is set, and then read back from the
                // set, so Value and DefaultValue land on the stored instance.
                chromExtractionMode = new EnumParameter<DesiredMSStorageType>();
                this.SetParameter( KeyChromExtractionMode, chromExtractionMode );

                chromExtractionMode = GetParameter( KeyChromExtractionMode ) as EnumParameter<DesiredMSStorageType>;
                chromExtractionMode.Value = DesiredMSStorageType.ProfileAndPeak;
                chromExtractionMode.DefaultValue = chromExtractionMode.Value;
            }
            // The display name is assigned on both paths, so a value read from storage still shows
            // the current resource text.
            chromExtractionMode.DisplayName = Resources.ChromExtractionMode;
        }

        /// <summary>
        /// Spectrum mode defaults to PeakOnly when AppFeatureConfig.IsBioconfirm() is true and to
        /// ProfileAndPeak otherwise; DefaultValue copies whichever was chosen.
        /// </summary>
        private void CreateSpecExtractionMode( EnumParameter<DesiredMSStorageType> extractionMode )
        {
            /// Spectrum extraction mode is missing or was stored in old format
            if ( extractionMode == null )
            {
                extractionMode = new EnumParameter<DesiredMSStorageType>();
                this.SetParameter( KeyExtractionMode, extractionMode );

                extractionMode = GetParameter( KeyExtractionMode ) as EnumParameter<DesiredMSStorageType>;
                extractionMode.Value = AppFeatureConfig.IsBioconfirm() ? DesiredMSStorageType.PeakOnly : DesiredMSStorageType.ProfileAndPeak;
                extractionMode.DefaultValue = extractionMode.Value;
            }
            extractionMode.DisplayName = Resources.ExtractionMode;
        }

        protected override IParameter MakeClone()
        {
            return new PSetStoredDataOptions( this );
        }

        /// <summary>
        /// Determines whether all the Parameters stored in the ParameterSet have valid values. 
        /// </summary>
        /// <returns>True if all the Parameters stored in the ParameterSet have
        /// valid values, false otherwise.</returns>
        public override bool Validate()
        {
            lock ( this )
            {
                bool valid = base.Validate();

                IsValid = valid;

                return valid;
            }
        }

        /// <summary>
        /// Gets the associated parameter specified by the given key.
        /// </summary>
        /// <param name="key">The specified key.</param>
        /// <returns>If found, an IParameter corresponding to the specified key.</returns>
        protected override IParameter VGetParameter( string key )
        {
            /// If this key was specified but missing create a new extraction mode parameter.
            /// This is to ensure that we only create and add when needed
            if ( key == KeyChromExtractionMode )
            {
                // A missing entry is created with defaults on first access, so the ExtractionMode
                // and ChromExtractionMode getters do not hit a null parameter.
                if ( !this.ContainsKey( key ) )
                {
                    /// The element is missing, add it but do not store on disk here.
                    this.CreateChromExtractionMode( null );
                }
                else
                {
                    // An existing entry is only relabelled; its stored value is kept.
                    EnumParameter<DesiredMSStorageType> pSetFormulaCalculator = this.GetParameter( key ) as EnumParameter<DesiredMSStorageType>;
                    this.CreateChromExtractionMode( pSetFormulaCalculator );
                }
            }

            // Each key is checked separately, so a request for either extraction mode creates only
            // that entry.
            if ( key == KeyExtractionMode )
            {
                if ( !this.ContainsKey( key ) )
                {
                    /// The element is missing, add it but do not store on disk here.
                    this.CreateSpecExtractionMode( null );
                }
                else
                {
                    EnumParameter<DesiredMSStorageType> pSetFormulaCalculator = this.GetParameter( key ) as EnumParameter<DesiredMSStorageType>;
                    this.CreateSpecExtractionMode( pSetFormulaCalculator );
                }
            }

            /// Now we are sure the element exists
            return base.VGetParameter( key );
        }
		/// <summary>
		/// Returns an identical copy of this instance of the parameter set.
		/// </summary>
		/// <returns>A clone of this instance.</returns>
		public IPSetStoredDataOptions Clone()
		{
			return this.MakeClone() as IPSetStoredDataOptions;
		}

		/// <summary>
		/// Compares itself with the other parameter set.  Returns true if that parameter set
		/// is of the same type as this parameter set and the parameters of this parameter set
		/// are the same as the parameters of the other parameter set.
		/// </summary>
		/// <param name="other">The other  parameter set.</param>
		/// <returns>True/False depending on whether the parameter sets are the same.</returns>
		public bool Equals( IPSetStoredDataOptions other )
		{
			return base.Equals( other );
		}

		#region Get/Set Methods

        /// <summary>
        /// Gets and sets the parameter corresponding to what MS data-types will be stored in a given PAR/PAS file.
        /// </summary>
        public DesiredMSStorageType ExtractionMode
        {
            get
            {
                // The cast result is used without a null check; an entry of another type under
                // this key throws NullReferenceException.
                EnumParameter<DesiredMSStorageType> extractionModeEnumValue = this[KeyExtractionMode] as EnumParameter<DesiredMSStorageType>;
                return extractionModeEnumValue.Value;
            }
            set
            {
                EnumParameter<DesiredMSStorageType> extractionModeEnumValue = this[KeyExtractionMode] as EnumParameter<DesiredMSStorageType>;
                extractionModeEnumValue.Value = value;
            }
        }

        /// <summary>
        /// Gets and sets the parameter corresponding to what MS data-types will be stored in a given PAR/PAS file.
        /// </summary>
        public DesiredMSStorageType ChromExtractionMode
        {
            get
            {
                EnumParameter<DesiredMSStorageType> extractionModeEnumValue = this[KeyChromExtractionMode] as EnumParameter<DesiredMSStorageType>;
                return extractionModeEnumValue.Value;
            }
            set
            {
                EnumParameter<DesiredMSStorageType> extractionModeEnumValue = this[KeyChromExtractionMode] as EnumParameter<DesiredMSStorageType>;
                extractionModeEnumValue.Value = value;
            }
        }

		#endregion // Get/Set Methods
    }
}
