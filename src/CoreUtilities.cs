using System;
using System.Globalization;
using System.IO;
using System.Xml;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Folders and path forms used by the library. The user's data lives in a folder under the
    /// user's home (or the temp folder when there is no home). Paths are stored in generic form,
    /// which may hold environment variables, and project paths are absolute paths here, since
    /// no project store is attached.
    /// </summary>
    public static class CoreUtilities
    {
        private const string c_homeFolderName = "DataAnalysis";

        /// <summary>
        /// The folder holding the user's data, settings and report templates.
        /// </summary>
        public static string GetCustomerHomePath()
        {
            string home = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
            if (string.IsNullOrEmpty(home))
            {
                home = Path.GetTempPath();
            }
            return Path.Combine(home, c_homeFolderName);
        }

        /// <summary>
        /// The folder of the running program, ending with a directory separator.
        /// </summary>
        public static string CurrentExecutablePath
        {
            get { return AppContext.BaseDirectory; }
        }

        /// <summary>
        /// The file holding the application-wide settings of the application subfolder; its
        /// folder is created if missing.
        /// </summary>
        public static string GetCommonAppSettingsFilePath(string appSubDirectory)
        {
            string folder = Path.Combine(GetCustomerHomePath(), "Settings", appSubDirectory ?? string.Empty);
            Directory.CreateDirectory(folder);
            return Path.Combine(folder, "CommonAppSettings.xml");
        }

        /// <summary>
        /// The default folder for reports.
        /// </summary>
        public static string GetDefaultReportDestinationPath()
        {
            return Path.Combine(GetCustomerHomePath(), "Reports");
        }

        /// <summary>
        /// The report templates installed with the program.
        /// </summary>
        public static string GetInstallHomeReportTemplatePath()
        {
            return Path.Combine(CurrentExecutablePath, "Report Templates");
        }

        /// <summary>
        /// The default report template folder of the edition, version, user interface culture and
        /// page size, in generic form.
        /// </summary>
        public static string GetCultureSpecificTemplateFolderPath()
        {
            string culture = "en-US";
            CultureInfo ui = CultureInfo.CurrentUICulture;
            if (ui.TwoLetterISOLanguageName == "ja")
            {
                culture = "ja";
            }
            else if (string.Equals(ui.Name, "zh-CN", StringComparison.OrdinalIgnoreCase))
            {
                culture = "zh-CN";
            }
            string pageSize = DefaultPageSize() == ReportPageSize.A4 ? "A4" : "Letter";
            return Path.Combine(GetCustomerHomePath(), "Report Templates",
                AppFeatureConfig.IsBioconfirm() ? "BioConfirm" : "Qual",
                typeof(CoreUtilities).Assembly.GetName().Version.ToString(), culture, pageSize);
        }

        /// <summary>
        /// A4 in regions using metric units, Letter elsewhere.
        /// </summary>
        public static ReportPageSize DefaultPageSize()
        {
            return RegionInfo.CurrentRegion.IsMetric ? ReportPageSize.A4 : ReportPageSize.Letter;
        }

        /// <summary>
        /// The folder of the compound databases.
        /// </summary>
        public static string AMRTDatabasePath()
        {
            return Path.Combine(GetCustomerHomePath(), "Databases");
        }

        /// <summary>
        /// The file name of the default compound database.
        /// </summary>
        public static string DefaultCpdDatabaseName()
        {
            return "Default.cdb";
        }

        /// <summary>
        /// A generic path (which may hold environment variables) as an absolute path.
        /// </summary>
        public static string ConvertGenericPathToAbsolutePath(string genericPath)
        {
            if (string.IsNullOrEmpty(genericPath))
            {
                return genericPath;
            }
            return Environment.ExpandEnvironmentVariables(genericPath);
        }

        /// <summary>
        /// An absolute path in generic form; absolute paths are valid generic paths.
        /// </summary>
        public static string ConvertAbsolutePathToGenericPath(string absolutePath)
        {
            return absolutePath;
        }

        /// <summary>
        /// A project path as an absolute path.
        /// </summary>
        public static string ConvertProjectPathToAbsolutePath(string projectPath)
        {
            return ConvertGenericPathToAbsolutePath(projectPath);
        }

        /// <summary>
        /// An absolute path as a project path.
        /// </summary>
        public static string ConvertAbsolutePathToProjectPath(string absolutePath)
        {
            return absolutePath;
        }

        /// <summary>
        /// A generic path as a project path.
        /// </summary>
        public static string ConvertGenericToProjectPath(string genericPath)
        {
            return ConvertAbsolutePathToProjectPath(ConvertGenericPathToAbsolutePath(genericPath));
        }

        /// <summary>
        /// A path under another location's user data folder moved under this user's one.
        /// </summary>
        public static string MigrateCustomerHomeDrive(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return path;
            }
            string home = GetCustomerHomePath();
            string marker = Path.DirectorySeparatorChar + c_homeFolderName + Path.DirectorySeparatorChar;
            int index = path.IndexOf(marker, StringComparison.OrdinalIgnoreCase);
            if (index < 0 || path.StartsWith(home, StringComparison.OrdinalIgnoreCase))
            {
                return path;
            }
            return Path.Combine(home, path.Substring(index + marker.Length));
        }

        /// <summary>
        /// Resolves the path to a full absolute path; false when it is empty or not a valid path.
        /// </summary>
        public static bool ValidatePath(string path, out string resolvedPath)
        {
            resolvedPath = null;
            if (string.IsNullOrWhiteSpace(path))
            {
                return false;
            }
            try
            {
                resolvedPath = Path.GetFullPath(ConvertGenericPathToAbsolutePath(path));
                return true;
            }
            catch (Exception e) when (e is ArgumentException || e is NotSupportedException || e is PathTooLongException)
            {
                return false;
            }
        }

        /// <summary>
        /// In the BioConfirm edition, the text with "compound" words replaced by "biomolecule"
        /// words; otherwise the text unchanged.
        /// </summary>
        public static string UpdateStringForBioConfirm(string text)
        {
            if (string.IsNullOrEmpty(text) || !AppFeatureConfig.IsBioconfirm())
            {
                return text;
            }
            return text.Replace(Resources.StringLower_compound, Resources.StringLower_biomolecule)
                .Replace(Resources.StringCamel_Compound, Resources.StringCamel_Biomolecule);
        }

        /// <summary>
        /// An XML reader over the stream with the conformance level given, ignoring whitespace and
        /// comments.
        /// </summary>
        public static XmlReader XmlStreamReader(Stream stream, ConformanceLevel conformanceLevel)
        {
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.ConformanceLevel = conformanceLevel;
            settings.IgnoreWhitespace = true;
            settings.IgnoreComments = true;
            return XmlReader.Create(stream, settings);
        }
    }
}
