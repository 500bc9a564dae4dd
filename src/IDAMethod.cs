namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A method: groups of parameter sets that are read and written together.
    /// </summary>
    public interface IDAMethod
    {
    }
}
