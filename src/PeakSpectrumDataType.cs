namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The kind of data of a peak spectrum.
    /// </summary>
    public enum PeakSpectrumDataType
    {
        MS = 0,
        FullScan = MS,
        MSMS = 1,
        UV = 2
    }
}
