/*
 * Finds, integrates and reports peaks in a one-dimensional signal that is read through
 * RTEIntegrableData's GetData with YDATA or XDATA indices. int_VCmd drives the automatic path: it
 * turns user parameters into thresholds, runs msint_intgr to detect peaks from a smoothed first
 * derivative (retrying with doubled thresholds while too many are found), and assigns per-peak
 * baselines with msint_new_b. It then scales and filters the areas, sorts the peaks by area and
 * then by apex, and has GetPeakRetentionTimes replace scan positions with rounded X values. mi_it
 * instead integrates one user-bounded peak into the first record. Every step reads and rewrites
 * the shared where array, mostly with 1-based peak numbers, so the calls must run in that order.
 */
using System;
using System.Linq;

using System.Globalization;
using System.Diagnostics;
using Agilent.MassSpectrometry.DataAnalysis;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Holds the peak records and the detection, baseline, sorting and centroid routines that work
    /// on them; an instance is stateful and its results stay in where until the next run overwrites
    /// them.
    /// </summary>
    public class RTEIntAlgorithm
    {

        /// <summary>
        /// Peak records shared by every method, sized to MSINT_RSLT_SIZE; msint_intgr fills entries
        /// 0..j-1, and until GetPeakRetentionTimes runs their s_start, s_max and s_stop hold scan
        /// keys (data index + ioff - 1) rather than X values.
        /// </summary>
        public WhereBuffer[] where;
        public const Int32 MSINT_RSLT_SIZE = 250;
        /// <summary>
        /// Codes for the digital_filter user setting; int_VCmd maps 5, 7 and 9 points to codes 1..3
        /// and the off code to 0, which msint_intgr then treats as 5 points.
        /// </summary>
        public const byte MSINT_DFILTER_OFF = 0;
        public const byte MSINT_5POINT = 1;
        public const byte MSINT_7POINT = 2;
        public const byte MSINT_9POINT = 3;
        public const byte MSINT_TANSKIM = 1;
        public const byte MSINT_CENTROID = 1;
        public const int MSINT_MAX_SMOOTH = 9;
        /// <summary>
        /// Multiplier int_VCmd adds per sorted position to s_start before the retention-time sort;
        /// GetPeakRetentionTimes strips it again with a modulo, so starts must stay below this
        /// value.
        /// </summary>
        public const int MSINT_REKEYVAL = 1000000;
        /// <summary>
        /// Indices into the ten-slot look-ahead window of msint_intgr: MINUS4..PLUS5 name bin
        /// offsets -4..+5 from the current point, which sits at ZERO (index 4).
        /// </summary>
        public const int MINUS4 = 0;
        public const int MINUS3 = 1;
        public const int MINUS2 = 2;
        public const int MINUS1 = 3;
        public const int ZERO = 4;
        public const int PLUS1 = 5;
        public const int PLUS2 = 6;
        public const int PLUS3 = 7;
        public const int PLUS4 = 8;
        public const int PLUS5 = 9;
        /// <summary>
        /// Number of bins ahead of the current scan at which msint_intgr reads the newest window
        /// value.
        /// </summary>
        public const int NUMAHEAD = 5;

        private static TraceSwitch ts = new TraceSwitch("CoreAlgorithms", "RTE debugging");

        /// <summary>
        /// Result codes returned by msint_intgr, msint_new_b and int_VCmd.
        /// </summary>
        public const int NO_ERROR = 0;
        public const int IDS_MSINT_TOO_MANY_PEAKS = 1;
        public const int IDS_MSINT_BUF_OVERFLOW = 2;
        public const int IDS_MSINT_ZERODIV = 3;

        /* Coefficients of the first derivative filters */

        public double[] coeff5pt = new double[] {
            0.08333333333333333,
            -0.6666666666666666,
            0.0,
            0.6666666666666666,
            -0.08333333333333333
        };

        /// <summary>
        /// Each table is antisymmetric with a zero centre, so a constant signal gives 0 and a ramp
        /// rising k per point gives exactly k; for example, the 5-point table over 0,1,2,3,4 yields
        /// -1/6 + 2/3 + 2/3 - 1/6 = 1.
        /// </summary>
        public double[] coeff7pt = new double[7]{
            0.0873015873015873,
            -0.26587301587301587,
            -0.23015873015873015,
            0.0,
            0.23015873015873015,
            0.26587301587301587,
            -0.0873015873015873
        };

        public double[] coeff9pt = new double[9]{
            0.0723905723905724,
            -0.11952861952861953,
            -0.16245791245791247,
            -0.10606060606060606,
            0.0,
            0.10606060606060606,
            0.16245791245791247,
            0.11952861952861953,
            -0.0723905723905724
        };

        /// <summary>
        /// Allocates the fixed-capacity peak array; its size bounds how many peaks any run may
        /// record.
        /// </summary>
        public RTEIntAlgorithm()
        {
            where = new WhereBuffer[MSINT_RSLT_SIZE];
           
        }

        /// <summary>
        /// Clamps x to the Int32 range and then drops the fraction toward zero, so 3.7 gives 3,
        /// -3.7 gives -3 and 1e10 gives 2147483647 instead of overflowing the cast.
        /// </summary>
        public int Truncate(double x)
        {
            
            int t_int;
            
            double t_double = Math.Max(-2147483648.0, x);

            if (t_double > 2147483647.0)
                t_double = 2147483647.0;

            if (t_double > 0)
                t_int = (int)Math.Floor(t_double);

            else
                t_int = (int)Math.Ceiling(t_double);

            return t_int;
        }

        /// <summary>
        /// Rounds half away from zero by shifting before Truncate: 2.5 gives 3, -2.5 gives -3, 2.4
        /// gives 2; so Round(-x) always equals -Round(x), which msint_intgr relies on.
        /// </summary>
        public int Round(double x)
        {
            
            if (x >= 0)
                return Truncate(x + 0.5);
            else
                return Truncate(x - 0.5);
        }

        /// <summary>
        /// Takes a 1-based peak number and zeroes the scan, area, baseline and height fields of
        /// that record; lType, rType and the first/max/last scan copies are not reset.
        /// </summary>
        public void ClearPkBuf(short j)
        {
           
            where[j - 1].s_start = 0;
            where[j - 1].s_max = 0;
            where[j - 1].s_stop = 0;
            where[j - 1].s_raw = 0.0;
            where[j - 1].s_corr = 0.0;
            where[j - 1].s_trap = 0.0;
            where[j - 1].s_bl_d = 0.0;
            where[j - 1].s_pkht = 0.0;

        }

        /// <summary>
        /// Weighted sum of m consecutive values starting at iStartOffset, giving the derivative
        /// estimate at the middle value; m of 9 or 7 selects those tables and any other m uses the
        /// 5-point one, and the caller must keep iStartOffset + m within the array.
        /// </summary>
        [CLSCompliant(false)]
        public void Deriv(ushort m,
    double[] dArr,
    int iStartOffset,
    ref double result)	/* o - return value */
        {

            // Result is a ref that msint_intgr also uses as its running tan, so it is zeroed
            // before summing; the caller has already copied the previous value into old.
            result = 0.0;
            ushort i;
            ushort stop;
            double coeff;

            switch (m)
            {
                case 9:
                    stop = 9;
                    for (i = 0; i < stop; i++)
                    {
                        coeff = coeff9pt[i];
                        result += coeff * dArr[i + iStartOffset];
                    }
                    break;
                case 7:
                    stop = 7;
                    for (i = 0; i < stop; i++)
                    {
                        coeff = coeff7pt[i];
                        result += coeff * dArr[i + iStartOffset];
                    }
                    break;
                default:
                    stop = 5;
                    for (i = 0; i < stop; i++)
                    {
                        coeff = coeff5pt[i];
                        result += coeff * dArr[i + iStartOffset];
                    }
                    break;
            }
        }

        /* trap_area() -- calculate peak area using baseline */

        internal void trap_area(short i,
                            int ioff,
                            RTEIntegrableData obj,
                            double valley,
                            bool switch_bl,
                            ref double result)
        {
            double d, area2, s_area;
            double fXValue;
            // Scan fields hold keys of data index + ioff - 1, so subtracting ioff and adding 1
            // recovers the data index for the start, stop and apex heights.
            double slat = obj.GetData(obj.YDATA(where[i - 1].s_start - ioff + 1));

            double sbld = obj.GetData(obj.YDATA(where[i - 1].s_stop - ioff + 1));

            double pkht = obj.GetData(obj.YDATA(where[i - 1].s_max - ioff + 1));
            double m_area, s_trap, app_height;
            int xwidth = where[i - 1].s_stop - where[i - 1].s_start;
            // The lower endpoint height serves as the flat baseline, and m_area is the step
            // between the two endpoints.
            s_trap = Math.Min(slat, sbld);

            m_area = Math.Abs(slat - sbld);
            s_area = slat + sbld;

            app_height = pkht - s_trap;

            // A flat peak (apex equal to the lower endpoint) gives zero corrected area and returns
            // before the endpoint heights are stored in the record.
            if (app_height == 0)
            {
                result = 0;
                return;
            }

            // d compares the baseline step with the apparent height; e.g. endpoints 10 and 30 with
            // apex 110 over 20 scans give d = 20/100 = 0.2, a rectangle area2 = 200 and a
            // trapezoid s_area = 400.
            d = (double)m_area / app_height;
            area2 = (double)s_trap * xwidth;
            s_area = (double)s_area * xwidth / 2.0;

            // With switch_bl the two operands trade places, so the rectangle is chosen when the
            // ratio exceeds valley instead of when it is below it.
            if (switch_bl)
            {
                fXValue = valley;
                valley = d;
                d = fXValue;
            }
            // Continuing the example with valley 0.5, d = 0.2 is below it, so the rounded
            // rectangle 200 is subtracted from the raw sum; otherwise the trapezoid 400 would be.
            result = where[i - 1].s_raw - Round(d < valley ? area2 : s_area);

            where[i - 1].s_trap = slat;
            where[i - 1].s_bl_d = sbld;
            where[i - 1].s_pkht = pkht;

            if (ts.TraceVerbose)
            {
                Trace.WriteLineIf(ts.TraceVerbose, " trap_:o: " + (result).ToString() + " "
            + (where[i - 1].s_raw).ToString() + " " + (area2).ToString() + " " +
         (s_area).ToString() + " " + (where[i - 1].s_max).ToString() + " " + valley.ToString() + " " + (d).ToString());
            }

        }

        /* Description: MSINT_INTGR searches the x-y data starting at 'start'    */
        /*              and stops at 'stop', detecting peaks from the smoothed   */
        /*              first derivative of the signal.                          */

        /* Arguments:                                                            */
        /*              start         i      : Index of start data point.        */
        /*              stop          i      : Index of stop data point.         */
        /*              r_thresh      i      : Peak start derivative threshold   */
        /*              r_area        i      : Minimum corrected peak area       */
        /*              bunch         i      : Number of data points per step    */
        /*              maxpk         i      : maximum # of integrated peaks     */
        /*              e_thresh      i      : inflection rejection threshold    */

        /* Return Value: 0 if ok, 1 if too many peaks were found.                */

        internal int msint_intgr(
            bool fNewThreshMeth,
            RTEIntegrableData obj,
                                int start,
                                int stop,
                                int ioff,
                                double r_thresh,
                                double r_area,
                                int bunch,
                                short maxpk,
                                double e_thresh,
                                out short output_j,
                                double valley,
                                double scsmallamt,
                                ushort fil_points,
                                bool switch_bl)
        {
            double dsum, thresh, t1, old, tan, tan_r, deriv5, maxval;
            // Sliding window of ten signal values one bin apart, indexed by MINUS4..PLUS5, from
            // which the derivative at PLUS1 is taken.
            double[] points1 = new double[10];
            // Five-value coarse window used only for a negative bunch with the 5-point filter.
            double[] coarse_5 = new double[10];
            int bunch_abs;
            short j;
            int i, ahead, ki, max_scan;
            bool ibrk, valu_bl;
            
            dsum = tan = 0.0;
            ibrk = valu_bl = false;

            // A zero bunch steps one scan at a time; a negative bunch keeps its magnitude as the
            // step and also turns on the coarse 5-point path below.
            bunch_abs = (bunch) != 0 ? Math.Abs((int)bunch) : 1;

            // Drops the oldest window value so a new one can enter at PLUS5.
            void shift_down()
            {
                points1[0] = points1[1];
                points1[1] = points1[2];
                points1[2] = points1[3];
                points1[3] = points1[4];
                points1[4] = points1[5];
                points1[5] = points1[6];
                points1[6] = points1[7];
                points1[7] = points1[8];
                points1[8] = points1[9];
            }

            /* Initialize the look-ahead points. */
            points1[2] = 0.0;
            // The window starts with three zero slots, the start value at index 3, and six values
            // one bin apart after it, so the first shift leaves the value at i in ZERO.
            points1[3] = (double)obj.GetData(obj.YDATA(start));


            points1[0] = points1[1] = points1[2];
            points1[4] = (double)obj.GetData(obj.YDATA(start + 1 * bunch_abs));

            points1[5] = (double)obj.GetData(obj.YDATA(start + 2 * bunch_abs));
            points1[6] = (double)obj.GetData( obj.YDATA(start + 3 * bunch_abs));
            points1[7] = (double)obj.GetData(obj.YDATA(start + 4 * bunch_abs));
            points1[8] = (double)obj.GetData(obj.YDATA(start + 5 * bunch_abs));
            points1[9] = (double)obj.GetData(obj.YDATA(start + 6 * bunch_abs));

            if (ts.TraceVerbose)
            {
                Trace.WriteLineIf(ts.TraceVerbose, start.ToString(CultureInfo.CurrentUICulture) + " "
                + stop.ToString(CultureInfo.CurrentUICulture)
                 + " " + r_thresh.ToString(CultureInfo.CurrentUICulture) + " " + r_area.ToString(CultureInfo.CurrentUICulture) +
                 " " + e_thresh.ToString(CultureInfo.CurrentUICulture) + " " + bunch.ToString(CultureInfo.CurrentUICulture) + " " + valley.ToString(CultureInfo.CurrentUICulture) +
                 " " + maxpk.ToString(CultureInfo.CurrentUICulture) + " " + ioff.ToString(CultureInfo.CurrentUICulture) + " " + bunch_abs.ToString(CultureInfo.CurrentUICulture));

            }

            // Both derivative thresholds are halved before use; the start test scales thresh by
            // the current height.
            thresh = r_thresh / 2;

            double inflectionrejection = e_thresh / 2;

            // maxval and max_scan follow the highest scan seen since the last reset; they are
            // reset when a peak opens and after it closes.
            maxval = 0.0;
            max_scan = ioff;
            j = 0;

            // The upper bound keeps ahead = i + 5 bins below stop, so the look-ahead read never
            // reaches the stop index.
            for (i = start + 2 * bunch_abs; i < stop - 5L * bunch_abs; i++)
            {

                ahead = i + NUMAHEAD * bunch_abs;
                // ki is the scan key stored in the records; trap_area and msint_Set_Tangent undo
                // it with -ioff + 1.
                ki = i + ioff - 1;

                // Every scan, on or off a bin boundary, feeds the bin sum and the apex search.
                t1 = (double)obj.GetData(obj.YDATA(i));
                dsum += t1;
                if (t1 > maxval)
                {
                    maxval = t1;
                    max_scan = ki;
                }

                // Only bin boundaries advance the window and run the tests; with bunch 1 that is
                // every scan, with bunch 3 every third data index.
                if (i % bunch_abs == 0)
                {
                    // binSum is the raw sum of the scans since the previous boundary and is added
                    // to the open peak's raw area.
                    double binSum = dsum;
                    dsum = 0.0;

                    shift_down();
                    points1[PLUS5] = (double)obj.GetData(obj.YDATA(ahead));
                    // The start test uses the derivative from the previous bin, so old is saved
                    // before Deriv overwrites tan.
                    old = tan;

                    // Any filter size other than 5, 7 or 9, including 0 for the off setting, is
                    // turned into 5.
                    switch (fil_points)
                    {
                        case 5:
                        case 7:
                        case 9:
                            break;
                        default:
                            fil_points = 5;
                            break;

                    }
                    // The coarse window takes values at indices 3, 5 and 7 and averages the ones
                    // between them, widening the 5-point span.
                    if (bunch < 0 && fil_points == 5)
                    {
                        coarse_5[0] = points1[3];
                        coarse_5[1] = (points1[3] + points1[4]) / 2.0;
                        coarse_5[2] = points1[5];
                        coarse_5[3] = (points1[5] + points1[6] + points1[7]) / 3.0;
                        coarse_5[4] = points1[7];
                        Deriv(fil_points, coarse_5, 0, ref tan);
                    }
                    else
                    {
                        // The start offset centres the filter on index 5 (PLUS1): 5 points read
                        // 3..7, 7 points read 2..8, and 9 points read 1..9.
                        Deriv(fil_points, points1, (5 - (fil_points - 1) / 2),
        ref tan);
                    }

                    // deriv5 is the signal value at the current point, not a derivative.
                    deriv5 = points1[ZERO];

                    // The start threshold grows with height above scsmallamt; e.g. r_thresh 0.1
                    // gives thresh 0.05, so a value of 1000 with scsmallamt 0 needs a derivative
                    // above 50.
                    tan_r = thresh * (deriv5 - scsmallamt);

                    // While no peak is open, only a previous-bin derivative above tan_r opens one.
                    if (!ibrk)
                    {
                        if (!(old > tan_r))
                            continue;

                        // The capacity check runs before j++, so j never exceeds maxpk; the caller
                        // sees the count so far and TOO_MANY_PEAKS.
                        if (j >= maxpk)
                        {
                            output_j = j;
                            return IDS_MSINT_TOO_MANY_PEAKS;
                        }

                        j++;
                        ibrk = true;
                        max_scan = ki;
                        maxval = points1[ZERO];
                        // If the signal was already rising into this point, the peak starts one
                        // bin earlier with zero raw area; otherwise it starts here, and
                        // -Round(binSum) cancels the bin added next.
                        if (points1[MINUS1] < points1[ZERO])
                        {
                            where[j - 1].s_raw = 0.0;
                            where[j - 1].s_start = ki - bunch_abs;
                        }
                        else
                        {
                            where[j - 1].s_raw = Round(-binSum);
                            where[j - 1].s_start = ki;
                        }
                    }

                    where[j - 1].s_raw += (double)Round(binSum);

                    // Until the derivative first drops to zero or below (the apex), the peak only
                    // accumulates area.
                    if (!valu_bl)
                    {
                        if (tan > 0.0)
                            continue;
                        else
                            valu_bl = true;
                    }


                    // On the last loop index the tail test is skipped, so an open peak past its
                    // apex is closed rather than left open.
                    if (i != stop - 1 - 5L * bunch_abs)
                    {
                        // Both tests keep the peak open while the fall is steeper than e_thresh/2
                        // times the height above scsmallamt; they differ only in the height they
                        // use, PLUS1 for the new method and ZERO for the old.
                        bool fCondition = fNewThreshMeth ? (tan < -(inflectionrejection * (points1[5] - scsmallamt))) : (tan < -tan_r * e_thresh / r_thresh);
                        if (fCondition)
                        {
                            continue;
                        }

                    }

                    // If the next point is still lower, the end moves out one bin and those scans
                    // are added to the raw area.
                    if (points1[5] < points1[4])
                    {
                        where[j - 1].s_stop = ki + bunch_abs;
                        for (short sp = 1; sp <= bunch_abs; sp++)
                            where[j - 1].s_raw +=  obj.GetData(obj.YDATA(i + sp));
                    }
                    else
                        where[j - 1].s_stop = ki;

                    where[j - 1].s_max = max_scan;
                    // Stores the endpoint and apex heights and writes the baseline-corrected area
                    // into s_corr.
                    trap_area(j, ioff, obj, valley, switch_bl, ref where[j - 1].s_corr);
                    ibrk = false;
                    valu_bl = false;
                    maxval = 0.0;
                    if (ts.TraceVerbose)
                    {
                        Trace.WriteLineIf(ts.TraceVerbose, " ALL_THRU  :" + points1[4].ToString() + " " + old.ToString() + " " + tan.ToString());
                    }

                    // Peaks whose corrected area does not exceed r_area, or whose apex is at the
                    // end scan, are erased and their slot reused.
                    if (!(where[j - 1].s_corr > r_area) || (where[j - 1].s_max == (int)where[j - 1].s_stop))
                    {
                        if (ts.TraceVerbose)
                        {
                            Trace.WriteLineIf(ts.TraceVerbose, " TOO_SMALL :" + (where[j - 1].s_corr).ToString() + " " + r_area.ToString());
                        }
                        ClearPkBuf(j);
                        j--;
                    }
                }

            }

           
            // A peak still open when the scan range ends has no end point and is dropped.
            if (ibrk)
            {          
				ClearPkBuf(j);
				j--;
            }
            
            output_j = j;
            return NO_ERROR;
        }


/*
 * Function:    msint_Lbase
 *
 * Description: Look for left baseline anchor point, j is the peak number.
 *              Requires integration record with start and stop of where the
 *              peak began and ended.
 */
        public void msint_Lbase(short j, short bl_scan, ref int left_s, ref double left_a)
        {
            short	i;
            short   side_p;

        // Default anchor is the first peak's start and stored height, used when no wide enough gap
        // precedes peak j.
        left_s = where[0].s_start;	 /* default */
        left_a = where[0].s_trap;

        if (j != 1)
        for (i = j; i >= 2; i--)
        {
            side_p = (short)(i - 1);
            // Walks back from peak j; the first peak whose gap from its predecessor's end exceeds
            // bl_scan - 1 supplies the anchor, e.g. with bl_scan 6 a gap of 4 scans is passed over
            // and a gap of 6 is accepted.
            if ( (where[i-1].s_start - where[side_p - 1].s_stop) > bl_scan - 1)
            {
            left_s = where[i-1].s_start;
            left_a = where[i-1].s_trap;
            break;
            }
        }
        if (ts.TraceVerbose)
        {

            Trace.WriteLineIf(ts.TraceVerbose, " Lbase: " + j.ToString() + " " + (left_s + 1).ToString() + " " + left_a.ToString());
        }
            return;
        }

        /**********************************************************************
 *
 * Function:    msint_Rbase
 *
 * Description: Look for right baseline anchor point, j is the peak number.
 *              Requires integration record with start and stop of where
 *              the peak began and ended.
 *
 **********************************************************************/
        public void msint_Rbase(short j, short max, short bl_scan, ref int right_s, ref double right_a)
        {
            short i;
            short side_p;

        // Default anchor is the last peak's end and stored right height, used when no gap after
        // peak j is wide enough.
        right_s = where[max - 1].s_stop;
        right_a = where[max - 1].s_bl_d;
        if (j != max)
        for (i = j; i < max; i++)
        {
            side_p = (short)(i + 1);
            // Walks forward from peak j; the first peak followed by a gap of at least bl_scan - 1
            // scans gives its own end as the right anchor.
            if ((where[side_p - 1].s_start - where[i-1].s_stop) >= bl_scan - 1)
            {
                right_s = where[i-1].s_stop;
                right_a = where[i-1].s_bl_d;
                    break;
             }
        }
        if (ts.TraceVerbose)
        {

            Trace.WriteLineIf(ts.TraceVerbose, " Rbase: " + j.ToString() + " " + (right_s + 1).ToString() + " " + right_a.ToString());
        }
            return;
        }

/**************************************************************************
 *
 * Function:    slpin_8
 *
 * Description: This routine fits a line between the 2 given points and
 *              returns the slope and intercept.
 *
 **********************************************************************/
        public void slpin_8(long x1, double y1, long x2, double y2, ref double slope,
                                  ref double interc)
        {
            long   d_x;
            double d_y;

            d_x = x2 - x1;
            d_y = y2 - y1;
            // Equal x values cannot define a slope, so a fixed slope 1 and intercept 0 are
            // returned instead.
            if (d_x == 0)
            {
                slope = 1;
                interc = 0;
                return;
            }
            // E.g. points (10,100) and (20,200) give slope 10 and intercept 0.
            slope = d_y / d_x;
            interc = y1 - (slope) * x1;

        }


/**************************************************************************
 *
 * Function:    MSINT_FITLN_8
 *
 * Description: This returns the value of the line at the given x.
 *
 **********************************************************************/

        public double MSINT_FITLN_8(double x, double slope, double interc)

        {
            double y;

            y = (slope * x) + interc;
            
            return y;
        }

/**************************************************************************/
/*                             msint_Set_Tangent                          */
/**************************************************************************/

/* Description: msint_Set_Tangent sets the tangent line across a peak.   */
/* While the signal falls below the line between the baseline points,    */
/* the higher baseline point is moved towards the apex.                  */

/* Arguments:                                                     */
/*  	      j            i      : Index of the current peak       */
/*            ioff         i      : Intial offset of the index value*/
/*            obj          i      : ion data                        */
/*            slope        o      : Slope of current j peak         */
/*            intercept    o      : intercept of current j peak     */
        internal void msint_Set_Tangent(short j,
                                int ioff,
                                RTEIntegrableData obj,
                                ref double slope,
                                ref double intercept)
        {
            short	test;
            int     start,
                    max,
                    stop;

            int     begin,
                    itter,		/* itterator over peak */
                    i;
            double result,
                    obj_data;

            bool m_bul;
            bool retreat = true;
    	    
    	    // Works on the scan keys of peak j; the line x values are keys too, and only the data
    	    // reads convert them.
    	    start = where[j-1].s_start;
	        max    = where[j-1].s_max;
    	    stop = where[j-1].s_stop;

	        double trap_l = (double)where[j-1].s_trap;
	        double trap_r = (double)where[j-1].s_bl_d;
    	      
	        // When the left end is higher, the right end is moved inward from stop - 1; otherwise
	        // the left end is moved inward from start + 1; in both cases the checked points lie
	        // between the moving end and the apex.
	        if (trap_l > trap_r)
	        {
		        begin  = stop - 1;
		        test  = -1;
		        m_bul = true;
	        }
	        else
	        {
		        begin  = start + 1;
		        test  = 1;
		        m_bul = false;
	        }
    
            // Each pass rebuilds the line from the current ends and scans again, until no checked
            // point falls below it.
            while (retreat)
            {
                retreat = false;
                slpin_8(start, trap_l, stop, trap_r, ref slope, ref intercept);
	    
	            if (ts.TraceVerbose)
                {
                Trace.WriteLineIf(ts.TraceVerbose, " set_tangent: in " + (start + 1).ToString() + " " 
                + (max + 1).ToString() + " " +  (stop + 1).ToString() + " " + trap_l.ToString() + " " + trap_r.ToString());
                }

                // test is the step direction, so the loop stops one scan short of the apex on
                // either side.
                for (itter = begin; test == 1 ? itter <= max - test : itter >= max - test; itter += test)
		        {
		        	result = MSINT_FITLN_8((double)itter, slope, intercept);
		        	i = itter - ioff + 1;
                
		        	obj_data =  obj.GetData(obj.YDATA(i));
		        	
                    if (ts.TraceVerbose)
                    {
                        Trace.WriteLineIf(ts.TraceVerbose, " set_tangent : " + result.ToString() + " " + obj_data.ToString() + " " + (i + 1).ToString());
                    }

		        	// Points on or above the line are fine; the first one below it moves the end.
		        	if (result <= obj_data)
                    continue;
                    
		        	/* We should retreat the baseline */
		        	if (m_bul)
		        	{
                    // The old end's height is read before the end moves so that it can be removed
                    // from the raw area below.
                    obj_data = obj.GetData(obj.YDATA(where[j - 1].s_stop - ioff + 1));
		        		where[j-1].s_stop--;
                        where[j - 1].s_bl_d = obj.GetData(obj.YDATA(where[j-1].s_stop - ioff + 1));
                        stop = where[j - 1].s_stop;
		        		trap_r = where[j-1].s_bl_d;
		        		begin--;
		        	}
		        	else
		        	{
                    // Mirror of the right-side case: the start moves one scan toward the apex and
                    // the new start height becomes the left baseline point.
                    obj_data = obj.GetData(obj.YDATA(where[j - 1].s_start - ioff + 1));
		        		where[j-1].s_start++;
                        where[j-1].s_trap =obj.GetData(obj.YDATA(where[j-1].s_start - ioff + 1));
                        start = where[j - 1].s_start;
		        		trap_l = where[j-1].s_trap;
		        		begin++;
		        	}

		        	where[j-1].s_raw -= obj_data;

                    /* slope and intercept get refreshed */
                    retreat = true;
                    // The break leaves the scan early so the outer loop refits the line through
                    // the moved end.
                    break;
		        }
            }
        }

/******************************************************************************
 *
 * Function:    msint_new_b
 *
 * Description: Baseline assignment done on a per-peak basis, instead
 *              of the entire dataset.
 *
 * Input args:  max_j      --  Number of peaks detected.
 *              bl_scan    --  Minimum gap between peaks for a baseline reset.
 *              obj        --  Signal data.
 *              valley     --  Valley ratio.
 ******************************************************************************/
        internal short msint_new_b(short max_j, 
                                              short bl_scan,
                                              RTEIntegrableData obj,
                                              int ioff,
                                              double valley,   
                                              short bunch,
                                              bool switch_bl)
        {
            short j;
            double d_ratio;
            double ss = 0.0;
            double se = 0.0;
            double slope_c = 0.0;
            double intercept_c = 0.0;
            double lda, rda;
            double y_new_data;
            double height_test, app_height_test;
            int l_scan = 0;
            int r_scan = 0;

	        // Peak numbers are 1-based here, matching the records msint_intgr wrote.
	        for (j = 1; j <= max_j; j++)
            {

    	    // Anchors come from the nearest wide gaps on either side, so neighbouring peaks in one
    	    // cluster share a common baseline line.
    	    msint_Lbase(j, bl_scan, ref l_scan, ref ss);
    	    msint_Rbase(j, max_j, bl_scan, ref r_scan, ref se);

    	    slpin_8(l_scan,ss, r_scan, se, ref slope_c, ref intercept_c);
    	    
    	    /* Assign the new baselines */
    	    lda = where[j-1].s_trap;
            rda = where[j-1].s_bl_d;
            height_test = where[j - 1].s_pkht;
            // A peak whose apex equals its lower endpoint aborts the whole pass with ZERODIV,
            // leaving later peaks unassigned.
            app_height_test = height_test - Math.Min(lda, rda);
            if (app_height_test == 0.0)
            {
                return IDS_MSINT_ZERODIV;
            }

            // Same step-to-height ratio as trap_area, now compared with valley to choose between
            // the shared and the own baseline.
            d_ratio = (double)(Math.Abs(lda - rda)) / app_height_test;


            // y_L and y_R are the shared anchor line evaluated at this peak's own start and end.
            int L = where[j - 1].s_start;
            double S = lda;
            double y_L = MSINT_FITLN_8(L, slope_c, intercept_c);
            int R = where[j - 1].s_stop;
            double R_area = rda;
            double y_R = MSINT_FITLN_8(R, slope_c, intercept_c);

            if (ts.TraceVerbose)
            {
                Trace.WriteLineIf(ts.TraceVerbose, "OLD_S1,OLD_L: " + L.ToString() + " " + S.ToString());
                Trace.WriteLineIf(ts.TraceVerbose, "OLD_S2,OLD_R,slope,intercept: " + R.ToString() + " " + R_area.ToString() + " " + slope_c.ToString() + " " + intercept_c.ToString());
                Trace.WriteLineIf(ts.TraceVerbose, "ratio:valley:new_l,new_r " + d_ratio.ToString() + " " + valley.ToString() + " " + y_L.ToString() + " " + y_R.ToString());
            }

            // Swapping reverses the comparison below; it is swapped back afterwards so the next
            // peak sees the original valley.
            if (switch_bl)
            {
                double e = valley;
                valley = d_ratio;
                d_ratio = e;
            }

            char lType, rType;
            // Each end takes the lowest of the two own heights and the shared line there, rounded;
            // an end is marked 'V' unless it kept its own height, in which case it is 'B'.
            if (d_ratio < valley)
            {
                where[j - 1].s_trap = Round(Math.Min(S, Math.Min(R_area, y_L)));
                where[j - 1].s_bl_d = Round(Math.Min(S, Math.Min(R_area, y_R)));
                ss = where[j - 1].s_trap;
                se = where[j - 1].s_bl_d;
                lType = 'V';
                rType = 'V';
                if (where[j - 1].s_trap == lda)
                    lType = 'B';
                if (where[j - 1].s_bl_d == rda)
                    rType = 'B';
                // The line for the apex correction is rebuilt through the anchor scans with the
                // new heights.
                slpin_8(l_scan, ss, r_scan, se, ref slope_c, ref intercept_c);
            }
            else
            {
                where[j - 1].s_trap = lda;
                where[j - 1].s_bl_d = rda;
                lType = 'B';
                rType = 'B';
                // Otherwise the peak keeps its own ends, marked 'B', and msint_Set_Tangent may
                // move them inward and returns the final line.
                msint_Set_Tangent(j, ioff, obj, ref slope_c, ref intercept_c);
                
            }
            // Restores valley and d_ratio; without this, switch_bl runs would carry this peak's
            // ratio into the next one.
            if (switch_bl)
            {
                double e = valley;
                valley = d_ratio;
                d_ratio = e;
            }
            
            // Height becomes apex height minus the chosen line at the apex scan, and the corrected
            // area becomes the raw area minus the trapezoid under the two baseline points across
            // the peak width.
            int apex = where[j - 1].s_max;
            y_new_data = MSINT_FITLN_8(apex, slope_c, intercept_c);
            where[j - 1].s_pkht = Round(where[j - 1].s_pkht - y_new_data);

            if (ts.TraceVerbose)
            {
                Trace.WriteLineIf(ts.TraceVerbose, "apex_scan,apex_corr:where(8,i) " + apex.ToString() + " " + y_new_data.ToString() + " " + where[j - 1].s_pkht.ToString());
                Trace.WriteLineIf(ts.TraceVerbose, " L " + S.ToString() + " " + R_area.ToString() + " " + y_L.ToString() + " " + (MSINT_FITLN_8(L, slope_c, intercept_c)).ToString());
                Trace.WriteLineIf(ts.TraceVerbose, " R " + S.ToString() + " " + R_area.ToString() + " " + y_R.ToString() + " " + (MSINT_FITLN_8(R, slope_c, intercept_c)).ToString());
            }

            where[j-1].s_corr = where[j-1].s_raw - (where[j - 1].s_trap + where[j - 1].s_bl_d) * (where[j - 1].s_stop - where[j - 1].s_start)/2.0;
            where[j - 1].lType = lType;
            where[j - 1].rType = rType;

           }

	    // All peaks were processed; only a zero apparent height returns earlier.
	    return NO_ERROR;
    }

        /* Returns the largest corrected area and its 1-based peak index. */
        [CLSCompliant(false)]
        public double FindMaxArea(short usCount, ref ushort pMaxIndex)
        {
            // Only areas above zero count, and ties keep the first; with no positive area it
            // returns 0 and index 0, which callers test before using the index.
            double maxArea = 0.0;
            pMaxIndex = 0;
            for (ushort k = 0; k < usCount; k++)
            {
                if (where[k].s_corr > maxArea)
                {
                    maxArea = where[k].s_corr;
                    pMaxIndex = (ushort)(k + 1);
                }
            }
            return maxArea;
        }

        /// <summary>
        /// Heap comparator for sort code 1; with sift's choice of child it builds a min-heap, so
        /// the sort ends in descending corrected area.
        /// </summary>
        public bool CompareByCorrArea(ref WhereBuffer a, ref WhereBuffer b)
        {
            return a.s_corr >= b.s_corr;
        }

        /// <summary>
        /// Heap comparator for sort code 2; it builds a max-heap on s_max, so the sort ends in
        /// ascending apex order.
        /// </summary>
        public bool CompareByRT(ref WhereBuffer a, ref WhereBuffer b)
        {
            return a.s_max < b.s_max;
        }

        [CLSCompliant(false)]
        public void sift(ref WhereBuffer[] pSortBuf, ref WhereBuffer pSortTempRec, ulong ulLeft, ulong ulRight, int iSortCompareFunction)
        {
            // Sift-down on 1-based heap positions (children 2p and 2p+1, stored at index - 1),
            // carrying the displaced record in pSortTempRec until a position satisfies the
            // comparator.
            ulong parent = ulLeft;
            ulong child = parent << 1;
            pSortTempRec = pSortBuf[parent - 1];
            while (child <= ulRight)
            {
                if (child < ulRight)
                {
                    if (1 == iSortCompareFunction)
                    {
                        if (CompareByCorrArea(ref pSortBuf[child - 1], ref pSortBuf[child]))
                            child++;
                    }
                    else if (2 == iSortCompareFunction && CompareByRT(ref pSortBuf[child - 1], ref pSortBuf[child]))
                    {
                        child++;
                    }
                }

                if (1 == iSortCompareFunction)
                {
                    if (!CompareByCorrArea(ref pSortTempRec, ref pSortBuf[child - 1]))
                        break;
                }
                else if (2 == iSortCompareFunction && !CompareByRT(ref pSortTempRec, ref pSortBuf[child - 1]))
                {
                    break;
                }

                pSortBuf[parent - 1] = pSortBuf[child - 1];
                parent = child;
                child = parent << 1;
            }
            pSortBuf[parent - 1] = pSortTempRec;
        }

        [CLSCompliant(false)]
        public void sort_HeapSort(ref WhereBuffer[] pSortBuf, ref WhereBuffer pSortTempRec, uint ulNumElements, int iCompareFunction)
        {
            // Heapifies positions n/2 down to 1, then repeatedly swaps the root to the end and
            // sifts the shrunken heap; 0 or 1 elements skip both loops, e.g. 5 elements sift
            // positions 2 and 1 first.
            ulong left = (ulNumElements >> 1) + 1u;
            ulong right = ulNumElements;
            while (left > 1)
            {
                left--;
                sift(ref pSortBuf, ref pSortTempRec, left, right, iCompareFunction);
            }
            // Each pass fixes the last unsorted slot with the heap's root, so the order is the
            // reverse of the heap order.
            while (right > 1)
            {
                pSortTempRec = pSortBuf[0];
                pSortBuf[0] = pSortBuf[right - 1];
                pSortBuf[right - 1] = pSortTempRec;
                right--;
                sift(ref pSortBuf, ref pSortTempRec, left, right, iCompareFunction);
            }
        }

        /* Centroid of the part of the peak above a fraction of its height. */
        internal void CentroidAtHeight(ref WhereBuffer[] where, short i, RTEIntegrableData pSignal, ref int centroid, double dParam)
        {
            // Uses max_scan, the data index GetPeakRetentionTimes saved, since s_max already holds
            // a time by now.
            double height = (double)pSignal.GetData(pSignal.YDATA(where[i].max_scan));
            double baseline = (double)Math.Min(where[i].s_trap, where[i].s_bl_d);
            // The cut level is baseline + dParam times the height above it, raised to at least
            // each endpoint; e.g. dParam 0.5, height 100, baselines 10 and 20 give level 55.
            double level = (height - baseline) * dParam + baseline;
            if ((double)where[i].s_trap > level)
                level = (double)where[i].s_trap;
            if ((double)where[i].s_bl_d > level)
                level = (double)where[i].s_bl_d;

            centroid = 0;
            double sumY = 0.0;
            double sumXY = 0.0;
            // Only scans above the level count, each weighted by its excess; if none exceed it the
            // centroid stays 0.
            for (int scan = where[i].first_scan; scan <= where[i].last_scan; scan++)
            {
                double y = (double)pSignal.GetData(pSignal.YDATA(scan));
                if (y > level)
                {
                    double diff = y - level;
                    sumY += diff;
                    sumXY += diff * pSignal.GetData(pSignal.XDATA(scan));
                    if (sumY != 0.0)
                        centroid = Round(sumXY / sumY);
                }
            }
        }

        /* Converts scan indices of the peaks into retention times. */
        internal void GetPeakRetentionTimes(RTEIntegrableData pSignal, short nPeaks, bool findCentroid, int iCentroidFunctionIndicator, double dParam)
        {
            // Removes the re-key offset from s_start, then for each of start, apex and end saves
            // the data index in first/max/last_scan and replaces the field with the rounded X
            // value.
            for (short k = 0; k < nPeaks; k++)
            {
                where[k].s_start %= MSINT_REKEYVAL;
                double rt = pSignal.GetData(pSignal.XDATA(where[k].s_start));
                where[k].first_scan = where[k].s_start;
                where[k].s_start = Round(rt);

                rt = pSignal.GetData(pSignal.XDATA(where[k].s_max));
                where[k].max_scan = where[k].s_max;
                where[k].s_max = Round(rt);

                rt = pSignal.GetData(pSignal.XDATA(where[k].s_stop));
                where[k].last_scan = where[k].s_stop;
                where[k].s_stop = Round(rt);

                // Centroid option 1 subtracts the sloped baseline, option 2 uses a height cut;
                // either overwrites s_max, and any other option keeps the apex time.
                if (findCentroid)
                {
                    if (1 == iCentroidFunctionIndicator)
                        peak_centroid(ref where, k, pSignal, ref where[k].s_max);
                    else if (2 == iCentroidFunctionIndicator)
                        CentroidAtHeight(ref where, k, pSignal, ref where[k].s_max, dParam);
                }
            }
        }

        /* Centroid of the peak above its baseline. */
        internal void peak_centroid(ref WhereBuffer[] where, short i, RTEIntegrableData pSignal, ref int centroid)
        {
            double slope, intercept, x, y;
            // s_start and s_stop are already rounded X values here, so the baseline line runs
            // through (start time, s_trap) and (stop time, s_bl_d); zero width falls back to slope
            // 1, intercept 0.
            double width = where[i].s_stop - where[i].s_start;
            double rise = where[i].s_bl_d - where[i].s_trap;
            if (width != 0.0)
            {
                slope = rise / width;
                intercept = where[i].s_trap - slope * where[i].s_start;
            }
            else
            {
                slope = 1.0;
                intercept = 0.0;
            }

            centroid = 0;
            double sumY = 0.0;
            double sumXY = 0.0;
            // Baseline-subtracted values weight each X, and negative residues reduce the sum; a
            // zero total leaves the centroid at 0.
            for (int scan = where[i].first_scan; scan <= where[i].last_scan; scan++)
            {
                x = pSignal.GetData(pSignal.XDATA(scan));
                y = pSignal.GetData(pSignal.YDATA(scan)) - MSINT_FITLN_8(x, slope, intercept);
                sumY += y;
                sumXY += y * x;
            }
            if (sumY != 0.0)
                centroid = Round(sumXY / sumY);
        }

        /* Runs the integration with the user parameters, assigns baselines,
         * scales, filters and sorts the peaks. */
        internal int int_VCmd(RTEIntegrableData pSignal, int numsc, int sclow, double sclargstamt, double scsmallamt, double rthigh, double rtlow, MSINT_PARAMS userParams, short maxpk, ref short new_j, int iCentroidFunctionIndicator, double dParam)
        {
            double areaThresh, rArea, maxAreaPct, scale;
            short maxPeaks, blScan, k, nPeaks, tries, bunch;
            int first, last, offset;
            double rtStart, rtStop;
            int err;
            double maxArea;
            bool switchBl;
            ushort filPoints = 0;
            ushort maxIndex = 0;
            // A nonzero percent_thresh flag makes the threshold a percent of the largest peak;
            // otherwise it is negated and read as an absolute area.
            double areaPct = userParams.percent_thresh > '\0' ? userParams.area_threshold : -userParams.area_threshold;
            int blineReset = userParams.bline_reset;
            double startThresh = userParams.start_dthresh;
            double stopThresh = userParams.stop_dthresh;
            double valley = userParams.valley;

            maxPeaks = (short)userParams.max_peaks;
            // bline_reset plus one scans is the gap that starts a new baseline; -1 gives 1 and 0
            // gives the default 6.
            blScan = (short)(blineReset + 1);
            if (blineReset == -1)
                blScan = 1;
            if (blineReset == 0)
                blScan = 6;
            bunch = (short)userParams.bunch;
            if (bunch == 0)
                bunch = 1;
            // Valley is a percent below 1 it becomes 100; e.g. 50 becomes a ratio of 0.5.
            if (valley < 1.0)
                valley = 100.0;
            valley /= 100.0;
            // The stop threshold enters msint_intgr as e_thresh with its sign reversed.
            stopThresh = -stopThresh;

            // Unlisted filter codes leave filPoints 0, which msint_intgr turns into 5 points.
            switch (userParams.digital_filter)
            {
                case MSINT_DFILTER_OFF:
                    filPoints = 0;
                    break;
                case MSINT_5POINT:
                    filPoints = 5;
                    break;
                case MSINT_7POINT:
                    filPoints = 7;
                    break;
                case MSINT_9POINT:
                    filPoints = 9;
                    break;
            }
            switchBl = userParams.baseline_pref == 1;

            first = 0;
            last = numsc;
            offset = sclow;
            tries = 0;
            // A percent threshold is taken of the data range; e.g. 2 percent of a range of 1000
            // gives 20.
            if (areaPct >= 0.0)
                areaThresh = areaPct * (sclargstamt - scsmallamt) / 100.0;
            else
                areaThresh = -areaPct;

            /* Raise the thresholds while too many peaks are found */
            do
            {
                // Too few scans for the window (fewer than 6 bins plus one, e.g. 13 scans for
                // bunch 2), a single scan or a zero time span yields no peaks.
                if (numsc == 1 || rthigh == rtlow || numsc < Math.Abs(bunch) * 6 + 1)
                {
                    new_j = 0;
                    return NO_ERROR;
                }
                // The area threshold is reduced by 5 percent and divided by the scan interval
                // times 60; e.g. a span of 1 over 61 scans gives an interval of 1, so rArea = 0.95
                // times areaThresh.
                rArea = areaThresh * 0.95 / ((rthigh - rtlow) * 60.0 / (numsc - 1));
                err = msint_intgr(false, pSignal, first, last, offset, startThresh, rArea, bunch, maxpk, stopThresh, out nPeaks, valley, scsmallamt, filPoints, switchBl);
                if (err != NO_ERROR && err != IDS_MSINT_TOO_MANY_PEAKS)
                    return err;
                if (err != IDS_MSINT_TOO_MANY_PEAKS)
                    break;
                // Too many peaks doubles all three thresholds and retries, at most 9 runs.
                startThresh *= 2.0;
                stopThresh *= 2.0;
                areaThresh *= 2.0;
                tries++;
            } while (tries < 9);

            // Checked before the overflow code, so a run that still found too many peaks but
            // reported zero returns no peaks and no error.
            if (nPeaks == 0)
            {
                new_j = 0;
                return NO_ERROR;
            }

            if (err == IDS_MSINT_TOO_MANY_PEAKS)
                return IDS_MSINT_BUF_OVERFLOW;

            // Baselines are set before any scaling, on the unscaled areas msint_intgr produced.
            err = msint_new_b(nPeaks, blScan, pSignal, offset, valley, bunch, switchBl);
            if (err != NO_ERROR)
                return err;

            new_j = nPeaks;
            // The largest unscaled area, scaled like its own peak, later bounds the percent cut.
            maxArea = FindMaxArea(nPeaks, ref maxIndex);
            maxAreaPct = maxArea / 100.0;
            if (maxIndex > 0)
            {
                rtStart = pSignal.GetData(pSignal.XDATA(where[maxIndex - 1].s_start - offset + 1));
                rtStop = pSignal.GetData(pSignal.XDATA(where[maxIndex - 1].s_stop - offset + 1));
                // Scale is scale_factor times the mean X step per scan divided by 1000, or 1 when
                // scale_factor is 0.
                scale = userParams.scale_factor == 0.0 ? 1.0 : userParams.scale_factor * (rtStop - rtStart) / 1000.0 / (where[maxIndex - 1].s_stop - where[maxIndex - 1].s_start);
                maxAreaPct *= scale;
            }

            for (k = 0; k < new_j; k++)
            {
                rtStart = pSignal.GetData(pSignal.XDATA(where[k].s_start - offset + 1));
                rtStop = pSignal.GetData(pSignal.XDATA(where[k].s_stop - offset + 1));
                // A peak with equal start and end keys would divide by zero in the scale and
                // aborts the call.
                if (where[k].s_stop == where[k].s_start)
                    return IDS_MSINT_ZERODIV;
                scale = userParams.scale_factor == 0.0 ? 1.0 : userParams.scale_factor * (rtStop - rtStart) / 1000.0 / (where[k].s_stop - where[k].s_start);
                where[k].s_raw = Round(where[k].s_raw * scale);
                where[k].s_corr = Round(where[k].s_corr * scale);
            }

            WhereBuffer areaSortRec = new WhereBuffer(0);
            // Sorting by corrected area, largest first, lets the threshold loops stop at the first
            // peak that fails.
            sort_HeapSort(ref where, ref areaSortRec, (uint)nPeaks, 1);

            /* Drop the peaks below the area threshold */
            k = (short)(nPeaks + 1);
            if (areaPct > 0.0)
            {
                ushort largestIndex = 0;
                double largestPct = FindMaxArea(nPeaks, ref largestIndex) / 100.0;
                double limit = Math.Max(largestPct, maxAreaPct);
                // Capping below 100 keeps the largest peak, whose area over limit is at most 100,
                // from failing its own percent test.
                if (areaPct >= 100.0)
                    areaPct = 99.999;
                // When maxAreaPct is 0, k keeps nPeaks + 1 and every peak is kept; e.g. otherwise
                // with limit 20 and areaPct 5, a peak of area 80 scores 4 and ends the list.
                if (maxAreaPct != 0.0)
                {
                    for (k = 1; k <= nPeaks; k++)
                    {
                        if (where[k - 1].s_corr / limit < areaPct)
                            break;
                    }
                }
            }
            else
            {
                // An absolute threshold keeps peaks down to the first one below the threshold's
                // magnitude.
                for (k = 1; k <= nPeaks; k++)
                {
                    if (where[k - 1].s_corr < Math.Abs(areaPct))
                        break;
                }
            }
            // k is the first failing 1-based position, so k - 1 peaks remain, and max_peaks caps
            // them further.
            new_j = (short)(k - 1);
            if (new_j > maxPeaks)
                new_j = maxPeaks;

            // The offset per position goes into s_start of every slot up to maxpk and is undone by
            // GetPeakRetentionTimes.
            for (k = 0; k < maxpk; k++)
                where[k].s_start += k * MSINT_REKEYVAL;

            WhereBuffer rtSortRec = new WhereBuffer(0);
            // The kept peaks are reordered by apex scan key before their positions become X
            // values.
            sort_HeapSort(ref where, ref rtSortRec, (uint)new_j, 2);
            GetPeakRetentionTimes(pSignal, new_j, userParams.peak_location == 1, iCentroidFunctionIndicator, dParam);
            return NO_ERROR;
        }

        /* Manual integration between two times and baseline points. */
        internal void mi_it(MSINT_PARAMS pParams, RTEIntegrableData pSignal, int timeLo, int timeHi, int lYBaselineLeft, int lYBaselineRight, short ytype, bool checkBaseline, int iCentroidFunctionIndicator, uint ulParam)
        {
            int width;
            double apexTime, timeSpan, startTime, stopTime, maxY, yLeft, yRight, minY, x, y;
            int k, left, right, scans;
            double scale;
            uint size = (uint)pSignal.GetSize();

            // k becomes the first scan at or after timeLo, or the last scan if none, and then
            // picks between that scan and the one before.
            for (k = 0; k < (int)size; k++)
            {
                x = pSignal.GetData(pSignal.XDATA(k));
                if (x >= timeLo)
                    break;
            }
            if (k == (int)size)
                k--;
            if (k < 0)
                k = 0;
            SelectDataXVal(pSignal, k, timeLo, lYBaselineLeft, out left);

            for (; k < (int)size; k++)
            {
                // The search for the right edge continues from the left edge and compares X
                // truncated to an integer.
                x = (int)pSignal.GetData(pSignal.XDATA(k));
                if (x >= timeHi)
                    break;
            }
            if (k == (int)size)
                k--;
            if (k < 0)
                k = 0;
            SelectDataXVal(pSignal, k, timeHi, lYBaselineRight, out right);

            yLeft = pSignal.GetData(pSignal.YDATA(left));
            yRight = pSignal.GetData(pSignal.YDATA(right));
            // With checkBaseline set, an edge whose signal lies below its given baseline value
            // makes the request illegal.
            if ((yLeft < lYBaselineLeft || yRight < lYBaselineRight) && checkBaseline)
                throw new ArgumentOutOfRangeException("Illegal Manual Integration");

            where[0].s_start = left;
            where[0].s_stop = right;
            where[0].s_max = left;
            // Truncated edge heights feed the baseline and the raw sum; starting the sum at -yLeft
            // removes the left edge from the total added below.
            yLeft = (int)pSignal.GetData(pSignal.YDATA(left));
            yRight = (int)pSignal.GetData(pSignal.YDATA(right));
            where[0].s_raw = -yLeft;

            maxY = 0.0;
            // Also finds the apex as the scan with the largest positive value; if none is positive
            // the apex stays at the left edge.
            for (k = left; k <= right; k++)
            {
                y = pSignal.GetData(pSignal.YDATA(k));
                if (y > maxY)
                {
                    maxY = y;
                    where[0].s_max = k;
                }
                where[0].s_raw += y;
            }

            // A nonzero ytype uses the caller's baseline values; otherwise both ends use the lower
            // edge height.
            minY = Math.Min(yLeft, yRight);
            width = where[0].s_stop - where[0].s_start;
            where[0].s_trap = ytype != 0 ? lYBaselineLeft : minY;
            where[0].s_bl_d = ytype != 0 ? lYBaselineRight : minY;
            where[0].s_corr = where[0].s_raw - (where[0].s_trap + where[0].s_bl_d) / 2.0 * width;

            startTime = (int)pSignal.GetData(pSignal.XDATA(where[0].s_start));
            stopTime = (int)pSignal.GetData(pSignal.XDATA(where[0].s_stop));
            timeSpan = stopTime - startTime;
            scans = where[0].s_stop - where[0].s_start;
            // A zero-width window gets scale 0, so both areas become 0.
            if (scans == 0)
                scale = 0.0;
            else
                scale = pParams.scale_factor == 0.0 ? 1.0 : pParams.scale_factor * timeSpan / 1000.0 / scans;

            where[0].s_raw = Round(where[0].s_raw * scale);
            where[0].s_corr = Round(where[0].s_corr * scale);

            // The apex height is measured from the caller's baseline line interpolated at the apex
            // time, e.g. 100 and 200 give 150 midway; a zero time span subtracts nothing.
            apexTime = (int)pSignal.GetData(pSignal.XDATA(where[0].s_max));
            where[0].s_pkht = maxY - (timeSpan == 0.0 ? 0 : Round(lYBaselineLeft + (apexTime - startTime) / timeSpan * (lYBaselineRight - lYBaselineLeft)));

            // The single record goes through the same time conversion; ulParam serves as the
            // centroid height fraction.
            GetPeakRetentionTimes(pSignal, 1, pParams.peak_location == 1, iCentroidFunctionIndicator, ulParam);
        }

        /* Picks the scan next to the given time that fits the baseline point. */
        internal void SelectDataXVal(RTEIntegrableData pSignal, int i, int xBlinePoint, int yBlinePoint, out int rsltX)
        {
            // At the first scan there is no earlier scan to choose, so index 0 is returned.
            if (i == 0)
            {
                rsltX = 0;
                return;
            }

            double xPrev = pSignal.GetData(pSignal.XDATA(i - 1));
            double yPrev = pSignal.GetData(pSignal.YDATA(i - 1));
            double xCur = pSignal.GetData(pSignal.XDATA(i));
            double yCur = pSignal.GetData(pSignal.YDATA(i));
            short offset = -1;

            // If the earlier scan is nearer in X, it is kept unless its value is below the
            // baseline value; if the current scan is nearer or tied, it is chosen only when its
            // value reaches the baseline value, else the earlier one is.
            if (xCur - xBlinePoint > xBlinePoint - xPrev)
            {
                if (yPrev < yBlinePoint)
                    offset++;
            }
            else if (yCur >= yBlinePoint)
            {
                offset++;
            }

            rsltX = i + offset;
        }

	}

#pragma warning restore 1591
}
