using System;
using System.Text;
using System.Diagnostics.CodeAnalysis;

using Agilent.MassSpectrometry.DataAnalysis;

namespace Agilent.MassSpectrometry.DataAnalysis
{
	///<summary>
	/// A class to help convert Chromatograms and RtRange limits into
	/// specific DataUnits and delay times.
	/// This class is suitable for both software and hardware integrators.
	/// </summary>
	public class FindPeaksChromBase
	{
		/// <summary>
		/// Delay and unit of the caller's chromatogram; the standard pair comes from the
		/// constructor and never changes afterwards.
		/// </summary>
		private double m_appDelayTime;
		private double m_stdDelayTime;
		private DataUnit m_appDataUnit;
		private DataUnit m_stdDataUnit;

		private IFXData m_appChrom;
		private IFXData m_stdChrom;

		private RangeCollection m_appRtRanges;
		private RangeCollection m_stdRtRanges;

		///<summary>
		/// Constructor takes a default standard unit and a standard delay.
		///</summary>
		public FindPeaksChromBase(DataUnit standardUnit, double stdDelayInMinutes):base()
		{
			m_stdDataUnit = standardUnit;
			m_stdDelayTime = stdDelayInMinutes;

			// Nothing is converted until a getter asks; a null m_stdChrom means the standard copy
			// is stale or not built yet.
			m_appChrom= null;
			m_stdChrom= null;

			m_appRtRanges = null;

			m_appDataUnit = DataUnit.Undefined;
			m_appDelayTime = 0;
		}

		///<summary>
		/// Sets the chromatogram in application units.
		///</summary>
		public IFXData Chrom_AppUnits
		{
			set
			{
				// Setting a new chromatogram drops the cached standard copy, so the next getter
				// converts again with this chromatogram's delay and X unit.
				m_appChrom = value;
				m_stdChrom = null;

				m_appDelayTime = value.DelayTime;
				m_appDataUnit = value.DataUnits.XUnit;
			}
		}

		///<summary>
		/// Sets RT ranges in application units.
		///</summary>
		public RangeCollection RtRangeLimits_AppUnits
		{
			// Setting ranges does not clear the cached standard copy, so set them before the
			// chromatogram or before the first standard-unit getter, or the old converted ranges
			// are returned.
			set{ m_appRtRanges= value;	}
		}

		///<summary>
		/// Gets the chromatogram in standard units.
		///</summary>
		public IFXData Chrom_StandardUnits
		{
			get
			{
				if (m_appChrom==null)
					throw new System.InvalidOperationException("FindPeaksChromBase is not fully initialized");

				if (m_stdChrom==null)
					ConvertData();

				return m_stdChrom;
			}
		}

		///<summary>
		/// Gets RT ranges in standard units.
		///</summary>
		public RangeCollection RtRangeLimits_StdUnits
		{
			get
			{
				if (m_appChrom==null)
					throw new System.InvalidOperationException("FindPeaksChromBase is not fully initialized");

				// The ranges are converted together with the chromatogram, so the chromatogram's
				// cache flag decides for both.
				if (m_stdChrom==null)
					ConvertData();

				return m_stdRtRanges;
			}
		}

		///<summary>
		/// Given a list of peaks, removes any filtered out peaks, sorts the peaks,
		/// does cross-peak computations such as %Area and converts the list to application units.
		///</summary>
		public void FilterAndPostProcessPeakList(ref IPeakList peakList, IPSetPeakFilter peakFilters)
		{
			// A null list is left as null with no filtering, sorting or conversion.
			if (peakList == null)
				return;
			if (peakFilters != null)
				((IPeakHiding)peakList).FilterPeaks(peakFilters);
			((ISortByAttribute)peakList).Sort(ResultAttribute.StartX);
			peakList.ComputeCrossPeakAttributes();
			ConvertPeakList(ref peakList);
		}

		///<summary>
		/// Convert a point in application units to the corresponding value in standard units.
		///</summary>
		public double AppRtToStdRt(double rt)
		{
			if (m_appChrom==null)
				throw new System.InvalidOperationException("FindPeaksChromBase is not fully initialized");

			// With equal unit and delay the value passes through unchanged, and the converter is
			// not touched.
			if ((m_appDataUnit==m_stdDataUnit)&&(m_appDelayTime==m_stdDelayTime))
				return rt;

			IUnitsConverter converter = m_appChrom.AcquisitionMetaData;

			// The converter is switched to the application delay for the conversion and restored
			// in finally, even when Convert or Adjust throws.
			double prevDelay = FXDataBase.UnitConverterDelayChange(ref converter, m_appDelayTime);
			try
			{
				// Unit conversion comes before the delay shift because the shift is done in the
				// standard unit.
				if (m_appDataUnit!=m_stdDataUnit)
					rt = converter.Convert(m_appDataUnit, m_stdDataUnit, rt);

				if (m_appDelayTime!=m_stdDelayTime)
					rt = DelayCalculator.Adjust(m_appDelayTime, m_stdDelayTime, m_stdDataUnit, rt);

				return rt;
			}
			finally
			{
				FXDataBase.UnitConverterDelayRestore(converter, prevDelay);
			}
		}

