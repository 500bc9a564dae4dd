// Stands in for the outside MS/MS (triple quadrupole) chromatogram integrator.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Agilent.MassSpectrometry
{
    /// <summary>
    /// MS/MS chromatogram integrator. It replaces one-point spikes, estimates the baseline level
    /// (median) and noise (from the point-to-point differences), finds the peaks of a smoothed
    /// trace that rise above the noise, splits them at deep valleys and integrates each above a
    /// flat baseline or above a baseline fitted to the points on both sides of the peak.
    /// Input: row 0 holds the point count, rows 1..n the time (seconds) and the height.
    /// Output indices are 1-based, areas are summed over data points, heights are absolute
    /// (signal_offset 0).
    /// </summary>
    public class MsMsIntQqQuantitation
    {
        /// <summary>
        /// Rows and columns of the input array.
        /// </summary>
        public enum Dim
        {
            row_cgramRowInfo = 0,
            column_time = 0,
            column_ht = 1
        }

        private const int MinimumPoints = 5;
        private const double DetectionSigmas = 3.0;
        private const double SpikeSigmas = 5.0;
        private const double ValleyDepth = 0.5;

        /// <summary>Integrates with a baseline fitted around each peak.</summary>
        public void DiscreditedVestigialInt(ref double[,] data, ref MsMsIntPeak[] peaks, ref MsMsIntSummary summary,
            ref string filePath, ref MsMsIntSpike[] spikes, ref SordidError error)
        {
            error = Integrate(data, true, ref summary, out peaks, out spikes);
        }

        /// <summary>Integrates with a baseline fitted around each peak.</summary>
        public void MsMsBase(ref double[,] data, ref MsMsIntPeak[] peaks, ref MsMsIntSummary summary,
            ref string filePath, ref MsMsIntSpike[] spikes, ref SordidError error)
        {
            error = Integrate(data, true, ref summary, out peaks, out spikes);
        }

        /// <summary>Integrates above the flat baseline level.</summary>
        public void MsMsInt(ref double[,] data, ref MsMsIntPeak[] peaks, ref MsMsIntSummary summary,
            ref string filePath, ref MsMsIntSpike[] spikes, ref SordidError error)
        {
            error = Integrate(data, false, ref summary, out peaks, out spikes);
        }

        /// <summary>Integrates above the flat baseline level; the vent window and data kind are not used.</summary>
        public void GcMsInt(ref double[,] data, ref MsMsIntPeak[] peaks, ref MsMsIntSummary summary,
            ref string filePath, ref MsMsIntSpike[] spikes, ref double solventVentStart, ref double solventVentEnd,
            ref bool isGCorLC, ref bool isScan, ref SordidError error)
        {
            error = Integrate(data, false, ref summary, out peaks, out spikes);
        }

        /// <summary>Integrates with a baseline fitted around each peak; the vent window and data kind are not used.</summary>
        public void GCMsBase(ref double[,] data, ref MsMsIntPeak[] peaks, ref MsMsIntSummary summary,
            ref string filePath, ref MsMsIntSpike[] spikes, ref double solventVentStart, ref double solventVentEnd,
            ref bool isGCorLC, ref bool isScan, ref SordidError error)
        {
            error = Integrate(data, true, ref summary, out peaks, out spikes);
        }

        /// <summary>Integrates with a baseline fitted around each peak; the vent window and data kind are not used.</summary>
        public void Playland(ref double[,] data, ref MsMsIntPeak[] peaks, ref MsMsIntSummary summary,
            ref string filePath, ref MsMsIntSpike[] spikes, ref double solventVentStart, ref double solventVentEnd,
            ref bool isGCorLC, ref bool isScan)
        {
            Integrate(data, true, ref summary, out peaks, out spikes);
        }

        private static SordidError Integrate(double[,] data, bool fittedBaseline, ref MsMsIntSummary summary,
            out MsMsIntPeak[] peaks, out MsMsIntSpike[] spikes)
        {
            if (summary == null)
                summary = new MsMsIntSummary();
            peaks = new MsMsIntPeak[0];
            spikes = new MsMsIntSpike[0];
            List<string> messages = new List<string>();
            summary.passes = 1;
            int n = (int)data[(int)Dim.row_cgramRowInfo, (int)Dim.column_time];
            if (n < MinimumPoints)
                return SordidError.NumberOfPoints;

            double[] t = new double[n];
            double[] y = new double[n];
            for (int i = 0; i < n; i++)
            {
                t[i] = data[i + 1, (int)Dim.column_time];
                y[i] = data[i + 1, (int)Dim.column_ht];
            }

            // One-point spikes: far above both neighbours, which are themselves near the baseline.
            double bl = Median(y);
            double sd = Noise(y);
            List<MsMsIntSpike> spikeList = new List<MsMsIntSpike>();
            for (int i = 1; i < n - 1; i++)
            {
                double neighbour = Math.Max(y[i - 1], y[i + 1]);
                double excess = y[i] - neighbour;
                if (excess > SpikeSigmas * sd && excess > 2.0 * (neighbour - bl))
                {
                    MsMsIntSpike spike;
                    spike.maxloc = i + 1;
                    spike.maxht = y[i];
                    spike.corrht = (y[i - 1] + y[i + 1]) / 2.0;
                    y[i] = spike.corrht;
                    spikeList.Add(spike);
                    messages.Add(string.Format(CultureInfo.InvariantCulture, "Spike replaced at point {0}", spike.maxloc));
                }
            }
            spikes = spikeList.ToArray();

            bl = Median(y);
            sd = Noise(y);
            SordidError error = SordidError.NoError;
            double max = double.MinValue;
            foreach (double v in y)
                max = Math.Max(max, v);
            if (sd == 0.0)
            {
                // Noise-free (thresholded) data: detect anything above the baseline level.
                error = SordidError.ThresholdData;
                sd = 1e-9 * Math.Max(1.0, Math.Abs(max - bl));
            }
            int seglength = 0;
            foreach (double v in y)
            {
                if (Math.Abs(v - bl) <= DetectionSigmas * sd)
                    seglength++;
            }
            int filterWidth = n >= 25 ? 5 : 3;
            summary.bl = bl;
            summary.sd = sd;
            summary.seglength = seglength;
            summary.filterwidth = filterWidth;
            summary.messages = messages.ToArray();
            if (seglength < 3)
                return SordidError.BaseLine;

            double[] ys = Smooth(y, filterWidth);
            List<MsMsIntPeak> found = new List<MsMsIntPeak>();
            int lowerLimit = 0;
            int i0 = 0;
            while (i0 < n)
            {
                if (ys[i0] - bl <= DetectionSigmas * sd)
                {
                    i0++;
                    continue;
                }
                int a = i0;
                while (i0 < n && ys[i0] - bl > DetectionSigmas * sd)
                    i0++;
                int b = i0 - 1;
                if (b - a < 2)
                    continue;
                foreach (int[] segment in SplitAtValleys(ys, a, b, bl))
                {
                    int s = segment[0], e = segment[1];
                    if (s == a)
                    {
                        while (s > lowerLimit && ys[s - 1] <= ys[s] && ys[s] - bl > sd)
                            s--;
                    }
                    if (e == b)
                    {
                        while (e < n - 1 && ys[e + 1] <= ys[e] && ys[e] - bl > sd)
                            e++;
                    }
                    found.Add(MakePeak(t, y, s, e, lowerLimit, bl, sd, fittedBaseline));
                    lowerLimit = e;
                }
            }
            peaks = found.ToArray();
            if (peaks.Length == 0 && error == SordidError.NoError)
                error = SordidError.Signal;
            return error;
        }

        /// <summary>
        /// Splits a run of points above the threshold at each valley that falls below half the
        /// lower of the two maxima beside it (heights over the baseline level).
        /// </summary>
        private static List<int[]> SplitAtValleys(double[] ys, int a, int b, double bl)
        {
            List<int> maxima = new List<int>();
            for (int i = a; i <= b; i++)
            {
                bool left = i == a || ys[i] >= ys[i - 1];
                bool right = i == b || ys[i] > ys[i + 1];
                if (left && right)
                    maxima.Add(i);
            }
            List<int> bounds = new List<int>();
            bounds.Add(a);
            int current = maxima.Count > 0 ? maxima[0] : a;
            for (int k = 1; k < maxima.Count; k++)
            {
                int valley = current;
                for (int i = current; i <= maxima[k]; i++)
                {
                    if (ys[i] < ys[valley])
                        valley = i;
                }
                if (ys[valley] - bl < ValleyDepth * (Math.Min(ys[current], ys[maxima[k]]) - bl))
                {
                    bounds.Add(valley);
                    current = maxima[k];
                }
                else if (ys[maxima[k]] > ys[current])
                {
                    current = maxima[k];
                }
            }
            bounds.Add(b);
            List<int[]> segments = new List<int[]>();
            for (int k = 0; k + 1 < bounds.Count; k++)
                segments.Add(new int[] { bounds[k], bounds[k + 1] });
            return segments;
        }

        private static MsMsIntPeak MakePeak(double[] t, double[] y, int s, int e, int lowerLimit, double bl, double sd, bool fittedBaseline)
        {
            int n = y.Length;
            MsMsIntPeak pk = new MsMsIntPeak();
            int m = s;
            for (int i = s; i <= e; i++)
            {
                if (y[i] > y[m])
                    m = i;
            }

            // Baseline in 0-based point index: the level, or a fit over windows either side.
            double[] c = new double[] { bl, 0.0, 0.0 };
            if (fittedBaseline)
            {
                int w = Math.Max(3, (e - s + 1) / 2);
                int b1 = Math.Max(lowerLimit, s - w + 1);
                int b2 = Math.Min(n - 1, e + w - 1);
                pk.base1start = b1 + 1;
                pk.base1end = s + 1;
                pk.base2start = e + 1;
                pk.base2end = b2 + 1;
                List<int> points = new List<int>();
                for (int i = b1; i <= s; i++)
                    points.Add(i);
                for (int i = e; i <= b2; i++)
                    points.Add(i);
                int degree = (s - b1 + 1 >= 4 && b2 - e + 1 >= 4) ? 2 : 1;
                c = FitPolynomial(points, y, degree);
            }
            pk.fitintercept = c[0];
            pk.fitslope = c[1];
            pk.fitxsquared = c[2];

            double[] r = new double[e - s + 1];
            for (int i = s; i <= e; i++)
                r[i - s] = y[i] - (c[0] + c[1] * i + c[2] * i * i);
            for (int k = 0; k + 1 < r.Length; k++)
            {
                double r0 = r[k], r1 = r[k + 1];
                if (r0 >= 0 && r1 >= 0)
                    pk.posarea += (r0 + r1) / 2.0;
                else if (r0 <= 0 && r1 <= 0)
                    pk.negarea -= (r0 + r1) / 2.0;
                else
                {
                    double f = r0 / (r0 - r1);
                    double part0 = r0 * f / 2.0, part1 = r1 * (1.0 - f) / 2.0;
                    pk.posarea += Math.Max(part0, part1);
                    pk.negarea -= Math.Min(part0, part1);
                }
                if (s + k < m)
                    pk.frontarea += (r0 + r1) / 2.0;
                else
                    pk.backarea += (r0 + r1) / 2.0;
            }

            pk.maxloc = m + 1;
            pk.earliestloc = s + 1;
            pk.latestloc = e + 1;
            pk.startingtime = t[s];
            pk.endingtime = t[e];
            pk.signal_offset = 0.0;
            pk.maxht = y[m];
            pk.correctedht = r[m - s];
            pk.earliestht = y[s];
            pk.latestht = y[e];

            // Apex time from a parabola through the top three points.
            pk.retentiontime = t[m];
            if (m > s && m < e)
            {
                double den = r[m - s - 1] - 2.0 * r[m - s] + r[m - s + 1];
                if (den < 0)
                {
                    double delta = 0.5 * (r[m - s - 1] - r[m - s + 1]) / den;
                    delta = Math.Max(-0.5, Math.Min(0.5, delta));
                    pk.retentiontime = t[m] + delta * (delta > 0 ? t[m + 1] - t[m] : t[m] - t[m - 1]);
                }
            }

            // Width at half height, interpolated on both flanks; -1 when a flank does not cross.
            double half = pk.correctedht / 2.0;
            double left = double.NaN, right = double.NaN;
            for (int i = m; i > s; i--)
            {
                if (r[i - 1 - s] <= half)
                {
                    left = t[i - 1] + (half - r[i - 1 - s]) / (r[i - s] - r[i - 1 - s]) * (t[i] - t[i - 1]);
                    break;
                }
            }
            for (int i = m; i < e; i++)
            {
                if (r[i + 1 - s] <= half)
                {
                    right = t[i] + (r[i - s] - half) / (r[i - s] - r[i + 1 - s]) * (t[i + 1] - t[i]);
                    break;
                }
            }
            pk.interpolated_width_at_half_height = double.IsNaN(left) || double.IsNaN(right) ? -1.0 : right - left;

            double signalToNoise = pk.correctedht / sd;
            pk.judgement = signalToNoise >= 10.0 ? MsMsIntJudgement.good : (signalToNoise >= 3.0 ? MsMsIntJudgement.fair : MsMsIntJudgement.poor);
            if (e - s < 4)
                pk.qualitybits |= (int)quality_bits.sharp_speak;
            return pk;
        }

        /// <summary>
        /// Least-squares polynomial (degree 1 or 2) of y over the given point indices;
        /// coefficients for x^0, x^1, x^2.
        /// </summary>
        private static double[] FitPolynomial(List<int> points, double[] y, int degree)
        {
            int size = degree + 1;
            double[,] a = new double[size, size + 1];
            foreach (int i in points)
            {
                for (int row = 0; row < size; row++)
                {
                    for (int col = 0; col < size; col++)
                        a[row, col] += Math.Pow(i, row + col);
                    a[row, size] += y[i] * Math.Pow(i, row);
                }
            }
            double[] c = new double[3];
            for (int col = 0; col < size; col++)
            {
                int pivot = col;
                for (int row = col + 1; row < size; row++)
                {
                    if (Math.Abs(a[row, col]) > Math.Abs(a[pivot, col]))
                        pivot = row;
                }
                if (Math.Abs(a[pivot, col]) < 1e-12)
                {
                    // Too few distinct points: the mean level.
                    double sum = 0.0;
                    foreach (int i in points)
                        sum += y[i];
                    return new double[] { sum / points.Count, 0.0, 0.0 };
                }
                for (int k = 0; k <= size; k++)
                {
                    double tmp = a[col, k];
                    a[col, k] = a[pivot, k];
                    a[pivot, k] = tmp;
                }
                for (int row = 0; row < size; row++)
                {
                    if (row == col)
                        continue;
                    double f = a[row, col] / a[col, col];
                    for (int k = col; k <= size; k++)
                        a[row, k] -= f * a[col, k];
                }
            }
            for (int row = 0; row < size; row++)
                c[row] = a[row, size] / a[row, row];
            return c;
        }

        private static double[] Smooth(double[] y, int width)
        {
            double[] ys = new double[y.Length];
            int half = width / 2;
            for (int i = 0; i < y.Length; i++)
            {
                int from = Math.Max(0, i - half), to = Math.Min(y.Length - 1, i + half);
                double sum = 0.0;
                for (int k = from; k <= to; k++)
                    sum += y[k];
                ys[i] = sum / (to - from + 1);
            }
            return ys;
        }

        private static double Median(IEnumerable<double> values)
        {
            List<double> sorted = new List<double>(values);
            sorted.Sort();
            int c = sorted.Count;
            return c % 2 == 1 ? sorted[c / 2] : (sorted[c / 2 - 1] + sorted[c / 2]) / 2.0;
        }

        /// <summary>
        /// Noise standard deviation from the median absolute deviation of the point-to-point
        /// differences, which peaks and spikes barely move.
        /// </summary>
        private static double Noise(double[] y)
        {
            double[] d = new double[y.Length - 1];
            for (int i = 0; i < d.Length; i++)
                d[i] = y[i + 1] - y[i];
            double med = Median(d);
            for (int i = 0; i < d.Length; i++)
                d[i] = Math.Abs(d[i] - med);
            return 1.4826 * Median(d) / Math.Sqrt(2.0);
        }
    }
}
