using System;
using System.Globalization;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A message for the user, its text taken from the resources under the message key and
    /// filled with the arguments.
    /// </summary>
    [Serializable]
    public class UserMessage : IUserMessage
    {
        private readonly string m_messageKey;
        private readonly string m_source;
        private readonly object[] m_args;
        private string m_details;

        /// <summary>
        /// A message of a program module, located in the user interface.
        /// </summary>
        public UserMessage(UserMessageLocation location, string source, ProgramModule module,
            CoreTypesMessages message, params object[] args)
            : this(source, message.ToString(), args)
        {
        }

        /// <summary>
        /// A message of a program module with a severity. The severity is taken as any enum
        /// value, so that a literal 0 first argument selects the location constructor.
        /// </summary>
        public UserMessage(Enum severity, string source, ProgramModule module, CoreTypesMessages message)
            : this(source, message.ToString(), null)
        {
        }

        /// <summary>
        /// A message of a type, with a code, given by its resource key.
        /// </summary>
        public UserMessage(UserMessageType type, int code, string source, string messageKey, params object[] args)
            : this(source, messageKey, args)
        {
        }

        private UserMessage(string source, string messageKey, object[] args)
        {
            m_source = source;
            m_messageKey = messageKey;
            m_args = args ?? new object[0];
        }

        /// <summary>
        /// Sets the details shown after the message text.
        /// </summary>
        public void SetDetails(string details)
        {
            m_details = details;
        }

        /// <summary>
        /// The resource text of the message filled with its arguments (without resource text,
        /// the key followed by the arguments), then the details if set.
        /// </summary>
        public string Message
        {
            get
            {
                string text = MessageText();
                return string.IsNullOrEmpty(m_details) ? text : text + Environment.NewLine + m_details;
            }
        }

        private string MessageText()
        {
            string text = BaseUtilities.GetResourceString(m_messageKey, true);
            if (text == null)
            {
                text = m_messageKey;
                if (m_args.Length > 0)
                {
                    text += ": " + string.Join(" ", Array.ConvertAll(m_args, a => Convert.ToString(a, CultureInfo.CurrentCulture)));
                }
                return text;
            }
            return m_args.Length > 0 ? string.Format(CultureInfo.CurrentUICulture, text, m_args) : text;
        }

        /// <summary>
        /// The message text.
        /// </summary>
        public override string ToString()
        {
            return Message;
        }
    }
}
