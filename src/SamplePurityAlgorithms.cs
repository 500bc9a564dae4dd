namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The algorithm used for sample purity.
    /// </summary>
    public enum SamplePurityAlgorithms
    {
        None = 0,
        Profile_Based = 1,
        MFE_Standard = 2,
        MFE_Simple = 3,
        MFE_High = 4,
        MFE_High2 = 5,
        MFE_High3 = 6,
        Experimental_CCS = 7
    }
}
