namespace Agilent.MassSpectrometry.DataAnalysis
{
	/// <summary>
	/// Holds polynomial coefficients and the augmented normal-equation matrix for fits up to order
	/// MAX_ORDER - 1.
	/// </summary>
	internal class MatRegression
	{
		public static int MAX_ORDER = 5;

		double[] m_coeff;
		double[,] m_a;
		double m_residual;

		/// <summary>
		/// Create a Matlab regression structure
		/// </summary>
		public MatRegression()
		{
			m_coeff = new double[MAX_ORDER];
			// The extra column holds the right-hand side, which elimination replaces with the
			// solution.
			m_a = new double[MAX_ORDER, MAX_ORDER + 1];
		}

		/// <summary>
		/// Returns the calculated coefficient for the current point order
		/// </summary>
		public double[] Coeff
		{
			get { return m_coeff; }
		}

		/// <summary>
		/// Return the calculated A array for the current point
		/// </summary>
		public double[,] A
		{
			get { return m_a; }
		}

		/// <summary>
		/// Residual
		/// </summary>
		public double Residual
		{
			get { return m_residual; }
			set { m_residual = value; }
		}
	}
}
