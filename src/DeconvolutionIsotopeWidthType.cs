namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Where the isotope width for deconvolution comes from.
    /// </summary>
    public enum DeconvolutionIsotopeWidthType
    {
        Instrument = 0,
        Device = 1,
        SpecifiedIsotopeWidth = 2
    }
}
