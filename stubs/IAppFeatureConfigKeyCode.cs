// Stands in for the feature configuration of the larger program: the key code of one feature.
namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Identifies one feature of the feature configuration.
    /// </summary>
    public interface IAppFeatureConfigKeyCode
    {
        /// <summary>
        /// The feature tag.
        /// </summary>
        string Tag { get; }
    }
}
