/*
 * Flags naming the problems found with a peak; every member but None is its own power of two, so
 * several can be set at once.
 */
using System;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The problems found with a peak.
    /// </summary>
    [Flags]
    public enum PeakErrorFlags
    {
        None = 0,
        ApproxValleySpeak = 1,
        NoSlopeValleySpeak = 2,
        MinorValleySpeak = 4,
        MajorValleySpeak = 8,
        Signal0Speak = 16,
        FixMergeEffects = 32,
        ProbablyPartOfMerge = 64,
        SharpSpeak = 128,
        MsGradient = 256
    }
}
