using System;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Raised when XY data break the rules they must follow, such as strictly increasing X values.
    /// </summary>
    [Serializable]
    public class InvalidXYDataException : Exception
    {
        /// <summary>
        /// Creates the exception with its message.
        /// </summary>
        public InvalidXYDataException(string message)
            : base(message)
        {
        }
    }
}
