namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// How a single m/z is widened into a range.
    /// </summary>
    public enum SingleMzExpansionMode
    {
        AbsoluteMz = 0,
        FixedWidth = AbsoluteMz,
        SingleMzWidth = AbsoluteMz,
        DaltonSymmetric = AbsoluteMz,
        Ppm = 1,
        SinglePpmWidth = Ppm,
        PpmSymmetric = Ppm,
        Width_is_in_ppm = Ppm,
        AsymmetricMz = 2,
        Range = AsymmetricMz,
        AsymmetricMzWidth = AsymmetricMz,
        DaltonAsymmetric = AsymmetricMz,
        Asymmetrical = AsymmetricMz
    }
}
