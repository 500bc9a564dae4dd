using System;
using System.IO;
using System.Xml;
using System.Text;
using System.Data;
using System.Linq;
using System.Globalization;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;



namespace Agilent.MassSpectrometry.DataAnalysis
{
    ///<summary>
    /// Represents the results of instrument analysis as a graph of points.
    ///  Attributes: Instrument Channel, Description, Processing History.
    ///  NOTE: 
    ///  1) The X and Y limits are automatically updated when data points are added / subtracted.
    ///  2) Client MUST call BeginPerformanceOptimization() / EndPerformanceOptimization() 
    ///     when modifying the data. EndPerfOptimization will trigger X & Y limits calculations.
    ///  3) It is the Client's responsibility to update the X & Y limits correctly.
    ///</summary>
    ///
    [Serializable]
    public abstract class FXDataBase : XYDataBase, IDelayTimeContainer, IResultChangeNotify
    {
        #region public static methods

        /// <summary>
        /// This method will modify the description of the data, appending the given algorithm 
        /// information to the end of the ProcessingHistory record.
        /// </summary>
        /// <param name="fxData">MassSpectrum, TotalIonChromatogram or BasePeakChromatogram.</param>
        /// <param name="description">Description which will be modified.</param>
        /// <param name="algorithmName">Name of the algorithm used to modify the data.</param>
        /// <param name="algorithmVariationName">Variation of the algorithm.</param>
        /// <param name="algorithmVersion">Version of the algorithm.</param>
        /// <param name="algorithmAuthor">Author of the algorithm.</param>
        public static void UpdateFxDataDescription(IFXData fxData, IDescription description, string algorithmName,
            string algorithmVariationName, string algorithmVersion, string algorithmAuthor)
        {
            List<IFXData> fxDataList = new List<IFXData>();
            fxDataList.Add(fxData);
            List<IParameterSet> parameterSets = new List<IParameterSet>();
            IAlgorithmInfo algoInfo = new AlgorithmInfo(algorithmName, algorithmVariationName, algorithmVersion, algorithmAuthor, parameterSets);
            Agilent.MassSpectrometry.DataAnalysis.XYProcessingHistory.CreateAndFillProcessingHistory(algoInfo, description, fxDataList, fxData);
            // The new history record is marked as information only.
            fxData.XYProcessingHistory.InfoOnly = true;
        }

        /// <summary>
        /// Changes UnitsConverter delay to passed in delay, if a IUnitsConverterDelay interface 
        /// is available.
        /// </summary>
        /// <param name="converter">The units converter to adjust.</param>
        /// <param name="newDelay">The new delay time value.</param>
        /// <returns></returns>
        public static double UnitConverterDelayChange(ref IUnitsConverter converter, double newDelay)
        {
            double oldDelay = 0.0;
            IUnitsConverterDelayed delayedConverter = converter as IUnitsConverterDelayed;
            if (delayedConverter == null)
            {
                // When the converter itself has no delay, the acquisition metadata of the data or
                // compound is used instead, and the ref argument is replaced by it.
                if ((converter is IFXData) && ((IXYData)(IFXData)converter).AcquisitionMetaData is IUnitsConverterDelayed)
                {
                    converter = ((IXYData)(IFXData)converter).AcquisitionMetaData;
                    delayedConverter = converter as IUnitsConverterDelayed;
                }
                else if ((converter is Compound) && ((Compound)converter).AcquisitionMetaData is IUnitsConverterDelayed)
                {
                    converter = ((Compound)converter).AcquisitionMetaData;
                    delayedConverter = converter as IUnitsConverterDelayed;
                }
            }
            if (delayedConverter != null)
            {
                oldDelay = delayedConverter.CurrentDelayTime;
                delayedConverter.CurrentDelayTime = newDelay;
            }
            // Returns 0 when no delayed converter is found, and the caller later restores that
            // value only if the converter is delayed.
            return oldDelay;
        }

        /// <summary>
        /// Restores delay to passed in value, if IUnitsConverterDelay interface is available.
        /// </summary>
        /// <param name="converter"></param>
        /// <param name="oldDelay"></param>
        public static void UnitConverterDelayRestore(IUnitsConverter converter, double oldDelay)
        {
            // Only acts on an IUnitsConverterDelayed; any other converter keeps its state.
            if (converter is IUnitsConverterDelayed)
            {
                ((IUnitsConverterDelayed)converter).CurrentDelayTime = oldDelay;
            }
        }

        /// <summary>
        /// Runs before fields are filled, so a deserialized object starts out not manufactured and
        /// flagged for a one-time description update.
        /// </summary>
        [OnDeserializing]
        private void OnDeserializing(StreamingContext context)
        {
            // This indicates it is a de-serialized object.
            m_manufactured = false;

            //used by References that are deserialized to see if actuall analysis result has been changed
            m_mustUpdateDescription = true;
        }

        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
        }

        /// <summary>
        /// Used by SetPeakList for Conversion purposes  only
        /// </summary>
        private void UpdateDescriptionAfterDeserialization()
        {
            if (m_mustUpdateDescription &&
                m_xyProcessingHistory != null &&
                m_xyProcessingHistory.Description != null)
            {
                IDescription description = m_xyProcessingHistory.Description;

                // Only spectra and MS chromatograms get an inferred algorithm id; other kinds just
                // have the flag cleared.
                if (this is IMassSpectrum || this is IMSChromatogram)
                {
                    CpdMiningAlgorithm algoId = description.CpdMiningAlgorithm;

                    //Update only if undefined algorithm but m_manufactured = true => stored before this feature was introduced
                    if (algoId == CpdMiningAlgorithm.Undefined && m_manufactured)
                    {
                        IPeakList peakListResult = PeakList;

                        // A deconvoluted MS peak list implies the BBCTN compound algorithm; any
                        // other peak list, or none, is treated as manual integration.
                        if (peakListResult is MsPeakList<DeconvolutedMsPeak>)
                        {
                            algoId = CpdMiningAlgorithm.CpdByBBCTN;
                        }
                        else
                        {
                            algoId = CpdMiningAlgorithm.ManualIntegration;
                        }

                        //must be a cpd data generated feature so update algoid and clone description
                        if (algoId != CpdMiningAlgorithm.Undefined)
                        {
                            // The stored description is cloned rather than edited, and the new
                            // history record is built through UpdateFxDataDescription.
                            IDescription clonedDescription = description.Clone();
                            clonedDescription.CpdMiningAlgorithm = algoId;

                            IFXData dataObject = this as IFXData;

                            UpdateFxDataDescription(dataObject, clonedDescription, "UpdateDescription",
                                        "FxData", m_dtAlgorithmVersion, m_dtAlgorithmAuthor);
                        }
                    }
                }
                // Cleared whether or not an update was made, so the check runs at most once per
                // deserialized object.
                m_mustUpdateDescription = false;
            }
        }
        #endregion

        #region private fields
        private IResultList m_resultList;
        private double m_samplingPeriod;
        private IXYProcessingHistory m_xyProcessingHistory;
        private double m_delayTime;
        private bool m_manufactured;

