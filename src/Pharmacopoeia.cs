namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The pharmacopoeia whose system suitability rules apply.
    /// </summary>
    public enum Pharmacopoeia
    {
        USP = 0,
        PH_Eur = 1,
        JP = 2,
        GB = 3,
        ChP = 4,
        Custom = 5
    }
}
