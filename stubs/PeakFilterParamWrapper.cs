// Stands in for the peak filter settings of the outside native profile peak finder.

namespace Agilent.MassSpectrometry
{
    /// <summary>
    /// Which peaks the profile peak finder keeps; zero turns a filter off.
    /// </summary>
    public class PeakFilterParamWrapper
    {
        /// <summary>Most peaks kept, the highest first.</summary>
        public int MaxPeakCount;

        /// <summary>Lowest height kept.</summary>
        public double PkHtThresholdAbs;

        /// <summary>Lowest height kept, in percent of the highest peak.</summary>
        public double PkHtThresholdPct;

        /// <summary>Lowest height kept for display.</summary>
        public double PkHtThresholdDisplay;

        /// <summary>Lowest height to noise ratio kept.</summary>
        public double PkSNRThreshold;

        /// <summary>Number of spectra summed into the data.</summary>
        public int SummedSpectra = 1;

        /// <summary>
        /// No filter.
        /// </summary>
        public PeakFilterParamWrapper()
        {
        }

        /// <summary>
        /// Copies the settings.
        /// </summary>
        public PeakFilterParamWrapper(PeakFilterParamWrapper src)
        {
            MaxPeakCount = src.MaxPeakCount;
            PkHtThresholdAbs = src.PkHtThresholdAbs;
            PkHtThresholdPct = src.PkHtThresholdPct;
            PkHtThresholdDisplay = src.PkHtThresholdDisplay;
            PkSNRThreshold = src.PkSNRThreshold;
            SummedSpectra = src.SummedSpectra;
        }

        /// <summary>
        /// Turns every filter off.
        /// </summary>
        public void Clear()
        {
            MaxPeakCount = 0;
            PkHtThresholdAbs = 0.0;
            PkHtThresholdPct = 0.0;
            PkHtThresholdDisplay = 0.0;
            PkSNRThreshold = 0.0;
            SummedSpectra = 1;
        }
    }
}
