// Stands in for the outside native profile peak finder (TOF spectra on a time or m/z axis).
using System;
using System.Collections.Generic;
using Agilent.MassSpectrometry.DataAnalysis;

namespace Agilent.MassSpectrometry
{
    /// <summary>
    /// Finds peaks in profile data: baseline by chunks, local maxima above the baseline split at
    /// valleys, then apex, center, width at half height, area, saturation and the filters.
    /// </summary>
    public class TofPfWrap
    {
        private SpectrumParamWrapper m_spectrum = new SpectrumParamWrapper();
        private BaselineParamWrapper m_baseline = new BaselineParamWrapper();
        private PeakLocateParamWrapper m_locate = new PeakLocateParamWrapper();
        private PeakFilterParamWrapper m_filter = new PeakFilterParamWrapper();
        private bool m_htCorrection = true;
        private bool m_lbFilters = true;
        private bool m_psFilters = true;

        /// <summary>
        /// Sets the spectrum, baseline, detection and filter settings.
        /// </summary>
        public void SetParameters(SpectrumParamWrapper spectrum, BaselineParamWrapper baseline,
            PeakLocateParamWrapper locate, PeakFilterParamWrapper filter)
        {
            m_spectrum = spectrum;
            SetParameters(baseline, locate, filter);
        }

        /// <summary>
        /// Sets the baseline, detection and filter settings.
        /// </summary>
        public void SetParameters(BaselineParamWrapper baseline, PeakLocateParamWrapper locate, PeakFilterParamWrapper filter)
        {
            m_baseline = baseline;
            m_locate = locate;
            m_filter = filter;
        }

        /// <summary>
        /// Takes the instrument-tuned settings; this finder has none to apply.
        /// </summary>
        public void SetAdvancedParameters(AdvancedParamWrapper advanced)
        {
        }

        /// <summary>
        /// Height from a parabola through the apex and its neighbours instead of the apex point.
        /// </summary>
        public void EnableHtCorrection(bool enable)
        {
            m_htCorrection = enable;
        }

        /// <summary>
        /// Applies the absolute, percent and signal-to-noise thresholds.
        /// </summary>
        public void EnableLbFilters(bool enable)
        {
            m_lbFilters = enable;
        }

        /// <summary>
        /// Drops spikes no wider than MaxSpikeWidth points.
        /// </summary>
        public void EnablePsFilters(bool enable)
        {
            m_psFilters = enable;
        }

        /// <summary>
        /// Finds the peaks of evenly sampled data between xMin and xMax; nsPerPoint is the
        /// sampling period, by which the caller scales the widths (given in points) and the areas
        /// (given in height times points). Centers are centroids when centroid is set, else
        /// interpolated apexes.
        /// </summary>
        public PeakInfoWrapper[] FindPeaks(double[] x, float[] y, double saturationLimit, double nsPerPoint,
            double xMin, double xMax, bool centroid, bool doWidth, bool doArea)
        {
            List<PeakInfoWrapper> found = Locate(x, y, saturationLimit, xMin, xMax, centroid, doWidth, doArea, true);
            found.ForEach(p => p.Width /= nsPerPoint);
            return found.ToArray();
        }

        /// <summary>
        /// Finds the peaks of data between xMin and xMax; X may be unevenly spaced.
        /// </summary>
        public PeakInfoWrapper[] FindPeaks(double[] x, float[] y, double saturationLimit,
            double xMin, double xMax, bool centroid, bool doWidth, bool doArea, bool xIsNonuniform)
        {
            return Locate(x, y, saturationLimit, xMin, xMax, centroid, doWidth, doArea, true).ToArray();
        }

        /// <summary>
        /// Finds the peaks as lightweight peaks; xMin and xMax both 0 search everything. Without
        /// splitPeaks, maxima that share a valley above the baseline make one peak.
        /// </summary>
        public ILwMsPeak[] FindPeaksLw(double[] x, float[] y, double saturationLimit, double xMin, double xMax,
            bool centroid, bool doWidth, bool doArea, bool splitPeaks)
        {
            List<PeakInfoWrapper> found = Locate(x, y, saturationLimit, xMin, xMax, centroid, doWidth, doArea, splitPeaks);
            ILwMsPeak[] peaks = new ILwMsPeak[found.Count];
            for (int i = 0; i < found.Count; i++)
            {
                LwMsPeak peak = new LwMsPeak();
                peak.CenterX = found[i].Center;
                peak.Height = found[i].Height;
                peak.ApexY = found[i].ApexY;
                peak.StartIndex = found[i].StartIdx;
                peak.EndIndex = found[i].EndIdx;
                if (found[i].Suspect != 0)
                {
                    peak.Warning = LwPeakWarning.Saturation;
                }
                peaks[i] = peak;
            }
            return peaks;
        }

