// Stands in for the compound database access of the outside compound database library.
using System.Data;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Reads the entries of a compound database.
    /// </summary>
    public interface ICpdDbAccessor
    {
        /// <summary>
        /// All entries, as the table "SearchResults".
        /// </summary>
        DataSet GetAllDBEntries();
    }
}
