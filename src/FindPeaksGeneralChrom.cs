/*
 * Finds peaks in a chromatogram and turns them into chromatogram peaks in minutes. The
 * chromatogram's points are first converted into a Y-scaled buffer of interleaved millisecond and
 * intensity values, which the RTE integration algorithm then processes, and each result record
 * becomes one peak. Automatic finding (FindPeaks) and manual integration (ManualPeak,
 * FindManualPeak) both start with a validate step that stores the chromatogram and the parameter
 * sets in instance fields, and the later steps read those fields. Both paths rerun the algorithm
 * with a Y scale factor ten times smaller when a corrected area reaches Int32.MaxValue. They then
 * build the peak list, post-process it and record the algorithm in the processing history. Two
 * static helpers write the algorithm's input and raw output to comma-separated text files.
 */
using System;
using System.Text;
using System.IO;
using System.Collections.Generic;

namespace Agilent.MassSpectrometry.DataAnalysis
{
	/// <summary>
	/// The parameter fields are cleared and refilled by every validate call, so they always hold
	/// the sets of the most recent integration on this instance.
	/// </summary>
	public class FindPeaksGeneralChrom : FindPeaksChromBase, IFindPeaks
	{
		/// <summary>
		/// Overwritten with "Integrate" or "Manual Integrate" just before each processing-history
		/// update, so its starting value only matters until the first integration.
		/// </summary>
		private string m_algorithmName          = "Integrate";
		/// <summary>
		/// Variation, version and author are passed unchanged into the AlgorithmInfo built by
		/// UpdateProcessingHistory.
		/// </summary>
		private string m_algorithmVariationName = "General";
		private string m_algorithmVersion       = "1.0.0.0";
		private string m_algorithmAuthor        = "Agilent Technologies, Inc.";

		// some intermediate values that are passed between different integration methods
		private IPSetRTEIntegrator  m_rteParams;
		/// <summary>
		/// Used both for the area threshold in SetRTEParameters and, on the automatic path only,
		/// for FilterAndPostProcessPeakList.
		/// </summary>
		private IPSetPeakFilter     m_filterParams;
		/// <summary>
		/// Set only by the automatic path; the manual validate step leaves it null, so manual
		/// integration never applies time ranges.
		/// </summary>
		private IPSetRangeCollection m_rangeParams;
		/// <summary>
		/// Set only by the manual validate step; it supplies the two user-picked baseline points
		/// and the bad-baseline test flag.
		/// </summary>
		private IPSetManualIntegration m_manIntParams;

  
		/// <summary>
		/// Passes DataUnit.Minute to the base, which matches the minute units this class writes
		/// into peak coordinates.
		/// </summary>
		public FindPeaksGeneralChrom() : 
			base(DataUnit.Minute, 0.0)
		{
		}

		/// <summary>
		/// Writes a "name, value" line for each algorithm parameter, then an "Index, X, Y" table. X
		/// comes from the slot that XDATA returns, and Y comes from the slot after it, which
		/// matches the interleaved layout that ConvertChromatogramToRTE writes. Values therefore
		/// appear in milliseconds and in scaled Y units, not in chromatogram units. Floating values
		/// use 12 decimals; enum and byte settings are written as integers.
		/// </summary>
		public static void LogIntegrableData(RTEIntegrableData intData, MSINT_PARAMS msip, string filePath)
		{
			if(File.Exists(filePath))
				File.Delete(filePath);

			StreamWriter writer = null;
			FileStream fs = null;
			try
			{
				fs = File.Open(filePath, FileMode.Create, FileAccess.Write, FileShare.Write);
				if(fs != null)
					writer = new StreamWriter(fs);

				writer.WriteLine("area_threshold, {0:F12}", msip.area_threshold);
				writer.WriteLine("baseline_pref, {0}", (int)msip.baseline_pref);
				writer.WriteLine("bline_reset, {0}", (int)msip.bline_reset);
				writer.WriteLine("bunch, {0}", (int)msip.bunch);
				writer.WriteLine("digital_filter, {0}", (int)msip.digital_filter);
				writer.WriteLine("max_peaks, {0}", (int)msip.max_peaks);
				writer.WriteLine("peak_location, {0}", (int)msip.peak_location);
				writer.WriteLine("percent_thresh, {0}", (int)msip.percent_thresh);
				writer.WriteLine("scale_factor, {0:F12}", msip.scale_factor);
				writer.WriteLine("start_dthresh, {0:F12}", msip.start_dthresh);
				writer.WriteLine("stop_dthresh, {0:F12}", msip.stop_dthresh);
				writer.WriteLine("valley, {0:F12}", msip.valley);

				// The row count comes from the buffer itself, so the table covers every point pair
				// that was stored.
				long size = intData.GetSize();
				writer.WriteLine("Index, X, Y");
				for(int i = 0; i < size; i++)
				{
					int index = intData.XDATA(i);
					writer.WriteLine("{0}, {1:F12}, {2:F12}", i, intData.GetData(index), intData.GetData(index + 1));
				}
			}
			finally
			{
				// Closing the StreamWriter also closes the FileStream under it, so the stream
				// needs no separate close.
				if(writer != null)
				{
					writer.Flush();
					writer.Close();
				}
			}
		}

		/// <summary>
		/// Writes one header line and then one row for each of the first numPeaks records. The char
		/// peak-type fields lType and rType are written as their integer codes, and floating fields
		/// use 12 decimals. An existing file at the path is deleted first.
		/// </summary>
		public static void LogRawRteResults(WhereBuffer[] whereArray, short numPeaks, string filePath)
		{
			if(File.Exists(filePath))
				File.Delete(filePath);

			StreamWriter writer = null;
			FileStream fs = null;
			try
			{
				fs = File.Open(filePath, FileMode.Create, FileAccess.Write, FileShare.Write);
				if(fs != null)
					writer = new StreamWriter(fs);

				writer.WriteLine("first_scan, last_scan, lType, max_scan, rType, s_bl_d, s_corr, s_max, s_pkht, s_raw, s_start, s_stop, s_trap");
				for(int i = 0; i < numPeaks; i++)
				{
					WhereBuffer buf = whereArray[i];
					writer.Write("{0}, {1}, {2}, {3}, {4}, ", buf.first_scan, buf.last_scan, (int)buf.lType, buf.max_scan, (int)buf.rType);
					writer.Write("{0:F12}, {1:F12}, ", buf.s_bl_d, buf.s_corr);
					writer.Write("{0}, ", buf.s_max);
					writer.Write("{0:F12}, {1:F12}, ", buf.s_pkht, buf.s_raw);
					writer.Write("{0}, {1}, ", buf.s_start, buf.s_stop);
					writer.WriteLine("{0:F12}", buf.s_trap);
				}
			}
			finally
			{
				if(writer != null)
				{
					writer.Flush();
					writer.Close();
				}
			}
		}
   
