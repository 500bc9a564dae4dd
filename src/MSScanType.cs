using System;

namespace Agilent.MassSpectrometry
{
    /// <summary>
    /// The scan types of mass spectrometry data; a filter may combine several.
    /// </summary>
    [Flags]
    public enum MSScanType
    {
        // The order of the spellings of one value decides which of them ToString gives.
        None = 0,
        Undefined = None,
        NotSpecified = None,
        Full = Scan,
        MSScan = Scan,
        TOFMS = Scan,
        TotalIon = Scan,
        Scan = 1,
        Sim = SelectedIon,
        SIR = SelectedIon,
        Single = SelectedIon,
        MultipleIonMonitoring = SelectedIon,
        SelectedIon = 2,
        HighResolutionScan = 4,
        ProductIon = 8,
        TOFMSMS = ProductIon,
        MSn = ProductIon,
        Product = ProductIon,
        PrecursorIon = 16,
        NeutralLoss = 32,
        NeutralGain = 64,
        MRM = MultipleReaction,
        MultipleReaction = 128,
        Hyphenated = 256,
        SelectedReactionMonitoring = 512,
        FeatureExtraction = 1024,
        GcMsScan = 2048,
        GcMsAveraged = 4096,
        FullScanBId = 8192,
        FullScanBIdEv = 16384,
        ScanFragmentor = 32768,
        FullScanEv = 65536,
        FullScanFragmentor = 131072,
        FullScanInSourceCid = 262144,
        FullScanInSourceCid0 = 524288,
        FullScanInSourceCid1 = 1048576,
        FullScanInSourceCid2 = 2097152,
        FullScanInSourceCid3 = 4194304,
        ScanCid = 8388608,
        MS1 = AllMS,
        AllMS = Scan | SelectedIon | HighResolutionScan, // every MS (single stage) scan type
        AnyMsScanTypes = AllMS,
        AllMSN = ProductIon | PrecursorIon | NeutralLoss | NeutralGain | MultipleReaction, // every MS/MS scan type
        AnyMsMsScanTypes = AllMSN,
        MS2 = AllMSN,
        AllMSAndMSN = All,
        All = AllMS | AllMSN,
        AnyScanTypes = All
    }
}
