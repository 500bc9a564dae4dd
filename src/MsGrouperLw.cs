using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Agilent.MassSpectrometry;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    // This file contains code converts an array of MS peaks from a
    // LwPeakFinder instance into a list of LwMsPeak instances. It 
    // also uses the MSGrouper wrapper to assign charge states and 
    // combine isotopes into MS Species

	/// <summary>
	/// Group MS peaks into isotope clusters and assign charge state. 
	/// </summary>
    /// <remarks>
	/// This class is a wrapper around 
    /// Agilent.MassSpectrometry.ChargeStateAssignmentWrapper, which 
	/// is designed to work with arrays of double precision m/z values. This 
	/// class provides a means to work with instances of LwMsPeak.
    /// </remarks>
	
	public class LwMsIsotopeGrouper
	{
        #region Private Data
        private ChargeStateAssignmentWrapper m_baseGrouper;
        private LwIsotopeGrouperParamWrapper m_parameters;
        private bool m_parametersHaveChanged;
        #endregion

        #region Public Methods
        /// <summary>
        /// Construction
        /// </summary>
        public LwMsIsotopeGrouper()
        {
            // The native grouper is created lazily on first use by GetIsotopeGrouper.
            m_baseGrouper = null;
            m_parameters = new LwIsotopeGrouperParamWrapper();
            m_parametersHaveChanged = true;
        }

        /// <summary>
        /// Sets parameters from parameter set object
        /// </summary>
        /// <param name="parameters">Parameter set</param>
        public void SetParameters(LwIsotopeGrouperParamWrapper parameters)
        {
            // The stored set is replaced only when a compared field differs. It keeps the caller's
            // reference rather than a copy, so later edits to that object are seen without raising
            // the flag.
            if (m_parameters.AccuracyC0 != parameters.AccuracyC0
                || m_parameters.AccuracyC1 != parameters.AccuracyC1
                || m_parameters.DoDeisotope != parameters.DoDeisotope
                || m_parameters.IsotopeModel != parameters.IsotopeModel
                || m_parameters.MaxZ != parameters.MaxZ
                || m_parameters.MinZ != parameters.MinZ
                || m_parameters.SumDeisotopeAbundances != parameters.SumDeisotopeAbundances
                || m_parameters.TreatUnknownsAsOne != parameters.TreatUnknownsAsOne)
            {
                m_parameters = parameters;
                m_parametersHaveChanged = true;
            }
        }

        /// <summary>
        /// Computes charge states for a peak list.
        /// </summary>
        /// <param name="peakList">List of input peaks</param>
        /// <returns>List of updated peaks.</returns>
        public ILwMsPeakList AssignChargeStates(ILwMsPeakList peakList)
        {
            // An empty input comes back as the same instance, not a clone.
            if (peakList.Count == 0)
                return peakList;

            // Only the first peak is checked for m/z units. The rest of the list is assumed to
            // match.
            if (!peakList[0].XIsMz)
                throw new InvalidOperationException("Charge state assignment requires MS peaks to be in m/z units");

            ChargeStateAssignmentWrapper grouper = GetIsotopeGrouper();
            // Settings are pushed to the native grouper only while the change flag is set. This
            // method never clears the flag.
            if (m_parametersHaveChanged)
            {
                grouper.SetParameters(m_parameters.IsotopeModel, m_parameters.MinZ, m_parameters.MaxZ, m_parameters.DoDeisotope,
                                        m_parameters.AccuracyC0 ,m_parameters.AccuracyC1);
            }

            // Copy input peaks as output peaks.
            ILwMsPeakList outputPeaks = peakList.Clone();
            // The output list is ordered by ascending X, and the loop below indexes it by
            // position.
            outputPeaks.Sort(LwPeakAttribute.DataX, SortDirection.LeastFirst);
            // Copy data to arrays
            int numPeaks = peakList.Count;
            // These arrays are parallel. The grouper fills zStates and clusterIds, and yData is
            // overwritten with summed heights when abundances are summed.
            int[] index = new int[numPeaks];
            int[] zStates = new int[numPeaks];
            int[] clusterIds = new int[numPeaks];
            double[] xData = new double[numPeaks];
            double[] yData = new double[numPeaks];
            bool[] wasCorrected = new bool[numPeaks];    // skip if true

            for (int i = 0; i < peakList.Count; ++i)
            {
                ILwMsPeak peak = outputPeaks[i];
                index[i] = i;
                zStates[i] = 0;
                clusterIds[i] = 0;
                xData[i] = peak.CenterX;
                yData[i] = peak.Height;
                wasCorrected[i] = false;
            }

            // Call grouper
            int numIsotopeClusters = grouper.AssignChargeStates(index, xData, yData, zStates, clusterIds);

            // Update Z's of output peaks and update accumulated peak heights
            bool doDeisotope = m_parameters.DoDeisotope;
            bool addDeisotopeAbundance = m_parameters.SumDeisotopeAbundances;
            bool treatUnknownAsOne = m_parameters.TreatUnknownsAsOne;
            // The walk goes from high index to low so that RemoveAt never shifts an index still to
            // be visited.
            for (int iPeaks = numIsotopeClusters - 1; iPeaks >= 0; --iPeaks)
            {
                int clusterId = clusterIds[iPeaks];

                // Accumulate the mass abundance of the leftmost peaks in the cluster
                if (doDeisotope && addDeisotopeAbundance && !wasCorrected[iPeaks])
                {
                    double sumHeight = 0;

                    // This walks back from the current index over peaks of the same cluster,
                    // summing their heights, until it reaches a member with z >= 0, which receives
                    // the sum. Negative z marks members to drop. For example, take index 0 (z 2,
                    // height 100), index 1 (z -1, 60) and index 2 (z -1, 30) in one cluster.
                    // Visiting index 2 stores 190 at index 0, and wasCorrected stops indices 1 and
                    // 0 from being summed again.
                    for (int jPeaks = iPeaks; jPeaks >= 0; --jPeaks)
                    {
                        // If the peak isn't corrected, and the cluster Id's match
                        if (clusterIds[jPeaks] == clusterId)
                        {
                            sumHeight += yData[jPeaks];
                            // Every member reached is flagged, so later iterations do not add its
                            // height into another sum.
                            wasCorrected[jPeaks] = true;

                            if (zStates[jPeaks] >= 0)
                            {
                                yData[jPeaks] = sumHeight;
                                break;
                            }
                        }

                    }
                }

                // If we are deisotoping and this peak in the iso cluster is not 
                // The most abundant one, it is deleted.
                int zState = zStates[iPeaks];

                // Members with negative z are removed only when deisotoping. Otherwise they stay
                // in the list with their charge and height unchanged.
                if ((doDeisotope) && (zState < 0))
                {
                    outputPeaks.RemoveAt(iPeaks);
                }
                else
                {
                    ILwMsPeak outputPeak = outputPeaks[iPeaks];

                    // A z of 0 means the charge is unknown. It is promoted to 1 only when
                    // TreatUnknownsAsOne is set.
                    if (zState == 0)
                        if (treatUnknownAsOne)
                            zState = 1;

                    // Peaks still at z 0 keep their original Z, cluster id and height.
                    if (zState > 0)
                    {
                        // Updates charge state
                        if (zState > 0)
                            outputPeak.Z = (short)zState;

                        // Updates the cluster ID
                        if (clusterId > 0)
                            outputPeak.ClusterId = (short)clusterId;

                        // Updates the peak heights
                        if (addDeisotopeAbundance && yData[iPeaks] != outputPeak.Height)
                            outputPeak.Height = yData[iPeaks];
                    }
                }
            }

            // Return the updated peaks
            return outputPeaks;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Get (or create) the isotope grouper instance.
        /// </summary>
        /// <returns>Grouper in instance.</returns>
        private ChargeStateAssignmentWrapper GetIsotopeGrouper()
        {
            // Create the grouper if needed
            if (m_baseGrouper == null)
            {
                // A freshly created grouper has no settings yet.
                m_baseGrouper = new ChargeStateAssignmentWrapper();

                // Raising the flag makes the next AssignChargeStates call send the current
                // parameters.
                m_parametersHaveChanged = true;
            }

            return m_baseGrouper;
        }
        #endregion
    }

    /// <summary>
    /// Implements ILwMsPeakFinder using pure C# implementation of FindPeaksMsQuad() 
    /// </summary>
    public class LwMsPeakFinder : ILwMsPeakFinder
    {
        #region Private Data
        private LwMsPeakFinderParameters m_parameters;
        private TofPfWrap m_tofPeakFinder;
        private LwMsIsotopeGrouper m_grouper;
        private bool m_parametersHaveChanged;
        #endregion

        #region Setup

        /// <summary>
        /// Construction.
        /// </summary>
        public LwMsPeakFinder()
        {
            // A new parameter set starts with isotope grouping on and no X range limit.
            m_parameters = new LwMsPeakFinderParameters();
            m_tofPeakFinder = new TofPfWrap();
            m_parametersHaveChanged = true;
            m_grouper = new LwMsIsotopeGrouper();
        }
        #endregion

        #region ILwMsPeakFinder implementation
        ILwMsPeakList ILwMsPeakFinder.FindMsPeaks(IFindPeaksParameters parameters, ILwXyData msSpectrum)
        {
            // Only this concrete parameter class carries the settings that FindPeaks reads.
            if (!(parameters is LwMsPeakFinderParameters))
                throw(new ArgumentException("Parameters are not MsLwPeakFinderParameters"));
            if (!msSpectrum.IsMassSpectrum)
                throw new ArgumentException("XY data is not a mass spectrum");

            SetParameters(parameters as LwMsPeakFinderParameters);
            // If the spectrum is not IBDASpecData, the as cast yields null and FindPeaks returns
            // an empty list.
            return FindPeaks(msSpectrum as IBDASpecData);
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Flags and ranges are copied by value. Each nested parameter set is taken by reference,
        /// and only when non-null, so a null in the source keeps the previously held set. Advanced
        /// is not copied here.
        /// </summary>
        private void SetParameters(LwMsPeakFinderParameters parameters)
        {
            // NOTE: Most of our data is structured data containing value types, so we have to assign it rather
            // than set it to a new object.
            // Flag data
            m_parameters.ComputeArea = parameters.ComputeArea;
            m_parameters.ComputeWidth = parameters.ComputeWidth;
            m_parameters.DoIsotopeGrouping = parameters.DoIsotopeGrouping;
            m_parameters.EnableHtCorrections = parameters.EnableHtCorrections;
            m_parameters.EnableLbFilters = parameters.EnableLbFilters;
            m_parameters.EnablePsFilters = parameters.EnablePsFilters;
            m_parameters.LimitPeakXRange = parameters.LimitPeakXRange;
            m_parameters.MaxPeakX = parameters.MaxPeakX;
            m_parameters.MinPeakX = parameters.MinPeakX;
            // Parameter set objects
            if (parameters.Baseline != null)
            {
                m_parameters.Baseline = parameters.Baseline;
            }
            if (parameters.PeakFilters != null)
            {
                m_parameters.PeakFilters = parameters.PeakFilters;
            }
            if (parameters.PeakLocate != null)
            {
                m_parameters.PeakLocate = parameters.PeakLocate;
            }
            if (parameters.Spectrum != null)
            {
                m_parameters.Spectrum = parameters.Spectrum;
            }

            // IsotopeGrouping is assigned even when null. Grouping is then skipped in FindPeaks.
            m_parameters.IsotopeGrouping = parameters.IsotopeGrouping;

            // This forces the TOF peak finder to reload its settings on the next profile TOF call.
            m_parametersHaveChanged = true;
        }

        /// <summary>
        /// Find peaks in centroid data.
        /// </summary>
        /// <param name="specData">XY data of the spectrum.</param>
        /// <returns>List of peaks.</returns>
        /// <remarks>
        /// This method just massages the data into MsLwPeak format, because
        /// the algorithm to find peaks (for this data natively in LwPeak format) 
        /// is in the wrapper.
        /// </remarks>
        private ILwMsPeakList FindPeaks(IBDASpecData specData)
        {
            // Initialize
            ILwMsPeakList peaks = new LwMsPeakList();
            if (specData == null)
                return peaks;

            // Screen for invalid or incomplete data
            switch (specData.SpectrumType)
            {
                // Only these spectrum types are processed. Any other type yields an empty list
                // before the storage mode is examined.
                case SpecType.MassSpectrumCentroid:
                case SpecType.MassSpectrumHistCentroid:
                case SpecType.MassSpectrumDcPeakCentroid:
                case SpecType.MassSpectrumImprovedPeps:
                    break;
                default:
                    return peaks;
            }

            // Profile versus centroid decides the path: TOF profile goes to the native finder,
            // other profile data to FindPeaksMsQuad, and centroid data to FindPeaksCentroid.
            bool isProfile = (specData.MSStorageMode == MSStorageMode.ProfileMassSpectrum);

            // Both TOF and QTOF devices count as TOF.
            bool isTof = ((specData.DeviceType == DeviceType.TOF) || (specData.DeviceType == DeviceType.QTOF));

            // The profile data can either be processed by native FindPeaks or be
            // processed by FindPeaksMsQuad. The second method is used if the
            // device is a sector, Q, IT, Qit, or is unspecified.
            if (isProfile)
            {
                if (isTof)
                {
                    // Profile TOF spectra with fewer than 5 points are not searched and yield no
                    // peaks.
                    if (specData.YArray.Length < 5)
                        return peaks;

                    peaks = FindPeaksTofProfile(specData);
                }
                else
                {
                    FindPeaksMsQuad msQuad = new FindPeaksMsQuad();
                    peaks = msQuad.FindMsPeaksLw(specData.XArray, specData.YArray, m_parameters.PeakFilters);
                }
            }
            else
            {
                // A centroid spectrum with no points yields no peaks.
                if (specData.YArray.Length < 1)
                    return peaks;

                peaks = FindPeaksCentroid(specData);
            }

            // Group the results
            if (m_parameters.IsotopeGrouping != null && m_parameters.DoIsotopeGrouping)
            {
                // The grouper replaces its stored settings only when a compared field differs.
                m_grouper.SetParameters (m_parameters.IsotopeGrouping);
                peaks = m_grouper.AssignChargeStates (peaks) ;
            }

            // Return results
            return peaks;
        }

        /// <summary>
        /// Finds peaks in a centroid spectrum.
        /// </summary>
        /// <param name="iSpecData">X/Y array pair.</param>
        /// <returns>List of peaks found.</returns>
        /// <remarks>
        /// The centroid peak finder does not support baselines, chunking,
        /// or any of the high-end filters (MaxPeakCount is supported).
        /// </remarks>
        private ILwMsPeakList FindPeaksCentroid(IBDASpecData iSpecData)
        {
            // Initialize the array pointers
            ILwMsPeakList ClusterPeaks = new LwMsPeakList();
            double[] XData = iSpecData.XArray;
            float[] YData = iSpecData.YArray;
            int StartIndex = 0;
            int EndIndex = YData.Length - 1;

            // Restrict the start and end indexes, if required
            if (m_parameters.LimitPeakXRange)
            {
                double startX = m_parameters.MinPeakX;
                double endX = m_parameters.MaxPeakX;

                // Both bounds at zero means "no limit", even when LimitPeakXRange is set. A single
                // nonzero bound still searches with the other bound at 0.
                if ((startX != 0) || (endX != 0))
                {
                    // Find restricted start index
                    StartIndex = Array.BinarySearch(XData, startX);
                    // Array.BinarySearch returns the bitwise complement of the insertion point
                    // when the value is absent, so ~ gives the first index whose X is at least
                    // startX. For example, with X {100, 200, 300} and startX 150, the search
                    // returns -2 and ~(-2) is 1.
                    if (StartIndex < 0)
                        StartIndex = ~StartIndex;

                    // Find restricted end index
                    EndIndex = Array.BinarySearch(XData, endX);
                    // For the end bound, the insertion point is the first index whose X is above
                    // endX, so it is stepped back one to reach the last index at or below endX.
                    // With X {100, 200, 300} and endX 250, ~(-3) is 2, which then becomes 1.
                    if (EndIndex < 0)
                    {
                        EndIndex = ~EndIndex;
                        // This keeps EndIndex from going negative when endX lies below every X.
                        // Index 0 is then kept as the end.
                        if (EndIndex > 0)
                            --EndIndex;
                    }
                }
            }

            // If the restricted range is empty, return.
            if ((StartIndex >= XData.Length) || (EndIndex < StartIndex))
                return ClusterPeaks;

            // Restrict the X and Y array pointers
            int numPoints = EndIndex - StartIndex + 1;

            double[] xAxis = new double[numPoints];
            Array.Copy(XData, StartIndex, xAxis, 0, numPoints);
            XData = xAxis;
            
            float[] yAxis = new float[numPoints];
            Array.Copy(YData, StartIndex, yAxis, 0, numPoints);
            YData = yAxis;

            // Sort by abundance
            Array.Sort(YData, XData);

            // YData was just sorted ascending with XData carried along, so the last element is the
            // largest height. The range check above guarantees at least one point.
            double maxY = YData[YData.Length - 1];

            // Compute the abundance threshold
            double threshold = 0.0;
            PeakFilterParamWrapper filters = m_parameters.PeakFilters;
            // The threshold ends up as the larger of the absolute and the percent-of-max
            // thresholds. For example, with maxY 2000, Pct 5 and Abs 50, the percent term is 100
            // and wins.
            if (filters.PkHtThresholdAbs > 0 && filters.PkHtThresholdAbs > threshold)
            {
                threshold = filters.PkHtThresholdAbs;
            }
            if (filters.PkHtThresholdPct > 0)
            {
                double testThreshold = (maxY * filters.PkHtThresholdPct / 100.0);
                if (testThreshold > threshold)
                {
                    threshold = testThreshold;
                }
            }

            StartIndex = 0;
            if (threshold > 0)
            {
                try
                {
                    // YData is ascending here, so the complement of the insertion point is the
                    // first index at or above the threshold. When heights repeat and one equals
                    // the threshold exactly, BinarySearch may return any one of the equal entries.
                    StartIndex = Array.BinarySearch(YData, (float)threshold);
                    if (StartIndex < 0)
                        StartIndex = ~StartIndex;
                }
                catch (Exception e)
                {
                    string message = e.Message;
                    // No action...
                }
            }

            // Every height is below the threshold, so the result is empty.
            if (StartIndex >= YData.Length)
                return ClusterPeaks;

            // Apply the max peak count
            int filteredCount = YData.Length - StartIndex;
            if (filters.MaxPeakCount > 0 && filteredCount > filters.MaxPeakCount)
            {
                // This keeps only the MaxPeakCount tallest peaks by skipping more from the low
                // end. For example, 120 peaks pass the threshold with MaxPeakCount 50, so
                // StartIndex moves up by 70.
                StartIndex += filteredCount - (int)filters.MaxPeakCount;
            }

            // Update the XY data
            if (StartIndex > 0)
            {
                // The arrays are trimmed only when something was cut. A StartIndex of 0 keeps the
                // original arrays.
                numPoints = YData.Length - StartIndex;

                double[] newXAxis = new double[numPoints];
                Array.Copy(XData, StartIndex, newXAxis, 0, numPoints);
                XData = newXAxis;

                float[] newYAxis = new float[numPoints];
                Array.Copy(YData, StartIndex, newYAxis, 0, numPoints);
                YData = newYAxis;
            }

            // Sort peaks by X over the new segment.
            Array.Sort(XData, YData);

            // Populate the list of peaks
            bool xIsMz = iSpecData.IsDataInMassUnit;
            for (int i = 0; i < XData.Length; ++i)
            {
                ILwMsPeak tempPeak = new LwMsPeak();
                tempPeak.CenterX = XData[i];
                tempPeak.XIsMz = xIsMz;
                tempPeak.Height = (double)YData[i];

                // A height above 0.4 of the abundance limit marks the peak as truncated. The same
                // 0.4 is the SaturationThreshold default that LwTofPfParameters sets.
                if (YData[i] > 0.4 * iSpecData.AbundanceLimit)
                    tempPeak.Warning = LwPeakWarning.PeakTruncated;

                tempPeak.ApexY = (double)YData[i];
                // Start and end index refer to positions in the trimmed, X-sorted arrays, not in
                // the input spectrum. Each centroid is a single point, so both are the same.
                tempPeak.StartIndex = i;
                tempPeak.EndIndex = i;

                ClusterPeaks.Add(tempPeak);
            }

            return ClusterPeaks;

        }

        /// <summary>
        /// Finds peaks in a profile-mode TOF spectrum.
        /// </summary>
        /// <param name="iSpecData">X/Y array pair.</param>
        /// <returns>List of peaks found.</returns>
        private ILwMsPeakList FindPeaksTofProfile(IBDASpecData iSpecData)
        {
            // Default local parameters.
            SpectrumParamWrapper spectrum = m_parameters.Spectrum;
            int countsPerTrans = spectrum.MaxCountsPerTrans;
            double caltA = spectrum.CalA;
            double calTo = spectrum.CalTo;
            bool xIsTime = true;  // Don't really know at this point. Will have to update if it becomes an issue.
            // Without a TOF calibration the X axis is taken as time. With a calibration, X is time
            // unless ApexCalibration() reports true.
            if ((iSpecData != null) && (iSpecData.TofCalibration != null))
            {
                xIsTime = !iSpecData.TofCalibration.ApexCalibration();
            }

            // Need to see if the settings should be adjusted
            m_parametersHaveChanged |= m_parameters.AdjustPeakFindParameters(iSpecData);
            spectrum = m_parameters.Spectrum;

            // Transfer parameters to peak finder
            if (m_parametersHaveChanged)
            {
   				// All settings go to the native finder in one pass, and only when something
   				// changed. The flag is cleared afterwards.
   				m_tofPeakFinder.SetParameters (spectrum, m_parameters.Baseline, m_parameters.PeakLocate, m_parameters.PeakFilters );
				m_tofPeakFinder.SetAdvancedParameters (m_parameters.Advanced) ;
                m_tofPeakFinder.EnableHtCorrection (m_parameters.EnableHtCorrections);
                m_tofPeakFinder.EnableLbFilters (m_parameters.EnableLbFilters);
                m_tofPeakFinder.EnablePsFilters (m_parameters.EnablePsFilters);
                m_parametersHaveChanged = false;
            }

            // Call peak finder
            bool splitPeaks = true;
            // Zero bounds are passed when the X range is not limited.
            double minPeakX = 0;
            double maxPeakX = 0;
            if (m_parameters.LimitPeakXRange)
            {
                minPeakX = m_parameters.MinPeakX;
                maxPeakX = m_parameters.MaxPeakX;
            }

            ILwMsPeak[] peaks = m_tofPeakFinder.FindPeaksLw(
                iSpecData.XArray,
                iSpecData.YArray, 
                iSpecData.AbundanceLimit,
                minPeakX, maxPeakX,
                xIsTime,
                m_parameters.ComputeWidth, 
                m_parameters.ComputeArea,
                splitPeaks);

            ILwMsPeak[] nativePeaks = peaks;

            // Return peaks
            LwMsPeakList retVal = new LwMsPeakList();
            // The native result array is copied into a new list owned by the returned peak list.
            retVal.Peaks = new List<ILwMsPeak>(nativePeaks);
            return retVal;
        }
        #endregion
    }
    #region Parameter Classes

    /// <summary>
	/// Isotope Grouping Options. These options apply to the LwMsIsotopeGrouper
    /// wrapper (basically, they are settings for the charge-state assignment algorithm). 
	/// You may safely instantiate this parameter set using ( = new ... ) and
	/// modify individual parameters. 
	/// </summary>
    public class LwIsotopeGrouperParamWrapper
    {
		/// <summary>
		/// Isotope model for the spectrum. Should always be "Unknown" for peptides
		/// </summary>
		public IsotopeModel IsotopeModel = IsotopeModel.Unknown;

		/// <summary>
		/// The following limits recognition to isotope clusters within
		/// a specific range of charges.
		/// </summary>
		public short MinZ = 0;
		/// <summary>
		/// The default charge range is 0 to 2.
		/// </summary>
		public short MaxZ = 2;

		/// <summary>
		/// When true, only the first isotope in each cluster is retained in
		/// the peak list and all lower abundance isotope peaks are removed.
		/// In this case the abundance of the remaining member peak typically
		/// includes the abundances of all the peaks thaat were members of the 
		/// isotope cluster.
		/// </summary>
		public bool DoDeisotope = false;

		/// <summary>
		/// The GrouperAccuracy parameter controls the tolerance that is acceptable
		/// in assigning charge states. It has the form c0 + c1 * M, where c0 is
		/// the absolute tolerance (mass-independent) and c1 times M is a term that is
		/// proportional to M, so that as M increases, the tolerance increases. Setting
		/// either c0 or c1 to zero disables the associated tolerance term. Note that
		/// when c0 = 0 and c1 = 0, charge state recognition is turned off, and the
		/// resulting peak list has all charge states set to 0.
		/// </summary>
		public double AccuracyC0 = 2.5e-3;
		/// <summary>
		/// The tolerance is C0 + C1 * M. With these defaults at M = 1000 it is 2.5e-3 + 7e-3 =
		/// 0.0095.
		/// </summary>
		public double AccuracyC1 = 7e-6;

		/// <summary>
		/// Treat unknowns as ones.  If Z is unknown, set it to one.
		/// </summary>
		public bool TreatUnknownsAsOne = false;

		/// <summary>
		/// If true, the abundance of deisotoped peaks is summed and assigned
		/// to the first peak in each isotope cluster. When true, only the first peak 
		/// in the cluster is retained.
		/// </summary>
		public bool SumDeisotopeAbundances = true;

        /// <summary>
        /// Default Construction
        /// </summary>
		public LwIsotopeGrouperParamWrapper ()
		{ }

        /// <summary>
        /// Construction from another instance.
        /// </summary>
		public LwIsotopeGrouperParamWrapper (LwIsotopeGrouperParamWrapper src)
		{
			// All eight fields are value types, so the copy shares nothing with src.
			this.AccuracyC0 = src.AccuracyC0 ;
			this.AccuracyC1 = src.AccuracyC1 ;
			this.DoDeisotope = src.DoDeisotope ;
			this.IsotopeModel = src.IsotopeModel ;
			this.MinZ = src.MinZ ;
			this.MaxZ = src.MaxZ ;
			this.SumDeisotopeAbundances = src.SumDeisotopeAbundances ;
			this.TreatUnknownsAsOne = src.TreatUnknownsAsOne ;
		}

		// Get a copy of a parameter set
		public	LwIsotopeGrouperParamWrapper	Clone ()
		{
			return new LwIsotopeGrouperParamWrapper (this);
		}
	}

    /// <summary>
    /// All parameters on screen for LwMsPeakFinder
    /// </summary>
    public class LwMsPeakFinderParameters : IFindPeaksParameters
    {
        #region Private data - parameters

        // Parameter sets
        Agilent.MassSpectrometry.BaselineParamWrapper m_baselineParams;
        Agilent.MassSpectrometry.PeakLocateParamWrapper m_peakLocateParams;
        Agilent.MassSpectrometry.SpectrumParamWrapper m_spectrumParams;
        Agilent.MassSpectrometry.PeakFilterParamWrapper m_peakFilterParams;
        Agilent.MassSpectrometry.AdvancedParamWrapper m_advancedParams;
        LwIsotopeGrouperParamWrapper m_msGrouperParams;

        // Flags
        bool m_doIsotopeGrouping;
        bool m_computeArea;
        bool m_computeWidth;
        bool m_doHtCorrections;
        bool m_doPsFiltering;
        bool m_doLbFiltering;
        bool m_doLimitPeakXRange;
        double m_minPeakX;
        double m_maxPeakX;

        #endregion

        #region Setup

        /// <summary>
        /// Creates the TOF peak find parameters from the given parameter sets.
        /// </summary>
        /// <param name="iPsetTofPf">Tof peak finder PSet.</param>
        /// <param name="iPsetPkFilter">Peak filter PSet.</param>
        /// <param name="iPsetChargeState">Charge state assigner PSet.</param>
        /// <returns>The peak find parameters.</returns>
        public static IFindPeaksParameters LwTofPfParameters(IPSetTofPeakFinder iPsetTofPf, IPSetPeakFilter iPsetPkFilter,
                    IPSetChargeStateAssignment iPsetChargeState)
        {
            // Create the empty set
            LwMsPeakFinderParameters findPeaksParameters = new LwMsPeakFinderParameters();

            // Transfer the TOF peak find parameters.
            if (iPsetTofPf != null)
            {
                PSetTofPeakFinder psetTofPf = iPsetTofPf as PSetTofPeakFinder;
                findPeaksParameters.LimitPeakXRange = psetTofPf.DoRestrictXRange;
                if (findPeaksParameters.LimitPeakXRange)
                {
                    findPeaksParameters.MinPeakX = psetTofPf.RestrictedXRange.Start;
                    findPeaksParameters.MaxPeakX = psetTofPf.RestrictedXRange.End;
                }
                

                // The baseline and peak-locate objects are edited in place through the property
                // getters, so the changes land in findPeaksParameters.
                Agilent.MassSpectrometry.BaselineParamWrapper baseline = findPeaksParameters.Baseline;
                baseline.ChunkSize = (int)iPsetTofPf.BaselineChunkSize;
                baseline.FracSkip = iPsetTofPf.BaselineFractionSkip;
                baseline.FracUse = iPsetTofPf.BaselineFractionUse;
                baseline.MinChunks = (int)iPsetTofPf.BaselineMinimumChunks;
                baseline.FastBaseline = iPsetTofPf.FastBaseline;
                
                Agilent.MassSpectrometry.PeakLocateParamWrapper peakLocate = findPeaksParameters.PeakLocate;
                peakLocate.MaxSpikeWidth = (int)iPsetTofPf.DetectMaximumSpikeWidth;
                peakLocate.RequiredValley = iPsetTofPf.DetectRequiredValley;

            }
            

            // The spectrum parameters have these defaults
            Agilent.MassSpectrometry.SpectrumParamWrapper spectrum = findPeaksParameters.Spectrum;
            // These spectrum defaults are applied whether or not a TOF parameter set is given.
            spectrum.SaturationThreshold = 0.4;
            spectrum.XIsTime = false;
            spectrum.CalA = 0.0;
            spectrum.CalTo = 0.0;
            spectrum.MaxCountsPerTrans = 0;

            // The flags controlling high-end features have these defaults
            findPeaksParameters.EnableHtCorrections = true;
            findPeaksParameters.EnableLbFilters = true;
            findPeaksParameters.EnablePsFilters = true;

            // Transfer the peak filter parameters
            if (iPsetPkFilter != null)
            {
                // Initial state has no filters set
                Agilent.MassSpectrometry.PeakFilterParamWrapper peakFilters = findPeaksParameters.PeakFilters;
                // The filters are reset to "none" only when a filter parameter set is supplied.
                // Otherwise the wrapper's own defaults stay.
                peakFilters.MaxPeakCount = 0;
                peakFilters.PkHtThresholdAbs = 0.0;
                peakFilters.PkHtThresholdDisplay = 0.0;
                peakFilters.PkHtThresholdPct = 0.0;
                peakFilters.PkSNRThreshold = 0.0;
                peakFilters.SummedSpectra = 1;

                // High-end features
                IPSetMsPeakFilter peakFilter = iPsetPkFilter as IPSetMsPeakFilter;
                // Height corrections and label-based filters follow the parameter set only when it
                // is an IPSetMsPeakFilter. Otherwise both stay on.
                if (peakFilter != null)
                {
                    findPeaksParameters.EnableHtCorrections = peakFilter.EnableHtCorrections;
                    findPeaksParameters.EnableLbFilters = peakFilter.EnableAdvancedFilters;
                }

                // Now set the filters
                if (iPsetPkFilter.FilterTypeIsEnabled(PeakFilterType.Disable))
                {
                    // With filtering disabled, only the display threshold is kept and peak-shape
                    // filters are turned off. The count and height filters stay at zero.
                    peakFilters.PkHtThresholdDisplay = iPsetPkFilter.DisplayThreshold;
                    findPeaksParameters.EnablePsFilters = false;
                }
                else
                {
                    // Each filter type is applied only when enabled. Disabled types stay at zero,
                    // which the centroid path treats as no filter.
                    if (iPsetPkFilter.FilterTypeIsEnabled(PeakFilterType.MaxPeakCount))
                    {
                        peakFilters.MaxPeakCount = (int)iPsetPkFilter.MaximumPeakCount;
                    }

                    if (iPsetPkFilter.FilterTypeIsEnabled(PeakFilterType.AbsoluteHeight))
                    {
                        peakFilters.PkHtThresholdAbs = iPsetPkFilter.PeakHeightAbsThreshold;
                    }

                    if (iPsetPkFilter.FilterTypeIsEnabled(PeakFilterType.RelativeHeight))
                    {
                        peakFilters.PkHtThresholdPct = iPsetPkFilter.PeakHeightPctThreshold;
                    }

                    if (iPsetPkFilter.FilterTypeIsEnabled(PeakFilterType.SignalToNoise))
                    {
                        peakFilters.PkSNRThreshold = iPsetPkFilter.SignalToNoiseThreshold;
                    }
                }
                
            }

            // Transfer the charge-state assignment parameters
            if (iPsetChargeState != null)
            {
                // This local is the same object the property returns, so setting its fields
                // changes findPeaksParameters.IsotopeGrouping.
                LwIsotopeGrouperParamWrapper m_msGrouperParams = findPeaksParameters.IsotopeGrouping;
            
                // Without a maximum charge limit, the range is 1 to 99. A minimum below 1 keeps
                // the default of 1, and the minimum is read only when the maximum is limited.
                short tempMinCharge = 1;
                short tempMaxCharge = 99;
                if (iPsetChargeState.LimitMaxChargeState)
                {
                    tempMaxCharge = (short)iPsetChargeState.MaximumChargeState;
                    if (iPsetChargeState.MinimumChargeState >= 1)
                    {
                        tempMinCharge = (short)iPsetChargeState.MinimumChargeState;
                    }
                }
                m_msGrouperParams.MinZ = tempMinCharge;
                m_msGrouperParams.MaxZ = tempMaxCharge;
                m_msGrouperParams.AccuracyC0 = iPsetChargeState.AbsoluteTolerance;
                // The relative tolerance is converted from ppm to a fraction. For example, 7 ppm
                // becomes 7e-6.
                m_msGrouperParams.AccuracyC1 = iPsetChargeState.RelativeTolerance / 1E+06;

                // Any model not listed maps to Unknown.
                switch (iPsetChargeState.IsotopeModel)
                {
                    case IsotopeModelType.Peptide:
                        m_msGrouperParams.IsotopeModel = IsotopeModel.Peptide;
                        break;
                    case IsotopeModelType.SolidSlope:
                        m_msGrouperParams.IsotopeModel = IsotopeModel.SolidSlope;
                        break;
                    case IsotopeModelType.StepFunction:
                        m_msGrouperParams.IsotopeModel = IsotopeModel.StepFunction;
                        break;
                    default:
                        m_msGrouperParams.IsotopeModel = IsotopeModel.Unknown;
                        break;
                }

                m_msGrouperParams.TreatUnknownsAsOne = iPsetChargeState.TreatUnknownAsSinglyCharged;
                m_msGrouperParams.SumDeisotopeAbundances = iPsetChargeState.SumDeisotopedAbundances;
                m_msGrouperParams.DoDeisotope = iPsetChargeState.Deisotope;
            }

            // Return parameters
            return findPeaksParameters;

        }

        /// <summary>
        /// Construction.
        /// </summary>
        public LwMsPeakFinderParameters()
        {
            // Create all the parameter sets
            m_baselineParams = new BaselineParamWrapper();
            m_peakLocateParams = new PeakLocateParamWrapper();
            m_spectrumParams = new SpectrumParamWrapper();
            m_peakFilterParams = new PeakFilterParamWrapper();
            m_advancedParams = new AdvancedParamWrapper();
            m_msGrouperParams = new LwIsotopeGrouperParamWrapper();

            // Create and initialize the various data members
            m_doIsotopeGrouping = true;
            m_computeArea = true;
            m_computeWidth = true;
            m_doHtCorrections = true;
            m_doPsFiltering = true;
            m_doLbFiltering = true;
            m_doLimitPeakXRange = false;
            m_minPeakX = 0.0;
            m_maxPeakX = 0.0;
        }

        /// <summary>
        /// Construction from another object.
        /// </summary>
        /// <param name="src">The object used for construction.</param>
        public LwMsPeakFinderParameters(LwMsPeakFinderParameters src)
        {
            // Initialize the data members with scalar data
            m_computeArea = src.m_computeArea;
            m_doHtCorrections = src.m_doHtCorrections;
            m_doIsotopeGrouping = src.m_doIsotopeGrouping;
            m_doLbFiltering = src.m_doLbFiltering;
            m_doLimitPeakXRange = src.m_doLimitPeakXRange;
            m_doPsFiltering = src.m_doPsFiltering;
            m_computeWidth = src.m_computeWidth;
            m_maxPeakX = src.m_maxPeakX;
            m_minPeakX = src.m_minPeakX;

            // Clone the parameter sets
            m_baselineParams = null;
            m_msGrouperParams = null;
            m_peakFilterParams = null;
            m_advancedParams = null;
            m_peakLocateParams = null;
            m_spectrumParams = null;

            if (src.m_baselineParams != null)
            {
                m_baselineParams = new BaselineParamWrapper(src.m_baselineParams);
            }

            if (src.m_msGrouperParams != null)
            {
                m_msGrouperParams = new LwIsotopeGrouperParamWrapper(src.m_msGrouperParams);
            }

            if (src.m_peakFilterParams != null)
            {
                m_peakFilterParams = new PeakFilterParamWrapper(src.m_peakFilterParams);
            }

            if (src.m_advancedParams != null)
            {
                m_advancedParams = new AdvancedParamWrapper(src.m_advancedParams);
            }

            if (src.m_peakLocateParams != null)
            {
                m_peakLocateParams = new PeakLocateParamWrapper(src.m_peakLocateParams);
            }

            if (src.m_spectrumParams != null)
            {
                m_spectrumParams = new SpectrumParamWrapper(src.m_spectrumParams);
            }
        }

        /// <summary>
        /// Adjust the peak find parameters based on the TOF characteristics.
        /// </summary>
        /// <param name="specData">The XY data for the spectrum.</param>
        /// <returns>True if any of the parameters changed.</returns>
        public bool AdjustPeakFindParameters(IBDASpecData specData)
        {
            // Verify parameters are available
            if (specData == null)
            {
                // Without spectrum data nothing is adjusted, so no change is reported.
                return false;
            }

            // AdjustPeakFindParameters takes the sets by ref and needs an Advanced set. The call
            // may also replace the Spectrum or Advanced objects held here.
            if (m_advancedParams == null)
            {
                m_advancedParams = new AdvancedParamWrapper();
            }

            return BdaPeakFindUtilities.AdjustPeakFindParameters(ref m_spectrumParams, ref m_advancedParams, specData);
            
        }
        #endregion

        #region Parameter Properties

        /// <summary>
        /// Baseline parameters in the wrapper class.
        /// </summary>
        public Agilent.MassSpectrometry.BaselineParamWrapper Baseline
        {
            get
            {
                return m_baselineParams;
            }
            set
            {
                m_baselineParams = value;
            }
        }

        /// <summary>
        /// Peak locating parameters declared in the wrapper class.
        /// </summary>
        public Agilent.MassSpectrometry.PeakLocateParamWrapper PeakLocate
        {
            get
            {
                return m_peakLocateParams;
            }
            set
            {
                m_peakLocateParams = value;
            }
        }

        /// <summary>
        /// Spectrum parameters declared in the wrapper clas.
        /// </summary>
        public Agilent.MassSpectrometry.SpectrumParamWrapper Spectrum
        {
            get
            {
                return m_spectrumParams;
            }
            set
            {
                m_spectrumParams = value;
            }
        }

        /// <summary>
        /// Peak filter parameters declared in the wrapper class.
        /// </summary>
        public Agilent.MassSpectrometry.PeakFilterParamWrapper PeakFilters
        {
            get
            {
                return m_peakFilterParams;
            }
            set
            {
                m_peakFilterParams = value;
            }
        }

        /// <summary>
        /// Advanced parameters and options declared in the wrapper class.
        /// </summary>
        public Agilent.MassSpectrometry.AdvancedParamWrapper Advanced
        {
            get
            {
                return m_advancedParams;
            }
            set
            {
                m_advancedParams = value;
            }
        }

        /// <summary>
        /// Isotope grouping parameters and options declared in the wrapper class.
        /// </summary>
        public LwIsotopeGrouperParamWrapper IsotopeGrouping
        {
            get
            {
                return m_msGrouperParams;
            }
            set
            {
                m_msGrouperParams = value;
            }
        }
        
        /// <summary>
        /// Flag for isotope grouping.
        /// </summary>
        public bool DoIsotopeGrouping
        {
            get
            {
                return m_doIsotopeGrouping;
            }
            set
            {
                m_doIsotopeGrouping = value;
            }
        }

        /// <summary>
        /// Flag for computing area during peak finding.
        /// </summary>
        public bool ComputeArea
        {
            get
            {
                return m_computeArea;
            }
            set
            {
                m_computeArea = value;
            }
        }

        /// <summary>
        /// Flag for computing width during peak finding.
        /// </summary>
        public bool ComputeWidth
        {
            get
            {
                return m_computeWidth;
            }
            set
            {
                m_computeWidth = value;
            }
        }

        /// <summary>
        /// Flag for enabling height corrections.
        /// </summary>
        public bool EnableHtCorrections
        {
            get
            {
                return m_doHtCorrections;
            }
            set
            {
                m_doHtCorrections = value;
            }
        }

        /// <summary>
        /// Flag for enabling peak shape filtering.
        /// </summary>
        public bool EnablePsFilters
        {
            get
            {
                return m_doPsFiltering;
            }
            set
            {
                m_doPsFiltering = value;
            }
        }

        /// <summary>
        /// Flag for enabling label-based filtering.
        /// </summary>
        public bool EnableLbFilters
        {
            get
            {
                return m_doLbFiltering;
            }
            set
            {
                m_doLbFiltering = value;
            }
        }

        /// <summary>
        /// Flag for limiting peak start and end X.
        /// </summary>
        public bool LimitPeakXRange
        {
            get
            {
                return m_doLimitPeakXRange;
            }
            set
            {
                m_doLimitPeakXRange = value;
            }
        }

        /// <summary>
        /// Minimum peak start.
        /// </summary>
        public double MinPeakX
        {
            get
            {
                return m_minPeakX;
            }
            set
            {
                m_minPeakX = value;
            }
        }

        /// <summary>
        /// Maximum peak end.
        /// </summary>
        public double MaxPeakX
        {
            get
            {
                return m_maxPeakX;
            }
            set
            {
                m_maxPeakX = value;
            }
        }
        #endregion

        #region Utilities

        /// <summary>
        /// Clone the parameters.
        /// </summary>
        /// <returns>The cloned parameters</returns>
        public LwMsPeakFinderParameters Clone()
        {
            return new LwMsPeakFinderParameters(this);
        }

        #endregion 

        #region IFindPeaksParameters implementation
        /// <summary>
        /// Always returns null
        /// </summary>
        /// <param name="desiredType">Not used</param>
        /// <returns>Always returns null.</returns>
        IParameterSet IFindPeaksParameters.ParameterSetByType(Type desiredType)
        {
            // This parameter class does not expose generic parameter sets through the interface.
            return null;
        }

        /// <summary>
        /// Always returns null
        /// </summary>
        List<IParameterSet> IFindPeaksParameters.ParameterSets
        {
            get
            {
                return null;
            }
            // Assigned values are discarded.
            set
            {
            }
        }

        /// <summary>
        /// Always returns null
        /// </summary>
        IPSetPeakFilter IFindPeaksParameters.PeakFilterParameters
        {
            get
            {
                return null;
            }
            set
            {
            }
        }
        #endregion

        #region IParameters implementation
        /// <summary>
        /// PeakFilters and PeakLocate must be non-null, because both are dereferenced here.
        /// </summary>
        public string ToStringWithDetails()
        {
            StringBuilder msg = new StringBuilder();
            msg.AppendLine(string.Format("LwMsPeakFinderParameters.PeakFilters: ThresholdAbs={0}; ThresholdPercent={1}; ",
                        PeakFilters.PkHtThresholdAbs, PeakFilters.PkHtThresholdPct) + 
                        string.Format("SNR_Threshold={0}; MaxPeakCount={1}", PeakFilters.PkSNRThreshold, PeakFilters.MaxPeakCount));
            msg.AppendLine(string.Format("LwMsPeakFinderParameters.PeakLocation:  MaxSpikeWidth={0}; RequiredValley={1}",
                        PeakLocate.MaxSpikeWidth, PeakLocate.RequiredValley));
            return msg.ToString();

        }
        #endregion
    }
    #endregion
}
