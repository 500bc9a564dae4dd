// Stands in for the instrument-tuned settings of the outside native profile peak finder.

namespace Agilent.MassSpectrometry
{
    /// <summary>
    /// Instrument-tuned settings of the profile peak finder; this finder has none to tune.
    /// </summary>
    public class AdvancedParamWrapper
    {
        /// <summary>
        /// Default settings.
        /// </summary>
        public AdvancedParamWrapper()
        {
        }

        /// <summary>
        /// Copies the settings.
        /// </summary>
        public AdvancedParamWrapper(AdvancedParamWrapper src)
        {
        }
    }
}
