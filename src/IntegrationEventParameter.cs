/*
 * Holds an integration event setting as a parameter: a current value and a default, both
 * IIntegrationEventInfo objects, plus an optional list of allowed event types. When the current
 * value's info object raises its own ValueChangedEvent, this class raises its value-change event,
 * so every place that installs a new m_value subscribes the handler again. Validation has two
 * stages: first the event type is checked through a temporary EnumParameter, then the info object
 * checks itself. Cloning runs through the copy constructor into CopyFrom, which clones both info
 * objects and copies the choices array under a lock.
 */
using System;
using System.Text;
using System.Xml;

namespace Agilent.MassSpectrometry.DataAnalysis {
    [Serializable]
    public class IntegrationEventParameter : Parameter, IIntegrationEventParameter {
        private readonly Int32 m_version;

        IIntegrationEventInfo m_value;

        IIntegrationEventInfo m_defaultValue;

        /// <summary>
        /// Allowed event types. Validate passes them to its EnumParameter check along with
        /// m_restrictValueChoices. The array starts empty rather than null.
        /// </summary>
        IntegrationEventType[] m_valueChoices = new IntegrationEventType[0];

        Boolean m_restrictValueChoices;


        #region Constructors

        public IntegrationEventParameter( )
            : base( LimitType.Unspecified, LimitType.Unspecified ) {
            this.m_value = new IntegrationEventInfo( IntegrationEventType.Start );
            m_defaultValue = new IntegrationEventInfo( IntegrationEventType.Start );
            (this.m_value as IntegrationEventInfo).ValueChangedEvent += new ValueChangeEventHandler( IntegrationEventParameter_ValueChangedEvent );
            this.m_value.IsTimeEvent = true;
            // ValueString and DefaultValueString use this format: the event type name in place
            // {0}, then ": ", then the info's ValueString() in place {1}.
            this.m_recommendedFormat = "{0}: {1}";

            return;
        }

        public IntegrationEventParameter( IntegrationEventType eventType, Boolean isTimedEvent )
            : base( LimitType.Unspecified, LimitType.Unspecified ) {
            this.m_value = new IntegrationEventInfo( eventType );
            (this.m_value as IntegrationEventInfo).ValueChangedEvent += new ValueChangeEventHandler( IntegrationEventParameter_ValueChangedEvent );
            this.m_value.IsTimeEvent = isTimedEvent;
            // The default is built from m_value after IsTimeEvent has been set, so it has the same
            // event type and timed flag as the starting value.
            m_defaultValue = new IntegrationEventInfo( this.m_value );

            this.m_recommendedFormat = "{0}: {1}";

            return;
        }

        /// <summary>
        /// Does not call the base constructor that takes limit types. All state, base state
        /// included, comes from CopyFrom, which ends with base.CopyFrom.
        /// </summary>
        public IntegrationEventParameter( IntegrationEventParameter source ) {
            this.CopyFrom( source );
            return;
        }

        /// <summary>
        /// Passes a change inside the current info object up to listeners of this parameter.
        /// </summary>
        void IntegrationEventParameter_ValueChangedEvent( Object sender, ValueChangeEventArgs args ) {
            this.RaiseValueChangeEvent( );
        }

        #endregion


        #region Parameter

        protected override Object DefaultValueObject {
            get {
                return this.m_defaultValue;
            }
        }

        protected override IParameter MakeClone( ) {
            return (IParameter)new IntegrationEventParameter( this );
        }

        /// <summary>
        /// If the reader has not started yet, it is first moved onto the wrapping element. After
        /// that, every Value or Default element found is read into the existing info objects
        /// through a subtree reader, and any other elements are skipped. The objects are filled in
        /// place, not replaced, so the change handler on m_value stays attached.
        /// </summary>
        protected override void ReadSubClassXml( XmlReader reader ) {
            if (reader.ReadState == ReadState.Initial)
                reader.Read( );

            while (reader.Read( )) {
                if (reader.NodeType == XmlNodeType.Element && reader.IsStartElement( )) {
                    switch (reader.LocalName) {
                        case "Value":
                            (this.m_value as IntegrationEventInfo).ReadXml( reader.ReadSubtree( ) );
                            break;
                        case "Default":
                            (this.m_defaultValue as IntegrationEventInfo).ReadXml( reader.ReadSubtree( ) );
                            break;
                    }
                }
            }
            return;
        }

