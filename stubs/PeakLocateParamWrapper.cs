// Stands in for the peak detection settings of the outside native profile peak finder.

namespace Agilent.MassSpectrometry
{
    /// <summary>
    /// How the profile peak finder tells peaks apart.
    /// </summary>
    public class PeakLocateParamWrapper
    {
        /// <summary>A peak with no more points than this above the baseline is a spike and is dropped.</summary>
        public int MaxSpikeWidth = 2;

        /// <summary>
        /// Fraction of the smaller apex that the valley between two maxima must fall by for them
        /// to be two peaks.
        /// </summary>
        public double RequiredValley = 0.7;

        /// <summary>
        /// Default settings.
        /// </summary>
        public PeakLocateParamWrapper()
        {
        }

        /// <summary>
        /// Copies the settings.
        /// </summary>
        public PeakLocateParamWrapper(PeakLocateParamWrapper src)
        {
            MaxSpikeWidth = src.MaxSpikeWidth;
            RequiredValley = src.RequiredValley;
        }
    }
}
