using System;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The annotations of a highlighted peak.
    /// </summary>
    [Flags]
    public enum PeakHighlightAnnotations
    {
        Title = 1,
        YAxis = 2,
        Cursor = 4,
        Caption = 8
    }
}