		//
		// Note that this returns an array of peak keys.
		// These being those of neighbouring peaks that were deleted by this one
		// or an empty array if none were
		//
		public int[] FindManualPeak(IFXData fxData, IFindPeaksParameters parameters, ref IPeakList peakList, out int newlyAddedPeakKey)
		{
			// Runs the shared manual path and returns only the new peak's ID through the out
			// parameter. The returned array holds the keys that RemoveOverlappingPeaks reported
			// for the peaks it removed.
			IPeak newPeak;
			int[] result = this.DoFindManualPeak(fxData, parameters, ref peakList, out newPeak);
			newlyAddedPeakKey = newPeak.ID;
			return result;
		}

		// NOTE that this replaces the peak list completely rather than updating a passed in one
		void IFindPeaks.FindPeaks(IFXData data, IFindPeaksParameters parameters, out IPeakList peakList)
		{
			// Must run first: it stores the chromatogram and the parameter sets that DoFindPeaks,
			// the filter step and the history update all read.
			this.ValidateAndInitForIntegration(data, parameters);

			// The list is built from scratch, so peaks from any earlier list are not carried over.
			peakList = this.DoFindPeaks();

			// Do peak filtering and scaling here.
			this.FilterAndPostProcessPeakList(ref peakList, m_filterParams);

			// Update the processing history
			m_algorithmName = "Integrate";
			// Parameter sets that are null are dropped inside UpdateProcessingHistory, so a run
			// without time ranges records only the sets that were present.
			this.UpdateProcessingHistory(data, m_algorithmName, m_rteParams, m_filterParams, m_rangeParams);
		}
	
		bool IFindPeaks.SupportsManualPeakFinding
		{
			get { return true; }
		}

		IPeak IFindPeaks.ManualPeak(IFXData fxData, IFindPeaksParameters parameters, ref IPeakList peakList)
		{
			IPeak newPeak;
			// Takes the same path as FindManualPeak but hands back the peak object instead of its
			// ID.
			int[] removedKeys = DoFindManualPeak(fxData, parameters, ref peakList, out newPeak);
			return newPeak;

		}
		
		/// <summary>
		/// Checks run in a fixed order: chromatogram type, then integrability, then storing the
		/// chromatogram and clearing the fields. With null parameters it installs default
		/// integrator and filter sets and turns ranges off. Otherwise the parameters must be
		/// FindPeaksGeneralChromParameters, and both the finder set and the filter set must be
		/// non-null.
		/// </summary>
		private void ValidateAndInitForIntegration(IFXData chrom, IFindPeaksParameters parameters)
		{
			if( !( chrom is IChromatogram ))
				throw new ArgumentException(Resources.Input_Not_Chromatogram);

			if (IsIntegrateableChromatogram(chrom) == false)
			{
                UserMessage um = new UserMessage(0, string.Empty, ProgramModule.AppBase, CoreTypesMessages.MSG_Non_Integrateable_Chromatogram);
				throw new MSDAApplicationException(um);
			}

			Chrom_AppUnits = chrom;
			m_rteParams     = null;
			m_filterParams  = null;
			m_rangeParams   = null;
			m_manIntParams  = null;
            
			// A null parameter object is accepted here, unlike on the manual path, which throws
			// for it.
			if( parameters == null )
			{
				// just create some default objects
				m_rteParams     = new PSetRTEIntegrator();
                m_filterParams  = new PSetChromPeakFilter();
				m_rangeParams   = new PSetTimeRangeCollection();
				m_rangeParams.UseRanges = false;
				RtRangeLimits_AppUnits = null;
				return;
			}

			FindPeaksGeneralChromParameters foundParameters = parameters as FindPeaksGeneralChromParameters;
			if( foundParameters == null )
				throw new ArgumentException("General Integrator requires parameters of type FindPeaksGeneralChromParameters." );
			m_rteParams     = foundParameters.PeakFinderParameters;
			m_filterParams  = foundParameters.PeakFilterParameters;
			m_rangeParams   = foundParameters.TimeRangeRestrictions;
			
			// Cleared before the check so that ranges from an earlier call do not stay active;
			// ranges apply only when the set exists and has UseRanges turned on.
			RtRangeLimits_AppUnits = null;
			if ( m_rangeParams != null && m_rangeParams.UseRanges)
				RtRangeLimits_AppUnits = m_rangeParams.Ranges;

			// The fields are already assigned before this check, so a throw leaves them partly
			// filled. If both sets are missing, the message ends "PSetRTEIntegrator and
			// PSetChromPeakFilter".
			if( foundParameters.PeakFinderParameters == null || foundParameters.PeakFilterParameters == null )
			{
				StringBuilder missing = new StringBuilder();
				if( foundParameters.PeakFinderParameters == null )
					missing.Append("PSetRTEIntegrator");
				if( foundParameters.PeakFilterParameters == null )
				{
					if( missing.Length > 0 ) missing.Append(" and ");
					missing.Append("PSetChromPeakFilter");
				}
				throw new ArgumentException("General Integrator: Missing required input parameters of type " + missing.ToString());
			}
		}

