/*
 * Holds the report template names for each kind of report as string entries in a parameter set,
 * with up to three variants per kind: one for the Xslt engine, one for the ReportingRdlc engine,
 * and one for any other engine. The constructor registers every key the class declares with a
 * default, VGetParameter adds selected entries on demand when a lookup finds them absent, and the
 * properties read and write each entry's Value. Validate picks the variant that matches the engine
 * reported through PSetAvailableReportTemplates and the BioConfirm flag, which is cached once when
 * the type is initialized. It checks the chosen names with CheckReportTemplate and records
 * validity on each entry. UpdateReportableFlags then marks only the variants that apply to that
 * engine and flag as reportable; it runs after construction, after copying and at the end of each
 * Validate.
 */
using System;
using System.Xml;
using Agilent.MassSpectrometry.DataAnalysis;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// This class defines a set of report style selection parameters.
    /// </summary>
    [Serializable]
    public class PSetReportTemplateSelection : ParameterSet, IPSetReportTemplateSelection
    {

        #region Members

        // ReSharper disable InconsistentNaming
        public static readonly string KeyAnalysisReportTemplate;
        /// <summary>
        /// The const keys are copied into calling code at compile time, whereas the static readonly
        /// keys get their values in the static constructor. All key values must stay distinct,
        /// because VGetParameter selects a branch by key equality and every entry here is stored
        /// and found by its key string.
        /// </summary>
        public const string KeyAnalysisReportTemplateXSL = "AnalysisReportTemplateXSL";
        public static readonly string KeyPlotWindowReportTemplate;
        public static readonly string KeyPlotWindowSequenceCoverageReportTemplate;
        public static readonly string KeyRawDataReportTemplate;
        public static readonly string KeyTableWindowReportTemplate;
        public static readonly string KeyMSTuneReportTemplate;
        public static readonly string KeyDAMethodReportTemplate;
        public const string KeyDAMethodReportTemplateXSL = "QualitativeMethodReportTemplateXSL";
        public static readonly string KeyAcqMethodReportTemplate;
        public static readonly string KeyCompoundReportTemplate;
        public static readonly string KeyCompoundReportTemplateXSL;
        /// <summary>
        /// Intact protein and protein digest entries are checked by Validate and made reportable
        /// only when the BioConfirm flag is set.
        /// </summary>
        public const string KeyIntactProteinReportTemplate = "IntactProteinReportTemplate";
        public const string KeyIntactProteinReportTemplateXSL = "IntactProteinReportTemplateXSL";
        public const string KeyProteinDigestReportTemplate = "ProteinDigestReportTemplate";
        public const string KeyProteinDigestReportTemplateXSL = "ProteinDigestReportTemplateXSL";
        /// <summary>
        /// Target screening, compound discovery and sample purity entries are checked by Validate
        /// and made reportable only when the BioConfirm flag is clear.
        /// </summary>
        public const string KeyTargetScreeningReportTemplate = "TargetScreeningReportTemplate";
        public const string KeyTargetScreeningReportTemplateXSL = "TargetScreeningReportTemplateXSL";
        /// <summary>
        /// Lookups use the key's string value, not the member name, so entries for this report kind
        /// are found only under the value given here.
        /// </summary>
        public const string KeyCompoundDiscoveryReportTemplate = "UnknownIdentificationReportTemplate";
        public const string KeyCompoundDiscoveryReportTemplateXSL = "UnknownIdentificationReportTemplateXSL";
        public const string KeySamplePurityReportTemplate = "SamplePurityReportTemplate";
        public const string KeySamplePurityReportTemplateXSL = "SamplePurityReportTemplateXSL";

        /// <summary>
        /// The entry under this key holds the template folder Path that ReportTemplateFolderPath
        /// reads and writes; the engine choice and the template check are reached through the
        /// PSetAvailableReportTemplates name.
        /// </summary>
        public static readonly string KeyPSetAvailableReportTemplates;
        /// <summary>
        /// Default names for the method report entries. The BioConfirm flag chooses between them in
        /// the constructor and in AddDAMethodReportTemplateRptBld, while VGetParameter's lazy XSL
        /// method entry always takes the second one as its DefaultValue.
        /// </summary>
        private const string BioConfirmMethodReportTemplateName = "BioConfirmMethodReport";
        private const string QualMethodReportTemplateName = "QualitativeMethodReport";
        // ReSharper restore InconsistentNaming

        private readonly int m_version;

        // ReSharper disable once InconsistentNaming
        public const string KeyAnalysisReportTemplateRptBld = "AnalysisReportTemplateRptBld";

        // ReSharper disable RedundantNameQualifier
        // ReSharper disable once InconsistentNaming
        public static readonly string KeyCompoundReportTemplateRptBld;
        // ReSharper restore RedundantNameQualifier

        public const string KeyIntactProteinReportTemplateRptBld = "IntactProteinReportTemplateRptBld";
        /// <summary>
        /// Keys for the RptBld variants, which Validate and UpdateReportableFlags use when the
        /// engine is ReportingRdlc. The released glycan, target-plus-impurities, sequence
        /// confirmation and custom workflow kinds have only this variant, so Validate looks them up
        /// by fixed key rather than choosing one per engine.
        /// </summary>
        public const string KeyProteinDigestReportTemplateRptBld = "ProteinDigestReportTemplateRptBld";
        public const string KeyDAMethodReportTemplateRptBld = "QualitativeMethodReportTemplateRptBld";
        public const string KeyTargetScreeningReportTemplateRptBld = "TargetScreeningReportTemplateRptBld";
        public const string KeyCompoundDiscoveryReportTemplateRptBld = "CompoundDiscoveryReportTemplateRptBld";
        public const string KeySamplePurityReportTemplateRptBld = "SamplePurityReportTemplateRptBld";
        public const string KeyReleasedGlycanReportTemplateRptBld = "ReleasedGlycanReportTemplateRptBld";
        public const string KeyTargetPlusImpuritiesReportTemplateRptBld = "TargetPlusImpuritiesReportTemplateRptBld";
        public const string KeySequenceConfirmationReportTemplateRptBld = "SequenceConfirmationReportTemplateRptBld";
        public const string KeyCustomWorkflowReportTemplateRptBld = "KeyCustomWorkflowReportTemplateRptBld";

        /// <summary>
        /// Read once in the static constructor and shared by every instance. It picks the method
        /// report default and decides which report groups Validate checks and UpdateReportableFlags
        /// marks reportable. Because it is fixed at type initialization, a later change in the
        /// feature configuration reaches neither existing nor new instances.
        /// </summary>
        private static bool s_IsBioConfirm;

        #endregion

        #region Ctor
        /// <summary>
        /// The runtime completes this body before any instance is constructed or any static member
        /// is used. That ordering matters because the instance constructors pass these static
        /// readonly keys to SetParameter and read the cached flag.
        /// </summary>
        static PSetReportTemplateSelection()
        {
            // ReSharper disable RedundantAssignment
            KeyAnalysisReportTemplate = "AnalysisReportTemplate";
            KeyPlotWindowReportTemplate = "PlotWindowReportTemplate";
            KeyPlotWindowSequenceCoverageReportTemplate = "PlotWindowSequenceCoverageReportTemplate";
            KeyRawDataReportTemplate = "RawDataReportTemplate";
            KeyTableWindowReportTemplate = "TableWindowReportTemplate";
            KeyMSTuneReportTemplate = "MSTuneReportTemplate";
            KeyDAMethodReportTemplate = "QualitativeMethodReportTemplate";
            KeyAcqMethodReportTemplate = "AcquisitionMethodReportTemplate";
            KeyCompoundReportTemplate = "CompoundReportTemplate";
            KeyCompoundReportTemplateXSL = "CompoundReportTemplateXSL";
            KeyPSetAvailableReportTemplates = "PSetAvailableReportTemplates";
            KeyCompoundReportTemplateRptBld = "CompoundReportTemplateRptBld";

            // The flag is taken once here, so the defaults chosen in the constructors and the
            // checks in Validate stay consistent for as long as the type stays loaded.
            s_IsBioConfirm = AppFeatureConfig.IsBioconfirm();
            
            // ReSharper restore RedundantAssignment
        }

        /// <summary>
        /// Builds a complete set: one entry per declared key, each with Value and DefaultValue
        /// equal, then the RptBld entries, then the reportable flags. UpdateReportableFlags must
        /// come last because it indexes every key. That includes the raw data, MS tune, table and
        /// plot window entries, which VGetParameter does not create on demand.
        /// </summary>
        public PSetReportTemplateSelection()
        {
            {
                // The available-templates entry is added first. Its DisplayName is set on the
                // instance fetched back from the set, so the label lands on whatever object the
                // set holds under that key.
                var param = new PSetAvailableReportTemplates();
                this.SetParameter(KeyPSetAvailableReportTemplates, param);
                param = this.GetParameter(KeyPSetAvailableReportTemplates) as PSetAvailableReportTemplates;
                param.DisplayName = Resources.PSetReportStyleSelection_ReportTemplate;
            }

            {
                var param = new StringParameter();
                this.SetParameter(KeyAnalysisReportTemplate, param);
                // If the set held some other parameter type under this key, the as cast would
                // yield null and the next assignment would throw NullReferenceException. Each
                // block below relies on the entry it just stored being a StringParameter.
                param = this.GetParameter(KeyAnalysisReportTemplate) as StringParameter;
                // Value is set before DefaultValue so that DefaultValue can copy it. Here both
                // become "AnalysisReport", the same name the XSL analysis entry gets next.
                param.Value = "AnalysisReport";
                param.DefaultValue = param.Value;
                param.DisplayName = Resources.PSetReportStyleSelection_AnalysisTemplate;
            }

            {
                // The XSL variant starts with the same template name as the plain variant but is a
                // separate entry, so the two can diverge once either one is changed.
                var param = new StringParameter();
                this.SetParameter(KeyAnalysisReportTemplateXSL, param);
                param = this.GetParameter(KeyAnalysisReportTemplateXSL) as StringParameter;
                param.Value = "AnalysisReport";
                param.DefaultValue = param.Value;
                param.DisplayName = Resources.PSetReportStyleSelection_AnalysisTemplate;
            }

            {
                // Compound defaults: the plain and XSL entries both get "CompoundReport", and
                // AddCompoundReportTemplateRptBld later gives the RptBld entry the same name.
                var param = new StringParameter();
                this.SetParameter(KeyCompoundReportTemplate, param);
                param = this.GetParameter(KeyCompoundReportTemplate) as StringParameter;
                param.Value = "CompoundReport";
                param.DefaultValue = param.Value;
                param.DisplayName = Resources.PSetReportStyleSelection_CpdReportTemplate;
            }

            {
                var param = new StringParameter();
                this.SetParameter(KeyCompoundReportTemplateXSL, param);
                param = this.GetParameter(KeyCompoundReportTemplateXSL) as StringParameter;
                param.Value = "CompoundReport";
                param.DefaultValue = param.Value;
                param.DisplayName = Resources.PSetReportStyleSelection_CpdReportTemplate;
            }

            {
                // Intact protein and protein digest defaults are set per variant. The plain and
                // XSL entries get the names set here, while their RptBld entries default to
                // "IntactProteinReport" and "ProteinDigestReport".
                var param = new StringParameter();
                this.SetParameter(KeyIntactProteinReportTemplate, param);
                param = this.GetParameter(KeyIntactProteinReportTemplate) as StringParameter;
                param.Value = "BioConfirmProteinBiomoleculeReport";
                param.DefaultValue = param.Value;
                param.DisplayName = Resources.PSetReportStyleSelection_IntactProteinReportTemplate;
            }

            {
                var param = new StringParameter();
                this.SetParameter(KeyIntactProteinReportTemplateXSL, param);
                param = this.GetParameter(KeyIntactProteinReportTemplateXSL) as StringParameter;
                param.Value = "BioConfirmProteinBiomoleculeReport";
                param.DefaultValue = param.Value;
                param.DisplayName = Resources.PSetReportStyleSelection_IntactProteinReportTemplate;
            }

            {
                var param = new StringParameter();
                this.SetParameter(KeyProteinDigestReportTemplate, param);
                param = this.GetParameter(KeyProteinDigestReportTemplate) as StringParameter;
                param.Value = "BioConfirmProteinDigestBiomoleculeReport";
                param.DefaultValue = param.Value;
                param.DisplayName = Resources.PSetReportStyleSelection_ProteinDigestReportTemplate;
            }

            {
                var param = new StringParameter();
                this.SetParameter(KeyProteinDigestReportTemplateXSL, param);
                param = this.GetParameter(KeyProteinDigestReportTemplateXSL) as StringParameter;
                param.Value = "BioConfirmProteinDigestBiomoleculeReport";
                param.DefaultValue = param.Value;
                param.DisplayName = Resources.PSetReportStyleSelection_ProteinDigestReportTemplate;
            }

            {
                // Target screening's plain and XSL entries default to
                // "TargetCompoundScreeningReport"; its RptBld entry defaults to
                // "CompoundScreening".
                var param = new StringParameter();
                this.SetParameter(KeyTargetScreeningReportTemplate, param);
                param = this.GetParameter(KeyTargetScreeningReportTemplate) as StringParameter;
                param.Value = "TargetCompoundScreeningReport";
                param.DefaultValue = param.Value;
                param.DisplayName = Resources.PSetReportStyleSelection_TargetScreeningReportTemplate;
            }

            {
                var param = new StringParameter();
                this.SetParameter(KeyTargetScreeningReportTemplateXSL, param);
                param = this.GetParameter(KeyTargetScreeningReportTemplateXSL) as StringParameter;
                param.Value = "TargetCompoundScreeningReport";
                param.DefaultValue = param.Value;
                param.DisplayName = Resources.PSetReportStyleSelection_TargetScreeningReportTemplate;
            }

            {
                // Compound discovery's plain and XSL entries default to
                // "CompoundReportWithIdentificationHits"; its RptBld entry defaults to
                // "CompoundDiscovery".
                var param = new StringParameter();
                this.SetParameter(KeyCompoundDiscoveryReportTemplate, param);
                param = this.GetParameter(KeyCompoundDiscoveryReportTemplate) as StringParameter;
                param.Value = "CompoundReportWithIdentificationHits";
                param.DefaultValue = param.Value;
                param.DisplayName = Resources.PSetReportStyleSelection_CompoundDiscoveryReportTemplate;
            }

            {
                var param = new StringParameter();
                this.SetParameter(KeyCompoundDiscoveryReportTemplateXSL, param);
                param = this.GetParameter(KeyCompoundDiscoveryReportTemplateXSL) as StringParameter;
                param.Value = "CompoundReportWithIdentificationHits";
                param.DefaultValue = param.Value;
                param.DisplayName = Resources.PSetReportStyleSelection_CompoundDiscoveryReportTemplate;
            }

            {
                // Sample purity's plain and XSL entries default to "FormulaConfirmationReport";
                // its RptBld entry defaults to "SamplePurity".
                var param = new StringParameter();
                this.SetParameter(KeySamplePurityReportTemplate, param);
                param = this.GetParameter(KeySamplePurityReportTemplate) as StringParameter;
                param.Value = "FormulaConfirmationReport";
                param.DefaultValue = param.Value;
                param.DisplayName = Resources.PSetReportStyleSelection_SamplePurityReportTemplate;
            }

            {
                var param = new StringParameter();
                this.SetParameter(KeySamplePurityReportTemplateXSL, param);
                param = this.GetParameter(KeySamplePurityReportTemplateXSL) as StringParameter;
                param.Value = "FormulaConfirmationReport";
                param.DefaultValue = param.Value;
                param.DisplayName = Resources.PSetReportStyleSelection_SamplePurityReportTemplate;
            }

            {
                // The plot window, sequence coverage, raw data, table and MS tune entries each
                // exist in a single variant. UpdateReportableFlags always marks them not
                // reportable and Validate never checks them, so within this class they are read
                // only through their properties.
                var param = new StringParameter();
                this.SetParameter(KeyPlotWindowReportTemplate, param);
                param = this.GetParameter(KeyPlotWindowReportTemplate) as StringParameter;
                param.Value = "Graphic";
                param.DefaultValue = param.Value;
                param.DisplayName = Resources.PSetReportStyleSelection_PlotWindowTemplate;
            }

            {
                var param = new StringParameter();
                this.SetParameter(KeyPlotWindowSequenceCoverageReportTemplate, param);
                param = this.GetParameter(KeyPlotWindowSequenceCoverageReportTemplate) as StringParameter;
                // This entry reuses the plot window display label, so the two entries show the
                // same label wherever DisplayName is shown.
                param.Value = "GraphicSequenceCoverage";
                param.DefaultValue = param.Value;
                param.DisplayName = Resources.PSetReportStyleSelection_PlotWindowTemplate;
            }

            {
                var param = new StringParameter();
                this.SetParameter(KeyRawDataReportTemplate, param);
                param = this.GetParameter(KeyRawDataReportTemplate) as StringParameter;
                // The raw data entry gets an empty DisplayName rather than a resource label.
                param.Value = "RawData";
                param.DefaultValue = param.Value;
                param.DisplayName = string.Empty;
            }

            {
                var param = new StringParameter();
                this.SetParameter(KeyTableWindowReportTemplate, param);
                param = this.GetParameter(KeyTableWindowReportTemplate) as StringParameter;
                param.Value = "Table";
                param.DefaultValue = param.Value;
                param.DisplayName = Resources.PSetReportStyleSelection_TableWindowTemplate;
            }

            {
                var param = new StringParameter();
                this.SetParameter(KeyMSTuneReportTemplate, param);
                param = this.GetParameter(KeyMSTuneReportTemplate) as StringParameter;
                param.Value = "MS Tune";
                param.DefaultValue = param.Value;
                param.DisplayName = Resources.PSetReportStyleSelection_MSTuneTemplate;
            }

            {
                var param = new StringParameter();
                this.SetParameter(KeyDAMethodReportTemplate, param);
                param = this.GetParameter(KeyDAMethodReportTemplate) as StringParameter;
                // The method report default depends on the cached flag. With the BioConfirm flag
                // set, Value and DefaultValue both become "BioConfirmMethodReport"; otherwise both
                // become "QualitativeMethodReport". The display label follows the same choice.
                param.Value = s_IsBioConfirm ? GetBioConfirmMethodReportTemplateName : GetQualMethodReportTemplateName;
                param.DefaultValue = param.Value;
                param.DisplayName = s_IsBioConfirm
                    ? Resources.PSetReportStyleSelection_BioConfirmMethodTemplate
                    : Resources.PSetReportStyleSelection_QualMethodTemplate;
            }

            {
                // The XSL method entry repeats the flag-based choice here; the lazy path for this
                // key in VGetParameter does not.
                var param = new StringParameter();
                this.SetParameter(KeyDAMethodReportTemplateXSL, param);
                param = this.GetParameter(KeyDAMethodReportTemplateXSL) as StringParameter;
                param.Value = s_IsBioConfirm ? GetBioConfirmMethodReportTemplateName : GetQualMethodReportTemplateName;
                param.DefaultValue = param.Value;
                param.DisplayName = s_IsBioConfirm
                    ? Resources.PSetReportStyleSelection_BioConfirmMethodTemplate
                    : Resources.PSetReportStyleSelection_QualMethodTemplate;
            }

            {
                var param = new StringParameter();
                this.SetParameter(KeyAcqMethodReportTemplate, param);
                param = this.GetParameter(KeyAcqMethodReportTemplate) as StringParameter;
                // "AcqMethodReport" is also the name that ReadXml puts in place of two other
                // stored names.
                param.Value = "AcqMethodReport";
                param.DefaultValue = param.Value;
                param.DisplayName = Resources.PSetReportStyleSelection_AcqMethodTemplate;
            }

            // The RptBld entries come from helper methods so that VGetParameter can recreate any
            // of them with identical defaults. Their order does not matter, because each helper
            // touches only its own key.
            AddAnalysisReportTemplateRptBld();
            AddDAMethodReportTemplateRptBld();
            AddCompoundReportTemplateRptBld();
            AddIntactProteinReportTemplateRptBld();
            AddProteinDigestReportTemplateRptBld();
            AddReleasedGlycanReportTemplateRptBld();
            AddTargetPlusImpuritiesReportTemplateRptBld();
            AddSequenceConfirmationReportTemplateRptBld();
            AddSamplePurityReportTemplateRptBld();
            AddTargetScreeningReportTemplateRptBld();
            AddCompoundDiscoveryReportTemplateRptBld();
            AddCustomWorkflowReportTemplateRptBld();

            // The flags set here reflect the engine at construction time. Within this class, only
            // Validate and the copy constructor recompute them later.
            UpdateReportableFlags();
        }

        /// <summary>
        /// Registers the analysis RptBld entry with default "Analysis", the same default the custom
        /// workflow RptBld entry gets. It is called from the constructor and from VGetParameter
        /// when the key is missing.
        /// </summary>
        private void AddAnalysisReportTemplateRptBld()
        {
            {
                var param = new StringParameter();
                this.SetParameter(KeyAnalysisReportTemplateRptBld, param);
                param = this.GetParameter(KeyAnalysisReportTemplateRptBld) as StringParameter;
                param.Value = "Analysis";
                param.DefaultValue = param.Value;
                param.DisplayName = Resources.PSetReportStyleSelection_AnalysisTemplate;
            }
        }

        /// <summary>
        /// The compound RptBld entry defaults to "CompoundReport", matching the plain and XSL
        /// compound entries.
        /// </summary>
        private void AddCompoundReportTemplateRptBld()
        {
            {
                var param = new StringParameter();
                this.SetParameter(KeyCompoundReportTemplateRptBld, param);
                param = this.GetParameter(KeyCompoundReportTemplateRptBld) as StringParameter;
                param.Value = "CompoundReport";
                param.DefaultValue = param.Value;
                param.DisplayName = Resources.PSetReportStyleSelection_CpdReportTemplate;
            }
        }

        /// <summary>
        /// Uses the same BioConfirm-based name and label as the constructor's plain and XSL method
        /// entries, so a lazily recreated method RptBld entry still follows the flag.
        /// </summary>
        private void AddDAMethodReportTemplateRptBld()
        {
            {
                var param = new StringParameter();
                this.SetParameter(KeyDAMethodReportTemplateRptBld, param);
                param = this.GetParameter(KeyDAMethodReportTemplateRptBld) as StringParameter;
                param.Value = s_IsBioConfirm ? GetBioConfirmMethodReportTemplateName : GetQualMethodReportTemplateName;
                param.DefaultValue = param.Value;
                param.DisplayName = s_IsBioConfirm
                    ? Resources.PSetReportStyleSelection_BioConfirmMethodTemplate
                    : Resources.PSetReportStyleSelection_QualMethodTemplate;
            }
        }

        /// <summary>
        /// Validate reads this entry only when the engine is ReportingRdlc. It fails there only if
        /// the BioConfirm flag is set and the value is a non-empty name that CheckReportTemplate
        /// does not accept.
        /// </summary>
        private void AddIntactProteinReportTemplateRptBld()
        {
            {
                var param = new StringParameter();
                this.SetParameter(KeyIntactProteinReportTemplateRptBld, param);
                param = this.GetParameter(KeyIntactProteinReportTemplateRptBld) as StringParameter;
                param.Value = "IntactProteinReport";
                param.DefaultValue = param.Value;
                param.DisplayName = Resources.PSetReportStyleSelection_IntactProteinReportTemplate;
            }
        }

        /// <summary>
        /// Released glycan has only this RptBld entry. Validate reads it by its fixed key in every
        /// engine mode, but UpdateReportableFlags marks it reportable only under ReportingRdlc with
        /// the BioConfirm flag set.
        /// </summary>
        private void AddReleasedGlycanReportTemplateRptBld()
        {
            {
                var param = new StringParameter();
                this.SetParameter(KeyReleasedGlycanReportTemplateRptBld, param);
                param = this.GetParameter(KeyReleasedGlycanReportTemplateRptBld) as StringParameter;
                param.Value = "ReleasedGlycanReport";
                param.DefaultValue = param.Value;
                param.DisplayName = Resources.PSetReportStyleSelection_ReleasedGlycanReportTemplate;
            }
        }

        /// <summary>
        /// Follows the same rules as the released glycan entry, with default
        /// "TargetPlusImpuritiesReport": Validate reads it by fixed key in every mode, and it is
        /// reportable only under ReportingRdlc with the flag set.
        /// </summary>
        private void AddTargetPlusImpuritiesReportTemplateRptBld()
        {
            {
                var param = new StringParameter();
                this.SetParameter(KeyTargetPlusImpuritiesReportTemplateRptBld, param);
                param = this.GetParameter(KeyTargetPlusImpuritiesReportTemplateRptBld) as StringParameter;
                param.Value = "TargetPlusImpuritiesReport";
                param.DefaultValue = param.Value;
                param.DisplayName = Resources.PSetReportStyleSelection_TargetPlusImpuritiesReportTemplate;
            }
        }

        /// <summary>
        /// Third of the RptBld-only entries tied to the BioConfirm flag. Validate accepts an empty
        /// value here, because it requires a non-empty name before calling ValidateTemplate.
        /// </summary>
        private void AddSequenceConfirmationReportTemplateRptBld()
        {
            {
                var param = new StringParameter();
                this.SetParameter(KeySequenceConfirmationReportTemplateRptBld, param);
                param = this.GetParameter(KeySequenceConfirmationReportTemplateRptBld) as StringParameter;
                param.Value = "SequenceConfirmationReport";
                param.DefaultValue = param.Value;
                param.DisplayName = Resources.PSetReportStyleSelection_SequenceConfirmationReportTemplate;
            }
        }

        /// <summary>
        /// The protein digest RptBld entry defaults to "ProteinDigestReport". Validate reads it
        /// only under ReportingRdlc and checks it only when the flag is set.
        /// </summary>
        private void AddProteinDigestReportTemplateRptBld()
        {
            {
                var param = new StringParameter();
                this.SetParameter(KeyProteinDigestReportTemplateRptBld, param);
                param = this.GetParameter(KeyProteinDigestReportTemplateRptBld) as StringParameter;
                param.Value = "ProteinDigestReport";
                param.DefaultValue = param.Value;
                param.DisplayName = Resources.PSetReportStyleSelection_ProteinDigestReportTemplate;
            }
        }

        /// <summary>
        /// Under ReportingRdlc, Validate checks this entry only when the BioConfirm flag is clear.
        /// An empty value fails there, because no blank test precedes ValidateTemplate.
        /// </summary>
        private void AddSamplePurityReportTemplateRptBld()
        {
            {
                var param = new StringParameter();
                this.SetParameter(KeySamplePurityReportTemplateRptBld, param);
                param = this.GetParameter(KeySamplePurityReportTemplateRptBld) as StringParameter;
                param.Value = "SamplePurity";
                param.DefaultValue = param.Value;
                param.DisplayName = Resources.PSetReportStyleSelection_SamplePurityReportTemplate;
            }
        }

        /// <summary>
        /// Target screening RptBld entry with default "CompoundScreening". It is reportable and
        /// checked only under ReportingRdlc with the flag clear.
        /// </summary>
        private void AddTargetScreeningReportTemplateRptBld()
        {
            {
                var param = new StringParameter();
                this.SetParameter(KeyTargetScreeningReportTemplateRptBld, param);
                param = this.GetParameter(KeyTargetScreeningReportTemplateRptBld) as StringParameter;
                param.Value = "CompoundScreening";
                param.DefaultValue = param.Value;
                param.DisplayName = Resources.PSetReportStyleSelection_TargetScreeningReportTemplate;
            }
        }

        /// <summary>
        /// Compound discovery RptBld entry with default "CompoundDiscovery". It follows the same
        /// engine and flag rules as the target screening RptBld entry.
        /// </summary>
        private void AddCompoundDiscoveryReportTemplateRptBld()
        {
            {
                var param = new StringParameter();
                this.SetParameter(KeyCompoundDiscoveryReportTemplateRptBld, param);
                param = this.GetParameter(KeyCompoundDiscoveryReportTemplateRptBld) as StringParameter;
                param.Value = "CompoundDiscovery";
                param.DefaultValue = param.Value;
                param.DisplayName = Resources.PSetReportStyleSelection_CompoundDiscoveryReportTemplate;
            }
        }

        /// <summary>
        /// Custom workflow exists only as an RptBld entry. Validate reads this key in every mode
        /// but skips the template check in in-memory mode, and the entry is reportable only under
        /// ReportingRdlc with the flag clear.
        /// </summary>
        private void AddCustomWorkflowReportTemplateRptBld()
        {
            {
                var param = new StringParameter();
                this.SetParameter(KeyCustomWorkflowReportTemplateRptBld, param);
                param = this.GetParameter(KeyCustomWorkflowReportTemplateRptBld) as StringParameter;
                param.Value = "Analysis";
                param.DefaultValue = param.Value;
                param.DisplayName = Resources.PSetReportStyleSelection_CustomWorkflowReportTemplate;
            }
        }

        /// <summary>
        /// Copy constructor used by MakeClone. Entries come from the base copy of source, and the
        /// reportable flags are recomputed for the engine in effect now rather than carried over
        /// from source.
        /// </summary>
        public PSetReportTemplateSelection(PSetReportTemplateSelection source)
            : base(source)
        {
            UpdateReportableFlags();
        }

        // ReSharper disable once DisableImplicitComplianceClass
        protected override IParameter VGetParameter(string key)
        {
            // Supplies defaults for keys that may be absent, adding the entry before delegating to
            // the base lookup so the caller still receives a parameter. Each test compares the key
            // first and calls ContainsKey only on a match. Because every key value is distinct, at
            // most one branch fires per call, and an existing entry is never replaced.
            if (key == KeyPSetAvailableReportTemplates && !this.ContainsKey(key))
            {
                var param = new PSetAvailableReportTemplates();
                this.SetParameter(KeyPSetAvailableReportTemplates, param);
                param = this.GetParameter(KeyPSetAvailableReportTemplates) as PSetAvailableReportTemplates;
                param.DisplayName = Resources.PSetReportStyleSelection_ReportTemplate;
            }

            if (key == KeyCompoundReportTemplate && !this.ContainsKey(key))
            {
                var param = new StringParameter();
                this.SetParameter(KeyCompoundReportTemplate, param);
                param = this.GetParameter(KeyCompoundReportTemplate) as StringParameter;
                param.Value = "CompoundReport";
                param.DefaultValue = param.Value;
                param.DisplayName = Resources.PSetReportStyleSelection_CpdReportTemplate;
            }

            // Unlike the constructor, the lazy XSL analysis entry copies its Value from the
            // current plain entry and keeps a fixed DefaultValue. For example, with
            // AnalysisReportTemplate set to "MyReport" and no XSL entry yet, the new entry gets
            // Value "MyReport" and DefaultValue "AnalysisReport".
            if (key == KeyAnalysisReportTemplateXSL && !this.ContainsKey(key))
            {
                var param = new StringParameter();
                this.SetParameter(key, param);
                param = this.GetParameter(key) as StringParameter;
                param.Value = AnalysisReportTemplate;
                param.DefaultValue = "AnalysisReport";
                param.DisplayName = Resources.PSetReportStyleSelection_AnalysisTemplate;
            }

            // The compound XSL entry is derived the same way: Value comes from
            // CompoundReportTemplate, and DefaultValue is fixed at "CompoundReport".
            if (key == KeyCompoundReportTemplateXSL && !this.ContainsKey(key))
            {
                var param = new StringParameter();
                this.SetParameter(key, param);
                param = this.GetParameter(key) as StringParameter;
                param.Value = CompoundReportTemplate;
                param.DefaultValue = "CompoundReport";
                param.DisplayName = Resources.PSetReportStyleSelection_CpdReportTemplate;
            }

            // The method XSL entry takes its Value from DAMethodReportTemplate, so it carries over
            // whichever name the flag chose for the plain entry. Its DefaultValue and label are
            // the QualMethod ones whatever the flag.
            if (key == KeyDAMethodReportTemplateXSL && !this.ContainsKey(key))
            {
                var param = new StringParameter();
                this.SetParameter(key, param);
                param = this.GetParameter(key) as StringParameter;
                param.Value = DAMethodReportTemplate;
                param.DefaultValue = QualMethodReportTemplateName;
                param.DisplayName = Resources.PSetReportStyleSelection_QualMethodTemplate;
            }

            // From here to the RptBld keys, each block copies the constructor's fixed default for
            // its key instead of deriving it from another entry.
            if (key == KeyIntactProteinReportTemplate && !this.ContainsKey(key))
            {
                var param = new StringParameter();
                this.SetParameter(KeyIntactProteinReportTemplate, param);
                param = this.GetParameter(KeyIntactProteinReportTemplate) as StringParameter;
                param.Value = "BioConfirmProteinBiomoleculeReport";
                param.DefaultValue = param.Value;
                param.DisplayName = Resources.PSetReportStyleSelection_IntactProteinReportTemplate;
            }

            if (key == KeyIntactProteinReportTemplateXSL && !this.ContainsKey(key))
            {
                var param = new StringParameter();
                this.SetParameter(KeyIntactProteinReportTemplateXSL, param);
                param = this.GetParameter(KeyIntactProteinReportTemplateXSL) as StringParameter;
                param.Value = "BioConfirmProteinBiomoleculeReport";
                param.DefaultValue = param.Value;
                param.DisplayName = Resources.PSetReportStyleSelection_IntactProteinReportTemplate;
            }

            if (key == KeyProteinDigestReportTemplate && !this.ContainsKey(key))
            {
                var param = new StringParameter();
                this.SetParameter(KeyProteinDigestReportTemplate, param);
                param = this.GetParameter(KeyProteinDigestReportTemplate) as StringParameter;
                param.Value = "BioConfirmProteinDigestBiomoleculeReport";
                param.DefaultValue = param.Value;
                param.DisplayName = Resources.PSetReportStyleSelection_ProteinDigestReportTemplate;
            }

            if (key == KeyProteinDigestReportTemplateXSL && !this.ContainsKey(key))
            {
                var param = new StringParameter();
                this.SetParameter(KeyProteinDigestReportTemplateXSL, param);
                param = this.GetParameter(KeyProteinDigestReportTemplateXSL) as StringParameter;
                param.Value = "BioConfirmProteinDigestBiomoleculeReport";
                param.DefaultValue = param.Value;
                param.DisplayName = Resources.PSetReportStyleSelection_ProteinDigestReportTemplate;
            }

            if (key == KeyTargetScreeningReportTemplate && !this.ContainsKey(key))
            {
                var param = new StringParameter();
                this.SetParameter(KeyTargetScreeningReportTemplate, param);
                param = this.GetParameter(KeyTargetScreeningReportTemplate) as StringParameter;
                param.Value = "TargetCompoundScreeningReport";
                param.DefaultValue = param.Value;
                param.DisplayName = Resources.PSetReportStyleSelection_TargetScreeningReportTemplate;
            }

            if (key == KeyTargetScreeningReportTemplateXSL && !this.ContainsKey(key))
            {
                var param = new StringParameter();
                this.SetParameter(KeyTargetScreeningReportTemplateXSL, param);
                param = this.GetParameter(KeyTargetScreeningReportTemplateXSL) as StringParameter;
                param.Value = "TargetCompoundScreeningReport";
                param.DefaultValue = param.Value;
                param.DisplayName = Resources.PSetReportStyleSelection_TargetScreeningReportTemplate;
            }

            if (key == KeyCompoundDiscoveryReportTemplate && !this.ContainsKey(key))
            {
                var param = new StringParameter();
                this.SetParameter(KeyCompoundDiscoveryReportTemplate, param);
                param = this.GetParameter(KeyCompoundDiscoveryReportTemplate) as StringParameter;
                param.Value = "CompoundReportWithIdentificationHits";
                param.DefaultValue = param.Value;
                param.DisplayName = Resources.PSetReportStyleSelection_CompoundDiscoveryReportTemplate;
            }

            if (key == KeyCompoundDiscoveryReportTemplateXSL && !this.ContainsKey(key))
            {
                var param = new StringParameter();
                this.SetParameter(KeyCompoundDiscoveryReportTemplateXSL, param);
                param = this.GetParameter(KeyCompoundDiscoveryReportTemplateXSL) as StringParameter;
                param.Value = "CompoundReportWithIdentificationHits";
                param.DefaultValue = param.Value;
                param.DisplayName = Resources.PSetReportStyleSelection_CompoundDiscoveryReportTemplate;
            }

            if (key == KeySamplePurityReportTemplate && !this.ContainsKey(key))
            {
                var param = new StringParameter();
                this.SetParameter(KeySamplePurityReportTemplate, param);
                param = this.GetParameter(KeySamplePurityReportTemplate) as StringParameter;
                param.Value = "FormulaConfirmationReport";
                param.DefaultValue = param.Value;
                param.DisplayName = Resources.PSetReportStyleSelection_SamplePurityReportTemplate;
            }

            if (key == KeySamplePurityReportTemplateXSL && !this.ContainsKey(key))
            {
                var param = new StringParameter();
                this.SetParameter(KeySamplePurityReportTemplateXSL, param);
                param = this.GetParameter(KeySamplePurityReportTemplateXSL) as StringParameter;
                param.Value = "FormulaConfirmationReport";
                param.DefaultValue = param.Value;
                param.DisplayName = Resources.PSetReportStyleSelection_SamplePurityReportTemplate;
            }

            // The RptBld keys are recreated through the same Add helpers the constructor uses, so
            // lazily created and constructed defaults come from one piece of code.
            if (key == KeyCompoundReportTemplateRptBld && !this.ContainsKey(key))
            {
                AddCompoundReportTemplateRptBld();
            }

            if (key == KeyAnalysisReportTemplateRptBld && !this.ContainsKey(key))
            {
                AddAnalysisReportTemplateRptBld();
            }

            if (key == KeyIntactProteinReportTemplateRptBld && !this.ContainsKey(key))
            {
                AddIntactProteinReportTemplateRptBld();
            }

            if (key == KeyReleasedGlycanReportTemplateRptBld && !this.ContainsKey(key))
            {
                AddReleasedGlycanReportTemplateRptBld();
            }

            if (key == KeyTargetPlusImpuritiesReportTemplateRptBld && !this.ContainsKey(key))
            {
                AddTargetPlusImpuritiesReportTemplateRptBld();
            }

            if (key == KeySequenceConfirmationReportTemplateRptBld && !this.ContainsKey(key))
            {
                AddSequenceConfirmationReportTemplateRptBld();
            }

            if (key == KeyProteinDigestReportTemplateRptBld && !this.ContainsKey(key))
            {
                AddProteinDigestReportTemplateRptBld();
            }

            // The method RptBld entry is recreated through its helper, so its default follows the
            // BioConfirm flag, unlike the lazy XSL method entry above.
            if (key == KeyDAMethodReportTemplateRptBld && !this.ContainsKey(key))
            {
                AddDAMethodReportTemplateRptBld();
            }

            if (key == KeySamplePurityReportTemplateRptBld && !this.ContainsKey(key))
            {
                AddSamplePurityReportTemplateRptBld();
            }

            if (key == KeyTargetScreeningReportTemplateRptBld && !this.ContainsKey(key))
            {
                AddTargetScreeningReportTemplateRptBld();
            }

            if (key == KeyCompoundDiscoveryReportTemplateRptBld && !this.ContainsKey(key))
            {
                AddCompoundDiscoveryReportTemplateRptBld();
            }

            if (key == KeyCustomWorkflowReportTemplateRptBld && !this.ContainsKey(key))
            {
                AddCustomWorkflowReportTemplateRptBld();
            }

            // The base lookup runs only after any missing entry has been added, so it finds every
            // key handled above. Keys not handled here are left to the base behaviour.
            return base.VGetParameter(key);
        }

        // ReSharper disable once DisableImplicitComplianceClass
        protected override IParameter MakeClone()
        {
            // Cloning goes through the copy constructor, so a clone's reportable flags are
            // recomputed for the engine in effect at clone time.
            return new PSetReportTemplateSelection(this);
        }

        // ReSharper disable once DisableImplicitComplianceClass
        public override bool Validate()
        {
            // The whole pass holds a lock on this instance, so two Validate calls on the same set
            // do not interleave their writes to IsValid, ValidationMessage and the reportable
            // flags. Code that changes values without taking this lock is not held off.
            lock (this)
            {
                // The result starts from the base validation, and each failing check below only
                // clears it. A passing check never sets it back to true, so one failure anywhere
                // makes the whole result false.
                var isValid = base.Validate();
                
                IStringParameter param;

                // ReSharper disable once JoinDeclarationAndInitializer
                string v;

                // The acquisition method name is checked in every mode and for either flag value.
                // An empty name fails, because ValidateTemplate rejects null or empty before
                // calling CheckReportTemplate.
                param = this[KeyAcqMethodReportTemplate] as StringParameter;
                v = param.Value;
                if (!ValidateTemplate(v))
                {
                    isValid = false;
                    param.IsValid = false;
                    param.ValidationMessage = Resources.PSetReportStyleSelection_ReportTemplateNotFound;
                }
                else
                {
                    // Clearing the message on success removes any message left by an earlier
                    // failing pass. Every check below writes IsValid and ValidationMessage as a
                    // pair in the same way.
                    param.IsValid = true;
                    param.ValidationMessage = string.Empty;
                }

                // Exactly one of the three modes is true: Xslt selects the XSL keys, ReportingRdlc
                // selects the RptBld keys, and any other engine value selects the plain keys.
                var se = PSetAvailableReportTemplates.Engine;
                var isOnDiskMode = se == ReportTemplateEngine.Xslt;
                var isRdMode = se == ReportTemplateEngine.ReportingRdlc;
                var isInMemoryMode = !isOnDiskMode && !isRdMode;

                // For example, with the engine at ReportingRdlc, isOnDiskMode is false and
                // isRdMode is true, so this picks KeyAnalysisReportTemplateRptBld. With Xslt it
                // picks KeyAnalysisReportTemplateXSL, and otherwise KeyAnalysisReportTemplate. The
                // seven selections below follow the same pattern.
                var keyAnalysisReportTemplateSe = isOnDiskMode
                    ? KeyAnalysisReportTemplateXSL
                    : isRdMode
                        ? KeyAnalysisReportTemplateRptBld
                        : KeyAnalysisReportTemplate;
                var keyCompoundReportTemplateSe = isOnDiskMode
                    ? KeyCompoundReportTemplateXSL
                    : isRdMode
                        ? KeyCompoundReportTemplateRptBld
                        : KeyCompoundReportTemplate;
                var keyDaMethodReportTemplateSe = isOnDiskMode
                    ? KeyDAMethodReportTemplateXSL
                    : isRdMode
                        ? KeyDAMethodReportTemplateRptBld
                        : KeyDAMethodReportTemplate;
                var keyIntactProteinReportTemplateSe = isOnDiskMode
                    ? KeyIntactProteinReportTemplateXSL
                    : isRdMode
                        ? KeyIntactProteinReportTemplateRptBld
                        : KeyIntactProteinReportTemplate;
                var keyProteinDigestReportTemplateSe = isOnDiskMode
                    ? KeyProteinDigestReportTemplateXSL
                    : isRdMode
                        ? KeyProteinDigestReportTemplateRptBld
                        : KeyProteinDigestReportTemplate;
                var keyTargetScreeningReportTemplateSe = isOnDiskMode
                    ? KeyTargetScreeningReportTemplateXSL
                    : isRdMode
                        ? KeyTargetScreeningReportTemplateRptBld
                        : KeyTargetScreeningReportTemplate;
                var keyCompoundDiscoveryReportTemplateSe = isOnDiskMode
                    ? KeyCompoundDiscoveryReportTemplateXSL
                    : isRdMode
                        ? KeyCompoundDiscoveryReportTemplateRptBld
                        : KeyCompoundDiscoveryReportTemplate;
                var keySamplePurityReportTemplateSe = isOnDiskMode
                    ? KeySamplePurityReportTemplateXSL
                    : isRdMode
                        ? KeySamplePurityReportTemplateRptBld
                        : KeySamplePurityReportTemplate;

                // Custom workflow has no per-engine variants, so the RptBld key is used whatever
                // the engine; the mode decides only whether its name is checked below.
                var keyCustomWorkflowReportTemplateSe = KeyCustomWorkflowReportTemplateRptBld;

                // Analysis and compound names are checked only in in-memory mode. Under Xslt or
                // ReportingRdlc these two entries are not visited at all, so their IsValid and
                // ValidationMessage keep whatever an earlier pass left.
                if (isInMemoryMode)
                {
                    param = this[keyAnalysisReportTemplateSe] as StringParameter;
                    v = param.Value;
                    // A blank or whitespace-only name passes here, and so does any name while the
                    // BioConfirm flag is set. For example, with the flag clear, "" and "   " pass,
                    // while "MyReport" fails unless CheckReportTemplate accepts it.
                    if (!s_IsBioConfirm && !string.IsNullOrWhiteSpace(v) && !ValidateTemplate(v))
                    {
                        isValid = false;
                        param.IsValid = false;
                        param.ValidationMessage = Resources.PSetReportStyleSelection_ReportTemplateNotFound;
                    }
                    else
                    {
                        param.IsValid = true;
                        param.ValidationMessage = string.Empty;
                    }
                }

                if (isInMemoryMode)
                {
                    // Applies the same rule as the analysis check to the plain compound entry, so
                    // a blank compound name is accepted.
                    param = this[keyCompoundReportTemplateSe] as StringParameter;
                    v = param.Value;
                    if (!s_IsBioConfirm && !string.IsNullOrWhiteSpace(v) && !ValidateTemplate(v))
                    {
                        isValid = false;
                        param.IsValid = false;
                        param.ValidationMessage = Resources.PSetReportStyleSelection_ReportTemplateNotFound;
                    }
                    else
                    {
                        param.IsValid = true;
                        param.ValidationMessage = string.Empty;
                    }
                }

                // Target screening, compound discovery and sample purity are checked in every mode
                // through the key chosen above, but only with the BioConfirm flag clear. Unlike
                // the analysis check, an empty name fails here, because no blank test precedes
                // ValidateTemplate.
                param = this[keyTargetScreeningReportTemplateSe] as StringParameter;
                v = param.Value;
                if (!s_IsBioConfirm && !ValidateTemplate(v))
                {
                    isValid = false;
                    param.IsValid = false;
                    param.ValidationMessage = Resources.PSetReportStyleSelection_ReportTemplateNotFound;
                }
                else
                {
                    param.IsValid = true;
                    param.ValidationMessage = string.Empty;
                }

                // For example, with the flag clear and the engine at Xslt, an empty value under
                // KeyCompoundDiscoveryReportTemplateXSL makes ValidateTemplate return false. The
                // entry is then marked invalid, and Validate returns false.
                param = this[keyCompoundDiscoveryReportTemplateSe] as StringParameter;
                v = param.Value;
                if (!s_IsBioConfirm && !ValidateTemplate(v))
                {
                    isValid = false;
                    param.IsValid = false;
                    param.ValidationMessage = Resources.PSetReportStyleSelection_ReportTemplateNotFound;
                }
                else
                {
                    param.IsValid = true;
                    param.ValidationMessage = string.Empty;
                }

                param = this[keySamplePurityReportTemplateSe] as StringParameter;
                v = param.Value;
                if (!s_IsBioConfirm && !ValidateTemplate(v))
                {
                    isValid = false;
                    param.IsValid = false;
                    param.ValidationMessage = Resources.PSetReportStyleSelection_ReportTemplateNotFound;
                }
                else
                {
                    param.IsValid = true;
                    param.ValidationMessage = string.Empty;
                }

                param = this[keyCustomWorkflowReportTemplateSe] as StringParameter;
                v = param.Value;
                // The custom workflow name is checked only when the flag is clear and the engine
                // is Xslt or ReportingRdlc. In in-memory mode the else branch marks it valid
                // whatever its value.
                if (!s_IsBioConfirm && !isInMemoryMode && !ValidateTemplate(v))
                {
                    isValid = false;
                    param.IsValid = false;
                    param.ValidationMessage = Resources.PSetReportStyleSelection_ReportTemplateNotFound;
                }
                else
                {
                    param.IsValid = true;
                    param.ValidationMessage = string.Empty;
                }
                
                param = this[keyIntactProteinReportTemplateSe] as StringParameter;
                v = param.Value;
                // The BioConfirm-only entries invert the flag test and allow an empty value. With
                // the flag set, "" passes and a non-empty name must pass CheckReportTemplate; with
                // the flag clear, every one of them is marked valid. IsNullOrEmpty is used here,
                // so a whitespace name still reaches ValidateTemplate.
                if (s_IsBioConfirm && !string.IsNullOrEmpty(v) && !ValidateTemplate(v))
                {
                    isValid = false;
                    param.IsValid = false;
                    param.ValidationMessage = Resources.PSetReportStyleSelection_ReportTemplateNotFound;
                }
                else
                {
                    param.IsValid = true;
                    param.ValidationMessage = string.Empty;
                }

                param = this[keyProteinDigestReportTemplateSe] as StringParameter;
                v = param.Value;
                if (s_IsBioConfirm && !string.IsNullOrEmpty(v) && !ValidateTemplate(v))
                {
                    isValid = false;
                    param.IsValid = false;
                    param.ValidationMessage = Resources.PSetReportStyleSelection_ReportTemplateNotFound;
                }
                else
                {
                    param.IsValid = true;
                    param.ValidationMessage = string.Empty;
                }

                // The released glycan, target-plus-impurities and sequence confirmation entries
                // are read by their RptBld keys whatever the engine. With the flag set they are
                // checked even under Xslt or the in-memory engine, where UpdateReportableFlags
                // keeps them unreportable.
                param = this[KeyReleasedGlycanReportTemplateRptBld] as StringParameter;
                v = param.Value;
                if (s_IsBioConfirm && !string.IsNullOrEmpty(v) && !ValidateTemplate(v))
                {
                    isValid = false;
                    param.IsValid = false;
                    param.ValidationMessage = Resources.PSetReportStyleSelection_ReportTemplateNotFound;
                }
                else
                {
                    param.IsValid = true;
                    param.ValidationMessage = "";
                }

                param = this[KeyTargetPlusImpuritiesReportTemplateRptBld] as StringParameter;
                v = param.Value;
                if (s_IsBioConfirm && !string.IsNullOrEmpty(v) && !ValidateTemplate(v))
                {
                    isValid = false;
                    param.IsValid = false;
                    param.ValidationMessage = Resources.PSetReportStyleSelection_ReportTemplateNotFound;
                }
                else
                {
                    param.IsValid = true;
                    param.ValidationMessage = "";
                }

                param = this[KeySequenceConfirmationReportTemplateRptBld] as StringParameter;
                v = param.Value;
                if (s_IsBioConfirm && !string.IsNullOrEmpty(v) && !ValidateTemplate(v))
                {
                    isValid = false;
                    param.IsValid = false;
                    param.ValidationMessage = Resources.PSetReportStyleSelection_ReportTemplateNotFound;
                }
                else
                {
                    param.IsValid = true;
                    param.ValidationMessage = "";
                }

                // The method report entry for the current engine is checked for either flag value
                // and with no blank exception, so an empty name always fails.
                param = this[keyDaMethodReportTemplateSe] as StringParameter;
                v = param.Value;
                if (!ValidateTemplate(v))
                {
                    isValid = false;
                    param.IsValid = false;
                    param.ValidationMessage = Resources.PSetReportStyleSelection_ReportTemplateNotFound;
                }
                else
                {
                    param.IsValid = true;
                    param.ValidationMessage = string.Empty;
                }

                // The combined result is stored on the set itself as well as returned to the
                // caller.
                IsValid = isValid;

                // Reportable flags are refreshed after the checks, picking up any engine change
                // since construction. They do not depend on the validation outcome.
                UpdateReportableFlags();

                return isValid;
            }
        }

        /// <summary>
        /// Recomputes IsReportable for the entries from two inputs only, the engine and the cached
        /// BioConfirm flag, without looking at the stored values. For each report kind at most one
        /// variant becomes reportable, because exactly one engine mode is true.
        /// </summary>
        private void UpdateReportableFlags()
        {
            var se = PSetAvailableReportTemplates.Engine;
            var isOnDiskMode = se == ReportTemplateEngine.Xslt;
            var isRdMode = se == ReportTemplateEngine.ReportingRdlc;
            var isInMemoryMode = !isOnDiskMode && !isRdMode;
            
            // Window-level and raw data entries are never reportable, whatever the engine or flag.
            this[KeyRawDataReportTemplate].IsReportable = false;
            this[KeyMSTuneReportTemplate].IsReportable = false;
            this[KeyTableWindowReportTemplate].IsReportable = false;
            this[KeyPlotWindowReportTemplate].IsReportable = false;
            this[KeyPlotWindowSequenceCoverageReportTemplate].IsReportable = false;

            // The acquisition method entry and the available-templates entry are always
            // reportable.
            this[KeyAcqMethodReportTemplate].IsReportable = true;
            this[KeyPSetAvailableReportTemplates].IsReportable = true;

            // The method report depends on the engine alone: the flag is not part of these
            // conditions, so exactly one of its three variants is reportable in every combination.
            this[KeyDAMethodReportTemplate].IsReportable = isInMemoryMode;
            this[KeyDAMethodReportTemplateXSL].IsReportable = isOnDiskMode;
            this[KeyDAMethodReportTemplateRptBld].IsReportable = isRdMode;

            // Each group not tied to BioConfirm is reportable only with the flag clear. For
            // example, with the flag clear and the engine at Xslt, the three analysis entries get
            // false, true, false; with the flag set, all three get false.
            this[KeyAnalysisReportTemplate].IsReportable = !s_IsBioConfirm && isInMemoryMode;
            this[KeyAnalysisReportTemplateXSL].IsReportable = !s_IsBioConfirm && isOnDiskMode;
            this[KeyAnalysisReportTemplateRptBld].IsReportable = !s_IsBioConfirm && isRdMode;

            this[KeyCompoundReportTemplate].IsReportable = !s_IsBioConfirm && isInMemoryMode;
            this[KeyCompoundReportTemplateXSL].IsReportable = !s_IsBioConfirm && isOnDiskMode;
            this[KeyCompoundReportTemplateRptBld].IsReportable = !s_IsBioConfirm && isRdMode;

            this[KeyTargetScreeningReportTemplate].IsReportable = !s_IsBioConfirm && isInMemoryMode;
            this[KeyTargetScreeningReportTemplateXSL].IsReportable = !s_IsBioConfirm && isOnDiskMode;
            this[KeyTargetScreeningReportTemplateRptBld].IsReportable = !s_IsBioConfirm && isRdMode;

            this[KeyCompoundDiscoveryReportTemplate].IsReportable = !s_IsBioConfirm && isInMemoryMode;
            this[KeyCompoundDiscoveryReportTemplateXSL].IsReportable = !s_IsBioConfirm && isOnDiskMode;
            this[KeyCompoundDiscoveryReportTemplateRptBld].IsReportable = !s_IsBioConfirm && isRdMode;

            this[KeySamplePurityReportTemplate].IsReportable = !s_IsBioConfirm && isInMemoryMode;
            this[KeySamplePurityReportTemplateXSL].IsReportable = !s_IsBioConfirm && isOnDiskMode;
            this[KeySamplePurityReportTemplateRptBld].IsReportable = !s_IsBioConfirm && isRdMode;

            // Custom workflow has only an RptBld entry and is reportable only under ReportingRdlc
            // with the flag clear, so in the other two modes it is not reportable.
            this[KeyCustomWorkflowReportTemplateRptBld].IsReportable = !s_IsBioConfirm && isRdMode;

            // The BioConfirm groups mirror the groups above with the flag test inverted, so for
            // either flag value the two families of groups are never reportable together.
            this[KeyIntactProteinReportTemplate].IsReportable = s_IsBioConfirm && isInMemoryMode;
            this[KeyIntactProteinReportTemplateXSL].IsReportable = s_IsBioConfirm && isOnDiskMode;
            this[KeyIntactProteinReportTemplateRptBld].IsReportable = s_IsBioConfirm && isRdMode;

            this[KeyProteinDigestReportTemplate].IsReportable = s_IsBioConfirm && isInMemoryMode;
            this[KeyProteinDigestReportTemplateXSL].IsReportable = s_IsBioConfirm && isOnDiskMode;
            this[KeyProteinDigestReportTemplateRptBld].IsReportable = s_IsBioConfirm && isRdMode;

            // These three exist only as RptBld entries and are reportable only under ReportingRdlc
            // with the flag set.
            this[KeyReleasedGlycanReportTemplateRptBld].IsReportable = s_IsBioConfirm && isRdMode;
            this[KeyTargetPlusImpuritiesReportTemplateRptBld].IsReportable = s_IsBioConfirm && isRdMode;
            this[KeySequenceConfirmationReportTemplateRptBld].IsReportable = s_IsBioConfirm && isRdMode;
        }

        /// <summary>
        /// Overridden ReadXml() method.
        /// </summary>
        /// <param name="reader">XML reader to parse.</param>
        public override void ReadXml(XmlReader reader)
        {
            // The base reader fills the entries first, and the acquisition method value is
            // inspected afterwards, so this call must come before the check below.
            base.ReadXml(reader);
            IStringParameter param = this[KeyAcqMethodReportTemplate] as IStringParameter;
            // Either of these two names is replaced, in both Value and DefaultValue, with
            // "AcqMethodReport", the constructor default. Any other stored name, including an
            // empty one, is kept as read and left for Validate to judge.
            if (param.Value == "AcquisitionMethodReport" ||
                param.Value == "MSAcqMethod")
            {
                param.Value = "AcqMethodReport";
                param.DefaultValue = "AcqMethodReport";
            }
        }

        #endregion

        #region Properties
        /// <summary>
        /// Returns a copy built by the copy constructor through MakeClone, typed as the interface.
        /// The as cast would yield null only if MakeClone returned a type that does not implement
        /// it.
        /// </summary>
        public IPSetReportTemplateSelection Clone()
        {
            return MakeClone() as IPSetReportTemplateSelection;
        }

        /// <summary>
        /// Returns true if this object equals the other PSetReportStyleSelection.
        /// </summary>
        /// <param name="other">Other PSetReportStyleSelection.</param>
        /// <returns>true if equal.</returns>
        public bool Equals(IPSetReportTemplateSelection other)
        {
            // Equality is delegated to the base parameter-set comparison. If other is not an
            // IParameterSet, the as cast passes null to it.
            return base.Equals(other as IParameterSet);
        }

        /// <summary>
        /// Gets or sets the PSetAvailableReportTemplates.
        /// </summary>
        public IPSetAvailableReportTemplates PSetAvailableReportTemplates
        {
            // Reads the nested entry by key. If the stored object does not implement
            // IPSetAvailableReportTemplates, the as cast returns null rather than throwing.
            get { return this[KeyPSetAvailableReportTemplates] as IPSetAvailableReportTemplates; }
            set
            {
                // The setter accepts only the concrete PSetAvailableReportTemplates type. It
                // throws InvalidCastException for any other implementation and also for null,
                // since a null value fails the type pattern.
                if (!(value is PSetAvailableReportTemplates param))
                {
                    throw new System.InvalidCastException("Wrong type of Pset for PSetAvailableReportTemplates.");
                }

                // The incoming set must pass its own Validate before it replaces the stored entry;
                // otherwise ArgumentException is thrown and the existing entry stays in place.
                if (!param.Validate())
                {
                    throw new System.ArgumentException("Invalid PSetAvailableReportTemplates PSet.");
                }

                // The new entry is stored without recomputing reportable flags or revalidating
                // this set; both happen on the next Validate call.
                SetParameter(KeyPSetAvailableReportTemplates, value);
            }
        }
        
        /// <summary>
        /// Gets the report template name for plot window.
        /// </summary>
        public string PlotWindowReportTemplate
        {
            get
            {
                // Getter and setter act directly on the stored entry's Value, with no validation
                // and no change to DefaultValue or the reportable flags. If the cast yielded null,
                // the access would throw NullReferenceException; the other string properties below
                // behave the same way.
                var param = this[KeyPlotWindowReportTemplate] as IStringParameter;
                return param.Value;
            }
            set
            {
                var param = this[KeyPlotWindowReportTemplate] as IStringParameter;
                param.Value = value;
            }
        }

        /// <summary>
        /// Gets the report template name for plot window in sequence coverage report (only relevant for RdlEngine).
        /// </summary>
        public string PlotWindowSequenceCoverageReportTemplate
        {
            get
            {
                // Like the plot window entry, this one is never validated and never reportable
                // within this class.
                var param = this[KeyPlotWindowSequenceCoverageReportTemplate] as IStringParameter;
                return param.Value;
            }
            set
            {
                var param = this[KeyPlotWindowSequenceCoverageReportTemplate] as IStringParameter;
                param.Value = value;
            }
        }

        /// <summary>
        /// Gets the report template name for raw data window.
        /// </summary>
        public string RawDataReportTemplate
        {
            get
            {
                var param = this[KeyRawDataReportTemplate] as IStringParameter;
                return param.Value;
            }
            set
            {
                var param = this[KeyRawDataReportTemplate] as IStringParameter;
                param.Value = value;
            }
        }

        /// <summary>
        /// Gets the report template name for table window.
        /// </summary>
        public string TableWindowReportTemplate
        {
            get
            {
                var param = this[KeyTableWindowReportTemplate] as IStringParameter;
                return param.Value;
            }
            set
            {
                var param = this[KeyTableWindowReportTemplate] as IStringParameter;
                param.Value = value;
            }
        }


        /// <summary>
        /// Gets the file name for compound report template (relevant for in memory report engine). 
        /// </summary>
        public string AnalysisReportTemplate
        {
            get
            {
                // This is the plain analysis entry. Validate checks it only when the engine is
                // neither Xslt nor ReportingRdlc, and VGetParameter copies its value into a
                // missing XSL analysis entry.
                var param = this[KeyAnalysisReportTemplate] as IStringParameter;
                return param.Value;
            }
            set
            {
                var param = this[KeyAnalysisReportTemplate] as IStringParameter;
                param.Value = value;
            }
        }

        /// <summary>
        /// Gets the file name for compound report template (relevant for XSLT 2 report engine). 
        /// </summary>
        public string AnalysisReportTemplateXSL
        {
            get
            {
                // Once the XSL analysis entry exists, setting it does not affect the plain entry,
                // and changes to the plain entry do not reach it.
                var param = this[KeyAnalysisReportTemplateXSL] as IStringParameter;
                return param.Value;
            }
            set
            {
                var param = this[KeyAnalysisReportTemplateXSL] as IStringParameter;
                param.Value = value;
            }
        }

        /// <summary>
        /// Gets the report template name for MS tune report.
        /// </summary>
        public string MSTuneReportTemplate
        {
            get
            {
                var param = this[KeyMSTuneReportTemplate] as IStringParameter;
                return param.Value;
            }
            set
            {
                var param = this[KeyMSTuneReportTemplate] as IStringParameter;
                param.Value = value;
            }
        }


        /// <summary>
        /// Gets the file name for method report (qual or bioconfirm) template (relevant for in memory report engine).
        /// </summary>
        public string DAMethodReportTemplate
        {
            get
            {
                // Which of this entry, its XSL counterpart and its RptBld counterpart Validate
                // checks depends on the engine at validation time. Writing one of them does not
                // update the other two.
                var param = this[KeyDAMethodReportTemplate] as IStringParameter;
                return param.Value;
            }
            set
            {
                var param = this[KeyDAMethodReportTemplate] as IStringParameter;
                param.Value = value;
            }
        }

        /// <summary>
        /// Gets the file name for method report (qual or bioconfirm) template (relevant for XSLT 2 report engine).
        /// </summary>
        public string DAMethodReportTemplateXSL
        {
            get
            {
                var param = this[KeyDAMethodReportTemplateXSL] as IStringParameter;
                return param.Value;
            }
            set
            {
                var param = this[KeyDAMethodReportTemplateXSL] as IStringParameter;
                param.Value = value;
            }
        }


        /// <summary>
        /// Gets the report template name for DA method report.
        /// </summary>
        public string AcqMethodReportTemplate
        {
            get
            {
                // A value set here is checked by every Validate call, whatever the engine or flag.
                var param = this[KeyAcqMethodReportTemplate] as IStringParameter;
                return param.Value;
            }
            set
            {
                var param = this[KeyAcqMethodReportTemplate] as IStringParameter;
                param.Value = value;
            }
        }


        /// <summary>
        /// Gets the file name for compound report template (relevant for in memory report engine). 
        /// </summary>
        public string CompoundReportTemplate
        {
            get
            {
                // Like the plain analysis entry, this is checked only in in-memory mode, a blank
                // value is accepted there, and VGetParameter copies it into a missing XSL compound
                // entry.
                var param = this[KeyCompoundReportTemplate] as IStringParameter;
                return param.Value;
            }
            set
            {
                var param = this[KeyCompoundReportTemplate] as IStringParameter;
                param.Value = value;
            }
        }

        /// <summary>
        /// Gets the file name for compound report template (relevant for XSLT 2 reprt engine). 
        /// </summary>
        public string CompoundReportTemplateXSL
        {
            get
            {
                var param = this[KeyCompoundReportTemplateXSL] as IStringParameter;
                return param.Value;
            }
            set
            {
                var param = this[KeyCompoundReportTemplateXSL] as IStringParameter;
                param.Value = value;
            }
        }

        /// <summary>
        /// Gets the file name for intact protein (biomolecule) report template (relevant for in memory report engine). 
        /// </summary>
        public string IntactProteinReportTemplate
        {
            get
            {
                // Validate checks this plain entry only under an engine other than Xslt or
                // ReportingRdlc, with the BioConfirm flag set and a non-empty value.
                var param = this[KeyIntactProteinReportTemplate] as IStringParameter;
                return param.Value;
            }
            set
            {
                var param = this[KeyIntactProteinReportTemplate] as IStringParameter;
                param.Value = value;
            }
        }

        /// <summary>
        /// Gets the file name intact protein (biomolecule) report template (relevant for XSLT 2 report engine). 
        /// </summary>
        public string IntactProteinReportTemplateXSL
        {
            get
            {
                // Validate reads this entry only when the engine is Xslt, and it fails only with
                // the flag set and a non-empty name that CheckReportTemplate rejects.
                var param = this[KeyIntactProteinReportTemplateXSL] as IStringParameter;
                return param.Value;
            }
            set
            {
                var param = this[KeyIntactProteinReportTemplateXSL] as IStringParameter;
                param.Value = value;
            }
        }

        /// <summary>
        /// Gets the file name for protein digest (biomolecule) report template (relevant for in memory report engine). 
        /// </summary>
        public string ProteinDigestReportTemplate
        {
            get
            {
                var param = this[KeyProteinDigestReportTemplate] as IStringParameter;
                return param.Value;
            }
            set
            {
                var param = this[KeyProteinDigestReportTemplate] as IStringParameter;
                param.Value = value;
            }
        }

        /// <summary>
        /// Gets the file name for protein digest (biomolecule) report template (relevant for XSLT 2 report engine). 
        /// </summary>
        public string ProteinDigestReportTemplateXSL
        {
            get
            {
                var param = this[KeyProteinDigestReportTemplateXSL] as IStringParameter;
                return param.Value;
            }
            set
            {
                var param = this[KeyProteinDigestReportTemplateXSL] as IStringParameter;
                param.Value = value;
            }
        }

        /// <summary>
        /// Gets the file name for target screening report template (relevant for in memory report engine). 
        /// </summary>
        public string TargetScreeningReportTemplate
        {
            get
            {
                // Validate checks this entry only with the flag clear and an engine other than
                // Xslt or ReportingRdlc. An empty value then fails.
                var param = this[KeyTargetScreeningReportTemplate] as IStringParameter;
                return param.Value;
            }
            set
            {
                var param = this[KeyTargetScreeningReportTemplate] as IStringParameter;
                param.Value = value;
            }
        }

        /// <summary>
        /// Gets the file name for target screening  report template (relevant for XSLT 2 report engine). 
        /// </summary>
        public string TargetScreeningReportTemplateXSL
        {
            get
            {
                var param = this[KeyTargetScreeningReportTemplateXSL] as IStringParameter;
                return param.Value;
            }
            set
            {
                var param = this[KeyTargetScreeningReportTemplateXSL] as IStringParameter;
                param.Value = value;
            }
        }

        /// <summary>
        /// Gets the file name for compound discovery report template (relevant for in memory report engine). 
        /// </summary>
        public string CompoundDiscoveryReportTemplate
        {
            get
            {
                var param = this[KeyCompoundDiscoveryReportTemplate] as IStringParameter;
                return param.Value;
            }
            set
            {
                var param = this[KeyCompoundDiscoveryReportTemplate] as IStringParameter;
                param.Value = value;
            }
        }

        /// <summary>
        /// Gets the file name for compound discovery report template (relevant for XSLT 2 report engine). 
        /// </summary>
        public string CompoundDiscoveryReportTemplateXSL
        {
            get
            {
                var param = this[KeyCompoundDiscoveryReportTemplateXSL] as IStringParameter;
                return param.Value;
            }
            set
            {
                var param = this[KeyCompoundDiscoveryReportTemplateXSL] as IStringParameter;
                param.Value = value;
            }
        }

        /// <summary>
        /// Gets the file name for sample purity report template (relevant for in memory report engine). 
        /// </summary>
        public string SamplePurityReportTemplate
        {
            get
            {
                var param = this[KeySamplePurityReportTemplate] as IStringParameter;
                return param.Value;
            }
            set
            {
                var param = this[KeySamplePurityReportTemplate] as IStringParameter;
                param.Value = value;
            }
        }

        /// <summary>
        /// Gets the file name for sample purity report template (relevant for XSLT 2 report engine). 
        /// </summary>
        public string SamplePurityReportTemplateXSL
        {
            get
            {
                var param = this[KeySamplePurityReportTemplateXSL] as IStringParameter;
                return param.Value;
            }
            set
            {
                var param = this[KeySamplePurityReportTemplateXSL] as IStringParameter;
                param.Value = value;
            }
        }

        /// <summary>
        /// Gets the folder path for report templates.
        /// </summary>
        public string ReportTemplateFolderPath
        {
            // Both directions go through the Path of the nested available-templates entry, so this
            // property and that entry share one stored value. The explicit cast throws
            // InvalidCastException if the entry under that key is of another type.
            get
            {
                // Always return absolute path
                return CoreUtilities.ConvertProjectPathToAbsolutePath(((IPSetAvailableReportTemplates) this[KeyPSetAvailableReportTemplates]).Path);
            }
            set
            {
                // Convert absolute path to project path
                ((IPSetAvailableReportTemplates) this[KeyPSetAvailableReportTemplates]).Path = CoreUtilities.ConvertAbsolutePathToProjectPath(value);
            }
        }

        #endregion

        #region Properties (IParameters for */rdlb in memory report engine).rdlc

        /// <summary>
        /// Gets the file name report template (relevant for in memory report engine). 
        /// </summary>
        public string AnalysisReportTemplateRptBld
        {
            get
            {
                // Validate does not check this entry in any mode. It becomes reportable only under
                // ReportingRdlc with the flag clear.
                var param = this[KeyAnalysisReportTemplateRptBld] as IStringParameter;
                return param.Value;
            }
            set
            {
                var param = this[KeyAnalysisReportTemplateRptBld] as IStringParameter;
                param.Value = value;
            }
        }


        /// <summary>
        /// Gets the file name for compound report template (relevant for in memory report engine). 
        /// </summary>
        public string CompoundReportTemplateRptBld
        {
            get
            {
                var param = this[KeyCompoundReportTemplateRptBld] as IStringParameter;
                return param.Value;
            }
            set
            {
                var param = this[KeyCompoundReportTemplateRptBld] as IStringParameter;
                param.Value = value;
            }
        }


        /// <summary>
        /// Gets the file name for method report (qual or bioconfirm) template (relevant for in memory report engine).
        /// </summary>
        public string DAMethodReportTemplateRptBld
        {
            get
            {
                // Validate checks this entry when the engine is ReportingRdlc, for either flag
                // value, and rejects an empty name.
                var param = this[KeyDAMethodReportTemplateRptBld] as IStringParameter;
                return param.Value;
            }
            set
            {
                var param = this[KeyDAMethodReportTemplateRptBld] as IStringParameter;
                param.Value = value;
            }
        }

        /// <summary>
        /// Gets the file name for intact protein (biomolecule) report template (relevant for in memory report engine). 
        /// </summary>
        public string IntactProteinReportTemplateRptBld
        {
            get
            {
                var param = this[KeyIntactProteinReportTemplateRptBld] as IStringParameter;
                return param.Value;
            }
            set
            {
                var param = this[KeyIntactProteinReportTemplateRptBld] as IStringParameter;
                param.Value = value;
            }
        }

  
        /// <summary>
        /// Gets the file name for protein digest (biomolecule) report template (relevant for in memory report engine). 
        /// </summary>
        public string ProteinDigestReportTemplateRptBld
        {
            get
            {
                var param = this[KeyProteinDigestReportTemplateRptBld] as IStringParameter;
                return param.Value;
            }
            set
            {
                var param = this[KeyProteinDigestReportTemplateRptBld] as IStringParameter;
                param.Value = value;
            }
        }

   
        /// <summary>
        /// Gets the file name for sample purity report template (relevant for in memory report engine). 
        /// </summary>
        public string SamplePurityReportTemplateRptBld
        {
            get
            {
                var param = this[KeySamplePurityReportTemplateRptBld] as IStringParameter;
                return param.Value;
            }
            set
            {
                var param = this[KeySamplePurityReportTemplateRptBld] as IStringParameter;
                param.Value = value;
            }
        }

        /// <summary>
        /// Gets the file name for target screening report template (relevant for in memory report engine). 
        /// </summary>
        public string TargetScreeningReportTemplateRptBld
        {
            get
            {
                var param = this[KeyTargetScreeningReportTemplateRptBld] as IStringParameter;
                return param.Value;
            }
            set
            {
                var param = this[KeyTargetScreeningReportTemplateRptBld] as IStringParameter;
                param.Value = value;
            }
        }

      

        /// <summary>
        /// Gets the file name for compound discovery report template (relevant for in memory report engine). 
        /// </summary>
        public string CompoundDiscoveryReportTemplateRptBld
        {
            get
            {
                var param = this[KeyCompoundDiscoveryReportTemplateRptBld] as IStringParameter;
                return param.Value;
            }
            set
            {
                var param = this[KeyCompoundDiscoveryReportTemplateRptBld] as IStringParameter;
                param.Value = value;
            }
        }

        /// <summary>
        /// Gets the file name for custom workflow report template (relevant for in memory report engine). 
        /// </summary>
        public string CustomWorkflowReportTemplateRptBld
        {
            get
            {
                // Its default is "Analysis", the same as the analysis RptBld entry, but the two
                // are independent entries, and changing one leaves the other as it is.
                var param = this[KeyCustomWorkflowReportTemplateRptBld] as IStringParameter;
                return param.Value;
            }
            set
            {
                var param = this[KeyCustomWorkflowReportTemplateRptBld] as IStringParameter;
                param.Value = value;
            }
        }

        /// <summary>
        /// Gets the file name for released glycan report template.
        /// </summary>
        public string ReleasedGlycanReportTemplateRptBld
        {
            get
            {
                // Validate checks this entry in any engine mode whenever the BioConfirm flag is
                // set and the value is non-empty.
                var param = this[KeyReleasedGlycanReportTemplateRptBld] as IStringParameter;
                return param.Value;
            }
            set
            {
                var param = this[KeyReleasedGlycanReportTemplateRptBld] as IStringParameter;
                param.Value = value;
            }
        }

        /// <summary>
        /// Gets the file name for target + impuritied report template.
        /// </summary>
        public string TargetPlusImpuritiesReportTemplateRptBld
        {
            get
            {
                var param = this[KeyTargetPlusImpuritiesReportTemplateRptBld] as IStringParameter;
                return param.Value;
            }
            set
            {
                var param = this[KeyTargetPlusImpuritiesReportTemplateRptBld] as IStringParameter;
                param.Value = value;
            }
        }

        /// <summary>
        /// Gets the file name for sequence confirmation report template.
        /// </summary>
        public string SequenceConfirmationReportTemplateRptBld
        {
            get
            {
                var param = this[KeySequenceConfirmationReportTemplateRptBld] as IStringParameter;
                return param.Value;
            }
            set
            {
                var param = this[KeySequenceConfirmationReportTemplateRptBld] as IStringParameter;
                param.Value = value;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns true only for a non-empty name that CheckReportTemplate accepts. Null and ""
        /// return false without consulting the template list, while whitespace-only names are
        /// passed on to CheckReportTemplate.
        /// </summary>
        private bool ValidateTemplate(string templateName)
        {
            bool isValid = false;

            if (string.IsNullOrEmpty(templateName))
            {
                isValid = false;
            }

            else if (PSetAvailableReportTemplates.CheckReportTemplate(templateName))
            {
                isValid = true;
            }

            return isValid;
        }

        /// <summary>
        /// These expose the two private method-report names so other code can compare against the
        /// defaults this class assigns. Because they are properties rather than constants, their
        /// values are read at run time instead of being copied into callers.
        /// </summary>
        public static string GetBioConfirmMethodReportTemplateName => BioConfirmMethodReportTemplateName;
        public static string GetQualMethodReportTemplateName => QualMethodReportTemplateName;

        #endregion
    }
}
