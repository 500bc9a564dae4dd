/*
 * Lists the storage modes of MS data; several names share one value, so Peaks and its six aliases
 * compare equal and can be used interchangeably.
 */
namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// How MS data is stored.
    /// </summary>
    public enum MSStorageMode
    {
        Undefined = 0,
        None = Undefined,
        ProfileSpectrum = 1,
        ProfileMassSpectrum = ProfileSpectrum,
        Peaks = 2,
        PeakSpectrum = Peaks,
        PeakDetectedSpectrum = Peaks,
        CentroidSpectrum = Peaks,
        MSPeakList = Peaks,
        kPeak = Peaks,
        PeakCentroidsRequired = Peaks,
        Mixed = 3
    }
}
