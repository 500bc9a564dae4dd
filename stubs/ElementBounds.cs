// Stands in for the element bounds of the outside formula generator.

namespace Agilent.MassSpectrometry.DataAnalysis.MassHunter
{
    /// <summary>
    /// The allowed atom counts of one element.
    /// </summary>
    public class ElementBounds
    {
        /// <summary>The element symbol.</summary>
        public string Element { get; set; }

        /// <summary>The least count.</summary>
        public short MinCount { get; set; }

        /// <summary>The greatest count.</summary>
        public short MaxCount { get; set; }
    }
}
