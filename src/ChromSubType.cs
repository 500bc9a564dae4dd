namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The sub-kind of a chromatogram.
    /// </summary>
    public enum ChromSubType
    {
        NoSubType = 0,
        Target = 1,
        Qualifier = 2,
        CustomerSpecified1 = 3,
        CustomerSpecified2 = 4
    }
}
