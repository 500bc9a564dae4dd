// Stands in for the feature configuration of the larger program: edition flags and feature keys.
using System;
using System.Collections.Generic;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The enabled editions and features. No edition-specific feature is enabled: this library
    /// runs outside any edition, so every edition check answers false. It never throws, since
    /// static constructors read it.
    /// </summary>
    public class AppFeatureConfig : IAppFeatureConfig
    {
        /// <summary>
        /// Feature key: detailed processing history in plot titles.
        /// </summary>
        public const string Key_PlotTitleHistoryDetail = "PlotTitleHistoryDetail";

        /// <summary>
        /// Feature key: LC/MS mass calibration rules.
        /// </summary>
        public const string Key_LcMsMassCalRules = "LcMsMassCalRules";

        private static readonly AppFeatureConfig s_configuration = new AppFeatureConfig();

        private readonly HashSet<string> m_enabledFeatures = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        private readonly DateTime m_lastModificationTime = DateTime.MinValue;

        /// <summary>
        /// The configuration of the running program.
        /// </summary>
        public static IAppFeatureConfig Configuration
        {
            get { return s_configuration; }
        }

        /// <summary>
        /// True when running in the biologics edition; no edition is configured here, so false.
        /// </summary>
        public static bool IsBioconfirm()
        {
            return false;
        }

        /// <summary>
        /// True when running in the qualitative analysis edition; no edition is configured here, so false.
        /// </summary>
        public static bool IsQual()
        {
            return false;
        }

        /// <summary>
        /// True when running in the compliant edition; no edition is configured here, so false.
        /// </summary>
        public static bool IsCompliant()
        {
            return false;
        }

        /// <summary>
        /// True when running in the lab data system; no edition is configured here, so false.
        /// </summary>
        public static bool IsOpenLAB()
        {
            return false;
        }

        /// <summary>
        /// True when running in navigation mode; no edition is configured here, so false.
        /// </summary>
        public static bool IsNavigationMode()
        {
            return false;
        }

        /// <summary>
        /// True when running in the sequence manager; no edition is configured here, so false.
        /// </summary>
        public static bool IsSequenceManager()
        {
            return false;
        }

        /// <summary>
        /// True when running in the ID browser; no edition is configured here, so false.
        /// </summary>
        public static bool IsIDBrowser()
        {
            return false;
        }

        /// <summary>
        /// Time of the last change of the configuration.
        /// </summary>
        public DateTime LastModificationTime
        {
            get { return m_lastModificationTime; }
        }

        /// <summary>
        /// The key code of a feature tag.
        /// </summary>
        public IAppFeatureConfigKeyCode KeyCode(string tag)
        {
            return new KeyCodeOfTag(tag);
        }

        /// <summary>
        /// True when the feature is enabled.
        /// </summary>
        public bool IsApplicable(string tag)
        {
            return tag != null && m_enabledFeatures.Contains(tag);
        }

        /// <summary>
        /// True when the feature of the key code is enabled.
        /// </summary>
        public bool IsApplicable(IAppFeatureConfigKeyCode keyCode)
        {
            return keyCode != null && IsApplicable(keyCode.Tag);
        }

        [Serializable]
        private sealed class KeyCodeOfTag : IAppFeatureConfigKeyCode
        {
            private readonly string m_tag;

            public KeyCodeOfTag(string tag)
            {
                m_tag = tag;
            }

            public string Tag
            {
                get { return m_tag; }
            }
        }
    }
}
