namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The unit of a data value.
    /// </summary>
    public enum DataUnit : byte
    {
        Unspecified = None, Unknown = None, Undefined = None, NotSet = None, NoUnits = None, // aliases of None
        Uninitialized = None, NotSpecified = None, // aliases of None
        None = 0,
        ValueNotSet = None, NoDataUnit = None, NotASupportedUnit = None, Dimensionless = None, // aliases of None
        Unitless = None, // alias of None
        AbsorbanceAU = 1,
        Absorbance = AbsorbanceAU, // alias of AbsorbanceAU
        AbsorbanceMilliAU = 2,
        MilliAbsorbanceUnit = AbsorbanceMilliAU, MilliAbsorbanceUnits = AbsorbanceMilliAU, // aliases of AbsorbanceMilliAU
        centimeter = 3,
        Charge = 4,
        ChargeUnits = Charge, // alias of Charge
        ChemicalShift = 5,
        CM = 6,
        Concentration = 7,
        ObjectCount = Count, // alias of Count
        Count = 8,
        Dimensionless_count = Count, // alias of Count
        AbundanceCount = Counts, AbsoluteCounts = Counts, SignalCounts = Counts, // aliases of Counts
        AnalogDetectorCounts = Counts, // alias of Counts
        Counts = 9,
        CountsTo2Decimal = Counts, Abundance = Counts, YAbundance = Counts, Intensity = Counts, // aliases of Counts
        AbsoluteIntensity = Counts, // alias of Counts
        CPS = CountsPerSecond, CountsPerSec = CountsPerSecond, // aliases of CountsPerSecond
        CountsPerSecond = 10,
        Dalton = Daltons, Da = Daltons, da = Daltons, Mass = Daltons, mass = Daltons, // aliases of Daltons
        MassUnits = Daltons, MassUnit = Daltons, // aliases of Daltons
        Daltons = 11,
        AtomicMassUnit = Daltons, MassAMU = Daltons, DaltonOrMassUnit = Daltons, // aliases of Daltons
        RelativeAtomicOrIsotopicMass = Daltons, AmuAbundance = Daltons, // aliases of Daltons
        ElectronVoltsPerVolt = 12,
        FractionalHeight = 13,
        Index = 14,
        Joule = 15,
        MassRange = 16,
        MassSpecPrecision = 17,
        MilliDalton = MilliDaltons, Millidalton = MilliDaltons, Millimass = MilliDaltons, // aliases of MilliDaltons
        mmu = MilliDaltons, MilliMassUnitAmu = MilliDaltons, // aliases of MilliDaltons
        MilliDaltons = 18,
        MassAccuracyMdaGeneric = MilliDaltons, // alias of MilliDaltons
        MilliIntegerMass = 19,
        millimeter = 20,
        Milliseconds = 21,
        Minute = Minutes, Min = Minutes, MIN = Minutes, // aliases of Minutes
        Minutes = 22,
        minute = Minutes, RetentionTimeMinutes = Minutes, Time = Minutes, time = Minutes, // aliases of Minutes
        MinuteDmDy = Minutes, // alias of Minutes
        Nanometer = Nanometers, Wavelength = Nanometers, // aliases of Nanometers
        Nanometers = 23,
        TOFNanoSec = Nanoseconds, // alias of Nanoseconds
        Nanoseconds = 24,
        Uncategorized = Other, General = Other, Generic = Other, Custom = Other, Best = Other, // aliases of Other
        Other = 25,
        MatchUnits = Other, CharacterEnumeration = Other, Absolute = Other, // aliases of Other
        Ppm = PartsPerMillion, PartPerMillion = PartsPerMillion, // aliases of PartsPerMillion
        ParticlesPerMillion = PartsPerMillion, MassAccuracyPpm = PartsPerMillion, // aliases of PartsPerMillion
        PartsPerMillion = 26,
        PartsPerUnit = PartsPerMillion, // alias of PartsPerMillion
        Percent = 27,
        RelativeAbundance = Percent, // alias of Percent
        Ratio = 28,
        CountPerCount = Ratio, ProbabilityRatio = Ratio, Factor = Ratio, // aliases of Ratio
        Resolution = 29,
        Response = 30,
        ScanRange = 31,
        ScanNumber = Scans, // alias of Scans
        Scans = 32,
        scan = Scans, // alias of Scans
        Sec = Seconds, s = Seconds, // aliases of Seconds
        Seconds = 33,
        Thomson = Thomsons, MassOverCharge = Thomsons, MassToChargeRatio = Thomsons, // aliases of Thomsons
        MassPerCharge = Thomsons, MZ = Thomsons, Mz = Thomsons, MzLong = Thomsons, // aliases of Thomsons
        Thomsons = 34,
        MoverZ = Thomsons, DaltonsPerCharge = Thomsons, DaltonsOverChargeNumber = Thomsons, // aliases of Thomsons
        AbsoluteMass = Thomsons, MzAbundance = Thomsons, // aliases of Thomsons
        TimeCycles = 35,
        Volts = 36,
        Volt = Volts, // alias of Volts
    }
}
