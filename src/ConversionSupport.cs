namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Whether and how a parameter takes part in unit conversion.
    /// </summary>
    public enum ConversionSupport
    {
        NoConversion = None, ConvertNone = None, NeverConvertable = None, Unsupported = None, // aliases of None
        NoSupport = None, NonConvertable = None, Never = None, NotConvertible = None, // aliases of None
        None = 0,
        Ignore = None, ConversionNotSupported = None, NoneAssumeSame = None, Unspecified = None, // aliases of None
        All = Full, ConvertAll = Full, SupportsAll = Full, Convertable = Full, // aliases of Full
        ConvertEnabled = Full, // alias of Full
        Full = 1,
        Convert = Full, IsSupported = Full, ConvertForward = Full, ConvertUnitFactor = Full, // aliases of Full
        ScanInternally = Full, // alias of Full
        DataOnly = 2,
        Display = 3,
        UseDisplay = Display, FormattingSupportOnly = Display, // aliases of Display
        UnitsOnly = 4,
        ConvertNoFactor = UnitsOnly, // alias of UnitsOnly
        Auto = BasedOnDataValueType, TypeAandV = BasedOnDataValueType, // aliases of BasedOnDataValueType
        MzSupport = BasedOnDataValueType, // alias of BasedOnDataValueType
        BasedOnDataValueType = 5,
        MinAndSec = BasedOnDataValueType, Length = BasedOnDataValueType, MsX = BasedOnDataValueType, // aliases of BasedOnDataValueType
        Other = 6,
    }
}
