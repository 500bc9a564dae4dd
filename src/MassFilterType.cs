namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The kind of a mass filter.
    /// </summary>
    public enum MassFilterType
    {
        FragmentMass = 0,
        NeutralLoss = 1
    }
}
