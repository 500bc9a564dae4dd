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

        private const string c_bioconfirm = "Bioconfirm";
        private const string c_qual = "Qual";
        private const string c_compliant = "Compliant";
        private const string c_openLab = "OpenLAB";
        private const string c_navigationMode = "NavigationMode";
        private const string c_sequenceManager = "SequenceManager";
        private const string c_idBrowser = "IDBrowser";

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
        /// True in the BioConfirm edition.
        /// </summary>
        public static bool IsBioconfirm()
        {
            return s_configuration.IsApplicable(c_bioconfirm);
        }

        /// <summary>
        /// True in the qualitative analysis edition.
        /// </summary>
        public static bool IsQual()
        {
            return s_configuration.IsApplicable(c_qual);
        }

        /// <summary>
        /// True in the compliant edition.
        /// </summary>
        public static bool IsCompliant()
        {
            return s_configuration.IsApplicable(c_compliant);
        }

        /// <summary>
        /// True when running inside the lab data system.
        /// </summary>
        public static bool IsOpenLAB()
        {
            return s_configuration.IsApplicable(c_openLab);
        }

        /// <summary>
        /// True in navigation mode.
        /// </summary>
        public static bool IsNavigationMode()
        {
            return s_configuration.IsApplicable(c_navigationMode);
        }

        /// <summary>
        /// True in the sequence manager.
        /// </summary>
        public static bool IsSequenceManager()
        {
            return s_configuration.IsApplicable(c_sequenceManager);
        }

        /// <summary>
        /// True in the ID browser.
        /// </summary>
        public static bool IsIDBrowser()
        {
            return s_configuration.IsApplicable(c_idBrowser);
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
