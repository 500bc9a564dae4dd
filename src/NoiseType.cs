namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// How the noise of a signal is computed.
    /// </summary>
    public enum NoiseType
    {
        Undefined = 0,
        MS6520USP11 = 1,
        MeanAndMultiplier = 2,
        Dynamic = 3,
        AutoRMS = 4
    }
}
