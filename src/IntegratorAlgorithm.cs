namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The chromatogram integrator.
    /// </summary>
    public enum IntegratorAlgorithm
    {
        Rte = 0,
        LeastSquare = 1,
        BkgndSubOnly = 2
    }
}