        private List<PeakInfoWrapper> Locate(double[] x, float[] y, double saturationLimit, double xMin, double xMax,
            bool centroid, bool doWidth, bool doArea, bool split)
        {
            List<PeakInfoWrapper> peaks = new List<PeakInfoWrapper>();
            int i0 = 0;
            int i1 = y.Length - 1;
            if (xMin != 0.0 || xMax != 0.0)
            {
                while (i0 <= i1 && x[i0] < xMin)
                {
                    i0++;
                }
                while (i1 >= i0 && x[i1] > xMax)
                {
                    i1--;
                }
            }
            if (i1 - i0 < 2)
            {
                return peaks;
            }

            double noise;
            double[] s = AboveBaseline(y, i0, i1, out noise);

            // Local maxima, each reaching down to the baseline or to the valley on either side
            List<int[]> regions = new List<int[]>();
            for (int i = i0; i <= i1; i++)
            {
                if (s[i] <= 0 || (i > i0 && s[i] <= s[i - 1]) || (i < i1 && s[i] < s[i + 1]))
                {
                    continue;
                }
                int start = i;
                while (start > i0 && s[start] > 0 && s[start - 1] <= s[start])
                {
                    start--;
                }
                int end = i;
                while (end < i1 && s[end] > 0 && s[end + 1] <= s[end])
                {
                    end++;
                }
                int[] region = new int[] { i, start, end };
                int[] prev = regions.Count > 0 ? regions[regions.Count - 1] : null;
                if (prev != null && prev[2] == start && s[start] > 0)
                {
                    double lower = Math.Min(s[prev[0]], s[i]);
                    if (!split || lower - s[start] < m_locate.RequiredValley * lower)
                    {
                        // Too shallow a valley: one peak with the higher apex
                        prev[0] = s[i] > s[prev[0]] ? i : prev[0];
                        prev[2] = end;
                        continue;
                    }
                }
                regions.Add(region);
            }

            double maxHeight = 0.0;
            foreach (int[] region in regions)
            {
                int apex = region[0];
                int start = region[1];
                int end = region[2];
                if (m_psFilters)
                {
                    int above = 0;
                    for (int j = start; j <= end; j++)
                    {
                        above += s[j] > 0 ? 1 : 0;
                    }
                    if (above <= m_locate.MaxSpikeWidth)
                    {
                        continue;
                    }
                }

                PeakInfoWrapper peak = new PeakInfoWrapper();
                peak.StartIdx = start;
                peak.EndIdx = end;
                peak.ApexY = y[apex];
                peak.Height = s[apex];
                peak.Center = x[apex];
                if (apex > start && apex < end)
                {
                    double denom = s[apex - 1] - 2.0 * s[apex] + s[apex + 1];
                    double delta = denom < 0 ? 0.5 * (s[apex - 1] - s[apex + 1]) / denom : 0.0;
                    if (m_htCorrection)
                    {
                        peak.Height = s[apex] - 0.25 * (s[apex - 1] - s[apex + 1]) * delta;
                    }
                    peak.Center = delta >= 0 ? x[apex] + delta * (x[apex + 1] - x[apex]) : x[apex] + delta * (x[apex] - x[apex - 1]);
                }

                double half = 0.5 * peak.Height;
                if (centroid)
                {
                    double sumW = 0.0;
                    double sumXW = 0.0;
                    for (int j = start; j <= end; j++)
                    {
                        if (s[j] > half)
                        {
                            sumW += s[j] - half;
                            sumXW += x[j] * (s[j] - half);
                        }
                    }
                    if (sumW > 0)
                    {
                        peak.Center = sumXW / sumW;
                    }
                }
                if (doWidth)
                {
                    int l = apex;
                    while (l > start && s[l] > half)
                    {
                        l--;
                    }
                    int r = apex;
                    while (r < end && s[r] > half)
                    {
                        r++;
                    }
                    double xl = s[l] > half ? x[l] : x[l] + (half - s[l]) / (s[l + 1] - s[l]) * (x[l + 1] - x[l]);
                    double xr = s[r] > half ? x[r] : x[r] - (half - s[r]) / (s[r - 1] - s[r]) * (x[r] - x[r - 1]);
                    peak.Width = xr - xl;
                }
                if (doArea)
                {
                    for (int j = start; j < end; j++)
                    {
                        peak.Area += 0.5 * (Math.Max(s[j], 0.0) + Math.Max(s[j + 1], 0.0));
                    }
                }
                if (saturationLimit > 0 && peak.ApexY >= m_spectrum.SaturationThreshold * saturationLimit)
                {
                    peak.Suspect = 1;
                }
                maxHeight = Math.Max(maxHeight, peak.Height);
                peaks.Add(peak);
            }

            // Thresholds, then the highest MaxPeakCount peaks in X order
            double threshold = m_filter.PkHtThresholdDisplay;
            if (m_lbFilters)
            {
                threshold = Math.Max(threshold, Math.Max(m_filter.PkHtThresholdAbs, m_filter.PkHtThresholdPct * maxHeight / 100.0));
            }
            peaks.RemoveAll(p => p.Height < threshold
                || (m_lbFilters && m_filter.PkSNRThreshold > 0 && noise > 0 && p.Height / noise < m_filter.PkSNRThreshold));
            if (m_filter.MaxPeakCount > 0 && peaks.Count > m_filter.MaxPeakCount)
            {
                List<PeakInfoWrapper> highest = new List<PeakInfoWrapper>(peaks);
                highest.Sort((a, b) => b.Height.CompareTo(a.Height));
                highest.RemoveRange(m_filter.MaxPeakCount, highest.Count - m_filter.MaxPeakCount);
                peaks.RemoveAll(p => !highest.Contains(p));
            }
            return peaks;
        }

