namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Where a user message is shown.
    /// </summary>
    public enum UserMessageLocation
    {
        NotSet = 0
    }
}