        // Used to manage the version of the object that is being created
        private readonly int m_version = 2;
        // Information required to make any assessments about 
        // whether the peak list is normalized
        private INormalizationInfo m_normalizationInfo = new NormalizationInfo();

        private const string m_dtAlgorithmName = "AdjustDelayTime";
        private const string m_dtAlgorithmVariationName = "AdjustDelayTime";
        private const string m_dtAlgorithmVersion = "1.0.0.0";
        /// <summary>
        /// These values identify the delay-adjust step in the processing history and are reused by
        /// the post-deserialization description update.
        /// </summary>
        private const string m_dtAlgorithmAuthor = "Agilent Technologies, Inc.";
        /// <summary>
        /// Not serialized: the flag is rebuilt by OnDeserializing, so it never survives a round
        /// trip as false.
        /// </summary>
        [NonSerialized]
        private bool m_mustUpdateDescription;
        #endregion

        #region Constructor(s)
        protected FXDataBase() { Initialize(); }

        protected FXDataBase(FXDataBase source, bool asReadOnlyWrapper)
            : base(source, asReadOnlyWrapper)
        {
            // Throws before CopyFrom, although CopyFrom also tolerates null.
            if (source == null) { throw new ArgumentNullException("The source object for the copy constructor is null."); }
            CopyFrom(source);
            // A copy starts out as changed so it is saved and made consistent on its own.
            MarkAsChanged();
        }
        #endregion

        #region private methods

        private void Initialize()
        {
            // The result list is created with back-reference sync turned on and is then told to
            // report result changes to this object.
            bool syncBackreferenceContext = true;
            m_resultList = new ResultList(syncBackreferenceContext);
            m_samplingPeriod = 0;
            m_xyProcessingHistory = null;
            m_delayTime = 0.0;
            m_manufactured = false;
            m_normalizationInfo = new NormalizationInfo();
            m_mustUpdateDescription = false;

            RegisterForResultChanges();
        }

        private void CopyFrom(FXDataBase source)
        {
            if (source != null)
            {
                m_samplingPeriod = source.m_samplingPeriod;
                // The processing history is shared with the source, not cloned, while
                // normalisation info and results are cloned.
                m_xyProcessingHistory = source.XYProcessingHistory;
                if (source.m_normalizationInfo != null)
                {
                    m_normalizationInfo = source.m_normalizationInfo.Clone();
                }
                m_delayTime = source.m_delayTime;
                // A copy is never treated as manufactured, whatever the source was.
                m_manufactured = false;  // Always false after copying...
                m_mustUpdateDescription = source.m_mustUpdateDescription;

                // A fresh list is registered before results are added, so added clones report to
                // this object rather than the source.
                m_resultList = new ResultList(true);
                RegisterForResultChanges();
                if (source.m_resultList != null)
                {
                    for (int i = 0; i < source.m_resultList.Count; i++)
                    {
                        IResult res = source.m_resultList[i];
                        ICloneable cloneable = res as ICloneable;
                        // Results that do not implement ICloneable are not copied and are absent
                        // from the new object.
                        if (cloneable != null)
                        {
                            m_resultList.Add(cloneable.Clone() as IResult);
                        }
                    }
                }
            }
        }

        private static double GetPkMaxHeight(IPeakList pkList, IRange xRange, bool useRange)
        {
            double maxPeakHeight = 0;
            if (pkList == null || pkList.Count == 0)
            {
                return maxPeakHeight;
            }

            int index = -1;
            // Combined attribute used to find the peak of maximum height by its center X.
            ResultAttribute peakAttribute = ResultAttribute.YPeakHeight | ResultAttribute.CenterX;
            if (useRange)
            {
                index = pkList.PeakWithMaxAttribute(peakAttribute, xRange);
            }
            // Falls back to the whole list when range use is off or no peak lies inside the range.
            if (index < 0)
            {
                index = pkList.PeakWithMaxAttribute(peakAttribute, null);
            }
            // Assumes the whole-list search returns a valid index once the list is non-empty.
            maxPeakHeight = pkList[index].Height;
            return maxPeakHeight;
        }

        /// <summary>
        /// Gets the minimum Y value used as YOffSet
        /// This method does not retrieve any value. Rather it computes and return the correct YOffSet
        /// value based on the given parameters.
        /// </summary>
        /// <param name="fxDataBase"></param>
        /// <param name="xRange"></param>
        /// <returns></returns>
        public static double FindPkMinYOffSet(FXDataBase fxDataBase, IRange xRange)
        {
            double minYOffSet = 0.0;
            bool useRange = true;
            // A null, empty or zero-width range means the full data set is used for the offset.
            if ((xRange == null) || (xRange.IsEmpty()) || XRangeWithZeroWidth(xRange))
            {
                useRange = false;
            }

            minYOffSet = GetPkMinYOffSet(fxDataBase, xRange, useRange);
            return minYOffSet;
        }

        /// <summary>
        /// Gets the minimum Y value used as YOffSet
        /// </summary>
        /// <param name="xRange"></param>
        /// <returns></returns>
        private static double GetPkMinYOffSet(FXDataBase fxDataBase, IRange xRange, bool useRange)
        {
            double minYOffSet = 0.0;
            bool suppressComputation = false;
            IPeakList pkList = fxDataBase.PeakList;

            if (pkList != null)
            {
                IRange rangeOfBaseline = useRange ? xRange : null;
                // When the peak list supplies a minimum baseline, that value is used as the offset
                // and the data points are not scanned.
                suppressComputation = pkList.MinBaselineAtCenterX(rangeOfBaseline, out minYOffSet);
            }

            if (suppressComputation == false)
            {
                bool foundYMin = false;
                if (useRange)
                {
                    foundYMin = FindYMinOverRange(fxDataBase, xRange, out minYOffSet);
                }

                // With no range, or no points inside it, the overall Y minimum of the store
                // becomes the offset.
                if (foundYMin == false)
                {
                    minYOffSet = fxDataBase.BaseXYStore.Limits.YMin;
                }
            }
            return minYOffSet;
        }

        private static bool FindYMinOverRange(FXDataBase fxDataBase, IRange xRange, out double yMin)
        {
            yMin = 0.0;
            //get the yMin within the range
            IFXStore fxStore = fxDataBase.BaseXYStore as IFXStore;
            // Start snaps to the nearest point on its right and End to the nearest point on its
            // left, so only points inside the range are scanned.
            int lower = fxStore.IndexAtX(xRange.Start, ClosestType.Right);
            int upper = fxStore.IndexAtX(xRange.End, ClosestType.Left);
            if ((lower == -1) || (upper == -1))
            {
                return false;
            }
            int yMinIndex;

            //Specific for MS Profile
            if (fxDataBase is MassSpectrum)
            {
                MassSpectrum massSpectrum = fxDataBase as MassSpectrum;
                // Peak-detected (non-profile) spectra have an implied zero baseline, so the offset
                // is 0 without scanning.
                if (!massSpectrum.IsProfile)
                {
                    yMin = 0.0;
                    return true;
                }
            }
            yMinIndex = fxStore.YMinIndex(lower, upper);
            yMin = fxStore.GetY(yMinIndex);
            return true;
        }

