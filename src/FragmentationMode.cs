namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The fragmentation mode of MS/MS data.
    /// </summary>
    public enum FragmentationMode
    {
        None = 0,
        Off = None,
        Undefined = None,
        CollisionActivatedDissociation = 1
    }
}