		/// <summary>
		/// Clears all four parameter fields before any check, so even a rejected call leaves no
		/// sets from an earlier run. Null parameters or parameters of the wrong type throw. The
		/// finder, filter and manual sets must all be present, and missing names are joined with
		/// commas, for example "PSetRTEIntegrator, PSetManualIntegrationParameters".
		/// </summary>
		private void ValidateAndInitForManInt(IFXData chrom, IFindPeaksParameters parameters)
		{
			m_rteParams     = null;
			m_filterParams  = null;
			m_rangeParams   = null;
			m_manIntParams  = null;

			if (!(chrom is IChromatogram))
				throw new ArgumentException(Resources.Input_Not_Chromatogram);

			if (IsIntegrateableChromatogram(chrom) == false)
			{
                UserMessage um = new UserMessage(0, string.Empty, ProgramModule.AppBase, CoreTypesMessages.MSG_Non_Integrateable_Chromatogram);
				throw new MSDAApplicationException(um);
			}

			Chrom_AppUnits = chrom;

			if(parameters == null)
			{
				throw new ArgumentNullException("parameters", "Manual integration parameters are missing");
			}
			
			FindPeaksManualGeneralChromParameters foundParameters = parameters as FindPeaksManualGeneralChromParameters;
			if(foundParameters == null)
			{
				throw new ArgumentException("General manual integrator requires a parameter of type FindPeaksManualGeneralChromParameters");
			}
			
			m_rteParams = foundParameters.PeakFinderParameters;
			m_filterParams = foundParameters.PeakFilterParameters;
			m_manIntParams = foundParameters.ManualPeakParameters;

			if(m_rteParams == null || m_filterParams == null || m_manIntParams == null)
			{
				StringBuilder missing = new StringBuilder();
				
				if(m_rteParams == null)
					missing.Append("PSetRTEIntegrator");

				if(m_filterParams == null)
				{
					if(missing.Length > 0)
						missing.Append(", ");

					missing.Append("PSetChromPeakFilter");
				}
				
				if(m_manIntParams == null)
				{
					if(missing.Length > 0)
						missing.Append(", ");
					
					missing.Append("PSetManualIntegrationParameters");
				}

				throw new ArgumentException("General Integrator: Missing required input parameters of type " + missing.ToString());
			}
		}

		/// <summary>
		/// Returns false for any input that is not a chromatogram. It also returns false for an MS
		/// chromatogram whose scan type mixes MS/MS and MS and whose cycles are not summed. Every
		/// other case returns true.
		/// </summary>
		private bool IsIntegrateableChromatogram(IFXData fxData)
		{
			bool result = true;

			if (!(fxData is IChromatogram ))
				result = false;
			if (result && (fxData is IMSChromatogram))
			{
				IMSChromDescription chromDescription = fxData.Description as IMSChromDescription;
				MSScanType scanType = chromDescription.MSDetails.MSScanType;
				if (BaseUtilities.IsScanTypeMixedMSMS_MS(scanType) && (chromDescription.IsCycleSummed == false))
					result = false;
			}
			return result;
		}

		
		/// <summary>
		/// Tests for the concrete MSChromatogram class, not the IMSChromatogram interface, so an MS
		/// chromatogram of another class gets plain ChromPeak entries.
		/// </summary>
		private bool UseMsChromPeaks( IFXData fxData)
		{
			if (fxData is MSChromatogram)
				return true;
			return false;	// Hard to do anything special with UV chrom peaks yet
		}