        /// <summary>
        /// calculate the Y max value
        /// </summary>
        /// <param name="fxDataBase"></param>
        /// <param name="xRange"></param>
        /// <param name="useRange"></param>
        /// <param name="yMinOffSet"></param>
        /// <returns></returns>
        private static double FindYMax(
            FXDataBase fxDataBase, IRange xRange, bool useRange, double yMinOffSet)
        {
            double yMax = 0;

            //to support no data points case
            if (fxDataBase.BaseLimits.Count == 0)
            {
                return 0.0;
            }

            if (fxDataBase is MassSpectrum)
            {
                MassSpectrum ms = fxDataBase as MassSpectrum;
                yMax = FindYMaxForMsObject(ms, xRange, useRange, yMinOffSet);
            }
            else if (fxDataBase is Chromatogram)
            {
                Chromatogram chrom = fxDataBase as Chromatogram;
                yMax = FindYMaxForChromObject(chrom, xRange, useRange, yMinOffSet);
            }
            return yMax;
        }

        /// <summary>
        /// Calculates normalization info depending on options such as normalize each or
        /// normalize all.
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="databaseArray"></param>
        /// <param name="xRange"></param>
        public static void ComputeAndSetNormalizationInfo(NormalizationModes mode,
            FXDataBase[] databaseArray, IRange xRange)
        {
            if (databaseArray == null || databaseArray.Length == 0)
            {
                return;
            }

            //cannot normalize that has no data points
            if (HasDataPointsInArray(databaseArray) == false)
            {
                return;
            }

            switch (mode)
            {
                // Only NormalizeEach uses the range; NormalizeAll always works over the full
                // traces.
                case NormalizationModes.NormalizeEach:
                    bool useRange = true;
                    if ((xRange == null) || (xRange.IsEmpty()) || XRangeWithZeroWidth(xRange))
                    {
                        useRange = false;
                    }
                    ComputeNormalizeEach(databaseArray, xRange, useRange);
                    break;
                case NormalizationModes.NormalizeAll:
                    ComputeNormalizeAll(databaseArray);
                    break;
                case NormalizationModes.NormalizeNone:
                    ComputeNormalizeNone(databaseArray);
                    break;
            }
        }

        /// <summary>
        /// Finds Y Max based on a given xRange
        /// </summary>
        /// <param name="range"> Range</param>
        /// <returns>FXDataBase instruction</returns>
        public double FindBaselineAdjustedYMax(IRange range)
        {
            bool useRange = false;
            if (range != null && (!range.IsEmpty()))
            {
                useRange = true;
            }

            double yMinOffSet = GetPkMinYOffSet(this, range, useRange);
            return FindYMax(this, range, useRange, yMinOffSet);
        }

        private static void ComputeNormalizeNone(FXDataBase[] databaseArray)
        {
            INormalizationInfo noneFXData = new NormalizationInfo();
            for (int i = 0; i < databaseArray.Length; ++i)
            {
                databaseArray[i].CopyNormalizationInfoFrom(noneFXData);
            }
        }

        private static void ComputeNormalizeAll(FXDataBase[] databaseArray)
        {
            double maxValue = 0.0;
            double yMax = 0.0;
            double[] yMinOffSets = new double[databaseArray.Length];
            for (int i = 0; i < databaseArray.Length; ++i)
            {
                // An empty trace gets a zero offset and a Y maximum of 0, which cannot raise the
                // shared maximum above the others.
                if (databaseArray[i].BaseLimits.Count == 0)
                {
                    yMinOffSets[i] = 0.0;
                    yMax = 0.0;
                }
                else
                {
                    yMinOffSets[i] = GetPkMinYOffSet(databaseArray[i], null, false);
                    yMax = FindYMax(databaseArray[i], null, false, yMinOffSets[i]);
                }

                // The first trace seeds the maximum so an all-negative set keeps its true largest
                // value.
                if (i == 0)
                {
                    maxValue = yMax;
                }
                else
                {
                    if (maxValue < yMax)
                    {
                        maxValue = yMax;
                    }
                }
            }

            for (int i = 0; i < databaseArray.Length; ++i)
            {
                //NOT be null although its value can be zero
                INormalizationInfo normalizationInfo = CreateNormInfo(maxValue, yMinOffSets[i], null,
                    NormalizationModes.NormalizeAll);

                //as true -> should notify result list change for regsitered items
                databaseArray[i].CopyNormalizationInfoFrom(normalizationInfo);
            }
        }

        /// <summary>
        /// Checks if the array of FXdatabase contains a database with data points
        /// </summary>
        /// <param name="databaseArray"></param>
        /// <returns></returns>
        private static bool HasDataPointsInArray(FXDataBase[] databaseArray)
        {
            for (int i = 0; i < databaseArray.Length; ++i)
            {
                if (databaseArray[i].BaseLimits.Count != 0)
                {
                    return true;
                }
            }
            return false;
        }

        private static void ComputeNormalizeEach(FXDataBase[] databaseArray, IRange xRange, bool useRange)
        {
            double yMinOffSet = 0.0;
            double yMax = 0.0;
            for (int i = 0; i < databaseArray.Length; ++i)
            {
                if (databaseArray[i].BaseLimits.Count == 0)
                {
                    yMax = 0.0;
                    yMinOffSet = 0.0;
                }
                else
                {
                    yMinOffSet = GetPkMinYOffSet(databaseArray[i], xRange, useRange);
                    yMax = FindYMax(databaseArray[i], xRange, useRange, yMinOffSet);
                }

                // Each trace is scaled on its own: a Y maximum of 250 gives a factor of 0.4, so
                // its peak maps to 100.
                INormalizationInfo normalizationInfo = CreateNormInfo(yMax, yMinOffSet, xRange, NormalizationModes.NormalizeEach);

                //as true -> should notify result list change for regsitered items
                databaseArray[i].CopyNormalizationInfoFrom(normalizationInfo);
            }
        }
        
        private static INormalizationInfo CreateNormInfo(double yMax, double yMinOffset, IRange xRange,
                NormalizationModes normalizationMode)
        {
            INormalizationInfo normInfo = new NormalizationInfo();
            // Scales so the Y maximum maps to 100, e.g. 400 gives a factor of 0.25; a zero maximum
            // keeps factor 1 to avoid dividing by zero.
            if (yMax != 0)
            {
                normInfo.ScaleFactor = 100.0 / yMax;
            }
            else
            {
                normInfo.ScaleFactor = 1.0;
            }

            normInfo.NormalizationMode = normalizationMode;
            normInfo.XNormalizationRange = xRange;
            normInfo.YMax = yMax;
            normInfo.YOffset = yMinOffset;
            return normInfo;
        }

