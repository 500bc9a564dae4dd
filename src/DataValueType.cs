/*
 * Lists the kinds of quantity a data value can hold, each as a byte from 0 to 134 with no gaps, so
 * Enum.IsDefined is true for every number in that range and false for 135 to 255. Many alternative
 * spellings share one value, and all of them compare equal. Enum.Parse returns the shared value
 * for any spelling: both "RetentionTime" and "Time" give 32. Since aliases are the same constant,
 * a switch cannot have a case for an alias and another for its target, because that is a duplicate
 * case label.
 */
namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The kind of quantity a data value is.
    /// </summary>
    public enum DataValueType : byte
    {
        /// <summary>
        /// These aliases name None before it is declared, which C# allows because the initializers
        /// form no cycle. None is 0, which is also default(DataValueType), so a field that was
        /// never set reads as None and as every one of these spellings.
        /// </summary>
        Unspecified = None, Unknown = None, NoTypeDefined = None, Undefined = None, // aliases of None
        NotSpecified = None, ValueNotSet = None, // aliases of None
        None = 0,
        AbsoluteCentroidPositionWithinWaveform = 1,
        Absorbance = 2,
        AbundanceFraction = 3,
        Height_Percent = AbundanceFraction, // alias of AbundanceFraction
        AbundancePercent = 4,
        AccumulationTimeSTD = 5,
        AcqTimeDifference = 6,
        /// <summary>
        /// Every time-span spelling here, such as Width and Duration, resolves to 6. The
        /// point-in-time spellings further down resolve to ChromXValue, which is 32.
        /// </summary>
        AcquisitionTimeDifference = AcqTimeDifference, TimeMinutes = AcqTimeDifference, // aliases of AcqTimeDifference
        RetentionTimeSpanDataValue = AcqTimeDifference, Width = AcqTimeDifference, // aliases of AcqTimeDifference
        ChromatographicPeakTime = AcqTimeDifference, Duration = AcqTimeDifference, // aliases of AcqTimeDifference
        ActualValue = 7,
        Amount = 8,
        Area = 9,
        AreaCounts = 10,
        AreaPercent = 11,
        Arrival = 12,
        Auto = 13,
        Baseline = 14,
        BaselineEnd = 15,
        BaselineStart = 16,
        CCSa = 17,
        CCSb = 18,
        CCSc = 19,
        CCSd = 20,
        CCSe = 21,
        CCSf = 22,
        CCSg = 23,
        CCSh = 24,
        Charge = 25,
        ChromPeakEndXValue = 26,
        ChromPeakEndYValue = 27,
        ChromPeakStartXValue = 28,
        ChromPeakStartYValue = 29,
        ChromPeakType = 30,
        ChromPeakWarning = 31,
        /// <summary>
        /// ChromXValue (32) has the most spellings. One of them is Count, so Count means 32 and is
        /// separate from CountDataValue (35) and from the Counts alias of IonAbundance (53).
        /// </summary>
        ChromatogramXValue = ChromXValue, XChrom = ChromXValue, XValue = ChromXValue, // aliases of ChromXValue
        XData = ChromXValue, AcqTime = ChromXValue, AcquisitionTime = ChromXValue, // aliases of ChromXValue
        AcqData = ChromXValue, RetentionTime = ChromXValue, TypeRetentionTime = ChromXValue, // aliases of ChromXValue
        AbsoluteTime = ChromXValue, ElapsedTime = ChromXValue, Time = ChromXValue, // aliases of ChromXValue
        TimeDataValue = ChromXValue, // alias of ChromXValue
        ChromXValue = 32,
        TimeFloatingPoint = ChromXValue, Linear = ChromXValue, Count = ChromXValue, // aliases of ChromXValue
        DeconvAcqTimeCentroid = ChromXValue, ElutionTime = ChromXValue, DmTime = ChromXValue, // aliases of ChromXValue
        scalarTime = ChromXValue, // alias of ChromXValue
        Constant = 33,
        ContributionX = 34,
        CountDataValue = 35,
        Current = 36,
        Decibel = 37,
        DeconArea = 38,
        Default = 39,
        DmCE = 40,
        DmDbl = 41,
        /// <summary>
        /// Decimal here is a member of this enum that equals Double (42). It is not the
        /// System.Decimal type, so it says nothing about decimal precision.
        /// </summary>
        DoubleValue = Double, TypeDouble = Double, Float64 = Double, Decimal = Double, // aliases of Double
        Double = 42,
        DecimalNumber = Double, DoubleTo2Decimal = Double, // aliases of Double
        DoubleBondVar = 43,
        SinglePrecisionFloat = Float, SingleFloat = Float, Float32 = Float, AgtFloat = Float, // aliases of Float
        Float = 44,
        ValueFloat = Float, FloatingPoint = Float, PositiveFloat = Float, // aliases of Float
        Flow = 45,
        FractionalHeight = 46,
        Frequency = 47,
        General = 48,
        IndexValue = 49,
        Int16 = 50,
        TwoBytes = Int16, // alias of Int16
        /// <summary>
        /// The width-style names do not follow byte sizes. Int16 is 50, Int and Int32 are 51
        /// (Integer), and Int64 is 59 (Long).
        /// </summary>
        Int = Integer, Int32 = Integer, ArbitraryInteger = Integer, PositiveInteger = Integer, // aliases of Integer
        Integer = 51,
        IntegrationAreaDataValue = 52,
        AbsoluteIntensity = IonAbundance, ChromIntensity = IonAbundance, Abundance = IonAbundance, // aliases of IonAbundance
        Intensity = IonAbundance, IntensityDataValue = IonAbundance, // aliases of IonAbundance
        IonAbundance = 53,
        Counts = IonAbundance, YCounts = IonAbundance, YAbundance = IonAbundance, // aliases of IonAbundance
        IntensityAbundance = IonAbundance, TypeAbundance = IonAbundance, PeakHeight = IonAbundance, // aliases of IonAbundance
        IonCurrentControlInjectionTime = 54,
        IonCurrentControlTargetsAcquired = 55,
        IonCurrentControlTotalIonCurrent = 56,
        Length = 57,
        LengthDataValue = 58,
        LongInteger = Long, // alias of Long
        Long = 59,
        Int64 = Long, // alias of Long
        MassAccuracy = 60,
        /// <summary>
        /// Spellings built on "Mz" or "MassToCharge" resolve to MassCharge (61). Spellings built on
        /// "Mass" further down resolve to MsXValue (68), so Parse("Mz") and Parse("Mass") give
        /// different values.
        /// </summary>
        Mz = MassCharge, MassToCharge = MassCharge, MassOverCharge = MassCharge, // aliases of MassCharge
        XMsMorZ = MassCharge, MzCoordinate = MassCharge, MzPos = MassCharge, // aliases of MassCharge
        MassCharge = 61,
        MzAbundance = MassCharge, UnitsPerMass = MassCharge, scalarMass = MassCharge, // aliases of MassCharge
        MzChromatographic = MassCharge, MzRange = MassCharge, MassOrMzOrChargeStateZ = MassCharge, // aliases of MassCharge
        MassDeviation = 62,
        MassHuntrTolerance = 63,
        MassMsec = 64,
        MassPoints = 65,
        MassPrecisionDataValue = 66,
        MsMsPercentage = 67,
        MassSpectrumXValue = MsXValue, Mass = MsXValue, // aliases of MsXValue
        MsXValue = 68,
        MassAbundance = MsXValue, MassDataValue = MsXValue, NeutralMonoisotopicMass = MsXValue, // aliases of MsXValue
        ConvertedMass = MsXValue, TypeMass = MsXValue, XMsMass = MsXValue, // aliases of MsXValue
        AtomOrMolecularMass = MsXValue, ExactMass = MsXValue, // aliases of MsXValue
        /// <summary>
        /// Mass difference and error spellings resolve to MzDifference (69). MassSpecPrecision is
        /// one of them here, while DataUnit has its own MassSpecPrecision member with the value 17.
        /// </summary>
        MassFragmentDifference = MzDifference, MassError = MzDifference, // aliases of MzDifference
        MassDifference = MzDifference, DeltaMass = MzDifference, ExactMassMilli = MzDifference, // aliases of MzDifference
        AccurateMass = MzDifference, // alias of MzDifference
        MzDifference = 69,
        NeutralMonoisotopicMassDifference = MzDifference, MassSpecPrecision = MzDifference, // aliases of MzDifference
        Difference = MzDifference, // alias of MzDifference
        Noise = 70,
        NoUnits = 71,
        Numeric = 72,
        Ordinal = 73,
        PeakArea = 74,
        PeakMean = 75,
        PeakVolume = 76,
        Percent = 77,
        Percentage = Percent, // alias of Percent
        PhysicalValue = 78,
        Power = 79,
        Pressure = 80,
        PressureUnits = Pressure, // alias of Pressure
        Ratio = 81,
        RatioValue = 82,
        RelativeAbundance = 83,
        /// <summary>
        /// PartsPerMillion here equals RelativeMassError (84), but DataUnit.PartsPerMillion is 26.
        /// Casting one enum to the other therefore does not carry the meaning across.
        /// </summary>
        RelativeMassDifference = RelativeMassError, ExactMassPpm = RelativeMassError, // aliases of RelativeMassError
        RelativeMassError = 84,
        PartsPerMillion = RelativeMassError, PartsPer = RelativeMassError, // aliases of RelativeMassError
        RelativeQuantPeakAreaAbundance = 85,
        RelativeQuantPeakHeightAbundance = 86,
        Resistance = 87,
        Resolution = 88,
        Response = 89,
        SignalToNoise = 90,
        String = 91,
        Ta = 92,
        Tb = 93,
        Tc = 94,
        Td = 95,
        Te = 96,
        Temperature = 97,
        Tf = 98,
        Tg = 99,
        Th = 100,
        TheDataIsX = 101,
        TimeDmDyFloat = 102,
        TOF = 103,
        TOFNanoSec = 104,
        TripleQ1 = 105,
        TripleQ3 = 106,
        TripleQInterScanTime = 107,
        TripleQScanTime = 108,
        Type = 109,
        UncorrectedHeight = 110,
        Unit = 111,
        Value = 112,
        Voltage = 113,
        Voltage2 = 114,
        Wavelength = 115,
        XDad = 116,
        XMs = 117,
        XMsSpectrum = 118,
        XPeakDataStatistics = 119,
        XPeakScanStatistics = 120,
        XProfileDataStatistics = 121,
        XProfileScanStatistics = 122,
        XScanStatistics = 123,
        XSimulatedNmrSpectrum = 124,
        XVariableX = 125,
        XWavelength = 126,
        YArea = 127,
        YDad = 128,
        YElsdChromatogram = 129,
        YMathChrom = 130,
        YMs1Profile = 131,
        YWavelength = 132,
        YXChrom = 133,
        /// <summary>
        /// This is the highest value. With a byte underlying type, any member given a constant
        /// above 255 fails to compile, which leaves room for 121 more values after 134.
        /// </summary>
        YXSpectrum = 134,
    }
}
