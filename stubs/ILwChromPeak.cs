// Stands in for the lightweight chromatogram peak of the outside raw-data access library.
namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A chromatogram peak whose attributes may or may not be set.
    /// </summary>
    public interface ILwChromPeak
    {
        /// <summary>True when the attribute has been set.</summary>
        bool HasValue(LwPeakAttribute attribute);

        /// <summary>Y at the apex.</summary>
        double ApexY { get; set; }

        /// <summary>Area above the baseline.</summary>
        double Area { get; set; }

        /// <summary>Height above the baseline.</summary>
        double Height { get; set; }

        /// <summary>X at the apex.</summary>
        double CenterX { get; set; }

        /// <summary>X at the start.</summary>
        double StartX { get; set; }

        /// <summary>X at the end.</summary>
        double EndX { get; set; }

        /// <summary>Y at the start.</summary>
        double StartY { get; set; }

        /// <summary>Y at the end.</summary>
        double EndY { get; set; }

        /// <summary>Index of the first point.</summary>
        int StartIndex { get; set; }

        /// <summary>Index of the last point.</summary>
        int EndIndex { get; set; }

        /// <summary>Width.</summary>
        double Fwhm { get; set; }

        /// <summary>Baseline Y at the start.</summary>
        double BaseStartY { get; set; }

        /// <summary>Baseline Y at the end.</summary>
        double BaseEndY { get; set; }

        /// <summary>How the baseline starts.</summary>
        LwPeakEndFlags BaseStartFlag { get; set; }

        /// <summary>How the baseline ends.</summary>
        LwPeakEndFlags BaseEndFlag { get; set; }

        /// <summary>Warnings about the peak.</summary>
        LwPeakWarning Warning { get; set; }

        /// <summary>Start X of the first baseline segment.</summary>
        double Base1StartX { get; set; }

        /// <summary>End X of the first baseline segment.</summary>
        double Base1EndX { get; set; }

        /// <summary>Start X of the second baseline segment.</summary>
        double Base2StartX { get; set; }

        /// <summary>End X of the second baseline segment.</summary>
        double Base2EndX { get; set; }
    }
}
