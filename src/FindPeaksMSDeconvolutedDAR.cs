/*
 * Finds drug-to-antibody ratio peaks in a deconvoluted mass spectrum by stepping from the
 * zero-drug mass in multiples of the drug-linker mass and looking for one peak near each expected
 * position. IFindPeaks.FindPeaks checks the input and calls IntegratePeak. IntegratePeak derives
 * intensity and slope thresholds from the spectrum, then calls FindPeak once per step. FindPeak
 * uses FindPeakBody to reach an intense point, brackets the peak with FindPeakStart and
 * FindPeakEnd using SlopeData tests, then sets center, height, baseline and area. The threshold
 * fields and leftLimit are shared between these calls, so CalculateThresholds must run before any
 * FindPeak.
 */
using Resources = Agilent.MassSpectrometry.DataAnalysis.Resources;
using System;
using System.Diagnostics;
using System.Linq;
using System.Xml.Serialization;
using Agilent.MassSpectrometry.DataAnalysis;
using System.Text;
using System.Threading.Tasks;
namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Peak finder for DAR-deconvoluted spectra; it keeps per-run state in fields, so one instance
    /// should run one search at a time.
    /// </summary>
    public class FindPeaksMSDeconvolutedDAR : FindPeaksMS, IFindPeaks, IInterruptAlgorithm
    {
		/// <summary>
		/// Tracing switch(es) for this class.
		/// To enable traces for this class, run the test
		/// with a .config file containing something like this:
		/// <configuration>
		///    <system.diagnostics >
		///      <switches>
		///        <switch name="FindPeaksMSDeconvolutedDAR" value="4" />
		///      </switches>
		///   </system.diagnostics>
		///</configuration>
		/// </summary>
		protected static TraceSwitch ts = new TraceSwitch("FindPeaksMSDeconvolutedDAR", "");

		/// <summary>
		/// Six slopes between the intensity at a point and samples at 2%, 4% and 6% of the drug
		/// mass on each side; the bracketing loops use them to tell rising, falling and flat ground
		/// apart.
		/// </summary>
		private class SlopeData
		{
			public double LeftCloseSlope{ get;private set;}
			public double LeftMiddleSlope{ get;private set;}
			public double LeftFarSlope{ get;private set;}
			public double RightCloseSlope{ get;private set;}
			public double RightMiddleSlope{ get;private set;}
			public double RightFarSlope{ get;private set;}

			public SlopeData(IFXData xyData, double point, double drugMass)
			{
				// The y value comes from the sample IndexOf picks for the point, but the raw point
				// is used as its x in every slope below.
				double xtemp, ytemp, y = xyData.XYStore.GetY(IndexOf(xyData, point));
				// With a drug mass of 1000 the left and right offsets are 20, 40 and 60; IndexOf
				// clamps any offset past the data ends to the first or last sample.
				int index = IndexOf(xyData, point - drugMass * FindPeaksMSDeconvolutedDAR.DefaultClose);

				xtemp = xyData.XYStore.GetX(index);
				ytemp = xyData.XYStore.GetY(index);
				// Left slopes run from the left sample to the point, so a positive value means
				// intensity rises toward the point.
				LeftCloseSlope = Slope(xtemp, ytemp, point, y);

				index = IndexOf(xyData, point + drugMass * FindPeaksMSDeconvolutedDAR.DefaultClose);
				xtemp = xyData.XYStore.GetX(index);
				ytemp = xyData.XYStore.GetY(index);
				// Right slopes run from the point to the right sample, so a negative value means
				// intensity falls away from the point.
				RightCloseSlope = Slope(point, y, xtemp, ytemp);

				index = IndexOf(xyData, point - drugMass * FindPeaksMSDeconvolutedDAR.DefaultMiddle);
				xtemp = xyData.XYStore.GetX(index);
				ytemp = xyData.XYStore.GetY(index);
				LeftMiddleSlope = Slope(xtemp, ytemp, point, y);

				index = IndexOf(xyData, point + drugMass * FindPeaksMSDeconvolutedDAR.DefaultMiddle);
				xtemp = xyData.XYStore.GetX(index);
				ytemp = xyData.XYStore.GetY(index);
				RightMiddleSlope = Slope(point, y, xtemp, ytemp);

				index = IndexOf(xyData, point - drugMass * FindPeaksMSDeconvolutedDAR.DefaultFar);
				xtemp = xyData.XYStore.GetX(index);
				ytemp = xyData.XYStore.GetY(index);
				LeftFarSlope = Slope(xtemp, ytemp, point, y);

				index = IndexOf(xyData, point + drugMass * FindPeaksMSDeconvolutedDAR.DefaultFar);
				xtemp = xyData.XYStore.GetX(index);
				ytemp = xyData.XYStore.GetY(index);
				RightFarSlope = Slope(point, y, xtemp, ytemp);
			}

			private double Slope(double x1, double y1, double x2, double y2)
			{
				return (y2 - y1) / (x2 - x1);
			}
		}


		/// <summary>
		/// Intensity level treated as the edge of a peak: data minimum plus 1% of the range in the
		/// search window.
		/// </summary>
		private double peakLimitThreshold;
		/// <summary>
		/// Intensity a point must reach to count as part of a peak body: data minimum plus 3% of
		/// the range.
		/// </summary>
		private double peakCenterThreshold;
		/// <summary>
		/// Slope magnitude below which the bracketing loops treat the signal as flat.
		/// </summary>
		private double slopeThreshold;
		/// <summary>
		/// No search moves left of this x. It starts at the first sample, becomes each found peak's
		/// EndX, and a failed body search moves it to the end of that search window.
		/// </summary>
		private double leftLimit;

		private string m_algorithmName = "Find Peak";
		private string m_algorithmVariationName = "DeconvolutedDAR";
		private string m_algorithmVersion = "1.0.0.0";
		private string m_algorithmAuthor = "Agilent Technologies, Inc.";
		private bool m_DoWidth = true;
		private bool m_DoArea = true;
		private CancelIndicator m_cancelIndicator = new CancelIndicator();
		/// <summary>
		/// Fraction of the intensity range used for the peak-limit threshold and to scale the slope
		/// threshold.
		/// </summary>
		internal const double DefaultPeakLimitThreshold = 0.01;
		internal const double DefaultPeakCenterThreshold = 0.03;
		/// <summary>
		/// DefaultClose, DefaultMiddle and DefaultFar are step sizes and slope offsets, given as
		/// fractions of the drug mass.
		/// </summary>
		internal const double DefaultClose = 0.02;
		internal const double DefaultMiddle = 0.04;
		internal const double DefaultFar = 0.06;
		internal const double DefaultSlopeThreshold = 0.01;

		public FindPeaksMSDeconvolutedDAR() { }

		bool IFindPeaks.SupportsManualPeakFinding { get { return false; } }

		void IFindPeaks.FindPeaks(IFXData data, IFindPeaksParameters parameters, out IPeakList peakList)
		{
			try
			{
				Trace.WriteLineIf(ts.TraceVerbose, Tm.Start);

				DARFindPeaksParameters darParams = null;
				// The spectrum-type check below needs the IMassSpectrum cast.
				if (!(data is IMassSpectrum))
				{
					throw new System.ArgumentException("DARFindPeaks: Input data is not a mass spectrum");
				}

				// IndexOf and GetYMin cast XYStore to IFXArrayStore to reach the raw arrays, so
				// any other store is rejected here.
				if (!(data.XYStore is IFXArrayStore))
				{
					throw new System.ArgumentException("DARFindPeaks: Spectrum does not have FXArrayStore data");
				}

				if (parameters == null)
				{
					throw new ArgumentNullException("parameters");
				}

				darParams = parameters as DARFindPeaksParameters;

				if (darParams == null)
				{
					throw new System.ArgumentException("DARFindPeaks 'parameters' argument is not of type DARFindPeaksParameters");
				}

				peakList = null;

				if (((IMassSpectrum)data).Description.SpecType != SpecType.DARDeconvoluted)
				{

					throw new System.ArgumentException("DARFindPeaks: Input data is not a DAR Deconvoluted Spectra.");

				}

				peakList = this.IntegratePeak(data, darParams);
			}
			finally
			{
				Trace.WriteLineIf(ts.TraceVerbose, Tm.Start);
			}
		}

		IPeak IFindPeaks.ManualPeak(IFXData data, IFindPeaksParameters parameters, ref IPeakList peakList)
		{
			throw new System.NotSupportedException();
		}

		CancelIndicator IInterruptAlgorithm.CancelIndicator
		{
			get { return m_cancelIndicator; }
			set
			{
				// A null assignment is ignored, so the cancel check in IntegratePeak always has an
				// indicator to read.
				if (value != null)
				{
					m_cancelIndicator = value;
				}
			}
		}

		public event ProgressEventHandler ProgressEvent;


		internal void NotifyAlgorithmProgress(ProgressStage stage, int pctComplete, string messageFormat, params object[] messageParameters)
		{
			StringBuilder message = new StringBuilder();
			// messageFormat is a composite format string, filled from messageParameters.
			message.AppendFormat(messageFormat, messageParameters);
			ProgressEventArgs args = new ProgressEventArgs(stage, message.ToString(), pctComplete);
			// Handlers run before the search moves on to the next peak.
			EventHelper.FireEventSynchronously(ProgressEvent, this, args);
		}

		/// <summary>
		/// Recomputes center, height and baseline on an existing peak and returns its area without
		/// storing it. The spectrum's PeakList must be an IDARPeakList, because the cast result is
		/// dereferenced unchecked; the area options come from that list, not from a parameters
		/// object.
		/// </summary>
		public static double CalculateDARPeakArea(IMassSpectrum deConvolutedSpectrum, IDeconvolutedDARMsPeak peak)
		{
			IMassSpectrum dataToProcess = deConvolutedSpectrum;
			IDARPeakList peaks = deConvolutedSpectrum.PeakList as IDARPeakList;
			double peakArea = 0;

			peak.CenterX = FindPeakCenter(peak, dataToProcess);
			peak.Height = GetYValueFromXValue(dataToProcess, peak.CenterX);

			FindPeaksMSDeconvolutedDAR.CalculateBaseline(peak, dataToProcess, peaks.UseZeroAsPeakBaseline);

			if (peaks.UseMostAbundantPeakHeight)
			{
				// In height mode the area is the raw intensity at the center, without baseline
				// subtraction.
				peakArea = GetYValueFromXValue(dataToProcess, peak.CenterX);
			}
			else
			{// Integration set to true so do simple Integration.
				int startIndex = IndexOf(dataToProcess, peak.StartX);
				int endIndex = IndexOf(dataToProcess, peak.EndX);

				for (int s = startIndex; s < endIndex; s++)
				{
					double ybase0 = dataToProcess.XYStore.GetY(s) - BaselineGetValueAtTime(peak, dataToProcess.XYStore.GetX(s));
					double ybase1 = dataToProcess.XYStore.GetY(s + 1) - BaselineGetValueAtTime(peak, dataToProcess.XYStore.GetX(s + 1));
					// Each trapezoid's width is SamplingPeriod, not the x difference between the
					// two samples.
					peakArea += ((ybase0 + ybase1) / 2) * dataToProcess.SamplingPeriod;           // trapezoidal
				}
			}

			return peakArea;
		}

		private IDARPeakList IntegratePeak(IFXData data, DARFindPeaksParameters peakParameters)
		{


			double startMass = peakParameters.DARZeroMass;
			double drugMass = peakParameters.DrugLinkerMass;
			int maxDARPeakNumber = peakParameters.MaxDARPeakNumber;
			int peakStepSize = peakParameters.PeakStepSize;
			// Snapping the start mass to a sample gives the thresholds a window centered on a real
			// data point.
			double nextLocation = GetClosestXValue(data, startMass);
			double drugMassForSearchNextLocation = drugMass;
			leftLimit = data.XYStore.GetX(0);


			IDARPeakList peaks = new DeconvolutedDARMsPeakList<DeconvolutedDARMsPeak>(peakParameters.UseMostAbundantPeakHeightForArea,
				peakParameters.UseZeroAsPeakBaseline, peakParameters.IsReducedMethodProcessing);

			peaks.PeakStepSize = peakStepSize;

			CalculateThresholds(data, nextLocation, drugMass, maxDARPeakNumber);

			// Starts one step before the zero-drug mass, because each loop pass first adds one
			// step; the first search therefore lands near DARZeroMass.
			nextLocation = GetClosestXValue(data, startMass - drugMass * peakStepSize);
			// With MaxDARPeakNumber 8 each step is 12.5%, so iIons 2 reports 6.25 + 25 = 31.25,
			// truncated to 31.
			double stepProgressSize = (100.0 / maxDARPeakNumber);

			for (int iIons = 0; iIons <= maxDARPeakNumber; iIons += peakStepSize)
			{
				// Check for cancellation request.
				if (m_cancelIndicator != null)
				{
					if (m_cancelIndicator.Cancel)
					{
						throw new System.Threading.Tasks.TaskCanceledException();
					}
				}

				int percentComplete = iIons == 0 ? 0 : (int)(stepProgressSize / 2.0 + iIons * stepProgressSize);
				NotifyAlgorithmProgress(ProgressStage.Running, percentComplete, Resources.DAR_Progress_Finding_DAR_Peaks_0, iIons);

				// After a found peak the next search starts one step past its center; after a
				// miss, one step past the previous search point.
				nextLocation = FindPeak(data, iIons, nextLocation + drugMassForSearchNextLocation * peakStepSize, drugMassForSearchNextLocation, peaks, peakParameters);
				double calculatedDrugMass = CalcDrugMass(peaks);
				// CalcDrugMass returns 0 until two peaks exist, and the previous spacing is kept
				// in that case.
				drugMassForSearchNextLocation = calculatedDrugMass == 0 ? drugMassForSearchNextLocation : calculatedDrugMass; 
			}

			return peaks;
		}

		private void CalculateThresholds(IFXData data, double startMass, double peakSpacing, double maxDARPeakNumber)
		{
			// The window runs from half a spacing below the start mass over maxDARPeakNumber
			// spacings, covering every expected peak.
			double xmin = GetClosestXValue(data, startMass - peakSpacing / 2);
			double xmax = GetClosestXValue(data, xmin + peakSpacing * maxDARPeakNumber);

			// Max and min start at the opposite limits, so the first sample replaces them.
			double temp, dataMax = data.Limits.YMin, dataMin = data.Limits.YMax;

			// Steps in x by SamplingPeriod, and each x snaps to a sample through IndexOf.
			for (double i = xmin; i < xmax; i += data.SamplingPeriod)
			{
				temp = GetYValueFromXValue(data, i);
				if (temp > dataMax) { dataMax = temp; }
				else if (temp < dataMin) { dataMin = temp; }
			}

			peakLimitThreshold = dataMin + (dataMax - dataMin) * DefaultPeakLimitThreshold;
			peakCenterThreshold = dataMin + (dataMax - dataMin) * DefaultPeakCenterThreshold;
			// Range over half a spacing, times 1%. For a range of 1000 and a spacing of 2000 the
			// slope threshold is 1000 / 1000 * 0.01 = 0.01, with limit 10 and center 30 above the
			// minimum.
			slopeThreshold = ((dataMax - dataMin) / (peakSpacing / 2) * DefaultPeakLimitThreshold);
		}

		private double CalcDrugMass(IDARPeakList peaks)
		{
			if (peaks.Count > 1)
			{
				double drugMass = 0;

				// Running mean of the spacing per drug between neighboring peaks. Centers 148000,
				// 150000 and 152000 at DAR 0, 2 and 4 give 2000/2 = 1000 twice, so the mean is
				// 1000.
				for (int i = 0; i < peaks.Count - 1; i++)
				{
					drugMass = ((drugMass * i) +
					            (((peaks[i + 1]).CenterX - (peaks[i]).CenterX)/
					            (double)(((IDeconvolutedDARMsPeak)peaks[i + 1]).DARPeakNumber - ((IDeconvolutedDARMsPeak)peaks[i]).DARPeakNumber)))/(double)(i + 1);
				}

				// Rounded to a whole mass unit before it becomes the next search spacing.
				return Math.Round(drugMass);
			}

			return 0;
		}

		private double FindPeak(IFXData data, int peakNumber, double startValue, double drugMass, IDARPeakList peaks, DARFindPeaksParameters peakParameters)
		{
			double currentLocation = startValue;
			if (!FindPeakBody(data, ref currentLocation, drugMass))
			{
				// Returning the search point instead of a center lets the caller step on from
				// where this search began.
				return startValue;
			}

			IDeconvolutedDARMsPeak peak = new DeconvolutedDARMsPeak();
			peak.DARPeakNumber = peakNumber;
			peak.DARPeakLabel = string.Format(Resources.DAR_ResultAttribute_DARPeakLabel_0, peakNumber);
			peak.UseInCal = true;
			peak.StartX = FindPeakStart(data, currentLocation, drugMass);
			peak.EndX = FindPeakEnd(data, currentLocation, drugMass);
			// Later starts and body searches cannot reach back into this peak.
			leftLimit = peak.EndX;

			// Center and height depend on StartX and EndX, and the baseline and area depend on all
			// three, so this order matters.
			peak.CenterX = FindPeakCenter(peak, data);
			peak.Height = GetYValueFromXValue(data, peak.CenterX);
			CalculateBaseline(peak, data, peakParameters.UseZeroAsPeakBaseline);
			CalculateArea(peak, data, peakParameters.UseMostAbundantPeakHeightForArea);

			peaks.Add(peak);
			Trace.WriteLineIf(ts.TraceInfo, string.Format("{0}, StartX = {1}, EndX = {2}, CenterX = {3}, Height= {4}, Area={5}",
				peak.DARPeakLabel, peak.StartX, peak.EndX, peak.CenterX, peak.Height, peak.Area));

			// The next search is placed one drug mass past this center.
			return peak.CenterX;
		}

		private double FindPeakStart(IFXData data, double currentLocation, double drugMass)
		{
			double xbegin, xend;

			// Walks left in 6% steps until intensity drops to the edge threshold or leftLimit is
			// reached.
			while (GetYValueFromXValue(data, currentLocation) > peakLimitThreshold && currentLocation > leftLimit)
			{
				currentLocation = (currentLocation - drugMass * DefaultFar < leftLimit) ? leftLimit : currentLocation - drugMass * DefaultFar;
			}

			double xmin = leftLimit;
			double xmax = GetClosestXValue(data, currentLocation + drugMass * DefaultFar);
			double xrange = xmax - xmin;

			// Narrows the window [xmin, xmax] until it is no wider than one close step or a valley
			// is found.
			while (xrange > drugMass * DefaultClose)
			{
				SlopeData sd = new SlopeData(data, currentLocation, drugMass);

				// Still rising toward the point from the left, so move left. The step is larger
				// when the rise also shows at the middle and far offsets, and it is clamped to
				// xmin; xmax then follows the point.
				if (sd.LeftCloseSlope > slopeThreshold)
				{
					if (sd.LeftMiddleSlope > slopeThreshold)
					{
						if (sd.LeftFarSlope > slopeThreshold)
						{
							currentLocation = (currentLocation - drugMass * DefaultFar < xmin) ? xmin : currentLocation - drugMass * DefaultFar;
						}
						else
						{
							currentLocation = (currentLocation - drugMass * DefaultMiddle < xmin) ? xmin : currentLocation - drugMass * DefaultMiddle;
						}
					}
					else
					{
						currentLocation = (currentLocation - drugMass * DefaultClose < xmin) ? xmin : currentLocation - drugMass * DefaultClose;
					}

					xmax = GetClosestXValue(data, currentLocation);
					currentLocation = xmax;
				}

				else if (sd.RightCloseSlope < slopeThreshold)
				{
					if (sd.RightMiddleSlope < slopeThreshold)
					{
						if (sd.RightFarSlope < slopeThreshold)
						{
							currentLocation = (currentLocation + drugMass * DefaultFar > xmax) ? xmax : currentLocation + drugMass * DefaultFar;
						}
						else
						{
							currentLocation = (currentLocation + drugMass * DefaultMiddle > xmax) ? xmax : currentLocation + drugMass * DefaultMiddle;
						}
					}
					else
					{
						currentLocation = (currentLocation + drugMass * DefaultClose > xmax) ? xmax : currentLocation + drugMass * DefaultClose;
					}

					xmin = GetClosestXValue(data, currentLocation);
					currentLocation = xmin;
				}

				else
				{
					xbegin = GetClosestXValue(data, currentLocation - drugMass * DefaultClose);
					xmin = ((xbegin) < leftLimit ? leftLimit : (xbegin));
					xmax = GetClosestXValue(data, currentLocation);

					break;
				}

				xrange = xmax - xmin;
			}

			double peakStart = GetXMax(data);
			double beginIndex = xmax;

			// Returns the lowest-intensity sample in the final window, snapped to a sample x.
			for (double p = xmin; p < xmax + 1; p += data.SamplingPeriod)
			{
				xend = GetYValueFromXValue(data, p);

				if (xend < peakStart)
				{
					peakStart = xend;
					beginIndex = p;
				}
			}

			return GetClosestXValue(data, beginIndex);
		}

		private double FindPeakEnd(IFXData data, double currentLocation, double drugMass)
		{
			double xend;
			double peakCenterLoc = currentLocation;

			// Walks right from the center in 6% steps while intensity stays above the edge
			// threshold, going at most half a drug mass.
			while (GetYValueFromXValue(data, currentLocation) > peakLimitThreshold && currentLocation < peakCenterLoc + (drugMass * (0.5)))
			{
				currentLocation += (drugMass * DefaultFar);
			}

			double xmin = GetClosestXValue(data, currentLocation - drugMass * DefaultFar);
			double xmax = GetClosestXValue(data, currentLocation + drugMass * DefaultFar);
			double xrange = xmax - xmin;

			while (xrange > drugMass * DefaultClose)
			{
				SlopeData sd = new SlopeData(data, currentLocation, drugMass);

				// Still falling to the right, so move right on the trailing edge; xmin then
				// follows the point.
				if (sd.RightCloseSlope < (-slopeThreshold))
				{
					if (sd.RightMiddleSlope < (-slopeThreshold))
					{
						if (sd.RightFarSlope < (-slopeThreshold))
						{
							currentLocation = (currentLocation + drugMass * DefaultFar > xmax) ? xmax : currentLocation + drugMass * DefaultFar;
						}
						else
						{
							currentLocation = (currentLocation + drugMass * DefaultMiddle > xmax) ? xmax : currentLocation + drugMass * DefaultMiddle;
						}
					}
					else
					{
						currentLocation = (currentLocation + drugMass * DefaultClose > xmax) ? xmax : currentLocation + drugMass * DefaultClose;
					}

					xmin = GetClosestXValue(data, currentLocation);
					currentLocation = xmin;
				}

				else if (sd.LeftCloseSlope > (-slopeThreshold))
				{
					if (sd.LeftMiddleSlope > (-slopeThreshold))
					{
						if (sd.LeftFarSlope > (-slopeThreshold))
						{
							currentLocation = (currentLocation - drugMass * DefaultFar < xmin) ? xmin : currentLocation - drugMass * DefaultFar;
						}
						else
						{
							currentLocation = (currentLocation - drugMass * DefaultMiddle < xmin) ? xmin : currentLocation - drugMass * DefaultMiddle;
						}
					}
					else
					{
						currentLocation = (currentLocation - drugMass * DefaultClose < xmin) ? xmin : currentLocation - drugMass * DefaultClose;
					}

					xmax = GetClosestXValue(data, currentLocation);
					currentLocation = xmax;
				}

				else
				{
					xmin = GetClosestXValue(data, currentLocation);
					xmax = GetClosestXValue(data, currentLocation + drugMass * DefaultClose);
					break;
				}

				xrange = xmax - xmin;

			}

			double peakEnd = GetXMax(data);
			double startIndex = xmin;

			// Same lowest-intensity scan as in FindPeakStart, over the final window.
			for (double p = xmin; p < xmax + 1; p += data.SamplingPeriod)
			{
				xend = GetYValueFromXValue(data, p);
				if (xend < peakEnd)
				{
					peakEnd = xend;
					startIndex = p;
				}

			}

			return GetClosestXValue(data, startIndex);

		}

		private bool FindPeakBody(IFXData data, ref double currentLocation, double drugMass)
		{
			double startValue = currentLocation;
			// A point already at the center threshold needs no search.
			if (GetYValueFromXValue(data, currentLocation) >= peakCenterThreshold)
			{
				return true;
			}
			else
			{
				bool decrease = true;
				while (GetYValueFromXValue(data, currentLocation) < peakCenterThreshold)
				{
					if (decrease)
					{
						// Searches left first in 6% steps, up to half a drug mass or leftLimit.
						// With a drug mass of 1000 that is eight steps (480); the ninth, at 540,
						// switches direction.
						currentLocation = currentLocation - drugMass * DefaultFar;
						if (currentLocation < startValue - drugMass * 0.5 || currentLocation <= leftLimit)
						{
							decrease = false;
							// Resets to the start so the right-hand search covers the other half
							// window.
							currentLocation = startValue;
							continue;
						}
					}
					else
					{
						currentLocation = currentLocation + drugMass * DefaultFar;
						if (currentLocation > startValue + drugMass * 0.5 || currentLocation >= GetXMax(data))
						{
							// After a miss, later searches start no further left than the end of
							// this window or the last sample.
							leftLimit = ((currentLocation >= GetXMax(data)) ? GetXMax(data) : startValue + drugMass * 0.5);
							return false;
						}
					}
				}
			}
			return true;
		}

		private double Integrate(IDeconvolutedDARMsPeak peak, IFXData data, bool useMostAbundantPeakHeight) 
		{
			double peakArea = 0;
			if (useMostAbundantPeakHeight)
			{
				peakArea = GetYValueFromXValue(data, peak.CenterX);
			}
			else
			{
				int startIndex = IndexOf(data, peak.StartX);
				int endIndex = IndexOf(data, peak.EndX);
				// Integration set to true so do simple Integration.  
				for (int s = startIndex; s < endIndex; s++)
				{
					double ybase0 = data.XYStore.GetY(s) - BaselineGetValueAtTime(peak, data.XYStore.GetX(s));
					double ybase1 = data.XYStore.GetY(s + 1) - BaselineGetValueAtTime(peak, data.XYStore.GetX(s + 1));
					peakArea += ((ybase0 + ybase1) / 2) * data.SamplingPeriod;           // trapezoidal

				}
			}

			return peakArea;
		}

		private void CalculateArea(IDeconvolutedDARMsPeak peak, IFXData data, bool useMostAbundantPeakHeightForArea)
		{
			peak.Area = Integrate(peak, data, useMostAbundantPeakHeightForArea);
		}

		private static double FindPeakCenter(IDeconvolutedDARMsPeak peak, IFXData data)
		{
			// Starting at the global minimum means any sample above it replaces the start. Ties
			// keep the earlier x, and StartX is returned if nothing is higher.
			double yMax = GetYMin(data);
			double peakStart = peak.StartX;
			double yvalue;

			for (double p = peak.StartX; p < peak.EndX; p += data.SamplingPeriod)
			{
				yvalue = GetYValueFromXValue(data, p);
				if (yvalue > yMax)
				{
					yMax = yvalue;
					peakStart = p;
				}
			}

			return GetClosestXValue(data, peakStart);
		}

		#region IFXData Helper Functions

		private static double GetXMin(IFXData data)
		{
			return data.XYStore.GetX(0);
		}

		private static double GetXMax(IFXData data)
		{
			return data.XYStore.GetX(data.Count - 1);
		}

		private static double GetYMin(IFXData data)
		{
			IFXArrayStore xyStore = data.XYStore as IFXArrayStore;
			return xyStore.GetYArray().Min();
		}

		/// <summary>
		/// Baseline is a straight line in x: offset + slope * x.
		/// </summary>
		private static double BaselineGetValueAtTime(IDeconvolutedDARMsPeak peak, double time)
		{
			return peak.BaseLineOffset + peak.BaseLineSlope * time;
		}

		private static double GetClosestXValue(IFXData data, double xValue)
		{
			return data.XYStore.GetX(IndexOf(data, xValue));
		}

		private static double GetYValueFromXValue(IFXData data, double xValue)
		{
			return data.XYStore.GetY(IndexOf(data, xValue));
		}

		/// <summary>
		/// Maps an x value to a sample index. Values at or beyond the ends clamp to the first or
		/// last index. Otherwise a binary search over the ascending x array runs, and a miss
		/// returns the next higher sample, not the nearest: for x = [0,1,2,3] and 1.4 the index is
		/// 2.
		/// </summary>
		private static int IndexOf(IFXData data, double xValue)
		{
			int index;
			if (xValue <= GetXMin(data))
			{
				index = 0;
			}
			else if (xValue >= GetXMax(data))
			{
				index = data.Count - 1;
			}
			else
			{
				IFXArrayStore xyStore = data.XYStore as IFXArrayStore;
				double[] xArray = xyStore.GetXArray();
				index = Array.BinarySearch<double>(xArray, xValue);
				if (index < 0)
				{
					index = ~index;
				}
			}
			return index;
		}

		private static void CalculateBaseline(IDeconvolutedDARMsPeak peak, IFXData data, bool useZeroAsPeakBaseline)
		{
			if (useZeroAsPeakBaseline)
			{
				SetBaseLineDefination(peak, 0, 0);
			}
			else
			{
				// The line passes through the intensities at the peak's start and end. Start (100,
				// 50) and end (200, 70) give slope 0.2 and offset 30, so 60 at x = 150.
				SetBaseLineDefination(peak, peak.StartX, GetYValueFromXValue(data, peak.StartX), peak.EndX, GetYValueFromXValue(data, peak.EndX));
			}
		}

		private static void SetBaseLineDefination(IDeconvolutedDARMsPeak peak, double beginTime, double baselineStart, double endTime, double baselineEnd)
		{
			// A zero-width peak gets a flat baseline at the start intensity, which avoids dividing
			// by zero.
			if (Math.Abs(endTime - beginTime - 0) > 0)
			{
				peak.BaseLineSlope = (baselineEnd - baselineStart) / (endTime - beginTime);
			}
			else
			{
				peak.BaseLineSlope = 0;
			}
			peak.BaseLineOffset = baselineStart - peak.BaseLineSlope * beginTime;
		}

		/// <summary>
		/// Sets the baseline coefficients directly; the zero-baseline case passes 0 for both.
		/// </summary>
		private static void SetBaseLineDefination(IDeconvolutedDARMsPeak peak, double slope, double offset)
		{
			peak.BaseLineSlope = slope;
			peak.BaseLineOffset = offset;
		}

		#endregion

	}



}