        /// <summary>
        /// Runs automatic peak finding on the stored chromatogram and returns a new peak list. Each
        /// result record is converted to minutes and to unscaled areas and heights, and each peak
        /// is kept only if its apex lies inside a time range, or if no time ranges are set.
        /// </summary>
        private IPeakList DoFindPeaks()
        {
            IFXData      chrom      = this.Chrom_StandardUnits;
			double       yScaleFactor, yOffset;

			bool         tryAgain;
			WhereBuffer[] where = null;
			short        newPeaks   = 0;
			// Called with evenForMs false, so MS chromatograms get a factor of 1.0 and an offset
			// of 0, while other chromatograms are scaled up.
			yScaleFactor = YScaleFactor(chrom, false, false, out yOffset);

			double firstX = chrom.Limits.XMin;
			double lastX = chrom.Limits.XMax;

			do
			{
                // Rebuilt on every pass because each retry uses a smaller scale factor.
                RTEIntegrableData intData = ConvertChromatogramToRTE(chrom, 1.0, yScaleFactor, yOffset);
				MSINT_PARAMS msip = SetRTEParameters(m_rteParams, m_filterParams, yScaleFactor);

				RTEIntAlgorithm rteAlgo = new RTEIntAlgorithm();
                // The Y limits are shifted and scaled exactly like each buffer point, so they
                // bound the values the algorithm sees. The number of peaks found comes back in
                // newPeaks and sizes the loops below.
                rteAlgo.int_VCmd(intData,
                    chrom.Limits.Count,
                    1,
                    (chrom.Limits.YMax + yOffset) * yScaleFactor,
                    (chrom.Limits.YMin + yOffset) * yScaleFactor,
                    lastX,
                    firstX,
                    msip,
                    250,
                    ref newPeaks,
                    1,
                    0.0);

				where = rteAlgo.@where;
                tryAgain = false;

                // Any corrected area at or above Int32.MaxValue triggers a retry with a tenfold
                // smaller factor. Example: a factor of 1000 whose run overflows becomes 100, then
                // 10, then 1.0, then 0.1. An overflow at 0.1 keeps the current results.
                for (int i = 0; i < (int)newPeaks; i++)
                {
					if(where[i].s_corr >= Int32.MaxValue)
					{
						if (yScaleFactor >= 1.0)
						{
							tryAgain = true;
							yScaleFactor /= 10.0; // then loop and try again.
							break; // break out of for loop
						}
						else
							break; // Exits Do Loop
					}
				}
			}
			while (tryAgain);

			DisplayPrecisionType dpType = DisplayPrecisionType.DecimalDigits;
			long dpDigits = 3;
			IFXStore store = chrom.XYStore;
			IPeakList peakList;

            if (store != null)
			{
				dpDigits = store.PrecisionDigits;
				dpType = store.PrecisionType;
			}
			
            // Fields are added in a fixed order: ID, X in minutes, the Y field, then area, width,
            // baseline start and baseline end, then two MinuteDmDy fields.
            List<IUnitsAndPrecision> fieldList = new List<IUnitsAndPrecision>();
            fieldList.Add (new DvTypeAndUnits(DataValueType.Int32, DataUnit.None));	// Add an ID Unit
            IUnitsAndPrecision XUnitsAndPrecision = new DvTypeAndUnits(DataValueType.AcqData, DataUnit.Minute);
            fieldList.Add( XUnitsAndPrecision ); // CenterX,  StartX, and EndX

            // The Y units and precision come straight from the store, and the area, width and
            // baseline fields below are copies of it with their value type changed.
            IUnitsAndPrecision YUnitsAndPrecision = store.YUnitsAndPrecision;
			fieldList.Add(YUnitsAndPrecision);	// MaxY, StartY, EndY
			DataValueType dvType = YUnitsAndPrecision.DataValueType;

            // Units (not required to actually be shared with Y-Field)
            IUnitsAndPrecision areaField		            = new DvTypeAndUnits( YUnitsAndPrecision );
			areaField.DataValueType = DataValueType.Area;	// Regardless of Y field type, this is an area
        
            IUnitsAndPrecision widthField		            = new DvTypeAndUnits( YUnitsAndPrecision );
			widthField.DataValueType = DataValueType.Width;	// Regardless of Y field type, this is a width

            IUnitsAndPrecision startBaselineField = new DvTypeAndUnits( YUnitsAndPrecision );
			startBaselineField.DataValueType = DataValueType.BaselineStart;

            IUnitsAndPrecision endBaselineField = new DvTypeAndUnits( YUnitsAndPrecision );
			endBaselineField.DataValueType = DataValueType.BaselineEnd;

            // All four derived fields get the same unit, chosen from the Y type: Float32 gives
            // milli-AU, Float64 gives Counts, Int16 gives Percent, and any other type gives AU.
            switch ( dvType )
			{
			    case DataValueType.Float32:
			        areaField.DataUnit = DataUnit.AbsorbanceMilliAU;	// ChemStation does things this way now.
				    widthField.DataUnit = DataUnit.AbsorbanceMilliAU;
				    startBaselineField.DataUnit = DataUnit.AbsorbanceMilliAU;
				    endBaselineField.DataUnit = DataUnit.AbsorbanceMilliAU;
				    break;
			    case DataValueType.Float64:
			        areaField.DataUnit = DataUnit.Counts;
				    widthField.DataUnit = DataUnit.Counts;
				    startBaselineField.DataUnit = DataUnit.Counts;
				    endBaselineField.DataUnit = DataUnit.Counts;
				    break;
			    default:
			        if (dvType == DataValueType.Int16)
			        {
                        areaField.DataUnit = DataUnit.Percent;
                        widthField.DataUnit = DataUnit.Percent;
                        startBaselineField.DataUnit = DataUnit.Percent;
                        endBaselineField.DataUnit = DataUnit.Percent;
			        }
			        else
			        {
				        areaField.DataUnit = DataUnit.AbsorbanceAU;
					    widthField.DataUnit = DataUnit.AbsorbanceAU;
					    startBaselineField.DataUnit = DataUnit.AbsorbanceAU;
					    endBaselineField.DataUnit = DataUnit.AbsorbanceAU;
				    }
				    break;
			}
            fieldList.Add(areaField);
            fieldList.Add(widthField);
            fieldList.Add(startBaselineField);
            fieldList.Add(endBaselineField);
			fieldList.Add(new DvTypeAndUnits( DataValueType.Int64, DataUnit.MinuteDmDy ));
			fieldList.Add(new DvTypeAndUnits( DataValueType.TimeDmDyFloat, DataUnit.MinuteDmDy ));

            // these mods are to add a flag to designate that you want to use MSChromPeaks
            bool bUseMSChromPeak = UseMsChromPeaks(chrom);
            peakList = null;
            if (bUseMSChromPeak)
				peakList = new ChromPeakList<MsChromPeak>(fieldList);
			else
				peakList = new ChromPeakList<ChromPeak>(fieldList);

            // loop over bufrtn and add the peaks
            IXYStore ycs = chrom.XYStore;
			IChromPeak ipk;
			for (int i = 0; i < (int)newPeaks; i++)
			{
				bool passes = true;
				// Range limits are converted to milliseconds to match s_max, and an empty array
				// lets every peak through. Example: a range from 1.0 to 2.0 minutes becomes 60000
				// to 120000, so an apex at 90000 passes. Both ends of the range are inclusive.
				IMinMaxRange[] ranges = GetRangeLimits(this.RtRangeLimits_StdUnits);
				if(ranges.Length > 0)
				{
					passes = false;
					double nextPeakCenter = where[i].s_max;
					for(int j = 0; j < ranges.Length && !passes; j++)
					{
						IMinMaxRange r = ranges[j];
						if(nextPeakCenter >= r.Start && nextPeakCenter <= r.End)
							passes = true;
					}
				}
				if(passes)
				{
					// Now update the peak list

					//peak coordinates are in AppUnits (minutes).
					ipk = peakList.NewPeak as IChromPeak;
                    ChromPeak cpk = ipk as ChromPeak;
                    // The algorithm reports times in milliseconds, so dividing by 60000 gives
                    // minutes; for example, s_max 90000 becomes CenterX 1.5.
                    ipk.CenterX         = where[i].s_max    / 60000.0;
					ipk.StartX          = where[i].s_start  / 60000.0;
					ipk.EndX            = where[i].s_stop   / 60000.0;
					double width		= (where[i].s_stop - where[i].s_start) / 60000.0;
					ipk.Width           = width;
					// cpk is the same object as ipk, viewed as ChromPeak so the fields that only
					// that class has can be set.
					cpk.InitialWidthInMinutes = width;

                    ipk.StartIndex      = where[i].first_scan;
					ipk.EndIndex        = where[i].last_scan;
                    ipk.ValidIndices    = true;

                    // Dividing by the scale factor returns area and height to chromatogram units;
                    // for example, s_corr 5e8 at a factor of 1000 gives an area of 5e5.
                    ipk.Area			= (double)where[i].s_corr    / yScaleFactor;
					ipk.Height			= (double)where[i].s_pkht    / yScaleFactor;

					// These heights are read from the store at the reported scan indices, so they
					// are raw values that were never scaled or offset.
					ipk.MaxY            = ycs.GetY(where[i].max_scan);
					ipk.StartY          = ycs.GetY(where[i].first_scan);
					ipk.EndY            = ycs.GetY(where[i].last_scan);
					ipk.PeakType        = PeakFlags.None;
                    // The algorithm's 'B' boundary code maps to a horizontal baseline flag and 'V'
                    // maps to a vertical one; any other code gives no flag. The end boundary below
                    // is mapped the same way.
                    switch (where[i].lType)
                    {
                        case 'B':
                            {
                                cpk.StartFlags = StartEndFlags.BaselineHoriz; ;
                                break;
                            }
                        case 'V':
                            {
                                cpk.StartFlags = StartEndFlags.BaselineVert;
                                break;
                            }
                        default:
                            {
                                cpk.StartFlags = StartEndFlags.None;
                                break;
                            }
                    }
                    switch (where[i].rType)
                    {
                        case 'B':
                            {
                                cpk.EndFlags = StartEndFlags.BaselineHoriz; ;
                                break;
                            }
                        case 'V':
                            {
                                cpk.EndFlags = StartEndFlags.BaselineVert;
                                break;
                            }
                        default:
                            {
                                cpk.EndFlags = StartEndFlags.None;
                                break;
                            }

                    }

                    // The automatic path never negates the data, so the baseline is converted back
                    // with a sign of +1.
                    double bblSign = 1;
                    SetBaselineCoefficients  (ipk, where[i], yScaleFactor, yOffset, bblSign);

                    IMSChromatogram imsChromatogram = chrom as IMSChromatogram;
                    if (imsChromatogram != null)
                    {
                        int peakMaxCycle = where[i].max_scan;
                        double basePeakMz = imsChromatogram.GetBasePeakMass(peakMaxCycle);
                        // The base peak m/z is stored only when the lookup gives a positive value;
                        // otherwise BasePeakMz keeps its default.
                        if (basePeakMz > 0)     // then this call worked OK. Else
                            ipk.BasePeakMz = basePeakMz;
                    }

                    // Set accumulation time.
                    if (bUseMSChromPeak)
                    {
                        // Integer division picks the middle cycle; for example, scans 10 through
                        // 15 give cycle 12.
                        int middleCycleNumber = (where[i].first_scan + where[i].last_scan)/2;
                        double accumulationTime = ycs.GetAccumulationTime(middleCycleNumber);
                        if (accumulationTime > 0)
                        {
                            IMsChromPeak msp = ipk as IMsChromPeak;
                            if (msp != null)
                                msp.AccumulationTime = accumulationTime;
                        }
                            
                    }

					peakList.Add( ipk );

                }
            }
			return peakList;
        }
		

		
		/// <summary>
		/// Integrates one peak between two user-picked baseline points. For non-MS data, if no
		/// sample between the two points rises above the line through them, the data and baseline
		/// are negated so the peak can be integrated. The new peak is added to the supplied list,
		/// or to a new one, after any overlapping peaks are removed. The keys of those removed
		/// peaks are returned.
		/// </summary>
		private int[] DoFindManualPeak(IFXData chrom, IFindPeaksParameters parameters, ref IPeakList iPkList, out IPeak iNewPeak)
		{
			ValidateAndInitForManInt(chrom, parameters);
			double yScaleFactor, yOffset, sign = 1.0;
            IFXData chrom2 = this.Chrom_StandardUnits;
			// Converts the caller's peak list in place to standard units before new peaks are
			// compared with or added to it.
			AppPeakListToStdPeakList( ref iPkList );

			bool baselineOverCurve = false;
			double Y1UserPicked  = m_manIntParams.Baseline1Y;
			double Y2UserPicked  = m_manIntParams.Baseline2Y;
            // Only the times are converted; the picked Y values are used as given, in chromatogram
            // units.
            double t1 = AppRtToStdRt(m_manIntParams.Baseline1X);
            double t2 = AppRtToStdRt(m_manIntParams.Baseline2X);

            IFXStore store = chrom2.XYStore;

			// Determine if chromatogram has negative peaks that would disqualify point above baseline interpretation
			if(chrom2 is IMSChromatogram == false)
			{
				// Bump check samples a bit to avoid being on either side of peaks
				bool badBaseline = false;
				// Scans the samples between t1 and t2, which assumes X ascends because the loop
				// stops at the first time past t2. A sample counts only if it is higher than the
				// lower picked Y. It makes the baseline bad when it also lies above the straight
				// line through both picked points. Example: points (1.0, 100) and (2.0, 200), with
				// a sample at 1.5 of height 160, which is above the line's 150, so the baseline is
				// bad.
				double timeLow1  = t1-double.Epsilon;
				double timeHigh2 = t2+double.Epsilon;
				double minHeight = Y1UserPicked;
				if(Y2UserPicked < minHeight)
					minHeight = Y2UserPicked;
				minHeight += double.Epsilon;
				
				for(int i = 0; i < chrom2.Limits.Count; i++)
				{
					double testTime = store.GetX(i);
					if(testTime > timeHigh2)
						break;
					if(testTime >= timeLow1)
					{
						double testHeight = store.GetY(i);
						if( testHeight > minHeight)
						{
							double interpolatedHeight = Y1UserPicked + (Y2UserPicked - Y1UserPicked)*(testTime - t1)/(t2 - t1);
							if( testHeight > interpolatedHeight)
							{
								badBaseline = true;
								break;
							}
						}
					}
				}
				// No sample rose above the line, so the baseline lies over the curve, and the data
				// is negated to integrate under it.
				if(!badBaseline)
				{
					baselineOverCurve = true;
					sign = -1.0;
				}
			}
			// if condition "Manual Under Curve" is being observed,
			// make the sign negative so that int_mi() is called in the negative direction
			// (which will be subsequently rendered concave up by MSIntTools as required)
			double Y1;
			double Y2;
			
			// Casting truncates toward zero; for example, 1.5 minutes gives 90000 ms.
			int start_t = (int)(t1 * 60.0 * 1000.0); // In the algorithm milliseconds are used
			int end_t = (int)(t2 * 60.0 * 1000.0);

			// evenForMs is true here, so MS chromatograms are also scaled. negateY follows the
			// sign choice so that the offset lifts the negated data to zero.
			yScaleFactor = YScaleFactor(chrom2, baselineOverCurve, true, out yOffset);
			bool tryAgain = false;
			WhereBuffer[] where = null;
			
            do
			{
				bool testForBadBaselines = m_manIntParams.TestForBadBaselines;
				// The picked Y values get the same transform as every buffer point. Example: a
				// sign of -1, Y 100, an offset of 1000 and a factor of 1000 give 900000, which is
				// then truncated to int for mi_it.
				Y1 = sign*Y1UserPicked + yOffset;
				Y1 *= yScaleFactor;
				Y2 = sign*Y2UserPicked + yOffset;
				Y2 *= yScaleFactor;

                RTEIntegrableData intData = ConvertChromatogramToRTE(chrom2, sign, yScaleFactor, yOffset);
                MSINT_PARAMS msip = SetRTEParameters(m_rteParams, m_filterParams, yScaleFactor);

                RTEIntAlgorithm rteAlgo = new RTEIntAlgorithm();
                short newPointsToCompute = 1;
                int parameterType = 1;
                uint unused = 0;
                try
                {
                    // The manual algorithm leaves its single result in where[0].
                    rteAlgo.mi_it(msip, intData, start_t, end_t, (int)Y1, (int)Y2, newPointsToCompute, testForBadBaselines, parameterType, unused);
                }
                catch (ArgumentOutOfRangeException e)
                {
                    // Only an out-of-range error whose message contains "Illegal Manual
                    // Integration" becomes a user-facing application exception that wraps the
                    // original. Every other one is rethrown unchanged.
                    if (e.Message.Contains("Illegal Manual Integration"))
                    {
                        UserMessage um = new UserMessage(0, string.Empty, ProgramModule.AppBase, CoreTypesMessages.Illegal_RTE_ManInt);
                        MSDAApplicationException ex = new MSDAApplicationException(um, e);
                        throw ex;
                    }
                    else
                        throw;
                }

				where = rteAlgo.@where;
                tryAgain = false;
                // Only the single manual result is checked. The factor steps down tenfold while it
                // is at least 1.0, so the last attempt runs at 0.1.
                if ((where[0].s_corr >= Int32.MaxValue) && (yScaleFactor >= 1.0))
                {
                    tryAgain = true;
                    yScaleFactor /= 10.0;
                }
            }
			while (tryAgain);

			DisplayPrecisionType dpType = DisplayPrecisionType.DecimalDigits;
			long dpDigits = 3;
			if(store != null)
			{
				dpDigits = store.PrecisionDigits;
				dpType = store.PrecisionType;
			}
			
			List<IUnitsAndPrecision> fieldList = new List<IUnitsAndPrecision>();
			// Unlike the automatic list, this field list has no ID field: it starts with the
			// chromatogram's own X type and unit.
			fieldList.Add(new DvTypeAndUnits(chrom2.DataUnits.XValueType, chrom2.DataUnits.XUnit));

			IUnitsAndPrecision YUnitsAndPrecision = store.YUnitsAndPrecision;
			fieldList.Add(YUnitsAndPrecision);	// MaxY, StartY, EndY
			DataValueType dvType = YUnitsAndPrecision.DataValueType;

			// Units (not required to actually be shared with Y-Field)
			IUnitsAndPrecision areaField		= new DvTypeAndUnits(YUnitsAndPrecision);
			areaField.DataValueType = DataValueType.Area;	// Regardless of Y field type, this is an area
			
			IUnitsAndPrecision widthField		= new DvTypeAndUnits(YUnitsAndPrecision);
			widthField.DataValueType = DataValueType.Width;	// Regardless of Y field type, this is a width
			
			IUnitsAndPrecision startBaselineField = new DvTypeAndUnits(YUnitsAndPrecision);
			startBaselineField.DataValueType = DataValueType.BaselineStart;
			
			IUnitsAndPrecision endBaselineField = new DvTypeAndUnits(YUnitsAndPrecision);
			endBaselineField.DataValueType = DataValueType.BaselineEnd;
			
			switch(dvType)
			{
			    case DataValueType.Float32:
				    areaField.DataUnit = DataUnit.AbsorbanceMilliAU;
				    widthField.DataUnit = DataUnit.AbsorbanceMilliAU;
				    startBaselineField.DataUnit = DataUnit.AbsorbanceMilliAU;
				    endBaselineField.DataUnit = DataUnit.AbsorbanceMilliAU;
				    break;
			    case DataValueType.Float64:
				    areaField.DataUnit = DataUnit.Counts;
				    widthField.DataUnit = DataUnit.Counts;
				    startBaselineField.DataUnit = DataUnit.Counts;
				    endBaselineField.DataUnit = DataUnit.Counts;
				    break;
			    default:
				    if(dvType == DataValueType.Int16)
				    {
					    areaField.DataUnit = DataUnit.Percent;
					    widthField.DataUnit = DataUnit.Percent;
					    startBaselineField.DataUnit = DataUnit.Percent;
					    endBaselineField.DataUnit = DataUnit.Percent;
				    }
				    else
				    {
					    areaField.DataUnit = DataUnit.AbsorbanceAU;
					    widthField.DataUnit = DataUnit.AbsorbanceAU;
					    startBaselineField.DataUnit = DataUnit.AbsorbanceAU;
					    endBaselineField.DataUnit = DataUnit.AbsorbanceAU;
				    }
				    break;
			}
			fieldList.Add(areaField);
			fieldList.Add(widthField);
			fieldList.Add(startBaselineField);
			fieldList.Add(endBaselineField);
			
			fieldList.Add(new DvTypeAndUnits(DataValueType.Int64, DataUnit.MinuteDmDy));
			fieldList.Add(new DvTypeAndUnits(DataValueType.TimeDmDyFloat, DataUnit.MinuteDmDy));
			
			// A supplied list decides the peak type so that the new peak matches the list's
			// existing entries; with no list, the chromatogram's class decides.
			bool useMSChromPeak = false;

			if (iPkList != null)
				useMSChromPeak = iPkList is ChromPeakList<MsChromPeak>;
			else
				useMSChromPeak = UseMsChromPeaks(chrom2);

            // if the app didn't supply a peaklist AND there is no chromatogram peaklist
			bool fromChromPeakList = (iPkList == null) && (chrom2.PeakList == null);

			// A supplied list that is empty is replaced as well. The new list is attached to the
			// chromatogram only when neither the caller nor the chromatogram had one.
			if ((iPkList == null) || (iPkList.Count == 0))
			{
				if (useMSChromPeak)
					iPkList = new ChromPeakList<MsChromPeak>(fieldList);
				else
					iPkList = new ChromPeakList<ChromPeak>(fieldList);
				if (fromChromPeakList)
					chrom2.PeakList = iPkList;
			}
			// Update the peak list

			IXYStore ycs = chrom2.XYStore;
			IChromPeak ipk = iPkList.NewPeak as IChromPeak;
			ChromPeak cpk = ipk as ChromPeak;

			double interimVal = where[0].s_max/60000.0;
			
			ipk.CenterX = interimVal;
			
			interimVal = where[0].s_start/60000.0;
			ipk.StartX = interimVal;
			
			interimVal = where[0].s_stop/60000.0;
			ipk.EndX = interimVal;
			
			interimVal = (where[0].s_stop - where[0].s_start)/60000.0;
			ipk.Width = interimVal;
			// Width and initial width are both the span from start to stop in minutes; for
			// example, 60000 ms to 120000 ms gives 1.0.
			cpk.InitialWidthInMinutes = interimVal;
			
			ipk.StartIndex    = where[0].first_scan;
			ipk.EndIndex      = where[0].last_scan;
			ipk.ValidIndices  = true;
			
			ipk.Area		  = (double)where[0].s_corr/yScaleFactor;

			ipk.Height		  = (double)where[0].s_pkht/yScaleFactor;
			
			ipk.MaxY          = ycs.GetY(where[0].max_scan);
			ipk.StartY        = ycs.GetY(where[0].first_scan);
			ipk.EndY		  = ycs.GetY(where[0].last_scan);
			// Manual peaks ignore the algorithm's boundary codes and always get the
			// ManualIntegrated start, end and peak flags.
			cpk.StartFlags = StartEndFlags.ManualIntegrated;
			cpk.EndFlags = StartEndFlags.ManualIntegrated;
			ipk.PeakType = PeakFlags.ManuallyIntegrated;

			// The sign is passed so that a negated baseline is turned back into chromatogram
			// units.
			SetBaselineCoefficients(ipk, where[0], yScaleFactor, yOffset, sign);

			IMSChromatogram ms = chrom2 as IMSChromatogram;
			if(ms != null)
			{
				int maxCycle = where[0].max_scan;
				double basePeakMz = ms.GetBasePeakMass(maxCycle);
			}
			
			// Set accumulation time.
			if(useMSChromPeak)
			{
				int middleCycleNumber = (where[0].first_scan + where[0].last_scan)/2;

				double temp = store.GetAccumulationTime(middleCycleNumber);
				if(temp > 0)
				{
					((IMsChromPeak)ipk).AccumulationTime = temp;
				}
			}

            // check for overlapping peaks before adding this new peak
            List<int> removedKeys = iPkList.RemoveOverlappingPeaks((IPeak)ipk);

            // Overlapping peaks are removed before the new peak is added, and their keys become
            // this method's return value.
            iPkList.Add((IPeak)ipk);
            
            iNewPeak = ipk;

			// No filter set is passed here, unlike on the automatic path, so the filter settings
			// in m_filterParams are not applied by this call.
			FilterAndPostProcessPeakList(ref iPkList, null);

			// Update the processing history
			m_algorithmName = "Manual Integrate";
			// The manual parameter set is recorded in place of the time ranges, which the manual
			// path never uses.
			this.UpdateProcessingHistory(chrom2, m_algorithmName, m_rteParams, m_filterParams, m_manIntParams);

            return removedKeys.ToArray();
        }
		
