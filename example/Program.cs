using System;
using Agilent.MassSpectrometry.DataAnalysis;

// Fits a Gaussian to synthetic points and prints its mean and sigma.
class Program
{
    static void Main()
    {
        double[] x = new double[21];
        double[] y = new double[21];
        for (int i = 0; i < x.Length; i++)
        {
            x[i] = 4.0 + 0.1 * i;
            y[i] = 1000.0 * Math.Exp(-Math.Pow(x[i] - 5.0, 2) / (2 * 0.3 * 0.3));
        }
        double mean, sigma, confidence;
        new GaussFit().GaussianFit(x, y, out mean, out sigma, out confidence);
        Console.WriteLine("mean {0:F4}, sigma {1:F4}", mean, sigma);
    }
}