		///<summary>
		/// Given a peak list in application units, convert it to standard units.
		///</summary>
		public void AppPeakListToStdPeakList(ref IPeakList pkList)
		{
			if (pkList == null)
				return;

			if ((m_appDataUnit==m_stdDataUnit)&&(m_appDelayTime==m_stdDelayTime))
				return;

			// m_appChrom is not checked here; calling this before Chrom_AppUnits is set fails once
			// unit or delay differ.
			IUnitsConverter converter = m_appChrom.AcquisitionMetaData;
			double prevDelay = FXDataBase.UnitConverterDelayChange(ref converter, m_appDelayTime);
			try
			{
				if (m_appDataUnit!=m_stdDataUnit)
				{
					IPSetUnits prms = new PSetUnits();
					prms.ChromXValueUnitType = m_stdDataUnit;
					IConvertibleValueContainer cvc = pkList as IConvertibleValueContainer;
					cvc.ConvertUnits(prms, converter);
				}

				// Lists that cannot adjust delay keep their application delay.
				if (m_appDelayTime!=m_stdDelayTime && pkList is IAdjustDelayTime)
				{
					((IAdjustDelayTime)pkList).AdjustDelayTime(m_appDelayTime,m_stdDelayTime);
				}
			}
			finally
			{
				FXDataBase.UnitConverterDelayRestore(converter, prevDelay);
			}
		}

		private void ConvertData()
		{
			// no conversions needed, share pointers to chromatogram and limits
			if ((m_appDataUnit==m_stdDataUnit)&&(m_appDelayTime==m_stdDelayTime))
			{
				// Standard and application copies are the same objects here, so changing one
				// changes the other.
				m_stdChrom=m_appChrom;
				m_stdRtRanges=m_appRtRanges;
				return;
			}

			IUnitsConverter converter = m_appChrom.AcquisitionMetaData;
			double prevDelay = FXDataBase.UnitConverterDelayChange(ref converter, m_appDelayTime);
			try
			{
				// clone pointers
				m_stdChrom = m_appChrom.Clone();
				m_stdRtRanges = null;
				if (m_appRtRanges!=null)
					m_stdRtRanges = m_appRtRanges.Clone();

				if (m_appDataUnit!=m_stdDataUnit)
				{
					IPSetUnits prms = new PSetUnits();
					prms.ChromXValueUnitType = m_stdDataUnit;
					IConvertibleValueContainer cvc = m_stdChrom;
					cvc.ConvertUnits(prms, converter);
					if (m_stdRtRanges!=null)
						m_stdRtRanges.ConvertUnits(prms, converter);
				}

				if (m_appDelayTime!=m_stdDelayTime)
				{
					// The delay shift runs after unit conversion, so the ranges are shifted in the
					// standard unit.
					if (m_stdChrom is IDelayTimeContainer)
						((IDelayTimeContainer)m_stdChrom).AdjustToDelay(m_stdDelayTime);
					if (m_stdRtRanges!=null)
						DelayCalculator.Adjust(m_appDelayTime,m_stdDelayTime, m_stdDataUnit, m_stdRtRanges);
				}
			}
			finally
			{
				FXDataBase.UnitConverterDelayRestore(converter, prevDelay);
			}
		}

		private void ConvertPeakList(ref IPeakList peakList)
		{
			if (peakList == null)
				return;

			// standard units == hw native
			if ((m_appDataUnit==m_stdDataUnit)&&(m_appDelayTime==m_stdDelayTime))
				return;

			// This runs the steps of ConvertData in reverse: the delay is first moved from
			// standard back to application, then the unit is changed.
			IUnitsConverter converter = m_appChrom.AcquisitionMetaData;
			double prevDelay = FXDataBase.UnitConverterDelayChange(ref converter, m_appDelayTime);
			try
			{
				if (m_appDelayTime!=m_stdDelayTime)
					((IAdjustDelayTime)peakList).AdjustDelayTime(m_stdDelayTime,m_appDelayTime);

				// The check is against the standard unit, so peaks are taken to be in the
				// standard unit here; when the units match and only delay differs, no
				// unit step runs.
				if (m_appDataUnit!=m_stdDataUnit)
				{
					IPSetUnits prms = new PSetUnits();
					prms.ChromXValueUnitType = m_appDataUnit;
					IConvertibleValueContainer cvc = peakList as IConvertibleValueContainer;
					cvc.ConvertUnits(prms, converter);
				}
			}
			finally
			{
				FXDataBase.UnitConverterDelayRestore(converter, prevDelay);
			}
		}
	}
}
