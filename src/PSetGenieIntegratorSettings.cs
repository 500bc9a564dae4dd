using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Linq;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Concrete implementation of the PSetGenieIntegratorSettings parameters. 
    /// </summary>
    [Serializable]
    public class PSetGenieIntegratorSettings : ParameterSet, IPSetGenieIntegratorSettings
    {
        #region Fields

        private readonly int m_version;
        private int m_EventKey;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructory
        /// </summary>
        public PSetGenieIntegratorSettings()
            : base()
        {
            // ShoulderDetection
            EnumParameter<ShoulderModeType> enumParam = new EnumParameter<ShoulderModeType>();
            // The parameter is stored first and then fetched back by key, so the settings below
            // land on whatever instance the set actually holds, which may not be the local object
            // just created.
            SetParameter( KeyShoulderDetection, enumParam );
            enumParam = GetParameter( KeyShoulderDetection ) as EnumParameter<ShoulderModeType>;
            // Only these two modes can be chosen; Vertical is both the starting value and the
            // default.
            enumParam.ValueChoices = new ShoulderModeType[] { ShoulderModeType.Vertical, ShoulderModeType.FirstDerivative };
            enumParam.Value = ShoulderModeType.Vertical;
            enumParam.DefaultValue = ShoulderModeType.Vertical;
            enumParam.DisplayName = Resources.PSetGenieIntegratorSettings_ShoulderDetection;

            // Threshold
            DoubleParameter dblParam = new DoubleParameter( ( double )0, ( double )0, DataValueType.Unspecified, DataUnit.Unspecified, DisplayPrecisionType.FixedDigits, 2 );
            SetParameter( KeyThreshold, dblParam );
            dblParam = GetParameter( KeyThreshold ) as DoubleParameter;
            dblParam.ConversionSupport = ConversionSupport.None;
            // The lower bound is exclusive and the upper inclusive, so the allowed range is (0,
            // double.MaxValue].
            DoubleParameterLimit dblLimit = new DoubleParameterLimit( (double)0, double.MaxValue, LimitType.Exclusive, LimitType.Inclusive );
            dblParam.SetLimits( dblLimit );
            dblParam.DisplayName = Resources.PSetGenieIntegratorSettings_Threshold;

            // AreaReject
            dblParam = new DoubleParameter( ( double )0, ( double )0, DataValueType.Unspecified, DataUnit.Unspecified, DisplayPrecisionType.FixedDigits, 2 );
            SetParameter( KeyAreaReject, dblParam );
            dblParam = GetParameter( KeyAreaReject ) as DoubleParameter;
            dblParam.ConversionSupport = ConversionSupport.None;
            dblLimit = new DoubleParameterLimit( (double)0, double.MaxValue, LimitType.Exclusive, LimitType.Inclusive );
            dblParam.SetLimits( dblLimit );
            dblParam.DisplayName = Resources.PSetGenieIntegratorSettings_AreaReject;

            // PeakWidth
            dblParam = new DoubleParameter( ( double )0, ( double )0, DataValueType.Unspecified, DataUnit.Unspecified, DisplayPrecisionType.FixedDigits, 2 );
            SetParameter( KeyPeakWidth, dblParam );
            dblParam = GetParameter( KeyPeakWidth ) as DoubleParameter;
            dblParam.ConversionSupport = ConversionSupport.None;
            dblLimit = new DoubleParameterLimit( (double)0, double.MaxValue, LimitType.Exclusive, LimitType.Inclusive );
            dblParam.SetLimits( dblLimit );
            dblParam.DisplayName = Resources.PSetGenieIntegratorSettings_PeakWidth;

            // UseDataScaleFactor
            CreateUseDataScaleFactor();

            // The timed-events collection must be registered before AddNewIntegrationEvent runs,
            // because that method reads the list back through GetIntegrationEvents.
            CollectionParameter<PSetIntegrationEvent> tIntegrationEvents = new CollectionParameter<PSetIntegrationEvent>();

            // TimedEvents - Add new integration event
            SetParameter( KeyTimedEvents, tIntegrationEvents );
            tIntegrationEvents = GetParameter( KeyTimedEvents ) as CollectionParameter<PSetIntegrationEvent>;
            // This seeds one event with key "1" and time 0. The key comes from m_EventKey going 0
            // to 1, and the time is -2 + 2 on an empty list.
            AddNewIntegrationEvent( new PSetIntegrationEvent() );
            // The default is a clone taken after the first event is added, so later edits to Value
            // do not change the default.
            tIntegrationEvents.DefaultValue = tIntegrationEvents.Value.Clone();

            // This must run after every key is registered, because the indexer is used on each
            // key.
            UpdateReportableFlags();
        }

        /// <summary>
        /// Constructory
        /// </summary>
        public PSetGenieIntegratorSettings( PSetGenieIntegratorSettings source )
            : base( source )
        {
            // The key counter is copied so that events added to the copy continue numbering after
            // the source's last key and do not reuse a key.
            m_EventKey = source.m_EventKey;
            // Handlers are wired to the events in this set's collection so that changes raise this
            // set's ValueChangedEvent.
            SetEventHandlersForIntegrationEvents();
        }

        #endregion

        #region Methods

        #region Public Methods

        /// <summary>
        /// Shoulder detection mode for peak detection - Vertical or FirstDerivative (See ShoulderModeType)
        /// </summary>
        public ShoulderModeType ShoulderDetection
        {
            get
            {
                IEnumParameter<ShoulderModeType> rp = this[KeyShoulderDetection] as IEnumParameter<ShoulderModeType>;
                return rp.Value;
            }
            set
            {
                IEnumParameter<ShoulderModeType> rp = this[KeyShoulderDetection] as IEnumParameter<ShoulderModeType>;
                rp.Value = value;
            }
        }

        /// <summary>
        /// threshold for peak detection - must be greater than 0 (defaults to 0)
        /// </summary>
        public double Threshold
        {
            get
            {
                IDoubleParameter p = this[KeyThreshold] as IDoubleParameter;
                return p.Value;
            }
            set
            {
                IDoubleParameter p = this[KeyThreshold] as IDoubleParameter;
                p.Value = value;
            }
        }

        /// <summary>
        /// area reject for peak detection - must be greater than 0 (defaults to 0)
        /// </summary>
        public double AreaReject
        {
            get
            {
                IDoubleParameter p = this[KeyAreaReject] as IDoubleParameter;
                return p.Value;
            }
            set
            {
                IDoubleParameter p = this[KeyAreaReject] as IDoubleParameter;
                p.Value = value;
            }
        }

        /// <summary>
        /// minimum peak width for peak detection - must be greater than 0 (defaults to 0)
        /// </summary>
        public double PeakWidth
        {
            get
            {
                IDoubleParameter p = this[KeyPeakWidth] as IDoubleParameter;
                return p.Value;
            }
            set
            {
                IDoubleParameter p = this[KeyPeakWidth] as IDoubleParameter;
                p.Value = value;
            }
        }

        /// <summary>
        /// flag for specifying whether to use instrument supplied scaling factor when estimating the noise intensity threshold used in peak detection/deconvolution
        /// </summary>
        public bool UseDataScaleFactor
        {
            get
            {
                IBoolParameter p = this[KeyUseDataScaleFactor] as IBoolParameter;
                return p.Value;
            }
            set
            {
                IBoolParameter p = this[KeyUseDataScaleFactor] as IBoolParameter;
                p.Value = value;
            }
        }


        /// <summary>
        /// For each IntegrationEvent, gets the start time, type, and optional UserReported peak start and end times.
        /// </summary>
        /// <typeparam name="T">Specific IPSetIntegrationEvent interface type (Ex: IPSetIntegrationEvent, IPSetSliceIntegrationEvent, or IPSetBackgroundIntegrationEvent.)</typeparam>
        /// <returns>List of IPSetIntegrationEvent types (depends on T parameter).</returns>
        public ICoreList<T> GetIntegrationEvents<T>() where T : IPSetIntegrationEvent
        {
            CollectionParameter<PSetIntegrationEvent> tIntegrationEvents = this[KeyTimedEvents] as CollectionParameter<PSetIntegrationEvent>;
            // This returns null when the stored list cannot be cast to ICoreList<T>. Callers that
            // use the result without checking will then fail.
            return tIntegrationEvents.Value as ICoreList<T>;
        }

        /// <summary>
        /// Sets the IntegrationEvents with a list of IPSetIntegrationEvent/PSetIntegrationEvent objects.
        /// </summary>
        /// <typeparam name="T">Specific IPSetIntegrationEvent interface type (Ex: IPSetIntegrationEvent, IPSetSliceIntegrationEvent, or IPSetBackgroundIntegrationEvent.)</typeparam>
        /// <param name="timedEventsList">List of IPSetIntegrationEvent instances.</param>
        public void SetIntegrationEvents<T>( ICoreList<T> timedEventsList ) where T : IPSetIntegrationEvent
        {
            CollectionParameter<PSetIntegrationEvent> tIntegrationEvents = this[KeyTimedEvents] as CollectionParameter<PSetIntegrationEvent>;
            // When the passed list is not an ICoreList<PSetIntegrationEvent>, its concrete events
            // are copied into a new list of that type.
            ICoreList<PSetIntegrationEvent> tList = timedEventsList as ICoreList<PSetIntegrationEvent>;
            if ( tList == null && timedEventsList != null )
            {
                tList = new CoreList<PSetIntegrationEvent>();
                for ( int i = 0; i < timedEventsList.Count; i++ )
                {
                    PSetIntegrationEvent tEvent = timedEventsList[i] as PSetIntegrationEvent;
                    if ( tEvent != null )
                    {
                        tList.Add( tEvent );
                    }
                }
            }
            tIntegrationEvents.Value = tList;

            // New events arrive without this set's handler or choice list, so both are reattached
            // here.
            SetEventHandlersForIntegrationEvents();
        }

        #endregion

        #region ParameterSet implementation

        /// <summary>
        /// Performs a deep copy of this instance.
        /// </summary>
        /// <returns>A clone of this instance.</returns>
        protected override IParameter MakeClone()
        {
            return new PSetGenieIntegratorSettings( this );
        }

        /// <summary>
        /// Validates the parameters
        /// </summary>
        public override bool Validate()
        {
            lock ( this )
            {
                bool tIsValid = base.Validate();

                IsValid = tIsValid;

                return tIsValid;
            }
        }

        /// <summary>
        /// Retrieves a parameter value by key.  
        /// Some settings used to be stored in PsetIntegrator.  These backward compatibility fixes are managed here.
        /// </summary>
        protected override IParameter VGetParameter( string key )
        {
            // This check sits in the lookup path so that a set loaded without this key regains it
            // on first access, with its default of true.
            if ( ( key == KeyUseDataScaleFactor ) && 
                 ( !this.ContainsKey( key ) ) )
            {
                // A corruption has occurred, so fix it
                CreateUseDataScaleFactor();
            }

            return base.VGetParameter( key );
        }

        #endregion

        #region Private Methods

        private void UpdateReportableFlags()
        {
            //Child Types
            this[KeyShoulderDetection].IsReportable = true;
            this[KeyThreshold].IsReportable = true;
            this[KeyAreaReject].IsReportable = true;
            this[KeyPeakWidth].IsReportable = true;
            this[KeyTimedEvents].IsReportable = true;
            this[KeyUseDataScaleFactor].IsReportable = true;
        }

        /// <summary>
        /// Read xml.
        /// </summary>
        /// <param name="reader">XmlReader object used to read from the xml file.</param>
        public override void ReadXml( XmlReader reader )
        {
            base.ReadXml( reader );

            // m_EventKey is not serialized, so we need to initialize it based off the last key read in.
            ICoreList<PSetIntegrationEvent> tIntegrationEvents = this.GetIntegrationEvents<PSetIntegrationEvent>();
            int tEventListCount = tIntegrationEvents.Count;
            if ( tEventListCount > 0 )
            {
                // This throws if that UsageKey is not an integer in the current UI culture.
                m_EventKey = int.Parse( tIntegrationEvents[tEventListCount - 1].UsageKey, System.Globalization.CultureInfo.CurrentUICulture );
            }

            // Deserialized events carry no handlers or choice lists, so both are attached again
            // here.
            SetEventHandlersForIntegrationEvents();
        }

        /// <summary>
        /// This sets no DisplayName, unlike the parameters in the constructor. It is also called
        /// from the lookup path to restore a missing key.
        /// </summary>
        private void CreateUseDataScaleFactor()
        {
            // UseDataScaleFactor
            BoolParameter boolParam;
            boolParam = new BoolParameter();
            SetParameter( KeyUseDataScaleFactor, boolParam );
            boolParam = GetParameter( KeyUseDataScaleFactor ) as BoolParameter;
            boolParam.DefaultValue = true;
            boolParam.Value = true;
        }

        #endregion

        #endregion

        #region Implement Interface IPsetGenieIntegratorSettings

        /// <summary>
        /// Clone
        /// </summary>
        /// <returns>A new object of this type which has a deep equal to this instance</returns>
        public IPSetGenieIntegratorSettings Clone()
        {
            return MakeClone() as IPSetGenieIntegratorSettings;
        }

        /// <summary>
        /// Equals
        /// </summary>
        /// <param name="other"> The object to test for equality</param>
        /// <returns>True if the other object equals this.</returns>
        public bool Equals( IPSetGenieIntegratorSettings other )
        {
            return Equals( other as IParameterSet );
        }

        #endregion
        #region Add Integration Event

        #region Properties

        /// <summary>
        /// Gets the list of timed events supported by the ion measurement algorithms.
        /// </summary>
        public IntegrationEventType[] SupportedTimedEvents
        {
            get { return GetSupportedTimedEvents(); }
        }


        #endregion

        #region Methods

        private IntegrationEventType[] GetSupportedTimedEvents()
        {
            // Create a copy to be safe

            IntegrationEventType[] tSupportedTypes = {
				                                                      IntegrationEventType.SetBaseline, // SetBaseline
				                                                      IntegrationEventType.BaselineOff, // BaselineOff
				                                                      IntegrationEventType.BaselineOn, // BaselineOn
				                                                      IntegrationEventType.OverrideMinimumBaselinePeakWidth,
                                                                      IntegrationEventType.Integrate, // Integrate
				                                                      IntegrationEventType.DropLine, //DropLine
				                                                      IntegrationEventType.ForcePeak, // UserReportedPeak
				                                                      IntegrationEventType.Skim, // SkimOnly
				                                                      IntegrationEventType.IntegrateOff, // IntegrateOff
				                                                      IntegrationEventType.ForceValley,
				                                                      IntegrationEventType.SetPeakWidth,
                                                                      IntegrationEventType.PeaksOff
			                                       };

            return tSupportedTypes;
        }

        /// <summary>
        /// Adds the new Integration Event.  This replaces the Timed Events.  
        /// </summary>
        /// <param name="psetIE">The PSet IntegrationEvent from the UI needs to be added to the collection.</param>
        /// <returns>Returns the key of the added event.</returns>
        public int AddNewIntegrationEvent( PSetIntegrationEvent psetIE )
        {
            ICoreList<PSetIntegrationEvent> tVector = GetIntegrationEvents<PSetIntegrationEvent>();

            // Create new event in psetsamplecontext if event not added from the UI
            if ( psetIE == null )
            {
                psetIE = new PSetIntegrationEvent();
            }
            
            psetIE.UsageKey = GetNextEventKey().ToString( CultureInfo.CurrentUICulture );
            psetIE.Time = GetNextEventTime();
            psetIE.IntegrationEvent.IsTimeEvent = true;
            psetIE.EventValueChoices = GetSupportedTimedEvents();

            // The handler is attached before the add, so a change fired while adding is still
            // forwarded.
            RegisterValueChangeForIntegrationEvent( psetIE );

            // Add PSetIntegrationEvent to CollectionParameter<PSetTimedEvents>
            tVector.Add( psetIE );

            return int.Parse( psetIE.UsageKey, CultureInfo.CurrentUICulture );
        }

        /// <summary>
        /// Keys only grow. Removing an event never lowers the counter, so keys are not reused
        /// inside one instance.
        /// </summary>
        private int GetNextEventKey()
        {
            m_EventKey++;
            return m_EventKey;
        }

        /// <summary>
        /// Gets the next integration event time that has not been allocated yet.
        /// </summary>
        /// <returns>New time for new event</returns>
        public double GetNextEventTime()
        {
            int tCount = GetIntegrationEvents<PSetIntegrationEvent>().Count;
            // Starting at -2 makes an empty list produce 0 after the +2.
            double tMaxEventTime = -2;

            // Iterate through all events to find max EventTime
            for ( int i = 0; i < tCount; i++ )
            {
                if ( tMaxEventTime < GetIntegrationEvents<PSetIntegrationEvent>()[i].Time )
                {
                    tMaxEventTime = GetIntegrationEvents<PSetIntegrationEvent>()[i].Time;
                }
            }

            return tMaxEventTime + 2;
        }

        private void IntegrationEvent_ValueChangedEvent( object sender, ValueChangeEventArgs args )
        {
            RaiseValueChangeEvent();
        }

        /// <summary>
        /// This throws if the collection value is null.
        /// </summary>
        private void SetEventHandlersForIntegrationEvents()
        {
            CollectionParameter<PSetIntegrationEvent> timedEvents = this[KeyTimedEvents] as CollectionParameter<PSetIntegrationEvent>;
            for ( int i = 0; i < timedEvents.Value.Count; i++ )
            {
                PSetIntegrationEvent tPSetIe = timedEvents.Value[i];
                
                tPSetIe.EventValueChoices = GetSupportedTimedEvents();

                RegisterValueChangeForIntegrationEvent( tPSetIe );
            }
        }

        /// <summary>
        /// Remove duplicate event handlers then register event handler.
        /// </summary>
        /// <param name="integrationEvent">PSetIntegrationEvent who's event handler needs to be registered</param>
        private void RegisterValueChangeForIntegrationEvent( PSetIntegrationEvent integrationEvent )
        {
            if ( integrationEvent != null )
            {
                try
                {
                    // Unsubscribing a handler that was never attached is a no-op for a standard
                    // event, so the empty catch only guards against custom event accessors.
                    integrationEvent.ValueChangedEvent -= new ValueChangeEventHandler(IntegrationEvent_ValueChangedEvent);
                }
                catch
                {
                }
                integrationEvent.ValueChangedEvent += new ValueChangeEventHandler(IntegrationEvent_ValueChangedEvent);
            }
        }

        #endregion

        #endregion

        #region Fields
        /// <summary>ShoulderDetection</summary>
        public static readonly string KeyShoulderDetection = "ShoulderDetection";
        /// <summary>Threshold</summary>
        public static readonly string KeyThreshold = "Threshold";
        /// <summary>AreaReject</summary>
        public static readonly string KeyAreaReject = "AreaReject";
        /// <summary>PeakWidth</summary>
        public static readonly string KeyPeakWidth = "PeakWidth";
        /// <summary>TimedEvents</summary>
        public static readonly string KeyTimedEvents = "TimedEvents";
        /// <summary>UseDataScaleFactor</summary>
        public static readonly string KeyUseDataScaleFactor = "UseDataScaleFactor";
        #endregion
    }
}
