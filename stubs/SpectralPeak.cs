// Stands in for the centroid peak type of the outside chemistry calculator and formula generator.

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A centroid: m/z and height.
    /// </summary>
    public struct SpectralPeak
    {
        /// <summary>The centroid m/z.</summary>
        public double CentroidMZ;

        /// <summary>The height (abundance, or fraction of the tallest peak in a pattern).</summary>
        public float Height;

        /// <summary>
        /// Creates a centroid.
        /// </summary>
        public SpectralPeak(double centroidMz, float height)
        {
            CentroidMZ = centroidMz;
            Height = height;
        }
    }
}