        /// <summary>
        /// calculate the YMax based on a MassSpectrum, xRange and offSet
        /// </summary>
        /// <param name="msDataBase"></param>
        /// <param name="xRange"></param>
        /// <param name="useLimits"></param>
        /// <returns></returns>
        private static double FindYMaxForMsObjectPeakDetected(MassSpectrum msDataBase, IRange xRange,
                bool useRange, double yMinOffSet)
        {
            double yMax = 0;
            double maxPeakHeight = 0;

            IPeakList pkList = msDataBase.PeakList;
            IFXArrayStore fxAryStore = msDataBase.XYStore as IFXArrayStore;
            IXYStore xyStore = msDataBase.XYStore;

            if (useRange == false)
            {
                yMax = xyStore.Limits.YMax;
                //NOW do the same thing using PkList
                if (pkList != null
                    && (pkList.Count != 0))
                {
                    maxPeakHeight = GetPkMaxHeight(pkList, xRange, false);
                }

                // The larger of the peak height and the offset-adjusted data maximum wins; peak
                // heights are not offset-adjusted.
                if ((yMax - yMinOffSet) < maxPeakHeight)
                {
                    return maxPeakHeight;
                }
                return (yMax - yMinOffSet);
            }
            IFXStore fxStore = fxAryStore as IFXStore;
            int beginIndex, endIndex;
            FindBeginEndIndexForXRange(fxStore, xRange, out beginIndex, out endIndex);
            // With no points inside the range, the peak list is used over all peaks, otherwise the
            // full-trace maximum.
            if ((beginIndex == -1) || (endIndex == -1) || (beginIndex > endIndex))
            {
                if (pkList != null && pkList.Count != 0)
                {
                    return GetPkMaxHeight(pkList, xRange, false);
                }
                return (xyStore.Limits.YMax - yMinOffSet);
            }
            int maxYInWindowIndex = fxStore.IndexOfMaximumY(xRange.Start, xRange.End);
            if (maxYInWindowIndex != -1)
            {
                float[] yArray = fxAryStore.GetYArray();
                yMax = yArray[maxYInWindowIndex];
                // A zero or negative maximum in the window is not trusted and the code falls
                // through to the peak list or full limits.
                if (yMax > 0)
                {
                    return (yMax - yMinOffSet);
                }
            }
            //try using PeakList :start

            if (pkList != null
                && (pkList.Count != 0))
            {
                return GetPkMaxHeight(pkList, xRange, false);
            }
            //END :use PeakList help Find yMAx
            return (fxStore.Limits.YMax - yMinOffSet);
        }

        /// <summary>
        /// Calculate YMax value
        /// </summary>
        /// <param name="msDataBase"></param>
        /// <param name="xRange"></param>
        /// <param name="useLimits"></param>
        /// <returns></returns>
        private static double FindYMaxForMsObject(MassSpectrum msDataBase, IRange xRange,
                bool useRange, double yMinOffSet)
        {
            if (msDataBase.IsProfile == false)
            {
                return FindYMaxForMsObjectPeakDetected(msDataBase, xRange, useRange, yMinOffSet);
            }
            double yMax = 0.0;
            double ySpectralMax = 0.0;
            double maxPeakHeight = 0;

            IPeakList pkList = msDataBase.PeakList;
            IFXArrayStore fxAryStore = msDataBase.XYStore as IFXArrayStore;
            IXYStore xyStore = msDataBase.XYStore;

            if (useRange == false)
            {
                ySpectralMax = xyStore.Limits.YMax;
                if (pkList != null
                    && (pkList.Count != 0))
                {
                    maxPeakHeight = GetPkMaxHeight(pkList, xRange, false);
                }
            }
            else
            {
                IFXStore fxStore = fxAryStore as IFXStore;
                int beginIndex, endIndex;
                FindBeginEndIndexForXRange(fxStore, xRange, out beginIndex, out endIndex);
                // A profile spectrum with no points in the range normalises against 0, which gives
                // a scale factor of 1.
                if ((beginIndex == -1) || (endIndex == -1))
                {
                    return 0.0;
                }

                int maxYInWindowIndex = fxStore.IndexOfMaximumY(xRange.Start, xRange.End);
                if (maxYInWindowIndex != -1)
                {
                    float[] yArray = fxAryStore.GetYArray();
                    ySpectralMax = yArray[maxYInWindowIndex];
                    // A zero maximum inside the window falls back to the whole-trace maximum.
                    if (ySpectralMax == 0.0)
                    {
                        ySpectralMax = fxStore.Limits.YMax;
                    }
                }
                else
                {
                    ySpectralMax = fxStore.Limits.YMax;
                }
                if (pkList != null
                    && (pkList.Count != 0))
                {
                    maxPeakHeight = GetPkMaxHeight(pkList, xRange, true);
                }
            }

            // Whichever is larger, peak height or offset-adjusted spectral maximum, becomes the Y
            // maximum.
            if ((ySpectralMax - yMinOffSet) < maxPeakHeight)
            {
                yMax = maxPeakHeight;
            }
            else
            {
                yMax = ySpectralMax - yMinOffSet;
            }

            return yMax;
        }

        /// <summary>
        /// Calculate YMax value
        /// </summary>
        /// <param name="msDataBase"></param>
        /// <param name="xRange"></param>
        /// <param name="useLimits"></param>
        /// <returns></returns>
        private static double FindYMaxForChromObject(Chromatogram chromDataBase, IRange xRange,
            bool useRange, double yMinOffSet)
        {
            double yMax = 0;
            IFXArrayStore fxAryStore = chromDataBase.XYStore as IFXArrayStore;
            // The IFXStore cast is not checked separately; the IFXArrayStore check below is the
            // only guard.
            IFXStore fxStore = fxAryStore as IFXStore;
            if (fxAryStore == null)
            {
                throw new InvalidCastException("Null casting chromatogram to fxArrayStore.");
            }

            if (useRange == false)
            {
                yMax = fxStore.Limits.YMax;
            }
            else
            {
                int maxYInWindowIndex = fxStore.IndexOfMaximumY(xRange.Start, xRange.End);

                if (maxYInWindowIndex != -1)
                {
                    float[] yArray = fxAryStore.GetYArray();
                    yMax = yArray[maxYInWindowIndex];
                    // A zero window maximum falls back to the whole-trace maximum, so the result
                    // is never taken from an all-zero window.
                    if (yMax == 0)
                    {
                        yMax = fxStore.Limits.YMax;
                    }
                }
                else
                {
                    yMax = fxStore.Limits.YMax;
                }
            }

            // Unlike the MS paths the peak list is not consulted; the result is always the data
            // maximum minus the offset.
            return yMax - yMinOffSet;
        }

        private static void FindBeginEndIndexForXRange(IFXStore fxStore, IRange xRange, out int lower, out int upper)
        {
            lower = -1;
            upper = -1;
            // Either index may be -1 when the range lies outside the data; callers check both.
            lower = fxStore.IndexAtX(xRange.Start, ClosestType.Right);
            upper = fxStore.IndexAtX(xRange.End, ClosestType.Left);
        }

