/*
 * Integrates synthetic Gaussian chromatograms with the library's peak finders and checks
 * positions, heights, areas, filters and flags. It covers the general and manual integrators,
 * short chromatograms, the lightweight integrators, an MS/MS integrator with spike handling,
 * signal-to-noise, conversion of noise-region units, and clipping. The same arrays from TwoPeaks
 * or Gauss are wrapped in one of three ways: as a Chromatogram with explicit units, as a total ion
 * chromatogram read from an in-memory data file, or as a BDAChromData. Expected areas come from
 * the closed form height × sigma × √(2π), scaled from minutes to the units each integrator
 * reports.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Agilent.MassSpectrometry;
using Agilent.MassSpectrometry.DataAnalysis;
using Xunit;

namespace DACoreTypes.Tests
{
    public class IntegrationTests
    {
        // Gaussian peaks (sigma 0.05 min) 10000 and 2000 counts high at 3.004 and 6.007 min on a
        // baseline of 100 counts, sampled every 0.01 min. Areas are in counts x seconds.
        private const double Sigma = 0.05;
        /// <summary>
        /// With sigma in minutes, ×60 gives seconds: 10000 × 0.05 × 60 × 2.5066 ≈ 75199. The second
        /// peak gives ≈ 15040.
        /// </summary>
        private static readonly double Area1 = 10000 * Sigma * 60 * Math.Sqrt(2 * Math.PI);
        private static readonly double Area2 = 2000 * Sigma * 60 * Math.Sqrt(2 * Math.PI);

        private static double Gauss(double x, double center, double height, double sigma = Sigma)
        {
            return height * Math.Exp(-Math.Pow(x - center, 2) / (2 * sigma * sigma));
        }

        /// <summary>
        /// 1001 points from 0 to 10 minutes, 0.01 minutes apart.
        /// </summary>
        private static void TwoPeaks(out double[] x, out float[] y)
        {
            x = new double[1001];
            y = new float[1001];
            for (int i = 0; i < x.Length; i++)
            {
                x[i] = 0.01 * i;
                y[i] = (float)(100 + Gauss(x[i], 3.004, 10000) + Gauss(x[i], 6.007, 2000));
            }
        }

        private static Chromatogram Chrom(double[] x, float[] y)
        {
            Chromatogram chrom = new Chromatogram();
            IFXStore store = ((IFXData)chrom).XYStore;
            IDataUnits units = new DataUnits();
            units.XValueType = DataValueType.RetentionTime;
            units.XUnit = DataUnit.Minutes;
            units.YValueType = DataValueType.Counts;
            units.YUnit = DataUnit.Counts;
            // The data units are set before the data itself. SetData receives the point count and
            // the x-limits, from the first x to the last.
            store.DataUnits = units;
            ((IFXArrayStore)store).SetData(x, y, x.Length, new MinMaxRange(x[0], x[x.Length - 1]));
            return chrom;
        }

        // A total ion chromatogram read from an in-memory data file, one scan a point.
        private static IMSChromatogram MsChrom(double[] x, float[] y)
        {
            // Each point becomes a scan with one m/z of 300 carrying y[i], so the total ion
            // chromatogram reproduces y.
            List<InMemoryScan> scans = new List<InMemoryScan>();
            for (int i = 0; i < x.Length; i++)
            {
                scans.Add(new InMemoryScan(x[i], MSLevel.MS, IonPolarity.Positive, 0, new[] { 300.0 }, new[] { y[i] }));
            }
            IDataAccess file = new InMemoryDataFile("test.d", DeviceType.Qqq, MSStorageMode.ProfileSpectrum, scans);
            PSetExtractChrom request = new PSetExtractChrom();
            request.ChromatogramType = ChromType.TotalIon;
            return (IMSChromatogram)file.ReadChromatogram(request)[0];
        }

        private static FindPeaksGeneralChromParameters GeneralParameters()
        {
            FindPeaksGeneralChromParameters p = new FindPeaksGeneralChromParameters();
            p.PeakFinderParameters = new PSetRTEIntegrator();
            p.PeakFilterParameters = new PSetChromPeakFilter();
            return p;
        }

        private static IPeakList Integrate(IFXData chrom, IFindPeaksParameters parameters)
        {
            IPeakList peaks;
            ((IFindPeaks)new FindPeaksGeneralChrom()).FindPeaks(chrom, parameters, out peaks);
            return peaks;
        }

        [Fact]
        public void GeneralIntegratorFindsTwoPeaksAndFiltersTheSmallOne()
        {
            double[] x; float[] y;
            TwoPeaks(out x, out y);
            Chromatogram chrom = Chrom(x, y);
            IPeakList peaks = Integrate(chrom, GeneralParameters());
            Assert.Equal(2, peaks.Count);
            IChromPeak p1 = (IChromPeak)peaks[0], p2 = (IChromPeak)peaks[1];
            // The apex falls on the sampled point at 3.00, not at 3.004. The expected height is
            // the Gaussian at 3.00 without the 100 baseline, so height is measured above the
            // baseline.
            Assert.Equal(3.00, p1.CenterX, 2);
            Assert.Equal(6.01, p2.CenterX, 2);
            Assert.Equal(Gauss(3.00, 3.004, 10000), p1.Height, 0);
            Assert.Equal(Gauss(6.01, 6.007, 2000), p2.Height, 0);
            Assert.Equal(1.0, p1.Area / Area1, 3);
            Assert.Equal(1.0, p2.Area / Area2, 3);
            // The peak reaches beyond ±3 sigma (0.15 minutes) on both sides.
            Assert.True(p1.StartX < 2.85 && p1.EndX > 3.15);
            Assert.Equal(100.0, p1.BaselineYAtX(3.0), 1);
            // 20 is area2 / area1 = 2000 / 10000 in percent, so AreaPercent is taken relative to
            // the largest peak, not to the total.
            Assert.Equal(20.0, p2.AreaPercent, 1);

            FindPeaksGeneralChromParameters filtered = GeneralParameters();
            filtered.PeakFilterParameters.FilterOnHeight = true;
            filtered.PeakFilterParameters.PeakFilter = PeakFilterType.AbsoluteHeight;
            // The second peak, about 2000 high, is below the absolute threshold of 5000 and is
            // filtered out.
            filtered.PeakFilterParameters.PeakHeightAbsThreshold = 5000;
            peaks = Integrate(chrom, filtered);
            Assert.Single(peaks);
            Assert.Equal(3.00, peaks[0].CenterX, 2);

            FindPeaksGeneralChromParameters stopping = GeneralParameters();
            // With StopThreshold set to 1, both peaks are still found, and each ends within half a
            // minute of its centre.
            stopping.PeakFinderParameters.StopThreshold = 1;
            peaks = Integrate(chrom, stopping);
            Assert.Equal(2, peaks.Count);
            Assert.True(((IChromPeak)peaks[0]).EndX < 3.5 && ((IChromPeak)peaks[1]).EndX < 6.5);
        }

        [Fact]
        public void ManualPeakReplacesTheOverlappedPeak()
        {
            double[] x; float[] y;
            TwoPeaks(out x, out y);
            Chromatogram chrom = Chrom(x, y);
            IPeakList peaks = Integrate(chrom, GeneralParameters());
            int oldKey = peaks[1].ID;
            FindPeaksManualGeneralChromParameters manual = new FindPeaksManualGeneralChromParameters();
            manual.PeakFinderParameters = new PSetRTEIntegrator();
            manual.PeakFilterParameters = new PSetChromPeakFilter();
            manual.ManualPeakParameters = new PSetManualIntegration();
            // A flat baseline at 100, from 5.8 to 6.2 minutes, about ±4 sigma around the second
            // peak.
            manual.ManualPeakParameters.Baseline1X = 5.8;
            manual.ManualPeakParameters.Baseline1Y = 100;
            manual.ManualPeakParameters.Baseline2X = 6.2;
            manual.ManualPeakParameters.Baseline2Y = 100;
            int newKey;
            // Passing peaks by ref lets it replace the overlapped peak in place. It returns the
            // IDs it removed and hands out the new peak's ID.
            int[] removed = new FindPeaksGeneralChrom().FindManualPeak(chrom, manual, ref peaks, out newKey);
            Assert.Equal(new[] { oldKey }, removed);
            // One peak removed and one added, so the count stays at two.
            Assert.Equal(2, peaks.Count);
            IChromPeak pk = (IChromPeak)peaks.PeakWithID(newKey);
            Assert.Equal(6.01, pk.CenterX, 2);
            Assert.Equal(1.0, pk.Area / Area2, 2);
            Assert.Equal(PeakFlags.ManuallyIntegrated, pk.PeakType);
        }

        [Fact]
        public void ShortChromatogramIsExtendedBeforeIntegration()
        {
            // 20 points covering 0 to 0.19 minutes: a narrow peak (sigma 0.02) at 0.104 on a
            // baseline of 50.
            double[] x = new double[20];
            float[] y = new float[20];
            for (int i = 0; i < x.Length; i++)
            {
                x[i] = 0.01 * i;
                y[i] = (float)(50 + Gauss(x[i], 0.104, 5000, 0.02));
            }
            IPeakList peaks = FindPeaksUtilities.ExtendAndIntegrate(MsChrom(x, y), new FindPeaksGeneralChrom(), GeneralParameters());
            Assert.Single(peaks);
            IChromPeak pk = (IChromPeak)peaks[0];
            Assert.Equal(0.10, pk.CenterX, 2);
            // The start and end indices lie within the 20 original points.
            Assert.InRange(pk.StartIndex, 0, 9);
            Assert.InRange(pk.EndIndex, 11, 19);
            Assert.Equal(1.0, pk.Area / (5000 * 0.02 * 60 * Math.Sqrt(2 * Math.PI)), 2);
            // Five all-zero points give no peaks.
            Assert.Empty(FindPeaksUtilities.ExtendAndIntegrate(MsChrom(new[] { 0.0, 0.01, 0.02, 0.03, 0.04 }, new float[5]), new FindPeaksGeneralChrom(), GeneralParameters()));
        }

        [Fact]
        public void LightweightIntegratorFindsTheSamePeaks()
        {
            double[] x; float[] y;
            TwoPeaks(out x, out y);
            // BDAChromData is built without units, yet the areas below match the counts × seconds
            // values.
            ILwChromPeakList peaks = ((ILwIntegrator)new LwIntegratorGeneral()).FindChromPeaks(GeneralParameters(), new BDAChromData(x, y));
            List<ILwChromPeak> list = new List<ILwChromPeak>(peaks.Peaks);
            Assert.Equal(2, list.Count);
            Assert.Equal(3.00, list[0].CenterX, 2);
            Assert.Equal(6.01, list[1].CenterX, 2);
            Assert.Equal(Gauss(3.00, 3.004, 10000), list[0].Height, 0);
            Assert.Equal(1.0, list[0].Area / Area1, 3);
            Assert.Equal(1.0, list[1].Area / Area2, 3);
            Assert.Equal(100.0, list[0].BaseStartY, 3);
            // The conversion keeps the area exactly.
            IChromPeakList converted = LwIntegratorGeneral.ConvertToHwChromPeakList(peaks);
            Assert.Equal(list[1].Area, ((IChromPeak)converted[1]).Area);

            // The same peaks from a diode-array detector, in absorbance units and with noise.
            Random random = new Random(3);
            // Values scaled by 1e-4 plus uniform noise within ±0.001, so the expected area scales
            // by 1e-4 too.
            BDAChromData dad = new BDAChromData(x, y.Select(v => (float)(v * 1e-4 + 0.002 * (random.NextDouble() - 0.5))).ToArray());
            dad.DeviceType = DeviceType.DAD;
            List<ILwChromPeak> uv = new List<ILwChromPeak>(((ILwIntegrator)new LwIntegratorGeneral()).FindChromPeaks(GeneralParameters(), dad).Peaks);
            Assert.Equal(2, uv.Count);
            Assert.Equal(1.0, uv[0].Area / (Area1 * 1e-4), 2);
        }

        [Fact]
        public void PeakOnAHighBaselineKeepsItsAreaInBothIntegrators()
        {
            double[] x = new double[1001];
            float[] y = new float[1001];
            for (int i = 0; i < x.Length; i++)
            {
                x[i] = 0.01 * i;
                y[i] = (float)(3000 + Gauss(x[i], 3.004, 30000, 0.03));
            }
            // 30000 × 0.03 × 60 × 2.5066 ≈ 135358 counts × seconds, which both integrators must
            // match within 1%.
            double area = 30000 * 0.03 * 60 * Math.Sqrt(2 * Math.PI);
            IPeakList peaks = Integrate(Chrom(x, y), GeneralParameters());
            Assert.Single(peaks);
            Assert.InRange(((IChromPeak)peaks[0]).Area / area, 0.99, 1.01);
            ILwChromPeakList lw = ((ILwIntegrator)new LwIntegratorGeneral()).FindChromPeaks(GeneralParameters(), new BDAChromData(x, y));
            Assert.InRange(Assert.Single(lw.Peaks).Area / area, 0.99, 1.01);
        }

        [Fact]
        public void ReusedLightweightMsMsIntegratorDropsTheEarlierTimeRange()
        {
            double[] x; float[] y;
            TwoPeaks(out x, out y);
            BDAChromData chrom = new BDAChromData(x, y);
            FindPeaksMsMsChromParameters parameters = new FindPeaksMsMsChromParameters();
            parameters.PeakFilterParameters = new PSetChromPeakFilter();
            parameters.TimeRangeRestrictions = new PSetTimeRangeCollection();
            parameters.TimeRangeRestrictions.UseRanges = true;
            RangeCollection ranges = new RangeCollection();
            // The window 2.5–3.5 covers only the first peak.
            ranges.Add(new MinMaxRange(2.5, 3.5));
            parameters.TimeRangeRestrictions.Ranges = ranges;
            ILwIntegrator integrator = new LwOriginalMsMsInt();
            Assert.Single(integrator.FindChromPeaks(parameters, chrom).Peaks);
            // The second call, with null parameters, finds both peaks, so the time range from the
            // first call is not kept.
            Assert.Equal(2, new List<ILwChromPeak>(integrator.FindChromPeaks(null, chrom).Peaks).Count);
        }

        [Fact]
        public void MsMsIntegratorFindsThePeakAndFlagsTheSpike()
        {
            // An MRM-like trace: 0.01 min sampling, baseline 200 with noise of standard deviation
            // 10, a peak 20000 high at 1.003 min and a one-point spike of 8000 at 1.5 min.
            Random random = new Random(7);
            double[] x = new double[300];
            float[] y = new float[300];
            for (int i = 0; i < x.Length; i++)
            {
                // Box–Muller gives a normal deviate with standard deviation 10. Using 1 −
                // NextDouble avoids the logarithm of zero, since NextDouble can return 0.
                double noise = 10 * Math.Sqrt(-2 * Math.Log(1 - random.NextDouble())) * Math.Cos(2 * Math.PI * random.NextDouble());
                x[i] = 0.01 * i;
                y[i] = (float)(200 + noise + Gauss(x[i], 1.003, 20000, 0.03));
            }
            // Point 150 lies at 1.5 minutes, well clear of the peak.
            y[150] += 8000;
            IPeakList peaks;
            ((IFindPeaks)new FindPeaksMsMsChrom()).FindPeaks(MsChrom(x, y), null, out peaks);
            ChromPeakList<MsMsChromPeak> list = (ChromPeakList<MsMsChromPeak>)peaks;
            Assert.Equal(0, list.LastError);
            Assert.Single(list);
            IMsMsChromPeak pk = (IMsMsChromPeak)list[0];
            Assert.Equal(1.00, pk.CenterX, 2);
            Assert.InRange(pk.Height, 19800, 20000);
            // Here the area is in counts × sample points: a sigma of 0.03 minutes is 3 points, so
            // 20000 × 3 × 2.5066 ≈ 150398.
            Assert.InRange(pk.Area / (20000 * 0.03 / 0.01 * Math.Sqrt(2 * Math.PI)), 0.98, 1.02);
            // The width is the full width at half maximum, 2.3548 × sigma = 0.0706.
            Assert.Equal(2.3548 * 0.03, pk.Width, 2);
            Assert.Equal(PeakStatus.Valid, pk.PeakStatus);
            Spike spike = Assert.Single(list.SpikeList);
            Assert.Equal(150, spike.PointNumber);
            // The original value is the spike plus the baseline, about 8000 + 200, and the
            // replacement value lies near the baseline of 200.
            Assert.InRange(spike.OriginalYValue, 8190, 8210);
            Assert.InRange(spike.ReplaceYValue, 190, 210);
            Assert.InRange(list.BaselineStdDev, 8, 12);
            // The baseline bounds are retention times: shown to the places of StartX, and moved
            // with it by a delay change.
            IResultAttributes attrs = (IResultAttributes)pk;
            // MSBase1Start is formatted with as many characters as StartX.
            Assert.Equal(attrs.ValueString(ResultAttribute.StartX).Length, attrs.ValueString(ResultAttribute.MSBase1Start).Length);
            IMsMsChromPeak plain = new MsMsChromPeak();
            plain.StartX = 1.0;
            plain.Base1Start = 0.9;
            // Both times move by 0.5, to 1.5 and 1.4. Rounding to nine places removes
            // floating-point residue.
            plain.AdjustPeakDelay(0.5, 0.0);
            Assert.Equal(new[] { 1.5, 1.4 }, new[] { plain.StartX, plain.Base1Start }.Select(v => Math.Round(v, 9)));
        }

        [Fact]
        public void SignalToNoiseFromManualAndAutomaticRegions()
        {
            // Baseline 1000 with a +-5 sawtooth (standard deviation 5), one peak 500 high.
            double[] x = new double[1001];
            float[] y = new float[1001];
            for (int i = 0; i < x.Length; i++)
            {
                x[i] = 0.01 * i;
                // The sawtooth alternates between +5 and −5, so its standard deviation, RMS and
                // mean absolute deviation are all 5.
                y[i] = (float)(1000 + (i % 2 == 0 ? 5 : -5) + Gauss(x[i], 5.004, 500));
            }
            Chromatogram chrom = Chrom(x, y);
            // The peak list is attached so that signal-to-noise can be set on each peak.
            chrom.PeakList = Integrate(chrom, GeneralParameters());
            PSetSignalToNoise snr = new PSetSignalToNoise();
            snr.NoiseTypeDefinition = NoiseType.MeanAndMultiplier;
            snr.NoiseMultiplier = 1.0;
            snr.AutoNoiseRangeSelection = false;
            RangeCollection regions = new RangeCollection();
            regions.DataUnit = DataUnit.Minutes;
            regions.Add(new MinMaxRange(1.0, 3.0));
            // A manual noise region from 1 to 3 minutes, away from the peak at 5.
            snr.NoiseRegions = regions;
            ISignalToNoise calculator = new SignalToNoise();
            calculator.CalculateSignalToNoise(null, chrom, snr);
            Assert.Equal(5.0, chrom.NoiseResult.NoiseValue, 2);
            Assert.Equal(snr.SignalType, chrom.NoiseResult.SignalType);
            IChromPeak pk = (IChromPeak)chrom.PeakList[0];
            Assert.Equal(pk.Height / 5.0, pk.SignalToNoise, 2);
            // The height is about 500 over a noise of 5, giving a ratio near 100.
            Assert.InRange(pk.SignalToNoise, 95, 105);

            snr.AutoNoiseRangeSelection = true;
            snr.NoiseTypeDefinition = NoiseType.MS6520USP11;
            calculator.CalculateSignalToNoise(null, chrom, snr);
            // With automatic regions and the MS6520USP11 type the noise is 10, the sawtooth's span
            // from −5 to +5.
            Assert.Equal(10.0, chrom.NoiseResult.NoiseValue, 2);
            IRange auto = chrom.NoiseResult.NoiseRegions[0];
            // The automatically chosen region ends before the peak starts.
            Assert.True(auto.End < pk.StartX);
        }

        [Fact]
        public void NoiseRegionsConvertToSecondsAndTakeTheirPrecision()
        {
            NoiseResult noise = new NoiseResult();
            RangeCollection regions = noise.NoiseRegions;
            regions.DataUnit = DataUnit.Minutes;
            regions.Add(new MinMaxRange(0.2, 0.6));
            regions.Add(new MinMaxRange(1.0, 1.4));
            noise.NoiseRegions = regions;
            IConvertibleValueContainer container = noise;
            IPSetUnits units = new PSetUnits();
            units.ChromXValueUnitType = DataUnit.Seconds;
            // Minutes are converted to seconds by ×60: 0.2, 0.6, 1.0 and 1.4 become 12, 36, 60 and
            // 84.
            Assert.True(container.ConvertUnits(units, new AcquisitionMetaData()));
            // After the conversion, the precision takes the default digits for chromatogram x
            // values in seconds.
            container.UpdatePrecision();
            regions = noise.NoiseRegions;
            Assert.Equal(DataUnit.Seconds, regions.DataUnit);
            Assert.Equal(new[] { 12.0, 36.0, 60.0, 84.0 }, regions.SelectMany(r => new[] { r.Start, r.End }).Select(v => Math.Round(v, 9)));
            Assert.Equal(new PSetPrecision().XChromSecondsPrecisionDigits, regions.PrecisionDigits);
        }

        [Fact]
        public void ClipKeepsThePointsInTheRange()
        {
            double[] x; float[] y;
            TwoPeaks(out x, out y);
            Chromatogram chrom = Chrom(x, y);
            IPSetRangeCollection clip = new PSetMzRangeCollection();
            RangeCollection ranges = new RangeCollection();
            ranges.Add(new MinMaxRange(2.0, 4.0));
            clip.Ranges = ranges;
            // The clip reads the ranges set on the collection; here the range is 2 to 4 minutes.
            ClipFXDataAlgorithm.ClipFXData(chrom, (IParameterSet)clip);
            // Points at 0.01 spacing from 2.00 to 4.00 inclusive make 201 points.
            Assert.Equal(201, chrom.XYStore.Limits.Count);
            Assert.Equal(2.0, chrom.XYStore.GetX(0), 6);
            Assert.Equal(4.0, chrom.XYStore.Limits.XMax, 6);
        }
    }
}
