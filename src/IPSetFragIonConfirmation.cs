namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Typed access to the fragment ion confirmation parameters.
    /// </summary>
    public interface IPSetFragIonConfirmation : IParameterSet
    {
        long NumOfConfirmedFragments { get; set; }
        long NumOfIonsFromLibrary { get; set; }
        long NumOfIonsFromSpectrum { get; set; }
        bool bLibraryAsIonSource { get; set; }
    }
}
