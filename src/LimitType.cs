namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// How a parameter limit bounds its value.
    /// </summary>
    public enum LimitType
    {
        NoLimit = None, Unlimited = None, UnLimited = None, Unbounded = None, NoMaximumValue = None, // aliases of None
        NoneUpper = None, Unspecified = None, NotSupported = None, NotApplicable = None, // aliases of None
        Undefined = None, Invalid = None, // aliases of None
        None = 0,
        Open = None, Include = None, Continuous = None, // aliases of None
        InclusiveLimit = Inclusive, Closed = Inclusive, Included = Inclusive, // aliases of Inclusive
        IncludedInRange = Inclusive, Range = Inclusive, Limited = Inclusive, // aliases of Inclusive
        GreaterThanEqual = Inclusive, GreaterThanOrEquals = Inclusive, Minimum = Inclusive, // aliases of Inclusive
        Inclusive = 1,
        MinimumValue = Inclusive, Maximum = Inclusive, MaximumValue = Inclusive, Hard = Inclusive, // aliases of Inclusive
        HardLimit = Inclusive, HardInclusive = Inclusive, SoftInclusive = Inclusive, // aliases of Inclusive
        Absolute = Inclusive, Finite = Inclusive, Required = Inclusive, Allowed = Inclusive, // aliases of Inclusive
        InclusiveLowerValue = Inclusive, InclusiveUpperValue = Inclusive, // aliases of Inclusive
        MinimumInclusive = Inclusive, Strict = Inclusive, NonNegative = Inclusive, Low = Inclusive, // aliases of Inclusive
        High = Inclusive, Exclude = Inclusive, // aliases of Inclusive
        ExclusiveLimit = Exclusive, ExclusiveMin = Exclusive, // aliases of Exclusive
        Exclusive = 2,
        GreaterThan = Exclusive, ExclusiveLowerValue = Exclusive, ExcludedFromRange = Exclusive, // aliases of Exclusive
    }
}
