namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The minimum noise assigned to a signal.
    /// </summary>
    public enum MinimumAssignedNoiseOptions
    {
        MinimumAssignedNoiseB08 = 0,
        Default = MinimumAssignedNoiseB08,
        MinimumAssignedNoiseB07 = 1,
        CustomMinimumAssignedNoise = 2
    }
}
