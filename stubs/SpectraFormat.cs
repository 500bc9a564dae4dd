// Stands in for the spectra format of the outside raw-data access library.

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The form in which a data file holds its spectra.
    /// </summary>
    public enum SpectraFormat
    {
        Profile = 0,
        Centroid = 1
    }
}
