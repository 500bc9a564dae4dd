/*
 * Checks that GaussFit recovers the mean and sigma of a sampled Gaussian, and that it throws
 * ArgumentException on two-point input.
 */
using System;
using Agilent.MassSpectrometry.DataAnalysis;
using Xunit;

namespace DACoreTypes.Tests
{
    public class AlgorithmTests
    {
        [Fact]
        public void GaussFitRecoversMeanAndSigma()
        {
            double[] x = new double[21], y = new double[21];
            for (int i = 0; i < x.Length; i++)
            {
                // X spans 4.0 to 6.0 in 0.1 steps, covering the peak at 5.2.
                x[i] = 4.0 + 0.1 * i;
                // Gaussian with height 500, mean 5.2 and sigma 0.25.
                y[i] = 500.0 * Math.Exp(-Math.Pow(x[i] - 5.2, 2) / (2 * 0.25 * 0.25));
            }
            double mean, sigma, confidence;
            new GaussFit().GaussianFit(x, y, out mean, out sigma, out confidence);
            // Both values must match to three decimal places.
            Assert.Equal(5.2, mean, 3);
            Assert.Equal(0.25, sigma, 3);
            Assert.Throws<ArgumentException>(() => new GaussFit().GaussianFit(new double[2], new double[2], out mean, out sigma, out confidence));
        }
    }
}
