using System;
using System.Collections.Generic;
using System.Diagnostics;
using Agilent.MassSpectrometry.DataAnalysis;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The parameters, stored in ParameterSets, to be used with the <code>FindPeaksMsMsChrom</code> class.
    /// </summary>
    /// <remarks>
    /// Parameters control not only how the FindPeaks algorithm works, but also filter the input <code>XYData</code> and
    /// also the output peaks, after detection.  In addition, you might want to find peaks in only the first 20 minutes
    /// of a data set.  In this case, you may wish to only use a limited range of the input <code>XYData</code>.
    /// </remarks>
    [Serializable]
    public class FindPeaksMsMsChromParameters : IFindPeaksParameters
    {
        /// <summary>
        /// Returns whichever stored set has exactly the requested runtime type; a subclass or
        /// interface type never matches, and null is returned when neither set matches.
        /// </summary>
        IParameterSet IFindPeaksParameters.ParameterSetByType(Type desiredType)
        {
            try
            {
                Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
                // The filter set is checked first, so if both sets share the requested type the
                // filter set wins.
                if (m_filterParams != null && m_filterParams.GetType() == desiredType)
                {
                    return m_filterParams;
                }
                else if (m_rangeParams != null && m_rangeParams.GetType() == desiredType)
                {
                    return m_rangeParams;
                }
                else
                {
                    return null;
                }
            }
            finally
            {
                Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
            }
        }

        /// <summary>
        /// The getter always yields two entries in fixed order, filter then range, and either may
        /// be null if the public setters stored null.
        /// </summary>
        List<IParameterSet> IFindPeaksParameters.ParameterSets
        {
            get
            {
                try
                {
                    Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
                    // A fresh list is built on each read, so adding to or removing from it leaves
                    // the stored sets unchanged.
                    List<IParameterSet> ParameterSets = new List<IParameterSet>();
                    ParameterSets.Add(m_filterParams);
                    ParameterSets.Add(m_rangeParams);
                    return ParameterSets;
                }
                finally
                {
                    Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
                }
            }
            set
            {
                try
                {
                    Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
                    IPSetPeakFilter peakFilter = null;
                    IPSetRangeCollection timeRange = null;
                    // Only the first set of each accepted kind is kept; a later duplicate of the
                    // same kind falls through to the exception, while null entries are skipped.
                    for (int i = 0; i < value.Count; ++i)
                    {
                        if ((value[i] is PSetChromPeakFilter) && peakFilter == null)
                        {
                            peakFilter = value[i] as IPSetPeakFilter;
                        }
                        else if ((value[i] is PSetTimeRangeCollection) && timeRange == null)
                        {
                            timeRange = value[i] as IPSetRangeCollection;
                        }
                        else if (value[i] != null)
                        {
                            // Throwing here happens before either field is assigned, so a rejected
                            // list leaves the previous sets in place.
                            throw new ArgumentException("Unexpected type of ParameterSet: " + value[i].GetType().ToString());
                        }
                    }
                    // A peak filter set is required, but a missing time range defaults to an empty
                    // collection, so after a successful set the range field is never null.
                    if (peakFilter == null)
                        throw new ArgumentException("Missing a required ParameterSet");
                    if (timeRange == null)
                        timeRange = new PSetTimeRangeCollection();

                    // Both fields are assigned only after validation passes, so they change
                    // together or not at all.
                    m_filterParams = peakFilter;
                    m_rangeParams = timeRange;
                }
                finally
                {
                    Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
                }
            }
        }

        /// <summary>
        /// Never read by the shown code.
        /// </summary>
        private int m_version = 1;

        /// <summary>
        /// Access the input parameters for peak picking, such as <code>YThreshold</code>.
        /// </summary>
        public IPSetPeakFilter PeakFilterParameters
        {
            get
            {
                try
                {
                    Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
                    return m_filterParams;
                }
                finally
                {
                    Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
                }
            }
            set
            {
                try
                {
                    Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
                    m_filterParams = value;
                }
                finally
                {
                    Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
                }
            }
        }
        /// <summary>
        /// A list of one or more <code>XRange</code> objects to be used to restrict the XData analyzed.
        /// </summary>
        public IPSetRangeCollection TimeRangeRestrictions
        {
            get
            {
                try
                {
                    Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
                    return m_rangeParams;
                }
                finally
                {
                    Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
                }
            }
            set
            {
                try
                {
                    Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
                    m_rangeParams = value;
                }
                finally
                {
                    Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
                }
            }
        }

        IPSetPeakFilter m_filterParams;
        IPSetRangeCollection m_rangeParams;
        /// <summary>
        /// Every accessor traces its entry and exit through this shared switch, and the finally
        /// block makes sure the exit line is written even when an exception is thrown.
        /// </summary>
        protected static TraceSwitch ts = new TraceSwitch("FindPeaksChrom", "");
    }

    /// <summary>
    /// The <code>FindPeaksMsMsChrom</code> class provides the capability to find peaks in MS/MS chromatography data, also known as EIC.
    /// </summary>
    /// <remarks>
    /// Any class derived from <code>FindPeaks</code> is the primary interface for performing peak identification on the data
    /// that has been preprocessed.  Its interface is available publicly via polymorphism.
    /// </remarks>
    public class FindPeaksMsMsChrom : IFindPeaks
    {
        /// <summary>
        /// Creates a new, initialized FindPeaksMsMsChrom object.
        /// </summary>
        public FindPeaksMsMsChrom()
        {
            // All peak finding is delegated to this engine; the wrapper only adds the cross-peak
            // step after automatic finding.
            m_newClass = new OriginalMsMsInt();
        }

        /// <summary>
        /// Finds any Peaks in MS/MS chromatogram data represented by the <code>XYData</code> object.
        /// </summary>
        /// <param name="fxData">The MS/MS chromatogram data represented by the <code>XYData</code> object.</param>
        /// <param name="parameters">The collection of <code>ParameterSet</code> objects that determine how the peaks are found.</param>
        /// <param name="peakList">Any peaks found.</param>
        void IFindPeaks.FindPeaks(IFXData fxData, IFindPeaksParameters parameters, out IPeakList peakList)
        {
            // Cross-peak attributes are computed only after the engine fills the whole list,
            // because they compare peaks against each other; a null list from the engine would
            // throw here.
            m_newClass.FindPeaks(fxData, parameters, out peakList);
            peakList.ComputeCrossPeakAttributes();
        }

        /// <summary>
        /// Returns <code>true</code> if this particular class supports a capability to find a peak between two limiting points.
        /// </summary>
        bool IFindPeaks.SupportsManualPeakFinding
        {
            get
            {
                return m_newClass.SupportsManualPeakFinding;
            }
        }

        /// <summary>
        /// Returns a new <code>Peak</code> that is constructed from the data provided in the
        /// <code>Parameters</code> collection and adds the corresponding peak information in the <code>PeakList</code>.
        /// </summary>
        /// <remarks>
        /// The <code>Parameters</code> specified by the user parameterize the peak finding algorithm, and the final
        /// two parameter fields specify the x-values where peaks might be found.  The first <code>Parameter</code>
        /// identifies the beginning of peak analysis in the <code>XYData</code> and subsequent <code>Parameter</code>
        /// identifies the end of peak analysis in the <code>XYData</code>.  This <code>FindPeaks</code> method is
        /// different than the FindPeaks method described above in that a limited domain of FXData is analyzed when
        /// <code>FindPeakByTwoParameters</code> is calledso one can search for a peak blindly without having significant
        /// information in the data already (such as the evidence of a single peak with higher peaks on either side of
        /// the peak).
        /// </remarks>
        /// <param name="fxData">The FxData that holds the chromatogram data.</param>
        /// <param name="parameters">
        /// The parameters that define the peak finding algorithm, as well as the range of data in the
        /// <code>XYData</code> that the peak finding algorithm will examine.
        /// </param>
        /// <param name="peakList">Any peaks that were found are added to this list.</param>
        /// <returns>Any peaks found between two <code>Parameter</code> points.</returns>
        IPeak IFindPeaks.ManualPeak(IFXData fxData, IFindPeaksParameters parameters, ref IPeakList peakList)
        {
            // Passed straight through, so manual peaks do not get the cross-peak recomputation
            // that automatic finding does.
            return m_newClass.ManualPeak(fxData, parameters, ref peakList);
        }

        // Member Variables:
        IFindPeaks m_newClass;
   }
}
