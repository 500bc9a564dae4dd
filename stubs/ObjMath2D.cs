// Stands in for the outside noise and clipping maths on 2D data.
using System;
using System.Collections.Generic;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Noise, clipping and subtraction on data objects held in array stores.
    /// </summary>
    public class ObjMath2D : IObjectMath2D
    {
        /// <summary>
        /// Keeps only the points whose X lies in one of the ranges, in the data object itself;
        /// an empty collection leaves the data as it is.
        /// </summary>
        void IObjectMath2D.Clip(ref IFXData data, RangeCollection ranges)
        {
            if (ranges == null || ranges.IsEmpty())
                return;
            IFXArrayStore store = (IFXArrayStore)data.XYStore;
            double[] x = store.GetXArray();
            float[] y = store.GetYArray();
            float[] accumulation = store.GetAccumulationTimeArray();
            List<int> kept = new List<int>();
            for (int i = 0; i < x.Length; i++)
            {
                foreach (IRange range in ranges)
                {
                    if (range.IsValueWithinRange(x[i]))
                    {
                        kept.Add(i);
                        break;
                    }
                }
            }
            double[] newX = new double[kept.Count];
            float[] newY = new float[kept.Count];
            float[] newAccumulation = accumulation != null && accumulation.Length == x.Length ? new float[kept.Count] : null;
            for (int k = 0; k < kept.Count; k++)
            {
                newX[k] = x[kept[k]];
                newY[k] = y[kept[k]];
                if (newAccumulation != null)
                    newAccumulation[k] = accumulation[kept[k]];
            }
            double start = double.MaxValue, end = double.MinValue;
            foreach (IRange range in ranges)
            {
                start = Math.Min(start, range.Start);
                end = Math.Max(end, range.End);
            }
            IRange measured = store.MeasuredRange;
            if (measured != null && !measured.IsEmpty())
            {
                start = Math.Max(start, measured.Start);
                end = Math.Min(end, measured.End);
            }
            IRange newMeasured = new MinMaxRange(start, Math.Max(start, end));
            if (newAccumulation != null)
                store.SetData(newX, newY, newAccumulation, kept.Count, newMeasured);
            else
                store.SetData(newX, newY, kept.Count, newMeasured);
        }

        /// <summary>
        /// Computes the noise over the regions, stores it as the data object's noise result and
        /// sets each chromatographic peak's signal-to-noise (height over noise). Per region:
        /// peak-to-peak for MS6520USP11, standard deviation for MeanAndMultiplier, standard
        /// deviation about a fitted line otherwise. User regions are averaged; for Dynamic and
        /// AutoRMS the quietest region counts. The noise is the multiplier times that estimate,
        /// and at least the minimum noise.
        /// </summary>
        void IObjectMath2D.Noise(IFXData data, RangeCollection regions, NoiseType noiseType, double multiplier, double minimumNoise)
        {
            IXYStore store = data.XYStore;
            int count = store.Limits.Count;
            List<double> estimates = new List<double>();
            foreach (IRange region in regions)
            {
                List<double> xs = new List<double>();
                List<double> ys = new List<double>();
                for (int i = 0; i < count; i++)
                {
                    double x, y;
                    store.GetPoint(i, out x, out y);
                    if (region.IsValueWithinRange(x))
                    {
                        xs.Add(x);
                        ys.Add(y);
                    }
                }
                if (ys.Count >= 2)
                    estimates.Add(RegionNoise(xs, ys, noiseType));
            }
            double estimate = 0.0;
            if (estimates.Count > 0)
            {
                if (noiseType == NoiseType.Dynamic || noiseType == NoiseType.AutoRMS)
                {
                    estimate = double.MaxValue;
                    foreach (double e in estimates)
                        estimate = Math.Min(estimate, e);
                }
                else
                {
                    foreach (double e in estimates)
                        estimate += e;
                    estimate /= estimates.Count;
                }
            }
            double noise = Math.Max(multiplier * estimate, minimumNoise);

            NoiseResult result = new NoiseResult();
            result.NoiseType = noiseType;
            result.NoiseMultiplier = multiplier;
            result.NoiseRegions = regions.Clone();
            result.NoiseValue = noise;
            data.NoiseResult = result;

            IPeakList peaks = data.PeakList;
            if (peaks != null && noise > 0.0)
            {
                foreach (IPeak peak in peaks)
                {
                    IChromPeak chromPeak = peak as IChromPeak;
                    if (chromPeak != null && peak.HasValue(ResultAttribute.Height))
                        chromPeak.SignalToNoise = peak.Height / noise;
                }
            }
        }

        /// <summary>
        /// The minuend less the subtrahend interpolated at each X of the minuend, as a new data
        /// object (points outside the subtrahend take its nearest end value).
        /// </summary>
        IFXData IObjectMath2D.Subtract(IFXData minuend, IFXData subtrahend)
        {
            IFXData result = minuend.Clone();
            IFXArrayStore store = (IFXArrayStore)result.XYStore;
            IFXArrayStore other = (IFXArrayStore)subtrahend.XYStore;
            double[] x = store.GetXArray();
            float[] y = store.GetYArray();
            double[] ox = other.GetXArray();
            float[] oy = other.GetYArray();
            if (ox.Length == 0)
                return result;
            for (int i = 0; i < x.Length; i++)
            {
                int k = Array.BinarySearch(ox, x[i]);
                double value;
                if (k >= 0)
                    value = oy[k];
                else
                {
                    k = ~k;
                    if (k == 0)
                        value = oy[0];
                    else if (k >= ox.Length)
                        value = oy[ox.Length - 1];
                    else
                        value = oy[k - 1] + (oy[k] - oy[k - 1]) * (x[i] - ox[k - 1]) / (ox[k] - ox[k - 1]);
                }
                store.SetY(i, y[i] - value);
            }
            store.RefreshLimits();
            return result;
        }

        private static double RegionNoise(List<double> xs, List<double> ys, NoiseType noiseType)
        {
            int n = ys.Count;
            if (noiseType == NoiseType.MS6520USP11)
            {
                double min = double.MaxValue, max = double.MinValue;
                foreach (double y in ys)
                {
                    min = Math.Min(min, y);
                    max = Math.Max(max, y);
                }
                return max - min;
            }
            double meanX = 0.0, meanY = 0.0;
            for (int i = 0; i < n; i++)
            {
                meanX += xs[i];
                meanY += ys[i];
            }
            meanX /= n;
            meanY /= n;
            double slope = 0.0;
            if (noiseType != NoiseType.MeanAndMultiplier)
            {
                double sxy = 0.0, sxx = 0.0;
                for (int i = 0; i < n; i++)
                {
                    sxy += (xs[i] - meanX) * (ys[i] - meanY);
                    sxx += (xs[i] - meanX) * (xs[i] - meanX);
                }
                slope = sxx > 0.0 ? sxy / sxx : 0.0;
            }
            double sum = 0.0;
            for (int i = 0; i < n; i++)
            {
                double r = ys[i] - meanY - slope * (xs[i] - meanX);
                sum += r * r;
            }
            return Math.Sqrt(sum / n);
        }
    }
}
