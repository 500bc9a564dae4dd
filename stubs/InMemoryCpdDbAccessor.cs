// Stands in for the compound database of the outside compound database library.
using System;
using System.Data;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A compound database held in memory as one table of entries.
    /// </summary>
    public class InMemoryCpdDbAccessor : ICpdDbAccessor
    {
        private readonly DataTable m_entries;

        /// <summary>
        /// Holds the entries; each row is one compound, with a column for each attribute.
        /// </summary>
        public InMemoryCpdDbAccessor(DataTable entries)
        {
            if (entries == null)
            {
                throw new ArgumentNullException("entries");
            }
            m_entries = entries;
        }

        /// <summary>
        /// A copy of all entries, as the table "SearchResults".
        /// </summary>
        public DataSet GetAllDBEntries()
        {
            DataTable table = m_entries.Copy();
            table.TableName = "SearchResults";
            DataSet dataSet = new DataSet();
            dataSet.Tables.Add(table);
            return dataSet;
        }
    }
}
