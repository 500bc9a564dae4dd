namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A function of one variable.
    /// </summary>
    public interface IFunction
    {
        bool IsConstant { get; }
        double Y(double x);
    }
}
