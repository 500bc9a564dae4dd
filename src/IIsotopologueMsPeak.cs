namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A mass spectral peak of an isotopologue.
    /// </summary>
    public interface IIsotopologueMsPeak : IMsPeak
    {
        double CorrectedHeight { get; set; }
    }
}
