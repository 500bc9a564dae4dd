namespace Agilent.MassSpectrometry.DataAnalysis
{
	/// <summary>
	/// This interface has methods that perform arithmetic calculations on 2D data.
	/// </summary>
	public interface IMsMath2D
	{
        #region rid

        /// <summary>
        /// This method returns a processed spectrum
        /// </summary>
        /// <param name="operand1">2D data to be processed.</param>
        /// <param name="pset">P-set containing all the needed algorithm parameters.</param>
        /// <param name="fileInfo">File IO Provider.</param>
        void RiDeconvolute(IFXData operand1, IPSetRiDeconvolution pset,
            IBDAFileInformation fileInfo);

        #endregion

	} // IMsMath2D
} // Agilent.MassSpectrometry.DataAnalysis
