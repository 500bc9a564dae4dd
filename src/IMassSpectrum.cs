using System.Collections.Generic;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A mass spectrum.
    /// </summary>
    public interface IMassSpectrum : ISpectrum
    {
        /// <summary>
        /// Gets the description.
        /// </summary>
        new IMassSpecDescription Description { get; }

        /// <summary>
        /// True when the spectrum holds profile data.
        /// </summary>
        bool IsProfile { get; }

        /// <summary>
        /// Gets or sets the selection ions.
        /// </summary>
        List<double> SelectionIons { get; set; }

        /// <summary>
        /// Returns the first compatible candidate.
        /// </summary>
        IMassSpectrum CompatibleSpectrum(IMassSpectrum[] candidates);

        /// <summary>
        /// Returns a copy.
        /// </summary>
        new IMassSpectrum Clone();
    }
}
