// Stands in for the outside tuning of the native profile peak finder to the instrument.
using Agilent.MassSpectrometry.DataAnalysis;

namespace Agilent.MassSpectrometry
{
    /// <summary>
    /// Tunes peak finder settings to the instrument. No instrument tuning tables are at hand
    /// here, so each method leaves the settings as given and reports no change.
    /// </summary>
    public static class BdaPeakFindUtilities
    {
        /// <summary>
        /// Tunes the spectrum and advanced settings to the spectrum; true when one changed.
        /// </summary>
        public static bool AdjustPeakFindParameters(ref SpectrumParamWrapper spectrumParams,
            ref AdvancedParamWrapper advancedParams, IBDASpecData specData)
        {
            return false;
        }

        /// <summary>
        /// Tunes the spectrum settings to the sampling period and TOF calibration; true when one changed.
        /// </summary>
        public static bool AdjustSpectrumParameters(ref SpectrumParamWrapper spectrumParams,
            double samplingPeriod, ITofCal calibration)
        {
            return false;
        }

        /// <summary>
        /// Tunes the advanced settings to the resolution and sampling period; true when one changed.
        /// </summary>
        public static bool AdjustAdvancedParameters(ref AdvancedParamWrapper advancedParams,
            int nominalMassResolution, double samplingPeriod)
        {
            return false;
        }
    }
}
