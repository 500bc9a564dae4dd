namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A neutral mass peak deconvoluted from a set of ions.
    /// </summary>
    public interface IDeconvolutedIonSetMsPeak : IMsPeak
    {
        double CalculatedMass { get; set; }
        double Mass { get; set; }
        double MassDifference { get; }
    }
}
