namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The severity of a user message.
    /// </summary>
    public enum Severity
    {
        Error = 0
    }
}
