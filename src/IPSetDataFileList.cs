namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Typed access to the list of data files to process.
    /// </summary>
    public interface IPSetDataFileList : IParameterSet
    {
    }
}
