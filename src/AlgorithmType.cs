namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The kind of algorithm that produced results.
    /// </summary>
    public enum AlgorithmType
    {
        None = 0,
        Base = 1,
        Cluster = 2,
        ChromPeak = 3,
        MassSpectrum = 4,
        SpecTag = 5,
        Compounds = 6,
        NovelCompounds = 7,
        MetID = 8
    }
}
