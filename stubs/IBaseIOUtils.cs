// Stands in for the file access layer of the larger program, which routes files through the compliance repository.
using System.Collections.Generic;
using System.IO;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// File access that goes through the compliance repository when connected.
    /// </summary>
    public interface IBaseIOUtils
    {
        /// <summary>
        /// The character separating folders in paths.
        /// </summary>
        char DirectorySeparatorChar { get; }

        /// <summary>
        /// Opens a stream on the file; the context and expected hash apply to repository files.
        /// </summary>
        Stream GetStream(string path, FileMode mode, FileAccess access, object context = null, string expectedHash = null);

        /// <summary>
        /// True when the file exists.
        /// </summary>
        bool FileExists(string path);

        /// <summary>
        /// True when the folder exists.
        /// </summary>
        bool DirectoryExists(string path);

        /// <summary>
        /// The files of the folder, from the repository when connected.
        /// </summary>
        IEnumerable<string> GetFiles(string folder, bool fromRepository);
    }
}
