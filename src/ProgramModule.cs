namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The program module a user message comes from.
    /// </summary>
    public enum ProgramModule
    {
        CoreTypes = 0,
        AppBase = 1,
        BaseCommon = 2,
        DataAnalysisModule = 3,
        DisplayTrace = 4,
        GraphicalControls = 5
    }
}
