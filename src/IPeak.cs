/*
 * Declares what a peak exposes: its span as start and end indices into the data, its center,
 * height and baseline, display state, and a way to copy it.
 */
using System.Drawing;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A peak found in a data object.
    /// </summary>
    public interface IPeak : IResultAttributes
    {
        /// <summary>
        /// Redeclared with new, so a call through IPeak binds here instead of to the
        /// IResultAttributes member; UnitsAndPrecision below does the same.
        /// </summary>
        new bool HasValue(ResultAttribute attribute);
        bool IsSpecial { get; set; }
        double BaselineAtCenterX { get; }
        double CenterX { get; set; }
        int EndIndex { get; set; }
        double Height { get; set; }
        double HeightPercent { get; set; }
        bool Highlighted { get; set; }
        int ID { get; }
        string Label { get; set; }
        double MaxY { get; set; }
        IResultAttributeDefinitions ResultAttributeDefinitions { get; }
        int StartIndex { get; set; }
        bool ValidIndices { get; set; }
        /// <summary>
        /// Read-only here; IPeakInternals declares the setter, along with ID's.
        /// </summary>
        bool Visible { get; }
        new IUnitsAndPrecision UnitsAndPrecision(DataValueType dvType);
        DataValueType[] UnitChangeTypes { get; }
        Color Color { get; set; }
        IPeak Clone();
        IUnitDictionary GetPeakUnits();
    }
}
