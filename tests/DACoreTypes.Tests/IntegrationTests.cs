using System;
using System.Collections.Generic;
using Agilent.MassSpectrometry.DataAnalysis;
using Xunit;

namespace DACoreTypes.Tests
{
    public class IntegrationTests
    {
        // Gaussian peaks (sigma 0.05 min) 10000 and 2000 counts high at 3.004 and 6.007 min on a
        // baseline of 100 counts, sampled every 0.01 min. Areas are in counts x seconds.
        private const double Sigma = 0.05;
        private static readonly double Area1 = 10000 * Sigma * 60 * Math.Sqrt(2 * Math.PI);
        private static readonly double Area2 = 2000 * Sigma * 60 * Math.Sqrt(2 * Math.PI);

        private static double Gauss(double x, double center, double height, double sigma = Sigma)
        {
            return height * Math.Exp(-Math.Pow(x - center, 2) / (2 * sigma * sigma));
        }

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

        private static FindPeaksGeneralChromParameters GeneralParameters()
        {
            FindPeaksGeneralChromParameters p = new FindPeaksGeneralChromParameters();
            p.PeakFinderParameters = new PSetRTEIntegrator();
            p.PeakFilterParameters = new PSetChromPeakFilter();
            return p;
        }

        [Fact]
        public void LightweightIntegratorFindsTheSamePeaks()
        {
            double[] x; float[] y;
            TwoPeaks(out x, out y);
            ILwChromPeakList peaks = ((ILwIntegrator)new LwIntegratorGeneral()).FindChromPeaks(GeneralParameters(), new BDAChromData(x, y));
            List<ILwChromPeak> list = new List<ILwChromPeak>(peaks.Peaks);
            Assert.Equal(2, list.Count);
            Assert.Equal(3.00, list[0].CenterX, 2);
            Assert.Equal(6.01, list[1].CenterX, 2);
            Assert.Equal(Gauss(3.00, 3.004, 10000), list[0].Height, 0);
            Assert.Equal(1.0, list[0].Area / Area1, 3);
            Assert.Equal(1.0, list[1].Area / Area2, 3);
            Assert.Equal(100.0, list[0].BaseStartY, 3);
            IChromPeakList converted = LwIntegratorGeneral.ConvertToHwChromPeakList(peaks);
            Assert.Equal(list[1].Area, ((IChromPeak)converted[1]).Area);
        }
    }
}
