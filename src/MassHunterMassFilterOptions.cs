namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The mass filter applied to results.
    /// </summary>
    public enum MassHunterMassFilterOptions
    {
        InclusionFilter = 0,
        BioConfirm = 1
    }
}
