// Stands in for the file access layer of the larger program; here there is no repository and files are plain local files.
using System.Collections.Generic;
using System.IO;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// File access on the local file system, with no compliance repository attached.
    /// </summary>
    public class BaseIOUtils : IBaseIOUtils
    {
        private static readonly BaseIOUtils s_ioUtils = new BaseIOUtils();
        private static readonly BaseCompliance s_compliance = new BaseCompliance();

        /// <summary>
        /// The file access in use.
        /// </summary>
        public static IBaseIOUtils IBaseIOUtils
        {
            get { return s_ioUtils; }
        }

        /// <summary>
        /// The compliance access in use.
        /// </summary>
        public static IBaseCompliance IBaseCompliance
        {
            get { return s_compliance; }
        }

        /// <summary>
        /// The character separating folders in paths.
        /// </summary>
        public char DirectorySeparatorChar
        {
            get { return Path.DirectorySeparatorChar; }
        }

        /// <summary>
        /// Opens a file stream; without a repository the context and expected hash do not apply.
        /// </summary>
        public Stream GetStream(string path, FileMode mode, FileAccess access, object context = null, string expectedHash = null)
        {
            return new FileStream(path, mode, access);
        }

        /// <summary>
        /// True when the file exists.
        /// </summary>
        public bool FileExists(string path)
        {
            return File.Exists(path);
        }

        /// <summary>
        /// True when the folder exists.
        /// </summary>
        public bool DirectoryExists(string path)
        {
            return Directory.Exists(path);
        }

        /// <summary>
        /// The files of the local folder.
        /// </summary>
        public IEnumerable<string> GetFiles(string folder, bool fromRepository)
        {
            return Directory.GetFiles(folder);
        }
    }
}
