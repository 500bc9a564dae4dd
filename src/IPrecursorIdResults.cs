namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The precursor peaks of an MS/MS spectrum.
    /// </summary>
    public interface IPrecursorIdResults : ISpecialMsPeakResults
    {
        new IPrecursorIdResults Clone();
    }
}
