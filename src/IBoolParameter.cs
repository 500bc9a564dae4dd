namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A parameter holding a bool.
    /// </summary>
    public interface IBoolParameter : IParameter<bool>
    {
    }
}
