// Stands in for the isotope pattern type of the outside chemistry calculator.

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The calculated isotope peaks of an ion, in m/z order.
    /// </summary>
    public class IsotopePattern
    {
        private readonly SpectralPeak[] m_peaks;

        /// <summary>
        /// Creates the pattern of the given peaks.
        /// </summary>
        public IsotopePattern(SpectralPeak[] peaks)
        {
            m_peaks = peaks;
        }

        /// <summary>
        /// The peaks; heights relative to the tallest.
        /// </summary>
        public SpectralPeak[] Peaks
        {
            get { return m_peaks; }
        }
    }
}
