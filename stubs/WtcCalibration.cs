// Stands in for the calibration object of an outside TOF calibration library.
using System;
using System.Collections.Generic;

namespace Agilent.MassSpectrometry
{
    /// <summary>
    /// A TOF calibration made of steps. The first step gives the mass at a flight time; every later
    /// step gives a correction that is subtracted from it.
    /// </summary>
    [CLSCompliant(false)]
    public class WtcCalibration : ITofCal
    {
        private readonly List<ITofCalStep> m_steps = new List<ITofCalStep>();
        private double m_fullRecalLow;
        private double m_fullRecalHigh;

        /// <summary>
        /// Creates a calibration without steps.
        /// </summary>
        public WtcCalibration()
        {
        }

        /// <summary>
        /// Creates an independent copy of a calibration.
        /// </summary>
        public WtcCalibration(WtcCalibration source)
        {
            foreach (ITofCalStep step in source.m_steps)
            {
                if (step is WtcCalStepTraditional trad)
                {
                    m_steps.Add(new WtcCalStepTraditional { A = trad.A, To = trad.To });
                }
                else if (step is WtcCalStepPolynomial poly)
                {
                    m_steps.Add(new WtcCalStepPolynomial { PowerFlags = poly.PowerFlags, TMin = poly.TMin, TMax = poly.TMax, Coefficients = poly.Coefficients });
                }
            }
            m_fullRecalLow = source.m_fullRecalLow;
            m_fullRecalHigh = source.m_fullRecalHigh;
        }

        /// <summary>
        /// Number of steps.
        /// </summary>
        public int StepCount()
        {
            return m_steps.Count;
        }

        /// <summary>
        /// The step at an index.
        /// </summary>
        public ITofCalStep GetStep(int index)
        {
            return m_steps[index];
        }

        /// <summary>
        /// Adds a step at the end.
        /// </summary>
        public void AppendStep(ITofCalStep step)
        {
            m_steps.Add(step);
        }

        /// <summary>
        /// Calibrations made here apply to whole spectra, not to peak apexes.
        /// </summary>
        public bool ApexCalibration()
        {
            return false;
        }

        /// <summary>
        /// Sets the mass range the calibrants must span for Recalibrate to refit every step;
        /// zeros allow only the traditional step to be refitted.
        /// </summary>
        public void SetFullRecalibrationLimits(double low, double high)
        {
            m_fullRecalLow = low;
            m_fullRecalHigh = high;
        }

        /// <summary>
        /// Converts a flight time to a mass.
        /// </summary>
        public double TimeToMass(double time)
        {
            double mass = StepValue(m_steps[0], time);
            for (int i = 1; i < m_steps.Count; i++)
            {
                mass -= StepValue(m_steps[i], time);
            }
            return mass;
        }

        /// <summary>
        /// Converts flight times to masses.
        /// </summary>
        public void TimesToMasses(double[] times, double[] masses)
        {
            for (int i = 0; i < times.Length; i++)
            {
                masses[i] = TimeToMass(times[i]);
            }
        }

        /// <summary>
        /// Converts a mass to a flight time by inverting the traditional first step, iterating
        /// while later steps correct the mass.
        /// </summary>
        public double MassToTime(double mass)
        {
            WtcCalStepTraditional first = m_steps[0] as WtcCalStepTraditional;
            if (first == null)
            {
                throw new NotSupportedException("Mass to time needs a traditional first step.");
            }
            double time = InvertTraditional(first, mass);
            for (int iteration = 0; iteration < 100 && m_steps.Count > 1; iteration++)
            {
                double correction = 0;
                for (int i = 1; i < m_steps.Count; i++)
                {
                    correction += StepValue(m_steps[i], time);
                }
                double next = InvertTraditional(first, mass + correction);
                bool done = Math.Abs(next - time) <= 1e-7;
                time = next;
                if (done)
                {
                    break;
                }
            }
            return time;
        }

        /// <summary>
        /// Converts masses to flight times.
        /// </summary>
        public void MassesToTimes(double[] masses, double[] times)
        {
            for (int i = 0; i < masses.Length; i++)
            {
                times[i] = MassToTime(masses[i]);
            }
        }

