/*
 * Numbers the kinds of chromatogram, from total ion and extracted ion through MS-derived and UV or
 * diode array kinds to baseline processing, with many values under several names that compare
 * equal.
 */
namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The kind of a chromatogram.
    /// </summary>
    public enum ChromType
    {
        // The order of the spellings of one value decides which of them ToString gives.
        Undefined = 0,
        NoChromatogramType = Undefined,
        /// <summary>
        /// A member may name one declared further down, as TIC is here; C# resolves this as long as
        /// no definition loops back on itself.
        /// </summary>
        TotalIon = TIC,
        TotalIonCurrent = TIC,
        Tic = TIC,
        TIC = 1,
        MsScanXY = TIC,
        ExtractedIon = EIC,
        EIC = 2,
        MassChromatogram = EIC,
        MsChromFromTIC = EIC,
        BPC = 3,
        Base = BPC,
        BasePeak = BPC,
        MsChromFromBPC = BPC,
        SelectedIonMonitoring = SIM,
        IonMonitoring = SIM,
        SIM = 4,
        SIMChromFromTIC = SIM,
        MrmChromFromTIC = MRM,
        MRM = 5,
        MassRangeMode = MRM, // the "MRM" of imported titles
        NeutralLoss = 6,
        NeutralGain = 7,
        PrecursorIon = 8,
        ExtractedCompound = 9,
        MTIC = 10,
        SpectralTIC = 11,
        SpectralBPC = 12,
        TotalIonPmode = 13,
        IEIC = 14,
        EIEIC = 15,
        MSPeak = 16,
        SumOfSelectedSignal = 17,
        SummedMS = 18,
        SummedDAMS = 19,
        UVChrom = 20,
        Uv = UVChrom,
        DADChrom = 21,
        VWDChrom = 22,
        ADCChrom = 23,
        BSChrom = 24,
        TotalWavelength = 25,
        ExtractedWavelength = 26,
        BaselineSubtract = 27,
        BaselineSmooth = 28,
        Invalid = 29
    }
}
