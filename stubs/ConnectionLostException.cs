// Stands in for the compliance layer of the larger program: the error raised when the repository connection drops.
using System;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Raised when the connection to the compliance repository is lost.
    /// </summary>
    [Serializable]
    public class ConnectionLostException : Exception
    {
        /// <summary>
        /// Creates the exception with its message.
        /// </summary>
        public ConnectionLostException(string message)
            : base(message)
        {
        }
    }
}
