namespace Agilent.MassSpectrometry.DataAnalysis
{
	/// <summary>
	/// Possible matching roles for MFG
	/// </summary>
	public enum MFGMatchingRul
	{
		/// <summary>
		/// unspecified -- for queries
		/// </summary>
		unspecified,
		/// <summary>
		/// another spelling of unspecified
		/// </summary>
		None = unspecified,
		/// <summary>
		/// match every peak based on accurate mass
		/// </summary>
		Mass,
		/// <summary>
		/// match every peak based on isotope pattern
		/// </summary>
		Isotope
	}
}
