namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Typed access to the parameters for sending compounds to a compound library.
    /// </summary>
    public interface IPSetSendToPCDL : IParameterSet
    {
    }
}
