namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// An ICP mass spectrum.
    /// </summary>
    public interface IIcpMassSpectrum : IMassSpectrum
    {
    }
}
