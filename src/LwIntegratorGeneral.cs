using System.Collections.Generic;


namespace Agilent.MassSpectrometry.DataAnalysis
{
	/// <summary>
	/// This class is a general-purpose integrator similar to RTEIntegrator.
	/// It finds chromatogram peaks with the RTE integration algorithm.
    /// </summary>
	public class LwIntegratorGeneral : ILwIntegrator
	{
		#region Member data
		private IPSetRTEIntegrator m_rteParams;
		private IPSetPeakFilter m_filterParams;
		private IPSetRangeCollection m_rangeParams;
		private IPSetManualIntegration m_manIntParams;
		#endregion

		/// <summary>
		/// Builds a peak list with a fixed column layout: retention time in minutes, intensity in
		/// analog detector counts, start/end X and Y in counts, and peak type and warning as
		/// character enumerations. Only attributes the light peak reports are copied.
		/// </summary>
		public static IChromPeakList ConvertToHwChromPeakList(ILwChromPeakList lwList)
		{
			List<IUnitsAndPrecision> v = new List<IUnitsAndPrecision>();
			IUnitsAndPrecision uap = new DvTypeAndUnits(DataValueType.RetentionTime,
				DataUnit.Minutes);
			v.Add(uap);
			uap = new DvTypeAndUnits(DataValueType.Intensity,
				DataUnit.AnalogDetectorCounts);
			v.Add(uap);
			// Taken before the four copies below, so they start from the intensity entry and then
			// get their own type and unit.
			DataValueType intDvType = uap.DataValueType;
			IUnitsAndPrecision startXDet = new DvTypeAndUnits(uap);
			IUnitsAndPrecision endXDet = new DvTypeAndUnits(uap);
			IUnitsAndPrecision startYDet = new DvTypeAndUnits(uap);
			IUnitsAndPrecision endYDet = new DvTypeAndUnits(uap);
			startXDet.DataValueType = DataValueType.ChromPeakStartXValue;
			endXDet.DataValueType = DataValueType.ChromPeakEndXValue;
			startYDet.DataValueType = DataValueType.ChromPeakStartYValue;
			endYDet.DataValueType = DataValueType.ChromPeakEndYValue;
			startXDet.DataUnit = DataUnit.Counts;
			endXDet.DataUnit = DataUnit.Counts;
			startYDet.DataUnit = DataUnit.Counts;
			endYDet.DataUnit = DataUnit.Counts;
			v.Add(startXDet);
			v.Add(endXDet);
			v.Add(startYDet);
			v.Add(endYDet);
			uap = new DvTypeAndUnits(DataValueType.ChromPeakType,
				DataUnit.CharacterEnumeration);
			v.Add(uap);
			uap = new DvTypeAndUnits(DataValueType.ChromPeakWarning,
				DataUnit.CharacterEnumeration);
			v.Add(uap);
			IChromPeakList ret = new ChromPeakList<ChromPeak>(v);
			foreach (ILwChromPeak lwPk in lwList.Peaks)
			{
				IChromPeak hwPk = ret.NewPeak as IChromPeak;
				// The cast assumes NewPeak returns a ChromPeak; the flag setters below need it.
				ChromPeak infoPk = hwPk as ChromPeak;
				if (lwPk.HasValue(LwPeakAttribute.ApexY))
				{
					hwPk.MaxY = lwPk.ApexY;
				}
				if (lwPk.HasValue(LwPeakAttribute.Area))
				{
					hwPk.Area = lwPk.Area;
				}
				if (lwPk.HasValue(LwPeakAttribute.BaseEndFlag))
				{
					switch (lwPk.BaseEndFlag)
					{
						case LwPeakEndFlags.BaselineEnd:
							infoPk.EndFlags = StartEndFlags.BaselineEnd;
							break;
						case LwPeakEndFlags.FromAbove:
							infoPk.EndFlags = StartEndFlags.FromAbove;
							break;
						case LwPeakEndFlags.FromBelow:
							infoPk.EndFlags = StartEndFlags.FromBelow;
							break;
						case LwPeakEndFlags.SameAsBaseline:
							infoPk.EndFlags = StartEndFlags.SameAsBaseline;
							break;
						case LwPeakEndFlags.String:
							infoPk.EndFlags = StartEndFlags.String;						
							break;
						case LwPeakEndFlags.VerticalLine:
							infoPk.EndFlags = StartEndFlags.VerticalLine;
							break;
						case LwPeakEndFlags.Unknown:
						case LwPeakEndFlags.BaselineStart:
						case LwPeakEndFlags.Exponential:
						case LwPeakEndFlags.Flat:
						case LwPeakEndFlags.Tangent:
						// Flag kinds with no matching value, and any unlisted value, become
						// Unknown.
						default:
							infoPk.EndFlags = StartEndFlags.Unknown;
							break;
					}
				}
				if (lwPk.HasValue(LwPeakAttribute.BaseStartFlag))
				{
					switch (lwPk.BaseStartFlag)
					{
						case LwPeakEndFlags.BaselineEnd:
							infoPk.StartFlags = StartEndFlags.BaselineEnd;
							break;
						case LwPeakEndFlags.FromAbove:
							infoPk.StartFlags = StartEndFlags.FromAbove;
							break;
						case LwPeakEndFlags.FromBelow:
							infoPk.StartFlags = StartEndFlags.FromBelow;
							break;
						case LwPeakEndFlags.SameAsBaseline:
							infoPk.StartFlags = StartEndFlags.SameAsBaseline;
							break;
						case LwPeakEndFlags.String:
							infoPk.StartFlags = StartEndFlags.String;						
							break;
						case LwPeakEndFlags.VerticalLine:
							infoPk.StartFlags = StartEndFlags.VerticalLine;
							break;
						case LwPeakEndFlags.Unknown:
						case LwPeakEndFlags.BaselineStart:
						case LwPeakEndFlags.Exponential:
						case LwPeakEndFlags.Flat:
						case LwPeakEndFlags.Tangent:
						default:
							infoPk.StartFlags = StartEndFlags.Unknown;						
							break;
					}
				}
				if (lwPk.HasValue(LwPeakAttribute.CenterX))
				{
					hwPk.CenterX = lwPk.CenterX;
				}
				if (lwPk.HasValue(LwPeakAttribute.EndIndex))
				{
					hwPk.EndIndex = lwPk.EndIndex;
				}
				if (lwPk.HasValue(LwPeakAttribute.EndX))
				{
					hwPk.EndX = lwPk.EndX;
				}
				if (lwPk.HasValue(LwPeakAttribute.EndY))
				{
					hwPk.EndY = lwPk.EndY;
				}
				if (lwPk.HasValue(LwPeakAttribute.Fwhm))
				{
					// The Fwhm value is stored as the peak width.
					hwPk.Width = lwPk.Fwhm;
				}
				if (lwPk.HasValue(LwPeakAttribute.Height))
				{
					hwPk.Height = lwPk.Height;
				}
				if (lwPk.HasValue(LwPeakAttribute.StartIndex))
				{
					hwPk.StartIndex = lwPk.StartIndex;
				}
				if (lwPk.HasValue(LwPeakAttribute.StartX))
				{
					hwPk.StartX = lwPk.StartX;
				}
				if (lwPk.HasValue(LwPeakAttribute.StartY))
				{
					hwPk.StartY = lwPk.StartY;
				}
				if (lwPk.HasValue(LwPeakAttribute.Warning))
				{
					if ((lwPk.Warning & LwPeakWarning.TruncatedBaselineStart) > 0)
					{
						// A truncated baseline start is the only warning carried over, and it
						// marks the peak as user modified.
						hwPk.PeakType = PeakFlags.UserModified;
					}
				}
				if (lwPk.HasValue(LwPeakAttribute.BaseStartY) &&
					lwPk.HasValue(LwPeakAttribute.BaseEndY))
				{
					// Runs after StartX and EndX are copied, because the slope uses them.
					SetBaselineCoefficients(hwPk, lwPk.BaseStartY, lwPk.BaseEndY);
				}
				ret.Add(hwPk);
			}//end loop through peaks
			ret.ComputeCrossPeakAttributes();
			return ret;
		}

