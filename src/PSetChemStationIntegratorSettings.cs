/*
 * Holds integrator settings as named parameters in a ParameterSet: two enum choices, four ratio
 * values and two tables of integration-event rows, an initial table and a timed table. The
 * constructor registers each parameter under its key and seeds default rows, and the typed
 * properties read and write through the indexer using the same keys. Whenever a table's rows are
 * installed (construction, copying, a table setter, ReadXml, AddNewTimedEvent), those rows get
 * their allowed event choices set and are subscribed so that an edit to any row raises this set's
 * own value-change event. A counter of timed-event usage keys is shared by AddNewTimedEvent, which
 * advances it, and ReadXml, which moves it to the largest key loaded.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Implements IPSetChemStationIntegratorSettings on top of ParameterSet storage; apart from the
    /// two fields below, all state lives in the parameters registered by key in the constructor.
    /// </summary>
    [Serializable]
    public class PSetChemStationIntegratorSettings : ParameterSet, IPSetChemStationIntegratorSettings
    {
        #region Constants

        /// <summary>
        /// Each key is used twice, once to register its parameter in the constructor and again to
        /// look it up in the properties and table methods, so both uses must name the same key.
        /// </summary>
        public static readonly string KeyTangentSkimMode = "TangentSkimMode";
        public static readonly string KeyFrontSkimHeightRatio = "FrontSkimHeightRatio";
        public static readonly string KeyTailSkimHeightRatio = "TailSkimHeightRatio";
        public static readonly string KeySkimValleyRatio = "SkimValleyRatio";
        public static readonly string KeyBaselineCorrection = "BaselineCorrection";
        public static readonly string KeyPeakToValleyRatio = "PeakToValleyRatio";
        public static readonly string KeyInitialEventsTable = "InitialEventsTable";
        public static readonly string KeyTimedEventsTable = "TimedEventsTable";

        #endregion

        private readonly int m_version;

        /// <summary>
        /// Last timed-event usage key handed out. It is 0 while the default timed row is built, so
        /// that row gets key "0"; GenerateNewTimedEventKey increments before returning, so the
        /// first added row gets 1. The copy constructor copies it and ReadXml resets it.
        /// </summary>
        private int timedEventsUsageKey;

        /// <summary>
        /// Builds every parameter with its defaults, then subscribes the default table rows. The
        /// subscription runs last so that filling in the defaults raises no change events.
        /// </summary>
        public PSetChemStationIntegratorSettings()
        {
            // TangentSkimMode Setting 
            EnumParameter<TangentSkimModeType> tsmeParameter = new EnumParameter<TangentSkimModeType>();
            // Later settings go to the instance returned by GetParameter, not the local one, so
            // they land on whatever object the set actually holds under this key.
            SetParameter(KeyTangentSkimMode, tsmeParameter);
            tsmeParameter = (EnumParameter<TangentSkimModeType>)GetParameter(KeyTangentSkimMode);
            // Vertical is the default tangent skim mode.
            tsmeParameter.DefaultValue = TangentSkimModeType.Vertical;
            tsmeParameter.DisplayName = Resources.PSetChemStationIntegratorSettings_TangentSkimMode;

            // BaselineCorrection Setting 
            EnumParameter<BaselineCorrectionType> bceParameter = new EnumParameter<BaselineCorrectionType>();
            SetParameter(KeyBaselineCorrection, bceParameter);
            bceParameter = (EnumParameter<BaselineCorrectionType>)GetParameter(KeyBaselineCorrection);
            // The default baseline correction is LongestBaselineSegment.
            bceParameter.DefaultValue = BaselineCorrectionType.LongestBaselineSegment;
            bceParameter.DisplayName = Resources.PSetChemStationIntegratorSettings_BaselineCorrection;

            // Front Skim Ratio Setting 
            DoubleParameter fsHeightRatioParameter = new DoubleParameter(0, 0, DataValueType.Double, DataUnit.None, DisplayPrecisionType.DecimalPlaces, 2);
            // The ratio has no unit, so unit conversion is turned off; it is shown with two
            // decimal places.
            fsHeightRatioParameter.ConversionSupport = ConversionSupport.None;
            SetParameter(KeyFrontSkimHeightRatio, fsHeightRatioParameter);
            fsHeightRatioParameter = GetParameter(KeyFrontSkimHeightRatio) as DoubleParameter;
            // The limit requires a value strictly greater than 0 and sets no upper bound. The same
            // limit shape is used for all four ratios.
            DoubleParameterLimit fsHeightRatioParamLimit = new DoubleParameterLimit();
            fsHeightRatioParamLimit.Minimum = 0;
            fsHeightRatioParamLimit.MinimumLimitType = LimitType.Exclusive;
            fsHeightRatioParamLimit.MaximumLimitType = LimitType.None;
            fsHeightRatioParameter.SetLimits(fsHeightRatioParamLimit);
            fsHeightRatioParameter.DisplayName = Resources.PSetChemStationIntegratorSettings_FrontSkimHeightRatio;

            // Tail Skim Ratio Setting
            DoubleParameter tsHeightRatioParameter = new DoubleParameter(0, 0, DataValueType.Double, DataUnit.None, DisplayPrecisionType.DecimalPlaces, 2);
            // The tail skim ratio is set up exactly like the front skim ratio: unitless, two
            // decimals, greater than 0.
            tsHeightRatioParameter.ConversionSupport = ConversionSupport.None;
            SetParameter(KeyTailSkimHeightRatio, tsHeightRatioParameter);
            tsHeightRatioParameter = GetParameter(KeyTailSkimHeightRatio) as DoubleParameter;
            DoubleParameterLimit tsHeightRatioParamLimit = new DoubleParameterLimit();
            tsHeightRatioParamLimit.Minimum = 0;
            tsHeightRatioParamLimit.MinimumLimitType = LimitType.Exclusive;
            tsHeightRatioParamLimit.MaximumLimitType = LimitType.None;
            tsHeightRatioParameter.SetLimits(tsHeightRatioParamLimit);
            tsHeightRatioParameter.DisplayName = Resources.PSetChemStationIntegratorSettings_TailSkimHeightRatio;

            // Skim Valley Ratio Setting 
            DoubleParameter skimValleyRatioParameter = new DoubleParameter(20, 20, DataValueType.Double, DataUnit.None, DisplayPrecisionType.DecimalPlaces, 2);
            // The skim valley ratio starts at 20 and takes the same unitless, greater-than-0 limit
            // as the skim height ratios.
            skimValleyRatioParameter.ConversionSupport = ConversionSupport.None;
            SetParameter(KeySkimValleyRatio, skimValleyRatioParameter);
            skimValleyRatioParameter = GetParameter(KeySkimValleyRatio) as DoubleParameter;
            DoubleParameterLimit skimValleyRatioParamLimit = new DoubleParameterLimit();
            skimValleyRatioParamLimit.Minimum = 0;
            skimValleyRatioParamLimit.MinimumLimitType = LimitType.Exclusive;
            skimValleyRatioParamLimit.MaximumLimitType = LimitType.None;
            skimValleyRatioParameter.SetLimits(skimValleyRatioParamLimit);
            skimValleyRatioParameter.DisplayName = Resources.PSetChemStationIntegratorSettings_SkimValleyRatio;

            //PeakToValleyRatio Setting
            DoubleParameter p2vRatioParameter = new DoubleParameter(500, 500, DataValueType.Double, DataUnit.None, DisplayPrecisionType.DecimalPlaces, 2);
            // The peak-to-valley ratio starts at 500, with the same greater-than-0 and no-maximum
            // limit.
            p2vRatioParameter.ConversionSupport = ConversionSupport.None;
            SetParameter(KeyPeakToValleyRatio, p2vRatioParameter);
            p2vRatioParameter = GetParameter(KeyPeakToValleyRatio) as DoubleParameter;
            DoubleParameterLimit p2vRatioParameterLimit = new DoubleParameterLimit();
            p2vRatioParameterLimit.Minimum = 0;
            p2vRatioParameterLimit.MinimumLimitType = LimitType.Exclusive;
            p2vRatioParameterLimit.MaximumLimitType = LimitType.None;
            p2vRatioParameter.SetLimits(p2vRatioParameterLimit);
            p2vRatioParameter.DisplayName = Resources.PSetChemStationIntegratorSettings_PeakToValleyRatio;

            //InitialEventsTable parameters
            CollectionParameter<PSetIntegrationEvent> initialEvents = new CollectionParameter<PSetIntegrationEvent>();
            SetParameter(KeyInitialEventsTable, initialEvents);
            initialEvents = GetParameter(KeyInitialEventsTable) as CollectionParameter<PSetIntegrationEvent>;
            // These are the event types an initial-table row may choose from. When
            // AppFeatureConfig.IsOpenLAB() is true, BoundCheckLimit is added, giving six entries
            // instead of five. SetEventHandlersForInitialEvents builds the same list again and
            // overwrites this one, so the two lists must be kept in step.
            IntegrationEventType[] filter = null;
            if (AppFeatureConfig.IsOpenLAB())
            {
                filter = new IntegrationEventType[]
                {
                    IntegrationEventType.AutoSetBaselineStart,
                    IntegrationEventType.AutoSetBaselineEnd,
                    IntegrationEventType.UseCurrentSettings,
                    IntegrationEventType.BoundCheckLowerPeakLimit,
                    IntegrationEventType.BoundCheckUpperPeakLimit,
                    IntegrationEventType.BoundCheckLimit
                };
            }
            else
            {
                filter = new IntegrationEventType[]
                {
                    IntegrationEventType.AutoSetBaselineStart,
                    IntegrationEventType.AutoSetBaselineEnd,
                    IntegrationEventType.UseCurrentSettings,
                    IntegrationEventType.BoundCheckLowerPeakLimit,
                    IntegrationEventType.BoundCheckUpperPeakLimit
                };
            }

            // Each default initial row is an untimed event at time 0. All five rows share the same
            // filter array object.
            PSetIntegrationEvent defaultevent1 = new PSetIntegrationEvent();
            IntegrationEventInfo defaultevent1Info = new IntegrationEventInfo(IntegrationEventType.AutoSetBaselineStart);
            defaultevent1Info.IsTimeEvent = false;
            defaultevent1.IntegrationEvent = defaultevent1Info;
            defaultevent1.Time = 0;
            defaultevent1.EventValueChoices = filter;

            PSetIntegrationEvent defaultevent2 = new PSetIntegrationEvent();
            IntegrationEventInfo defaultevent2Info = new IntegrationEventInfo(IntegrationEventType.AutoSetBaselineEnd);
            defaultevent2Info.IsTimeEvent = false;
            defaultevent2.IntegrationEvent = defaultevent2Info;
            defaultevent2.Time = 0;
            defaultevent2.EventValueChoices = filter;

            PSetIntegrationEvent defaultevent3 = new PSetIntegrationEvent();
            IntegrationEventInfo defaultevent3Info = new IntegrationEventInfo(IntegrationEventType.UseCurrentSettings);
            defaultevent3Info.IsTimeEvent = false;
            defaultevent3.IntegrationEvent = defaultevent3Info;
            defaultevent3.Time = 0;
            defaultevent3.EventValueChoices = filter;

            PSetIntegrationEvent defaultevent4 = new PSetIntegrationEvent();
            IntegrationEventInfo defaultevent4Info = new IntegrationEventInfo(IntegrationEventType.BoundCheckLowerPeakLimit);
            defaultevent4Info.IsTimeEvent = false;
            defaultevent4.IntegrationEvent = defaultevent4Info;
            defaultevent4.Time = 0;
            defaultevent4.EventValueChoices = filter;

            PSetIntegrationEvent defaultevent5 = new PSetIntegrationEvent();
            IntegrationEventInfo defaultevent5Info = new IntegrationEventInfo(IntegrationEventType.BoundCheckUpperPeakLimit);
            defaultevent5Info.IsTimeEvent = false;
            defaultevent5.IntegrationEvent = defaultevent5Info;
            defaultevent5.Time = 0;
            defaultevent5.EventValueChoices = filter;

            //initial events table has 5 default entries
            ICoreList<PSetIntegrationEvent> defaultInitialEventEntries = new CoreList<PSetIntegrationEvent>();
            // The rows go in this fixed order, indices 0 to 4, one for each non-optional entry of
            // the filter.
            defaultInitialEventEntries.Add(defaultevent1);//0
            defaultInitialEventEntries.Add(defaultevent2);//1
            defaultInitialEventEntries.Add(defaultevent3);//2
            defaultInitialEventEntries.Add(defaultevent4);//3
            defaultInitialEventEntries.Add(defaultevent5);//4
            // The live table gets the list itself, while DefaultValue gets the list's Clone()
            // rather than the same list object.
            initialEvents.Value = defaultInitialEventEntries;
            initialEvents.DefaultValue = defaultInitialEventEntries.Clone();
            
            //timedEvents Table Parameters
            CollectionParameter<PSetIntegrationEvent> timedEvents = new CollectionParameter<PSetIntegrationEvent>();
            SetParameter(KeyTimedEventsTable, timedEvents);
            timedEvents = GetParameter(KeyTimedEventsTable) as CollectionParameter<PSetIntegrationEvent>;
            PSetIntegrationEvent defaulteventTimedEvent = new PSetIntegrationEvent();
            // The usage key is stored as text formatted with CurrentUICulture, the culture that
            // AddNewTimedEvent and ReadXml use to parse keys back. Because the counter is still 0
            // here, the key is "0".
            defaulteventTimedEvent.UsageKey = timedEventsUsageKey.ToString(CultureInfo.CurrentUICulture);
            // The single default timed row is a PeakWidth timed event at time 0.
            IntegrationEventInfo defaulteventTimedEventInfo = new IntegrationEventInfo(IntegrationEventType.PeakWidth);
            defaulteventTimedEventInfo.IsTimeEvent = true;
            defaulteventTimedEvent.IntegrationEvent = defaulteventTimedEventInfo;
            defaulteventTimedEvent.Time = 0;
            // GetTimedEvents returns a new array on each call, so this row does not share its
            // choice list with any other row.
            defaulteventTimedEvent.EventValueChoices = GetTimedEvents();

            //timed events table has 1 default entry
            ICoreList<PSetIntegrationEvent> defaultTimedEventEntries = new CoreList<PSetIntegrationEvent>();
            defaultTimedEventEntries.Add(defaulteventTimedEvent);
            timedEvents.Value = defaultTimedEventEntries;
            timedEvents.DefaultValue = defaultTimedEventEntries.Clone();

            // Events should be raised only if any of the parameters is changed by the user.
            // Hence add the value changed eventhandlers after setting the value of the InitialEventsTable or TimedEventsTable parameters , for the first time
            SetEventHandlersForInitialEvents();
            // Besides subscribing, both helpers reassign EventValueChoices on every row. This
            // replaces the arrays set above with new arrays that have the same contents.
            SetEventHandlersForTimedEvents();
        }

        /// <summary>
        /// Copy constructor used by MakeClone. The parameters come from the base copy; this
        /// constructor carries over the key counter and subscribes the copy's own rows.
        /// </summary>
        public PSetChemStationIntegratorSettings(PSetChemStationIntegratorSettings source)
            : base(source)
        {
            // Copying the counter lets a clone keep issuing keys above those already in its copied
            // timed table.
            timedEventsUsageKey = source.timedEventsUsageKey;
            //Value changed event handlers are not set during the clone, as during clone the values of the parameters are expected to remain the same.
            //add the value changed eventhandlers here
            SetEventHandlersForInitialEvents();
            // Subscribing here uses this instance's handler, so edits to the clone's rows raise
            // the clone's change event rather than the source's.
            SetEventHandlersForTimedEvents();  
        }

        #region Property

        //BaselineCorrection Setting 
        public BaselineCorrectionType BaselineCorrection
        {
            get
            {
                // The `as` cast is dereferenced right away, so a missing parameter, or one of
                // another type under this key, surfaces as a NullReferenceException. The same
                // holds for every property below.
                EnumParameter<BaselineCorrectionType> bceParameter = this[KeyBaselineCorrection] as EnumParameter<BaselineCorrectionType>;
                return bceParameter.Value;
            }
            set
            {
                EnumParameter<BaselineCorrectionType> bceParameter = this[KeyBaselineCorrection] as EnumParameter<BaselineCorrectionType>;
                bceParameter.Value = value;
            }
        }

        //FrontSkimHeightRatio Setting 
        public double FrontSkimHeightRatio
        {
            get
            {
                // Reads through IDoubleParameter. The greater-than-0 limit was attached to this
                // parameter in the constructor.
                IDoubleParameter fsHeightRatioParameter = this[KeyFrontSkimHeightRatio] as IDoubleParameter;
                return fsHeightRatioParameter.Value;
            }
            set
            {
                // The value is written to the stored parameter object, which carries the limit
                // configured in the constructor.
                IDoubleParameter fsHeightRatioParameter = this[KeyFrontSkimHeightRatio] as IDoubleParameter;
                fsHeightRatioParameter.Value = value;
            }
        }

        //PeakToValley Setting
        public double PeakToValleyRatio
        {
            get
            {
                // Like the other ratios, the peak-to-valley ratio is read from the parameter
                // registered under its key.
                IDoubleParameter p2vRatioParameter = this[KeyPeakToValleyRatio] as IDoubleParameter;
                return p2vRatioParameter.Value;
            }
            set
            {
                // The value is written through the parameter interface and is not checked in this
                // class.
                IDoubleParameter p2vRatioParameter = this[KeyPeakToValleyRatio] as IDoubleParameter;
                p2vRatioParameter.Value = value;
            }
        }

        //Skim Valley Setting
        public double SkimValleyRatio
        {
            get
            {
                // The skim valley ratio is read through the same pattern as the other ratios.
                IDoubleParameter skimValleyRatioParameter = this[KeySkimValleyRatio] as IDoubleParameter;
                return skimValleyRatioParameter.Value;
            }
            set
            {
                // The value is written to the stored parameter under KeySkimValleyRatio.
                IDoubleParameter skimValleyRatioParameter = this[KeySkimValleyRatio] as IDoubleParameter;
                skimValleyRatioParameter.Value = value;
            }
        }

        //TailSkimHeightRatio Setting
        public double TailSkimHeightRatio
        {
            get
            {
                // The tail skim ratio is read from its stored parameter.
                IDoubleParameter tsHeightRatioParameter = this[KeyTailSkimHeightRatio] as IDoubleParameter;
                return tsHeightRatioParameter.Value;
            }
            set
            {
                // The value is written through the interface, the same way as for the front skim
                // ratio.
                IDoubleParameter tsHeightRatioParameter = this[KeyTailSkimHeightRatio] as IDoubleParameter;
                tsHeightRatioParameter.Value = value;
            }
        }

        //TangentSkimMode Setting
        public TangentSkimModeType TangentSkimMode
        {
            get
            {
                // Reads the enum value from the parameter registered under KeyTangentSkimMode.
                EnumParameter<TangentSkimModeType> tsmeParameter = this[KeyTangentSkimMode] as EnumParameter<TangentSkimModeType>;
                return tsmeParameter.Value;
            }
            set
            {
                // The value is written to the stored enum parameter.
                EnumParameter<TangentSkimModeType> tsmeParameter = this[KeyTangentSkimMode] as EnumParameter<TangentSkimModeType>;
                tsmeParameter.Value = value;
            }
        }

        /// <summary>
        /// Each call returns a new array, so a caller can change it without affecting the choices
        /// held by any row.
        /// </summary>
        public IntegrationEventType[] SupportedTimedEvents
        {
            get
            {
                return GetTimedEvents();
            }
        }

        #endregion

        //PSetIntegratorSetting Methods
        #region PSetIntegratorSetting Methods
        public ICoreList<T> GetInitialEventsTable<T>() where T : IPSetIntegrationEvent
        {
            // The table is fetched from the parameter under KeyInitialEventsTable.
            CollectionParameter<PSetIntegrationEvent> paramVar = this[KeyInitialEventsTable] as CollectionParameter<PSetIntegrationEvent>;
            // The result is null when the stored list is not an ICoreList<T>. The class's own
            // callers always use T = PSetIntegrationEvent.
            return (paramVar.Value as ICoreList<T>);
        }

        /// <summary>
        /// Replaces the whole initial table, then applies the choice filter and change
        /// subscriptions to the new rows. A list that is not an
        /// ICoreList&lt;PSetIntegrationEvent&gt; is copied into a new list of its rows.
        /// </summary>
        public void SetInitialEventsTable<T>(ICoreList<T> eventTable) where T : IPSetIntegrationEvent
        {
            CollectionParameter<PSetIntegrationEvent> paramVar = this[KeyInitialEventsTable] as CollectionParameter<PSetIntegrationEvent>;
            // eventTable must not be null and every row must be a PSetIntegrationEvent. The
            // handler step that follows reads the new table's Count and sets EventValueChoices on
            // each row, which throws on a null table or a null row.
            paramVar.Value = ToEventTable(eventTable);

            //Add eventHandler for the property value changed event
            SetEventHandlersForInitialEvents();
        }

        /// <summary>
        /// A list that is not an ICoreList&lt;PSetIntegrationEvent&gt; is copied into a new list of
        /// its rows.
        /// </summary>
        private static ICoreList<PSetIntegrationEvent> ToEventTable<T>(ICoreList<T> eventTable) where T : IPSetIntegrationEvent
        {
            // A list that already has the element type is used directly, not copied. Any other
            // list gets a new list; a row that is not a PSetIntegrationEvent becomes a null entry
            // through the `as` cast, and a null input stays null.
            ICoreList<PSetIntegrationEvent> table = eventTable as ICoreList<PSetIntegrationEvent>;
            if (table == null && eventTable != null)
            {
                table = new CoreList<PSetIntegrationEvent>();
                for (int i = 0; i < eventTable.Count; i++)
                {
                    table.Add(eventTable[i] as PSetIntegrationEvent);
                }
            }
            return table;
        }

        /// <summary>
        /// Gets a event or runtime table (list of PSetIntegratorIntegrationEvent)
        /// </summary>
        /// <returns></returns>
        public ICoreList<T> GetTimedEventsTable<T>() where T : IPSetIntegrationEvent
        {
            // Like GetInitialEventsTable, the result is null if the stored list is not an
            // ICoreList<T>.
            CollectionParameter<PSetIntegrationEvent> paramVar = this[KeyTimedEventsTable] as CollectionParameter<PSetIntegrationEvent>;
            return (paramVar.Value as ICoreList<T>);
        }

        /// <summary>
        /// Set the entire event table
        /// </summary>
        /// <param name="eventTable">List of events in the table</param>
        public void SetTimedEventsTable<T>(ICoreList<T> eventTable) where T : IPSetIntegrationEvent
        {
            CollectionParameter<PSetIntegrationEvent> paramVar = this[KeyTimedEventsTable] as CollectionParameter<PSetIntegrationEvent>;
            // This has the same preconditions as SetInitialEventsTable: a non-null table whose
            // rows are all PSetIntegrationEvent objects.
            paramVar.Value = ToEventTable(eventTable);

            //Add eventHandler for the property value changed event
            SetEventHandlersForTimedEvents();
        }

        /// <summary>
        /// Add a new event to the table
        /// </summary>
        /// <param name="psetIntegrationEvent">PSetIntegratorIntegration to be added to the table</param>
        /// <returns>the usage key of the added event</returns>
        public int AddNewTimedEvent(IPSetIntegrationEvent psetIntegrationEvent)
        {
            // A null argument is replaced by a new row, which PSetIntegrationEvent's constructor
            // makes a PeakWidth event at time 0.
            ICoreList<PSetIntegrationEvent> timedEventsTable = GetTimedEventsTable<PSetIntegrationEvent>();
            if(psetIntegrationEvent == null)
            {
                psetIntegrationEvent = new PSetIntegrationEvent();
            }
            // For example, with the counter at 3, the row gets key "4" and the counter is left at
            // 4.
            psetIntegrationEvent.UsageKey = GenerateNewTimedEventKey().ToString(CultureInfo.CurrentUICulture);
            // The time is computed before the row is added, so it is 2 more than the latest
            // existing row's time.
            psetIntegrationEvent.Time = GetNextEventTime();
            psetIntegrationEvent.IntegrationEvent.IsTimeEvent = true;
            // The row is marked as timed and given a fresh full list of timed choices.
            psetIntegrationEvent.EventValueChoices = GetTimedEvents();
            // The row is subscribed before it is added, so any later edit to it raises this set's
            // change event.
            RegisterValueChangeForIntegrationEvent(psetIntegrationEvent as PSetIntegrationEvent);
            timedEventsTable.Add(psetIntegrationEvent as PSetIntegrationEvent);
            // The key is parsed back from the text just written, so the result equals the
            // counter's new value.
            return int.Parse(psetIntegrationEvent.UsageKey, CultureInfo.CurrentUICulture);
        }

        /// <summary>
        /// Gets the time at which the next event should happen. It should be more than the last event in the event table.
        /// </summary>
        /// <returns></returns>
        public double GetNextEventTime()
        {
            // The table is fetched again for each comparison. The scan starts from 0, so only
            // times above 0 move latestTime.
            int size = GetTimedEventsTable<PSetIntegrationEvent>().Count;
            double latestTime = 0;
            for (int i = 0; i < size; i++)
            {
                if (latestTime < (GetTimedEventsTable<PSetIntegrationEvent>()[i]).Time)
                {
                    latestTime = (GetTimedEventsTable<PSetIntegrationEvent>()[i]).Time;
                }
            }
            
            // For times 0, 1.5 and 4, latestTime is 4 and the result is 6. An empty table gives 2.
            return latestTime+2;
        }

        #endregion

        /// <summary>
        /// creates a deep copy of the PSetChemStationIntegratorSettings object
        /// </summary>
        /// <returns> cloned PSetChemStationIntegratorSettings </returns>
        public new IPSetChemStationIntegratorSettings Clone()
        {
            // The copy is made by MakeClone through the copy constructor, so it carries its own
            // row subscriptions and key counter.
            return MakeClone() as IPSetChemStationIntegratorSettings;
        }

        /// <summary>
        /// returns true if the other PSetChemStationIntegratorSettings is equal to this one.
        /// </summary>
        /// <param name="other">PSetChemStationIntegratorSettings to be compared..</param>
        /// <returns>true if the other PSetChemStationIntegratorSettings is equal to this one.</returns>
        public bool Equals(IPSetChemStationIntegratorSettings other)
        {
            // Comparison is left to ParameterSet; the timedEventsUsageKey field takes no part in
            // it here.
            return base.Equals(other);
        }

        protected override IParameter MakeClone()
        {
            // Overriding MakeClone makes base cloning produce this type through the copy
            // constructor.
            return new PSetChemStationIntegratorSettings(this);
        }

        /// <summary>
        /// This function reads XML and deserializes a PSetChemStationIntegratorSettings object.
        /// </summary>
        /// <param name="reader">XML reader to read from.</param>
        public override void ReadXml(XmlReader reader)
        {
            // Once the base has read the parameters, the counter is moved to the largest usage key
            // in the timed table, so the next AddNewTimedEvent returns that key plus one.
            base.ReadXml(reader);

            ICoreList<PSetIntegrationEvent> timedEventsTable = GetTimedEventsTable<PSetIntegrationEvent>();
            int count = timedEventsTable.Count;
            // An empty timed table leaves the counter unchanged.
            if (count > 0)
            {
                int maxKey = 0;
                for (int i = 0; i < count; i++)
                {
                    // Every key must parse as an integer in CurrentUICulture, or int.Parse throws
                    // a FormatException. maxKey starts at 0, so the counter never drops below 0
                    // here. For example, keys "0", "3" and "7" set it to 7, and the next added row
                    // gets 8.
                    maxKey = Math.Max(maxKey, int.Parse(timedEventsTable[i].UsageKey, CultureInfo.CurrentUICulture));
                }
                timedEventsUsageKey = maxKey;
            }

            // The tables as read get the current choice lists and are subscribed to this
            // instance's handler.
            SetEventHandlersForInitialEvents();
            SetEventHandlersForTimedEvents();
        }

        #region Private Methods

        /// <summary>
        /// Any change in any subscribed row is forwarded as a change of this settings set; the
        /// sender and the event arguments are dropped.
        /// </summary>
        void integrationEvent_ValueChangedEvent(object sender, ValueChangeEventArgs args)
        {
            RaiseValueChangeEvent();
        }

        private int GenerateNewTimedEventKey()
        {
            // The counter is incremented before it is returned, so each call yields a key 1 higher
            // than the last one issued.
            timedEventsUsageKey++;
            return timedEventsUsageKey;
        }

        /// <summary>
        /// Returns a new array on every call. The array sizes 22 and 19 must match their
        /// initializer counts, or the code will not compile.
        /// </summary>
        private IntegrationEventType[] GetTimedEvents()
        {
            IntegrationEventType[] timedEvents = null;
            // The 22-entry list is the 19-entry list with MinHeightOnPercent, BoundCheckLimit and
            // MinHeightOnAbsolute added at the end.
            if (AppFeatureConfig.IsOpenLAB())
            {
                timedEvents = new IntegrationEventType[22]
                {
                    IntegrationEventType.PeakWidth,
                    IntegrationEventType.Shoulders,
                    IntegrationEventType.RaiseBaselineCorrection,
                    IntegrationEventType.BaselineJumpThreshold,
                    IntegrationEventType.BoundCheckLowSlopeThreshold,
                    IntegrationEventType.MinHeightLimit,
                    IntegrationEventType.Sampling,
                    IntegrationEventType.AutoSetBaselineStart,
                    IntegrationEventType.UseCurrentSettings,
                    IntegrationEventType.Threshold,
                    IntegrationEventType.ForceDropLine,
                    IntegrationEventType.HoldBaseline,
                    IntegrationEventType.Area,
                    IntegrationEventType.AreaReject,
                    IntegrationEventType.BoundCheckUpperPeakLimit,
                    IntegrationEventType.RetentionTimeWindow,
                    IntegrationEventType.NoMoreTimedEvents,
                    IntegrationEventType.MinHeight,
                    IntegrationEventType.NoMoreInitialEvents,
                    IntegrationEventType.MinHeightOnPercent,
                    IntegrationEventType.BoundCheckLimit,
                    IntegrationEventType.MinHeightOnAbsolute
                };
            }
            else
            {
                timedEvents = new IntegrationEventType[19]
                {
                    IntegrationEventType.PeakWidth,
                    IntegrationEventType.Shoulders,
                    IntegrationEventType.RaiseBaselineCorrection,
                    IntegrationEventType.BaselineJumpThreshold,
                    IntegrationEventType.BoundCheckLowSlopeThreshold,
                    IntegrationEventType.MinHeightLimit,
                    IntegrationEventType.Sampling,
                    IntegrationEventType.AutoSetBaselineStart,
                    IntegrationEventType.UseCurrentSettings,
                    IntegrationEventType.Threshold,
                    IntegrationEventType.ForceDropLine,
                    IntegrationEventType.HoldBaseline,
                    IntegrationEventType.Area,
                    IntegrationEventType.AreaReject,
                    IntegrationEventType.BoundCheckUpperPeakLimit,
                    IntegrationEventType.RetentionTimeWindow,
                    IntegrationEventType.NoMoreTimedEvents,
                    IntegrationEventType.MinHeight,
                    IntegrationEventType.NoMoreInitialEvents
                };
            }

            return timedEvents;
        }

        private void SetEventHandlersForTimedEvents()
        {
            // Each timed row gets its own new choice array and this instance's change
            // subscription.
            CollectionParameter<PSetIntegrationEvent> paramVar = this[KeyTimedEventsTable] as CollectionParameter<PSetIntegrationEvent>;
            // Value.Count is read directly, so a null table or a null row throws here.
            for (int j = 0; j < paramVar.Value.Count; j++)
            {
                PSetIntegrationEvent timedEvent = paramVar.Value[j];
                timedEvent.EventValueChoices = GetTimedEvents();
                RegisterValueChangeForIntegrationEvent(timedEvent); //Add the value change event handler for the timed event
            }
        }

        private void SetEventHandlersForInitialEvents()
        {
            // This list must match the one built in the constructor, because it replaces the
            // constructor's list on every call.
            CollectionParameter<PSetIntegrationEvent> paramVar = this[KeyInitialEventsTable] as CollectionParameter<PSetIntegrationEvent>;
            IntegrationEventType[] filter = null;
            if (AppFeatureConfig.IsOpenLAB())
            {
                filter = new IntegrationEventType[]
                {
                    IntegrationEventType.AutoSetBaselineStart,
                    IntegrationEventType.AutoSetBaselineEnd,
                    IntegrationEventType.UseCurrentSettings,
                    IntegrationEventType.BoundCheckLowerPeakLimit,
                    IntegrationEventType.BoundCheckUpperPeakLimit,
                    IntegrationEventType.BoundCheckLimit
                };
            }
            else
            {
                filter = new IntegrationEventType[]
                {
                    IntegrationEventType.AutoSetBaselineStart,
                    IntegrationEventType.AutoSetBaselineEnd,
                    IntegrationEventType.UseCurrentSettings,
                    IntegrationEventType.BoundCheckLowerPeakLimit,
                    IntegrationEventType.BoundCheckUpperPeakLimit
                };
            }

            // Every initial row gets the same filter array and is subscribed.
            for (int j = 0; j < paramVar.Value.Count; j++)
            {
                PSetIntegrationEvent event_ = paramVar.Value[j];
                event_.EventValueChoices = filter;
                RegisterValueChangeForIntegrationEvent(event_);//Add the value change event handler for the initial events.
            }
        }

        /// <summary>
        /// Removing the handler first means repeated calls (construction, setters, ReadXml) leave
        /// one subscription of this instance's handler per row for a standard event. Removing a
        /// handler that is not attached does nothing.
        /// </summary>
        private void RegisterValueChangeForIntegrationEvent(PSetIntegrationEvent integrationEvent)
        {
            if(integrationEvent != null)
            {
                try
                {
                    // Any exception from the remove accessor is swallowed, so the add below always
                    // runs for a non-null row.
                    integrationEvent.ValueChangedEvent -= (integrationEvent_ValueChangedEvent);
                }
                catch { }
                integrationEvent.ValueChangedEvent += (integrationEvent_ValueChangedEvent);
            }
        }
        #endregion
    }
}
