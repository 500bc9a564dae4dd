// Stands in for the compound library access of the outside compound database library.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Opens a compound library file and reports its properties. The properties are read from
    /// the file's "name=value" lines: "Version=7.0" gives the version, "Master=true" marks a
    /// master library.
    /// </summary>
    public class CDBData : IDisposable
    {
        private string m_directory;
        private Dictionary<string, string> m_properties = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Sets the folder libraries are opened from.
        /// </summary>
        public void Initialize(string directory, string company)
        {
            m_directory = directory;
        }

        /// <summary>
        /// Opens the library file and reads its properties; a relative path is taken from the
        /// folder given to Initialize.
        /// </summary>
        public void SetDatabase(string path)
        {
            string fullPath = (m_directory != null) ? Path.Combine(m_directory, path) : path;
            m_properties = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (string line in File.ReadAllLines(fullPath))
            {
                int split = line.IndexOf('=');
                if (split > 0)
                {
                    m_properties[line.Substring(0, split).Trim()] = line.Substring(split + 1).Trim();
                }
            }
        }

        /// <summary>
        /// True when the open library is a master library.
        /// </summary>
        public bool IsMaster()
        {
            string master;
            return m_properties.TryGetValue("Master", out master) && string.Equals(master, "true", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Version of the open library, or null when the file states none.
        /// </summary>
        public CDBLibraryInfo GetDatabaseInfo()
        {
            string version;
            if (!m_properties.TryGetValue("Version", out version))
            {
                return null;
            }
            return new CDBLibraryInfo(int.Parse(version.Split('.')[0], CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Closes the library.
        /// </summary>
        public void Dispose()
        {
            m_properties.Clear();
        }
    }
}
