namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The shape of a frame region.
    /// </summary>
    public enum FrameRegionShape
    {
        Unknown = 0,
        NotApplicable = 1,
        Polygon = 2
    }
}
