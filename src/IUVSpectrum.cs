namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A UV spectrum.
    /// </summary>
    public interface IUVSpectrum : ISpectrum
    {
        /// <summary>
        /// Throws if the candidate is not compatible.
        /// </summary>
        void AssertIsCompatible(IUVSpectrum candidate);

        /// <summary>
        /// Returns a copy.
        /// </summary>
        new IUVSpectrum Clone();

        /// <summary>
        /// Returns the first compatible candidate.
        /// </summary>
        IUVSpectrum CompatibleSpectrum(IUVSpectrum[] candidates);

        /// <summary>
        /// Gets the description.
        /// </summary>
        new IUVSpecDescription Description { get; }
    }
}
