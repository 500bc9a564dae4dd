/*
 * Declares the details of one mass spectral peak: observed and calculated m/z and abundance,
 * charge, resolution, width, saturation, and a start and end index pair.
 */
namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The details of one mass spectral peak.
    /// </summary>
    public interface IMsPeakInfo
    {
        double Abundance { get; set; }
        double CalculatedAbundance { get; set; }
        double CalculatedMz { get; set; }
        /// <summary>
        /// ChargeState is a short here, unlike the int used by IMsPeak.
        /// </summary>
        short ChargeState { get; set; }
        IMsPeakInfo Clone();
        int EndIdx { get; set; }
        string IonSpecies { get; set; }
        double MaxY { get; set; }
        double Mz { get; set; }
        double Resolution { get; set; }
        bool Saturated { get; set; }
        int StartIdx { get; set; }
        double Width { get; set; }
    }
}
