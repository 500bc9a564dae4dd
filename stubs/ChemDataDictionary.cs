// Stands in for the chemistry data dictionary of the outside chemistry library.
using System;
using System.Collections.Generic;
using System.IO;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The chemistry data dictionary, loaded from the dictionary file: one "name=value" entry a
    /// line. Method-level overrides are kept beside it.
    /// </summary>
    public class ChemDataDictionary : IChemDataDictionary, IChemDataDictionaryOverrides
    {
        private static string s_dictionaryPath = Path.Combine(AppContext.BaseDirectory, "ChemDataDictionary.txt");
        private readonly Dictionary<string, string> m_entries = new Dictionary<string, string>();

        /// <summary>
        /// Loads the dictionary file; a missing file gives an empty dictionary.
        /// </summary>
        public ChemDataDictionary()
        {
            if (File.Exists(s_dictionaryPath))
            {
                foreach (string line in File.ReadAllLines(s_dictionaryPath))
                {
                    int split = line.IndexOf('=');
                    if (split > 0)
                    {
                        m_entries[line.Substring(0, split).Trim()] = line.Substring(split + 1).Trim();
                    }
                }
            }
        }

        /// <summary>
        /// Path of the dictionary file.
        /// </summary>
        public static string DictionaryPath
        {
            get { return s_dictionaryPath; }
            set { s_dictionaryPath = value; }
        }

        /// <summary>
        /// Last write time (UTC) of the dictionary file, or DateTime.MinValue when there is none.
        /// </summary>
        public static DateTime GetLatestDictionaryWriteTime()
        {
            return File.Exists(s_dictionaryPath) ? File.GetLastWriteTimeUtc(s_dictionaryPath) : DateTime.MinValue;
        }

        /// <summary>
        /// The entries read from the file.
        /// </summary>
        public IReadOnlyDictionary<string, string> Entries
        {
            get { return m_entries; }
        }

        /// <summary>
        /// Chemistry information of the current method.
        /// </summary>
        public IMethodCDD MethodCDDInformation { get; set; }
    }
}
