// Stands in for the host program's store of the algorithm configuration: the mass-error sign
// setting of its algorithm configuration parameter set.

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Gives the configured sign convention of mass errors.
    /// </summary>
    public static class MassErrorCalcConfig
    {
        private static readonly PSetAlgorithmConfiguration s_configuration = new PSetAlgorithmConfiguration();

        /// <summary>
        /// The mass-error calculation of the algorithm configuration.
        /// </summary>
        public static MassErrorCalculation GetMassErrorCalConfig()
        {
            return s_configuration.MassErrorCalculation;
        }
    }
}