		/// <summary>
		/// Reverses the data transform for the two baseline values: y = (scaled / factor - offset)
		/// / sign. coeff[0] is the Y at the start, and coeff[1] is the slope per minute. Example:
		/// s_trap 100000 and s_bl_d 200000 at a factor of 1000, an offset of 0 and a sign of 1 give
		/// 100 and 200. Over 1.0 to 2.0 minutes that gives a slope of 100. A zero-width peak gets a
		/// slope of 0.
		/// </summary>
		private void SetBaselineCoefficients(IChromPeak ipk, WhereBuffer buf, double yScaleFactor, double yOffset, double sign)
		{
			double startX = ipk.StartX;
			double endX = ipk.EndX;
			double y1 = ((buf.s_trap/yScaleFactor) - yOffset)/sign;
			double y2 = ((buf.s_bl_d/yScaleFactor) - yOffset)/sign;
            double[] coeff = new double[2];
			coeff[0] = y1;
			if(endX == startX)
				coeff[1] = 0;
			else
				coeff[1] = (y2-y1)/(endX-startX);
			ipk.BaselineCoefficients = coeff;
		}

		/// <summary>
		/// Converts minute ranges to millisecond MinMaxRange entries. Null ranges and ranges whose
		/// start equals their end are skipped, and null input gives an empty array. Start and end
		/// are kept in their given order, not sorted.
		/// </summary>
		private IMinMaxRange[] GetRangeLimits(RangeCollection minuteRanges)
		{
			List<IMinMaxRange> vdRange = new List<IMinMaxRange>();		

			if(minuteRanges != null)
			{
				for(int i = 0; i < minuteRanges.Count; i++)
				{
					IRange nextRT = minuteRanges[i];
					if(nextRT != null)
					{
						if(nextRT.Start != nextRT.End)	// no zero width range please
						{
							double firstVal = minuteRanges[i].Start*60*1000;
							double lastVal  = minuteRanges[i].End  *60*1000;
							vdRange.Add(new MinMaxRange(firstVal, lastVal));
						}
					}
				}
			}
			IMinMaxRange[] retVal = new IMinMaxRange[vdRange.Count];
			vdRange.CopyTo(retVal);
			return retVal;
		}

