using System;
using System.Xml;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// One integration event of an events table: the event type and whether it is a timed event
    /// or an initial one.
    /// </summary>
    [Serializable]
    public class IntegrationEventInfo : IIntegrationEventInfo
    {
        private IntegrationEventType m_event;
        private bool m_isTimeEvent;
        private string m_validationMessage = string.Empty;

        /// <summary>Raised when the event changes.</summary>
        [field: NonSerialized]
        public event ValueChangeEventHandler ValueChangedEvent;

        /// <summary>
        /// Creates an initial (not timed) event of the given type.
        /// </summary>
        public IntegrationEventInfo(IntegrationEventType eventType)
        {
            m_event = eventType;
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        public IntegrationEventInfo(IIntegrationEventInfo source)
        {
            m_event = source.Event;
            m_isTimeEvent = source.IsTimeEvent;
        }

        /// <summary>The event type.</summary>
        public IntegrationEventType Event
        {
            get { return m_event; }
        }

        /// <summary>Whether the event applies at a time rather than from the start.</summary>
        public bool IsTimeEvent
        {
            get { return m_isTimeEvent; }
            set
            {
                m_isTimeEvent = value;
                ValueChangeEventHandler handler = ValueChangedEvent;
                if (handler != null)
                {
                    handler(this, new ValueChangeEventArgs());
                }
            }
        }

        /// <summary>Returns a copy of the event.</summary>
        public IIntegrationEventInfo Clone()
        {
            return new IntegrationEventInfo(this);
        }

        /// <summary>The setting of the event as text; the event holds no setting beyond its type.</summary>
        public string ValueString()
        {
            return string.Empty;
        }

        /// <summary>The allowed events as text.</summary>
        public string LimitString(bool withType)
        {
            return (withType ? "an enumerated value from " : string.Empty) + typeof(IntegrationEventType).ToString();
        }

        /// <summary>True when the event type is a member of IntegrationEventType.</summary>
        public bool Validate()
        {
            bool valid = Enum.IsDefined(typeof(IntegrationEventType), m_event);
            m_validationMessage = valid ? string.Empty : "Value must be " + LimitString(true);
            return valid;
        }

        /// <summary>The message of the last failed validation.</summary>
        public string ValidationMessage()
        {
            return m_validationMessage;
        }

        /// <summary>Writes the Event and IsTimeEvent elements.</summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteElementString("Event", m_event.ToString());
            writer.WriteElementString("IsTimeEvent", XmlConvert.ToString(m_isTimeEvent));
        }

        /// <summary>Reads the Event and IsTimeEvent elements from a reader scoped to them.</summary>
        public void ReadXml(XmlReader reader)
        {
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element && reader.LocalName == "Event")
                {
                    m_event = (IntegrationEventType)Enum.Parse(typeof(IntegrationEventType), reader.ReadString());
                }
                else if (reader.NodeType == XmlNodeType.Element && reader.LocalName == "IsTimeEvent")
                {
                    m_isTimeEvent = XmlConvert.ToBoolean(reader.ReadString());
                }
            }
        }

        /// <summary>True for another event of the same type and timing.</summary>
        public override bool Equals(object obj)
        {
            IIntegrationEventInfo other = obj as IIntegrationEventInfo;
            return other != null && m_event == other.Event && m_isTimeEvent == other.IsTimeEvent;
        }

        /// <summary>Hash of the event type and timing.</summary>
        public override int GetHashCode()
        {
            return m_event.GetHashCode() ^ m_isTimeEvent.GetHashCode();
        }

        /// <summary>The event type as text.</summary>
        public override string ToString()
        {
            return m_event.ToString();
        }
    }
}
