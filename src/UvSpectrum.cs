using System;
using System.Text;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Class that holds an UV trace.
    /// </summary>
    [Serializable]
    public class UVSpectrum : Spectrum, IUVSpectrum
    {
        private readonly int m_version;

        #region Constructors, destructor, initialization

        /// <summary>
        /// constructor
        /// </summary>
        public UVSpectrum()
        {
            Initialize();
        }

        /// <summary>
        /// Clone constructor: Explicit clone support guaranteed through explicit copy constructor;
        /// </summary>
        /// <param name="source"></param>
		public UVSpectrum(UVSpectrum source)
            :
base(source, false)
		{
		}

        /// <summary>
        /// initializes class members
        /// </summary>
        private void Initialize()
        {
            // Replace the default store with the type-specific store.
            FXArrayStore store = new FXArrayStore();
            // The back-reference is set before the store becomes BaseXYStore.
            store.OuterObject = this;
            BaseXYStore = store;
			// X values are positive minutes and Y values are absorbance.
			IDataUnits units = new DataUnits();
			units.XValueType = DataValueType.PositiveFloat;
			units.XUnit = DataUnit.Minute;
			units.YValueType = DataValueType.PositiveInteger;
			units.YUnit = DataUnit.Absorbance;
			((IXYStore) this.XYStore).DataUnits = units;
            // This is called after both the store and the units have been replaced.
            MarkAsChanged();
        }

        #endregion
        #region Private and Explicit Interface Implementation
		bool IsCompatible(IUVSpectrum candidate)
		{
			return true;
		}

        const string UlZ = "UV ({0}) {1}";
        const string UlXY = "UV ({0}) {1} {2}";
        /// <summary>
        /// Returns false only when there is no processing history. A description of another type
        /// throws rather than returning false, and a null description still returns true.
        /// </summary>
        bool CheckAndUpdateTitle()
        {
            bool success = false;
            SpecDescription description = null;
            IXYProcessingHistory xyProcessingHistory = XYProcessingHistory;
            if (xyProcessingHistory != null)
            {
                description = xyProcessingHistory.Description as SpecDescription;
                if (xyProcessingHistory.Description != null && description == null)
                {
                    throw new InvalidCastException("Description should be the type of SpecDescription!");
                }
                success = true;
            }
            return success;
        }
        /// <summary>
        /// Update titles for the UVSpectrum
        /// </summary>
        /*  Title's format:
         *  Short Title = UV + (Time Range) + ModifiedHistorySummary
         *  Long Title = UV + (Time Range) + Description.DataSource + HistorySummary
        */
        private void UpdateUvSpectrumTitle(out string longTitle, out string shortTitle)
        {
            SpecDescription description = null;
            IXYProcessingHistory xyProcessingHistory = XYProcessingHistory;
            longTitle = string.Empty;
            shortTitle = string.Empty;
            if (xyProcessingHistory != null)
            {
                description =
                    xyProcessingHistory.Description as SpecDescription;
                if (xyProcessingHistory.Description != null && description == null)
                {
                    throw new InvalidCastException("Description should be the type of SpecDescription!");
                }
                if (description == null)
                {
                    return;
                }
                RangeCollection ranges = description.AcqTimeRanges;
                string historySummary = String.Empty;
                string modifiedHistorySummary = String.Empty;
                StringBuilder tempShortBuilder = new StringBuilder();
                StringBuilder tempLongBuilder = new StringBuilder();
                if (xyProcessingHistory != null)
                {
                    xyProcessingHistory.GetHistorySummary(out historySummary, out modifiedHistorySummary);
                }
                // The short title is "UV (" + range text + ") " + modified summary. When the
                // summary is empty it ends in a space. ValueString gets 2 here and 4 for the long
                // title.
                tempShortBuilder.AppendFormat(UlZ,
                                                  ranges.ValueString(2, true),
                                                  modifiedHistorySummary);
                // The long title adds the data source name between the range and the full history
                // summary.
                tempLongBuilder.AppendFormat(UlXY,
                                                 ranges.ValueString(4, true),
                                                 description.DataSource.SourceName,
                                                 historySummary);
                longTitle = tempLongBuilder.ToString();
                shortTitle = tempShortBuilder.ToString();
            }
        }

        protected override void VUpdateTitles()
        {
            // Without processing history, the existing titles are left as they are.
            if (!CheckAndUpdateTitle())
            {
                return;
            }
            string longTitle = string.Empty;
            string shortTitle = string.Empty;
            UpdateUvSpectrumTitle(out longTitle, out shortTitle);
            
            // Only the long title is blanked when plot titles are disabled. The short title is
            // always set.
            if (!PlotTitlePolicy.TitlePSet.EnablePlotTitles)
            {
                longTitle = string.Empty;
            }
            BaseSetTitles(longTitle, shortTitle);
        }
        /// <summary>
        /// The element must carry exactly one sub-element. Text is produced only when that
        /// sub-element is the background indicator, it is enabled, and BkgrndIndicator is set.
        /// </summary>
        private string ConstructBkgrndInicator(ITitleElement iTitleElement)
        {
            if (iTitleElement.SubElementList == null ||
                iTitleElement.SubElementList.Count != 1)
            {
                throw new ArgumentException("Invalid subelementlist for element Background Indicator.");
            }

            StringBuilder stringBuilder = new StringBuilder();
            if (iTitleElement.SubElementList[0].SubElementType == TitleSubElementType.BackgroundIndicator
                    && iTitleElement.SubElementList[0].IsEnabled
                    && BkgrndIndicator)
            {
                // The trailing space lets this text sit directly in front of whatever follows it.
                stringBuilder.AppendFormat("{0} ", Resources.BackgroundIndicator);
            }
            return stringBuilder.ToString();
        }
        #endregion
        #region Public Methods & Properties
        /// <summary>
        /// check if the description type is UVSpecDescription
        /// </summary>
        /// <param name="description">IDescription object</param>
        /// <returns>true if description type is UVSpecDescription, otherwise false</returns>
        public override bool CheckDescriptionType(IDescription description)
        {
            Type type = description.GetType();

            // A name without an assembly qualifier resolves only in the calling assembly or
            // mscorlib. If it does not resolve, checkType is null and the result is false. The
            // match is exact, so subclasses of the description type return false.
            Type checkType = Type.GetType("Agilent.MassSpectrometry.DataAnalysis." +
                "UVSpecDescription");

            bool result = type.Equals(checkType);
            return result;
        }

        /// <summary>
        /// Change this UV trace so that it is consistent with a new delay parameter value.
        /// Datum x-values and the synthetic Spectrum description acq range will be
        /// adjusted. Description.DeviceAcquisitionDelay messages will be given appropriate
        /// processing history. No changes will be made if the new delay value is the
        /// same as the previous value. The Delay in the UVSpecDescription will be update
        /// based on the values in the IPSetDeviceDelayInfo object.
        /// </summary>
        /// <param name="delayTimes">delay time parameter set</param>
        /// <returns>true of the new delay value is different and data is actually changed</returns>
        public override bool AdjustToDelay(IPSetDeviceDelayInfo delayTimes)
        {
            // The parameter set is reduced to a single delay value, and the double overload then
            // applies its rules.
            double newDelay = GetDeviceDelayFromPSet(delayTimes);
            return AdjustToDelay(newDelay);
        }

        /// <summary>
        /// Change this UV trace so that it is consistent with a new delay parameter value.
        /// Datum x-values and the synthetic Spectrum description acq range will be
        /// adjusted. Description.DeviceAcquisitionDelay messages will be given appropriate
        /// processing history. No changes will be made if the new delay value is the
        /// same as the previous value.
        /// </summary>
        /// <param name="newDelay">new delay value</param>
        /// <returns>true if the new delay value is different and data is actually changed</returns>
        public override bool AdjustToDelay(double newDelay)
        {
            // The two extreme double values are rejected before anything is read or changed, so a
            // throw here leaves the trace untouched.
            if (newDelay == double.MaxValue || newDelay == double.MinValue)
            {
                throw new ArgumentNullException("Delay time cannot be maxvalue or minvalue of double.");
            }
            double previousDelay = DelayTime;

            // Exact equality: an unchanged delay returns false without cloning the description,
            // shifting data or adding a history entry.
            if (previousDelay == newDelay)
            {
                return false;                    // we're done
            }
            // The delay shift is applied to the object returned by Description.Clone(), and that
            // same object is what the history update receives below.
            SpecDescription specDescription = Description.Clone() as SpecDescription;
            if (specDescription != null)
            {
                IAdjustDelayTime adjustDelayTime = specDescription as IAdjustDelayTime;
                if (adjustDelayTime != null)
                {
                    // Both the captured previous delay and the new delay are passed, so the
                    // acquisition range moves by their difference.
                    adjustDelayTime.AdjustDelayTime(previousDelay, newDelay);
                }
            }

            // Now handle the y-values etc.
            // Always call the base implementation...
            base.AdjustToDelay(newDelay);

            if (specDescription == null || specDescription.DataSource == null)
            {
                throw new ArgumentNullException("Description or DataSource for the data object is null.");
            }
            IAcqDataSource acqDataSource = specDescription.DataSource as IAcqDataSource;
            if (acqDataSource == null)
            {
                throw new InvalidCastException("Cannot cast DataSource for AcqDataSource.");
            }
            // The history records one parameter set for this device type and number, holding the
            // new delay.
            PSetDeviceDelayInfo psetDevice = new PSetDeviceDelayInfo(acqDataSource.DeviceType,
                         acqDataSource.DeviceNumber, newDelay);

            ICoreList<IParameterSet> psetList = new CoreList<IParameterSet>();
            psetList.Add(psetDevice);
            UpdateHistoryForAdjustToDelay(this,
                                                          specDescription,
                                                          psetList);
            // True is returned only after the history has been updated.
            return true;
        }

        /// <summary>
        /// Returns type of UV description
        /// </summary>
        /// <returns>the UVSpecDescription type</returns>
        /// 
        public static Type DescriptionType()
        {
            // This can be null for the same reason as in CheckDescriptionType.
            Type result = Type.GetType("Agilent.MassSpectrometry.DataAnalysis." +
                "UVSpecDescription");
            return result;
        }

        /// <summary>
        /// Compare two UV spectra to see which comes first, useful for sorting
        /// purposes. The ranking is done based upon the start and then the end
        /// of the overall acquisition time range. Empty ranges are ranked last.
        /// </summary>
        /// <param name="uv1">the first trace</param>
        /// <param name="uv2">the second trace</param>
        /// <param name="compoundSpectra">not used for the comparison</param>
        /// <returns>-1 if spectrum 1 comes first, 0 if they are equal and 1 otherwise</returns>
        public static int Compare(UVSpectrum uv1, UVSpectrum uv2, bool compoundSpectra)
        {
            // Direct casts throw InvalidCastException when a description is not an
            // IUVSpecDescription.
            IUVSpecDescription description1 = (IUVSpecDescription)uv1.Description;
            IUVSpecDescription description2 = (IUVSpecDescription)uv2.Description;
            return Compare(description1, description2, compoundSpectra);
        }
        
        /// <summary>
        /// Compare two spectra to see which one comes first.
        /// </summary>
        /// <param name="description1">the first spectrum description</param>
        /// <param name="description2">the second spectrum description</param>
        /// <param name="compoundSpectra"></param>
        /// <returns>-1 if spectrum 1 comes first, 0 if they are equal and 1 otherwise</returns>
        public static int Compare(IUVSpecDescription description1, IUVSpecDescription description2, bool compoundSpectra)
        {
            // Empty ranges sort last. Otherwise spectra are ordered by start, then by end. For
            // example, [1,3] vs [1,5] gives -1, [2,3] vs [1,9] gives 1, and two empty ranges give
            // 0. compoundSpectra plays no part.
            IRange range1 = description1.OverallAcqTimeRange;
            IRange range2 = description2.OverallAcqTimeRange;
            if (range1.IsEmpty() && range2.IsEmpty())
            {
                return 0;
            }
            if (range1.IsEmpty() && !range2.IsEmpty())
            {
                return 1;
            }
            if (!range1.IsEmpty() && range2.IsEmpty())
            {
                return -1;
            }
            if (range1.Start < range2.Start)
            {
                return -1;
            }
            if (range1.Start > range2.Start)
            {
                return 1;
            }
            if (range1.End < range2.End)
            {
                return -1;
            }
            if (range1.End > range2.End)
            {
                return 1;
            }
            return 0;
        }

        #region Implementation of IXYData

        /// <summary>
        /// cast the Xystore to IFXStore type
        /// </summary>
        /// <value>IFXStore type</value>
        /// <exception cref="ArgumentException">thrown if the value is not of type FXArrayStore</exception>
        public new IFXStore XYStore
        {
            get
            {
                return BaseXYStore as IFXStore;
            }
            set
            {               
                // The store is swapped under the object lock. Null and any store that is not an
                // FXArrayStore or a subclass are rejected with ArgumentException.
                lock (m_myLock)
                {
                    FXArrayStore fxArrayStore = value as FXArrayStore;
                    if (fxArrayStore != null)
                    {
                        BaseXYStore = fxArrayStore;
                    }
                    else
                    {
                        throw new ArgumentException("XY storage for this object must be of type FXArrayStore or a subclass.");
                    }
                }
            }
        }

        #endregion Implementation of IXYData

        #region Implementation of IUVTrace

        void IUVSpectrum.AssertIsCompatible(IUVSpectrum candidate)
        {
            if (!IsCompatible(candidate))
            {
                var message = new UserMessage(0, string.Empty, ProgramModule.DisplayTrace,
                                              CoreTypesMessages.Incompatible_UV_Spectra_type);
                throw new MSDAApplicationException(message);
            }
        }
        IUVSpectrum IUVSpectrum.Clone()
        {
            throw new Exception(Resources.AcquisitionMetada_Method_Not_Impl);
        }

        /// <summary>
        /// Returns the first candidate that passes IsCompatible. It returns null when the array is
        /// null or nothing matches.
        /// </summary>
        IUVSpectrum IUVSpectrum.CompatibleSpectrum(IUVSpectrum[] candidates)
        {
            IUVSpectrum result = null;

            if (candidates != null)
            {
                bool isCompatible = false;
                for (int i = 0; i < candidates.Length; i++)
                {
                    isCompatible = IsCompatible(candidates[i]);
                    if (isCompatible)
                    {
                        result = candidates[i];
                        break;
                    }
                }
            }
            return result;
        }
        IUVSpecDescription IUVSpectrum.Description
        {
            get { return ((IFXData)this).Description as IUVSpecDescription; }
        }
        #endregion Implementation of IUVTrace

        #region Virtual Implementations

        /// <summary>
        /// Create a copy UVSpectrum
        /// </summary>
        /// <returns>A copyed XYData</returns>
        protected override XYDataBase VMakeClone()
        {
            // The copy constructor does not call Initialize, so the store and units come from the
            // source through the base copy.
            return new UVSpectrum(this);
        }

        #endregion Virtual Implementations
        public new IUVSpectrum Clone()
        {
            return VMakeClone() as UVSpectrum;
        }

        /// <summary>
        /// This has the same single-sub-element rule as the background indicator. It returns an
        /// empty string when the sub-element is disabled, of another type, or the summary is empty.
        /// </summary>
        private string ConstructProcessingHistory(ITitleElement iTitleElement)
        {
            if (iTitleElement.SubElementList == null ||
                iTitleElement.SubElementList.Count != 1)
            {
                throw new ArgumentException("Invalid subelementlist for element ProcessingHistory.");
            }

            string summary = string.Empty;
            string modifiedSummary = string.Empty;
            StringBuilder stringBuilder = new StringBuilder();

            if (iTitleElement.SubElementList[0].SubElementType == TitleSubElementType.ProcessingHistory
                    && iTitleElement.SubElementList[0].IsEnabled)
            {
                XYProcessingHistory.GetHistorySummary(out summary, out modifiedSummary);
                if (summary.Length > 0)
                {
                    stringBuilder.AppendFormat("{0}", summary);
                }
            }
            return stringBuilder.ToString();
        }
        #endregion Public Methods & Properties
    }
}
