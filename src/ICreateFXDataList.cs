namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Creates lists of data objects.
    /// </summary>
    public interface ICreateFXDataList
    {
        /// <summary>
        /// Creates an empty list of data objects.
        /// </summary>
        ICoreList<IFXData> CreateFXCoreList();
    }
}
