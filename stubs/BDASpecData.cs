// Stands in for the lightweight spectrum of the outside raw-data access library.
namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A spectrum given as arrays.
    /// </summary>
    public class BDASpecData : IBDASpecData
    {
        private readonly double[] m_xArray;
        private readonly float[] m_yArray;

        /// <summary>
        /// Holds the X values and abundances of a spectrum.
        /// </summary>
        public BDASpecData(double[] xArray, float[] yArray)
        {
            m_xArray = xArray;
            m_yArray = yArray;
            IsDataInMassUnit = true;
            AbundanceLimit = double.MaxValue;
        }

        /// <inheritdoc/>
        public bool IsChromatogram
        {
            get { return false; }
        }

        /// <inheritdoc/>
        public bool IsMassSpectrum
        {
            get { return true; }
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
        public SpecType SpectrumType { get; set; }

        /// <inheritdoc/>
        public MSStorageMode MSStorageMode { get; set; }

        /// <inheritdoc/>
        public DeviceType DeviceType { get; set; }

        /// <inheritdoc/>
        public MSLevel MSLevelInfo { get; set; }

        /// <inheritdoc/>
        public double AbundanceLimit { get; set; }

        /// <inheritdoc/>
        public bool IsDataInMassUnit { get; set; }

        /// <inheritdoc/>
        public ITofCal TofCalibration { get; set; }
    }
}