		/// <summary>
		/// Returns a Y multiplier and an offset that lifts negative data to zero. negateY swaps and
		/// negates the limits, to match data multiplied by -1. Example: YMin -50 and YMax 1000 give
		/// an offset of 50 without negation. With negation, y1 is -1000 and y2 is 50, which gives
		/// an offset of 1000. The factor itself is based only on y2.
		/// </summary>
		private double YScaleFactor(IFXData fxData, bool negateY, bool evenForMs, out double yOffset)
		{
			yOffset = 0;
			if(!evenForMs && (fxData is IMSChromatogram))
				return 1.0;	// For now just don't scale TIC chromatograms, the higher resolution that storage unit allows is enough	
			IFXLimits limits = fxData.Limits;
			double y1 = limits.YMin;
			double y2 = limits.YMax;
			if(negateY)
			{
				y1 = -limits.YMax;
				y2 = -limits.YMin;
			}
			if(y1 < 0)
				yOffset = -y1;
			
			// Scales Y toward the widest range that still fits the algorithm's integers, capped at
			// 1e6 and then 1000. Example: YMax 2e5 gives Int32.MaxValue/2e5 ≈ 10737, so 1000 is
			// returned; YMax 1e7 gives ≈ 214, so 1.0 is returned.
			double yScaleFactor = Int32.MaxValue/y2;
			if(yScaleFactor > 1000000.0)
				return 1000000.0;
			else if ( yScaleFactor > 1000.0 )
				return 1000.0;
			else
				return 1.0;
		}
		
