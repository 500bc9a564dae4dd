// Stands in for the lightweight chromatogram of the outside raw-data access library.
namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A chromatogram given as arrays.
    /// </summary>
    public class BDAChromData : IBDAChromData
    {
        private readonly double[] m_xArray;
        private readonly float[] m_yArray;

        /// <summary>
        /// Holds the retention times (minutes) and abundances of a chromatogram.
        /// </summary>
        public BDAChromData(double[] xArray, float[] yArray)
        {
            m_xArray = xArray;
            m_yArray = yArray;
        }

        /// <inheritdoc/>
        public bool IsChromatogram
        {
            get { return true; }
        }

        /// <inheritdoc/>
        public bool IsMassSpectrum
        {
            get { return false; }
        }

        /// <inheritdoc/>
        public double[] XArray
        {
            get { return m_xArray; }
        }

        /// <inheritdoc/>
        public float[] YArray
        {
            get { return m_yArray; }
        }

        /// <inheritdoc/>
        public ChromType ChromatogramType { get; set; }

        /// <inheritdoc/>
        public DeviceType DeviceType { get; set; }

        /// <inheritdoc/>
        public MSScanType MSScanType { get; set; }

        /// <inheritdoc/>
        public bool IsCycleSummed { get; set; }

        /// <inheritdoc/>
        public IRange[] MzOfInterest { get; set; }

        /// <inheritdoc/>
        public IonPolarity IonPolarity { get; set; }

        /// <inheritdoc/>
        public IonizationMode IonizationMode { get; set; }

        /// <inheritdoc/>
        public double FragmentorVoltage { get; set; }

        /// <inheritdoc/>
        public double CollisionEnergy { get; set; } = -1;
    }
}
