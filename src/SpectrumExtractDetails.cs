namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The form of extracted spectra.
    /// </summary>
    public enum SpectrumExtractDetails
    {
        None = 0,
        Profile = 1,
        Centroid = 2
    }
}
