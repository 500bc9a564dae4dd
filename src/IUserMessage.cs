namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A message for the user.
    /// </summary>
    public interface IUserMessage
    {
        /// <summary>
        /// The text of the message.
        /// </summary>
        string Message { get; }
    }
}
