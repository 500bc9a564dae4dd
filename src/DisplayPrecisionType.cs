namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// How many digits a value is displayed with.
    /// </summary>
    public enum DisplayPrecisionType
    {
        Unknown = Unspecified, Undefined = Unspecified, Invalid = Unspecified, NotSet = Unspecified, // aliases of Unspecified
        None = Unspecified, Default = Unspecified, Auto = Unspecified, // aliases of Unspecified
        UsePrescribedPrecision = Unspecified, // alias of Unspecified
        Unspecified = 0,
        Digits = DecimalPlaces, Decimal = DecimalPlaces, Decimals = DecimalPlaces, // aliases of DecimalPlaces
        DecimalDigits = DecimalPlaces, DigitsAfterDecimal = DecimalPlaces, // aliases of DecimalPlaces
        NumberOfDigitsAfterDecimal = DecimalPlaces, DisplayDecimalDigits = DecimalPlaces, // aliases of DecimalPlaces
        DecimalPoint = DecimalPlaces, // alias of DecimalPlaces
        DecimalPlaces = 1,
        Fixed = DecimalPlaces, FixedDigits = DecimalPlaces, FixedWidth = DecimalPlaces, // aliases of DecimalPlaces
        FieldWidth = DecimalPlaces, Whole = DecimalPlaces, Specified = DecimalPlaces, // aliases of DecimalPlaces
        Manual = DecimalPlaces, DisplayPrecision = DecimalPlaces, FormattedValue = DecimalPlaces, // aliases of DecimalPlaces
        Absolute = DecimalPlaces, Low = DecimalPlaces, // aliases of DecimalPlaces
        USignificantDigits = SignificantDigits, // alias of SignificantDigits
        SignificantDigits = 2,
        Scientific = Exponential, // alias of Exponential
        Exponential = 3,
        GeneralNumber = 4,
        UseExactValue = 5,
    }
}
