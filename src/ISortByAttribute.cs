namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A list that sorts its items by a result attribute.
    /// </summary>
    public interface ISortByAttribute
    {
        bool IsSorted { get; }
        ResultAttribute SortAttribute { get; }
        SortDirection SortDirection { get; }
        void Sort(ResultAttribute attribute);
        void Reverse();
    }
}
