/*
 * Holds peak-integration settings as public fields that callers read and set directly, with no
 * checks on ranges; a new instance starts with every numeric field at zero and the char field at
 * the null character.
 */
namespace Agilent.MassSpectrometry.DataAnalysis
{
	/// <summary>
	/// Summary description for MSINT_PARAMS.
	/// </summary>
	public class MSINT_PARAMS
	{
		public double area_threshold;
		public double start_dthresh;
		public double stop_dthresh;
		public double valley;
		public short max_peaks;
		public short bunch;
		public short bline_reset;
		public char  percent_thresh;
		public byte	digital_filter;
		public byte baseline_pref;
		public byte peak_location;
		public double scale_factor;

		public MSINT_PARAMS()
		{
			area_threshold = .0;
			start_dthresh = .0;
			start_dthresh = .0;
			valley = .0;
			max_peaks = 0;
			bunch = 0;
			bline_reset = 0;
			percent_thresh = '\0';
			digital_filter = 0;
			baseline_pref = 0;
			peak_location = 0;
			scale_factor = .0;

		}
	}
}
