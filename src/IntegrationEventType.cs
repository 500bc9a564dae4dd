/*
 * Integration event kinds, numbered 0 to 34 and 36, with no member at 35.
 * IntegrationEventInfo.Validate uses Enum.IsDefined, so a value such as 35 cast to this type fails
 * validation.
 */
namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The kind of an integration event.
    /// </summary>
    public enum IntegrationEventType
    {
        Start = 0,
        Threshold = 1,
        PeakWidth = 2,
        Shoulders = 3,
        RaiseBaselineCorrection = 4,
        BaselineJumpThreshold = 5,
        BoundCheckLowSlopeThreshold = 6,
        MinHeightLimit = 7,
        MinHeight = 8,
        MinHeightOnPercent = 9,
        MinHeightOnAbsolute = 10,
        Sampling = 11,
        AutoSetBaselineStart = 12,
        AutoSetBaselineEnd = 13,
        UseCurrentSettings = 14,
        BoundCheckLowerPeakLimit = 15,
        BoundCheckUpperPeakLimit = 16,
        BoundCheckLimit = 17,
        ForceDropLine = 18,
        HoldBaseline = 19,
        Area = 20,
        AreaReject = 21,
        RetentionTimeWindow = 22,
        NoMoreTimedEvents = 23,
        NoMoreInitialEvents = 24,
        SetBaseline = 25,
        BaselineOff = 26,
        BaselineOn = 27,
        OverrideMinimumBaselinePeakWidth = 28,
        Integrate = 29,
        IntegrateOff = 30,
        DropLine = 31,
        ForcePeak = 32,
        ForceValley = 33,
        Skim = 34,
        /// <summary>
        /// Holds PeakWidth's value of 2, so the two names are one value, and an event set with
        /// either cannot be told apart from the other.
        /// </summary>
        SetPeakWidth = PeakWidth, // alias of PeakWidth
        PeaksOff = 36
    }
}
