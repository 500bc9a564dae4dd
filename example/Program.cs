/*
 * Samples two peaks, loads them with retention-time and count units into the chromatogram's XY
 * store, and passes the chromatogram with integrator and filter settings to the general peak
 * finder, which fills the printed list.
 */
using System;
using Agilent.MassSpectrometry.DataAnalysis;

// Builds a chromatogram with two peaks from arrays, integrates it with the general integrator and
// prints each peak's retention time, height and area.
class Program
{
    static void Main()
    {
        // 1001 points at steps of 0.01 span 0.00 to 10.00 minutes, so the last x equals the range
        // end passed to SetData.
        double[] x = new double[1001];
        float[] y = new float[1001];
        for (int i = 0; i < x.Length; i++)
        {
            x[i] = 0.01 * i;
            // Each term is exp(-(x-c)^2/0.005), a Gaussian with sigma 0.05 min; at x = 3.00 the
            // first gives 100 + 10000*0.9968 ≈ 10068, because the center 3.004 falls between
            // samples.
            y[i] = (float)(100 + 10000 * Math.Exp(-Math.Pow(x[i] - 3.004, 2) / 0.005)
                + 2000 * Math.Exp(-Math.Pow(x[i] - 6.007, 2) / 0.005));
        }
        Chromatogram chrom = new Chromatogram();
        IFXStore store = ((IFXData)chrom).XYStore;
        IDataUnits units = new DataUnits();
        units.XValueType = DataValueType.RetentionTime;
        units.XUnit = DataUnit.Minutes;
        units.YValueType = DataValueType.Counts;
        units.YUnit = DataUnit.Counts;
        store.DataUnits = units;
        ((IFXArrayStore)store).SetData(x, y, x.Length, new MinMaxRange(x[0], x[x.Length - 1]));

        FindPeaksGeneralChromParameters parameters = new FindPeaksGeneralChromParameters();
        parameters.PeakFinderParameters = new PSetRTEIntegrator();
        parameters.PeakFilterParameters = new PSetChromPeakFilter();
        IPeakList peaks;
        ((IFindPeaks)new FindPeaksGeneralChrom()).FindPeaks(chrom, parameters, out peaks);
        foreach (IChromPeak peak in peaks)
        {
            Console.WriteLine("RT {0:F3} min, height {1:F0} counts, area {2:F0} counts*s", peak.CenterX, peak.Height, peak.Area);
        }
    }
}
