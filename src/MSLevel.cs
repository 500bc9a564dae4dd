namespace Agilent.MassSpectrometry
{
    /// <summary>
    /// The MS level of data or of a filter.
    /// </summary>
    public enum MSLevel
    {
        Unspecified = 0, // any level, MS and MS/MS
        All = Unspecified,
        MSAny = Unspecified,
        NotSpecified = Unspecified,
        MS = 1,
        MS1 = MS,
        MSMS = 2,
        MSN = MSMS,
        MS2 = MSMS
    }
}
