/*
 * Keeps one process-wide label configuration. It is created on first read and replaced by a clone
 * on each write, and every creation or replacement stamps LastModificationTime so callers can
 * compare times to detect change.
 */
#region Using directives

using System;

#endregion //Using directives

namespace Agilent.MassSpectrometry.DataAnalysis
{
    public class CpdLabelPolicy
	{
        #region Public Static Methods

        public static IPSetLabelConfiguration LabelConfiguration
        {
            get
            {
                if (m_pset == null)
                {
                    m_pset = new PSetLabelConfiguration();
                    m_lastModificationTime = DateTime.Now;
                }

                return m_pset;
            }

            set
            {
                // The value is cloned, so later changes to the caller's object are not seen here.
                // A null value fails at Clone.
                m_pset = value.Clone();
                m_lastModificationTime = DateTime.Now;
            }
        }

        public static DateTime LastModificationTime
        {
            get
            {
                // This stays DateTime.MinValue until the configuration is first created or set.
                return m_lastModificationTime;
            }
        }

        #endregion // Public Static Methods

        #region Private Static Data

        static DateTime m_lastModificationTime;
        static IPSetLabelConfiguration m_pset;

        #endregion // Private Static Data
	}
}
