namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Told when a result of a result list changes.
    /// </summary>
    public interface IResultChangeNotify
    {
        void ResultChanged(IResult changedResult, bool wasAdded);
    }
}
