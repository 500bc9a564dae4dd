/*
 * Lists spectrum kinds, numbered without gaps from zero to thirty-five, where many kinds carry
 * several names sharing one number.
 */
namespace Agilent.MassSpectrometry
{
    /// <summary>
    /// The kind of a spectrum.
    /// </summary>
    public enum SpecType
    {
        // The order of the spellings of one value decides which of them ToString gives.
        Undefined = 0,
        /// <summary>
        /// This refers to Spectrum, declared on the next line; C# lets an enum member use a later
        /// member, so MSScan equals 1.
        /// </summary>
        MSScan = Spectrum, // the exchange file name of a mass spectrum
        Spectrum = 1,
        MassSpectrum = Spectrum,
        TOFMSScan = TofSpectrum,
        TofSpectrum = 2,
        Deconvoluted = DeconvolutedSpectrum,
        DeconSpectrum = DeconvolutedSpectrum,
        DeconvolutedSpectrum = 3,
        MFE = MfeSpectrum,
        TargetedMS1 = MfeSpectrum,
        MfeSpectrum = 4,
        CompoundList_Agile = 5,
        FBFMass = CompoundList_Agile,
        CompoundList_FastScreening = 6,
        CombinedPeakList = 7,
        Xic = 8,
        MfeBackgroundSpectrum = 9,
        NearestPeakUnion = 10,
        MspSpectrum = 11,
        RuddyClawSpectrum = 12,
        CompoundChromatogram = 13,
        SpectrumHistoryReport = 14,
        DAR_Calc = 15,
        DARDeconvoluted = 16,
        DeconEnhanced = 17,
        AlignToOneSpectrum = 18,
        BioMolFormula = 19,
        Uv = UVSpectrum,
        UVSpectrum = 20,
        Profile = 21,
        /// <summary>
        /// Peaks, Centroid and Peak all equal 22, so comparisons cannot tell them apart, and a
        /// switch using two of them as case labels will not compile.
        /// </summary>
        Peaks = Centroid,
        Centroid = 22,
        Peak = Centroid,
        Chargehistogram = 23,
        Simulated = 24,
        QLibrary = 25,
        QReference = 26,
        QMatch = 27,
        Avg = 28,
        FragmentIonSpectrum = 29,
        AccurateMassSpectrum = 30,
        AccMassAndFragmentIonSpectrum = 31,
        MassSpectrumCentroid = 32,
        MassSpectrumHistCentroid = 33,
        MassSpectrumDcPeakCentroid = 34,
        MassSpectrumImprovedPeps = 35
    }
}
