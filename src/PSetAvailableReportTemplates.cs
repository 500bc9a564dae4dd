/*
 * Holds the report template settings for the report generator as a parameter set: a folder path
 * under KeyPath, an engine under KeyEngine, and one template definition per discovered template
 * under numeric keys taken from the set's Count. The definitions are built lazily: CountTemplates
 * and GetReportTemplate call ParseAndInsertTemplates while m_isInitialized is false, and setting
 * Path or Engine clears that flag so the next read rescans. GetAllTemplates picks the source by
 * engine: Excel .xlt/.xltx files when the engine is neither Crystal nor RDLC, typed .xslt files
 * for Crystal, and for RDLC the QualMethod .xslt files plus ReportBuilder .template.xml files.
 * ProcessRptTemplateFolderPath checks a folder and may replace it with the default folder, and
 * Validate and ReadXml store its result back into the path.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Resources;
using System.Reflection;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Serialization;
using System.Globalization;
using System.Diagnostics;


namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// This parameter set describes a set of report templates available to the report generator.
    /// </summary>
    [Serializable]
    public class PSetAvailableReportTemplates : ParameterSet, IPSetAvailableReportTemplates
    {
        /// <summary>
        /// Report type strings found in templates; ParseAndInsertTemplates maps them to
        /// ReportStyleType values, and GetAllTemplates produces several of them from ReportBuilder
        /// designer types. AcqMethodTemplate has no entry in that mapping, so a template of that
        /// type becomes User.
        /// </summary>
        private const String GraphicTemplate = "Plot Window";
        private const String AnalysisTemplate = "QualAnalysis";
        private const String TableTemplate = "Table Window";
        private const String QuantTemplate = "Quantitative";
        private const String MSTuneTemplate = "MS Tune";
        private const String DAMethodTemplate = "QualMethod";
        private const String AcqMethodTemplate = "MSAcqMethod";
        private const String CompoundTemplate = "QualCompound";
        private const String ProteinTemplate = "IntactProteinCompound";
        private const String DigestTemplate = "ProteinDigestCompound";
        private const String GlycanTemplate = "ReleasedGlycanCompound";
        private const String TargetPlusImpuritiesTemplate = "TargetPlusImpurities";
        private const String SequenceConfirmationTemplate = "SequenceConfirmation";
        private const String CompoundDiscoveryTemplate = "CompoundDiscovery";
        private const String SamplePurityTemplate = "SamplePurity";
        private const String TargetScreeningTemplate = "TargetScreening";

        /// <summary>
        /// File extensions used by CheckReportTemplate and GetAllTemplates; TemplateRptBldExtension
        /// is matched as a case-insensitive suffix, so Name.template.xml yields the template name
        /// Name.
        /// </summary>
        internal const string TemplateExtension = ".xlt";
        internal const string Template2007Extension = ".xltx";
        private const string TemplateRDLExtension = ".rdlc";
        internal const string TemplateXSLExtension = ".xslt";
        internal const string TemplateRptBldExtension = ".template.xml";


        private const string XSLReportType = "AgilentReportType";

        private static readonly TraceSwitch ts =
            new TraceSwitch("PSetAvailableReportTemplates", "PSetAvailableReportTemplates debug");
        /// <summary>
        /// False until ParseAndInsertTemplates has filled the entries for the current Path and
        /// Engine. The Path and Engine setters set it back to false, and so does a scan that ends
        /// in an MSDAApplicationException.
        /// </summary>
        private bool m_isInitialized;
        /// <summary>
        /// Path to key report templates.
        /// </summary>
        public static readonly string KeyPath = "Path";
        /// <summary>
        /// Engine to use
        /// </summary>
        public const string KeyEngine = "Engine";

        /// <summary>
        /// Engine given to every newly created Engine parameter; it is read once, when the type is
        /// initialized, from the DefaultReportTemplateEngine application setting, with RDLC passed
        /// as the fallback.
        /// </summary>
        protected static ReportTemplateEngine s_engineDefault = BaseUtilities.GetAppConfigSetting("DefaultReportTemplateEngine", ReportTemplateEngine.RDLC);


        /// <summary>
        /// True when the Engine parameter was created with the default because the set had no
        /// Engine entry (see VGetParameter), and false when an obsolete Engine entry was read from
        /// XML.
        /// </summary>
        protected bool m_engineMigrated;

        /// <summary>
        /// The default constructor.
        /// </summary>
        public PSetAvailableReportTemplates()
            : base()
        {
            // Path starts at the culture-specific default template folder, converted to a project
            // path under BioConfirm or Sequence Manager, and Engine starts at s_engineDefault. No
            // templates are scanned until they are first requested.
            try
            {
                string defaultTemplateFolderPath = CoreUtilities.GetCultureSpecificTemplateFolderPath();

                if (AppFeatureConfig.IsBioconfirm() || AppFeatureConfig.IsSequenceManager()) //Sequence Manager or BioConfirm
                {
                    defaultTemplateFolderPath = CoreUtilities.ConvertGenericToProjectPath(defaultTemplateFolderPath);
                }

                StringParameter param = new StringParameter();
                this.SetParameter(PSetAvailableReportTemplates.KeyPath, param);
                param = this.GetParameter(PSetAvailableReportTemplates.KeyPath) as StringParameter;
                param.Value = defaultTemplateFolderPath;
                param.DefaultValue = defaultTemplateFolderPath;
                param.DisplayName = Resources.PSetAvailableReportTemplates_TemplateFolder;

                m_isInitialized = false;

                CreateEngine();
            }
            finally
            {
                Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
            }
        }

        /// <summary>
        /// A copy constructor; constructs a deep copy of the given object.
        /// </summary>
        public PSetAvailableReportTemplates(PSetAvailableReportTemplates source) 
        {
            // CopyFrom brings over the parameters; the two flags are copied separately because
            // they live outside the parameter set.
            CopyFrom(source);
            m_isInitialized = source.m_isInitialized;
            m_engineMigrated = source.m_engineMigrated;
        }

        /// <summary>
        /// Both Clone and the base cloning path end here, so a clone carries the initialization and
        /// migration flags as well.
        /// </summary>
        protected override IParameter MakeClone()
        {
            return new PSetAvailableReportTemplates(this);
        }
        
        #region public methods

        /// <summary>
        /// Validate our state; returns true if passed, false if failed.
        /// </summary>
        public override bool Validate()
        {
            // Runs under the instance lock, as GetReportTemplate and AppendReportTemplate do. A
            // path that passes base validation is resolved through ProcessRptTemplateFolderPath.
            // If that call substitutes the default folder, the stored value becomes the
            // project-path form of the new folder. If it throws because the folder is missing or
            // lies outside the compliance root, the path parameter and the set become invalid and
            // carry the exception message.
            lock (this)
            {
                // Parent validate:
                bool result = base.Validate();
                if (result)
                {
                    StringParameter param = base[PSetAvailableReportTemplates.KeyPath] as StringParameter;

                    // absolutePath is only the baseline for the comparison below;
                    // ProcessRptTemplateFolderPath does its own conversion of the stored value.
                    string absolutePath = CoreUtilities.ConvertProjectPathToAbsolutePath(param.Value);
                    try
                    {
                        string resolvedPath;
                        ProcessRptTemplateFolderPath(param.Value, out resolvedPath);
                        if (resolvedPath != absolutePath)
                        {
                            param.Value = CoreUtilities.ConvertAbsolutePathToProjectPath(resolvedPath);
                        }
                    }
                    catch (Exception e)
                    {
                        result = false;
                        param.IsValid = false;
                        param.ValidationMessage = e.Message;
                    }
                }
                base.IsValid = result;
                return result;
            }
        }

        // true if the 2 parameter sets are equal; implementation of IEquatable<IParameter>.Equals()
        public override bool Equals(IParameter other)
        {
            // All three Equals overloads treat two sets as equal when their absolute Path and
            // their Engine match; template entries, flags and validity are not compared.
            PSetAvailableReportTemplates otherAsAvailableReportTemplates
                = other as PSetAvailableReportTemplates;
            if (otherAsAvailableReportTemplates != null)
            {
                return otherAsAvailableReportTemplates.Path.Equals(Path)
                       && otherAsAvailableReportTemplates.Engine.Equals(Engine); 
            }
            return false; // not same object type, thus not equal
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        // true if the 2 parameter sets are equal; implementation of IEquatable<IParameterSet>.Equals()
        public override bool Equals(IParameterSet other)
        {
            PSetAvailableReportTemplates otherAsAvailableReportTemplates
                = other as PSetAvailableReportTemplates;
            if (otherAsAvailableReportTemplates != null)
            {
                return otherAsAvailableReportTemplates.Path.Equals(this.Path)
                       && otherAsAvailableReportTemplates.Engine.Equals(Engine); 
            }
            return false; // not same object type, thus not equal
        }

        // true if the 2 parameter sets are equal; implementation of System.Object.Equals()
        public override bool Equals(object other)
        {
            PSetAvailableReportTemplates otherAsAvailableReportTemplates
                = other as PSetAvailableReportTemplates;
            if (otherAsAvailableReportTemplates != null)
            {
                return otherAsAvailableReportTemplates.Path.Equals(this.Path)
                       && otherAsAvailableReportTemplates.Engine.Equals(Engine);
            }
            return false; //< not same object type, thus not equal
        }

        /// <summary>
        /// Reads an object from an XML reader.
        /// </summary>
        /// <param name="reader">Reader from which to read.</param>
        public override void ReadXml(XmlReader reader)
        {
            // After the base class reads the stored parameters, the path goes through two repair
            // steps, and each step keeps the current value if it throws.
            base.ReadXml(reader);

            //1M1P-21243 fix the C:\Data in the Custom Template Folder path due to incomplete
            //folder path protection when creating a new workstation solution
            //this is a last resort, because customer may move the report template folder to D.
            try
            {
                StringParameter param = base[PSetAvailableReportTemplates.KeyPath] as StringParameter;
                string valueStr = param.Value;
                // The path is moved to the current customer home drive and made generic. If it
                // then equals a default folder for another culture, that culture name is replaced
                // with the current one. For example, .../en-US/A4 read while the UI culture is ja
                // becomes .../ja/A4. String.Replace swaps every occurrence of the name in the
                // path.
                valueStr = CoreUtilities.MigrateCustomerHomeDrive(valueStr);
                valueStr = CoreUtilities.ConvertAbsolutePathToGenericPath(valueStr);
                CultureInfo dummy = null;
                string tempValue = GetCurrentCultureName();
                string newTemplateFolderPath = valueStr;
                if (IsCultureSpecificTemplateFolderPath(valueStr, out dummy) && dummy.Name != tempValue)
                {
                    newTemplateFolderPath = valueStr.Replace(dummy.Name, tempValue);
                }
                param.Value = newTemplateFolderPath;
            }
            catch
            { 
                //swallow the exception silently. leave template folder path as is.
            }
            //1M1P-2140 even if it's a valid project-based path, check if the underlying directory actually exists
            // if not, fix it.  in extreme cases set it to an installer-based default. This is based on product spec 44-06.
            try
            {
                StringParameter param = (base[PSetAvailableReportTemplates.KeyPath] as StringParameter);
                // The path is then resolved to a folder that exists and contains templates. A
                // fallback folder chosen by ProcessRptTemplateFolderPath is stored in project-path
                // form, while a folder that fails its checks keeps the value from the first step.
                string absolutePath = CoreUtilities.ConvertProjectPathToAbsolutePath(param.Value);

                string resolvedPath;
                ProcessRptTemplateFolderPath(absolutePath, out resolvedPath);

                if (resolvedPath != absolutePath)
                {
                    param.Value = CoreUtilities.ConvertAbsolutePathToProjectPath(resolvedPath);
                }
            }
            catch
            {
                //swallow the exception silently. leave template folder path as is.
            }
        }

        protected override void VReadObsoleteParameter(string paramUsageKey, XmlReader reader)
        {
            // An Engine entry stored in the obsolete form gets a fresh Engine parameter, loaded
            // from that XML subtree, and EngineMigrated becomes false because the engine came from
            // the file. Other obsolete keys are ignored.
            if (paramUsageKey == KeyEngine)
            {
                m_engineMigrated = false;

                Agilent.MassSpectrometry.DataAnalysis.Parameter param = CreateEngine();
                param.ReadXml(reader.ReadSubtree());
            }
        }

        protected override IParameter VGetParameter(string key)
        {
            // A set loaded without an Engine entry gets one holding the default engine on first
            // request, and EngineMigrated then reports true.
            if (key == KeyEngine && !this.ContainsKey(key))
            {
                m_engineMigrated = true;
                CreateEngine();
            }
            return base.VGetParameter(key);
        }

        /// <summary>
        /// Creates the report engine parameter and sets it to the default engine.
        /// </summary>
        /// <returns>The engine parameter.</returns>
        protected Parameter CreateEngine()
        {
            // Replaces any existing Engine entry with a new one limited to the Agilent, Crystal
            // and RDLC choices, whose value and default are s_engineDefault. It returns the
            // instance that GetParameter gives back, so VReadObsoleteParameter can load XML into
            // it.
            EnumParameter<ReportTemplateEngine> engine = new EnumParameter<ReportTemplateEngine>();
            this.SetParameter(PSetAvailableReportTemplates.KeyEngine, engine);
            engine = this.GetParameter(PSetAvailableReportTemplates.KeyEngine) as EnumParameter<ReportTemplateEngine>;
            engine.ValueChoices = new ReportTemplateEngine[] {ReportTemplateEngine.Agilent, ReportTemplateEngine.Crystal, ReportTemplateEngine.RDLC};
            engine.Value = s_engineDefault;
            engine.DefaultValue =s_engineDefault;
            engine.DisplayName = Resources.PSetAvailableReportTemplates_ReportEngine;
            return engine;
        }

        public IPSetAvailableReportTemplates Clone()
        {
            return this.MakeClone() as IPSetAvailableReportTemplates;
        }

        public bool Equals(IPSetAvailableReportTemplates other)
        {
            // Delegates to the object overload, so the same Path and Engine comparison applies;
            // null or another type gives false.
            return this.Equals((object)other);
        }

        public int CountTemplates
        {
            get
            {
                // Triggers the lazy scan when needed, then returns the base set's Count, the same
                // Count that AppendReportTemplate uses to key new entries.
                if (!m_isInitialized)
                {
                    ParseAndInsertTemplates(this.Path);
                }
                return base.Count;
            }
        }

        public IPSetReportTemplateDefinition GetReportTemplate(int index)
        {
            // The key is index formatted with CurrentUICulture, matching how AppendReportTemplate
            // builds keys. A missing key is traced and yields null, and so does an entry that is
            // not a template definition.
            lock (this)
            {
                try
                {
                    if (!m_isInitialized)
                    {
                        ParseAndInsertTemplates(this.Path);
                    }
                    return this.GetParameter(
                            index.ToString(CultureInfo.CurrentUICulture))
                        as IPSetReportTemplateDefinition;
                }
                catch (KeyNotFoundException e)
                {
                    Trace.WriteLineIf(ts.TraceInfo, e.ToString());
                }
            }
            return null;
        }

        /// <summary>
        /// Protected method called by NewParameterForID; allows our derived class to call the base
        /// class's NewParameterForID and do nothing more if the parameters between 0 and Count 
        /// have already been added.
        /// </summary>
        protected override IParameter NewParameterForID(string internalID)
        {
            // Supplies a blank PSetReportTemplateDefinition for a numeric ID at or above Count,
            // for example ID 5 when Count is 5. Lower numeric IDs get null, and so do non-numeric
            // IDs such as Path, because Convert throws for them.
            IParameter newParam = null;
            try
            {
                int index = Convert.ToInt32(internalID, CultureInfo.CurrentUICulture);
                if (index >= Count)
                    newParam = new PSetReportTemplateDefinition();
            }
            catch
            {
            }
            return newParam;
        }

        protected override void VCopyFrom(IParameterSet source, bool fireChangeEvent)
        {
            base.VCopyFrom(source, fireChangeEvent);
        }

        /// <summary>
        /// Checks to see if the report templates exist.
        /// </summary>
        /// <param name="templateName">The name of the report template to be checked</param>
        public bool CheckReportTemplate(string templateName)
        {
            // Looks in the install template folder when the compliance check is true, and in Path
            // otherwise, trying extensions in order and stopping at the first file found. When the
            // engine is neither Crystal nor RDLC it tries .xlt, then .xltx; every engine tries
            // .rdlc; Crystal then tries .xslt; RDLC tries .xslt and then a ReportBuilder file. For
            // example, with RDLC and the name Foo it tests Foo.rdlc, then Foo.xslt, then
            // Path\Foo.template.xml.
            bool existsBool = false;
            EnumParameter<ReportTemplateEngine> engineParam = base[KeyEngine] as EnumParameter<ReportTemplateEngine>;
            bool isCrystal = engineParam.Value == ReportTemplateEngine.Crystal;
            bool isRDLC = engineParam.Value == ReportTemplateEngine.RDLC;
            
            //check hardcoded path of the report templates folder in \Install folder
            string templateFolderPath = CoreUtilities.ConvertGenericPathToAbsolutePath(CoreUtilities.GetCultureSpecificTemplateFolderPath());
            
            //Check the default path seen in the  analysis method's report options dialog
            string workbenchFolderPath = Path;
            
            //If the IsCompliant check for the existence of the report templates in the install folder.
            string searchPath = AppFeatureConfig.IsCompliant() ? templateFolderPath : workbenchFolderPath;

            //check for the .xlt template
            if ((!isCrystal && !isRDLC) && File.Exists(searchPath + System.IO.Path.DirectorySeparatorChar + templateName + TemplateExtension))
            {
                existsBool = true;
            }
                //check for the .xltx template
            else if ((!isCrystal && !isRDLC) && File.Exists(searchPath + System.IO.Path.DirectorySeparatorChar + templateName + Template2007Extension))
            {
                existsBool = true;
            }
            else if (File.Exists(searchPath + System.IO.Path.DirectorySeparatorChar + templateName + TemplateRDLExtension))
            {
                existsBool = true;
            }
            else if (isCrystal && File.Exists(System.IO.Path.Combine(searchPath, templateName + TemplateXSLExtension)))
            {
                existsBool = true;
            }
            else if (isRDLC)
            {
                if (File.Exists(System.IO.Path.Combine(searchPath, templateName + TemplateXSLExtension)))
                {
                    existsBool = true;
                }
                else // check if a ReportBuilder template (.template.xml) of this name exists
                {
                    // The ReportBuilder file is looked for under Path rather than searchPath,
                    // through IBaseIOUtils rather than File, and joined with that utility's
                    // separator.
                    string file = string.Join(
                        BaseIOUtils.IBaseIOUtils.DirectorySeparatorChar.ToString(),
                        new string[] {Path, templateName + TemplateRptBldExtension});

                    // I might not have a connection, but don't wish to crash
                    try
                    {
                        // A ConnectionLostException here leaves the result false instead of
                        // propagating.
                        if (BaseIOUtils.IBaseIOUtils.FileExists(file))
                        {
                            existsBool = true;
                        }

                    }
                    catch (ConnectionLostException) //Eat connection exception
                    { }
                }
            }

            return existsBool;
        }

        #endregion


        #region public properties
        /// <summary>
        /// The internal value of "Path".
        /// </summary>
        public string Path
        {
            get
            {
                // The stored value is a project path. Reads convert it to an absolute path and
                // writes convert back, so Equals and the scans work with absolute paths.
                StringParameter param = base[KeyPath] as StringParameter;
                return CoreUtilities.ConvertProjectPathToAbsolutePath(param.Value);
            }
            set
            {
                StringParameter param = base[KeyPath] as StringParameter;
                param.Value = CoreUtilities.ConvertAbsolutePathToProjectPath(value);
                // A new folder means new templates, so the cached entries are marked stale.
                m_isInitialized = false;
            }
        }

        /// <summary>
        /// Report template engine to use.
        /// </summary>
        public ReportTemplateEngine Engine
        {
            get
            {
                var param = base[KeyEngine] as IEnumParameter<ReportTemplateEngine>;
                return param.Value;
            }
            set
            {
                var param = base[KeyEngine] as IEnumParameter<ReportTemplateEngine>;
                param.Value = value;
                // A different engine changes which files count as templates, so the cached entries
                // are marked stale.
                m_isInitialized = false;
            }
        }

        /// <summary>
        /// Answers whether the params keys for the engine was migrated in.
        /// Used for display.
        /// </summary>
        public bool EngineMigrated
        {
            get { return m_engineMigrated; }
        }

       /// <summary>
        /// Gets all .rdlc files in the report template folder
        /// </summary>
        /// <returns>List of all .rdlc file names</returns>
        public List<string> GetRDLAcqMethodReportTemplate()
        {            
            // Returns the file names, with extension, of the .rdlc files in the template folder.
            // When the compliance check is true, the install home report template folder is used
            // as it is. Otherwise the stored path goes through ProcessRptTemplateFolderPath, which
            // throws ArgumentException for a missing folder and may substitute the default folder.
            // An empty resolved path yields an empty list.
            StringParameter param = base[KeyPath] as StringParameter;
            string resolvedPath = CoreUtilities.ConvertGenericPathToAbsolutePath(param.Value);
            bool isBioconfirm = AppFeatureConfig.IsCompliant();         
            //If compliant, set report template folder path to install folder
            if (isBioconfirm)
            {
                resolvedPath = CoreUtilities.GetInstallHomeReportTemplatePath();
            }

            string absolutePath = String.Empty;
            List<string> rdlcReportList = new List<string>();

            if (!string.IsNullOrEmpty(resolvedPath))
            {

                if (isBioconfirm)
                    {
                        absolutePath = resolvedPath;
                    }
                    else
                    {
                        ProcessRptTemplateFolderPath(param.Value, out absolutePath);
                    }

                DirectoryInfo info = new DirectoryInfo(absolutePath);
                FileInfo[] files = info.GetFiles("*"+TemplateRDLExtension);
                foreach (FileInfo file in files)
                {
                    rdlcReportList.Add(file.Name);
                }
            }
            return rdlcReportList;
        }


        /// <summary>
        /// This function checks if the folder provided has the report templates. 
        /// </summary>
        /// <param name="folderPath"></param>
        /// <returns>true if folder has templates else false</returns>
        public bool DoesFolderContainTemplates(string folderPath)
        {
            try
            {
                // Asks GetAllTemplates whether at least one template exists; any exception, such
                // as a missing folder, counts as no templates.
                Dictionary<string, string> templates = GetAllTemplates(folderPath, true);
                return templates.Count > 0;
            }
            catch (Exception)
            {
                return false;
            }
        }
        #endregion

        #region private methods

        /// <summary>
        /// This function is intended to provide "intelligence" to the user's selection of the template folder path.
        /// </summary>
        /// <param name="folderPath"></param>
        private void ProcessRptTemplateFolderPath(string folderPath, out string resolvedPath)
        {
                // Converts the project path to an absolute one and checks it. It throws
                // ArgumentException when the directory is missing, and also when a compliance
                // object exists and the path does not begin with its RootPath (compared without
                // case). A folder that passes but has no templates is replaced by the absolute
                // culture-specific default folder, unless the compliance check is true, in which
                // case the folder is kept.
                resolvedPath=CoreUtilities.ConvertProjectPathToAbsolutePath(folderPath);
                if (!BaseIOUtils.IBaseIOUtils.DirectoryExists(resolvedPath))
                {
                    throw new ArgumentException(Resources.Invalid_Report_Template_Folder_Path);
                }
                IBaseCompliance compliance = BaseIOUtils.IBaseCompliance;
                if (compliance != null)
                {
                    string r = compliance.RootPath;
                    if (!resolvedPath.StartsWith(r, StringComparison.OrdinalIgnoreCase))
                    {
                        throw new ArgumentException(String.Format(Resources.Error_PathNotInProject_0, resolvedPath));
                    }
                }
                //1M1P-2140 try to figure out if the folder has any templates at all. If not, 
                //1M1P-21243 still attempt to use it, as report template folder can be mandatory configuration for a workstation solution.
                //resolve it back to installer home default folder. This is based on product spec 44-06.
                if (!DoesFolderContainTemplates(resolvedPath) && !AppFeatureConfig.IsCompliant())
                {
                    string defaultFolderPath = CoreUtilities.GetCultureSpecificTemplateFolderPath();
                    resolvedPath = CoreUtilities.ConvertGenericPathToAbsolutePath(defaultFolderPath);
                }
        }

        /// <summary>
        /// Parse the available report templates for the selected path and fill the parameter set.
        /// </summary>
        /// <param name="templatePath">Path of folder that contains the report templates.</param>
        private void ParseAndInsertTemplates(string templatePath)
        {
            try
            {
                // Everything but Path and Engine is removed first, so a scan that throws leaves no
                // template entries behind.
                CleanTemplates();

                Dictionary<string, string> templates = GetAllTemplates(templatePath);
                if (templates.Count > 0)
                {
                    // Each name/type pair becomes a definition, appended in the dictionary's
                    // enumeration order, which sets the numeric keys.
                    IDictionaryEnumerator enumerator = (IDictionaryEnumerator)templates.GetEnumerator();
                    while(enumerator.MoveNext())
                    {
                        string templateName = enumerator.Key.ToString();
                        string reportTemplate = enumerator.Value.ToString();
                        PSetReportTemplateDefinition definition = new PSetReportTemplateDefinition();
                        IPSetReportTemplateDefinition def
                            = definition;
                        // Types are compared exactly and with case; any string not listed here,
                        // including MSAcqMethod, falls through to User.
                        if (reportTemplate == PSetAvailableReportTemplates.GraphicTemplate)
                        {
                            
                            def.ReportTemplate = ReportStyleType.Plot;
                        }
                        else if (reportTemplate== PSetAvailableReportTemplates.TableTemplate)
                        {
                            def.ReportTemplate = ReportStyleType.Table;
                        }
                        else if (reportTemplate== PSetAvailableReportTemplates.AnalysisTemplate)
                        {
                            def.ReportTemplate = ReportStyleType.QA;
                        }
                        else if (reportTemplate== PSetAvailableReportTemplates.QuantTemplate)
                        {
                            def.ReportTemplate = ReportStyleType.Quant;
                        }
                        else if (reportTemplate== PSetAvailableReportTemplates.MSTuneTemplate)
                        {
                            def.ReportTemplate = ReportStyleType.MSTune;
                        }
                        else if (reportTemplate == PSetAvailableReportTemplates.DAMethodTemplate)
                        {
                            def.ReportTemplate = ReportStyleType.QualMethod;
                        }
                        else if (reportTemplate== PSetAvailableReportTemplates.CompoundTemplate)
                        {
                            def.ReportTemplate = ReportStyleType.Compound;
                        }
                        else if (reportTemplate == PSetAvailableReportTemplates.ProteinTemplate)
                        {
                            def.ReportTemplate = ReportStyleType.Protein;
                        }
                        else if (reportTemplate == PSetAvailableReportTemplates.DigestTemplate)
                        {
                            def.ReportTemplate = ReportStyleType.Digest;
                        }
                        else if (reportTemplate == PSetAvailableReportTemplates.GlycanTemplate)
                        {
                            def.ReportTemplate = ReportStyleType.Glycan;
                        }
                        else if (reportTemplate == PSetAvailableReportTemplates.TargetPlusImpuritiesTemplate)
                        {
                            def.ReportTemplate = ReportStyleType.TargetPlusImpurities;
                        }
                        else if (reportTemplate == PSetAvailableReportTemplates.SequenceConfirmationTemplate)
                        {
                            def.ReportTemplate = ReportStyleType.SequenceConfirmation;
                        }
                        else if (reportTemplate == PSetAvailableReportTemplates.CompoundDiscoveryTemplate)
                        {
                            def.ReportTemplate = ReportStyleType.CompoundDiscovery;
                        }
                        else if (reportTemplate == PSetAvailableReportTemplates.SamplePurityTemplate)
                        {
                            def.ReportTemplate = ReportStyleType.SamplePurity;
                        }
                        else if (reportTemplate == PSetAvailableReportTemplates.TargetScreeningTemplate)
                        {
                            def.ReportTemplate = ReportStyleType.TargetScreening;
                        }
                        else
                        {
                            def.ReportTemplate = ReportStyleType.User;
                        }

                        def.TemplateName = templateName;
                        //Turn of reporting on some values
                        definition[PSetReportTemplateDefinition.KeyReportTemplateType].IsReportable
                            = false;
                        definition[PSetReportTemplateDefinition.KeyTemplateName].IsReportable
                            = false;
                        AppendReportTemplate(def);
                    }
                }
                // Reached only when the scan and every append have succeeded.
                m_isInitialized = true;
            }
            catch (Exception e)
            {
                // An MSDAApplicationException marks the whole set invalid with its message and
                // leaves the entries stale, so the next read scans again. Any other exception is
                // rethrown with the flag left false.
                if (e is MSDAApplicationException)
                {
                    base.IsValid = false;
                    base.ValidationMessage = e.Message;
                }
                else
                {
                    throw;
                }
                m_isInitialized = false;
            }
            finally
            {
                Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
            }
        }

        /// <summary>
        /// Append the report template value
        /// </summary>
        /// <param name="value">An IPSetReportTemplateDefinition object</param>
        private void AppendReportTemplate(IPSetReportTemplateDefinition value)
        {
            try
            {
                lock (this)
                {
                    if (value == null)
                        throw new ArgumentNullException("value");
                    // Never allow reporting of this.
                    (value as PSetReportTemplateDefinition).IsReportable = false;
                    // The key is the set's Count before the insertion, formatted with
                    // CurrentUICulture, so entries are numbered in the order they are appended and
                    // GetReportTemplate can find them by that number.
                    base.SetParameter(Count.ToString(CultureInfo.CurrentUICulture), value);
                }
            }
            finally
            {
                Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
            }
        }

        /// <summary>
        /// Cleans the parameter set of all report templates but leaves the TemplatePath as is.
        /// </summary>
        private void CleanTemplates()
        {
            try
            {
                // Keeps the Path and Engine parameter objects, clears all entries, and puts those
                // two back under their keys, so only template definitions are removed.
                IParameter temp1 = base[KeyPath] as IParameter;
                IParameter temp2 = base[KeyEngine] as IParameter;
                base.ClearParameters();
                base.SetParameter(KeyPath, temp1);
                base.SetParameter(KeyEngine, temp2);
            }
            finally
            {
                Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
            }
        }

        /// <summary>
        /// Get all the report templates for the selected path
        /// </summary>
        /// <param name="templateFolderPath">Path of the folder that contains the report templates</param>
        /// <param name="checkForAny">true if just want to check if folder contains report templates else false</param>
        /// <returns>A dictionary that contains the name of the report template and its type</returns>
        private Dictionary<string, string> GetAllTemplates(string templateFolderPath, bool checkForAny = false)
        {
            // Returns a map of template name to type. When the engine is neither Crystal nor RDLC,
            // it returns the Excel scan. Otherwise, and also for a checkForAny call that finds no
            // Excel template, it reads the .xslt files. It then returns all of them under Crystal,
            // or under RDLC only the QualMethod ones plus the ReportBuilder templates.
            templateFolderPath = CoreUtilities.ConvertGenericPathToAbsolutePath(templateFolderPath);
            EnumParameter<ReportTemplateEngine> engineParam = base[KeyEngine] as EnumParameter<ReportTemplateEngine>;
            bool isXslt = engineParam.Value == ReportTemplateEngine.Crystal || engineParam.Value == ReportTemplateEngine.RDLC;

            // For checkForAny outside BioConfirm, one Excel template satisfies the check under any
            // engine; if none is found, the checks below still run. A full scan with the non-XSLT
            // engine returns the Excel result even when it is empty.
            if ((checkForAny && !AppFeatureConfig.IsBioconfirm()) || !isXslt)
            {
                var templates = ExcelUtilityClass.GetTemplateNameAndTypes(templateFolderPath, checkForAny);
                if (!checkForAny || templates.Count > 0)
                {
                    return templates;
                }
            }

            // templates2 gathers every typed .xslt template and is the Crystal result;
            // scMethodTemplates gathers the QualMethod ones and becomes the RDLC result once
            // ReportBuilder templates are added to it.
            Dictionary<string, string> templates2 = new Dictionary<string, string>();
            //Add all the mine report templates found in all search locations to the dictionary
            Dictionary<string, string> scMethodTemplates = new Dictionary<string, string>();

            string installLoc = CoreUtilities.GetInstallHomeReportTemplatePath();
            // Under the compliance check, .xslt files are read from the install folder instead of
            // the given folder, and a checkForAny call skips them entirely by breaking on the
            // first file.
            DirectoryInfo baseLocDirInfo = new DirectoryInfo(AppFeatureConfig.IsCompliant() ? installLoc : templateFolderPath);
            var fileList = baseLocDirInfo.EnumerateFiles("*" + TemplateXSLExtension);
            foreach (FileInfo file in fileList)
            {
                if (checkForAny && AppFeatureConfig.IsCompliant())
                    break;
                try
                {
                    using (StreamReader sr = file.OpenText())
                    {
                        XPathDocument xPathDocument = new XPathDocument(sr);
                        XPathNavigator navigator = xPathDocument.CreateNavigator();
                        navigator.MoveToFirstChild();

                        XmlNamespaceManager nsManager = new XmlNamespaceManager(navigator.NameTable);
                        // xsl is bound to the root element's namespace. A file counts only if its
                        // stylesheet has a variable named AgilentReportType, and that variable's
                        // select attribute text is taken as the type exactly as written.
                        nsManager.AddNamespace("xsl", navigator.NamespaceURI);
                        XPathNavigator templateTypeNavigator = navigator.SelectSingleNode(
                            "/xsl:stylesheet/xsl:variable[@name=\"AgilentReportType\"]", nsManager
                            );
                        if (templateTypeNavigator != null)
                        {
                            var templateTypeValue = templateTypeNavigator.GetAttribute("select", "");
                            templates2.Add(System.IO.Path.GetFileNameWithoutExtension(file.Name), templateTypeValue);
                            if (templateTypeValue == DAMethodTemplate)
                            {
                                scMethodTemplates.Add(System.IO.Path.GetFileNameWithoutExtension(file.Name), templateTypeValue);
                            }
                            // For checkForAny, one typed template is enough.
                            if (checkForAny)
                                break;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A file that cannot be read or parsed is traced at verbose level and skipped,
                    // so the rest of the scan continues.
                    Trace.WriteLineIf(ts.TraceVerbose, String.Format(
                        "GetAllTemplates: reading {1} threw exception {0}",
                        ex.Message, file.FullName));
                }
            }          

            if (engineParam.Value == ReportTemplateEngine.RDLC)
            {
                IBaseCompliance groupCompliance = BaseIOUtils.IBaseCompliance;


                // A checkForAny call always passes false here; otherwise the flag is true only
                // when a compliance object exists and reports its connection as working.
                bool connectionOk = !checkForAny && groupCompliance != null && groupCompliance.IsConnectionOk;


                var templateFiles1 = BaseIOUtils
                    .IBaseIOUtils.GetFiles(templateFolderPath, connectionOk)
                    .Where(filePath =>
                           filePath.EndsWith(TemplateRptBldExtension, StringComparison.OrdinalIgnoreCase));
                foreach (string templatePath in templateFiles1)
                {
                    // For checkForAny, the first matching file is recorded with an empty type and
                    // is not opened, which is enough to make the count non-zero.
                    if (checkForAny)
                    {
                        scMethodTemplates.Add(templatePath, "");
                        break;
                    }

                    try
                    {
                        // When a compliance object is present, a template missing from the work
                        // area is first copied there from the repository so that it can be opened.
                        if (groupCompliance != null && !groupCompliance.ExistsInWorkarea(templatePath))
                        {
                            groupCompliance.CopyFileFromRepToWorkArea(templatePath);
                        }

                        using (Stream stream = BaseIOUtils.IBaseIOUtils.GetStream(templatePath, FileMode.Open, FileAccess.Read))
                        {
                            string solvedTemplateType = null;
                            var xp1 = new XPathDocument(stream);
                            XPathNavigator nav1 = xp1.CreateNavigator();
                            // The navigator stays on the root node, so the path below selects
                            // DesignerType under a root ReportTemplate element; a file without it
                            // is skipped.
                            nav1.MoveToFirst();
                            var nav2 = nav1.SelectSingleNode("ReportTemplate/DesignerType");
                            if (nav2 == null)
                                continue;
                            // The studio template is the text between the namespace prefix and
                            // .DataSourceDesigner. For
                            // Agilent.MassSpectrometry.DataAnalysis.CompoundReport.DataSourceDesigner,
                            // the prefix is found at 0, i2 becomes 38 after its length is added,
                            // the suffix is found at 52, and Substring(38, 14) gives
                            // CompoundReport. A missing prefix or suffix skips the file.
                            const string prefix = "Agilent.MassSpectrometry.DataAnalysis.";
                            var i1 = prefix.Length;
                            var designerType = nav2.Value;
                            var i2 = designerType.IndexOf(prefix, StringComparison.Ordinal);
                            if (i2 < 0)
                                continue;
                            i2 += i1; // start of studio template
                            var i3 = designerType.IndexOf(".DataSourceDesigner", i2, StringComparison.Ordinal);
                            if (i3 < 0)
                                continue;
                            var studioTemplate = designerType.Substring(i2, i3 - i2);
                            // Designer names not listed here leave the type null, and that file is
                            // left out.
                            switch (studioTemplate)
                            {
                                case "CustomWorkflowReport":
                                    solvedTemplateType = AnalysisTemplate;
                                    break;
                                case "IntactProteinReport":
                                    solvedTemplateType = ProteinTemplate;
                                    break;
                                case "ProteinDigestReport":
                                    solvedTemplateType = DigestTemplate;
                                    break;
                                case "ReleasedGlycanReport":
                                    solvedTemplateType = GlycanTemplate;
                                    break;
                                case "TargetPlusImpuritiesReport":
                                    solvedTemplateType = TargetPlusImpuritiesTemplate;
                                    break;
                                case "SequenceConfirmationReport":
                                    solvedTemplateType = SequenceConfirmationTemplate;
                                    break;
                                case "CompoundReport":
                                    solvedTemplateType = CompoundTemplate;
                                    break;
                                case "CompoundDiscoveryReport":
                                    solvedTemplateType = CompoundDiscoveryTemplate;
                                    break;
                                case "TargetScreeningReport":
                                    solvedTemplateType = TargetScreeningTemplate;
                                    break;
                                case "SamplePurityReport":
                                    solvedTemplateType = SamplePurityTemplate;
                                    break;
                                // PMTs still reference the older version of the compound report.  Treat this as a compound
                                // report until the old Qual report goes away
                                case "UnknownIdentificationReport":
                                    solvedTemplateType = CompoundTemplate;
                                    break;
                            }

                            if (solvedTemplateType != null)
                            {
                                // The name is the part after the last directory separator with the
                                // .template.xml suffix cut off, so ...\Foo.template.xml gives Foo.
                                // Add throws when that name is already present, for example from a
                                // QualMethod .xslt of the same name, and the catch below logs the
                                // file and skips it.
                                var nOldPath = templatePath.Substring(templatePath.LastIndexOf(System.IO.Path.DirectorySeparatorChar)+1);
                                var solvedReportName = nOldPath.Substring(0, nOldPath.LastIndexOf(TemplateRptBldExtension, StringComparison.OrdinalIgnoreCase));
                                scMethodTemplates.Add(solvedReportName, solvedTemplateType);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLineIf(ts.TraceVerbose, String.Format(
                            "GetAllTemplates: reading {1} threw exception {0}",
                            ex.Message, templatePath));
                    }
                }
                return scMethodTemplates;
            }
            else
            {
                return templates2;
            }
        }

        private string GetCurrentCultureName()
        {
            // Maps the UI culture to one of the three template culture folder names: en-US stays
            // en-US, any Japanese culture gives ja, zh-CN stays zh-CN, and every other culture,
            // such as de-DE or zh-TW, falls back to en-US. The name is always written to the
            // trace, without a switch.
            CultureInfo ci = CultureInfo.CurrentUICulture;
            Trace.WriteLine(String.Format("GetCurrentCultureName: CurrentUICulture '{0}'", ci.Name));
            if (String.Compare(ci.Name, "en-US", StringComparison.InvariantCultureIgnoreCase) == 0)
                return "en-US";
            else if (String.Compare(ci.TwoLetterISOLanguageName, "ja", StringComparison.InvariantCultureIgnoreCase) == 0 ||
                     String.Compare(ci.Name, "ja-JP", StringComparison.InvariantCultureIgnoreCase) == 0)
                return "ja";
            else if (String.Compare(ci.Name, "zh-CN", StringComparison.InvariantCultureIgnoreCase) == 0)
                return "zh-CN";
            else
                return "en-US";
        }

        private static bool IsCultureSpecificTemplateFolderPath(string path, out CultureInfo cultureInfo)
        {
            // Compares path without case against the default folders <customer home>\Report
            // Templates\<BioConfirm or Qual>\<informational version>\<culture>\<Letter or A4> for
            // en-US, ja and zh-CN. On a match it returns true with that culture. Any other path,
            // including a subfolder of one of these, returns false with a null culture.
            cultureInfo = null;
            //Check if this follows the following known paths
            string reportTemplatesHome = System.IO.Path.Combine(CoreUtilities.GetCustomerHomePath(), "Report Templates");
            string cultureTempRoot = System.IO.Path.Combine(reportTemplatesHome, AppFeatureConfig.IsBioconfirm() ? "BioConfirm" : "Qual");
            // The first AssemblyInformationalVersionAttribute of this assembly supplies a folder
            // level, so a path saved under a different version text does not match.
            AssemblyInformationalVersionAttribute versionInfo = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyInformationalVersionAttribute), false)[0] as AssemblyInformationalVersionAttribute;
            string cultureTempRoot1 = System.IO.Path.Combine(cultureTempRoot, versionInfo.InformationalVersion);
            //en-US path
            string pathToBeChecked = System.IO.Path.Combine(System.IO.Path.Combine(cultureTempRoot1, CultureInfo.GetCultureInfo("en-US").Name), "Letter");
            string pathToBeChecked1 = System.IO.Path.Combine(System.IO.Path.Combine(cultureTempRoot1, CultureInfo.GetCultureInfo("en-US").Name), "A4");

            if (String.Equals(path, pathToBeChecked, StringComparison.InvariantCultureIgnoreCase) ||
                String.Equals(path, pathToBeChecked1, StringComparison.InvariantCultureIgnoreCase))
            {
                cultureInfo = new CultureInfo("en-US");
                return true;
            }

            //ja path
            pathToBeChecked = System.IO.Path.Combine(System.IO.Path.Combine(cultureTempRoot1, CultureInfo.GetCultureInfo("ja").Name), "Letter");
            pathToBeChecked1 = System.IO.Path.Combine(System.IO.Path.Combine(cultureTempRoot1, CultureInfo.GetCultureInfo("ja").Name), "A4");

            if (String.Equals(path, pathToBeChecked, StringComparison.InvariantCultureIgnoreCase) ||
                String.Equals(path, pathToBeChecked1, StringComparison.InvariantCultureIgnoreCase))
            {
                cultureInfo = new CultureInfo("ja");
                return true;
            }

            //zh-CN path
            pathToBeChecked = System.IO.Path.Combine(System.IO.Path.Combine(cultureTempRoot1, CultureInfo.GetCultureInfo("zh-CN").Name), "Letter");
            pathToBeChecked1 = System.IO.Path.Combine(System.IO.Path.Combine(cultureTempRoot1, CultureInfo.GetCultureInfo("zh-CN").Name), "A4");

            if (String.Equals(path, pathToBeChecked, StringComparison.InvariantCultureIgnoreCase) ||
                String.Equals(path, pathToBeChecked1, StringComparison.InvariantCultureIgnoreCase))
            {
                cultureInfo = new CultureInfo("zh-CN");
                return true;
            }
            return false;
        }

        #endregion
    }
}