		/// <summary>
		/// Requires AcqData X values and an array store, and throws otherwise. It writes X at even
		/// slots and Y at odd slots. X is in milliseconds, and Y is (sign * y + offset) * factor.
		/// Example: x 1.5 minutes becomes 90000; y 20 with a sign of -1, an offset of 1000 and a
		/// factor of 1000 becomes 980000.
		/// </summary>
		private RTEIntegrableData ConvertChromatogramToRTE(IFXData fxData, double sign, double yScaleFactor, double yOffset)
		{
			RTEIntegrableData intData = null;
			
            if (fxData.DataUnits.XValueType != DataValueType.AcqData)
				throw new ArgumentException(Resources.GenChromIntegrator_Handle_AcquisitionData);

			IFXArrayStore arrayStore = fxData.XYStore as IFXArrayStore;
			if(arrayStore == null)
				throw new ArgumentException(Resources.GenChromIntegrator_Handle_FxArrayStore);

			double [] xArray = arrayStore.GetXArray();
			float  [] yArray = arrayStore.GetYArray();
			
            intData = new RTEIntegrableData(xArray.Length * 2);
            for (int i = 0; i < xArray.Length; i++)
            {
                intData.PokeData(2 * i, xArray[i] * 60.0 * 1000.0);
                double  val = ((double)sign * (double)yArray[i] + yOffset) * (double)yScaleFactor;
                intData.PokeData(2 * i + 1, val);
            }
            xArray = null;
		
            return intData;

		}
		
