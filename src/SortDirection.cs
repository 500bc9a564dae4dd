namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The direction of a sort.
    /// </summary>
    public enum SortDirection
    {
        Ascending = 0,
        LeastFirst = Ascending,
        Descending = 1
    }
}
