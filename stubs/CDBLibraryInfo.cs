// Stands in for the compound library description of the outside compound database library.
namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Version of a compound library.
    /// </summary>
    public class CDBLibraryInfo
    {
        /// <summary>
        /// Holds the major version number.
        /// </summary>
        public CDBLibraryInfo(int major)
        {
            LibraryVersionMajor = major;
        }

        /// <summary>Major version.</summary>
        public int LibraryVersionMajor { get; private set; }
    }
}
