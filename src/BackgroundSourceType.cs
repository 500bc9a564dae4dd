namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Where the background subtracted from a spectrum comes from.
    /// </summary>
    public enum BackgroundSourceType
    {
        None = 0,
        Off = None,
        Average = 1,
        Minimum = 2,
        FirstOfRun = 3,
        LastOfRun = 4,
        SpecifyTimeRange = 5,
        CycleRange = 6,
        Adjacent = 7,
        Accumulation = 8,
        AllCompounds = 9,
        Tic = 10,
        File = 11
    }
}
