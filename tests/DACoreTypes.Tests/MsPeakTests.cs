/*
 * Tests for peak finding on mass spectra built in memory. Helpers build m/z axes, sum Gaussian
 * peaks on a flat baseline, wrap arrays into spectra through the spectrum factory, and set up
 * height-filter and charge-state parameters. The tests cover centroid and profile peak finding,
 * the lightweight TOF peak finder, isotope clustering and deisotoping, charge deconvolution to a
 * neutral mass, and drug-to-antibody ratio peak finding. Expected centers, heights, widths and
 * areas come from the Gaussian shapes used to make the data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Agilent.MassSpectrometry;
using Agilent.MassSpectrometry.DataAnalysis;
using Xunit;

namespace DACoreTypes.Tests
{
    public class MsPeakTests
    {
        private const double Proton = 1.007276466621;
        private const double C13 = 1.0033548;

        /// <summary>Gaussians (center, height) on a flat baseline over the X values.</summary>
        private static float[] Profile(double[] x, double sigma, double baseline, params double[] centerHeight)
        {
            // Each point is the baseline plus height times exp(-0.5((x-center)/sigma)^2) for every
            // (center, height) pair. The pairs are read two values at a time, so the array must
            // have an even length.
            float[] y = new float[x.Length];
            for (int i = 0; i < x.Length; i++)
            {
                double v = baseline;
                for (int k = 0; k < centerHeight.Length; k += 2)
                {
                    v += centerHeight[k + 1] * Math.Exp(-0.5 * Math.Pow((x[i] - centerHeight[k]) / sigma, 2));
                }
                y[i] = (float)v;
            }
            return y;
        }

        private static double[] Axis(double start, double step, int count)
        {
            return Enumerable.Range(0, count).Select(i => start + step * i).ToArray();
        }

        /// <summary>
        /// Polarity is always positive and the MS stage is always 1. The sampling period stays 0
        /// unless a test passes one, as the deconvoluted DAR test does with 1.0.
        /// </summary>
        private static IMassSpectrum Spectrum(SpecType specType, MSStorageMode mode, XSamplingType sampling,
            double[] x, float[] y, double samplingPeriod = 0.0)
        {
            IMassSpectrumFactory factory = new MassSpectrumFactory();
            factory.SpecType = specType;
            factory.MSStorageMode = mode;
            factory.XSamplingType = sampling;
            factory.XSamplingPeriod = samplingPeriod;
            factory.IonPolarity = IonPolarity.Positive;
            factory.MSStage = 1;
            factory.XArray = x;
            factory.YArray = y;
            return factory.CreateMassSpectrum();
        }

        private static IPeakList FindPeaks(IFXData spectrum, IFindPeaksParameters parameters)
        {
            IPeakList peaks;
            ((IFindPeaks)new FindPeaksMS()).FindPeaks(spectrum, parameters, out peaks);
            return peaks;
        }

        private static FindPeaksMSParameters MsParameters(PeakFilterType filterType, double absHeight, long maxCount,
            IPSetChargeStateAssignment chargeStates = null)
        {
            PSetMSPeakFilter filter = new PSetMSPeakFilter();
            filter.PeakFilter = filterType;
            filter.PeakHeightAbsThreshold = absHeight;
            filter.MaximumPeakCount = maxCount;
            FindPeaksMSParameters parameters = new FindPeaksMSParameters();
            parameters.PeakFilterParameters = filter;
            parameters.ChargeStateParameters = chargeStates;
            return parameters;
        }

        /// <summary>Centroid peaks of two isotope clusters: a 2+ at 600.3 and a 1+ at 700.1.</summary>
        private static double[] ClusterMz = { 600.3, 600.3 + C13 / 2, 600.3 + C13, 700.1, 700.1 + C13, 700.1 + 2 * C13 };
        private static float[] ClusterHeights = { 1000f, 600f, 200f, 800f, 400f, 100f };

        private static IPSetChargeStateAssignment ChargeStates(bool deisotope)
        {
            PSetChargeStateAssignment chargeStates = new PSetChargeStateAssignment();
            chargeStates.LimitMaxChargeState = true;
            chargeStates.MaximumChargeState = 4;
            chargeStates.Deisotope = deisotope;
            return chargeStates;
        }

        private static IMsPeak[] ByMz(IPeakList peaks)
        {
            // Sorts peaks by m/z so the checks do not depend on the order the finder returns them
            // in.
            return Enumerable.Range(0, peaks.Count).Select(i => (IMsPeak)peaks[i]).OrderBy(p => p.CenterX).ToArray();
        }

        [Fact]
        public void FindPeaksMS_CentroidSpectrum_KeepsTallestPointsAboveThreshold()
        {
            double[] x = { 100, 200, 300, 400, 500 };
            float[] y = { 50f, 1000f, 20f, 400f, 5f };
            IMassSpectrum spectrum = Spectrum(SpecType.Spectrum, MSStorageMode.PeakDetectedSpectrum, XSamplingType.Discrete, x, y);

            // A threshold of 30 drops the points of 20 and 5, and a maximum count of 2 keeps 1000
            // and 400. The test expects 400 first and heights as a percent of the tallest peak, so
            // 400/1000 gives 40.
            IPeakList peaks = FindPeaks(spectrum, MsParameters(PeakFilterType.AbsoluteHeight | PeakFilterType.MaximumPeakCount, 30, 2));

            Assert.Equal(new[] { 400.0, 200.0 }, Enumerable.Range(0, peaks.Count).Select(i => peaks[i].CenterX));
            Assert.Equal(40.0, peaks[0].HeightPercent, 1e-6);
            Assert.Equal(100.0, peaks[1].HeightPercent, 1e-6);
        }

        [Fact]
        public void FindPeaksMS_QuadProfile_FindsApexesInMzOrder()
        {
            // The axis runs from 100 to 110 in steps of 0.1, so both Gaussian centers, 102 and
            // 105, fall exactly on sample points. The 300 peak is expected at 30 percent of the
            // 1000 peak.
            double[] x = Axis(100.0, 0.1, 101);
            IMassSpectrum spectrum = Spectrum(SpecType.Spectrum, MSStorageMode.ProfileSpectrum, XSamplingType.Continuum,
                x, Profile(x, 0.2, 0.0, 102.0, 1000.0, 105.0, 300.0));

            IPeakList peaks = FindPeaks(spectrum, MsParameters(PeakFilterType.AbsoluteHeight, 50, 0));

            Assert.Equal(2, peaks.Count);
            Assert.Equal(102.0, peaks[0].CenterX, 1e-6);
            Assert.Equal(105.0, peaks[1].CenterX, 1e-6);
            Assert.Equal(1000.0, peaks[0].Height, 0.1);
            Assert.Equal(30.0, peaks[1].HeightPercent, 0.01);
        }

        [Fact]
        public void FindPeaksMS_TofProfileWithoutParameters_GivesCentroidsWidthsAndAreas()
        {
            // Uneven m/z steps, as TOF data has; sigma 0.02 gives a width at half height of 0.0471
            double[] x = Enumerable.Range(0, 2500).Select(i => 499.0 + 0.006 * i + 4e-7 * i * i).ToArray();
            // The step grows with the index: at i = 2499 x is about 499 + 14.994 + 2.498 = 516.49.
            // The small peak of height 5 at 503.2571 sits on a baseline of 50 and is expected to
            // be left out when no parameters are given.
            IMassSpectrum spectrum = Spectrum(SpecType.TofSpectrum, MSStorageMode.ProfileSpectrum, XSamplingType.NonUniform,
                x, Profile(x, 0.02, 50.0, 500.0123, 10000.0, 501.0157, 5000.0, 503.2571, 5.0));

            IPeakList peaks = FindPeaks(spectrum, null);

            IMsPeak[] found = ByMz(peaks);
            Assert.Equal(2, found.Length);
            Assert.Equal(500.0123, found[0].CenterX, 0.0005);
            Assert.Equal(501.0157, found[1].CenterX, 0.0005);
            Assert.Equal(10000.0, found[0].Height, 50.0);
            Assert.Equal(50.0, found[1].HeightPercent, 0.5);
            IProfileMsPeak apex = (IProfileMsPeak)found[0];
            // The width at half height is 2*sqrt(2 ln 2)*sigma = 2.3548 * 0.02 = 0.0471. The area
            // of a Gaussian is height*sigma*sqrt(2*pi) = 10000 * 0.02 * 2.5066, about 501.3.
            Assert.Equal(0.0471, apex.Width, 0.001);
            Assert.Equal(10000.0 * 0.02 * Math.Sqrt(2 * Math.PI), apex.Area, 5.0);
            Assert.True(apex.StartX < 500.0123 && apex.EndX > 500.0123);
        }

        /// <summary>
        /// Uses an absolute height threshold of 80 together with the charge-state settings, and the
        /// caller chooses whether to deisotope.
        /// </summary>
        private static ILwMsPeakList FindLwPeaks(BDASpecData spectrum, bool deisotope)
        {
            PSetMSPeakFilter filter = new PSetMSPeakFilter();
            filter.PeakFilter = PeakFilterType.AbsoluteHeight;
            filter.PeakHeightAbsThreshold = 80;
            IFindPeaksParameters parameters = LwMsPeakFinderParameters.LwTofPfParameters(new PSetTofPeakFinder(), filter, ChargeStates(deisotope));
            return ((ILwMsPeakFinder)new LwMsPeakFinder()).FindMsPeaks(parameters, spectrum);
        }

        [Fact]
        public void LwMsPeakFinder_TofProfile_FindsCentroidsAndGroupsIsotopes()
        {
            // 51500 steps of 0.002 from 599.5 reach about 702.498, which covers both clusters. The
            // spectrum is flagged as profile QTOF data, so the finder must centroid it.
            double[] x = Axis(599.5, 0.002, 51500);
            double[] centerHeight = ClusterMz.SelectMany((m, i) => new[] { m, (double)ClusterHeights[i] }).ToArray();
            BDASpecData spectrum = new BDASpecData(x, Profile(x, 0.008, 20.0, centerHeight));
            spectrum.SpectrumType = SpecType.MassSpectrumCentroid;
            spectrum.MSStorageMode = MSStorageMode.ProfileSpectrum;
            spectrum.DeviceType = DeviceType.QTOF;

            ILwMsPeakList peaks = FindLwPeaks(spectrum, false);

            Assert.Equal(6, peaks.Count);
            for (int i = 0; i < 6; i++)
            {
                Assert.Equal(ClusterMz[i], peaks[i].CenterX, 0.0005);
                Assert.Equal(ClusterHeights[i], peaks[i].Height, ClusterHeights[i] * 0.01);
            }
            Assert.Equal(new short[] { 2, 2, 2, 1, 1, 1 }, peaks.Peaks.Select(p => p.Z));
            // GroupBy keeps the order in which cluster ids first appear, so three peaks are
            // expected in each of the two clusters in m/z order.
            Assert.Equal(new[] { 3, 3 }, peaks.Peaks.GroupBy(p => p.ClusterId).Select(g => g.Count()));
        }

        [Fact]
        public void LwMsPeakFinder_Centroid_AppliesHeightThresholdAndDeisotopes()
        {
            // An extra point at 650.0 with height 50 is inserted. It is below the threshold of 80
            // and must not appear. Heights for the other points are found by exact lookup in
            // ClusterMz, which works because the values come from that same array.
            double[] mz = ClusterMz.Concat(new[] { 650.0 }).OrderBy(m => m).ToArray();
            float[] heights = mz.Select(m => m == 650.0 ? 50f : ClusterHeights[Array.IndexOf(ClusterMz, m)]).ToArray();
            BDASpecData spectrum = new BDASpecData(mz, heights);
            spectrum.SpectrumType = SpecType.MassSpectrumCentroid;
            spectrum.MSStorageMode = MSStorageMode.PeakDetectedSpectrum;

            ILwMsPeakList peaks = FindLwPeaks(spectrum, true);

            Assert.Equal(new[] { 600.3, 700.1 }, peaks.Peaks.Select(p => p.CenterX));
            // Deisotoping keeps the first peak of each cluster and sums its cluster: 1000+600+200
            // = 1800 and 800+400+100 = 1300.
            Assert.Equal(new[] { 1800.0, 1300.0 }, peaks.Peaks.Select(p => p.Height));
            Assert.Equal(new short[] { 2, 1 }, peaks.Peaks.Select(p => p.Z));
        }

        [Fact]
        public void ChargeStateAssignment_GivesClusterCharges_AndDeisotopeKeepsOnePeakPerCluster()
        {
            IMassSpectrum spectrum = Spectrum(SpecType.Spectrum, MSStorageMode.PeakDetectedSpectrum, XSamplingType.Discrete,
                ClusterMz, ClusterHeights);
            IPeakList peaks = FindPeaks(spectrum, MsParameters(PeakFilterType.AbsoluteHeight, 10, 0, ChargeStates(false)));

            IMsPeak[] byMz = ByMz(peaks);
            Assert.Equal(new[] { 2, 2, 2, 1, 1, 1 }, byMz.Select(p => p.ChargeState));
            Assert.Equal(3, byMz.Take(3).Count(p => p.IsotopeCluster == byMz[0].IsotopeCluster));
            Assert.NotEqual(byMz[0].IsotopeCluster, byMz[3].IsotopeCluster);

            // The found peak list is put back on the spectrum before deisotoping, because the
            // deisotope step reads and replaces the spectrum's own peak list.
            spectrum.PeakList = peaks;
            DeisotopeMassSpectrum.DeisotopeSpectrumByPeakIsotopeCluster(spectrum);

            IMsPeak[] kept = ByMz(spectrum.PeakList);
            Assert.Equal(new[] { 600.3, 700.1 }, kept.Select(p => Math.Round(p.CenterX, 4)));
            Assert.Equal(new[] { 1800.0, 1300.0 }, kept.Select(p => p.Height));
        }

        [Fact]
        public void ChargeStateAssignment_Deisotope_RemovesHigherIsotopesAndSumsHeights()
        {
            IMassSpectrum spectrum = Spectrum(SpecType.Spectrum, MSStorageMode.PeakDetectedSpectrum, XSamplingType.Discrete,
                ClusterMz, ClusterHeights);
            IPeakList peaks = FindPeaks(spectrum, MsParameters(PeakFilterType.AbsoluteHeight, 10, 0, ChargeStates(true)));

            IMsPeak[] byMz = ByMz(peaks);
            Assert.Equal(new[] { 2, 1 }, byMz.Select(p => p.ChargeState));
            Assert.Equal(new[] { 1800.0, 1300.0 }, byMz.Select(p => p.Height));
        }

        [Fact]
        public void RiDeconvolute_TurnsTwoAndThreeChargeClustersIntoOneNeutralMass()
        {
            const double mass = 5000.0;
            SortedDictionary<double, float> ions = new SortedDictionary<double, float>();
            foreach (int z in new[] { 2, 3 })
            {
                for (int k = 0; k < 3; k++)
                {
                    // Each ion's m/z is (mass + z*proton + k*C13)/z. For z = 2 and k = 0 that is
                    // (5000 + 2.01455)/2, about 2501.007. Heights fall as 1000, 500 and about 333
                    // across each cluster.
                    ions[(mass + z * Proton + k * C13) / z] = 1000f / (k + 1);
                }
            }
            IMassSpectrum spectrum = Spectrum(SpecType.Spectrum, MSStorageMode.PeakDetectedSpectrum, XSamplingType.Discrete,
                ions.Keys.ToArray(), ions.Values.ToArray());
            // Peaks are found and deisotoped first, so deconvolution works on one charged peak per
            // cluster. An empty in-memory file description supplies the device type and storage
            // mode.
            spectrum.PeakList = FindPeaks(spectrum, MsParameters(PeakFilterType.AbsoluteHeight, 10, 0, ChargeStates(true)));
            IBDAFileInformation fileInfo = new InMemoryFileInformation(new InMemoryScan[0], DeviceType.QTOF, MSStorageMode.PeakDetectedSpectrum);

            ((IMsMath2D)new MsMath2D()).RiDeconvolute(spectrum, new PSetRiDeconvolution(), fileInfo);

            Assert.Equal(1, spectrum.PeakList.Count);
            // Both charge states come from the same mass, so the test expects them merged into a
            // single peak at the neutral mass 5000.
            Assert.Equal(mass, spectrum.PeakList[0].CenterX, 1e-4);
        }

        [Fact]
        public void FindPeaksMSDeconvolutedDAR_FindsEachDrugLoadWithItsArea()
        {
            // The axis covers 147000 to 153000 in steps of 1, so it holds five Gaussians with
            // sigma 50 at 148000, 149000 up to 152000, one per drug load step of 1000.
            double[] x = Axis(147000.0, 1.0, 6001);
            double[] heights = { 200, 500, 1000, 600, 300 };
            double[] centerHeight = heights.SelectMany((h, k) => new[] { 148000.0 + 1000.0 * k, h }).ToArray();
            IMassSpectrum spectrum = Spectrum(SpecType.DARDeconvoluted, MSStorageMode.ProfileSpectrum, XSamplingType.Continuum,
                x, Profile(x, 50.0, 0.0, centerHeight), 1.0);
            DARFindPeaksParameters parameters = new DARFindPeaksParameters();
            parameters.DARZeroMass = 148000.0;
            parameters.DrugLinkerMass = 1000.0;
            // A maximum DAR peak number of 4 allows loads 0 to 4, which is the five peaks
            // expected. A zero baseline matches the Profile call, which adds no baseline.
            parameters.MaxDARPeakNumber = 4;
            parameters.PeakStepSize = 1;
            parameters.UseZeroAsPeakBaseline = true;

            IPeakList peaks;
            ((IFindPeaks)new FindPeaksMSDeconvolutedDAR()).FindPeaks(spectrum, parameters, out peaks);

            Assert.Equal(5, peaks.Count);
            for (int k = 0; k < 5; k++)
            {
                IDeconvolutedDARMsPeak peak = (IDeconvolutedDARMsPeak)peaks[k];
                Assert.Equal(k, peak.DARPeakNumber);
                Assert.Equal(148000.0 + 1000.0 * k, peak.CenterX, 1.0);
                // The expected area is height*sigma*sqrt(2*pi). For the tallest peak that is 1000
                // * 50 * 2.5066, about 125331, with a tolerance of twice the height.
                Assert.Equal(heights[k] * 50.0 * Math.Sqrt(2 * Math.PI), peak.Area, heights[k] * 2.0);
            }
        }
    }
}