        public override void SetToDefault( ) {
            // The value is a clone of the default, so later edits to the value leave the default
            // unchanged. The new object needs the change handler subscribed again.
            this.m_value = m_defaultValue.Clone();
            (this.m_value as IntegrationEventInfo).ValueChangedEvent += new ValueChangeEventHandler( IntegrationEventParameter_ValueChangedEvent );
            return;
        }

        public override Boolean Validate( ) {
            Boolean isValid = false;

            // A temporary EnumParameter is used so that the event type is checked by the same
            // choice rules that enum parameters use.
            EnumParameter<IntegrationEventType> enumParameter = new EnumParameter<IntegrationEventType>( );
            enumParameter.RestrictValueToChoices = m_restrictValueChoices;
            enumParameter.ValueChoices = m_valueChoices;
            // If assigning the value or validating it throws, the result is treated as invalid.
            try {
                enumParameter.Value = m_value.Event;
                isValid = enumParameter.Validate( );
                if (!isValid)
                    m_validationMessage = enumParameter.ValidationMessage;
            }
            catch {
                isValid = false;
            }
            if (isValid) {

                // The info object's own validation runs only if the event type passed. On success
                // the validation message is cleared.
                isValid = (this.m_value as IntegrationEventInfo).Validate( );
                if (!isValid)
                    m_validationMessage = (this.m_value as IntegrationEventInfo).ValidationMessage( );
                else
                    m_validationMessage = String.Empty;
            }


            return isValid;
        }

        //  This property (ValueObject), which need not be visible to our clients, 
        //  is needed by the Parameter abstract base class.  
        protected override Object ValueObject {
            get {
                return this.m_value;
            }
        }
        #endregion

        #region IParameter Members

        public override void CopyFrom( IParameter source ) {
            // The lock covers this instance while its fields are replaced. A source that is not an
            // IntegrationEventParameter is rejected with ArgumentException before anything is
            // changed.
            lock (this) {
                IntegrationEventParameter source1 = source as IntegrationEventParameter;

                if (source1 == null) {
                    throw new ArgumentException( "Source parameter was not of type IntegrationEventParameter" );
                }

                // The source's value is cloned and then subscribed to, so a change to the copy
                // raises events on this parameter and not on the source.
                m_value = source1.m_value.Clone( );

                (this.m_value as IntegrationEventInfo).ValueChangedEvent += new ValueChangeEventHandler( IntegrationEventParameter_ValueChangedEvent );

                m_defaultValue = source1.m_defaultValue.Clone( );
                m_restrictValueChoices = source1.m_restrictValueChoices;
                // The choices are copied element by element so the two parameters do not share one
                // array. If the source has null choices, this instance keeps the array it already
                // had.
                if (source1.m_valueChoices != null) {
                    m_valueChoices = new IntegrationEventType[source1.m_valueChoices.Length];
                    for (Int32 i = 0; i < source1.m_valueChoices.Length; i++)
                        m_valueChoices[i] = source1.m_valueChoices[i];
                }
                base.CopyFrom( source );
            }
            return;
        }

        public override String DefaultValueString {
            get {
                StringBuilder output = new StringBuilder( );
                output.AppendFormat( this.m_recommendedFormat, this.m_defaultValue.Event.ToString( ), (this.m_defaultValue as IntegrationEventInfo).ValueString( ) );

                return output.ToString( );
            }
        }

        /// <summary>
        /// Limits belong to the current info object, so the text comes from it.
        /// </summary>
        public override String LimitString( Boolean withType ) {
            return (this.m_value as IntegrationEventInfo).LimitString( withType );
        }

