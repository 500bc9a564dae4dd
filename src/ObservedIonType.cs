namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The kind of an observed ion.
    /// </summary>
    public enum ObservedIonType
    {
        M = 0,
        NeutralLoss = 1,
        MultiCharged = 2
    }
}
