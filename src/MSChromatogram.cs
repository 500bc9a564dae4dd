using System;
using System.Text ;
using System.Collections;
using System.Collections.Generic;
using Agilent.MassSpectrometry ;
using System.Globalization;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Summary description for MSChromatogram.
    /// </summary>
    [Serializable]
	public class MSChromatogram : SpectralChromatogram, IMSChromatogram 
    {
        /// <summary> 
        /// Private member "version" to keep track of the version of this object.
        /// </summary>
        private readonly int m_version; 
        /// <summary> The mass or time segments that were originally used to generate
        /// this mass chromatogram. It should only be used for timesegments, MS data scans
        /// should be identical in the lower and upper MS timesegments.  Time segments
        /// are NOT valid in exported data, only in MHDAC data. </summary>
        private RangeCollection m_timeSegments ;
        /// <summary>Default C-tor</summary>
		public MSChromatogram()
 		{
            Initialize();
        }
        
        /// <summary>
        /// for PCDL usage only </summary>
        /// <param name="source">IN- Mschrom object</param>
        public MSChromatogram(MSChromatogram source)
            :base(source, false)
        {
            // The base constructor is called with source before this check runs, so a null source
            // may fail in the base first.
            if (source == null)
            {
                throw new ArgumentNullException(
                    "The source object for the copy constructor is null.") ;
            }
            // now copy any stuff not caught by the infrastructure copy constructor
            if (source.m_timeSegments != null)
            {
                // The time segments are cloned so the copy does not share the source's collection.
                m_timeSegments = source.m_timeSegments.Clone();
            }
        }

        /// <summary>
        /// A copy constructor that serves two purposes: it can make both a simple copy of the
        /// object, and it can make a read-only wrapper of the object. 
        /// </summary>
        /// <param name="source">The MSChromatogram to be copied</param>
        /// <param name="asReadOnlyWrapper">True if this copy is to be a read-only wrapper on
        /// source</param>
        protected MSChromatogram(MSChromatogram source, bool asReadOnlyWrapper)
            : base(source, asReadOnlyWrapper)
        {
            if (source == null)
            {
                throw new ArgumentNullException(
                    "The source object for the copy constructor is null.");
            }
            // now copy any stuff not caught by the infrastructure copy constructor
            if (source.m_timeSegments != null)
            {
                // The time segments are copied even for a read-only wrapper, so the wrapper does
                // not change when the source's segments are replaced.
                m_timeSegments = source.m_timeSegments.Clone();
            }
        }

        /// <summary>
        /// This function initialize all instances of this class, for constructor or {Load}
        /// </summary>
        private void Initialize()
        {
            // create default FXArrayStore for samplebased (m_y_array) or timebased (m_y_array and m_x_array) ylist
            FXArrayStore oneStore = new FXArrayStore();
            // The store gets this chromatogram as its outer object and does not use interpolated
            // values.
            oneStore.OuterObject = this;
            oneStore.UseInterpolated = false;
            this.BaseXYStore = oneStore;
            m_timeSegments = null;
            // Marks the new object as changed so values derived from the data are rebuilt.
            base.MarkAsChanged(); 
        }

        static public Type DescriptionType()
        {
            string chromDescription = "Agilent.MassSpectrometry.DataAnalysis.MSChromDescription";
            return Type.GetType(chromDescription);
        }

        /// <summary>
        /// This function use to validate this chromatogram is a manufactured one.
        /// </summary>
        /// <returns></returns>
        protected override bool VIsManufactured()
        {
            // TIC and sum-of-selected-signal chromatograms count as manufactured.
            return (Description.ChromType == ChromType.TIC || Description.ChromType == ChromType.SumOfSelectedSignal);
        }

        /// <summary>
        /// Forgets any compound information associated with this data.
        /// </summary>
        protected override void VRemoveCompoundInformation()
        {
            // The base class clears its own compound state first, then the description loses its
            // compound numbers and mining algorithm.
            base.VRemoveCompoundInformation();
            this.RemoveCompoundInfoFromDescription(this);
        }

        /// <summary>
        /// Remove any compound info from the description and log that the compound info
        /// has been removed from the description.
        /// </summary>
        /// <param name="msChrom">The MSChromatogram from which to remove the compound info</param>
        private void RemoveCompoundInfoFromDescription(IMSChromatogram msChrom)
        {
            // we need to remove the compound info from the description
            IMSChromDescription newDescription = msChrom.Description.Clone() as IMSChromDescription;
            // Works on a clone of the description; the original description is never edited in
            // place here.
            newDescription.CompoundNumbers.Clear();
            newDescription.CpdMiningAlgorithm = CpdMiningAlgorithm.NoCompound; //HSD 9637

            // now create a processing history item that says we did this
            List<IFXData> oneList = new List<IFXData>();
            oneList.Add(msChrom);
            List<IParameterSet> noParms = new List<IParameterSet>();
            IAlgorithmInfo moi = new AlgorithmInfo("ClearCompuondResults", "MassChromatogram", "1.0.0.0",
                "Agilent Technologies, Inc.", noParms);
            // The cloned description with no compounds goes into the new processing history, and
            // the chromatogram itself is given as the only input.
            Agilent.MassSpectrometry.DataAnalysis.XYProcessingHistory.CreateAndFillProcessingHistory(moi, newDescription, oneList, msChrom);
            
            //if the InfoOnly property has been set before, it would be overwritten when making new processing history
            // So, we need to set the InfoOnly to true again
            msChrom.XYProcessingHistory.InfoOnly = true;
        }

        /// <summary> BDAL IFXData interface. This function changes the units to the new units in
        /// the description.</summary>
        /// <param name="units">Area, Mass and Height Units for conversion</param>
        /// <param name="converter">Native converter object. Concrete implementaion
        /// is in Upper Data Analysis Layer</param>
        /// <returns>True if conversion sucessful</returns>
        public override bool ConvertUnits(IPSetUnits units, IUnitsConverter converter)
        {
            // Makes the converter use this chromatogram's delay for the time-based conversions
            // below; the returned value is what the finally block puts back.
            double savedDelay = UnitConverterDelayChange(ref converter, this.DelayTime);

            try
            {
                bool segsChanged = false;
                bool dataChanged = false;
                bool retVal = false;

                if (m_timeSegments != null)
                {
                    // Time segments are converted before the base data, with the same converter
                    // while it holds this chromatogram's delay.
                    segsChanged = m_timeSegments.ConvertUnits(units, converter);
                }

                dataChanged = base.ConvertUnits(units, converter);
                // Non-short-circuit OR: both the time-segment and the base conversions have
                // already run, and the chromatogram is marked changed if either of them changed
                // anything.
                retVal = (segsChanged | dataChanged);
                if (retVal)
                {
                    MarkAsChanged();
                }
                return retVal;
            }
            finally
            {
                // Restores the delay saved by UnitConverterDelayChange even when a conversion
                // throws, so the converter does not keep this chromatogram's delay after the call.
                UnitConverterDelayRestore(converter, savedDelay);
            }
        }

        // UpdatePrecision() aka "UseFullPrecision()" was implemented so that PCDL could be prevented from
        // rounding to the "right number of sig digs" as defined by the instrument.  By keeping all decimal
        // places, PCDL can get away with storing only one or a few decimal places in their database.

        /// <summary>
        /// Updates the "All" precision flags of every number in the object to Full.
        /// </summary>
        /// <returns>True if something was changed, False otherwise.</returns>
        public override bool UpdatePrecision()
        {
            bool segsChanged = false;
            bool dataChanged = false;

            if (m_timeSegments != null)
            {
                segsChanged = m_timeSegments.UpdatePrecision();
            }

            dataChanged = base.UpdatePrecision();
            if (segsChanged || dataChanged)
            {
                MarkAsChanged();
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Check whether the description is in appropriate type.
        /// </summary>
        /// <param name="description">the description</param>
        /// <returns>True,if the description is mschromdescription type, otherwise,false</returns>
        public override bool CheckDescriptionType(IDescription description)
        {
            Type actType = description.GetType();
            // Only an exact MSChromDescription passes; subclasses of it fail this check.
            Type mschromdescType = Type.GetType("Agilent.MassSpectrometry.DataAnalysis.MSChromDescription");
            bool result = actType.Equals(mschromdescType);
            return result;
        }

        /// <summary>
        /// This function adjust the overall data to the new time delay.
        /// </summary>
        /// <param name="delayTimes">holds delays per ion polarity</param>
        /// <returns>Returns true if the data was adjusted.</returns>
        public override bool AdjustToDelay(IPSetDeviceDelayInfo delayTimes)
        {
            // The delay is picked out of the parameter set and then handled by the double
            // overload, so both overloads share the same checks.
            double newDelay = GetDeviceDelayFromPSet(delayTimes);

            return AdjustToDelay(newDelay);
        }

        //changerequest 163574
        /// <summary>
        /// This function adjust the overall data to the new time delay.
        /// </summary>
        /// <param name="newDelay">delay</param>
        /// <returns>Returns true if the data was adjusted.</returns>
        public override bool AdjustToDelay(double newDelay)
        {
            // Double.MaxValue and Double.MinValue are rejected, so they are never applied as a
            // delay.
            if (newDelay == Double.MaxValue || newDelay == Double.MinValue)
            {
                throw new ArgumentNullException("Delay time cannot be maxvalue or minvalue of double.");
            }

            double oldDelay = this.DelayTime;

            // if the old delay is already what we're asked to change, bail out right now
            if (oldDelay == newDelay)
            {
                return false;
            }

            DataUnit unitType = this.DataUnits.XUnit;
            // Null or empty time segments are left alone; only the base data is shifted in that
            // case.
            if (m_timeSegments != null && (!m_timeSegments.IsEmpty()))
            {
                // call DelayCalculator utility class to do adjust delay.  In this case, 
                // adjust delay would change the delay of the RangeCollection.
                DelayCalculator.Adjust(oldDelay, newDelay, unitType, m_timeSegments);
            }

            // The base call runs after the time segments are adjusted, and DelayTime is still the
            // old delay while DelayCalculator.Adjust runs.
            base.AdjustToDelay(newDelay);

            return true;

        }

        private bool SinglePrecursorIonForMRMOrProductIon()
        {
            bool retValue = false;
            MSDetails msDetails = this.Description.MSDetails as MSDetails;
            // Counts as a single precursor only when there is exactly one non-empty range, either
            // written as a centred or asymmetric value or as a min/max range with min equal to
            // max.
            if (msDetails.MZOfInterest != null && msDetails.MZOfInterest.Count == 1) // we have only one precursor ion
            {
                IRange prRange = msDetails.MZOfInterest[0];
                if (!prRange.IsEmpty())
                {
                    if (prRange is Agilent.MassSpectrometry.DataAnalysis.ICenterWidthRange ||
                        prRange is Agilent.MassSpectrometry.DataAnalysis.ICenterWidthPctRange ||
                        prRange is Agilent.MassSpectrometry.DataAnalysis.ICenterWidthPpmRange ||
                        prRange is Agilent.MassSpectrometry.DataAnalysis.IAsymmetricRange) // check whether it is reptype = IonValue
                    {
                        retValue = true;
                    }
                    if (prRange.Start == prRange.End) // check whether it is Minmaxrange & min==max
                    {
                        retValue = true;
                    }
                }
            }
            return retValue;
        }

        /// <summary>
        /// This function is to check whether the given range collection contains 
        /// only one single ion value represented by various kind of rangetype
        /// if it represents single ion value, then that particluar ion value is taken out and 
        /// assigned to massvalue and return true, otherwise false.
        /// </summary>
        /// <param name="rngCol">Range Collection</param>
        /// <param name="massValue">double value</param>
        /// <returns>true,if it represents single ion value, otherwise false</returns>
        private bool SingleIonValueInRangeCollection(RangeCollection rngCol, out Double massValue)
        {
            bool retValue = false;
            massValue = 0.0;
            if (rngCol.Count == 1) // we have only one range
            {
                IRange range = rngCol[0];
                if (!range.IsEmpty())
                {
                    // Every range that is not min/max counts as a single value. A non-min/max type
                    // that is not matched below still returns true, with a mass of 0.
                    if (!(range is IMinMaxRange))// range is not of minmaxrange type
                    {
                        retValue = true;
                        if (range is ICenterWidthRange) // check whether it is reptype = IonValue
                        {
                            ICenterWidthRange cwRange = range as ICenterWidthRange;
                            massValue = cwRange.Center;
                        }
                        else if (range is ICenterWidthPctRange) // check whether it is reptype = IonValue
                        {
                            ICenterWidthPctRange cwPctRange = range as ICenterWidthPctRange;
                            massValue = cwPctRange.Center;
                        }
                        else if (range is ICenterWidthPpmRange) // check whether it is reptype = IonValue
                        {
                            ICenterWidthPpmRange cwPpmRange = range as ICenterWidthPpmRange;
                            massValue = cwPpmRange.Center;
                        }
                        else if (range is IAsymmetricRange) // check whether it is reptype = IonValue
                        {
                            IAsymmetricRange asymRange = range as IAsymmetricRange;
                            massValue = asymRange.Center;
                        }
                    }
                    else if (range.Start == range.End) // check whether it is Minmaxrange & min==max
                    {
                        massValue = range.Start ;
                        retValue = true;
                    }
                }
            }
            return retValue;
        }
        /// <summary>
        /// Check the title elements of this chromatogram.
        /// It returns false if you want to stop the caller 
        /// to implement the default logic of title update;
        /// Otherwise, returns true.
        /// </summary>
        /// <returns>
        /// It returns false if you want to stop the caller 
        /// to implement the default logic of title update;
        /// Otherwise, returns true.
        /// </returns>
        private bool CheckAndUpdateTitle()
        {
            bool proceed = true;
            if (XYProcessingHistory != null)
            {
                MSChromDescription chromDesc = XYProcessingHistory.Description as MSChromDescription;
                // A history description of another type throws. A null description gets the
                // placeholder titles.
                if ((XYProcessingHistory.Description != null) && (chromDesc == null))
                {
                    throw new InvalidCastException("Description should be the type of MSChromDescription!");
                }

                if (chromDesc == null)
                {
                    this.BaseSetTitles("MSChromatogram", "MSChromatogram");
                    proceed = false;
                }
                //The source chroamtogram is an import one.
                else if (chromDesc.DataSource is IImpDataSource)
                {
                    BaseSetTitles(chromDesc.DataSource.SourceTitle, "Imp: " + this.Description.DataSource.SourceTitle);
                    proceed = false;
                }
                else
                {
                    IMSDetails details = chromDesc.MSDetails;
                    IAcqDataSource source = chromDesc.DataSource as AcqDataSource;
                    // If the acquisition details or the acquisition source is missing, placeholder
                    // titles are used, because the title builders below need both.
                    if (details == null || source == null)
                    {
                        this.BaseSetTitles("MSChromatogram", "MSChromatogram");
                        proceed = false;
                    }

                }
            }
            else
            {
                // With no processing history, the placeholder titles are set and the title
                // builders are not run.
                this.BaseSetTitles("MSChromatogram", "MSChromatogram");
                proceed = false;
            }

            return proceed;
        }

        /// <summary>
        /// Update the information in title depending on the current content of coresponding fields.
        /// </summary>
        protected override void VUpdateTitles()
        {
            if (!CheckAndUpdateTitle())
            {
                return;
            }
            string longTitle = string.Empty;
            string shortTitle = string.Empty;
            // The long title stays empty when plot titles are turned off, but the short title is
            // always built.
            if (PlotTitlePolicy.TitlePSet.EnablePlotTitles)
            {
                PSetMSChromPlotTitleDef psetMSChromPlotTitleDef =
                    PlotTitlePolicy.TitlePSet.PSetMSChromPlotTitleDef as PSetMSChromPlotTitleDef;

                // retrieve the definition
                ICoreList<ITitleElement> EL = psetMSChromPlotTitleDef.TitleElementList;
                longTitle = UpdateLongTitle(EL);
            }
            shortTitle = UpdateShortTitle();
            this.BaseSetTitles(longTitle, shortTitle);
        }

        private string UpdateShortTitle()
        {
            StringBuilder sb = new StringBuilder();
            IMSDetails detail = null;
            IAcqDataSource dataSource = null;

            IXYProcessingHistory history = this.XYProcessingHistory;
            detail = Description.MSDetails;
            dataSource = Description.DataSource as AcqDataSource;



            //start to process MHDAC kind of data
            //BEGIN CompoundInfo
            MSChromDescription chromDesc = Description as MSChromDescription;
            // In navigation mode, Full-scan data puts compound info first in the short title.
            if (AppFeatureConfig.IsNavigationMode() && chromDesc.MSDetails.MSScanType == MSScanType.Full)
            {

                TitleElement elm = TitleElement.CreateTitleElement(TitleElementType.CompoundInfo);
                string title = ConstructCompoundInfo(elm);
                if (title != string.Empty)
                {
                    sb.AppendFormat(" {0}", title );
                    sb.Append(elm.Separator);
                    sb.Append(" ");
                }

                //END CompoundInfo
            }


            if (detail.IonPolarity == IonPolarity.Positive)
            {
                sb.AppendFormat("{0}", Resources.PlusSign);
            }
            else if (detail.IonPolarity == IonPolarity.Negative)
            {
                sb.AppendFormat("{0}", Resources.MinusSign);
            }
            else if (detail.IonPolarity == IonPolarity.Mixed)
            {
                sb.AppendFormat("{0}", Resources.MixedSign);
            }

            //START ChromExtraction
            TitleElement eChromExtraction = TitleElement.CreateTitleElement(TitleElementType.ChromExtraction);
            string folChromExtraction = ConstructChromExtraction(eChromExtraction, false);
            if (folChromExtraction != string.Empty)
            {
                sb.AppendFormat(" {0}", folChromExtraction);
            }

            //START ScanTypes
            TitleElement eScans = TitleElement.CreateTitleElement(TitleElementType.ScanTypes);
            string foScans = ConstructScanTypes(eScans);
            if (foScans != string.Empty)
            {
                sb.AppendFormat(" {0}", foScans );
            }

            //START Transition
            TitleElement eTransition = TitleElement.CreateTitleElement(TitleElementType.Transition);
            // The short title uses a transition element built here, not the configured title
            // definition. Its two sub-elements match the count ConstructTransition needs, and
            // ParentIon is the one that hides the charge when disabled.
            TitleSubElement subelemProdScanRange = new TitleSubElement(TitleSubElementType.ProductScanRange, false, true);
            TitleSubElement subelemParentIon = new TitleSubElement(TitleSubElementType.ParentIon, true, false);

            CoreList<ITitleSubElement> tranSubelist = new CoreList<ITitleSubElement>();
            tranSubelist.Add(subelemProdScanRange);
            tranSubelist.Add(subelemParentIon);
            eTransition.SubElementList = tranSubelist;

            string foTransition = ConstructTransition(eTransition, false);//false means it is for short title
            if (foTransition != string.Empty)
            {
                sb.AppendFormat(" {0}", foTransition);
            }
            //end Transition

            string process = string.Empty;
            string processAll = string.Empty;
            // The short title adds the complete history summary (processAll); the long-title
            // history element uses only the shorter summary.
            history.GetHistorySummary(out process, out processAll);
            if (processAll.Length > 0)
            {
                sb.AppendFormat(" {0}", processAll);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Update the title depending on TitlePSet.
        /// </summary>
        /// <param name="elementList">The element list to be updated</param>
        /// <returns>An updated mschromatogram title</returns>
        private string UpdateLongTitle(ICoreList<ITitleElement> elementList)
        {
            if (elementList == null)
            {
                throw new ArgumentNullException("Invalid titleelement list for mschromatogram.");
            }

            StringBuilder sb = new StringBuilder();
            string temp = string.Empty;
            TitleElementType type;
            int currElement = 0;
            while (currElement < elementList.Count)
            {
                temp = string.Empty;
                type = elementList[currElement].ElementType;
                switch (type)
                {
                    case TitleElementType.CompoundInfo:
                        temp = ConstructCompoundInfo(elementList[currElement]);
                        break;
                    case TitleElementType.DeviceName:
                        temp = ConstructDeviceName(elementList[currElement]);
                        break;
                    case TitleElementType.Ionization:
                        temp = ConstructIonization(elementList[currElement]);
                        break;
                    case TitleElementType.ChromExtraction:
                        temp = ConstructChromExtraction(elementList[currElement], true); //ture== for long title
                        break;
                    case TitleElementType.ScanTypes:
                        temp = ConstructScanTypes(elementList[currElement]);
                        break;
                    case TitleElementType.Fragmentation:   // phars-1144-bioconfirm title changes
                        // In Bioconfirm the fragmentation element is left out of the long title.
                        if (! AppFeatureConfig.IsBioconfirm())
                        {
                            temp = ConstructFragmentation(elementList[currElement]);
                        }
                        break;
                    case TitleElementType.FragmentatorVoltage:
                        temp = ConstructFragmentorVoltage(elementList[currElement]);
                        break;
                    case TitleElementType.Transition:
                        temp = ConstructTransition(elementList[currElement], true);
                        break;
                    case TitleElementType.DataFileName:
                        temp = ConstructDataFileName(elementList[currElement]);
                        break;
                    case TitleElementType.ProcessingHistory:
                        temp = ConstructProcessingHistory(elementList[currElement]);
                        break;
                    case TitleElementType.UserText:
                        temp = ConstructUserText(elementList[currElement]);
                        break;
                    case TitleElementType.FaimsField:
                        temp = ConstructFAIMSFields(elementList[currElement]);
                        break;                    
                }

                if (temp != string.Empty)
                {
                    sb.AppendFormat("{0}", temp);
                    // No separator after the last element. Compound info also adds a space after
                    // its separator.
                    if (currElement != elementList.Count - 1)
                    {
                        if (type == TitleElementType.CompoundInfo)
                        {
                            sb.Append(elementList[currElement].Separator);
                            sb.Append(" ");
                        }
                        else
                        {
                            sb.Append(elementList[currElement].Separator);

                        }
                    }
                }


                currElement++;

            }

            IXYLimits lim = XYStore.Limits;
            // A marker is added after the elements when there are no points or when every Y value
            // is zero.
            if (lim.Count == 0)
            {
                sb.Append("   ***NO DATA POINTS***");
            }
            else if (lim.YMax == 0 && lim.YMin == 0)
            {
                sb.Append("   ***ZERO ABUNDANCE***");
            }

            return sb.ToString();
        }

        private string ConstructFAIMSFields(ITitleElement iTitleElement)
        {
            if (iTitleElement.SubElementList == null || iTitleElement.SubElementList.Count != 1)
            {
                throw new ArgumentException("Invalid subelementlist for element FAIMS Field.");
            }
            IMSDetails details = Description.MSDetails;
            StringBuilder sb = new StringBuilder();
            if (iTitleElement.SubElementList[0].SubElementType == TitleSubElementType.CfDfFields &&
                iTitleElement.SubElementList[0].IsEnabled)
            {
                //if CF is not nan and 0, then show it.
                if (!float.IsNaN(details.CompensationField) && details.CompensationField != 0)
                {
                    sb.AppendFormat("CF={0:F3} ", details.CompensationField);
                }
                //if DF is not nan and 0, then show it.
                if (!float.IsNaN(details.DispersionField) && details.DispersionField != 0)
                {
                    sb.AppendFormat("DF={0:F3}", details.DispersionField);
                }
                return sb.ToString();
            }
            else
            {
                return string.Empty;
            }
        }

        private string ConstructDataFileName(ITitleElement iTitleElement)
        {
            if (iTitleElement.SubElementList == null || iTitleElement.SubElementList.Count != 1)
            {
                throw new ArgumentException("Invalid subelementlist for element DataFile.");
            }
            StringBuilder sb = new StringBuilder();
            IAcqDataSource acqDataSource = Description.DataSource as IAcqDataSource;
            if (iTitleElement.SubElementList[0].SubElementType == TitleSubElementType.DataFileName)
            {
                if (iTitleElement.SubElementList[0].IsEnabled)
                {
                    sb.AppendFormat("{0}", acqDataSource.SourceName);
                }
            }
            else
            {
                throw new ArgumentException("Invalid subelement for element DataFile.");
            }
            return sb.ToString();
        }


        private string ConstructUserText(ITitleElement iTitleElement)
        {
            if (iTitleElement.SubElementList == null || iTitleElement.SubElementList.Count != 1)
            {
                throw new ArgumentException("Invalid subelementlist for element ProcessingHistory.");
            }
            StringBuilder sb = new StringBuilder();
            if (iTitleElement.SubElementList[0].SubElementType == TitleSubElementType.UserText)
            {
                if (iTitleElement.SubElementList[0].IsEnabled)
                {
                    // Only the element's separator is written, followed by a space, and only when
                    // UserText is enabled.
                    sb.AppendFormat("{0} ",iTitleElement.Separator);
                }
            }
            return sb.ToString();
        }
        private string ConstructProcessingHistory(ITitleElement iTitleElement)
        {
            if (iTitleElement.SubElementList == null || iTitleElement.SubElementList.Count != 1)
            {
                throw new ArgumentException("Invalid subelementlist for element ProcessingHistory.");
            }
            string process = string.Empty;
            string processAll = string.Empty;
            StringBuilder sb = new StringBuilder();
            if (iTitleElement.SubElementList[0].SubElementType == TitleSubElementType.ProcessingHistory)
            {
                if (iTitleElement.SubElementList[0].IsEnabled)
                {
                    this.XYProcessingHistory.GetHistorySummary(out process, out processAll);
                    if (process.Length > 0)
                    {
                        sb.AppendFormat("{0}", process);
                    }
                }
            }
            return sb.ToString();
        }

        private string ConstructTransition(ITitleElement iTitleElement, bool longTitle)
        {
            if (iTitleElement.SubElementList == null || iTitleElement.SubElementList.Count != 2)
            {
                throw new ArgumentException("Invalid subelementlist for element Transition.");
            }
            // Four masses for the long title and two for the short title.
            int numberDisplayed = 4; //default for long title mstitle
            if (!longTitle)
            {
                numberDisplayed = 2; // for Short title
            }

            MSChromDescription chromDesc = this.Description as MSChromDescription;
            IMSDetails details = chromDesc.MSDetails;

            ICoreList<ITitleSubElement> leSubElementList = iTitleElement.SubElementList;
            string msTransition = string.Empty;

            IList<MSScanType> listScanTypes = BaseUtilities.GetMSMSScanTypes(details.MSScanType);
            // A transition is shown only for MS2 data with exactly one MS/MS scan type; in every
            // other case an empty string is returned.
            if (details.MSStage == 2 && listScanTypes.Count == 1)
            {
                // Only a ParentIon sub-element that is present and disabled hides the charge; if
                // the list has no ParentIon, the charge is still shown.
                bool haveParent = true;
                for (int i = 0; i < leSubElementList.Count; i++)
                {
                    if (leSubElementList[i].SubElementType == TitleSubElementType.ParentIon)
                    {
                        if (leSubElementList[i].IsEnabled == false)
                        {
                            haveParent = false;
                        }
                    }
                }

                string msStar = Resources.StarIndicator;
                switch (details.MSScanType)
                {
                    case MSScanType.Sim:
                        {
                            if (chromDesc.ChromType == ChromType.NeutralGain)
                            {
                                /* Groups in the short title need to be  
                                wrapped in parentheses -- otherwise, we run into problems 
                                when we parse the short title into the plotless
                                title*/

                                // plotless title handling
                                /*
                                * neutral LOSS/Gain tran string is 
                                * precursor is fix in mz of interest range & neutral gain mass range has signal range
                                */
                                RangeCollection signalRanges = chromDesc.SignalRanges;
                                RangeCollection mzInterest = details.MZOfInterest;
                                // Precursor ion, neutral gain: the signal ranges are passed in the
                                // m/z-of-interest slot and the other way round. The first argument
                                // is true, so the subtracting format is used.
                                msTransition = Get_NeutralLossGain_Transition(true, msStar, numberDisplayed, signalRanges, mzInterest);
                            }
                            else
                            {
                                /* Groups in the short title need to be  
                                wrapped in parentheses -- otherwise, we run into problems 
                                when we parse the short title into the plotless
                                title*/
                                msTransition = Get_PIMRM_Transition(haveParent, msStar, numberDisplayed);

                            }
                        } break;
                    case MSScanType.Full:
                        {
                            msTransition = Get_PIMRM_Transition(haveParent, msStar, numberDisplayed);

                        } break;
                    case MSScanType.PrecursorIon:
                        {
                            msTransition = Get_PrecusorIon_Transition(msStar, numberDisplayed);

                        } break;
                    case MSScanType.ProductIon:
                        {
                            /* Groups in the short title need to be  
                               wrapped in parentheses -- otherwise, we run into problems 
                               when we parse the short title into the plotless
                               title*/

                            // plotless title handling
                            /*
                            * neutral LOSS/Gain tran string is 
                            * precursor is fix in mz of interest range & neutral gain mass range has signal range
                            */
                            RangeCollection mzInterest = details.MZOfInterest;
                            RangeCollection signalRanges = chromDesc.SignalRanges;
                            // Product ion: the collections go in their normal order. The first
                            // argument is true, so the loss format is used.
                            msTransition = Get_NeutralLossGain_Transition(true, msStar, numberDisplayed, mzInterest, signalRanges);
                        } break;
                    case MSScanType.NeutralLoss:
                        {

                            RangeCollection signalRanges = chromDesc.SignalRanges;
                            RangeCollection mzInterest = details.MZOfInterest;
                            // Neutral loss scan: the first argument is false, so the adding format
                            // is used.
                            msTransition = Get_NeutralLossGain_Transition(false, msStar, numberDisplayed, mzInterest, signalRanges);
                        } break;
                    default: break;
                }
            }
            return msTransition;
        }

        private string Get_NeutralLossGain_Transition(bool neutralLoss, string asterixSign, int numMassShown,
                                                            RangeCollection mzInterest, RangeCollection signalRanges)
        {
            StringBuilder sb = new StringBuilder();

            // If either collection is null, no transition text is built and an empty string is
            // returned.
            if ((mzInterest != null) && (signalRanges != null))
            {
                Double mzInterestValue = 0.0, signalRangeValue = 0.0;
                if (SingleIonValueInRangeCollection(signalRanges, out signalRangeValue)) // signal range has single value
                {
                    if (SingleIonValueInRangeCollection(mzInterest, out mzInterestValue)) // mzinterest has single value
                    {
                        Double actualValue = 0.0;
                        // now format neutral loss/gain
                        string actualFormatVal = string.Empty;
                        if (neutralLoss)
                        {
                            // For a neutral loss the reported mass is the signal value minus the
                            // m/z of interest. Signal 300.0 and m/z 18.0 give "(300.0 -[18.0] ->
                            // 282.0)".
                            actualValue = signalRangeValue - mzInterestValue;
                            // The computed mass is formatted with the signal ranges' precision, so
                            // it has as many digits as the signal value.
                            actualFormatVal = BaseUtilities.FormatDouble(actualValue, signalRanges.PrecisionType,
                                                     signalRanges.PrecisionDigits, false);
                            sb.AppendFormat("({0} -[{1}] -> {2})", signalRanges.ValueString(1, false),
                                            mzInterest.ValueString(1, false), actualFormatVal);

                        }
                        else
                        {
                            // For a neutral gain the values are added. Signal 300.0 and m/z 18.0
                            // give 318.0.
                            actualValue = signalRangeValue + mzInterestValue;
                            actualFormatVal = BaseUtilities.FormatDouble(actualValue, signalRanges.PrecisionType,
                                                     signalRanges.PrecisionDigits, false);
                            sb.AppendFormat("({0} +[{1}] -> {2})", signalRanges.ValueString(1, false),
                                            mzInterest.ValueString(1, false), actualFormatVal);
                        }
                    }
                    else // mzInterest has range>2
                    {
                        string mzInterestValueStr = string.Empty;
                        if (!mzInterest.IsEmpty())
                        {
                            mzInterestValueStr = mzInterest.ValueString(4, false);
                        }
                        else
                        {
                            mzInterestValueStr = asterixSign;
                        }
                        if (neutralLoss)
                        {
                            sb.AppendFormat("({0} -[{1}] -> {2})", signalRanges.ValueString(1, false), mzInterestValueStr, asterixSign);
                        }
                        else
                        {
                            sb.AppendFormat("({0} +[{1}] -> {2})", signalRanges.ValueString(1, false), mzInterestValueStr, asterixSign);
                        }
                    }
                }
                else // neutral gain signal range has range>2
                {
                    string mzInterestValueStr = string.Empty;
                    if (!mzInterest.IsEmpty())
                    {
                        mzInterestValueStr = mzInterest.ValueString(4, false);
                    }
                    else
                    {
                        mzInterestValueStr = asterixSign;
                    }

                    string signalRangeValStr = string.Empty;
                    if (!signalRanges.IsEmpty())
                    {
                        signalRangeValStr = signalRanges.ValueString(numMassShown, false);
                    }
                    else
                    {
                        signalRangeValStr = asterixSign;
                    }

                    if (neutralLoss)
                    {
                        sb.AppendFormat("({0} -[{1}] -> {2})", signalRangeValStr, mzInterestValueStr, asterixSign);
                    }
                    else
                    {
                        // In the gain branch the m/z of interest goes after the arrow and the
                        // asterisk goes inside the brackets, the other way round from the loss
                        // branch.
                        sb.AppendFormat("({0} +[{1}] -> {2})", signalRangeValStr, asterixSign, mzInterestValueStr);
                    }


                }

            }
            return sb.ToString();
        }

        private string Get_PrecusorIon_Transition(string asterixSign, int numMassShown)
        {
            MSChromDescription chromDesc = this.Description as MSChromDescription;
            IMSDetails details = chromDesc.MSDetails;
            StringBuilder sb = new StringBuilder();

            // first, parse the mass range of interest fields

            RangeCollection mzInterest = details.MZOfInterest;

            // now, parse the signal range property
            RangeCollection signalRanges = chromDesc.SignalRanges;
            if (signalRanges != null)
            {
                /* Groups in the short title need to be  
                       wrapped in parentheses -- otherwise, we run into problems 
                       when we parse the short title into the plotless
                       title*/

                if (chromDesc.ChromType == ChromType.PrecursorIon)//CornerCase
                {
                    sb.AppendFormat("({0} -> ", asterixSign);
                }
                else
                {
                    if (!signalRanges.IsEmpty())
                    {
                        sb.AppendFormat("({0} -> ", signalRanges.ValueString(numMassShown, false ));
                    }
                    else
                    {
                        sb.AppendFormat("({0} -> ", asterixSign);
                    }
                }
            }
            // If the m/z of interest is null, the closing part is left off, so the text ends with
            // "-> ".
            if (mzInterest != null)
            {
                if (!mzInterest.IsEmpty())
                {
                    sb.AppendFormat("{0})", mzInterest.ValueString(numMassShown, false ));
                }
                else
                {
                    sb.AppendFormat("{0})", asterixSign);
                }
            }
            return sb.ToString();
        }


        private string Get_PIMRM_Transition(bool ShowCharge, string asterixSign, int numMassShown)
        {
            MSChromDescription chromDesc = this.Description as MSChromDescription;
            IMSDetails details = chromDesc.MSDetails;
            StringBuilder sb = new StringBuilder();

            // first, parse the mass range of interest fields

            RangeCollection mzInterest = details.MZOfInterest;
            int masErr = 0;
            int charge = this.Description.MSDetails.ChargeState;

            if (mzInterest != null)
            {
                if (mzInterest.Count == 1)
                {
                    IRange rangeInst = mzInterest[0];
                    // With one precursor given as a single value, the range's own value string is
                    // used; with several or a real range, the collection is shown with the mass
                    // limit.
                    if (SinglePrecursorIonForMRMOrProductIon()) // we have only precursor ion.
                    {
                        if (ShowCharge)
                        {
                            // The charge is shown only when it is not zero, for example
                            // "(500.3[z=2] -> ".
                            if (charge != 0)
                            {
                                sb.AppendFormat("({0}[z={1}] -> ", rangeInst.ValueString(false, out masErr), charge.ToString(CultureInfo.CurrentUICulture));
                            }
                            else
                            {
                                sb.AppendFormat("({0} -> ", rangeInst.ValueString(false, out masErr));
                            }
                        }
                        else
                        {
                            sb.AppendFormat("({0} -> ", rangeInst.ValueString(false, out masErr));
                        }

                    }
                    else
                    {
                        sb.AppendFormat("({0} -> ", mzInterest.ValueString(numMassShown, false));
                    }
                }
                else if (!mzInterest.IsEmpty())
                {
                    sb.AppendFormat("({0} -> ", mzInterest.ValueString(numMassShown, false));
                }
                else
                {
                    sb.AppendFormat("({0} -> ", asterixSign);
                }

                if (chromDesc.ChromType == ChromType.PrecursorIon) //CornerCase
                {
                    sb.AppendFormat("{0})", asterixSign);
                }
                else
                {
                    // SignalRanges is used without a null check here, unlike in the precursor-ion
                    // method.
                    if (!chromDesc.SignalRanges.IsEmpty())
                    {
                        sb.AppendFormat("{0})", chromDesc.SignalRanges.ValueString(numMassShown, false ) );
                    }
                    else
                    {
                        sb.AppendFormat("{0})", asterixSign);
                    }
                }
            }
            return sb.ToString();
        }

        private string ConstructFragmentation(ITitleElement iTitleElement)
        {
            if (iTitleElement.SubElementList == null || iTitleElement.SubElementList.Count != 2)
            {
                throw new ArgumentException("Invalid subelementlist for element Fragmentation.");
            }

            MSChromDescription chromDesc = this.Description as MSChromDescription;
            IMSDetails details = chromDesc.MSDetails;

            StringBuilder sb = new StringBuilder();
            ICoreList<ITitleSubElement> chlist = iTitleElement.SubElementList;
            bool needToUpdate = false;
            for (int i = 0; i < chlist.Count; i++)
            {
                if (chlist[i].SubElementType == TitleSubElementType.FragmentatorMode)
                {
                    if (chlist[i].IsEnabled && details.FragmentationMode != FragmentationMode.Undefined)
                    {
                        sb.AppendFormat("{0}", BaseUtilities.GetEnumString(details.FragmentationMode, true));
                    }
                }
                else if (chlist[i].SubElementType == TitleSubElementType.CollisionEnergy)
                {
                    if (chlist[i].IsEnabled)
                    {

                        // A dynamic collision energy is shown as "@**"; a fixed energy is shown
                        // only when it is positive, for example "@20.0".
                        if (details.CollisionEnergyIsDynamic)
                        {
                            sb.Append("@**");
                            needToUpdate = true;
                        }
                        else
                        {
                            double collisionEnergy = details.CollisionEnergy ;

                            if (collisionEnergy > 0)
                            {
                                sb.AppendFormat("@{0:F1}", collisionEnergy ) ;
                                needToUpdate = true;
                            }
                        }
                    }
                }
                else
                {
                    throw new ArgumentException("Invalid Subelement for element ChromExtraction.");
                }
            }

            // The fragmentation text is returned only when a collision energy was written, so the
            // mode alone gives an empty string.
            if (needToUpdate)
            {
                return sb.ToString();
            }
            return string.Empty;
        }

        private string ConstructFragmentorVoltage(ITitleElement iTitleElement)
        {
            if (iTitleElement.SubElementList == null || iTitleElement.SubElementList.Count != 1)
            {
                throw new ArgumentException("Invalid subelementlist for element FragmentatorVoltage.");
            }

            MSChromDescription chromDesc = this.Description as MSChromDescription;
            IMSDetails details = chromDesc.MSDetails;

            StringBuilder sb = new StringBuilder();
            ICoreList<ITitleSubElement> chlist = iTitleElement.SubElementList;
            if (chlist[0].SubElementType == TitleSubElementType.FragmentorVoltage)
            {
                if (chlist[0].IsEnabled)
                {
                    // A dynamic fragmentor voltage is shown as "Frag=**"; a fixed one only when
                    // positive, for example "Frag=135.0V".
                    if (details.FragmentorIsDynamic)
                    {
                        sb.Append("Frag=**");
                    }
                    else
                    {
                        double fragmentorVoltage = details.FragmentorVoltage ; 

                        if (fragmentorVoltage > 0)
                        {
                            sb.AppendFormat("Frag={0:F1}V", details.FragmentorVoltage ) ;
                        }
                    }
                }
            }

            return sb.ToString();
        }

        private string ConstructScanTypes(ITitleElement iTitleElement)
        {
            if (iTitleElement.SubElementList == null || iTitleElement.SubElementList.Count != 1)
            {
                throw new ArgumentException("Invalid subelementlist for element ScanTypes.");
            }
            MSChromDescription chromDesc = this.Description as MSChromDescription;
            IMSDetails details = chromDesc.MSDetails;

            StringBuilder sb = new StringBuilder();
            bool allScanTypes;
            List<MSScanType> msTypes, msmsTypes;
            BaseUtilities.GetScanTypes(details.MSScanType, out allScanTypes, out msTypes, out msmsTypes);

            if (allScanTypes)
            {
                sb.AppendFormat("{0}({1})", Resources.MSSign, Resources.allSign);
            }
            else
            {
                if (msTypes != null && msmsTypes != null)
                {
                    // MS and MS/MS types together count as all scan types, the same as the all
                    // flag.
                    if (msTypes.Count != 0 && msmsTypes.Count != 0)
                    {
                        sb.AppendFormat("{0}({1})", Resources.MSSign, Resources.allSign);
                    }
                    else if (msTypes.Count > 1 && msmsTypes.Count == 0)
                    {
                        sb.AppendFormat("{0}(1)", Resources.MSSign);
                    }
                    else if (msTypes.Count == 0 && msmsTypes.Count > 1)
                    {
                        sb.AppendFormat("{0}(2)", Resources.MSSign);
                    }
                    else
                    {
                        // A non-primary Full scan gets a leading "t" before its short name.
                        if (details.MSScanType == MSScanType.Full && !details.IsPrimary)
                        {
                            sb.Append('t');
                        }
                        sb.AppendFormat("{0}", BaseUtilities.GetEnumString(details.MSScanType, DataValueType.String,
                            StringType.ShortDescription, StringCasing.FirstLetterCapital, true));
                    }
                }
            }
            return sb.ToString();
        }

        private string ConstructChromExtraction(ITitleElement iTitleElement, bool longTitle)
        {
            if (iTitleElement.SubElementList == null || iTitleElement.SubElementList.Count != 2)
            {
                throw new ArgumentException("Invalid subelementlist for element ChromExtraction.");
            }

            // The long title lists up to 4 ranges and the short title up to 2; the same limits are
            // used for transitions.
            int numberDisplayed = 4; //default for long title massange
            if (!longTitle)
            {
                numberDisplayed = 2; // for Short title
            }

            MSChromDescription chromDesc = this.Description as MSChromDescription;
            IMSDetails details = chromDesc.MSDetails;
            ICoreList<ITitleSubElement> celist = iTitleElement.SubElementList;

            StringBuilder sb = new StringBuilder();
            string chromText = string.Empty;

            bool swapTransition = true; // when MRM, SelectIon and only one precursor given then swap precursor and transtion
            IList<MSScanType> listScanTypes = BaseUtilities.GetMSMSScanTypes(details.MSScanType);
            if (listScanTypes.Count == 1 && details.MSStage == 2 &&
                chromDesc.ChromType == ChromType.IonMonitoring && listScanTypes[0] == MSScanType.Full &&
                SinglePrecursorIonForMRMOrProductIon())
            {
                swapTransition = false;
            }

            for (int i = 0; i < celist.Count; i++)
            {
                if (celist[i].SubElementType == TitleSubElementType.ChromType)
                {
                    if (swapTransition)
                    {
                        //Handle exception for Ipimrm, Pimrm and EIC: display chromtype. 

                        if (chromDesc.ChromType == ChromType.IonMonitoring)
                        {
                            chromText = BaseUtilities.GetEnumString(ChromType.SelectedIonMonitoring, DataValueType.String,
                                                                            StringType.ShortDescription,
                                                                                StringCasing.FirstLetterCapital, true);
                        }
                        else
                        {
                            chromText = BaseUtilities.GetEnumString(chromDesc.ChromType, DataValueType.String,
                                                                            StringType.ShortDescription,
                                                                                StringCasing.FirstLetterCapital, true);
                            if (chromDesc.ChromSubType == ChromSubType.CustomerSpecified1 ||
                                chromDesc.ChromSubType == ChromSubType.CustomerSpecified2)
                            {
                                chromText += "-Frag";
                            }
                        }
                        if (chromText != string.Empty)
                        {
                            sb.Append(chromText);
                        }

                        if (!chromDesc.ScanSegmentNumber.IsEmpty())
                        {
                            double segmentNumber;
                            // The segment number is appended only when the range stands for one
                            // value, such as min equal to max or a centred range.
                            if (GetScanSegNumberFromRange(chromDesc.ScanSegmentNumber, out segmentNumber))
                            {
                                sb.AppendFormat(":{0} ", segmentNumber.ToString(CultureInfo.CurrentUICulture));
                            }
                        }

                    }
                }

                else if (celist[i].SubElementType == TitleSubElementType.ScanMode)
                {
                    if (BaseUtilities.IsScanTypeMS(details.MSScanType))
                    {
                        if (chromDesc.ChromType != ChromType.PrecursorIon &&
                            chromDesc.ChromType != ChromType.SumOfSelectedSignal &&
                            (chromDesc.ChromType != ChromType.TIC || chromDesc.CpdMiningAlgorithm == CpdMiningAlgorithm.VarPeakSpotting)) // HSD 16636 & 16640
                        {
                            // Works on a clone because the SIM branch clears and rebuilds the
                            // collection just for display.
                            RangeCollection elerange = chromDesc.SignalRanges.Clone();
                            if (chromDesc.ChromType == ChromType.SIM && elerange.Count > 1)
                            {
                                // case1 : case to handle multiple extraction
                                // So we need to display first range & last range as a single range 
                                // taking band width of first range & escaping middle ranges we can display
                                // where as we are displaying no of ranges displayed like [-2,3]
                                // when user selects insrument3 all ion chomatogram for mutiple ranges
                                // start from 0 to 10000.

                                int numSegs = elerange.Count - 1; //For displaying no of ranges used in short title 
                                IRange firstRange = elerange[0];
                                IRange lastRange = elerange[elerange.Count - 1];
                                // Treats a SIM extraction from 0 to 10000 as the full mass range,
                                // so the ranges are cleared and the title shows "all" instead of
                                // numbers.
                                if (firstRange.Start == 0.0 && lastRange.End == 10000.0)
                                {
                                    elerange.Clear();//'all' is desired. 
                                }
                                else
                                {
                                    // we need to display single range from start of first range and increment  end of last range
                                    // For displaying we need to create helperRange with signalrange parameters and min=first range start
                                    // and max =last range end
                                    MinMaxRange helperRange = new MinMaxRange();
                                    IUnitsAndPrecision uniFirstRange = firstRange;
                                    IUnitsAndPrecision uniHelperRange = helperRange;
                                    // Copies units and precision from the first range, so the
                                    // combined range is formatted like the original ranges.
                                    uniHelperRange.CopyFrom(uniFirstRange);
                                    helperRange.Min = firstRange.Start;
                                    helperRange.Max = lastRange.End;
                                    // Only the local clone is cleared and refilled; the
                                    // description's SignalRanges stay as they were.
                                    elerange.Clear(); // Remove all ranges
                                    elerange.Add(helperRange); // after removing all add helper range for displaying parenthesisstring
                                }

                                string rangeStr = elerange.ValueString(numberDisplayed, false);
                                if (rangeStr.Length > 0)
                                {
                                    sb.AppendFormat("({0} [-{1}])", rangeStr, numSegs.ToString(CultureInfo.CurrentUICulture));
                                }
                                else
                                {
                                    sb.AppendFormat("(all [-{0}])", numSegs.ToString(CultureInfo.CurrentUICulture));
                                }

                                // Returns early, so with several SIM ranges a ChromType text
                                // already added on this pass is kept but any later sub-element is
                                // skipped.
                                return sb.ToString();
                            }
                            else
                            {
                                //changes for IM data
                                if (chromDesc.DriftTimeRange != null && !(chromDesc.DriftTimeRange.IsEmpty()))
                                {
                                    Int32 dtms;

                                    // In spite of its name, dt_rangestr holds the m/z signal
                                    // ranges with units, and ms_rangestr holds the drift-time
                                    // range.
                                    string dt_rangestr = elerange.ValueString(numberDisplayed, true);//HSD 9398 - include units on driftscan for short titles
                                    string ms_rangestr = chromDesc.DriftTimeRange.ValueString(false, out dtms);
                                    // An empty or blank m/z text is shown as "all m/z" so the
                                    // drift-time part is not left without a mass part.
                                    if (String.IsNullOrWhiteSpace(dt_rangestr))
                                    {
                                        sb.AppendFormat("(all m/z) (dt: {0} ms)", ms_rangestr);
                                    }
                                    else
                                    {
                                        sb.AppendFormat("({0}) (dt: {1} ms)", dt_rangestr, ms_rangestr);
                                    }
                                }
                                else
                                {
                                    string rangeStr = elerange.ValueString(numberDisplayed, false);
                                    if ((rangeStr != null) && (rangeStr.Length > 0))
                                    {
                                        sb.AppendFormat("({0})", rangeStr);
                                    }
                                }
                            }

                        }
                    }
                }
                else
                {
                    throw new ArgumentException("Invalid Subelement for element ChromExtraction.");
                }
            }

            return sb.ToString();
        }

        private bool GetScanSegNumberFromRange(IRange scanSegmentRange, out double segmentNumber)
        {
            segmentNumber = 0.0;

            bool retVal = true;
            if (scanSegmentRange == null || scanSegmentRange.IsEmpty())
            {
                return false;
            }
            // A min/max range gives a segment number only when min and max are equal; a real span
            // returns false.
            if (scanSegmentRange is IMinMaxRange)
            {
                if (scanSegmentRange.Start == scanSegmentRange.End)
                {
                    segmentNumber = scanSegmentRange.Start;
                }
                else
                {
                    retVal = false;
                }
            }
            else if (scanSegmentRange is ICenterWidthRange)
            {
                ICenterWidthRange cwRange = scanSegmentRange as ICenterWidthRange;
                segmentNumber = cwRange.Center;
            }
            else if (scanSegmentRange is ICenterWidthPctRange)
            {
                ICenterWidthPctRange cwPctRange = scanSegmentRange as ICenterWidthPctRange;
                segmentNumber = cwPctRange.Center;
            }
            else if (scanSegmentRange is ICenterWidthPpmRange)
            {
                ICenterWidthPpmRange cwPpmRange = scanSegmentRange as ICenterWidthPpmRange;
                segmentNumber = cwPpmRange.Center;
            }
            else if (scanSegmentRange is IAsymmetricRange)
            {
                IAsymmetricRange asymRange = scanSegmentRange as IAsymmetricRange;
                // An asymmetric range with different ends still returns true, with a segment
                // number of 0.
                if (asymRange.Start == asymRange.End)
                {
                    segmentNumber = asymRange.Start;
                }
            }
            else
            {
                retVal = false;
            }

            return retVal;
        }

        private string ConstructIonization(ITitleElement iTitleElement)
        {
            if (iTitleElement.SubElementList == null || iTitleElement.SubElementList.Count != 2)
            {
                throw new ArgumentException("Invalid subelementlist for element Ionization.");
            }
            IMSDetails details = Description.MSDetails;
            StringBuilder sb = new StringBuilder();
            ICoreList<ITitleSubElement> ilist = iTitleElement.SubElementList;
            for (int i = 0; i < ilist.Count; i++)
            {
                if (ilist[i].SubElementType == TitleSubElementType.IonPolarity)
                {
                    if (details.IonPolarity == IonPolarity.Positive)
                    {
                        sb.AppendFormat("{0}", Resources.PlusSign);
                    }
                    else if (details.IonPolarity == IonPolarity.Negative)
                    {
                        sb.AppendFormat("{0}", Resources.MinusSign);
                    }
                    else if (details.IonPolarity == IonPolarity.Mixed)
                    {
                        sb.AppendFormat("{0}", Resources.MixedSign);
                    }
                }
                else if (ilist[i].SubElementType == TitleSubElementType.IonizationMode)
                {
                    if (ilist[i].IsEnabled && details.IonizationMode != IonizationMode.Undefined)
                    {
                        // The mode is mapped to a supported one before formatting. If there is no
                        // enum string for it, the plain enum name is kept.
                        IonizationMode iminum = MsUtilities.GetSupportedIonizationMode(details.IonizationMode);
                        string enumstr = iminum.ToString();
                        try
                        {
                            enumstr = BaseUtilities.GetEnumString(iminum, true);
                        }
                        catch
                        {
                        }
                        sb.AppendFormat("{0}", enumstr);
                    }
                }
                else
                {
                    throw new ArgumentException("Invalid Subelement for element Ionization.");
                }
            }

            return sb.ToString();
        }


        private string ConstructDeviceName(ITitleElement iTitleElement)
        {
            ICoreList<ITitleSubElement> dlist = iTitleElement.SubElementList;
            if (dlist == null || dlist.Count != 1)
            {
                throw new ArgumentException("Invalid subelementlist for element DeviceName.");
            }
            StringBuilder sb = new StringBuilder();
            if (dlist[0].SubElementType == TitleSubElementType.DeviceName)
            {
                if (dlist[0].IsEnabled)
                {

                    IAcqDataSource source = this.Description.DataSource as IAcqDataSource;
                    sb.AppendFormat("{0}", source.DeviceName);
                }
            }
            else
            {
                throw new ArgumentException("Inavlis Subelement for element DeviceName.");
            }
            return sb.ToString();
        }

        private string ConstructCompoundInfo(ITitleElement tElement)
        {
            if (tElement.SubElementList == null || tElement.SubElementList.Count != 1)
            {
                throw new ArgumentException("Invalid subelementlist for element CompoundInfo.");
            }
            StringBuilder sb = new StringBuilder();
            if (tElement.SubElementList[0].SubElementType == TitleSubElementType.Compound)
            {
                // A compound label wins over compound numbers. Numbers are written as "<Compound>
                // 3,<Compound> 7" for the resource word.
                if (Compoundlabel != string.Empty)
                {
                    sb.Append(Compoundlabel);
                }
                else
                {
                    MSChromDescription chromDesc = this.Description as MSChromDescription;
                    ICoreList<int> cpdNums = chromDesc.CompoundNumbers;
                    if (cpdNums.Count > 0)
                    {
                        string buffer = Resources.Compound;
                        sb.AppendFormat("{0} {1}", buffer, cpdNums[0].ToString(CultureInfo.CurrentUICulture));
                        for (int cpdNumsPos = 1; cpdNumsPos < cpdNums.Count; cpdNumsPos++)
                        {
                            sb.AppendFormat(",{0} {1}", buffer, cpdNums[cpdNumsPos].ToString(CultureInfo.CurrentUICulture));
                        }
                    }
                }
            }
            else
            {
                throw new ArgumentException("Inavlis Subelement for element CompoundInfo.");
            }
            return sb.ToString();
        }

        #region IXYData interface members implementation

        IXYLimits IXYData.Limits
        {
            get
            {
                return this.BaseLimits;
            }
        }

        // set the put the storage object for this chromatogram -- IXYData
        // note, in many cases this must be handled specially since there is a grid store object
        // that would normally be used for Time-Based Data
        IXYStore IXYData.XYStore
        {
            get
            {
                return BaseXYStore;
            }

            set
            {
                // The store is swapped under the shared lock. Only FXArrayStore is accepted, since
                // Initialize and the rest of the class work with that store.
                lock (m_myLock)
                {
                    FXArrayStore flxStore = value as FXArrayStore;

                    if (flxStore == null)
                    {
                        throw new ArgumentException(Resources.Invalid_XYStorage_Type);
                    }

                    BaseXYStore = flxStore;
                }
            }
        }
        #endregion //IXYData interface members implementation

        #region IChromatogram interface members implementation

        /// <summary>
        /// <see cref="IChromatogram.Description"/>
        /// </summary>
        IChromDescription IChromatogram.Description
        {
            get
            {
                return ((IFXData)this).Description as IChromDescription;
            }
        }

        #endregion//IChromatogram interface members implementation

        #region ISpectralChromatogram Members

        ISpectralChromDescription ISpectralChromatogram.Description
        {
            get
            {
                return ((IFXData)this).Description as ISpectralChromDescription;
            }
        }

        #endregion

        #region IMSChromatogram Members
        /// <summary>
        /// <see cref="IMSChromatogram.Description"/>
        /// </summary>
        public IMSChromDescription Description
        {
            get
            {
                return ((IFXData)this).Description as IMSChromDescription;
            }
        }

        /// <summary>
        ///see <cref="MSChromatogram.TimeSegments"/>
        /// </summary>
        public RangeCollection TimeSegments
        {
            get
            {
                if (m_timeSegments != null)
                {
                    // The time segments are cloned both when read and when set, so callers never
                    // share the stored collection.
                    return m_timeSegments.Clone();
                }
                return null;
            }

            set
            {
                if (value != null)
                {
                    m_timeSegments = value.Clone();
                }
                else
                {
                    m_timeSegments = null;
                }
            }
        }

        /// <summary>
        /// < see cref="IMSChromatogram.GetBasePeakMass"/>
        /// </summary>
        /// <param name="indexPoint">index to Y data to be interprted </param>
        /// <returns>Double m/z value of the peak if found else -1</returns>
        public double GetBasePeakMass(int indexPoint)
        {
            double m_measuredTime = 0.0;
            double m_peakMass = 0.0;
            double m_indexMass = 0.0;

            IFXStore dataStore = this.XYStore;
            IAcqMetaData aqmDatas = this.AcquisitionMetaData;
            if (dataStore != null)
            {
                m_measuredTime = dataStore.GetX(indexPoint);
                // convert to the native unit system 
                if (aqmDatas != null)
                {
                    // The X value at the index is turned into minutes, and the base peak is looked
                    // up at that retention time.
                    m_indexMass = aqmDatas.Interpolate(dataStore.DataUnits.XUnit, DataUnit.Minutes, m_measuredTime);
                    m_peakMass = aqmDatas.FindBPM(DataUnit.Minutes, m_indexMass);
                }
            }
            else
            {
                throw new ArgumentNullException("FXArrayStore is null. No Base Peak Mass.");
            }
            return m_peakMass;
        }

        #endregion

        #region ICloneable Members

        protected override XYDataBase VMakeClone()
        {
            // Uses the public copy constructor, so a clone is always a plain copy and never a
            // read-only wrapper.
            return new MSChromatogram(this);
        }

        ISpectralChromatogram ISpectralChromatogram.Clone()
        {
            return VMakeClone() as ISpectralChromatogram;
        }

        IChromatogram IChromatogram.Clone()
        {
            return VMakeClone() as IChromatogram;
        }

        public IMSChromatogram Clone()
        {
            return VMakeClone() as IMSChromatogram;
        }
        #endregion
    }
}