		/// <summary>
		/// Baseline as intercept and slope over the peak: start Y 10, end Y 30, X from 1.0 to 2.0
		/// gives {10, 20}. A zero-width peak gets slope 0 instead of a division by zero.
		/// </summary>
		private static void SetBaselineCoefficients(IChromPeak ipk, double baselineStartY,
			double baselineEndY)
		{
			double startX = ipk.StartX;
			double endX = ipk.EndX;
			double[] coeffs = new double[2];
			coeffs[0] = baselineStartY;
			if (endX == startX)
			{
				coeffs[1] = 0.0;
			}
			else
			{
				coeffs[1] = (baselineEndY - baselineStartY) / (endX - startX);
			}
			ipk.BaselineCoefficients = coeffs;
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public LwIntegratorGeneral()
		{
		}

		/// <summary>
		/// MS device types return true; YScaleFactor then keeps a scale of 1 for them.
		/// </summary>
		private bool IsMsData(IBDAChromData chromData)
		{
			DeviceType dvType = chromData.DeviceType;
			switch (dvType)
			{
				case DeviceType.MSD:
					return true;
				case DeviceType.DAD:
				case DeviceType.FLD:
				case DeviceType.VWD:
				case DeviceType.ELSD:
				default:
					return false;
			}
		}

		#region Private members to support integration

		private void ValidateAndInitForIntegration(IFindPeaksParameters iLwParms,
			ILwXyData xyData)
		{
			if (!xyData.IsChromatogram)
			{
				throw new System.ArgumentException("xyData is not a chromatogram");
			}
			if (!(iLwParms is FindPeaksGeneralChromParameters))
			{
				throw new System.ArgumentException("parameters are not for FindPeaksGeneral");
			}
			FindPeaksGeneralChromParameters local_iLwParms
				= iLwParms as FindPeaksGeneralChromParameters;
			IBDAChromData chromData = xyData as IBDAChromData;

			if (!IsIntegrateableChromatogram(chromData))
			{
				UserMessage msg = new UserMessage(0, string.Empty, 
                    ProgramModule.CoreTypes, CoreTypesMessages.MSG_Non_Integrateable_Chromatogram);
				throw new MSDAApplicationException(msg);
			}

			m_rteParams = null;
			m_filterParams = null;
			m_rangeParams = null;
			m_manIntParams = null;

			// Always true after the type check above, so the three parameter sets are read from
			// it.
			if (local_iLwParms != null)
			{
				m_rteParams = local_iLwParms.PeakFinderParameters;
				m_filterParams = local_iLwParms.PeakFilterParameters;
				m_rangeParams = local_iLwParms.TimeRangeRestrictions;
			}

			// Verify that there are valid settings
			if (m_rteParams == null || m_filterParams == null)
			{
				throw new System.ArgumentException("General integrator: not all required parameters were specified.");
			}

			// Missing time ranges mean no range filtering, not an error.
			if (m_rangeParams == null)
			{
				m_rangeParams = new PSetTimeRangeCollection();
				m_rangeParams.UseRanges = false;
			}

			// Ignore restrictions, if they are present but empty
			if (m_rangeParams.UseRanges)
			{
				if (m_rangeParams.Ranges == null || m_rangeParams.Ranges.IsEmpty())
				{
					m_rangeParams.UseRanges = false;
				}
				else if (m_rangeParams.Ranges.DataUnit != DataUnit.Minutes)
				{
					// GetMsRangeLimits multiplies by 60000, which only gives milliseconds when the
					// ranges are in minutes.
					throw new System.Exception("Time range limits must be in units of Minutes");
				}
			}
		}

		/// <summary>
		/// Determines whether or not a chromatogram is a "real" chromatogram that can be integrated.
		/// </summary>
		/// <param name="chromData">A chromatogram.</param>
		/// <returns><b>true</b> if the chromatogram is a "real" chromatogram that can be integrated; otherwise, <b>false</b>.</returns>
		private bool IsIntegrateableChromatogram(IBDAChromData chromData)
		{
			if (BaseUtilities.IsScanTypeMixedMSMS_MS(chromData.MSScanType))
			{
				// if the chromatogram is not cycle summed, then it may be 
				// arbitrarily extracted from a MIXED MSMS mode result, so it
				// is not a "real" chromatogram.
				if (!chromData.IsCycleSummed)
				{
					return false;
				}
			}

			return true;
		}

		private ILwChromPeakList DoFindPeaks(IBDAChromData chromData)
		{
			// Create a list to hold our peaks.
			ILwChromPeakList peakList = new LwChromPeakList();

			// Two or fewer points give an empty list without running the algorithm.
			if (chromData == null || chromData.XArray == null || chromData.XArray.Length <= 2)
			{
				return peakList;
			}

			int nPoints = chromData.XArray.Length;
			double[] xVals = chromData.XArray;
			float[] yVals = chromData.YArray;
			double yOffset, yScaleFactor;

			// We need the minimum height to be large enough so that the peak search algorithm
			// does not overflow its internal index (in some languages)
			yScaleFactor = YScaleFactor(chromData, false, false, out yOffset);
			double rangeMinX = xVals[0];
			double rangeMaxX = xVals[nPoints - 1];
			bool doAgain = false;
			RTEIntegrableData inputPoints;
			WhereBuffer[] where = null;
			short newPeaks = 0;
			// If any corrected area reaches int.MaxValue, the data is rescaled at one tenth and
			// integrated again, down to a factor of 1. A factor below 1 stops the retry, so the
			// last results are used even if they hit the limit.
			do
			{
				double yMin, yMax;
				inputPoints = ConvertChromatogramToRTE(chromData, 1, yScaleFactor, yOffset, out yMin, out yMax);
				MSINT_PARAMS msip = SetRTEParameters(m_rteParams, m_filterParams, yScaleFactor);
				RTEIntAlgorithm integrationAlgorithm = new RTEIntAlgorithm();
				// The 250 matches msip.max_peaks; newPeaks is a short filled in by the algorithm.
				integrationAlgorithm.int_VCmd(inputPoints, nPoints, 1, yMax, yMin, rangeMaxX,
				  rangeMinX, msip, 250, ref newPeaks, 1, 0.0);
				where = integrationAlgorithm.where;

				doAgain = false;
				for (int ip = 0; ip < newPeaks; ip++)
				{
					if (where[ip].s_corr >= int.MaxValue)
					{
						if (yScaleFactor < 1)
							break;
						doAgain = true;
						yScaleFactor /= 10;
						break;
					}
				}
			} while (doAgain);

			if (newPeaks <= 0)
			{
				return peakList;
			}

			IMinMaxRange[] rangeConstraints = GetMsRangeLimits(m_rangeParams);
			double heightThresh = 0, areaThresh = 0;
			bool filterOnHeight = m_filterParams.FilterOnHeight;
			bool checkHeight = (m_filterParams.PeakFilter & PeakFilterType.PeakHeight) > 0;
			bool checkHeightPct = (m_filterParams.PeakFilter & PeakFilterType.MaximumIntensityMinimumPct) > 0;
			bool checkArea = (m_filterParams.PeakFilter & PeakFilterType.PeakArea) > 0;
			bool checkAreaPct = (m_filterParams.PeakFilter & PeakFilterType.SumPeakAreaPercentage) > 0;

			//Determine the absolute area and height that correspond to the percent thresholds
			double rawTotalArea1 = double.MinValue, rawBiggestArea1 = double.MinValue;
			for (int ip = 0; ip < newPeaks; ip++)
			{
				if (where[ip].s_corr > rawBiggestArea1)
				{
					rawBiggestArea1 = where[ip].s_corr;
				}
				if (where[ip].s_pkht > rawTotalArea1)
				{
					rawTotalArea1 = where[ip].s_pkht;
				}
			}
			rawBiggestArea1 /= yScaleFactor;
			rawTotalArea1 /= yScaleFactor;

			if (checkHeight)
			{
				heightThresh = m_filterParams.PeakHeightAbsThreshold;
			}
			if (checkHeightPct)
			{
				// Percent height is relative to the tallest peak: tallest 5000 at 10% gives 500,
				// and the higher of this and the absolute threshold is used.
				double height = rawTotalArea1 *
					m_filterParams.PeakHeightPctThreshold / 100.0;
				if (height > heightThresh)
				{
					heightThresh = height;
				}
			}
			if (checkArea)
			{
				areaThresh = m_filterParams.PeakAreaAbsThreshold;
			}
			if (checkAreaPct)
			{
				// Percent area is relative to the largest area, again keeping the stricter of the
				// two thresholds.
				double area = rawBiggestArea1 *
					m_filterParams.PeakAreaPctThreshold / 100.0;
				if (area > areaThresh)
				{
					areaThresh = area;
				}
			}

			float[] rawYData = chromData.YArray;
			for(int iPeak = 0; iPeak < newPeaks; iPeak++)
			{
				// Filter out the peak if it's not within a specified
				// time-range limit
				bool keepIt = true;
				// With no ranges every peak passes; otherwise the apex time, in milliseconds, must
				// fall inside at least one inclusive range.
				if (rangeConstraints.Length > 0)
				{
					keepIt = false;
					double s_max = where[iPeak].s_max;
					for (int iTimeRange = 0; !keepIt &&
						iTimeRange < rangeConstraints.Length; iTimeRange++)
					{
						IMinMaxRange range = rangeConstraints[iTimeRange];
						if (s_max >= range.Start && s_max <= range.End)
						{
							keepIt = true;
						}
					}
				}
				if (!keepIt)
				{
					continue;
				}

				double area = where[iPeak].s_corr / yScaleFactor;
				double height = where[iPeak].s_pkht / yScaleFactor;

				//apply the actual thresholds
				if (filterOnHeight)
				{
					//we're filtering on height
					if (height < heightThresh)
					{
						continue;
					}
				}
				else if (area < areaThresh)
				{
					continue;
				}

				ILwChromPeak pk = new LwChromPeak();
				pk.Area = area;
				pk.Height = height;
				pk.ApexY = yVals[where[iPeak].max_scan];
				// Integrator times are in milliseconds; dividing by 60000 gives minutes, e.g.
				// 90000 ms is 1.5 min.
				pk.CenterX = (where[iPeak].s_max) / 60000.0;
				// Keep EndIndex consistent with the time data, rather than being half an index higher
				pk.EndIndex = where[iPeak].last_scan;
				pk.EndX = (where[iPeak].s_stop) / 60000.0;
				pk.EndY = rawYData[where[iPeak].last_scan];
				// Stored as Fwhm, this value is the full start-to-stop span, not a half-height
				// width.
				double fwhm = (where[iPeak].s_stop - where[iPeak].s_start) / 60000.0;
				pk.Fwhm = fwhm;
				pk.StartIndex = where[iPeak].first_scan;
				pk.StartX = (where[iPeak].s_start) / 60000.0;
				pk.StartY = rawYData[where[iPeak].first_scan];

				// Compute baseline data
				double sign = 1;	// chrom is always increasing (at this point).
				SetBaselineValues(pk, where[iPeak], yScaleFactor, yOffset, sign);

				// Set flags for the kind of start and stop flag
				switch (where[iPeak].lType)
				{
					case 'B':
						pk.BaseStartFlag = LwPeakEndFlags.BaselineEnd;
						break;
					case 'V':
						pk.BaseStartFlag = LwPeakEndFlags.VerticalLine;
						break;
					default:
						pk.BaseStartFlag = LwPeakEndFlags.Unknown;
						break;
				}
				switch (where[iPeak].rType)
				{
					case 'B':
						pk.BaseEndFlag = LwPeakEndFlags.BaselineEnd;
						break;
					case 'V':
						pk.BaseEndFlag = LwPeakEndFlags.VerticalLine;
						break;
					default:
						pk.BaseEndFlag = LwPeakEndFlags.Unknown;
						break;
				}
				peakList.Add(pk);
			}
			// Height picks which peaks survive the cap; the list is then put back in
			// retention-time order.
			if ((m_filterParams.PeakFilter & PeakFilterType.MaximumPeakCount) > 0)
			{
				// keep only the biggest peaks
				long maxCount = m_filterParams.MaximumPeakCount;
				if (peakList.Count > maxCount)
				{
					// biggest first
					peakList.Sort(LwPeakAttribute.Height, SortDirection.Descending);
					peakList.Truncate((int)maxCount);

					// re-sort by retention time
					peakList.Sort(LwPeakAttribute.CenterX, SortDirection.Ascending);
				}
			}
			return peakList;
		}

		// Computes the baseline values from the integrator.
		private void SetBaselineValues(ILwChromPeak pk, WhereBuffer buf, double yScaleFactor,
			double yOffset, double sign)
		{
			double startX = pk.StartX;
			double endX = pk.EndX;
			// sign converts from true minimum to integrator's minimum
			double trueStartY = (buf.s_trap / yScaleFactor - yOffset) / sign;
			double trueEndY = (buf.s_bl_d / yScaleFactor - yOffset) / sign;
			pk.BaseEndY = trueEndY;
			pk.BaseStartY = trueStartY;
		}

		// Convert limits from units of minutes to integrator's units
		private IMinMaxRange[] GetMsRangeLimits(IPSetRangeCollection psetMinuteRanges)
		{
			if (psetMinuteRanges == null || !psetMinuteRanges.UseRanges ||
				psetMinuteRanges.Ranges == null || psetMinuteRanges.Ranges.IsEmpty())
			{
				// An empty array, not null, so callers can test Length.
				return new IMinMaxRange[0];
			}
			List<IMinMaxRange> xRanges = new List<IMinMaxRange>();
			RangeCollection sourceRange = psetMinuteRanges.Ranges;
			for (int i = 0; i < sourceRange.Count; i++)
			{
				IRange range = sourceRange[i];
				// Zero-width and null ranges are skipped.
				if (range != null && range.Start != range.End)
				{
					// The pset range values are in minutes, but the integrator uses
					// milliseconds
					double start = sourceRange[i].Start * 60 * 1000;
					double end = sourceRange[i].End * 60 * 1000;
					xRanges.Add(new MinMaxRange(start, end));
				}
			}
			IMinMaxRange[] ret = new IMinMaxRange[xRanges.Count];
			xRanges.CopyTo(ret);
			return ret;
		}

		// Computes the overall proper scaling parameters, so that overflow in the integrator
		// is unlikely.
		private double YScaleFactor(IBDAChromData chromData, bool negateY, bool evenForMs,
			out double yOffset)
		{
			yOffset = 0;
			if (!evenForMs)
			{
				if (IsMsData(chromData))
				{
					return 1.0;
				}
			}
			float[] yData = chromData.YArray;
			// must be at least 2 points to get here
			float yRawMin = float.MaxValue, yRawMax = float.MinValue;
			for (int i = 0; i < yData.Length; i++)
			{
				if (yData[i] < yRawMin)
				{
					yRawMin = yData[i];
				}
				if (yData[i] > yRawMax)
				{
					yRawMax = yData[i];
				}
			}
			double yMin = yRawMin, yMax = yRawMax;
			if (negateY)
			{
				yMin = -yRawMax;
				yMax = -yRawMin;
			}
			// A negative minimum adds an offset that lifts all Y to zero or above, e.g. minimum
			// -20 gives offset 20.
			if (yMin < 0)
			{
				yOffset = -(double)yMin;
			}
			// The scale is the largest of 1e6, 1e3 or 1 that keeps yMax times the scale within
			// int.MaxValue.
			double scaleFactor = (double)(int.MaxValue / yMax);
			if (scaleFactor > 1000000.0)
			{
				return 1000000.0;
			}
			if (scaleFactor > 1000.0)
			{
				return 1000.0;
			}
			return 1.0;
		}

		// Converts the chromatogram data into data suitable for passing into the
		// integration algorithm.
		private RTEIntegrableData ConvertChromatogramToRTE(IBDAChromData chromData, double sign,
			double yScaleFactor, double yOffset, out double yMin, out double yMax)
		{
			RTEIntegrableData inputPoints = null;
			double[] xValues = chromData.XArray;
			float[] yValues = chromData.YArray;
			// X and Y are stored interleaved, two slots per point.
			inputPoints = new RTEIntegrableData(xValues.Length * 2);
			// For symmetry with the hardware peak finder, set up variables to
			// track the minimum and maximum y values.
			yMin = double.MaxValue;
			yMax = double.MinValue;
			for (int i = 0; i < xValues.Length; i++)
			{
				inputPoints.PokeData(2 * i, xValues[i] * 60 * 1000);	//in milliseconds
				double yValue = (sign * yValues[i] + yOffset) * yScaleFactor;
				inputPoints.PokeData(2 * i + 1, yValue);
				if (yValue < yMin)
				{
					yMin = yValue;
				}
				if (yValue > yMax)
				{
					yMax = yValue;
				}
			}
			// If there were no data points, set yMax and yMin to zero.
			if (yMin == double.MaxValue || yMax == double.MinValue)
			{
				yMin = 0;
				yMax = 0;
			}
			return inputPoints;
		}

		// Converts algorithm parameters in the pset into the format expected by
		// the integration source code.
		private MSINT_PARAMS SetRTEParameters(IPSetRTEIntegrator rteParams,
			IPSetPeakFilter filterParameters, double yScaleFactor)
		{
			MSINT_PARAMS msip = null;
			msip = new MSINT_PARAMS();
			msip.bunch = (short)rteParams.DataPointSampling;
			if (rteParams.Smoothing)
			{
				msip.bunch = (short)-msip.bunch;
			}
			msip.digital_filter = (byte)rteParams.DetectionFiltering;
			// Thresholds are not scaled: the integrator compares the slope with the threshold
			// times the height above the minimum, and both scale with the data. msip.scale_factor
			// stays 1.
			msip.start_dthresh = rteParams.StartThreshold;
			msip.stop_dthresh = rteParams.StopThreshold;
			msip.peak_location = (byte)rteParams.PeakLocation;
			msip.bline_reset = (short)rteParams.BaselineReset;
			msip.valley = rteParams.BaselineValley;
			msip.baseline_pref = (byte)rteParams.BaselinePreference;
			msip.scale_factor = 1.0;
			msip.max_peaks = 250;
			if (filterParameters.FilterTypeIsEnabled(PeakFilterType.PeakArea))
			{
				// With an absolute area filter the integrator gets that threshold; without it,
				// percent mode with a zero threshold.
				msip.percent_thresh = '\0';
				msip.area_threshold = filterParameters.PeakAreaAbsThreshold;
			}
			else
			{
				msip.percent_thresh = '\u0001';
				msip.area_threshold = 0;
			}
			return msip;
		}

		#endregion

		#region ILwIntegrator Members

		/// <summary>
		/// Finds peaks in a chromatogram (IBDAChromData) using the specified FindPeaksParameters
		/// </summary>
		/// <param name="parameters">Specifies various parameters necessary for finding peaks</param>
		/// <param name="chromatogram">The chromatogram to find peaks in.</param>
		/// <returns>The peaks that were found.</returns>
		ILwChromPeakList ILwIntegrator.FindChromPeaks(IFindPeaksParameters parameters, ILwXyData chromatogram)
		{
			ValidateAndInitForIntegration(parameters, chromatogram);
			return DoFindPeaks(chromatogram as IBDAChromData);
		}

		bool ILwIntegrator.SupportsManualIntegration
		{
			get { return true; }
		}

		ILwChromPeak ILwIntegrator.ManualPeak(ILwXyData chromatogram, 
			IFindPeaksParameters parameters, double base1X, double base2X, double base1Y, double base2Y, 
			ref ILwChromPeakList peakList)
		{
			// SupportsManualIntegration returns true, yet this call always throws
			// NotSupportedException.
			throw new System.NotSupportedException();
		}
		#endregion
	}
}
