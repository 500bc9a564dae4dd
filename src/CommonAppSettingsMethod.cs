using System;
using System.IO;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Class that persists and retrieves common application settings for most applications (user settings that
    /// don't logically fit with algorithm settings and probably should remain constant across different methods or
    /// systems).
    /// <para><see cref="DAMethod"/> implementation for all common data analysis application settings.</para>
    /// </summary>    
    public abstract class CommonAppSettingsMethod : DAMethod
    {
        /// <summary>
        /// Identifies IParameter in IParameterSet where Precision is stored
        /// </summary>
        public static readonly string ParamKeyNumericPrecision  = "NumericPrecision";

        /// <summary>
        /// Identifies IParameter in IParameterSet where XUnit is stored
        /// </summary>        
        public static readonly string ParamKeyXUnits            = "MassXUnits";
        
        /// <summary>
        /// Identifies IParameter in IParameterSet where LineDefinitions is stored
        /// </summary>
        public static readonly string ParamKeyLineDefinitions   = "LineDefinitions";

        private bool m_persisted;

        /// <summary>
        /// name of this application settings group
        /// </summary>
        protected readonly string m_commonGroup = "CommonAppSettings";

        /// <summary>
        /// Name of the application subdirectory used to locate the common application settings file.
        /// </summary>
        protected string m_AppSubDir = String.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="CommonAppSettingsMethod"/> class.
        /// </summary>
        public CommonAppSettingsMethod() 
        {
            m_AppSubDir = String.Empty;
            Initialize();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CommonAppSettingsMethod"/> class that will search
        /// for a specific application subdirectory
        /// </summary>
        /// <param name="appSubDirectory">application method sub-directory to search</param>
        public CommonAppSettingsMethod(string appSubDirectory)
        {
            m_AppSubDir = appSubDirectory;
            Initialize();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CommonAppSettingsMethod"/> 
        /// with an existing common application settings method
        /// </summary>
        /// <param name="originalMethod">original setting to copy</param>
        public CommonAppSettingsMethod(CommonAppSettingsMethod originalMethod) : base(originalMethod) 
        {
            // The persisted flag is copied from the source, so a copy of a written method also
            // reports itself as persisted.
            m_persisted = originalMethod.Persisted;
            m_AppSubDir = originalMethod.m_AppSubDir;
        }

        /// <summary>
        /// Initializes the psets for this session
        /// </summary>
        private void Initialize()
        {
            // Registers the three parameter sets of the common group; these keys are the names
            // used in the XML file, so changing them stops reading existing files.
            System.Collections.Generic.Dictionary<string, Type> psetsContained = new System.Collections.Generic.Dictionary<string, Type>();
            psetsContained.Add(ParamKeyNumericPrecision, typeof(PSetPrecision));
            psetsContained.Add(ParamKeyXUnits, typeof(PSetUnits));
            psetsContained.Add(ParamKeyLineDefinitions, typeof(PSetLineDefinitions));

            AddMethodSubGroup(m_commonGroup, psetsContained);

            //  set path to where common application settings would be located
            SetMethodDirectoryPath(CoreUtilities.GetCommonAppSettingsFilePath(m_AppSubDir));
        }

        /// <summary>
        /// Retrieves common application settings from 
        /// the standard file location for this data analysis installation.
        /// </summary>
        /// <param name="methodDirPath">Unused Parameter</param>
        public override void ReadSubClassMethod(string methodDirPath)
        {
            // The argument is ignored; the path always comes from the application subdirectory.
            string appDataPath = CoreUtilities.GetCommonAppSettingsFilePath(m_AppSubDir);

            // since settings aren't guaranteed to be present yet, we shouldn't attempt
            // to read the xml file until we know it exists, otherwise we will fail.
            if (File.Exists(appDataPath))
                ReadFromXmlFile(appDataPath, false, m_commonGroup);            
        }
        
        /// <summary>
        /// Stores common application settings to the actual common application settings file.
        /// </summary>
        /// <param name="methodDirPath">Unused Parameter</param>
        public override void WriteSubClassMethod(string methodDirPath)
        {
            // Writes to the fixed settings file whatever path was given; Persisted becomes true
            // only if the write did not throw.
            String appData = CoreUtilities.GetCommonAppSettingsFilePath(m_AppSubDir);
            WriteToXmlFile(appData, false, m_commonGroup);

            m_persisted = true;
        }

        /// <summary>
        /// Gets a value indicating whether this 
        /// <see cref="CommonAppSettingsMethod"/> has been persisted.
        /// </summary>
        /// <value>persisted boolean</value>
        public override bool Persisted
        {
            get {
                return m_persisted;
            }
        }

        /// <summary>
        /// Initializes a pset by giving it its display name.
        /// </summary>
        /// <param name="psetToInitialize">initialized pset</param>
        protected override void InitializePSet(IParameterSet psetToInitialize)
        {
            base.InitializePSet(psetToInitialize);

            // Set this as the default manually just in case the value 
            // was never setup
            psetToInitialize.DisplayName = BaseUtilities.GetResourceString(psetToInitialize.UsageKey, true);            
        }             
    }
}