        /// <summary>
        /// Y less the baseline over [i0, i1]. Each chunk's level is the mean of its lowest points
        /// after the skipped ones; levels are joined by straight lines between chunk centers. The
        /// noise is the RMS distance from the level of the lower half of each chunk.
        /// </summary>
        private double[] AboveBaseline(float[] y, int i0, int i1, out double noise)
        {
            int n = i1 - i0 + 1;
            int chunk = m_baseline.FastBaseline ? n : Math.Max(Math.Max(m_baseline.ChunkSize, 1), n / Math.Max(m_baseline.MinChunks, 1));
            List<double> centers = new List<double>();
            List<double> levels = new List<double>();
            double noiseSum = 0.0;
            int noiseCount = 0;
            for (int start = i0; start <= i1; start += chunk)
            {
                int end = (i1 - (start + chunk - 1) < chunk / 2) ? i1 : start + chunk - 1;
                int len = end - start + 1;
                float[] sorted = new float[len];
                Array.Copy(y, start, sorted, 0, len);
                Array.Sort(sorted);
                int skip = Math.Min((int)(m_baseline.FracSkip * len), len - 1);
                int use = Math.Min(Math.Max((int)(m_baseline.FracUse * len), 1), len - skip);
                double level = 0.0;
                for (int k = skip; k < skip + use; k++)
                {
                    level += sorted[k];
                }
                level /= use;
                for (int k = 0; k <= len / 2; k++)
                {
                    noiseSum += (sorted[k] - level) * (sorted[k] - level);
                    noiseCount++;
                }
                centers.Add(0.5 * (start + end));
                levels.Add(level);
                start = end + 1 - chunk;
            }
            noise = Math.Sqrt(noiseSum / noiseCount);

            double[] s = new double[y.Length];
            int c = 0;
            for (int i = i0; i <= i1; i++)
            {
                while (c < centers.Count - 1 && centers[c + 1] < i)
                {
                    c++;
                }
                double b = levels[c];
                if (c < centers.Count - 1 && i > centers[c])
                {
                    b += (levels[c + 1] - levels[c]) * (i - centers[c]) / (centers[c + 1] - centers[c]);
                }
                s[i] = y[i] - b;
            }
            return s;
        }
    }
}
