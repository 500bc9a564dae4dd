namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Limits with the smallest and largest step.
    /// </summary>
    public interface IStepYLimits : IFXLimits
    {
        /// <summary>
        /// Gets the step min.
        /// </summary>
        int StepMin { get; }

        /// <summary>
        /// Gets the step max.
        /// </summary>
        int StepMax { get; }
    }
}
