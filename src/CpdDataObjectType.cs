using System;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The data objects made for each compound.
    /// </summary>
    [Flags]
    public enum CpdDataObjectType
    {
        MS = 1,
        MSMS = 2,
        EIC = 4,
        ECC = 8,
        PlotForPrecusor = 16,
        PlotForMSSpectrum = 32,
        PlotForMSMSSpectrum = 64
    }
}
