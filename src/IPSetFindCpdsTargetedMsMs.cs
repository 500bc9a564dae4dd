namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Typed access to the parameters for finding targeted MS/MS compounds.
    /// </summary>
    public interface IPSetFindCpdsTargetedMsMs : IParameterSet
    {
        bool ExtractMsMsChromatogram { get; set; }
        bool ExtractMsMsSpectrum { get; set; }
        bool ExtractMsSpectrum { get; set; }
        bool LimitCompounds { get; set; }
        long MaxCompounds { get; set; }
        double MaximumChromPeakWidth { get; set; }
    }
}
