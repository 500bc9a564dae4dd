using System;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;


namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The parameter set for Manual Spectrum Extraction features
    /// </summary>
    [Serializable]
    public class PSetManualSpectrumExtraction : ParameterSet, IPSetManualSpectrumExtraction
    {
        /// <summary>
        /// The key for the MsBackgroundSource parameter.
        /// </summary>
        public static readonly string KeyMsBackgroundSource = "MsBackgroundSource";

        /// <summary>
        /// Versioning for the parameter set.
        /// </summary>
        private readonly int m_version;

        /// <summary>
        /// The default constructor-initialize all parameters to their defaults.
        /// </summary>
        public PSetManualSpectrumExtraction()
        {
            EnumParameter<BackgroundSourceType> msBackgroundSource = new EnumParameter<BackgroundSourceType>();
            SetParameter(KeyMsBackgroundSource, msBackgroundSource);
            // Configure the instance the set holds, as returned by GetParameter, rather than the
            // local object that was passed in.
            msBackgroundSource = GetParameter(KeyMsBackgroundSource) as EnumParameter<BackgroundSourceType>;
            msBackgroundSource.DisplayName = Resources.PSetPeakSpectrumExtraction_MSBackgroundSource;
            msBackgroundSource.ValueChoices = new[] { BackgroundSourceType.Adjacent, BackgroundSourceType.Accumulation };

            // Value is assigned before RestrictValueToChoices is turned on. Adjacent is in the
            // choice list either way, and it is also the value that SetToDefault restores.
            msBackgroundSource.Value = BackgroundSourceType.Adjacent;
            msBackgroundSource.DefaultValue = BackgroundSourceType.Adjacent;
            msBackgroundSource.RestrictValueToChoices = true;
            // This runs last, after the background-source parameter is fully set up.
            InitializeForAppFeatureConfiguration();
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="source">the parameter set to copy </param>
        public PSetManualSpectrumExtraction(PSetManualSpectrumExtraction source)
            : base(source)
        {
        }


        /// <summary>
        /// MakeClone method
        /// </summary>
        /// <returns></returns>
        protected override IParameter MakeClone()
        {
            // The copy constructor adds nothing of its own, so the copy holds whatever the base
            // copy constructor carries over.
            return new PSetManualSpectrumExtraction(this);
        }


        /// <summary>
        /// Validate the parameter sets.  <see cref="ParameterSet.Validate"/>
        /// </summary>
        /// <returns></returns>
        public override bool Validate()
        {
            // Locking on this instance keeps validation from overlapping with any other code that
            // locks the same set.
            lock (this)
            {
                var result = base.Validate();
                return result;
            }
        }
        #region IPSetManualSpectrumExtraction Members

        /// <summary>
        /// clone method
        /// </summary>
        /// <returns></returns>
        public IPSetManualSpectrumExtraction Clone()
        {
            // The result is non-null as long as MakeClone returns a PSetManualSpectrumExtraction.
            return MakeClone() as IPSetManualSpectrumExtraction;
        }

        /// <summary>
        /// Equals method
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public bool Equals(IPSetManualSpectrumExtraction other)
        {
            // Comparison is by the set's parameters through the IParameterSet overload, not by
            // reference.
            return Equals((IParameterSet)other);
        }


        /// <summary>
        /// Set all parameters in this set to their defaults.
        /// </summary>
        public void SetToDefault()
        {
            base.SetToDefault();
        }

        /// <summary>
        /// Set the value choices for the MS background source.
        /// </summary>
        private void SetMsBackGroundSources()
        {
            EnumParameter<BackgroundSourceType> param = this[KeyMsBackgroundSource] as EnumParameter<BackgroundSourceType>;
            param.RestrictValueToChoices = true;
            param.ValueChoices = new BackgroundSourceType[] { BackgroundSourceType.Adjacent, BackgroundSourceType.Accumulation };
        }


        /// <summary>
        /// Gets or sets the the background source for MS.
        /// </summary>
        public BackgroundSourceType MsBackgroundSource
        {
            get
            {
                // If the key is missing or holds another type, the cast gives null and reading
                // Value throws.
                var param = this[KeyMsBackgroundSource] as IEnumParameter<BackgroundSourceType>;
                BackgroundSourceType value = param.Value;

                return value;
            }

            set
            {
                var param = this[KeyMsBackgroundSource] as IEnumParameter<BackgroundSourceType>;
                BackgroundSourceType oldValue = param.Value;
                param.Value = value;
                // The choice list and restriction are applied again after every assignment.
                SetMsBackGroundSources();

                // Listeners are notified on every set, even when the new value equals the old one.
                FireParameterChangedEvent(new ParameterChangedEventArgs(KeyMsBackgroundSource));
            }

        }


        #endregion

    }
}
