namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The algorithm of a batch extraction.
    /// </summary>
    public enum BatchExtAlgorithmType
    {
        CompoundID = 0
    }
}
