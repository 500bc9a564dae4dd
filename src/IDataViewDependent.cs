namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// An object that depends on the data view.
    /// </summary>
    public interface IDataViewDependent
    {
    }
}
