/*
 * Holds four on/off MRM options as a keyed parameter set: extract chromatogram, extract spectrum,
 * group transitions by compound name, and use peak area for the abundant peak. The constructor
 * registers each one as a BoolParameter whose default and value are true. The typed properties
 * read and write them through the set's indexer using the static keys. Cloning goes through
 * MakeClone into the copy constructor, which lets the base copy the parameters and then applies
 * the reportable flags again.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;
using Agilent.MassSpectrometry.DataAnalysis;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Concrete implementation of the PSetMRMSettings parameters. 
    /// </summary>
    [Serializable]
    public class PSetMRMSettings : ParameterSet, IPSetMRMSettings
    {
        #region Fields

        private readonly int m_version;

        #endregion
        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public PSetMRMSettings()
            : base()
        {
            // ExtractMRMChromatogram
            BoolParameter boolParam;
            // Each option is set up in the same steps: register a new parameter under its key,
            // read it back from the set, then set the default, value and display name on the
            // instance the set holds under that key.
            boolParam = new BoolParameter();
            SetParameter( KeyExtractMRMChromatogram, boolParam );
            boolParam = GetParameter( KeyExtractMRMChromatogram ) as BoolParameter;
            boolParam.DefaultValue = true;
            boolParam.Value = true;
            boolParam.DisplayName = Resources.PSetMRMSettings_ExtractMRMChromatogram;

            // ExtractMRMSpectrum
            boolParam = new BoolParameter();
            SetParameter( KeyExtractMRMSpectrum, boolParam );
            boolParam = GetParameter( KeyExtractMRMSpectrum ) as BoolParameter;
            boolParam.DefaultValue = true;
            boolParam.Value = true;
            boolParam.DisplayName = Resources.PSetMRMSettings_ExtractMRMSpectrum;

            // GroupTransitionsByCompoundName
            boolParam = new BoolParameter();
            SetParameter( KeyGroupTransitionsByCompoundName, boolParam );
            boolParam = GetParameter( KeyGroupTransitionsByCompoundName ) as BoolParameter;
            boolParam.DefaultValue = true;
            boolParam.Value = true;
            boolParam.DisplayName = Resources.PSetMRMSettings_GroupTransitionsByCompoundName;

            // UsePeakAreaForAbundantPeak
            boolParam = new BoolParameter();
            SetParameter( KeyUsePeakAreaForAbundantPeak, boolParam );
            boolParam = GetParameter( KeyUsePeakAreaForAbundantPeak ) as BoolParameter;
            boolParam.DefaultValue = true;
            boolParam.Value = true;
            boolParam.DisplayName = Resources.PSetMRMSettings_UsePeakAreaForAbundantPeak;

            // Runs only after all four parameters are registered, because it looks up entries by
            // key through the indexer.
            UpdateReportableFlags();
        }

        /// <summary>
        /// Constructory
        /// </summary>
        public PSetMRMSettings( PSetMRMSettings source )
            : base( source )
        {
            // The base copy constructor brings the parameters over, and the reportable flags are
            // then set again on the copy.
            UpdateReportableFlags();
        }

        #endregion
        #region Methods

        #region Public Methods

        /// <summary>
        /// extract MRM chromatogram
        /// </summary>
        public bool ExtractMRMChromatogram
        {
            get
            {
                // Nothing is cached in this class: each access looks up the stored parameter by
                // key, and the cast to IBoolParameter yields null if a parameter of another type
                // were stored under that key.
                IBoolParameter p = this[KeyExtractMRMChromatogram] as IBoolParameter;
                return p.Value;
            }
            set
            {
                IBoolParameter p = this[KeyExtractMRMChromatogram] as IBoolParameter;
                p.Value = value;
            }
        }

        /// <summary>
        /// extract MRM spectrum
        /// </summary>
        public bool ExtractMRMSpectrum
        {
            get
            {
                IBoolParameter p = this[KeyExtractMRMSpectrum] as IBoolParameter;
                return p.Value;
            }
            set
            {
                IBoolParameter p = this[KeyExtractMRMSpectrum] as IBoolParameter;
                p.Value = value;
            }
        }

        /// <summary>
        /// group transitions by compound name
        /// </summary>
        public bool GroupTransitionsByCompoundName
        {
            get
            {
                IBoolParameter p = this[KeyGroupTransitionsByCompoundName] as IBoolParameter;
                return p.Value;
            }
            set
            {
                IBoolParameter p = this[KeyGroupTransitionsByCompoundName] as IBoolParameter;
                p.Value = value;
            }
        }

        /// <summary>
        /// use peak area for abundant peak
        /// </summary>
        public bool UsePeakAreaForAbundantPeak
        {
            get
            {
                IBoolParameter p = this[KeyUsePeakAreaForAbundantPeak] as IBoolParameter;
                return p.Value;
            }
            set
            {
                IBoolParameter p = this[KeyUsePeakAreaForAbundantPeak] as IBoolParameter;
                p.Value = value;
            }
        }

        #endregion
        #region ParameterSet implementation

        /// <summary>
        /// Performs a deep copy of this instance.
        /// </summary>
        /// <returns>A clone of this instance.</returns>
        protected override IParameter MakeClone()
        {
            // Both MakeClone and Clone end here, so the copy holds whatever values the source has
            // at the moment of the call.
            return new PSetMRMSettings( this );
        }

        /// <summary>
        /// Validates the parameters
        /// </summary>
        public override bool Validate()
        {
            // The lock on the instance keeps two Validate calls on the same set from interleaving
            // their writes to IsValid, and this set adds no checks of its own beyond the base
            // result.
            lock ( this )
            {
                bool tIsValid = base.Validate();

                IsValid = tIsValid;

                return tIsValid;
            }
        }

        private void UpdateReportableFlags()
        {
            // Only these two of the four options are flagged here, in the constructor and in the
            // copy constructor alike.
            this[KeyExtractMRMChromatogram].IsReportable = true;
            this[KeyExtractMRMSpectrum].IsReportable = true;
        }

        #endregion
        #region PSetMRMSettings implementation

        /// <summary>
        /// Clone
        /// </summary>
        /// <returns>A new object of this type which has a deep equal to this instance</returns>
        public IPSetMRMSettings Clone()
        {
            // MakeClone returns a PSetMRMSettings, which implements IPSetMRMSettings, so this cast
            // gives back the new copy.
            return MakeClone() as IPSetMRMSettings;
        }

        /// <summary>
        /// Equals
        /// </summary>
        /// <param name="other"> The object to test for equality</param>
        /// <returns>True if the other object equals this.</returns>
        public bool Equals( IPSetMRMSettings other )
        {
            // The comparison is left to the IParameterSet overload, and a null argument is passed
            // on as null.
            return Equals( other as IParameterSet );
        }

        #endregion

        #endregion
        #region Fields
        /// <summary>ExtractMRMChromatogram</summary>
        public static readonly string KeyExtractMRMChromatogram = "ExtractMRMChromatogram";
        /// <summary>ExtractMRMSpectrum</summary>
        public static readonly string KeyExtractMRMSpectrum = "ExtractMRMSpectrum";
        /// <summary>GroupTransitionsByCompoundName</summary>
        public static readonly string KeyGroupTransitionsByCompoundName = "GroupTransitionsByCompoundName";
        /// <summary>UsePeakAreaForAbundantPeak</summary>
        public static readonly string KeyUsePeakAreaForAbundantPeak = "UsePeakAreaForAbundantPeak";
        #endregion
    }
}
