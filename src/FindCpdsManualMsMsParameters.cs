using System;

namespace Agilent.MassSpectrometry.DataAnalysis
{
	/// <summary>
	/// A non-asbstract class containing the parameters required by the
	/// FindCompounds algorithm to find targeted MS/MS compounds.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable")]
	public class FindCpdsManualMsMsParameters : IFindCompoundsParameters
	{
		/// <summary>
		/// Every setting starts at its field default until a caller assigns it: both numbers at
		/// one, the file name empty, and all references null.
		/// </summary>
		public FindCpdsManualMsMsParameters()
			: base()
		{ ; }

		#region Predefined FindCompounds Parameters

		/// <summary>
		/// The first compound number assigned to any compounds that the algorithm
		/// finds. The value defaults to one.
		/// </summary>
		public int FirstCompoundNumber
		{
			// This property reads and writes the next-compound-number field, so the first number
			// and the next number share one stored value.
			get { return m_NextCompoundNumber; }
			set { m_NextCompoundNumber = value; }
		}

		/// <summary>
		/// The first group number assigned to any compounds that the algorithm
		/// finds. The value defaults to one.
		/// </summary>
		public int FirstGroupNumber
		{
			// Like FirstCompoundNumber, this shares its field with the next group number.
			get { return m_NextGroupNumber; }
			set { m_NextGroupNumber = value; }
		}

		/// <summary>
		/// Gets or sets the name of the analysis for which the FindCompounds
		/// algorithm is run. The value defaults to an empty string.
		/// </summary>
		public string AnalysisFileName
		{
			// The default is String.Empty rather than null.
			get { return m_analysisFileName; }
			set { m_analysisFileName = value; }
		}

		/// <summary>
		/// The data access used by the algorithm.
		/// </summary>
		public IDataAccess DataAccess
		{
			get { return m_dataAccess; }
			set { m_dataAccess = value; }
		}

		/// <summary>
		/// The peak-finding algorithm used by the algorithm.
		/// </summary>
		public IFindPeaks IntegratorAlgorithm
		{
			get { return m_IntegratorAlgorithm; }
			set { m_IntegratorAlgorithm = value; }
		}

		/// <summary>
		/// The parameters required by the used integration algorithm.
		/// </summary>
		public IFindPeaksParameters IntegratorParameters
		{
			get { return m_integratorParameters; }
			set { m_integratorParameters = value; }
		}

		/// <summary>
		/// The MS/MS peak-spectrum extraction parameters.
		/// </summary>
		public IPSetPeakSpectrumExtraction MsMsPeakSpectrumExtractPSet
		{
			get { return m_PsetSpecExtract; }
			set
			{
				PSetPeakSpectrumExtraction pspec = value as PSetPeakSpectrumExtraction;
				if (pspec != null)
				{
					PeakSpectrumDataType PSpecType = pspec.PeakSpectrumType;
				}
				// The value is stored whatever its concrete type, and null is accepted.
				m_PsetSpecExtract = value;
			}
		}

		/// <summary>
		/// The targeted MS/MS compound-finding parameters.
		/// </summary>
		public IPSetFindCpdsTargetedMsMs FindCpdsPSet
		{
			get { return m_psetFindCpdsTargeted; }
			set { m_psetFindCpdsTargeted = value; }
		}

		#endregion

		#region Private data members

		/// <summary>
		/// Numbering starts at one unless set. Any int is accepted, including zero or a negative
		/// number.
		/// </summary>
		private int m_NextCompoundNumber = 1;
		private int m_NextGroupNumber = 1;
		private string m_analysisFileName = String.Empty;

		/// <summary>
		/// These references stay null until assigned, and no setter checks them.
		/// </summary>
		private IDataAccess m_dataAccess = null;
		private IFindPeaks m_IntegratorAlgorithm = null;
		private IFindPeaksParameters m_integratorParameters = null;

		private IPSetPeakSpectrumExtraction m_PsetSpecExtract = null;
		private IPSetFindCpdsTargetedMsMs m_psetFindCpdsTargeted = null;

		#endregion
	}
}
