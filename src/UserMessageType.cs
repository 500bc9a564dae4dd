namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The type a user message is shown as.
    /// </summary>
    public enum UserMessageType
    {
        Information = 0,
        Warning = 1,
        Error = 2,
        ApplicationError = 3,
        Suggestion = 4,
        Critical = 5
    }
}
