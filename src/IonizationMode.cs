using System;

namespace Agilent.MassSpectrometry
{
    /// <summary>
    /// The ionization modes of a source; the modes a file holds are combined.
    /// </summary>
    [Flags]
    public enum IonizationMode
    {
        // The order of the spellings of one value decides which of them ToString gives.
        Undefined = 0,
        Default = Undefined,
        Unspecified = Undefined,
        NotSpecified = Undefined,
        None = Undefined,
        Unknown = Undefined,
        Other = 1,
        ElectronImpact = EI,
        EI = 2,
        NICI = 4,
        FieldIonization = 8,
        Electrospray = ESI,
        Esi = ESI,
        ESI = 16,
        APCI = 32,
        APPI = 64,
        AppCI = 128,
        NanoEsi = Nanospray,
        Nanospray = 256,
        MALDI = 512,
        MultiMode = 1024,
        JetStream = 2048,
        MsChip = 4096
    }
}
