namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Where a fragment ion comes from.
    /// </summary>
    public enum FragmentIonSource
    {
    }
}
