// Stands in for the compliance layer of the larger program; here there is no repository, files are plain local files.
using System.IO;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Compliance access without a repository: never connected, every local file is in the work
    /// area, and files are written directly.
    /// </summary>
    public class BaseCompliance : IBaseCompliance
    {
        /// <summary>
        /// Opens the file for writing, appending or replacing it.
        /// </summary>
        public static Stream GetWriteStream(string filePath, bool append)
        {
            return new FileStream(filePath, append ? FileMode.Append : FileMode.Create, FileAccess.Write);
        }

        /// <summary>
        /// No repository: every path lies under the empty root.
        /// </summary>
        public string RootPath
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Never connected.
        /// </summary>
        public bool IsConnectionOk
        {
            get { return false; }
        }

        /// <summary>
        /// True when the file exists locally.
        /// </summary>
        public bool ExistsInWorkarea(string path)
        {
            return File.Exists(path);
        }

        /// <summary>
        /// Without a repository there is nothing to copy; a missing file stays missing.
        /// </summary>
        public void CopyFileFromRepToWorkArea(string path)
        {
        }
    }
}
