/*
 * Holds the common part of a report-generation parameter set. The constructor registers 21 keyed
 * parameters with their defaults, display names, limits and reportable flags. The typed properties
 * read and write those parameters through the base indexer by key. The nested column arrays, the
 * table object, the title and the filtered-row flag live in plain fields instead. VCopyFrom copies
 * all of them except the flag after the base copy. UpdateReportableFlags decides which parameters
 * appear in reports; it runs at the end of both constructors and on every Validate, and derived
 * sets override it.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Xml.Serialization;
using Agilent.MassSpectrometry;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Provides an implementation of a basic set of report generation parameters, common to 
    /// most report generation tasks. This is not an entire report generation parameter set; it
    /// assumes that ChromTaskParameterSetBase will be used to provide a DataContext and a score
    /// of other capabilities not defined by this class. Derived classes should declare [CLSCompliant], 
    /// [Serializable], and [TypeConverter(typeof(ParameterSetConverter))] attributes. Older classes should
    /// be patched. A No-Arg constructor is required for deserialization.
    /// </summary>
    [Serializable]
    abstract public class PSetReportCommandBase : ParameterSet, IPSetReportCommand
    {
        #region Constructors
        ///<summary>
        /// constructor
        ///</summary>
        public PSetReportCommandBase()
            : base()
        {
            #region Definitions
            // defined keys and default values
            {
                // Every parameter below is handled in the same order: create it, register it with
                // SetParameter under its key, read it back through the indexer, then configure it.
                // Configuring the object returned by the indexer puts the settings on whatever
                // instance the set holds for that key, whether or not that is the one passed in.
                BoolParameter bp_useDefaultFilename = new BoolParameter(true);
                SetParameter(KeyUseDefaultFilename, bp_useDefaultFilename);
                bp_useDefaultFilename = this[KeyUseDefaultFilename] as BoolParameter;
                bp_useDefaultFilename.DisplayName = Resources.PSetWindowReport_AutoGenerateFolder;
                bp_useDefaultFilename.DefaultValue = true;

                // ReportDestination starts as Controller for both value and default. The enum
                // parameter is created empty and both values are set afterwards, unlike the bool
                // parameters, whose initial value goes into their constructor.
                EnumParameter<ReportDestination> ep_reportDestination
                    = new EnumParameter<ReportDestination>();
                SetParameter(KeyReportDestination, ep_reportDestination);
                ep_reportDestination = (EnumParameter<ReportDestination>)this[KeyReportDestination];
                ep_reportDestination.Value = ReportDestination.Controller;
                ep_reportDestination.DefaultValue = ReportDestination.Controller;
                ep_reportDestination.DisplayName = Resources.PSetWindowReport_ReportDestination;

                StringParameter sp_destinationPath = new StringParameter();
                SetParameter(KeyDestinationPath, sp_destinationPath);
                sp_destinationPath = this[KeyDestinationPath] as StringParameter;
                // The default destination is a folder named report under Path.GetTempPath(). Value
                // and default are both set to that same computed path.
                sp_destinationPath.Value = Path.Combine(Path.GetTempPath(), "report");
                sp_destinationPath.DefaultValue = Path.Combine(Path.GetTempPath(), "report");
                sp_destinationPath.DisplayName = Resources.PSetWindowReport_Destination;
                // The folder is created up front so the default destination exists. Any exception
                // from CreateDirectory is swallowed, so construction never fails because of it,
                // and the folder may still be missing afterwards.
                if (!Directory.Exists(sp_destinationPath.Value))
                {
                    try
                    {
                        Directory.CreateDirectory(sp_destinationPath.Value);
                    }
                    catch (Exception)
                    {
                        ; // do nothing; the view will correct the situation ok
                    }
                }

                EnumParameter<ContentToInclude> ep_resultsToInclude
                    = new EnumParameter<ContentToInclude>();
                SetParameter(KeyResultsToInclude, ep_resultsToInclude);
                ep_resultsToInclude = (EnumParameter<ContentToInclude>)this[KeyResultsToInclude];
                ep_resultsToInclude.Value = ContentToInclude.AllRows;
                ep_resultsToInclude.DefaultValue = ContentToInclude.AllRows;
                ep_resultsToInclude.DisplayName = Resources.PSetWindowReport_ResultsToInclude;
                
                // The peak limit is bounded to 1 through Int64.MaxValue, both ends inclusive, so 0
                // or a negative limit is out of range. Whether it is used depends on the separate
                // EnableSpectralPeakLimit flag.
                LongParameter lp_spectralPeakLimit = new LongParameter(10, 10);
                SetParameter(KeySpectralPeakLimit, lp_spectralPeakLimit);
                lp_spectralPeakLimit = this[KeySpectralPeakLimit] as LongParameter;
                lp_spectralPeakLimit.DisplayName = Resources.PSetWindowReport_MaxSpecPeaks;
                LongParameterLimit lp_limit_spectralPeak
            = new LongParameterLimit(1, Int64.MaxValue, LimitType.Inclusive, LimitType.Inclusive);
                lp_spectralPeakLimit.SetLimits(lp_limit_spectralPeak);

                // The enable flag is its own bool parameter starting false, so a fresh set carries
                // a peak limit value but has it switched off.
                BoolParameter bp_Enablespectralpeaklimit = new BoolParameter(false);
                SetParameter(KeyEnableSpectralPeakLimit, bp_Enablespectralpeaklimit);
                bp_Enablespectralpeaklimit = this[KeyEnableSpectralPeakLimit] as BoolParameter;
                bp_Enablespectralpeaklimit.DisplayName = Resources.PSetWindowReport_LimitSpectralPeaks;
                bp_Enablespectralpeaklimit.DefaultValue = false;

                BoolParameter bp_onlyvisiblecolumns = new BoolParameter(false);
                SetParameter(KeyOnlyVisibleColumns, bp_onlyvisiblecolumns);
                bp_onlyvisiblecolumns = this[KeyOnlyVisibleColumns] as BoolParameter;
                bp_onlyvisiblecolumns.DisplayName = Resources.PSetWindowReport_VisibleColumns;
                bp_onlyvisiblecolumns.DefaultValue = false;

                BoolParameter bp_showoverlayedsignals = new BoolParameter(false);
                SetParameter(KeyShowOverlayedSignals, bp_showoverlayedsignals);
                bp_showoverlayedsignals = this[KeyShowOverlayedSignals] as BoolParameter;
                bp_showoverlayedsignals.DisplayName = Resources.PSetWindowReport_OverlaidSignals;
                // Parameters meant for internal use are marked not reportable as they are
                // configured. The block after the last parameter sets the same flag again for all
                // of them.
                bp_showoverlayedsignals.IsReportable = false;
                bp_showoverlayedsignals.DefaultValue = false;

                BoolParameter bp_ChromagtogramAnchoredMode = new BoolParameter(false);
                SetParameter(KeyChromagtogramAnchoredMode, bp_ChromagtogramAnchoredMode);
                bp_ChromagtogramAnchoredMode = this[KeyChromagtogramAnchoredMode] as BoolParameter;
                bp_ChromagtogramAnchoredMode.DisplayName = Resources.PSetWindowReport_ChromAnchoredMode;
                bp_ChromagtogramAnchoredMode.IsReportable = false;
                bp_ChromagtogramAnchoredMode.DefaultValue = false;

                // Apart from UseDefaultFilename, this is the only bool parameter here that starts
                // true.
                BoolParameter bp_useblockingcall = new BoolParameter(true);
                SetParameter(KeyUseBlockingCall, bp_useblockingcall);
                bp_useblockingcall = this[KeyUseBlockingCall] as BoolParameter;
                bp_useblockingcall.DisplayName = Resources.PSetWindowReport_UseBlockingCall;
                bp_useblockingcall.DefaultValue = true;
                bp_useblockingcall.IsReportable = false;

                // ReportContents starts as Table for both value and default.
                EnumParameter<ReportContents> ep_selectedContents
                    = new EnumParameter<ReportContents>();
                SetParameter(KeyReportContents, ep_selectedContents);
                ep_selectedContents = (EnumParameter<ReportContents>)this[KeyReportContents];
                ep_selectedContents.Value = ReportContents.Table;
                ep_selectedContents.DefaultValue = ReportContents.Table;
                ep_selectedContents.DisplayName = Resources.PSetWindowReport_ReportContents;
                ep_selectedContents.IsReportable = false;

                // integer parameter is a dataitemID
                // Least value -1 means data item ID not-initialized

                LongParameter ip_dataItemID = new LongParameter(-1, -1);
                // DataItemID is constructed with -1, which the note above treats as not
                // initialized, so its limit allows -1 up to Int64.MaxValue inclusive. The variable
                // lp_limit_spectralPeak is reused for this and later limits, but each SetLimits
                // call receives a newly constructed limit object.
                SetParameter(KeyDataItemID, ip_dataItemID);
                ip_dataItemID = this[KeyDataItemID] as LongParameter;
                lp_limit_spectralPeak
            = new LongParameterLimit(-1, Int64.MaxValue, LimitType.Inclusive, LimitType.Inclusive);
                ip_dataItemID.SetLimits(lp_limit_spectralPeak);
                ip_dataItemID.IsReportable = false;

                StringParameter sp_selectedTemplateName = new StringParameter();
                SetParameter(KeySelectedTemplate, sp_selectedTemplateName);
                sp_selectedTemplateName = this[KeySelectedTemplate] as StringParameter;
                // The default template name is the literal Single Analysis, used for both value
                // and default.
                sp_selectedTemplateName.Value = "Single Analysis";
                sp_selectedTemplateName.DefaultValue = "Single Analysis";
                sp_selectedTemplateName.DisplayName = Resources.PSetWindowReport_SelectedTemplate;
                sp_selectedTemplateName.IsReportable = false;

                BoolParameter bp_overwriteexistingdata = new BoolParameter(false);
                SetParameter(KeyOverwriteExistingData, bp_overwriteexistingdata);
                bp_overwriteexistingdata = this[KeyOverwriteExistingData] as BoolParameter;
                bp_overwriteexistingdata.DisplayName = Resources.PSetWindowReport_OverwriteExistingData;
                bp_overwriteexistingdata.DefaultValue = false;

                // TopPlotID gets the same -1 to Int64.MaxValue inclusive range as DataItemID.
                LongParameter ip_TopPlotID = new LongParameter(-1, -1);// this should work as a default
                SetParameter(KeyTopPlotID, ip_TopPlotID);
                ip_TopPlotID = this[KeyTopPlotID] as LongParameter;
                lp_limit_spectralPeak = new LongParameterLimit(
                                                    -1, Int64.MaxValue, LimitType.Inclusive, LimitType.Inclusive);
                ip_TopPlotID.SetLimits(lp_limit_spectralPeak);
                ip_TopPlotID.IsReportable = false;

                StringCollectionParameter sc_columnNames = new StringCollectionParameter();
                SetParameter(KeyColumnNames, sc_columnNames);
                sc_columnNames = this[KeyColumnNames] as StringCollectionParameter;
                // Each string collection parameter gets its own new empty list, and its
                // DefaultValue receives a clone of that list rather than the list itself. columns
                // is reassigned to a fresh list before each of the next two parameters, so the
                // three collections never start out sharing a list.
                ICoreList<string> columns = new CoreList<string>();
                sc_columnNames.Value = columns;
                sc_columnNames.DefaultValue = columns.Clone();
                sc_columnNames.DisplayName = Resources.PSetWindowReport_ColumnNames;

                StringCollectionParameter sc_sortingColumnNames = new StringCollectionParameter();
                SetParameter(KeySortingColumnNames, sc_sortingColumnNames);
                sc_sortingColumnNames = this[KeySortingColumnNames] as StringCollectionParameter;
                columns = new CoreList<string>();
                sc_sortingColumnNames.Value = columns;
                sc_sortingColumnNames.DefaultValue = columns.Clone();
                sc_sortingColumnNames.DisplayName = Resources.PSetWindowReport_SortingColumnNames;

                StringCollectionParameter sc_sortingOrder = new StringCollectionParameter();
                SetParameter(KeySortingOrder, sc_sortingOrder);
                sc_sortingOrder = this[KeySortingOrder] as StringCollectionParameter;
                columns = new CoreList<string>();
                sc_sortingOrder.Value = columns;
                sc_sortingOrder.DefaultValue = columns.Clone();
                sc_sortingOrder.DisplayName = Resources.PSetWindowReport_SortingOrder;

                StringParameter sp_delimiter = new StringParameter();
                SetParameter(KeyDelimiter, sp_delimiter);
                sp_delimiter = this[KeyDelimiter] as StringParameter;
                // The default delimiter is a single comma for both value and default.
                sp_delimiter.Value = ",";
                sp_delimiter.DefaultValue = ",";
                sp_delimiter.DisplayName = Resources.PSetWindowReport_Delimiter;

                // integer parameter is a Counter

                LongParameter lp_Counter = new LongParameter(0, 0);
                // Counter is bounded below at 0 rather than -1, so negative counts are out of
                // range.
                SetParameter(KeyCounter, lp_Counter);
                lp_Counter = this[KeyCounter] as LongParameter;
                lp_limit_spectralPeak
            = new LongParameterLimit(0, Int64.MaxValue, LimitType.Inclusive, LimitType.Inclusive);
                lp_Counter.SetLimits(lp_limit_spectralPeak);
                lp_Counter.IsReportable = false;

                EnumParameter<MouseTool> ep_mouseTool = new EnumParameter<MouseTool>();
                SetParameter(KeyMouseTool, ep_mouseTool);
                ep_mouseTool = (EnumParameter<MouseTool>)this[KeyMouseTool];
                ep_mouseTool.Value = MouseTool.Chromatogram;
                ep_mouseTool.DefaultValue = MouseTool.Chromatogram;
                // Unlike every other parameter here, the display name is the key string itself
                // rather than a resource.
                ep_mouseTool.DisplayName = PSetReportCommandBase.KeyMouseTool;
                ep_mouseTool.IsReportable = false;

                // The twelve internal parameters are forced non-reportable, then
                // UpdateReportableFlags sets the other nine to reportable, so every registered key
                // ends with an explicit flag. Because UpdateReportableFlags is virtual, a derived
                // override runs here before the derived constructor's own body.
                this[PSetReportCommandBase.KeyChromagtogramAnchoredMode].IsReportable = false;
                this[PSetReportCommandBase.KeyColumnNames].IsReportable = false;
                this[PSetReportCommandBase.KeyCounter].IsReportable = false;
                this[PSetReportCommandBase.KeyDataItemID].IsReportable = false;
                this[PSetReportCommandBase.KeyReportContents].IsReportable = false;
                this[PSetReportCommandBase.KeySelectedTemplate].IsReportable = false;
                this[PSetReportCommandBase.KeyShowOverlayedSignals].IsReportable = false;
                this[PSetReportCommandBase.KeySortingColumnNames].IsReportable = false;
                this[PSetReportCommandBase.KeySortingOrder].IsReportable = false;
                this[PSetReportCommandBase.KeyTopPlotID].IsReportable = false;
                this[PSetReportCommandBase.KeyUseBlockingCall].IsReportable = false;
                this[PSetReportCommandBase.KeyMouseTool].IsReportable = false;
                UpdateReportableFlags();
            }
            #endregion
        }

        /// <summary>
        /// copy constructor
        /// </summary>
        /// <param name="source">other instance to copy.</param>
        public PSetReportCommandBase(PSetReportCommandBase source)
            : base(source)
        {
            // After base(source) copies the parameters, the nine base reportable flags are set to
            // true again. As in the default constructor, a derived override runs before the
            // derived copy constructor's body.
            UpdateReportableFlags();                  // it is required for the report descriptors
        }
        #endregion

        #region Implementation
        ///<summary>
        /// gets an independent copy of the parameter set.
        ///</summary>
        ///<returns> an independent copy</returns>
        protected override IParameter MakeClone()
        {
            return null;
        }

        /// <summary>
        /// Validates the current state of all parameters. Always overridden by derived sets to do
        /// something more than simply return true.
        /// </summary>
        /// <returns>a value indicating whether validation succeeded.</returns>
        public override bool Validate()
        {
            // Locks on the instance, so the base validation, the IsValid update and the flag
            // refresh happen as one step against other code that locks the same object. The flags
            // are refreshed after IsValid is stored and have no effect on the returned result.
            lock (this)
            {
                bool retVal = base.Validate();

                base.IsValid = retVal;

                UpdateReportableFlags();

                return retVal;
            }
        }
        #endregion

        #region Protected Member Definitions

        /// <summary>
        /// Parameter keys. Each string is used both to register a parameter in the constructor and
        /// to find it in the matching property, so changing a value changes the name under which
        /// that parameter is stored.
        /// </summary>
        public static readonly string KeyResultsToInclude = "ResultsToInclude";
        public static readonly string KeyOnlyVisibleColumns = "OnlyVisibleColumns";
        public static readonly string KeyShowOverlayedSignals = "ShowOverlayedSignals";
        public static readonly string KeyChromagtogramAnchoredMode = "ChromagtogramAnchoredMode";
        public static readonly string KeyUseBlockingCall = "UseBlockingCall";
        public static readonly string KeyReportContents = "ReportContents";
        public static readonly string KeyDataItemID = "DataItemID";
        public static readonly string KeySelectedTemplate = "SelectedTemplate";
        public static readonly string KeyReportDestination = "ReportDestination";
        public static readonly string KeyUseDefaultFilename = "UseDefaultFilename";
        public static readonly string KeyOverwriteExistingData = "OverwriteExistingData";
        public static readonly string KeyDestinationPath = "DestinationPath";
        public static readonly string KeyTopPlotID = "TopPlotID";
        public static readonly string KeyColumnNames = "ColumnNames";
        public static readonly string KeySortingColumnNames = "SortingColumnNames";
        public static readonly string KeySortingOrder = "SortingOrder";
        public static readonly string KeyDelimiter = "Delimiter";
        public static readonly string KeyCounter = "Counter";
        /// <summary>
        /// Use KeySpectralPeakLimit for setting the reporting specta up to a 
        /// particular limit of peaks per spectra reported
        /// </summary>
        public static readonly string KeySpectralPeakLimit = "SpectralPeakLimit";
        /// <summary>
        /// The stored key text SpectralPeakLimitFlag differs from the field and property names, so
        /// lookups must go through this field rather than a string built from the property name.
        /// </summary>
        public static readonly string KeyEnableSpectralPeakLimit = "SpectralPeakLimitFlag";
        #endregion
        #region IPSetReportCommand Members

        /// <summary>
        /// Defines if max peaks per spectral reporting turned on
        /// </summary>
        public bool EnableSpectralPeakLimit
        {
            // Like every parameter-backed property here, the accessor looks the parameter up by
            // key on each call with an as-cast. A missing key, or a parameter of another type,
            // ends in a NullReferenceException when Value is used.
            get
            {
                BoolParameter rrp_Enablespectralpeaklimit = this[KeyEnableSpectralPeakLimit] as BoolParameter;
                return rrp_Enablespectralpeaklimit.Value;
            }
            set
            {
                BoolParameter rrp_Enablespectralpeaklimit = this[KeyEnableSpectralPeakLimit] as BoolParameter;
                rrp_Enablespectralpeaklimit.Value = value;
            }
        }

        ///<summary>
        /// gets or sets a value from KeyResultsToInclude
        ///</summary>
        public ContentToInclude ResultsToInclude
        {
            get
            {
                // Enum-backed properties use a direct cast instead of as, so a parameter of the
                // wrong type raises InvalidCastException at the cast itself.
                IEnumParameter<ContentToInclude> rrp_resultstoinclude
                    = (IEnumParameter<ContentToInclude>)this[KeyResultsToInclude];
                return rrp_resultstoinclude.Value;
            }
            set
            {
                IEnumParameter<ContentToInclude> rrp_resultstoinclude
                    = (IEnumParameter<ContentToInclude>)this[KeyResultsToInclude];
                rrp_resultstoinclude.Value = value;
            }
        }

        ///<summary>
        /// gets or sets a value from KeyOnlyVisibleColumns
        ///</summary>
        public bool OnlyVisibleColumns
        {
            get
            {
                IBoolParameter rrp_onlyvisiblecolumns = this[KeyOnlyVisibleColumns] as IBoolParameter;
                return rrp_onlyvisiblecolumns.Value;
            }
            set
            {
                IBoolParameter rrp_onlyvisiblecolumns = this[KeyOnlyVisibleColumns] as IBoolParameter;
                rrp_onlyvisiblecolumns.Value = value;
            }
        }

        ///<summary>
        /// gets or sets a value from KeyShowOverlayedSignals
        ///</summary>
        public bool ShowOverlayedSignals
        {
            get
            {
                IBoolParameter rrp_showoverendsignals = this[KeyShowOverlayedSignals] as IBoolParameter;

                return rrp_showoverendsignals.Value;
            }
            set
            {
                IBoolParameter rrp_showoverendsignals = this[KeyShowOverlayedSignals] as IBoolParameter;

                rrp_showoverendsignals.Value = value;
            }
        }

        ///<summary>
        /// gets or sets a value from KeyUseBlockingCall
        ///</summary>
        public bool UseBlockingCall
        {
            // UseBlockingCall starts true and is never reportable in the base flags.
            get
            {
                IBoolParameter rrp_useblockingcall = this[KeyUseBlockingCall] as IBoolParameter;
                return rrp_useblockingcall.Value;
            }
            set
            {
                IBoolParameter rrp_useblockingcall = this[KeyUseBlockingCall] as IBoolParameter;
                rrp_useblockingcall.Value = value;
            }
        }

        ///<summary>
        /// gets or sets a value from KeyChromagtogramAnchoredMode
        ///</summary>
        public bool ChromagtogramAnchoredMode
        {
            get
            {
                IBoolParameter rrp_ChromagtogramAnchoredMode = this[KeyChromagtogramAnchoredMode] as IBoolParameter;

                return rrp_ChromagtogramAnchoredMode.Value;
            }
            set
            {
                IBoolParameter rrp_ChromagtogramAnchoredMode = this[KeyChromagtogramAnchoredMode] as IBoolParameter;

                rrp_ChromagtogramAnchoredMode.Value = value;
            }
        }

        ///<summary>
        /// gets or sets a value from KeyReportContents
        ///</summary>
        public ReportContents SelectedContents
        {
            get
            {
                IEnumParameter<ReportContents> rrp_Selectedcontents
                    = (IEnumParameter<ReportContents>)this[KeyReportContents];
                return rrp_Selectedcontents.Value;
            }
            set
            {
                IEnumParameter<ReportContents> rrp_Selectedcontents
                    = (IEnumParameter<ReportContents>)this[KeyReportContents];
                rrp_Selectedcontents.Value = value;
            }
        }

        ///<summary>
        /// gets or sets a value from KeyDataItemID
        ///</summary>
        public long DataItemID
        {
            // The constructor sets this parameter's lowest allowed value to -1, which marks an
            // uninitialized item. What happens when a value below the limit is set depends on
            // LongParameter.
            get
            {
                ILongParameter rrp_dataItemID = this[KeyDataItemID] as ILongParameter;
                return rrp_dataItemID.Value;
            }
            set
            {
                ILongParameter rrp_dataItemID = this[KeyDataItemID] as ILongParameter;
                rrp_dataItemID.Value = value;
            }
        }

        ///<summary>
        /// gets or sets a value from KeyReportDestination
        ///</summary>
        public ReportDestination SelectedDestination
        {
            // Starts as ReportDestination.Controller.
            get
            {
                IEnumParameter<ReportDestination> rrp_selecteddestination
                    = (IEnumParameter<ReportDestination>)this[KeyReportDestination];
                return rrp_selecteddestination.Value;
            }
            set
            {
                IEnumParameter<ReportDestination> rrp_selecteddestination
                    = (IEnumParameter<ReportDestination>)this[KeyReportDestination];
                rrp_selecteddestination.Value = value;
            }
        }

        ///<summary>
        /// gets or sets a value from KeySelectedTemplate
        ///</summary>
        public string SelectedTemplate
        {
            get
            {
                IStringParameter rrp_SelectedTemplate = this[KeySelectedTemplate] as IStringParameter;
                return rrp_SelectedTemplate.Value;
            }
            set
            {
                IStringParameter rrp_SelectedTemplate = this[KeySelectedTemplate] as IStringParameter;
                rrp_SelectedTemplate.Value = value;
            }
        }

        ///<summary>
        /// gets or sets a value from KeyUseDefaultFilename
        ///</summary>
        public bool UseDefaultFilename
        {
            get
            {
                IBoolParameter rrp_useDefaultFilename = this[KeyUseDefaultFilename] as IBoolParameter;
                return rrp_useDefaultFilename.Value;
            }
            set
            {
                IBoolParameter rrp_useDefaultFilename = this[KeyUseDefaultFilename] as IBoolParameter;
                rrp_useDefaultFilename.Value = value;
            }
        }

        ///<summary>
        /// gets or sets a value from KeyOverwriteExistingData
        ///</summary>
        public bool OverwriteExistingData
        {
            get
            {
                IBoolParameter rrp_overwriteexistingdata = this[KeyOverwriteExistingData] as IBoolParameter;
                return rrp_overwriteexistingdata.Value;
            }
            set
            {
                IBoolParameter rrp_overwriteexistingdata = this[KeyOverwriteExistingData] as IBoolParameter;
                rrp_overwriteexistingdata.Value = value;
            }
        }

        ///<summary>
        /// gets or sets a value from KeyDestinationPath
        ///</summary>
        public string DestinationPath
        {
            // Setting a new path does not create the folder; only the constructor tries to create
            // the default one.
            get
            {
                IStringParameter rrp_destinationPath = this[KeyDestinationPath] as IStringParameter;
                return rrp_destinationPath.Value;
            }
            set
            {
                IStringParameter rrp_destinationPath = this[KeyDestinationPath] as IStringParameter;
                rrp_destinationPath.Value = value;
            }
        }

        ///<summary>
        /// gets or sets a value from KeyTopPlotID
        ///</summary>
        public long TopPlotID
        {
            // Uses the same range as DataItemID, with -1 as the lowest allowed value.
            get
            {
                ILongParameter rrp_TopPlotID = this[KeyTopPlotID] as ILongParameter;
                return rrp_TopPlotID.Value;
            }
            set
            {
                ILongParameter rrp_TopPlotID = this[KeyTopPlotID] as ILongParameter;
                rrp_TopPlotID.Value = value;
            }
        }

        ///<summary>
        /// gets or sets a value from KeyColumnNames
        ///</summary>
        public ICoreList<string> ColumnNames
        {
            // ColumnNames, SortingColumnNames and SortingOrder are three separate string
            // collection parameters, each starting as its own empty list.
            get
            {
                IStringCollectionParameter rrp_columnnames = this[KeyColumnNames] as IStringCollectionParameter;
                return rrp_columnnames.Value;
            }
            set
            {
                IStringCollectionParameter rrp_columnnames = this[KeyColumnNames] as IStringCollectionParameter;
                rrp_columnnames.Value = value;
            }
        }

        ///<summary>
        /// gets or sets a value from KeySortingColumnNames
        ///</summary>
        public ICoreList<string> SortingColumnNames
        {
            get
            {
                IStringCollectionParameter rrp_sortingcolumns = this[KeySortingColumnNames] as IStringCollectionParameter;
                return rrp_sortingcolumns.Value;
            }
            set
            {
                IStringCollectionParameter rrp_sortingcolumns = this[KeySortingColumnNames] as IStringCollectionParameter;
                rrp_sortingcolumns.Value = value;
            }
        }

        ///<summary>
        /// gets or sets a value from KeySortingOrder
        ///</summary>
        public ICoreList<string> SortingOrder
        {
            get
            {
                IStringCollectionParameter rrp_sortingorder = this[KeySortingOrder] as IStringCollectionParameter;
                return rrp_sortingorder.Value;
            }
            set
            {
                IStringCollectionParameter rrp_sortingorder = this[KeySortingOrder] as IStringCollectionParameter;
                rrp_sortingorder.Value = value;
            }
        }

        ///<summary>
        /// gets or sets a value from KeyDelimiter
        ///</summary>
        public string Delimiter
        {
            // No limit or check is attached to this text in the constructor, so any string,
            // including an empty one, is accepted as far as this class goes.
            get
            {
                IStringParameter rrp_delimiter = this[KeyDelimiter] as IStringParameter;
                return rrp_delimiter.Value;
            }
            set
            {
                IStringParameter rrp_delimiter = this[KeyDelimiter] as IStringParameter;
                rrp_delimiter.Value = value;
            }
        }

        ///<summary>
        /// gets or sets a value from KeyCounter
        ///</summary>
        public long Counter
        {
            // The constructor limit is 0 through Int64.MaxValue inclusive.
            get
            {
                ILongParameter rrp_Counter = this[KeyCounter] as ILongParameter;
                return rrp_Counter.Value;
            }
            set
            {
                ILongParameter rrp_Counter = this[KeyCounter] as ILongParameter;
                rrp_Counter.Value = value;
            }
        }

        ///<summary>
        ///gets or sets a value from KeySpectralPeakLimit
        ///</summary>
        public long SpectralPeakLimit
        {
            // This getter does not consult EnableSpectralPeakLimit; the limit value and its enable
            // flag are stored and read separately.
            get
            {
                ILongParameter rrp_spectralpeaklimit = this[KeySpectralPeakLimit] as ILongParameter;
                return rrp_spectralpeaklimit.Value;
            }
            set
            {
                ILongParameter rrp_spectralpeaklimit = this[KeySpectralPeakLimit] as ILongParameter;
                rrp_spectralpeaklimit.Value = value;
            }
        }

        /// <summary>
        /// The nested arrays, the table object, the title and the filtered-row flag are plain
        /// fields, not keyed parameters. The indexer, the constructor defaults and
        /// UpdateReportableFlags never touch them. VCopyFrom copies all of them except the
        /// filtered-row flag.
        /// </summary>
        private string[][] m_nestedColumnNames;
        ///<summary>
        /// gets or sets nested column names string array
        ///</summary>
        public string[][] NestedColumnNames 
        { 
            get { return m_nestedColumnNames; }
            set { m_nestedColumnNames = value; }
        }

        private string[][] m_nestedSortingColumnNames;
        ///<summary>
        /// gets or sets nested sorting column names string array
        ///</summary>
        public string[][] NestedSortingColumnNames 
        {
            get { return m_nestedSortingColumnNames; }
            set { m_nestedSortingColumnNames = value; }
        }

        private string[][] m_nestedSortingOrder;
        ///<summary>
        /// gets or sets nested sorting order string array
        ///</summary>
        public string[][] NestedSortingOrder { 
            get { return m_nestedSortingOrder; }
            set { m_nestedSortingOrder = value; }
        }

        /// <summary>
        /// Holds any object reference. VCopyFrom copies only the reference, so a copy and its
        /// source point at the same object.
        /// </summary>
        private object m_tableObject;
        ///<summary>
        /// gets or sets an object reference to the underlying store.
        ///</summary>
        public object TableObject
        {
            get
            {
                return m_tableObject;
            }
            set
            {
                m_tableObject = value;
            }
        }

        /// <summary>
        /// Overrides the IParameterSet comparison only to call the base one, so equality is
        /// whatever the base parameter-set comparison decides.
        /// </summary>
        public override bool Equals(IParameterSet other)
        {
            return base.Equals(other);
        }

        /// <summary>
        /// Returns MakeClone's result through an as-cast, so the outcome depends on the MakeClone
        /// override in effect. It is null whenever that result does not implement
        /// IPSetReportCommand.
        /// </summary>
        public IPSetReportCommand Clone()
        {
            return MakeClone() as IPSetReportCommand;
        }

        /// <summary>
        /// Converts the argument with an as-cast and defers to the base comparison, so an argument
        /// that is not an IParameterSet reaches the base as null.
        /// </summary>
        public bool Equals(IPSetReportCommand other)
        {
            return base.Equals(other as IParameterSet);
        }

        /// <summary>
        /// Starts as an empty string rather than null; VCopyFrom overwrites it with the source's
        /// title.
        /// </summary>
        string m_tableTitle = string.Empty;
        public string TableTitle
        {
            get
            {
                return m_tableTitle;
            }
            set
            {
                m_tableTitle = value;
            }
        }

        ///<summary>
        /// gets or sets a value from KeymouseTool.
        ///</summary>
        public MouseTool MouseTool
        {
            get
            {
                IEnumParameter<MouseTool> mouseTool = this[KeyMouseTool] as IEnumParameter<MouseTool>;
                return mouseTool.Value;
            }
            set
            {
                IEnumParameter<MouseTool> mouseTool = this[KeyMouseTool] as IEnumParameter<MouseTool>;
                mouseTool.Value = value;
            }
        }

        /// <summary>
        /// Plain field that VCopyFrom leaves untouched, so a copy keeps its own value, which is
        /// false on a fresh instance.
        /// </summary>
        private bool m_isFilteredRequired;
        public bool IsFilteredRowRequired
        {
            get { return m_isFilteredRequired; }
            set { m_isFilteredRequired = value; }
        }

        /// <summary>
        /// KeyMouseTool is a const while the other keys are static readonly fields. The constructor
        /// uses it both as the key and as the display name.
        /// </summary>
        public const string KeyMouseTool = "MouseTool";
        #endregion

        #region Instance Methods, called from serializer, each follows its corresponding OnChange event.
        /// <summary>
        /// Updates the ReportableFlag[] per current state of ReportType.
        /// </summary>
        /// <remarks>this function must be overridden in derived classes.</remarks>
        virtual protected void UpdateReportableFlags()
        {
            // Sets only the nine user-facing parameters to reportable and never sets a flag to
            // false. Parameters marked non-reportable in the constructor keep that state unless a
            // derived override changes them. Runs from both constructors and from Validate.
            this[KeyReportDestination].IsReportable = true;
            this[KeyUseDefaultFilename].IsReportable = true;
            this[KeyDestinationPath].IsReportable = true;
            this[KeyResultsToInclude].IsReportable = true;
            this[KeyOnlyVisibleColumns].IsReportable = true;
            this[KeyOverwriteExistingData].IsReportable = true;
            this[KeyDelimiter].IsReportable = true;
            this[KeySpectralPeakLimit].IsReportable = true;
            this[KeyEnableSpectralPeakLimit].IsReportable = true;
        }
        #endregion

        #region Virtual and Override Methods
        override protected void VCopyFrom(IParameterSet source, bool fireChangedEvent)
        {
            // The base copy runs with events off, so at most one change event is raised, at the
            // end, after the fields outside the parameter collection are copied too. The source
            // must implement IPSetReportCommand; otherwise srcPset is null and the first property
            // read throws.
            base.VCopyFrom(source, false);
            IPSetReportCommand srcPset = source as IPSetReportCommand;
            if (srcPset.NestedColumnNames != null)
            {
                // Array.Clone makes a shallow copy: the outer array is new, but the inner string
                // arrays are shared with the source. The same holds for the two arrays below.
                m_nestedColumnNames = (string[][])srcPset.NestedColumnNames.Clone();
            }
            else
            {
                m_nestedColumnNames = null;
            }

            if (srcPset.NestedSortingColumnNames != null)
            {
                m_nestedSortingColumnNames = (string[][])srcPset.NestedSortingColumnNames.Clone();
            }
            else
            {
                m_nestedSortingColumnNames = null;
            }

            if (srcPset.NestedSortingOrder != null)
            {
                m_nestedSortingOrder = (string[][])srcPset.NestedSortingOrder.Clone();
            }
            else
            {
                m_nestedSortingOrder = null;
            }
            // A null TableObject in the source gives null here; otherwise the reference itself is
            // taken, not a copy.
            if (srcPset.TableObject != null)
            {
                m_tableObject = srcPset.TableObject;
            }
            else
            {
                m_tableObject = null;// good for serialize;
            }
            m_tableTitle = srcPset.TableTitle;

            // Raised only when the caller asks for it, after every field is in place, so handlers
            // see the finished copy.
            if (fireChangedEvent)
            {
                RaiseValueChangeEvent();
            }
        }

        #endregion

        #region Fields
        readonly int m_version;
        #endregion
    }
}