        /// <summary>
        /// Determines whether an range must contains data points.
        /// Normalization criteria expects xRange containing data points.
        /// null is OK.
        /// </summary>
        /// <param name="xRange"></param>
        /// <returns></returns>
        private static bool XRangeWithZeroWidth(IRange xRange)
        {
            bool rangeWithZeroWidth = false;
            // Each range type is tested through its interface and then cast to its concrete class;
            // a different implementation of the interface makes the cast give null.
            if (xRange is IAsymmetricRange)
            {
                AsymmetricRange range = xRange as AsymmetricRange;
                if (range.LowSpan == 0 && range.HighSpan == 0)
                {
                    rangeWithZeroWidth = true;
                }
            }
            else if (xRange is ICenterWidthRange)
            {
                CenterWidthRange range = xRange as CenterWidthRange;
                if (range.Width == 0)
                {
                    rangeWithZeroWidth = true;
                }
            }
            else if (xRange is ICenterWidthPctRange)
            {
                CenterWidthPctRange range = xRange as CenterWidthPctRange;
                if (range.WidthPct == 0)
                {
                    rangeWithZeroWidth = true;
                }
            }
            else if (xRange is ICenterWidthPpmRange)
            {
                CenterWidthPpmRange range = xRange as CenterWidthPpmRange;
                if (range.WidthPpm == 0)
                {
                    rangeWithZeroWidth = true;
                }
            }
            else if (xRange is IMinMaxRange)
            {
                MinMaxRange range = xRange as MinMaxRange;
                if (range.Start == range.End)
                {
                    rangeWithZeroWidth = true;
                }
            }
            return rangeWithZeroWidth;
        }

        private void OnResultListChange(IResult whichResult, bool wasAdded)
        {
        }
        #endregion

        #region IResultChangeNotify Members

        void IResultChangeNotify.ResultChanged(IResult changedResult, bool wasAdded)
        {
            VResultListChange(changedResult, wasAdded);
        }

        private void RegisterForResultChanges()
        {
            // Result list changes are routed through IResultChangeNotify to VResultListChange.
            m_resultList.NotificationReference = this;
        }

        private void UnregisterForResultChanges(IResultList resultList)
        {
            m_resultList.NotificationReference = null;
        }

        #endregion

        #region protected methods

        /// <summary>
        /// For internal use only -- do not use
        /// </summary>
        protected override void VUpdateTitles()
        {
            BaseSetTitles("FX Data", "FX Data");
        }

        /// <summary>
        /// Check that the generic column in the description contains the
        /// expected type of data
        /// </summary>
        /// <param name="description">the description</param>
        /// <returns>whether the type of data in the description is valid</returns>
        public virtual bool CheckDescriptionType(IDescription description)
        {
            return true;
        }

        protected virtual void SetPeakList(IPeakList peakList)
        {
            // Make sure that the description has the correct algorithm ids
            UpdateDescriptionAfterDeserialization();

            // Any previous peak list is removed, so PeakList returns the one set here, or none.
            if (m_resultList != null)
            {
                for (int i = m_resultList.Count - 1; i >= 0; i--)
                {
                    if (m_resultList[i] is IPeakList)
                    {
                        m_resultList.RemoveAt(i);
                    }
                }
            }
            // if there's something to set...
            if (peakList != null)
            {
                // Normalisation is only pushed onto the peak list when a mode other than none is
                // set.
                if (m_normalizationInfo != null && m_normalizationInfo.NormalizationMode != NormalizationModes.NormalizeNone)
                    peakList.NormalizationInfo = m_normalizationInfo;

                // set the noise result if one exists on the data object
                // noise info is required by one version of symmetrical peaking algorithm
                if (m_resultList != null && m_resultList.Count > 0)
                {
                    // The existing noise result is handed to the new peak list because one peak
                    // algorithm variant needs it.
                    IResult noiseResult = m_resultList.ResultOfType(typeof(NoiseResult));
                    if (noiseResult != null)
                    {
                        peakList.NoiseResults = noiseResult;
                    }
                }


                // note: since IResult does not support set order and cannot set within the resultlist (because that that is read only),
                // we are depending on the code for resultof type to return he first peak list, and to make it so there is only one
                // per resultlist.
                if (m_resultList != null)
                {
                    m_resultList.Add(peakList);
                }
            }
            MarkAsChanged();
        }

        /// <summary>
        /// For internal use only -- do not use
        /// </summary>
        /// <param name="whichResult"></param>
        /// <param name="wasAdded"></param>
        protected virtual void VResultListChange(IResult whichResult, bool wasAdded)
        {
            // Base FXDataBase Class doesn't need to do anything special when my resultlist has a change
            // derived class may want to take some action in response to something happening to a result that I have
            // such as custom modification of the precision

        }

        /// <summary>
        /// For internal use only -- do not use
        /// </summary>
        protected override bool VHasChanged
        {
            get
            {
                // Any change in the base data, the history or a consistency-aware result marks the
                // whole object as changed.
                lock (m_myLock)
                {
                    if (base.VHasChanged)
                    {
                        return true;
                    }

                    if (m_xyProcessingHistory != null && m_xyProcessingHistory.HasChanged)
                    {
                        return true;
                    }
                    if (m_resultList != null)
                    {
                        for (int i = 0; i < (m_resultList.Count); i++)
                        {
                            IConsistency iconsis = m_resultList[i] as IConsistency;
                            if (iconsis != null && iconsis.HasChanged)
                            {
                                // each compound result can return true or false
                                // we return true if any of the results lets us know changed is true
                                return true;
                            }

                        }
                    }
                    return false;
                }
            }
        }

