namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Assigns charge states to mass spectral peaks.
    /// </summary>
    public interface IAssignChargeStates
    {
    }
}
