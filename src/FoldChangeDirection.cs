namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The direction of a fold change.
    /// </summary>
    public enum FoldChangeDirection
    {
        Undetermined = 0,
        Up = 1,
        Down = 2,
        Equal = 3
    }
}
