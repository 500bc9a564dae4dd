namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The parameters of a compound finder.
    /// </summary>
    public interface IFindCompoundsParameters
    {
        string AnalysisFileName { get; set; }
        IDataAccess DataAccess { get; set; }
        int FirstCompoundNumber { get; set; }
        int FirstGroupNumber { get; set; }
    }
}
