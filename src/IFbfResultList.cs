namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The compounds found by formula.
    /// </summary>
    public interface IFbfResultList : ICoreList<IFbfResult>
    {
        IFbfResult BestHit { get; }
        IFbfResult BestOrFirstHit { get; }
        IFbfResult GetById(int id);
        void SetAsBest(int id);
    }
}
