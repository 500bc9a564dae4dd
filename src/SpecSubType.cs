namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The sub-kind of a spectrum.
    /// </summary>
    public enum SpecSubType
    {
        Undefined = 0,
        EI = 1,
        HighEnergy = 2,
        MSnScan = 3,
        TransferFunctionScan = 4,
        AutoPlusOne = 5
    }
}
