using System;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Marks a message with the type it is shown as.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class MessageTypeAttribute : Attribute
    {
        private readonly UserMessageType m_messageType;

        /// <summary>
        /// Marks the message with its type.
        /// </summary>
        public MessageTypeAttribute(UserMessageType messageType)
        {
            m_messageType = messageType;
        }

        /// <summary>
        /// The type the message is shown as.
        /// </summary>
        public UserMessageType MessageType
        {
            get { return m_messageType; }
        }
    }
}
