namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The stage of a running algorithm.
    /// </summary>
    public enum ProgressStage
    {
        Unknown = 0,
        Start = 1,
        Started = Start,
        StepStart = 2,
        Phase1 = 3,
        IncrementalProgress = 4,
        Running = IncrementalProgress,
        Ongoing = IncrementalProgress,
        Complete = 5,
        Completed = Complete
    }
}
