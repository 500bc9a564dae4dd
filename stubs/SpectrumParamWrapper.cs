// Stands in for the spectrum settings of the outside native profile peak finder.

namespace Agilent.MassSpectrometry
{
    /// <summary>
    /// What the profile peak finder knows of the spectrum.
    /// </summary>
    public class SpectrumParamWrapper
    {
        /// <summary>True when X is flight time.</summary>
        public bool XIsTime;

        /// <summary>Fraction of the abundance limit at which an apex counts as saturated.</summary>
        public double SaturationThreshold = 0.4;

        /// <summary>TOF calibration coefficient A.</summary>
        public double CalA;

        /// <summary>TOF calibration time offset.</summary>
        public double CalTo;

        /// <summary>Highest count per transient.</summary>
        public int MaxCountsPerTrans;

        /// <summary>
        /// Default settings.
        /// </summary>
        public SpectrumParamWrapper()
        {
        }

        /// <summary>
        /// Copies the settings.
        /// </summary>
        public SpectrumParamWrapper(SpectrumParamWrapper src)
        {
            XIsTime = src.XIsTime;
            SaturationThreshold = src.SaturationThreshold;
            CalA = src.CalA;
            CalTo = src.CalTo;
            MaxCountsPerTrans = src.MaxCountsPerTrans;
        }
    }
}
