namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The algorithm that found a compound or produced a data object.
    /// </summary>
    public enum CpdMiningAlgorithm
    {
        // The order of the spellings of one value decides which of them ToString gives.
        Unspecified = Undefined,
        NotSet = Undefined,
        None = Undefined,
        Undefined = 0,
        NoCompound = Undefined,
        MolecularFeatures = 1,
        MFE = MolecularFeatures,
        OtherMFE = 2,
        DAllMFE = 3,
        DAllIsoSpecMFE = 4,
        MassHunter = 5,
        CompoundsByIteration = 6,
        CompoundsByIonization = 7,
        CompoundsByOutliers = 8,
        CompoundsByBruteForce = 9,
        GCMS = 10,
        LCMS = 11,
        ModelingOfCRF = 12,
        Lipidomics = 13,
        Binning = 14,
        GenericPeakFinding = 15,
        ChromatographicDeconvolution = 16,
        Manual = 17,
        ManualIntegration = 18,
        ManualAccurateMass = 19,
        ManualMSMS = 20,
        AutoMSMS = 21,
        FindCpdsByFormula = 22,
        MsMsExtraction = 23,
        MsChromAndToF = 24,
        CpdByBBCTN = 25,
        Confirm = 26,
        CrudeSpectrumFileFinder = 27,
        UnknownsAnalsisCrudeSpectrumFileFinder = 28,
        PeptideMatch = 29,
        VarPeakSpotting = 30,
        CIC = 31,
        FT = 32
    }
}