        public override String ValueString {
            get {
                StringBuilder output = new StringBuilder( );
                output.AppendFormat( this.m_recommendedFormat, m_value.Event.ToString( ), (this.m_value as IntegrationEventInfo).ValueString( ) );
                return output.ToString( );
            }
        }

        /// <summary>
        /// The element names Value and Default are the ones ReadSubClassXml looks for.
        /// </summary>
        protected override void WriteSubClassXml( XmlWriter writer ) {
            writer.WriteStartElement( "Value" );
            (this.m_value as IntegrationEventInfo).WriteXml( writer );
            writer.WriteEndElement( );
            writer.WriteStartElement( "Default" );
            (this.m_defaultValue as IntegrationEventInfo).WriteXml( writer );
            writer.WriteEndElement( );

            return;
        }
        #endregion


        /// <summary>
        /// If other is not an IIntegrationEventParameter, the cast gives null and the interface
        /// Equals returns false.
        /// </summary>
        public override Boolean Equals( IParameter other ) {
            lock (this) {
                return ((IIntegrationEventParameter)this).Equals( other as IIntegrationEventParameter );
            }
        }

        #region ToString

        public override String ToString( ) {
            return this.m_value.ToString( );
        }
        #endregion

        #region IIntegrationEventParameter Members

        IIntegrationEventParameter IIntegrationEventParameter.Clone( ) {
            return (this.MakeClone( ) as IIntegrationEventParameter);
        }

        public IIntegrationEventInfo DefaultValue {
            get {
                return this.m_defaultValue;
            }
            set {
                m_defaultValue = value;
            }
        }

        Boolean IIntegrationEventParameter.Equals( IIntegrationEventParameter other ) {
            if (other == null)
                return false;
            // Two parameters are equal when their values, defaults and base state all match. The
            // choices and the restriction flag are not compared.
            if (!this.m_value.Equals( other.Value ) || !this.m_defaultValue.Equals( other.DefaultValue ) || !base.Equals( (IParameter)other ))
                return false;
            return true;
        }
        public IIntegrationEventInfo Value {
            get {
                return this.m_value;
            }
            set {
                // Replacing the value means subscribing to the new info object and raising a
                // change event straight away.
                this.m_value = value;
                (this.m_value as IntegrationEventInfo).ValueChangedEvent += new ValueChangeEventHandler( IntegrationEventParameter_ValueChangedEvent );
                this.RaiseValueChangeEvent( );
            }
        }

        public IntegrationEventType[] ValueChoices {
            get {
                return m_valueChoices;
            }
            set {
                // The setter stores a copy, so the caller can change its array afterwards without
                // affecting this parameter. The getter returns the internal array itself.
                m_valueChoices = new IntegrationEventType[value.Length];
                for (Int32 i = 0; i < value.Length; i++)
                    m_valueChoices[i] = value[i];
            }
        }


        public Boolean RestrictValueChoices {
            get {
                return this.m_restrictValueChoices;
            }
            set {
                this.m_restrictValueChoices = value;
            }
        }
        #endregion

        #region ICollectionElement Members


        /// <summary>
        /// A collection element counts as valid exactly when Validate passes, so this also updates
        /// the validation message.
        /// </summary>
        Boolean ICollectionElement.IsCollectionElementValid( ) {
            return this.Validate( );
        }

        void ICollectionElement.ReadXml( XmlReader reader ) {
            base.ReadXml( reader );
        }

        void ICollectionElement.WriteXml( XmlWriter writer ) {
            base.WriteXml( writer );
        }
        #endregion


        #region ICloneable Members

        /// <summary>
        /// Goes through MakeClone, which uses the copy constructor and therefore CopyFrom, so the
        /// clone gets its own value, default and choices.
        /// </summary>
        Object ICloneable.Clone( ) {
            return this.MakeClone( );
        }

        #endregion
    }
}