        /// <summary>
        /// Fits every step to calibrant times and masses: the traditional first step by least
        /// squares on the square root of mass, then the terms of each polynomial step to what is
        /// left over.
        /// </summary>
        public void Calibrate(double[] times, double[] masses)
        {
            if (m_steps.Count == 0)
            {
                m_steps.Add(new WtcCalStepTraditional());
            }
            FitTraditional(times, masses);
            double[] target = new double[masses.Length];
            for (int s = 1; s < m_steps.Count; s++)
            {
                WtcCalStepPolynomial poly = m_steps[s] as WtcCalStepPolynomial;
                if (poly == null)
                {
                    continue;
                }
                poly.Coefficients = new double[0];
                for (int i = 0; i < times.Length; i++)
                {
                    target[i] = TimeToMass(times[i]) - masses[i];
                }
                poly.Coefficients = FitPolynomial(poly, times, target);
            }
        }

        /// <summary>
        /// Refits the traditional first step with the later steps kept; every step is refitted
        /// when the calibrant masses span the full recalibration limits.
        /// </summary>
        public void Recalibrate(double[] times, double[] masses)
        {
            double low = double.MaxValue;
            double high = double.MinValue;
            foreach (double mass in masses)
            {
                low = Math.Min(low, mass);
                high = Math.Max(high, mass);
            }
            if (m_fullRecalHigh > m_fullRecalLow && low <= m_fullRecalLow && high >= m_fullRecalHigh)
            {
                Calibrate(times, masses);
                return;
            }
            double[] corrected = new double[masses.Length];
            for (int i = 0; i < masses.Length; i++)
            {
                corrected[i] = masses[i];
                for (int s = 1; s < m_steps.Count; s++)
                {
                    corrected[i] += StepValue(m_steps[s], times[i]);
                }
            }
            FitTraditional(times, corrected);
        }

        private static double StepValue(ITofCalStep step, double time)
        {
            if (step is WtcCalStepTraditional trad)
            {
                double root = trad.A * (time - trad.To);
                return root * root;
            }
            return ((WtcCalStepPolynomial)step).ValueAt(time);
        }

        private static double InvertTraditional(WtcCalStepTraditional step, double mass)
        {
            return step.To + Math.Sqrt(Math.Max(mass, 0.0)) / step.A;
        }

        /// <summary>
        /// Straight-line fit of sqrt(mass) = A * time - A * To.
        /// </summary>
        private void FitTraditional(double[] times, double[] masses)
        {
            WtcCalStepTraditional first = m_steps[0] as WtcCalStepTraditional;
            if (first == null || times.Length < 2)
            {
                throw new ArgumentException("Calibration needs a traditional first step and two calibrants.");
            }
            double n = times.Length, st = 0, sy = 0, stt = 0, sty = 0;
            for (int i = 0; i < times.Length; i++)
            {
                double y = Math.Sqrt(Math.Max(masses[i], 0.0));
                st += times[i];
                sy += y;
                stt += times[i] * times[i];
                sty += times[i] * y;
            }
            double slope = (n * sty - st * sy) / (n * stt - st * st);
            double intercept = (sy - slope * st) / n;
            first.A = slope;
            first.To = -intercept / slope;
        }

        /// <summary>
        /// Least-squares fit of the polynomial's powers to the given values (normal equations).
        /// </summary>
        private static double[] FitPolynomial(WtcCalStepPolynomial poly, double[] times, double[] values)
        {
            List<int> powers = poly.Powers();
            int n = powers.Count;
            double[,] m = new double[n, n + 1];
            for (int k = 0; k < times.Length; k++)
            {
                double t = poly.Limit(times[k]);
                for (int r = 0; r < n; r++)
                {
                    double pr = Math.Pow(t, powers[r]);
                    for (int c = 0; c < n; c++)
                    {
                        m[r, c] += pr * Math.Pow(t, powers[c]);
                    }
                    m[r, n] += pr * values[k];
                }
            }
            for (int col = 0; col < n; col++)
            {
                int pivot = col;
                for (int r = col + 1; r < n; r++)
                {
                    if (Math.Abs(m[r, col]) > Math.Abs(m[pivot, col]))
                    {
                        pivot = r;
                    }
                }
                for (int c = 0; c <= n; c++)
                {
                    (m[col, c], m[pivot, c]) = (m[pivot, c], m[col, c]);
                }
                for (int r = 0; r < n; r++)
                {
                    if (r != col && m[col, col] != 0)
                    {
                        double f = m[r, col] / m[col, col];
                        for (int c = col; c <= n; c++)
                        {
                            m[r, c] -= f * m[col, c];
                        }
                    }
                }
            }
            double[] coefficients = new double[n];
            for (int r = 0; r < n; r++)
            {
                coefficients[r] = m[r, r] == 0 ? 0 : m[r, n] / m[r, r];
            }
            return coefficients;
        }
    }
}
