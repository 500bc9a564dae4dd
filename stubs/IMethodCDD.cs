// Stands in for the method chemistry information of the outside chemistry library.
namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Chemistry information stored with a method.
    /// </summary>
    public interface IMethodCDD
    {
    }
}
