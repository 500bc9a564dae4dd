
/*
 * Supplies an IFunction that reports itself as constant and returns 1.0 for every x.
 */
namespace Agilent.MassSpectrometry.DataAnalysis
{
	internal class MfgSimplePkWidthModel : IFunction
	{
		#region IFunction
		bool IFunction.IsConstant
		{
			get { return true; }
		}

		double IFunction.Y(double x)
		{
			return 1.0;
		}
		#endregion
	}
}
