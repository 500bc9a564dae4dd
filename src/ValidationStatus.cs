namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The validation state of a data object.
    /// </summary>
    public enum ValidationStatus
    {
        Unknown = 0
    }
}