        /// <summary>
        /// For internal use only -- do not use
        /// </summary>
        protected override void VMakeConsistent()
        {
            lock (m_myLock)
            {
                // Taking the same lock twice is harmless because C# locks are re-entrant on the
                // owning thread.
                lock (m_myLock)
                {
                    base.VMakeConsistent();

                    if (m_xyProcessingHistory != null)
                    {
                        m_xyProcessingHistory.MakeConsistent();
                    }

                    if (m_resultList != null)
                    {
                        for (int i = 0; i < (m_resultList.Count); i++)
                        {
                            IConsistency iconsis = m_resultList[i] as IConsistency;
                            //just go ahead an consistency check again
                            if (iconsis != null && iconsis.HasChanged)
                            {
                                iconsis.MakeConsistent();
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region public properties
        /// <summary>
        /// Returns the description refer to acq summary
        /// </summary>
        public IDescription Description
        {
            get
            {
                lock (m_myLock)
                {
                    // Make sure that the description has the correct algorithm ids
                    UpdateDescriptionAfterDeserialization();

                    if (m_xyProcessingHistory != null)
                        return m_xyProcessingHistory.Description;
                    return null;
                }
            }
        }

        /// <summary>
        /// An object that keeps track of the processing history, which includes a
        /// description of the data.
        /// </summary>
        public IXYProcessingHistory XYProcessingHistory
        {
            get
            {
                lock (m_myLock)
                {
                    return m_xyProcessingHistory;
                }
            }
            set
            {
                lock (m_myLock)
                {
                    m_xyProcessingHistory = value;
                    MarkAsChanged();
                }
            }
        }
        /// <summary>
        /// a special result(can only be a PeakList or null) which may be pulled out of the internal resultlist
        /// </summary>
        public IPeakList PeakList
        {
            get
            {
                // If not null, assume that the result list has only one element
                // and that it is a set of peaks
                IPeakList peaks = null;

                // Read without the lock, unlike the setter.
                if ((m_resultList != null) && (m_resultList.Count > 0))
                {
                    peaks = (m_resultList.ResultOfType(typeof(IPeakList)) as IPeakList);
                }
                return peaks;
            }
            set
            {
                lock (m_myLock)
                {
                    SetPeakList(value);
                }
            }
        }
        /// <summary>
        /// Time difference between actual sampling points.
        /// </summary>
        public virtual double SamplingPeriod
        {
            get
            {
                lock (m_myLock)
                {
                    return m_samplingPeriod;
                }
            }
            set
            {
                lock (m_myLock)
                {
                    m_samplingPeriod = value;
                    MarkAsChanged();
                }
            }
        }

        #endregion

        #region public methods
        /// <summary>
        /// Generate a cloned object of the same type.
        /// </summary>
        public IFXData Clone()
        {
            return VMakeClone() as IFXData;
        }

        /// <summary>
        /// CopyNormalizationInfo
        /// </summary>
        /// <param name="info"></param>
        public void CopyNormalizationInfoFrom(INormalizationInfo info)
        {
            if (info != null)
            {
                IPeakList peakList = this.PeakList;

                if (peakList != null)
                {
                    // The peak list receives the given instance, while this object keeps its own
                    // clone.
                    peakList.NormalizationInfo = info;
                }

                m_normalizationInfo = info.Clone();

                MarkAsChanged();
            }
        }

        /// <summary>
        /// ConvertUnits
        /// </summary>
        /// <param name="units"></param>
        /// <param name="converter"></param>
        /// <returns></returns>
        public override bool ConvertUnits(IPSetUnits units, IUnitsConverter converter)
        {

            // The converter may be replaced by the acquisition metadata here, and the finally
            // block restores the delay on that same replaced object.
            double oldDelayTime = FXDataBase.UnitConverterDelayChange(ref converter, this.DelayTime);

            try
            {
                // The delay swap happens before this check; a null converter simply yields no
                // delay change and 0 as the value to restore.
                if ((units == null) || (converter == null))
                {
                    throw new ArgumentNullException();
                }

                // here to track whether the descriptions has changed, the xydata, or any result assiociated with it
                bool mychanged = false;
                bool thischanged = false;

                // convert the axis units
                if (m_xyProcessingHistory != null)
                {
                    thischanged = m_xyProcessingHistory.ConvertUnits(units, converter);
                    if (thischanged)
                    {
                        mychanged = true;
                    }
                }

                // for each result, convert units, areas may need to change if converter is non linear
                // this requires the peak lis tobe calculated based on all unit types

                // go in reverse order so we can remove noise results, which are out dates when the unitsystem changes
                if (m_resultList != null)
                    for (int i = m_resultList.Count - 1; i >= 0; i--)
                    {
                        IResult thisResult = m_resultList[i];
                        IConvertibleValueContainer iconvert = thisResult as IConvertibleValueContainer;
                        if (thisResult is INoiseResult)
                        {
                            INoiseResult nr = thisResult as INoiseResult;
                            if (nr.NoiseRegions != null)
                            {
                                IUnitsAndPrecision up = this.BaseXYStore.YUnitsAndPrecision;
                                DataValueType type = up.DataValueType;
                                DataUnit origunit = up.DataUnit;
                                DataUnit unit = units.GetUnits(type);
                                // A noise result measured in other Y units no longer matches the
                                // data once units change, so it is dropped rather than converted.
                                if (unit != origunit)
                                {
                                    m_resultList.Remove(nr);
                                    MarkAsChanged();
                                }
                                else
                                {
                                    thischanged = iconvert.ConvertUnits(units, converter);
                                    if (thischanged)
                                    {
                                        mychanged = true;
                                    }
                                }
                            }
                        }

                        // convert units, which lets the interface return a true or false
                        else if (iconvert != null)
                        {
                            thischanged = iconvert.ConvertUnits(units, converter);
                            if (thischanged)
                            {
                                mychanged = true;
                            }
                        }
                    }//end for

                // continue with our own base now
                thischanged = base.ConvertUnits(units, converter);
                if (thischanged)
                {
                    mychanged = true;
                }

                return mychanged;
            }
            finally
            {
                // Runs even when the argument check throws, so the converter's delay time is
                // always put back to what it was before the call.
                FXDataBase.UnitConverterDelayRestore(converter, oldDelayTime);
            }
        }

        /// <summary>
        /// update the precision on all associated items
        /// </summary>
        /// <returns></returns>
        public override bool UpdatePrecision()
        {
            bool mychanged = false;
            bool thischanged = false;

            //for each member update the precision

            if (m_xyProcessingHistory != null)
            {
                thischanged = m_xyProcessingHistory.UpdatePrecision();
                if (thischanged)
                {
                    mychanged = true;
                }
            }
            if (m_resultList != null)
            {
                for (int i = 0; i < (m_resultList.Count); i++)
                {
                    IConvertibleValueContainer icon = m_resultList[i] as IConvertibleValueContainer;
                    if (icon != null)
                    {
                        thischanged = icon.UpdatePrecision();
                        if (thischanged)
                        {
                            mychanged = true;
                        }
                    }
                }
            }
            thischanged = base.UpdatePrecision();
            if (thischanged)
            {
                mychanged = true;
            }

            return mychanged;
        }

        /// <summary>
        /// Remove the result list - used by CpdView to clean up unnecessary data which will be serialized into the database
        /// Classes derived from this such as Chromatogram and MassSpectrum may want to remove other unnecessary information as well
        /// </summary>
        public void RemoveCompoundInformation()
        {
            VRemoveCompoundInformation();
        }
        #endregion

        #region Protected methods
        protected virtual void VRemoveCompoundInformation()
        {
            Compoundlabel = String.Empty;
        }
        #endregion

        #region public fields

        public IResultList ResultList
        {
            get { return m_resultList; }
            set
            {
                // The list argument is not used; the current list is the one unregistered before
                // being replaced.
                UnregisterForResultChanges(value);
                m_resultList = value;
                // Assigning null makes the registration throw after the field is set.
                RegisterForResultChanges();
            }
        }

        /// <summary>
        /// Normalization Info can be interrogated to 
        /// determine whether the peaklist has been normalized.
        /// </summary>
        public INormalizationInfo NormalizationInfo
        {
            get
            {
                // Created lazily so callers never get null here.
                if (m_normalizationInfo == null)
                {
                    m_normalizationInfo = new NormalizationInfo();
                }
                return m_normalizationInfo;
            }
        }

        /// <summary>
        /// will save the file with a \t as the delimiter between columns if the specified string is null
        /// </summary>
        /// <param name="filePath">the file to write to</param>
        /// <param name="delimiter">the deliiter character or string to use</param>
        public void WriteFile(string filePath, string delimiter, bool appendData)
        {
            if (delimiter == null)
            {
                delimiter = "\t";
            }
            using (Stream stream = BaseCompliance.GetWriteStream(filePath, appendData))
            {
                StringBuilder builder = new StringBuilder();
                builder.AppendFormat("#\"{0}\"\r\n", Title);
                AddText(stream, builder.ToString());
                builder.Length = 0;
                // Header names the X and Y units; the format string places the delimiter as
                // argument 2.
                builder.AppendFormat("#Point{2}X({0}){2}Y({1})\r\n", BaseUtilities.GetEnumString(this.DataUnits.XUnit, this.DataUnits.XValueType, StringType.Reporting, StringCasing.Upper, true),
                  BaseUtilities.GetEnumString(this.DataUnits.YUnit, this.DataUnits.YValueType, StringType.Reporting, StringCasing.Upper, true), delimiter);
                AddText(stream, builder.ToString());

                if (BaseXYStore != null)
                {
                    IFXStore fxStore = this.BaseXYStore as IFXStore;
                    StringBuilder formatSb = new StringBuilder();
                    string format = BaseUtilities.GetFormatString(fxStore.PrecisionType, fxStore.PrecisionDigits);
                    // Builds a format like "{0}<d>{1:F3}<d>{2:G}": index, X at store precision, Y
                    // in general format.
                    formatSb.AppendFormat("{{0}}{1}{{1:{0}}}{1}{{2:G}}", format, delimiter);
                    formatSb.Append("\r\n");

                    for (int i = 0; i < BaseXYStore.Limits.Count; i++)
                    {
                        double x = 0;
                        double y = 0;
                        BaseXYStore.GetPoint(i, out x, out y);
                        builder.Length = 0;
                        // Exported Y values are normalised: with offset 10 and scale 0.5, a Y of
                        // 210 is written as 100.
                        if (m_normalizationInfo.NormalizationMode != NormalizationModes.NormalizeNone)
                        {
                            builder.AppendFormat(CultureInfo.InvariantCulture, formatSb.ToString(), i, x, ((y - m_normalizationInfo.YOffset)
                                * m_normalizationInfo.ScaleFactor));
                        }
                        else
                        {
                            builder.AppendFormat(CultureInfo.InvariantCulture, formatSb.ToString(), i, x, y);
                        }
                        AddText(stream, builder.ToString());
                    }//end for
                }//end if
            }
        }

        public void WriteXML(XmlWriter writer)
        {
            if (writer == null)
            {
                throw new ArgumentNullException("Invalid null pointer for XMLWriter.");
            }

            if (this.BaseXYStore != null)
            {
                IFXStore fxStore = this.BaseXYStore as IFXStore;
                for (int i = 0; i < this.BaseXYStore.Limits.Count; i++)
                {
                    double x, y;
                    x = y = 0;

                    this.BaseXYStore.GetPoint(i, out x, out y);
                    string formatX = x.ToString(BaseUtilities.GetFormatString(fxStore.PrecisionType,
                        fxStore.PrecisionDigits), CultureInfo.InvariantCulture);

                    if (m_normalizationInfo != null && m_normalizationInfo.NormalizationMode != NormalizationModes.NormalizeNone)
                    {
                        // Same normalisation as the text export; Y is then written with two
                        // decimals, while X uses store precision.
                        y = (y - m_normalizationInfo.YOffset) * m_normalizationInfo.ScaleFactor;
                    }

                    StringBuilder formatY = new StringBuilder();
                    formatY = formatY.AppendFormat(CultureInfo.InvariantCulture, "{0:F2}", (y));

                    writer.WriteStartElement("d");
                    writer.WriteAttributeString("i", i.ToString(CultureInfo.InvariantCulture));
                    writer.WriteAttributeString("x", formatX);
                    writer.WriteAttributeString("y", formatY.ToString());
                    writer.WriteEndElement();
                }
            }
        }

        /// <summary>
        /// write to the stream
        /// </summary>
        /// <param name="stream">the stream to write to</param>
        /// <param name="value">the value to write</param>
        private void AddText(Stream stream, string value)
        {
            // The UTF-8 encoder is built with the byte order mark flag, but GetBytes never emits
            // the mark, so none is written.
            byte[] pointArray = new System.Text.UTF8Encoding(true).GetBytes(value);
            stream.Write(pointArray, 0, pointArray.Length);
        }

        /// <summary>
        /// Function that returns true if data was manufactured.
        /// </summary>
        public bool Manufactured
        {
            get
            {
                return VIsManufactured();
            }
        }

        /// <summary>
        /// Public property to Get/Set the delay time applied to the m_resultobject
        /// </summary>
        public double DelayTime
        {
            get
            {
                return m_delayTime;
            }
            set
            {
                AdjustToDelay(value);
            }
        }

        /// <summary>
        /// Public Property to Get/Set the Noiseresult associated with the PeakList
        /// </summary>
        public INoiseResult NoiseResult
        {
            get
            {
                INoiseResult noiseResult = null;

                if ((m_resultList != null) && (m_resultList.Count > 0))
                {
                    INoiseResult result = m_resultList.ResultOfType(typeof(NoiseResult)) as INoiseResult;
                    if (result != null)
                    {
                        // The getter also returns a clone, so edits to the returned object do not
                        // change the stored result.
                        noiseResult = result.Clone();
                    }
                }
                return noiseResult;
            }
            set
            {
                // With an empty result list the setter does nothing at all, so a noise result
                // cannot be attached before some other result exists.
                if ((m_resultList != null) && (m_resultList.Count > 0))
                {
                    IPeakList peakListResult = m_resultList.ResultOfType(typeof(IPeakList)) as IPeakList;

                    if (value != null)
                    {
                        // A clone is stored, so later changes to the caller's object do not reach
                        // the stored result.
                        IResult resultToAdd = value.Clone();
                        if (peakListResult != null)
                        {
                            peakListResult.NoiseResults = resultToAdd;
                        }

                        m_resultList.Add(resultToAdd);
                    }
                    else
                    {
                        if (peakListResult != null)
                        {
                            peakListResult.NoiseResults = null;
                        }

                        // Only entries whose exact type is NoiseResult are removed; a subclass or
                        // other INoiseResult implementation stays in the list.
                        for (int i = 0; i < m_resultList.Count; i++)
                        {
                            if (m_resultList[i].GetType() == typeof(NoiseResult))
                            {
                                // Removing at i shifts the next entry into slot i, which this
                                // forward loop then skips; adjacent NoiseResult entries are not
                                // all removed.
                                m_resultList.RemoveAt(i);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// function to remove description dependancy on conversion and de-serialization logic
        /// </summary>
        /// <returns></returns>
        protected virtual bool VIsManufactured()
        {
            if (Description != null)
            {
                UpdateDescriptionAfterDeserialization();

                CpdMiningAlgorithm cpdMiningAlgoId = Description.CpdMiningAlgorithm;

                // Only these four compound-mining algorithms count as manufactured data.
                if ((cpdMiningAlgoId == CpdMiningAlgorithm.ManualIntegration)
                    || (cpdMiningAlgoId == CpdMiningAlgorithm.MsChromAndToF)
                    || (cpdMiningAlgoId == CpdMiningAlgorithm.ManualAccurateMass)
                    || (cpdMiningAlgoId == CpdMiningAlgorithm.CpdByBBCTN))
                {
                    return true;
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// The title 2 value
        /// </summary>
        public virtual string Title2
        {
            get
            {
                if (m_reportTitle2 != null)
                {
                    return m_reportTitle2;
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// For internal use only
        /// </summary>
        public virtual bool ClearResults()
        {
            return false;
        }

        /// <summary>
        /// Indicates if the XValue of the range of current peaklist is found. 
        /// For some derived classes, the peaklist may not exist, so they can use a measured max 
        /// or they can compute from the X and Y. The XValue is used to Drill 
        /// In to Details and to re-compute the Y When only window is changed (i.e. directly from DeconVM).
        /// </summary>
        /// <param name="range"> A xRange for which to return the X</param>
        /// <param name="xValue"> The value of X at the range (max peak if peak list exists.</param>
        /// <returns></returns>
        public bool XOfMaximumInRange(IRange range, out double xValue)
        {
            bool useRange = false;
            xValue = 0.0;

            if (range == null)
            {
                throw new ArgumentNullException("range");
            }

            //Get the PeakList first
            IPeakList peakList = this.PeakList;
            if (peakList != null)
            {
                ResultAttribute resAttribute = ResultAttribute.YPeakHeight | ResultAttribute.CenterX;
                // Spectra pick the peak with the largest area at center X; other data picks the
                // largest height.
                if (this is IMassSpectrum)
                {
                    resAttribute = ResultAttribute.AreaAndCenterX;
                }
                int index = peakList.PeakWithMaxAttribute(resAttribute, range);
                if (index >= 0)
                {
                    IPeak maxPeak = peakList[index];

                    if (maxPeak != null)
                    {
                        xValue = maxPeak.CenterX;
                        useRange = true;
                    }
                }
            }

            if (!useRange)
            {
                IXYStore xyStore = this.BaseXYStore;
                int index = xyStore.IndexOfMaximumY(range.Start, range.End);

                // IndexOfMaximumY has limits on both sides - not what we need
                if (index >= 0)
                {
                    xValue = xyStore.GetX(index);
                    // xValue was moved to index, leaving original xValue in range, so measured value is valid
                    if ((xValue >= range.Start - double.Epsilon) && (xValue <= range.End + double.Epsilon))
                    {
                        useRange = true;
                    }
                }
            }
            return useRange;
        }
        #endregion

        #region Delay Related Implementation

        public virtual bool AdjustToDelay(IPSetDeviceDelayInfo delayTimes)
        {
            double newDelay = GetDeviceDelayFromPSet(delayTimes);

            // Adjust the delay
            return AdjustToDelay(newDelay);
        }

        /// <summary>
        /// Adjusts this file for different delay time.  Updates m_delayTime to newDelay.
        /// Method implementor needs to modify the XYStore/CurrentYPeakValue/minimum peak width
        /// parameters appropriately.
        /// </summary>
        /// <param name="newDelay"></param>
        public virtual bool AdjustToDelay(double newDelay)
        {
            // if adjusting to the same value then simply exit
            if (newDelay == m_delayTime)
            {
                return false;
            }

            bool changed = false;
            // Results are shifted before this object's own data, and the stored delay is updated
            // last.
            foreach (IResult item in m_resultList)
            {
                IDelayTimeContainer idc = item as IDelayTimeContainer;
                if (idc != null)
                {
                    changed |= idc.AdjustToDelay(newDelay);
                }
            }

            // Adjust this object
            changed |= BaseAdjustToDelay(newDelay);

            // Update the delay
            m_delayTime = newDelay;

            return changed;
        }

        protected double GetDeviceDelayFromPSet(IPSetDeviceDelayInfo pSet)
        {
            // PSet Must not be NULL
            if (pSet == null)
            {
                throw new ArgumentNullException("PSetDeviceDelayInfo is null.");
            }

            double delay = 0.0;
            // Unused here; the delay defaults to 0 when no matching parameter is found.
            string usageKey = string.Empty;

            // Get the description if one exists
            if (Description != null)
            {
                // Make sure that the description has the correct algorithm ids
                UpdateDescriptionAfterDeserialization();

                // Get the data source if one exists
                if (Description.DataSource != null)
                {
                    // Get the acqquistion source
                    IAcqDataSource dataSource = Description.DataSource as IAcqDataSource;

                    if (dataSource == null)
                    {
                        throw new InvalidCastException("Invalid cast to DataSource from AcqDataSource");
                    }

                    // Iterate over the parameter set looking for the delay type
                    foreach (IParameter param in pSet)
                    {
                        IDeviceDelayInfoParameter delayParam = param as IDeviceDelayInfoParameter;
                        // Any parameter that is not a delay parameter aborts the whole lookup with
                        // an exception.
                        if (delayParam == null)
                        {
                            throw new InvalidCastException("Invalid cast to ParameterSet from IPSetDeviceDelayInfo.");
                        }

                        // if the parameter is being used
                        if (delayParam.Used == true)
                        {
                            // insure that the device type is a valid one
                            bool converter = false;
                            bool massFilter = false;
                            BaseUtilities.GetDeviceTypeFlags(dataSource.DeviceType, out converter, out massFilter);

                            // if we are dealing with a converter then we have to check to insure we are getting
                            // the right converter number
                            if (converter == true)
                            {
                                // Get the delay for a converter
                                string msSignal = BaseUtilities.GetResourceString("MSSign", false);
                                if ((delayParam.UsageKey.Contains(msSignal) == false)
                                    || (delayParam.OrdinalNumber != dataSource.DeviceNumber))
                                {
                                    // Skip the delay parameter we are looking for a converter
                                    continue;
                                }

                                delay = delayParam.Delay;
                                break;
                            }
                            // otherwise if we are getting the wrong device number skip the device we are looking for
                            else if ((delayParam.DeviceType == dataSource.DeviceType) &&
                                     (delayParam.OrdinalNumber == dataSource.DeviceNumber))
                            {
                                delay = delayParam.Delay;
                                break;
                            }
                        }
                    }
                }
            }
            return delay;
        }

        protected void UpdateHistoryForAdjustToDelay(IFXData resultObject, IDescription desc, ICoreList<IParameterSet> parameterSets)
        {
            List<IParameterSet> paraSets = new List<IParameterSet>();
            for (int i = 0; i < parameterSets.Count; ++i)
            {
                if (parameterSets[i] != null)
                {
                    paraSets.Add(parameterSets[i]);
                }
            }
            // This first list is not passed on; the history is filled from the second list.
            List<IFXData> fxDataList = new List<IFXData>();
            fxDataList.Add(resultObject);
            IAlgorithmInfo algoInfo = new AlgorithmInfo(m_dtAlgorithmName, m_dtAlgorithmVariationName,
                m_dtAlgorithmVersion, m_dtAlgorithmAuthor, paraSets);
            List<IFXData> fxDataList2 = new List<IFXData>();
            fxDataList2.Add(resultObject);
            Agilent.MassSpectrometry.DataAnalysis.XYProcessingHistory.CreateAndFillProcessingHistory(algoInfo, desc, fxDataList2, resultObject);
        }
    }

    #endregion
}
