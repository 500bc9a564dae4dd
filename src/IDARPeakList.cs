namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A list of drug-to-antibody ratio peaks.
    /// </summary>
    public interface IDARPeakList : IMsPeakList
    {
        bool IsReducedMethodProcessing { get; }
        double PeakStepSize { get; set; }
        string TitlePrefix { get; }
        bool UseMostAbundantPeakHeight { get; }
        bool UseZeroAsPeakBaseline { get; }
    }
}
