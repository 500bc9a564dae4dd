namespace Agilent.MassSpectrometry.DataAnalysis
{
    using System;
    using System.Diagnostics.CodeAnalysis;


    /// <summary>
    /// The parameter set of analysis report settings.
    /// </summary>
    [Serializable]
    public class PSetAnalysisReportSettings : ParameterSet, IPSetAnalysisReportSettings
    {
        #region Constants
        /// <summary>
        /// Key for the parameter ShowUserChromatograms.
        /// </summary>
        public static readonly string KeyShowUserChromatograms = "ShowUserChromatograms";

        /// <summary>
        /// Key for the parameter ShowCpdChromatograms.
        /// </summary>
        public static readonly string KeyShowCpdChromatograms = "ShowCpdChromatograms";

        /// <summary>
        /// Key for the parameter ShowUserSpectra.
        /// </summary>
        public static readonly string KeyShowUserSpectra = "ShowUserSpectra";

        /// <summary>
        /// Key for the parameter ShowLibrarySpectrum.
        /// </summary>
        public static readonly string KeyShowLibrarySpectrum = "ShowLibrarySpectrum";

        /// <summary>
        /// Key for the parameter ShowDifferenceSpectrum.
        /// </summary>
        public static readonly string KeyShowDifferenceSpectrum = "ShowDifferenceSpectrum";

        /// <summary>
        /// Key for the parameter ShowCpdSpectra.
        /// </summary>
        public static readonly string KeyShowCpdSpectra = "ShowCpdSpectra";

        /// <summary>
        /// Key for the parameter ShowChromPeakTables.
        /// </summary>
        public static readonly string KeyShowChromPeakTables = "ShowChromPeakTables";

        /// <summary>
        /// Key for the parameter ShowCpdChromPeakTables.
        /// </summary>
        public static readonly string KeyShowCpdChromPeakTables = "ShowCpdChromPeakTables";

        /// <summary>
        /// Key for the parameter ShowSpecPeakTables.
        /// </summary>
        public static readonly string KeyShowSpecPeakTables = "ShowSpecPeakTables";

        /// <summary>
        /// Key for the parameter ShowCpdSpecPeakTables.
        /// </summary>
        public static readonly string KeyShowCpdSpectraPeakTables = "ShowCpdSpectraPeakTables";

        /// <summary>
        /// Key for the parameter ShowSignalToNoiseResultTables.
        /// </summary>
        public static readonly string KeyShowSignalToNoiseResultTables = "ShowSignalToNoiseResultTables";
        #endregion constants

        #region Fields
        /// <summary>
        /// The m_version.
        /// </summary>
        private readonly int m_version;
        #endregion fields

        /// <summary>
        /// Initializes a new instance of the PSetAnalysisReportSettings class.
        /// </summary>
        public PSetAnalysisReportSettings()
        {
            // The parameter is read back after SetParameter so the following settings affect the
            // stored instance.
            BoolParameter boolParamShowUserChromatograms = new BoolParameter();
            SetParameter(KeyShowUserChromatograms, boolParamShowUserChromatograms);
            boolParamShowUserChromatograms = GetParameter(KeyShowUserChromatograms) as BoolParameter;
            boolParamShowUserChromatograms.Value = true;
            boolParamShowUserChromatograms.DefaultValue = true;
            boolParamShowUserChromatograms.DisplayName = Resources.PSetAnalysisReportSettings_ShowUserChrom;

            BoolParameter boolParamShowChromPeakTables = new BoolParameter();
            SetParameter(KeyShowChromPeakTables, boolParamShowChromPeakTables);
            boolParamShowChromPeakTables = GetParameter(KeyShowChromPeakTables) as BoolParameter;
            boolParamShowChromPeakTables.Value = true;
            boolParamShowChromPeakTables.DefaultValue = true;
            boolParamShowChromPeakTables.DisplayName = Resources.PSetAnalysisReportSettings_WithPeakTables;

            BoolParameter boolParamShowSignalToNoiseResultTables = new BoolParameter();
            SetParameter(KeyShowSignalToNoiseResultTables, boolParamShowSignalToNoiseResultTables);
            boolParamShowSignalToNoiseResultTables = GetParameter(KeyShowSignalToNoiseResultTables) as BoolParameter;
            boolParamShowSignalToNoiseResultTables.Value = false;
            boolParamShowSignalToNoiseResultTables.DefaultValue = false;
            boolParamShowSignalToNoiseResultTables.DisplayName = Resources.PSetAnalysisReportSettings_SignalToNoiseResults;

            BoolParameter boolParamShowUserSpectra = new BoolParameter();
            SetParameter(KeyShowUserSpectra, boolParamShowUserSpectra);
            boolParamShowUserSpectra = GetParameter(KeyShowUserSpectra) as BoolParameter;
            boolParamShowUserSpectra.Value = true;
            boolParamShowUserSpectra.DefaultValue = true;
            boolParamShowUserSpectra.DisplayName = Resources.PSetAnalysisReportSettings_ShowUserSpec;

            BoolParameter boolParamShowLibrarySpectrum = new BoolParameter();
            SetParameter(KeyShowLibrarySpectrum, boolParamShowLibrarySpectrum);
            boolParamShowLibrarySpectrum = GetParameter(KeyShowLibrarySpectrum) as BoolParameter;
            boolParamShowLibrarySpectrum.Value = false;
            boolParamShowLibrarySpectrum.DefaultValue = false;
            boolParamShowLibrarySpectrum.DisplayName = Resources.PSetAnalysisReportSettings_ShowLibrarySpectrum;

            BoolParameter boolParamShowDifferenceSpectrum = new BoolParameter();
            SetParameter(KeyShowDifferenceSpectrum, boolParamShowDifferenceSpectrum);
            boolParamShowDifferenceSpectrum = GetParameter(KeyShowDifferenceSpectrum) as BoolParameter;
            boolParamShowDifferenceSpectrum.Value = false;
            boolParamShowDifferenceSpectrum.DefaultValue = false;
            boolParamShowDifferenceSpectrum.DisplayName = Resources.PSetAnalysisReportSettings_ShowDiffSpectrum;

            BoolParameter boolParamShowSpecPeakTables = new BoolParameter();
            SetParameter(KeyShowSpecPeakTables, boolParamShowSpecPeakTables);
            boolParamShowSpecPeakTables = GetParameter(KeyShowSpecPeakTables) as BoolParameter;
            boolParamShowSpecPeakTables.Value = true;
            boolParamShowSpecPeakTables.DefaultValue = true;
            boolParamShowSpecPeakTables.DisplayName = Resources.PSetAnalysisReportSettings_WithPeakTables;

            BoolParameter boolParamShowCpdChromatograms = new BoolParameter();
            SetParameter(KeyShowCpdChromatograms, boolParamShowCpdChromatograms);
            boolParamShowCpdChromatograms = GetParameter(KeyShowCpdChromatograms) as BoolParameter;
            boolParamShowCpdChromatograms.Value = true;
            boolParamShowCpdChromatograms.DefaultValue = true;
            boolParamShowCpdChromatograms.DisplayName = Resources.PSetAnalysisReportSettings_ShowCpdChrom;
            // The compound chromatogram peak tables start unselected, unlike the other peak table
            // options.
            BoolParameter boolParamShowCpdChromPeakTables = new BoolParameter();
            SetParameter(KeyShowCpdChromPeakTables, boolParamShowCpdChromPeakTables);
            boolParamShowCpdChromPeakTables = GetParameter(KeyShowCpdChromPeakTables) as BoolParameter;
            boolParamShowCpdChromPeakTables.Value = false;
            boolParamShowCpdChromPeakTables.DefaultValue = false;
            boolParamShowCpdChromPeakTables.DisplayName = Resources.PSetAnalysisReportSettings_WithPeakTables;

            BoolParameter boolParamShowCpdSpectra = new BoolParameter();
            SetParameter(KeyShowCpdSpectra, boolParamShowCpdSpectra);
            boolParamShowCpdSpectra = GetParameter(KeyShowCpdSpectra) as BoolParameter;
            boolParamShowCpdSpectra.Value = true;
            boolParamShowCpdSpectra.DefaultValue = true;
            boolParamShowCpdSpectra.DisplayName = Resources.PSetAnalysisReportSettings_ShowCpdSpec;
            BoolParameter boolParamShowCpdSpectraPeakTables = new BoolParameter();
            SetParameter(KeyShowCpdSpectraPeakTables, boolParamShowCpdSpectraPeakTables);
            boolParamShowCpdSpectraPeakTables = GetParameter(KeyShowCpdSpectraPeakTables) as BoolParameter;
            boolParamShowCpdSpectraPeakTables.Value = true;
            boolParamShowCpdSpectraPeakTables.DefaultValue = true;
            boolParamShowCpdSpectraPeakTables.DisplayName = Resources.PSetAnalysisReportSettings_WithPeakTables;

            // The standard preset overwrites several values set above; for example the spectrum
            // peak tables end up true and the library spectrum false.
            PresetStandardSelections();

            // This runs last, so the dependent flags reflect the values left by the preset.
            UpdateReportableFlags();
        }

        /// <summary>
        /// Initializes a new instance of the PSetAnalysisReportSettings class.
        /// </summary>
        /// <param name="source">
        /// The source.
        /// </param>
        public PSetAnalysisReportSettings(PSetAnalysisReportSettings source)
            : base(source)
        {
            // The reportable flags are not copied state here; they are derived again from the
            // copied values.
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
            return new PSetAnalysisReportSettings(this);
        }

        /// <summary>
        /// The validate.
        /// </summary>
        /// <returns>
        /// System.Boolean.
        /// </returns>
        public override bool Validate()
        {
            // Locking keeps IsValid and the reportable flags from being updated by two threads at
            // once.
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
            // Every flag is first set to true so that options not covered by the rules below
            // always stay reportable.
            this[KeyShowSpecPeakTables].IsReportable = true;
            this[KeyShowChromPeakTables].IsReportable = true;
            this[KeyShowUserSpectra].IsReportable = true;
            this[KeyShowUserChromatograms].IsReportable = true;
            this[KeyShowSignalToNoiseResultTables].IsReportable = true;
            this[KeyShowCpdSpectraPeakTables].IsReportable = true;
            this[KeyShowCpdChromPeakTables].IsReportable = true;
            this[KeyShowCpdSpectra].IsReportable = true;
            this[KeyShowCpdChromatograms].IsReportable = true;
            this[KeyShowDifferenceSpectrum].IsReportable = true;
            this[KeyShowLibrarySpectrum].IsReportable = true;

            // Dependent options are reportable only while their parent is on: the chromatogram
            // peak tables and signal-to-noise tables follow the user chromatograms, and the
            // library and difference spectra follow the user spectra.
            this[KeyShowChromPeakTables].IsReportable = this.ShowUserChromatograms;
            this[KeyShowSignalToNoiseResultTables].IsReportable = this.ShowUserChromatograms;
            // The user spectra option is tied to its own value, so it is reportable only while it
            // is true.
            this[KeyShowUserSpectra].IsReportable = this.ShowUserSpectra;
            this[KeyShowLibrarySpectrum].IsReportable = this.ShowUserSpectra;
            this[KeyShowDifferenceSpectrum].IsReportable = this.ShowUserSpectra;
            this[KeyShowCpdSpectraPeakTables].IsReportable = this.ShowCpdSpectra;
            this[KeyShowCpdChromPeakTables].IsReportable = this.ShowCpdChromatograms;
        }

        /// <summary>
        /// Clones the current instance.
        /// </summary>
        /// <returns>A copy of the current instance.</returns>
        public IPSetAnalysisReportSettings Clone()
        {
            return MakeClone() as IPSetAnalysisReportSettings;
        }

        /// <summary>
        /// Compares the current instance with the given one.
        /// </summary>
        /// <param name="other">The other instance to be compared to.</param>
        /// <returns>
        /// True is equal, otherwise False.
        /// </returns>
        public bool Equals(IPSetAnalysisReportSettings other)
        {
            // Equality is decided by the base set comparison, not by the properties listed here.
            return base.Equals(other);
        }

        #region IPSetAnalysisReportSettings Properties
        /// <summary>
        /// Gets or sets a value indicating whether the user chromatograms should be in the report.
        /// </summary>
        public bool ShowUserChromatograms
        {
            // The as cast yields null for a parameter of another type, which then throws on
            // access.
            get { return (this[KeyShowUserChromatograms] as BoolParameter).Value; }
            set { (this[KeyShowUserChromatograms] as BoolParameter).Value = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the compound chromatograms should be in the report.
        /// </summary>
        public bool ShowCpdChromatograms
        {
            get { return (this[KeyShowCpdChromatograms] as BoolParameter).Value; }
            set { (this[KeyShowCpdChromatograms] as BoolParameter).Value = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the compound chromatogram peak tables should be in the report.
        /// </summary>
        public bool ShowCpdChromPeakTables
        {
            get { return (this[KeyShowCpdChromPeakTables] as BoolParameter).Value; }
            set { (this[KeyShowCpdChromPeakTables] as BoolParameter).Value = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the chromatogram peak tables should be in the report.
        /// </summary>
        public bool ShowChromPeakTables
        {
            get { return (this[KeyShowChromPeakTables] as BoolParameter).Value; }
            set { (this[KeyShowChromPeakTables] as BoolParameter).Value = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the user spectra should be in the report.
        /// </summary>
        public bool ShowUserSpectra
        {
            get { return (this[KeyShowUserSpectra] as BoolParameter).Value; }
            set { (this[KeyShowUserSpectra] as BoolParameter).Value = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the library spectrum should be in the report.
        /// </summary>
        public bool ShowLibrarySpectrum
        {
            get { return (this[KeyShowLibrarySpectrum] as BoolParameter).Value; }
            set { (this[KeyShowLibrarySpectrum] as BoolParameter).Value = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the difference spectrum should be in the report.
        /// </summary>
        public bool ShowDifferenceSpectrum
        {
            get { return (this[KeyShowDifferenceSpectrum] as BoolParameter).Value; }
            set { (this[KeyShowDifferenceSpectrum] as BoolParameter).Value = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the compound spectra should be in the report.
        /// </summary>
        public bool ShowCpdSpectra
        {
            get { return (this[KeyShowCpdSpectra] as BoolParameter).Value; }
            set { (this[KeyShowCpdSpectra] as BoolParameter).Value = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the spectrum peak tables should be in the report.
        /// </summary>
        public bool ShowSpecPeakTables
        {
            get { return (this[KeyShowSpecPeakTables] as BoolParameter).Value; }
            set { (this[KeyShowSpecPeakTables] as BoolParameter).Value = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the compound spectra peak tables should be in the report.
        /// </summary>
        public bool ShowCpdSpectraPeakTables
        {
            get { return (this[KeyShowCpdSpectraPeakTables] as BoolParameter).Value; }
            set { (this[KeyShowCpdSpectraPeakTables] as BoolParameter).Value = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the signal-to-noise result tables should be in the report.
        /// </summary>
        public bool ShowSignalToNoiseResultTables
        {
            get { return (this[KeyShowSignalToNoiseResultTables] as BoolParameter).Value; }
            set { (this[KeyShowSignalToNoiseResultTables] as BoolParameter).Value = value; }
        }
        #endregion IPSetAnalysisReportSettings Properties

        /// <summary>
        /// Preset some of the values based on Simple values.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "This should be applied to the current object also")]
        public void PresetSimpleSelections()
        {
            // Mark global chroms
            this.ShowSpecPeakTables = false;
            // The simple preset leaves out all peak tables but keeps the user chromatograms and
            // spectra.
            this.ShowChromPeakTables = false;
            this.ShowUserChromatograms = true;
            this.ShowUserSpectra = true;
            this.ShowSignalToNoiseResultTables = false;
            this.ShowLibrarySpectrum = false;
            this.ShowDifferenceSpectrum = false;

            // The flags are recomputed because the preset changes the parent options they depend
            // on.
            this.UpdateReportableFlags();
        }

        /// <summary>
        /// Preset some of the values based on standard values.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "This should be applied to the current object also")]
        public void PresetStandardSelections()
        {
            // Mark global chroms
            this.ShowSpecPeakTables = true;
            // The standard preset is the simple one with the spectrum and chromatogram peak tables
            // turned on.
            this.ShowChromPeakTables = true;
            this.ShowUserChromatograms = true;
            this.ShowUserSpectra = true;
            this.ShowSignalToNoiseResultTables = false;
            this.ShowLibrarySpectrum = false;
            this.ShowDifferenceSpectrum = false;

            this.UpdateReportableFlags();
        }

        /// <summary>
        /// Preset some of the values based on Detailed values.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "This should be applied to the current object also")]
        public void PresetDetailedSelections()
        {
            // Mark global chroms
            this.ShowSpecPeakTables = true;
            this.ShowChromPeakTables = true;
            this.ShowUserChromatograms = true;
            this.ShowUserSpectra = true;
            // The detailed preset adds the signal-to-noise tables; the library and difference
            // spectra keep their current values.
            this.ShowSignalToNoiseResultTables = true;

            // Recomputes the flags, so the signal-to-noise tables are reportable here because the
            // user chromatograms are on.
            this.UpdateReportableFlags();
        }
    }
}