		/// <summary>
		/// Copies the integrator settings into a new MSINT_PARAMS. Smoothing is signalled by
		/// negating the data-point sampling value, so 5 becomes -5. The scale factor field stays at
		/// 1.0 because ConvertChromatogramToRTE has already scaled the data. The cap of 250 peaks
		/// equals the limit passed to int_VCmd.
		/// </summary>
		private MSINT_PARAMS SetRTEParameters(IPSetRTEIntegrator rteParams, IPSetPeakFilter filterParameters, double yScaleFactor)
		{
			MSINT_PARAMS msip = null;

            msip = new MSINT_PARAMS();

            msip.bunch           = (short)rteParams.DataPointSampling;
            if (rteParams.Smoothing)
                msip.bunch = (short)(-msip.bunch);
            msip.digital_filter  = (byte)rteParams.DetectionFiltering;
            // Thresholds are not scaled: the integrator compares the slope with the threshold
            // times the height above the minimum, and both scale with the data.
            msip.start_dthresh   = rteParams.StartThreshold;
            msip.stop_dthresh    = rteParams.StopThreshold;
            msip.peak_location   = (byte)rteParams.PeakLocation;
			msip.bline_reset     = (short)rteParams.BaselineReset;
            msip.valley          = rteParams.BaselineValley;
            msip.baseline_pref   = (byte)rteParams.BaselinePreference;
		
			msip.scale_factor    = 1.0;
            
            msip.max_peaks       = 250;

			// With an absolute area filter enabled, its threshold is passed with percent mode off.
			// Otherwise percent mode is on and the threshold is 0.0.
			if(filterParameters.FilterTypeIsEnabled(PeakFilterType.AbsoluteArea))
			{
				msip.percent_thresh = (char)0;
				msip.area_threshold = filterParameters.PeakAreaAbsThreshold;
			}
			else
			{
				msip.percent_thresh = (char)1;
				msip.area_threshold = 0.0;
			}

			return msip;
		}

		/// <summary>
		/// Drops null parameter sets, then records the algorithm with the remaining ones. The same
		/// data object serves as the single input and as the target of the history.
		/// </summary>
		private void UpdateProcessingHistory(IFXData resultObject, string algorithmName, params IParameterSet[] psets)
		{
			List<IParameterSet> actualPSets = new List<IParameterSet>();
			for(int i = 0; i < psets.Length; i++)
			{
				if(psets[i] != null)
					actualPSets.Add(psets[i]);
			}
			
			List<IFXData> inputs = new List<IFXData>();
			inputs.Add(resultObject);
			
			IAlgorithmInfo algoInfo = new AlgorithmInfo(algorithmName, this.m_algorithmVariationName, this.m_algorithmVersion, this.m_algorithmAuthor, actualPSets);
			XYProcessingHistory.CreateAndFillProcessingHistory(algoInfo, inputs, resultObject);
		}

	}



}
