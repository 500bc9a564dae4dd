// Stands in for the feature configuration of the larger program: which editions and features are enabled.
using System;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The enabled features of the program.
    /// </summary>
    public interface IAppFeatureConfig
    {
        /// <summary>
        /// Time of the last change of the configuration.
        /// </summary>
        DateTime LastModificationTime { get; }

        /// <summary>
        /// The key code of a feature tag.
        /// </summary>
        IAppFeatureConfigKeyCode KeyCode(string tag);

        /// <summary>
        /// True when the feature is enabled.
        /// </summary>
        bool IsApplicable(string tag);

        /// <summary>
        /// True when the feature of the key code is enabled.
        /// </summary>
        bool IsApplicable(IAppFeatureConfigKeyCode keyCode);
    }
}
