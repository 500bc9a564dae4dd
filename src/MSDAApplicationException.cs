using System;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// An error to be reported to the user, carrying its user message.
    /// </summary>
    [Serializable]
    public class MSDAApplicationException : ApplicationException
    {
        private readonly IUserMessage m_userMessage;

        /// <summary>
        /// Creates the exception for the user message.
        /// </summary>
        public MSDAApplicationException(IUserMessage userMessage)
            : this(userMessage, null)
        {
        }

        /// <summary>
        /// Creates the exception for the user message, caused by the inner exception.
        /// </summary>
        public MSDAApplicationException(IUserMessage userMessage, Exception innerException)
            : base(userMessage == null ? null : userMessage.Message, innerException)
        {
            m_userMessage = userMessage;
        }

        /// <summary>
        /// The message for the user.
        /// </summary>
        public IUserMessage UserMessage
        {
            get { return m_userMessage; }
        }
    }
}
