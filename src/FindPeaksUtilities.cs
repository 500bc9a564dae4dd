/*
 * Pads a chromatogram clone with extra points on both sides, runs the supplied peak finder on that
 * clone, then maps the peaks it finds back onto the unpadded data. The acquisition converter has
 * its delay removed before the work starts and restored in the finally block, so every unit
 * conversion in between runs without delay. Found peaks are clipped to the original point range
 * and dropped if they become too narrow. Their baseline attributes are cleared and their widths
 * recomputed. Finally their indices are shifted back so they address the original, unpadded
 * points.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.CompilerServices;
using Agilent.MassSpectrometry;


namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Utility methods for FindPeaks
    /// </summary>
    public class FindPeaksUtilities
    {
        /// <summary>
        /// Extends that chromatogram with zero-intensity points then integrates it
        /// This allows "auto-integration" in the way that MassHunter Unknown analysis does it
        /// </summary>
        /// <param name="cgram">the chromatogram</param>
        /// <param name="intAlgorithm">The integrator</param>
        /// <param name="iFindPeaksParameters">the parameter set</param>
        /// <returns>the IPeakList found, or null</returns>
        public static IPeakList ExtendAndIntegrate(IMSChromatogram cgram, IFindPeaks intAlgorithm, IFindPeaksParameters iFindPeaksParameters)
        {
            // Traces with 5 or fewer points, or with 100 or more, are not integrated and get an
            // empty peak list rather than null.
            int count;
            count = cgram.Limits.Count;
            if (count <= 5 || count >= 100)
            {
                return new ChromPeakList<DataAnalysis.MsChromPeak>(); // don't attempt for noise or zero length
            }

            // Stays null until FindPeaks assigns it; a null from the integrator is replaced by an
            // empty list further down.
            IPeakList peakL = null;

            // The metadata also serves as the units converter. The value returned when its delay
            // is removed is handed back to UnitConverterDelayRestore in the finally block.
            IAcqMetaData metaData = cgram.AcquisitionMetaData;
            IUnitsConverter converter = metaData;
            // remove any delay it will be messy and pointless to extend with delayed data
            double delay = FXDataBase.UnitConverterDelayChange(ref converter, cgram.DelayTime);
            try
            {
                // All padding and integration work on this clone's store.
                IMSChromatogram cgram2 = cgram.Clone() as IMSChromatogram;

                IXYLimits limits = cgram2.XYStore.Limits;
                int numPoints = limits.Count;

                double xMin = limits.XMin;
                double xMax = limits.XMax;
                // Average point spacing, reused as the step for the padded points; for example, 21
                // points from 2.0 to 7.0 give delx = 0.25. A spacing of zero or less ends the
                // method with null.
                double delx = (xMax - xMin) / (numPoints - 1);
                if (delx <= 0)
                {
                    return null;
                }

                float yMin = (float)limits.YMin;
                IFXArrayStore arrayStore1 = cgram2.XYStore as IFXArrayStore;
                double[] xVals = arrayStore1.GetXArray();
                float[] yVals = arrayStore1.GetYArray();

                // Padding intensities: the leading points copy the first intensity and the
                // trailing points copy the last, so the added segments are flat continuations of
                // the ends.
                float yminA = yVals[0];
                float ymaxA = yVals[numPoints - 1];

                // number of samples
                int sampVals = metaData.Count;
                // The acquisition's retention-time span, taken from its first and last samples,
                // limits how far the trace may be extended to the left.
                double minT = metaData.GetRT(0); // minimium time (minutes)
                double maxT = metaData.GetRT(sampVals - 1); // maximum time

                // convert retention time to current units to compute new start and end time
                double minX = minT;
                double maxX = maxT;
                DataUnit cUnits = cgram.XUnitsAndPrecision.DataUnit;
                DataUnit mins = DataUnit.Minutes;
                // Only a non-minute x axis needs conversion, which is done with the delay-free
                // converter.
                if (cUnits != mins)
                {
                    minX = converter.Interpolate(mins, cUnits, minT);
                    maxX = converter.Interpolate(mins, cUnits, maxT);
                }

                // start with 50 entries
                int nlead = 50;

                // constrain actual time (because of delays)
                if (xMin - nlead * delx < minX)
                {
                    // Shortens the lead so the first padded x does not fall before the acquisition
                    // start. With xMin 2.0, delx 0.25 and minX 0.5, fifty points would reach
                    // -10.5, so nlead = floor(1.5 / 0.25) = 6.
                    nlead = (int)Math.Floor((xMin - minX) / delx);
                }

                // Lead plus tail always add 100 points; in the example nend = 94, so 21 points
                // become 121.
                int nend = 100 - nlead; // extend to approx 100 entries
                int newData = nlead + nend;

                double[] xVals2 = new double[numPoints + newData];
                float[] yVals2 = new float[numPoints + newData];

                // Leading x values step back from xMin by delx and stop one step before it; in the
                // example they run 0.5, 0.75 ... 1.75.
                for (int i = 0; i < nlead; i++)
                { // add leading data
                    xVals2[i] = xMin - ((nlead - i) * delx);
                    yVals2[i] = yminA;
                }
                // Original points sit at offset nlead, so original index i becomes nlead + i in
                // the padded arrays.
                for (int i = 0; i < numPoints; i++)
                { // add existing data
                    int i2 = nlead + i;
                    xVals2[i2] = xVals[i];
                    yVals2[i2] = yVals[i];
                }
                // Trailing x values continue past xMax, running from 7.25 up to 7.0 + 94 * 0.25 =
                // 30.5 in the example.
                for (int i = 0; i < nend; i++)
                { // add ending data
                    int i2 = nlead + numPoints + i;
                    xVals2[i2] = xMax + ((i + 1) * delx);
                    yVals2[i2] = ymaxA;
                }
                {
                    IMinMaxRange range;
                    range = arrayStore1.MeasuredRange as IMinMaxRange; // update x range, measured range (y unchanged)
                    range.Min = xVals2[0];
                    range.Max = xVals2[(numPoints + newData) - 1];
                    // The padded arrays and the widened range are written into the clone's store
                    // before FindPeaks reads it.
                    arrayStore1.SetData(xVals2, yVals2, -1, range);
                }
                (arrayStore1 as FXArrayStore).UseInterpolated = true;

                //
                // Integrate
                //
                intAlgorithm.FindPeaks(cgram2, iFindPeaksParameters, out peakL);
                if (peakL == null)
                {
                    peakL = new ChromPeakList<MsChromPeak>();
                }


                // adjust peak boundaries
                for (int i1 = peakL.Count - 1; i1 >= 0; i1--)
                {
                    // Peaks are walked from last to first so that RemoveAt does not shift entries
                    // not yet visited. Baseline values that FindPeaks computed over the padded
                    // trace are cleared for every peak, including peaks removed below.
                    IResultAttributes rattrs = peakL[i1] as IResultAttributes;
                    rattrs.ClearValues(ResultAttribute.Base_Max);
                    rattrs.ClearValues(ResultAttribute.Chrom_Skimbase_End);
                    rattrs.ClearValues(ResultAttribute.Chrom_Skimbase_Start);
                    rattrs.ClearValues(ResultAttribute.Base_Apex);

                    IChromPeak p = peakL[i1] as IChromPeak;
                    IPeak p1 = p;
                    bool crunched = false;
                    bool rewriteW = false;
                    // Boundaries are clipped to the original region, indices nlead through nlead +
                    // numPoints - 1 (6 to 26 in the example). A peak starting at index 3 is moved
                    // to 6, with StartX = xVals2[6] = 2.0.
                    if (p1.StartIndex < nlead)
                    {
                        p1.StartIndex = nlead;
                        p.StartX = xVals2[nlead];
                        crunched = true;
                    }
                    if (p1.EndIndex > nlead - 1 + numPoints)
                    {
                        p1.EndIndex = nlead - 1 + numPoints;
                        p.EndX = xVals2[nlead - 1 + numPoints];
                        crunched = true;
                    }
                    // Peaks spanning fewer than 3 index steps after clipping are removed.
                    if (p1.EndIndex - p1.StartIndex < 3)
                    {
                        peakL.RemoveAt(i1);
                        crunched = false;
                    }
                    else
                    {
                        // The apex is pulled inside the StartX..EndX span, which clipping may have
                        // narrowed.
                        if (p1.CenterX < p.StartX)
                        {
                            p1.CenterX = p.StartX;
                        }
                        else if (p1.CenterX > p.EndX)
                        {
                            p1.CenterX = p.EndX;
                        }

                        // Without an area value the width is always reset to the boundary span.
                        // With one, the width is only reduced, and only when a boundary was
                        // clipped.
                        if (!p.HasValue(ResultAttribute.Chrom_Area))// Also Indicates - No Fast integration
                        {
                            p.Width = p.EndX - p.StartX;
                            rewriteW = true;
                        }
                        else if (crunched)
                        {
                            double width = p.EndX - p.StartX;// recalculate if it was fast integration and the peak was clipped
                            if (p.Width > width)
                            {
                                p.Width = width;
                                rewriteW = true;
                            }
                        }
                        if (rewriteW)
                        {
                            // Recalculate InitialWidthInMinutes like FastIntegratrion does
                            IUnitsAndPrecision yvalUAndP = p1.UnitsAndPrecision(DataValueType.Width);
                            DataUnit yvalUnit = yvalUAndP.DataUnit;
                            DataUnit toUnit = DataUnit.Minutes;
                            double newWidth = p.Width;
                            switch (yvalUnit)
                            {
                                case DataUnit.Seconds:
                                    newWidth = p.Width / 60.0f;
                                    break;
                                case DataUnit.Count:
                                    double L;
                                    double R;
                                    L = converter.Interpolate(yvalUnit, toUnit, p.StartX);
                                    R = converter.Interpolate(yvalUnit, toUnit, p.EndX);
                                    newWidth = R - L;
                                    break;
                            }
                            if (p is ChromPeak chp)
                            {
                                chp.InitialWidthInMinutes = newWidth;
                            }
                        }
                    }
                }

                // Remove added peaks. Finish calculating peak before the change
                for (int i1 = 0; i1 < peakL.Count; i1++)
                {
                    // Indices are shifted back by nlead and clamped to 0..numPoints-1, so a peak
                    // at 6..26 in the example becomes 0..20, matching the unpadded data.
                    IPeak p = peakL[i1];
                    int e1 = p.StartIndex - nlead;
                    if (e1 >= 0)
                    {
                        p.StartIndex = e1;
                    }
                    else
                    {
                        p.StartIndex = 0;
                    }
                    e1 = p.EndIndex - nlead;
                    if (e1 < numPoints)
                    {
                        p.EndIndex = e1;
                    }
                    else
                    {
                        p.EndIndex = numPoints - 1;
                    }
                }

                if (peakL == null)
                {
                    peakL = new ChromPeakList<MsChromPeak>();
                }
                return peakL;
            }
            finally
            {
                // Runs on every exit from the try block, including the early null return and any
                // exception, so the converter's delay is always put back.
                FXDataBase.UnitConverterDelayRestore(converter, delay);
            }
        }
    }
}
