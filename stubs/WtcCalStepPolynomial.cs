// Stands in for the polynomial step of an outside TOF calibration library.
namespace Agilent.MassSpectrometry
{
    /// <summary>
    /// Polynomial TOF step: a sum of coefficient * time^power over the powers whose bit is set in
    /// PowerFlags, with time held within TMin..TMax when TMin is positive and below TMax.
    /// </summary>
    [System.CLSCompliant(false)]
    public class WtcCalStepPolynomial : ITofCalStep
    {
        private double[] m_coefficients = new double[0];

        /// <summary>
        /// Gets or sets the bit flags of the powers that have a coefficient.
        /// </summary>
        public long PowerFlags { get; set; }

        /// <summary>
        /// Gets or sets the lower time bound.
        /// </summary>
        public double TMin { get; set; }

        /// <summary>
        /// Gets or sets the upper time bound.
        /// </summary>
        public double TMax { get; set; }

        /// <summary>
        /// Gets or sets the packed coefficients, one per set bit of PowerFlags, lowest power first.
        /// </summary>
        public double[] Coefficients
        {
            get { return (double[])m_coefficients.Clone(); }
            set { m_coefficients = (value == null) ? new double[0] : (double[])value.Clone(); }
        }

        /// <summary>
        /// The powers whose bit is set in PowerFlags, lowest first.
        /// </summary>
        internal System.Collections.Generic.List<int> Powers()
        {
            System.Collections.Generic.List<int> powers = new System.Collections.Generic.List<int>();
            for (int power = 0; power < 64; power++)
            {
                if ((PowerFlags & (1L << power)) != 0)
                {
                    powers.Add(power);
                }
            }
            return powers;
        }

        /// <summary>
        /// Time held within the bounds when they are set.
        /// </summary>
        internal double Limit(double time)
        {
            if (TMin > 0 && TMax > TMin)
            {
                return System.Math.Min(System.Math.Max(time, TMin), TMax);
            }
            return time;
        }

        /// <summary>
        /// The polynomial value at a time.
        /// </summary>
        internal double ValueAt(double time)
        {
            double t = Limit(time);
            System.Collections.Generic.List<int> powers = Powers();
            double y = 0;
            for (int i = 0; i < powers.Count && i < m_coefficients.Length; i++)
            {
                y += m_coefficients[i] * System.Math.Pow(t, powers[i]);
            }
            return y;
        }
    }
}
