using System;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// One row of an events table: the selected integration event, restricted to a list of allowed
    /// types, and the time at which it applies.
    /// </summary>
    [Serializable]
    public class PSetIntegrationEvent : ParameterSet, IPSetIntegrationEvent
    {
        #region Constants

        public static readonly string KeyIntegrationEvent = "IntegrationEvent";
        public static readonly string KeyTime ="Time";

        #endregion

        private readonly int m_version;

        /// <summary>
        /// New rows default to a PeakWidth event that is not a time event.
        /// </summary>
        public PSetIntegrationEvent()
        {
            //IntegratorIntegratorIntegrationEvent setting parameters.
            IntegrationEventParameter IntegrationEventParameter = new IntegrationEventParameter(IntegrationEventType.PeakWidth, false);
            SetParameter(KeyIntegrationEvent, IntegrationEventParameter);
            IntegrationEventParameter = GetParameter(KeyIntegrationEvent) as IntegrationEventParameter;

            //Time
            DoubleParameter timeParameter = new DoubleParameter(0, 0, DataValueType.Double, DataUnit.Min, DisplayPrecisionType.DecimalPlaces, 3);
            timeParameter.ConversionSupport = ConversionSupport.MinAndSec;
            SetParameter(KeyTime, timeParameter);
            timeParameter = (DoubleParameter)GetParameter(KeyTime);
            DoubleParameterLimit timeParamLimit = new DoubleParameterLimit();
            timeParamLimit.Minimum = 0;
            timeParamLimit.MinimumLimitType = LimitType.Inclusive;
            timeParamLimit.MaximumLimitType = LimitType.None;
            timeParameter.SetLimits(timeParamLimit);
        }

        /// <summary>
        /// Copy constructor used by MakeClone. It copies only what the base copies, and change
        /// subscriptions are not part of that copy.
        /// </summary>
        public PSetIntegrationEvent(PSetIntegrationEvent source)
            : base(source)
        {        
        }

        #region Property
        //this will be a subset of PSetIntegratorIntegratorIntegrationEvent.EventValueChoices
        //it will have the events that can logically be used for this Row of the events table
        public IntegrationEventType[] EventValueChoices
        {
            get
            {
                IntegrationEventParameter eventParameter = this[KeyIntegrationEvent] as IntegrationEventParameter;
                return eventParameter.ValueChoices;
            }
            // RestrictValueChoices is turned on before the list is assigned, so the selected event
            // is limited to exactly these types.
            set
            {
                IntegrationEventParameter eventParameter = this[KeyIntegrationEvent] as IntegrationEventParameter;
                eventParameter.RestrictValueChoices = true;
                eventParameter.ValueChoices = value;
            }
        }

        public double Time
        {
            get
            {
                IDoubleParameter timeParameter = this[KeyTime] as IDoubleParameter;
                return timeParameter.Value;
            }
            set
            {
                IDoubleParameter timeParameter = this[KeyTime] as IDoubleParameter;
                timeParameter.Value = value;
            }
        }

        /// <summary>
        /// the currently selected integration event;
        /// this is one value of PSetIntegratorIntegrationEvent.EventValueChoices
        /// </summary>
        public IIntegrationEventInfo IntegrationEvent
        {
            get
            {
                IIntegrationEventParameter IntegrationEventParameter = this[KeyIntegrationEvent] as IIntegrationEventParameter;
                return IntegrationEventParameter.Value;
            }
            set
            {
                IIntegrationEventParameter IntegrationEventParameter = this[KeyIntegrationEvent] as IIntegrationEventParameter;
                // The stored value is of type IIntegrationEventInfo, so IsTimeEvent and the event
                // type travel with the parameter.
                IntegrationEventParameter.Value = value;
            }

        }

        #endregion

        /// <summary>
        /// creates a deep copy of the PSetIntegrationEvent object
        /// </summary>
        /// <returns> cloned PSetIntegrationEvent </returns>
        public new IPSetIntegrationEvent Clone()
        {
            return MakeClone() as IPSetIntegrationEvent;
        }

        /// <summary>
        /// returns true if the other PSetIntegrationEvent is equal to this one.
        /// </summary>
        /// <param name="other">PSetIntegrationEvent to be compared..</param>
        /// <returns>true if the other PSetIntegrationEvent is equal to this one.</returns>
        public bool Equals(IPSetIntegrationEvent other)
        {
            return base.Equals(other);
        }

        protected override IParameter MakeClone()
        {
            return new PSetIntegrationEvent(this);
        }
    }
}
