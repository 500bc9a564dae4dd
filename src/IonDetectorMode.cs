namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The detector mode of an ICP-MS ion.
    /// </summary>
    public enum IonDetectorMode
    {
    }
}
