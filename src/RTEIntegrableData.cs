using System;

namespace Agilent.MassSpectrometry.DataAnalysis
{
	/// <summary>
	/// Summary description for RTEIntegrationData.
	/// This class is a wrapper for an array of doubles holding interleaved x/y values.
	/// This class only provides get/set functions, nothing else.
	/// </summary>
	public class RTEIntegrableData
	{
		public double [] myData;
		public int m_nSize;
		/// <summary>
		/// XDATA and YDATA give one-based positions for GetData, so pair a has x at 2a+1 and y at
		/// 2a+2; for example, pair 3 reads myData[6] and myData[7].
		/// </summary>
		public int XDATA(int a) { return (((int)(a << 1)) + 1); }
		public int YDATA(int a) { return (((int)(a << 1)) + 2); }
		/// <summary>
		/// constructor
		/// </summary>
		public RTEIntegrableData(int nSize)
		{
			m_nSize = nSize;
			myData = new System.Double[nSize];
		}
		/// <summary>
		/// returns the data value stored at the one-based position i.
		/// </summary>
		public double GetData(int i) 
		{
			// The position is one-based, so GetData(1) reads myData[0]; a position of zero or
			// below the array start throws.
			return myData[i - 1];
		}

		/// <summary>
		/// returns the number of x/y pairs.
		/// </summary>
		public long GetSize() 
		{
			// An odd size drops the last value; a size of 7 gives 3 pairs.
			return m_nSize/2;
		}
		/// <summary>
		/// same as myData[iIndex] = d;
		/// </summary>
		public void PokeData(int iIndex, double d) 
		{
			// Unlike GetData, this index is zero-based, so XDATA and YDATA results must be reduced
			// by one here.
			myData[iIndex] = d;
		}
	}

	/// <summary>
	/// C# version of WhereBuffer.
	/// </summary>
	public struct WhereBuffer
	{
		public int s_start;
		public int s_max;
		public int s_stop;
		public double s_raw;
		public double s_corr;
		public double s_trap;
		public double s_bl_d;	// double
		public double s_pkht;	// double
		
		public char lType;		// 1 = \, 2 = |, 3 = /, 0 = off screen
		public char rType;		// 1 = \, 2 = |, 3 = /, 0 = off screen

		public int first_scan;
		public int max_scan;
		public int last_scan;

		/// <summary>
		/// The argument is ignored; it only gives the struct an explicit constructor that zeroes
		/// every field.
		/// </summary>
		public WhereBuffer(int dummy)
		{
			s_start		= 0;
			s_max		= 0;
			s_stop		= 0;
			s_raw		= .0;
			s_corr		= .0;
			s_trap		= .0;
			s_bl_d		= .0;
			s_pkht		= .0;
			lType		= '\0';
			rType		= '\0';
			first_scan	= 0;
			max_scan	= 0;
			last_scan	= 0;
		}

		public void IncreaseStop(int a) { s_stop += a; }	

		/// <summary>
		/// Uses the current UI culture, so the decimal separator varies; the edge types and scan
		/// fields are not included.
		/// </summary>
		public override string ToString()
		{
			string s =
				s_start.ToString(System.Globalization.CultureInfo.CurrentUICulture) + " "
				+ s_max.ToString(System.Globalization.CultureInfo.CurrentUICulture) + " "
				+ s_stop.ToString(System.Globalization.CultureInfo.CurrentUICulture) + " "
				+ s_raw.ToString(System.Globalization.CultureInfo.CurrentUICulture) + " "
				+ s_corr.ToString(System.Globalization.CultureInfo.CurrentUICulture) + " "
				+ s_trap.ToString(System.Globalization.CultureInfo.CurrentUICulture) + " "
				+ s_bl_d.ToString(System.Globalization.CultureInfo.CurrentUICulture) + " "
				+ s_pkht.ToString(System.Globalization.CultureInfo.CurrentUICulture);
			return s;
		}
	}
}
