// Stands in for the lightweight mass spectrum peak of the outside raw-data access library.
namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A mass spectrum peak whose attributes may or may not be set.
    /// </summary>
    public interface ILwMsPeak
    {
        /// <summary>True when the attribute has been set.</summary>
        bool HasValue(LwPeakAttribute attribute);

        /// <summary>X at the center.</summary>
        double CenterX { get; set; }

        /// <summary>Height.</summary>
        double Height { get; set; }

        /// <summary>Y at the apex.</summary>
        double ApexY { get; set; }

        /// <summary>Index of the first point.</summary>
        int StartIndex { get; set; }

        /// <summary>Index of the last point.</summary>
        int EndIndex { get; set; }

        /// <summary>Charge state.</summary>
        short Z { get; set; }

        /// <summary>Isotope cluster the peak belongs to; 0 for none.</summary>
        short ClusterId { get; set; }

        /// <summary>Ion species of the peak.</summary>
        string IonSpecies { get; set; }

        /// <summary>Warnings about the peak.</summary>
        LwPeakWarning Warning { get; set; }

        /// <summary>True when X is in m/z.</summary>
        bool XIsMz { get; set; }
    }
}
