using System;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Names the parameters of a parameter set that have changed.
    /// </summary>
    public class ParameterChangedEventArgs : EventArgs
    {
        private readonly string[] m_parameterKeys;

        /// <summary>
        /// One parameter has changed.
        /// </summary>
        public ParameterChangedEventArgs(string parameterKey)
            : this(new string[] { parameterKey })
        {
        }

        /// <summary>
        /// Several parameters have changed.
        /// </summary>
        public ParameterChangedEventArgs(string[] parameterKeys)
        {
            m_parameterKeys = parameterKeys;
        }

        /// <summary>
        /// The keys of the changed parameters.
        /// </summary>
        public string[] ParameterKeys
        {
            get { return m_parameterKeys; }
        }
    }
}
