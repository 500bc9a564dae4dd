namespace Agilent.MassSpectrometry
{
    /// <summary>
    /// The ion polarity of data or of a filter.
    /// </summary>
    public enum IonPolarity
    {
        Undefined = 0,
        Unspecified = Undefined,
        NotSpecified = Undefined,
        Positive = 1,
        Negative = 2,
        Mixed = 3, // both polarities
        Either = Mixed,
        Both = Mixed,
        BothPolar = Mixed,
        PosAndNeg = Mixed,
        NegativeAndPositive = Mixed,
        Any = Mixed,
        MultipleEnumValues = Mixed,
        Other = 4
    }
}
