namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Typed access to the resolved-isotope deconvolution parameters.
    /// </summary>
    public interface IPSetRiDeconvolution : IParameterSet
    {
        string NegativeChargeCarrier { get; set; }
        string PositiveChargeCarrier { get; set; }
    }
}
