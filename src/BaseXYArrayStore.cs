using System;
using System.Runtime.Serialization;
using Agilent.MassSpectrometry.DataAnalysis;

namespace Agilent.MassSpectrometry.DataAnalysis
{
	/// <summary>
	/// Base class that all XY Array Store classes inherit from
	/// </summary>
	[Serializable()]
	public class BaseXYArrayStore: ConsistencyBase, ICloneable
	{
		#region Data Fields

		private bool m_TreatAsFXData;

		// x is stored separately due to the memory savings of using a double over a variant.
		private double[] m_X;
		// Y and accumulated time are stored in float arrays rather that the more 
		//  natural doubles.  64-bit data was only needed for X in computing the
		//  2-theta value.  Storing the Y as float instead of double allows 1/2 
		//  the storage space for 32-bit data, saving about 80 megabytes on a 
		//  typical XRD experiment.
 		private float[] m_Y;
		private float[] m_accumTimes;
		private double m_delayTime;

		private IUnitsAndPrecision m_xUnitsAndPrecision;
		private IUnitsAndPrecision m_yUnitsAndPrecision;
	
		private float m_DefaultYValue;
		private double m_xUncertainty;
		private UncertaintyType m_uncertaintyType;
		
		private XSamplingType m_XSamplingType;
		private RangeCollection m_ContiguousXRanges;
		
		private bool m_forcedZeroYMin;

		private IFXLimits m_FXLimits;
		
		private bool m_useInterpolated;
		private IFXData m_fxData;

		// This should only be set if the forced X min/max have been
		// explicilty set.  Setting these values results in a call to
		// BaseRefreshLimits(double, double), which checks for valid values.
		private double m_forcedXMin;
		private double m_forcedXMax;

		/// <summary>
		/// Fields missing from older saved data are filled in here; later version checks run even
		/// when version 0 already adjusted the units.
		/// </summary>
		[OnDeserialized()]
		void OnDeserialized(System.Runtime.Serialization.StreamingContext context)
		{
			// This method is called after the object had been de-serialized.

			// Data written by version 0 gets its units corrected here, so that it is displayed with the current units.
			if(m_version==0)
			{
				m_forcedZeroYMin = false;
				DataValueType xDataValueType = m_xUnitsAndPrecision.DataValueType;
				DataUnit xDataUnit = m_xUnitsAndPrecision.DataUnit;
				if(xDataValueType == DataValueType.Unknown && xDataUnit == DataUnit.None)
				{
					m_xUnitsAndPrecision.DataValueType = DataValueType.AbsoluteTime;
				}
				else if(xDataValueType == DataValueType.RetentionTime && xDataUnit == DataUnit.Minute)
				{
					m_xUnitsAndPrecision.DataValueType = DataValueType.ElapsedTime;
				}

				DataValueType yDataValueTyp = m_yUnitsAndPrecision.DataValueType;
				DataUnit yDataUnit = m_yUnitsAndPrecision.DataUnit;

				if(yDataValueTyp == DataValueType.AbsoluteIntensity && yDataUnit == DataUnit.CPS)
				{
					m_yUnitsAndPrecision.DataUnit = DataUnit.CountsPerSecond;
				}
				else if(yDataValueTyp == DataValueType.Absorbance && yDataUnit == DataUnit.MilliAbsorbanceUnit)
				{
					m_yUnitsAndPrecision.DataUnit = DataUnit.MilliAbsorbanceUnits;
				}
				// Times Of Flights spectra are stored in nanoseconds.
				else if (yDataValueTyp == DataValueType.Unknown && yDataUnit == DataUnit.None)
				{
					m_yUnitsAndPrecision.DataValueType = DataValueType.TOFNanoSec;
					m_yUnitsAndPrecision.DataUnit = DataUnit.TOFNanoSec;
				}
			}

			// Stores saved before version 4 have no delay time, so NaN marks it as unknown rather
			// than zero.
			if (m_version<4)
			{
				m_delayTime = double.NaN;
			}

			if (m_version < 5)
			{
				// Forced X limits written before version 5 are treated as an empty range.
				m_forcedXMin=double.NaN;
				m_forcedXMax=double.NaN;
			}
		}

		// Version member in order to be able to handle old versions of BDA files when loaded:
		private readonly int m_version = 5;

		protected object m_myLock = new object();

		#endregion

		// --------------------------------------------------------------------------------
		#region Constructor and Copy Constructor
			
		private BaseXYArrayStore()  //private constructor required for proper serialization
		{
			SetToDefaults(true);
		}
		
		protected BaseXYArrayStore(bool asFXData)
		{
			SetToDefaults(asFXData);
		}

		/// <summary>
		/// Makes a copy of source; the arrays, limits, units and ranges are copied, but the FX data
		/// reference is not carried over and stays null. The asReadOnlyWrapper flag is not used
		/// here.
		/// </summary>
		protected BaseXYArrayStore(BaseXYArrayStore source, bool asReadOnlyWrapper)
		{
			if(source == null)
				throw new ArgumentNullException("The source object for copy constructor is null.");

			IFXLimits limits = source.BaseLimits as IFXLimits;
			// The store is reset to defaults before throwing, so a caller that catches the
			// exception still holds a consistent empty object.
			if(limits ==  null)
			{
				SetToDefaults(source.m_TreatAsFXData);
				throw new ArgumentException("Parameter does not support required interface", "source");
			}

			m_XSamplingType = source.BaseXSamplingType;
			m_DefaultYValue = source.BaseDefaultYValue;
			m_xUncertainty = source.BaseXUncertainty;
			m_uncertaintyType = source.BaseUncertaintyType;
			m_forcedZeroYMin = source.ForcedZeroYMin;

			m_X = source.CloneXArray();
			m_Y = source.CloneYArray();

			m_accumTimes = null;
			if(source.m_accumTimes != null)
			{
				m_accumTimes = new float[source.m_accumTimes.Length];
				source.m_accumTimes.CopyTo(m_accumTimes, 0);
			}

			if(source.m_FXLimits as IFXLimits != null)
				m_FXLimits = source.m_FXLimits.Clone();

			m_forcedXMax = source.m_forcedXMax;
			m_forcedXMin = source.m_forcedXMin;


			m_xUnitsAndPrecision = null;
			m_yUnitsAndPrecision = null;
			if(source.m_xUnitsAndPrecision != null)
				m_xUnitsAndPrecision = new UnitsAndPrecision(source.m_xUnitsAndPrecision);
			
			if(source.m_yUnitsAndPrecision as IUnitsAndPrecision!= null)
				m_yUnitsAndPrecision = new UnitsAndPrecision(source.m_yUnitsAndPrecision);

			m_ContiguousXRanges = new RangeCollection();
			foreach(IRange ir in source.BaseContiguousXRanges)
			{
				m_ContiguousXRanges.Add(ir.Clone());
			}
			m_TreatAsFXData = source.m_TreatAsFXData;
			m_useInterpolated = source.m_useInterpolated;

			m_delayTime = source.m_delayTime;
		
			MarkAsChanged();
		}
		
		/// <summary>
		/// Sets empty arrays, unknown units with 2 prescribed digits, no forced X range (NaN) and a
		/// zero delay, then marks the store as changed so the limits are recomputed on the next
		/// read.
		/// </summary>
		private void SetToDefaults(bool asFXData)
		{
			m_XSamplingType = XSamplingType.UnknownXSampling;
			m_DefaultYValue = 0;	
			m_xUncertainty = 0;
			m_uncertaintyType = UncertaintyType.PlusMinus;
			
			m_X = new double[0];
			m_Y = new float[0];
			m_ContiguousXRanges = new RangeCollection();	
			m_FXLimits = new FXLimits();
			
			m_forcedZeroYMin = false;

			m_forcedXMin = double.NaN;
			m_forcedXMax = double.NaN;

			m_TreatAsFXData = asFXData;
			m_xUnitsAndPrecision = new UnitsAndPrecision(DataValueType.Unknown, DataUnit.Unknown, DisplayPrecisionType.UsePrescribedPrecision, 2);
			m_yUnitsAndPrecision = new UnitsAndPrecision(DataValueType.Unknown, DataUnit.Unknown,DisplayPrecisionType.UsePrescribedPrecision, 2);

			m_useInterpolated = false;
			m_fxData = null;
			m_delayTime = 0;

			MarkAsChanged();
		}
		#endregion

		/// <summary>
		/// Returns a copy of the X array and leaves
		/// the original array internal to the BaseXYArrayStore. 
		/// </summary>
		/// <returns></returns>
		private double[] CloneXArray()
		{
			lock(m_myLock)
			{
				return (double[])m_X.Clone();
			}
		}

		private float[] CloneYArray()
		{
			lock(m_myLock)
			{
				return (float[])m_Y.Clone();
			}
		}

		#region Limits

		/// <summary>
		/// Recomputes Count, Capacity, the X and Y ranges and XAtMaxY from the arrays. For FX data,
		/// repeated or decreasing X values throw InvalidXYDataException.
		/// </summary>
		private void SetLimits(bool forceYMin)
		{
			double epsilonX = 0.0000015;
			bool gapsExist = false;
			bool invalidXArray = false;
			double[] xArray = this.BaseGetXArray();
			float[] yArray = this.BaseGetYArray();
			IFXLimits fxlim = m_FXLimits as IFXLimits;
			int size = 0;

			double xMin = 0;
			double xMax = 0;
			double yMin = 0;
			double yMax = 0;

			lock(this.m_myLock)
			{
				// get minimums and maximums
				double da;
				double xCurP;
				double xPrevP = 0;
				int xMaxLoc = -1;

				// The point count is the smallest of the stored Count and both array lengths, so a
				// Count larger than either array never indexes past its end.
				size = fxlim.Count;
				if(size > xArray.Length)
					size = xArray.Length;

				if(size > yArray.Length)
					size = yArray.Length;

				if(xArray != null && size > 0)
				{// calc xMin & xMax & validate x-value array at the same time
					xMin = xArray[0];
					xMax = xArray[0];
					xPrevP = xArray[0];

					// A repeated X marks the array invalid and a decrease marks a gap; both only
					// throw later, after the limits are stored, and only for FX data.
					for(int i = 1; i < size; i++)
					{
						xCurP = xArray[i];
						if(xCurP == xPrevP)
							invalidXArray = true;
						if(xCurP < xPrevP)
							gapsExist = true;
						if(xCurP < xMin)
							xMin = xCurP;

						if(xCurP > xMax)
							xMax = xCurP;

						xPrevP = xCurP;
					}
				}

				

				if(yArray != null && size > 0)
				{
					yMin = yArray[0];
					yMax = yMin;
					xMaxLoc = 0;

					// make the first element based on the number
					// of non-static entries(0 to 'size' - 1).
					for(int i = 0; i < size; i ++)
					{
						da = yArray[i];

						if(da < yMin) 
							yMin = da;
						if(da > yMax) 
						{	
								yMax = da;
								// For the XAtMaxY, the index COULD be above the bounds of 
								// the X-value array.  However, the user will likely not be
								// looking at the XAtMaxY value because the values are internal
								// to the length according to the FXLimits count.  In any case,
								// there is a lot of clean up: xMaxLoc will now be the index of
								// xAtMax.
								xMaxLoc = i;
						}
					}
				}

				// Set values of FX Limits
				// An empty store reverts to a count of zero.
				if(xMaxLoc >= 0 && xArray != null)
				{
					fxlim.Count = size;
					fxlim.XAtMaxY = xArray[xMaxLoc];
				}
				else
					fxlim.Count = 0;

				// Forcing the Y minimum to zero happens after the scan, so YMax still reflects the
				// data.
				if(forceYMin)
					yMin = 0;

				fxlim.Capacity = xArray.Length;
				fxlim.XMin = xMin;
				fxlim.XMax = xMax;
				fxlim.YMin = yMin;
				fxlim.YMax = yMax;

				// A forced X range applies only when no point is counted; NaN in m_forcedXMax
				// means no forced range, and its min is not checked separately.
				if(fxlim.Count == 0 && !double.IsNaN(m_forcedXMax))
				{//IF the y values arn't there but x values were forced, keep the forced values
					fxlim.XMin = m_forcedXMin;
					fxlim.XMax = m_forcedXMax;
				}
				fxlim.MakeConsistent();
			}

			// The checks run outside the lock, so FXLimits is already updated when the exception
			// is thrown.
			if (m_TreatAsFXData && size > 0)
			{
				if(invalidXArray)
					throw new InvalidXYDataException("X values must be unique");

				if(gapsExist)	
					throw new InvalidXYDataException("X values must be monotonically increasing");

				// The measured range only widens, and only when the data exceeds it by more than
				// epsilonX (1.5e-6); it never shrinks to fit the data.
				if (xMin + epsilonX < fxlim.MeasuredXMin)
					fxlim.MeasuredXMin = xMin;

				if (xMax - epsilonX > fxlim.MeasuredXMax)
					fxlim.MeasuredXMax = xMax;
			}
		}

		private void SetLimits(bool forceYMin, double xMinForce, double xMaxForce)
		{
			lock(m_myLock)
			{
				SetLimits(forceYMin);

				// Forced limits are stored only when both are numbers and no point is counted;
				// otherwise the computed limits stand and nothing is remembered.
				if (!Double.IsNaN(xMinForce) && !Double.IsNaN(xMaxForce) && m_FXLimits.Count == 0)
				{
					// Only use and store the forced limits in the instance of zero data:
					//
					// It is important that we DON'T do this unless we previously had a zero
					// point count; otherwise, we have run into the scenario where someone does a 
					// setdata with (10.83, 14.99, xarray, yarray) and then setdata again with (xarray, yarray)
					// and the resulting call to setlimits (which only calls setlimits()) doesn't use the forced
					// limits (10.83, 14.99) naturally since we don't store those, but then the result is
					// that the stored limits are saying that we never had a forced limit, even though
					// we could be in the non-zero length case as this example.  The stike against this
					// is that this could be a weird scenario where someone had non-zero length X and Y
					// info but wants the forced limits on for some reason...has to be an unusual case.

					m_FXLimits.XMin = xMinForce;
					m_FXLimits.XMax = xMaxForce;
					m_forcedXMin = xMinForce;
					m_forcedXMax = xMaxForce;
				}
			}
		}
		
		#endregion

		#region Base Interface Methods and Properties
		

		protected void BaseSetMeasuredRange(IRange measuredRange)
		{
			lock(this.m_myLock)
			{
				this.m_FXLimits.MeasuredXMin = measuredRange.Start;
				this.m_FXLimits.MeasuredXMax = measuredRange.End;
			}
		}


		protected double BaseXUncertainty
		{
			get
			{ 
				return m_xUncertainty;
			}
			set
			{
				lock(this.m_myLock)
				{
					m_xUncertainty = value;
					MarkAsChanged();
				}
			}
		}

		protected UncertaintyType BaseUncertaintyType
		{
			get
			{ 
				return m_uncertaintyType;
			}
			set
			{
				lock(this.m_myLock)
				{
					m_uncertaintyType = value;
					MarkAsChanged();
				}
			}
		}

		// These two properties are named to avoid confusion
		//  between X & Y units

 
		protected DisplayPrecisionType BasePrecisionType
		{
			get{ return m_xUnitsAndPrecision.PrecisionType;}
			set
			{
				lock(this.m_myLock)
				{
					m_xUnitsAndPrecision.PrecisionType = value;
					this.MarkAsChanged();
				}
			}
		}

		protected long BasePrecisionDigits
		{
			get{ return m_xUnitsAndPrecision.PrecisionDigits;}
			set
			{
				lock(this.m_myLock)
				{
					m_xUnitsAndPrecision.PrecisionDigits = value;
					this.MarkAsChanged();
				}
			}
		}

		protected float BaseDefaultYValue
		{
			get{ return m_DefaultYValue ;}
			set
			{
				lock(this.m_myLock)
				{
					m_DefaultYValue = value;
					this.MarkAsChanged();
				}
			}
		}

		/// <summary>
		/// Sets the X and Y Arrays including the point count and range of measured data
		/// </summary>
		/// <param name="xarray">The array of x values equal in length to the yArray</param>
		/// <param name="yarray">The array of y values equal in length to the xArray</param>
		/// <param name="pointCount">The number of valid points in the arrays.  If set to a negative number the 
		/// value is ignored and the length is assumed to be the length of the Y array</param>
		/// <param name="measuredRange">The measured X-Range associated with this Y set.</param>
		protected void BaseSetData(double[] xarray, float[] yarray, int pointCount, IRange measuredRange)
		{
			BaseSetData(xarray, yarray, (float[])null, pointCount, measuredRange);
		}



		/// <summary>
		/// Sets the X and Y Arrays including the point count and range of measured data
		/// </summary>
		/// <param name="xarray">The array of x values equal in length to the yArray</param>
		/// <param name="yarray">The array of y values equal in length to the xArray</param>
		/// <param name="accumTimeArray">Time Counts</param>
		/// <param name="pointCount">The number of valid points in the arrays.  If set to a negative number the 
		/// value is ignored and the length is assumed to be the length of the Y array</param>
		/// <param name="measuredRange">The measured X-Range associated with this Y set.</param>
		protected void BaseSetData(double[] xarray, float[] yarray,  float[] accumTimeArray,
			int pointCount, IRange measuredRange)
		{
			lock(this.m_myLock)
			{
				if(xarray.Length != yarray.Length)
				{
					throw new ArgumentException(Resources.AcquisitionMetadata_Arrays_Must_Have_Equal_Lengths);
				}

				if(pointCount > xarray.Length)
				{
					throw new ArgumentException(Resources.AcquisitionMetadata_Point_Count_Exceeds_Array);
				}

				if(pointCount < 0)
					m_FXLimits.Count = xarray.Length;
				else
					m_FXLimits.Count = pointCount;

				m_FXLimits.Capacity = xarray.Length;

				m_FXLimits.MeasuredXMin = measuredRange.Start;
				m_FXLimits.MeasuredXMax = measuredRange.End;

				// New data clears any forced X range; it can be set again only through
				// BaseRefreshLimits with two X values while the store is empty.
				this.m_forcedXMax = double.NaN;
				this.m_forcedXMin = double.NaN;

				m_X = xarray; 
				m_Y = yarray;			
				if(accumTimeArray == null)
					m_accumTimes = new float[0];
				else
					m_accumTimes = accumTimeArray;

				this.MarkAsChanged();
			}
		}



		/// <summary>
		/// Sets an x value at a particular index in the X Y pair array.
		/// </summary>
		/// <param name="index"></param>
		/// <param name="x"></param>
		protected void BaseSetX(int index, double x)
		{
			lock(this.m_myLock)
			{
				// Only indexes below Count can be written, not the whole capacity.
				if ((index >= 0) && (m_FXLimits.Count - 1 >= index))
				{
					m_X[index] = x;

					this.MarkAsChanged();
					return;
				}
			
				throw new IndexOutOfRangeException(Resources.Invalid_Index);
			}
		}
		protected void BaseSetY(int index, double y)
		{
			lock(this.m_myLock)
			{
				if ((index >= 0) && (m_FXLimits.Count - 1 >= index))
				{
					// Y is stored as float, so precision beyond single precision is lost.
					m_Y[index] = Convert.ToSingle(y);

					this.MarkAsChanged();
					return;
				}
			
				throw new IndexOutOfRangeException(Resources.Invalid_Index_Data_Points);
			}
		}

		protected void BaseRefreshLimits()
		{
			lock(this.m_myLock)
			{
				SetLimits(m_forcedZeroYMin);
			}
		}

		protected void BaseRefreshLimits(double xMinForce, double xMaxForce)
		{
			lock(this.m_myLock)
			{
				SetLimits(m_forcedZeroYMin, xMinForce, xMaxForce);
			}
		}

		
		/// <summary>
		/// Returns the internal array itself, so a caller that changes it changes this store
		/// without marking it changed.
		/// </summary>
		protected double[] BaseGetXArray()
		{
			lock(this.m_myLock)
			{
				return m_X;
			}
		}

		protected float[] BaseGetYArray()
		{
			lock(this.m_myLock)
			{
				return m_Y;
			}
		}

		protected float[] BaseGetAccumTimeArray()
		{
			lock(this.m_myLock)
			{
				return m_accumTimes;
			}
		}


		protected BaseXYArrayStore BaseWriteableObject
		{
			get
			{
				return this;
			}
		}

		
		protected IFXData BaseFXData
		{
			get
			{
				return m_fxData;
			}

			set
			{
				m_fxData = value;
			}
		}


		protected IFXLimits BaseLimits
		{
			get
			{
				lock(this.m_myLock)
				{
					if (VHasChanged)
					{						
						SetLimits(m_forcedZeroYMin);
					}

					return m_FXLimits;
				}
			}
		}

		protected IDataUnits BaseDataUnits
		{
			get
			{
				IDataUnits aDataUnit = new DataUnits();
				aDataUnit.XUnit = m_xUnitsAndPrecision.DataUnit;
				aDataUnit.YUnit = m_yUnitsAndPrecision.DataUnit;
				aDataUnit.XValueType = m_xUnitsAndPrecision.DataValueType;
				aDataUnit.YValueType = m_yUnitsAndPrecision.DataValueType;
				return aDataUnit;
			}

			// Old unit spellings are mapped to their current names. The static warning counters
			// are only counted down; nothing shown reads them.
			set
			{
				m_xUnitsAndPrecision.DataUnit = value.XUnit;
				m_xUnitsAndPrecision.DataValueType = value.XValueType;
				m_yUnitsAndPrecision.DataUnit = value.YUnit;
				m_yUnitsAndPrecision.DataValueType = value.YValueType;

				if (value.YValueType == DataValueType.Absorbance &&
					value.YUnit == DataUnit.MilliAbsorbanceUnit )
				{
					
					UVY_Warnings--;
					m_yUnitsAndPrecision.DataUnit =  DataUnit.MilliAbsorbanceUnits;
					
				}
				else if (value.YValueType == DataValueType.AbsoluteIntensity &&
					value.YUnit == DataUnit.CPS)
				{
			
					MSY_Warnings--;
					m_yUnitsAndPrecision.DataUnit =  DataUnit.CountsPerSecond;
					
				}
				if (value.XValueType == DataValueType.RetentionTime && 
					value.XUnit == DataUnit.Minute )
				{
					MSX_Warnings--;
					m_xUnitsAndPrecision.DataValueType =  DataValueType.ElapsedTime;
				}
			}
		}

		protected IUnitsAndPrecision BaseXUnitsAndPrecision
		{
			get
			{
				// Clone, so that it doesn't point to the Store's copy
				return new UnitsAndPrecision(m_xUnitsAndPrecision);
			}
		}

		protected IUnitsAndPrecision BaseYUnitsAndPrecision
		{
			get
			{ 
				// Clone, so that it doesn't point to the Store's copy
				return new UnitsAndPrecision(m_yUnitsAndPrecision);
			}
		}

		private static bool DataAccessWarningGiven = false;
		private static int UVY_Warnings = 5;
		private static int MSY_Warnings = 5;
		private static int MSX_Warnings = 5;

		/// <summary>
		/// Swapped bounds are put in order. The lowest point at or above the lower X and the
		/// highest point at or below the upper X bound the search. Returns -1 when no point is
		/// counted.
		/// </summary>
		protected int BaseYMaxIndexOverX(double xMin, double xMax)
		{
			int minPoint;
			int maxPoint;
			if (xMin <= xMax)
			{
				minPoint = BaseIndexAtX(xMin, ClosestType.AboveX);
				maxPoint = BaseIndexAtX(xMax, ClosestType.BelowX);
			}
			else
			{
				minPoint = BaseIndexAtX(xMax, ClosestType.AboveX);
				maxPoint = BaseIndexAtX(xMin, ClosestType.BelowX);
			}

			if(minPoint >= 0 && maxPoint >= 0)
				return BaseYMaxIndex(minPoint, maxPoint);
			else
				return -1;
		}

		/// <summary>
		/// An empty Y array gives 0. The range 0..0 means the whole array, so a single-point
		/// request at index 0 scans every point. On a tie the lowest index wins.
		/// </summary>
		protected int BaseYMaxIndex(int minPoint, int maxPoint)
		{
			lock(m_myLock)
			{
				float[] yarr = m_Y; 
				if (yarr.Length == 0)
					return 0;

				if (minPoint > maxPoint)
				{
					int pnt = minPoint;
					minPoint = maxPoint;
					maxPoint = pnt;
				}

				if (minPoint == 0 && maxPoint == 0)
					maxPoint = yarr.Length - 1;

				int maxIndex = minPoint;
				double yMax = yarr[minPoint]; 

				if (minPoint < maxPoint)
				{
					for (int ptr = minPoint + 1; ptr <= maxPoint; ptr++)
					{
						if (yarr[ptr] > yMax)
						{
							yMax = yarr[ptr]; 
							maxIndex = ptr; 
						}
					}
				}

				return maxIndex;
			}
		}

		/// <summary>
		/// Same rules as BaseYMaxIndex: an empty array gives 0, the range 0..0 means the whole
		/// array, and on a tie the lowest index wins.
		/// </summary>
		protected int BaseYMinIndex(int minPoint, int maxPoint)
		{
			lock(m_myLock)
			{
				float[] yarr = m_Y; 
				if (yarr.Length == 0)
					return 0;

				if (minPoint > maxPoint)
				{
					int pnt = minPoint;
					minPoint = maxPoint;
					maxPoint = pnt;
				}

				if (minPoint == 0 && maxPoint == 0)
					maxPoint = yarr.Length - 1;

				int minIndex = minPoint;
				double yMin = yarr[minPoint]; 

				if (minPoint < maxPoint)
				{
					for (int ptr = minPoint + 1; ptr <= maxPoint; ptr++)
					{
						if (yarr[ptr] < yMin)
						{
							yMin = yarr[ptr]; 
							minIndex = ptr; 
						}
					}
				}

				return minIndex;
			}
		}

		// No range checking, or minimum/maximum hunting is implemented in this method so that
		//  missing points in a sparse store can be founds.  
		protected int BaseIndexAtX(double x, ClosestType closeType)
		{
			// Returns -1 only when Count is zero. An X below the first or above the last point
			// clamps to that end, whatever closeType is; the search runs over the full array, not
			// just Count. Example: for X = {1, 2, 4} and x = 3, Nearest gives 2 because the
			// distances tie, BelowX gives 1 and AboveX gives 2.
			int index = -1;

			if(m_FXLimits.Count != 0)
			{
				if (x < m_X[0])
					index = 0;

				if (m_X.Length == 1)
					index = 0;

				if (x > m_X[m_X.Length - 1])
					index = m_X.Length-1;

				if(index == -1)
					index = Array.BinarySearch(m_X, x);

				// A negative result from BinarySearch means no exact match, so a linear scan finds
				// the bracketing pair.
				if (index < 0)
				{
					for (int ptr = 0; ptr < m_X.Length - 1; ptr++)
					{
						if (x > m_X[ptr] && x < m_X[ptr + 1])
						{
							double belowDiff = x - m_X[ptr];
							double aboveDiff = m_X[ptr + 1] - x;
							if (closeType == ClosestType.Nearest)
							{		
								if (belowDiff < aboveDiff)
								{
									index = ptr;
									break;
								}
								else
								{
									index = ptr + 1;
									break;
								}
							}
							else if (closeType == ClosestType.BelowX)
							{
								index = ptr;
								break;
							}
							else if (closeType == ClosestType.AboveX)
							{
								index = ptr + 1;
								break;
							}
						}
					}
				}
			}
			return index;
		}

		
		protected double BaseGetX(int index)
		{
			return m_X[index];
		}

		protected double BaseGetY(int index)
		{
			return m_Y[index];
		}

		/// <summary>
		/// Returns -1 when there are no accumulation times. A single stored time applies to every
		/// index.
		/// </summary>
		protected double BaseGetAccumulationTime(int index)
		{
			if(m_accumTimes == null || m_accumTimes.Length == 0)
				return -1;
			else if(m_accumTimes.Length == 1)
				return m_accumTimes[0];
			else
				return m_accumTimes[index];
		}
		
		protected void BaseGetPoint(int index, out double x, out double y)
		{
			// new point is expressly meant for non-(x,y) aware source objects
			x = 0;
			y = 0;

			lock(this.m_myLock)
			{
				int count = m_FXLimits.Count;
				if ((count != 0) && (index >= 0) && (index <= (count - 1)))
				{
					y = m_Y[index];
					x = m_X[index];
				}
			}
		}
		
		public bool UseInterpolated
		{
			get
			{
				lock(m_myLock)
				{
					return m_useInterpolated;
				}
			}
			set
			{
				lock(m_myLock)
				{
					m_useInterpolated = value;
					this.MarkAsChanged();
				}
			}
		}
		
		protected RangeCollection BaseContiguousXRanges
		{
			get
			{ 
				return m_ContiguousXRanges;
			}
		}
		
		protected XSamplingType BaseXSamplingType
		{
			get{ return m_XSamplingType;}
			set
			{
				lock(this.m_myLock)
				{
					m_XSamplingType = value;
					this.MarkAsChanged();
				}
			}
		}

		public bool ForcedZeroYMin
		{
			get
			{
				return m_forcedZeroYMin;
			}
			set
			{
				lock(this.m_myLock)
				{
					m_forcedZeroYMin = value;
					this.MarkAsChanged();
				}
			}
		}

		protected int BaseCount
		{
			get
			{ 
				lock(this.m_myLock)
				{
					if (VHasChanged)
					{						
						SetLimits(m_forcedZeroYMin);
					}

					return m_FXLimits.Count;
				}
			}

			set
			{
				lock(this.m_myLock)
				{
					m_FXLimits.Count = value;
				}
			}
		}


		protected int BaseCapacity
		{
			get
			{ 
				lock(this.m_myLock)
				{
					if (VHasChanged)
					{						
						SetLimits(m_forcedZeroYMin);
					}

					return m_FXLimits.Capacity;
				}
			}

			set
			{
				lock(this.m_myLock)
				{
					m_FXLimits.Capacity = value;
				}
			}
		}

		protected double BaseXMax
		{
			get
			{ 
				lock(this.m_myLock)
				{
					if (VHasChanged)
					{						
						SetLimits(m_forcedZeroYMin);
					}
					return m_FXLimits.XMax;
				}
			}

			set
			{
				lock(this.m_myLock)
				{
					m_FXLimits.XMax = value;
				}
			}
		}

		protected double BaseXMin
		{
			get
			{ 
				lock(this.m_myLock)
				{
					if (VHasChanged)
					{						
						SetLimits(m_forcedZeroYMin);
					}

					return m_FXLimits.XMin;
				}
			}

			set
			{
				lock(this.m_myLock)
				{
					m_FXLimits.XMin = value;
				}
			}
		}

		protected double BaseYMax
		{
			get
			{ 
				lock(this.m_myLock)
				{
					if (VHasChanged)
					{						
						SetLimits(m_forcedZeroYMin);
					}

					return m_FXLimits.YMax;
				}
			}

			set
			{
				lock(this.m_myLock)
				{
					m_FXLimits.YMax = value;
				}
			}
		}

		protected double BaseYMin
		{
			get
			{ 
				lock(this.m_myLock)
				{
					if (VHasChanged)
					{						
						SetLimits(m_forcedZeroYMin);
					}
					return m_FXLimits.YMin;
				}
			}

			set
			{
				lock(this.m_myLock)
				{
					m_FXLimits.YMin = value;
				}
			}
		}

		protected double BaseXAtMaxY
		{
			get
			{ 
				lock(this.m_myLock)
				{
					if (VHasChanged)
					{						
						SetLimits(m_forcedZeroYMin);
					}

					return m_FXLimits.XAtMaxY;
				}
			}

			set 
			{ 
				lock(this.m_myLock)
				{
					m_FXLimits.XAtMaxY = value;
				}
			} 
		}

		protected double BaseMeasuredXMin
		{
			get
			{
				lock(this.m_myLock)
				{
					if (VHasChanged)
					{						
						SetLimits(m_forcedZeroYMin);
					}
					return m_FXLimits.MeasuredXMin;
				}
			}
			set
			{
				lock(this.m_myLock)
				{
					m_FXLimits.MeasuredXMin = value;
				}
			}
		}

		protected double BaseMeasuredXMax
		{
			get
			{
				lock(this.m_myLock)
				{
					if (VHasChanged)
					{						
						SetLimits(m_forcedZeroYMin);
					}

					return m_FXLimits.MeasuredXMax;
				}
			}
			set
			{
				lock(this.m_myLock)
				{
					m_FXLimits.MeasuredXMax = value;
				}
			}
		}
		#endregion

		#region Public Interface Methods and Properties
	
		public BaseXYArrayStore Clone()
		{
			return  VMakeClone() ;
		}

		object ICloneable.Clone() 
		{
			return  VMakeClone() ;
		}

		#endregion

		#region Protected Virtual Methods and Properties

		protected virtual BaseXYArrayStore VMakeClone()
		{
			lock(m_myLock)
			{
				BaseXYArrayStore result= new BaseXYArrayStore(this, false );
				return result;
			}
		}

		protected override void VMakeConsistent()
		{
			lock(m_myLock)
			{
				if (VHasChanged)
				{
					SetLimits(m_forcedZeroYMin);
					base.VMakeConsistent();
				}
			}
		}

		/// <summary>
		/// Limits must also be recomputed when only the FXLimits object was edited (e.g. its Count
		/// set directly), so its own change flag counts as a change of this store.
		/// </summary>
		protected override bool VHasChanged
		{
			get
			{
				// Must do this because BaseXYArrayStore.Count
				//  may call MakeConsistent().  HasChanged may be true at that point
				//  so we long for this state.
				return base.VHasChanged || m_FXLimits.HasChanged;
			}
		}
		#endregion

		#region Experimental Methods and Properties

		public IDataUnits DataUnits
		{
			set
			{
				BaseDataUnits = value;
			}
		}



		#endregion

		protected bool BaseConvertUnits(IPSetUnits units, IUnitsConverter converter)
		{
			if(units == null || converter == null)
				throw new System.ArgumentNullException();

			bool changed  = ConvertXUnits(units, converter);
			changed      |= ConvertYUnits(units, converter);
			changed      |= BaseConvertPrecision();

			return changed;
		}

		/// <summary>
		/// Converts only absolute intensity that has accumulation times, dividing by time to get
		/// counts per second and multiplying by time for any other unit. Example: 600 counts over 2
		/// s gives 300 CountsPerSec. A zero time gives an infinite value or NaN.
		/// </summary>
		private bool ConvertYUnits(IPSetUnits units, IUnitsConverter converter)
		{
			DataUnit currentUnit = m_yUnitsAndPrecision.DataUnit;
			DataValueType dataValueType = m_yUnitsAndPrecision.DataValueType;

			if(dataValueType == DataValueType.Unknown || currentUnit == DataUnit.Unknown)
				return false;

			DataUnit newBaseUnit = units.GetUnits(dataValueType);

			if(currentUnit == DataUnit.Unknown || currentUnit == newBaseUnit )
				return false;

			if(dataValueType != DataValueType.AbsoluteIntensity)
				return false;

			if(m_accumTimes== null || m_accumTimes.Length == 0)
				return false;

			bool timesExist = m_accumTimes.Length > 1;
			float firstTime = (float)m_accumTimes[0];
			float yMin = float.MaxValue;
			float yMax = Single.MinValue;
			
			if(newBaseUnit == DataUnit.CountsPerSec)
			{
				if(timesExist)
				{
					for(int index = 0; index < m_Y.Length; index++)
					{
						float ty = m_Y[index]/(float)m_accumTimes[index];
						if(ty > yMax)
							yMax = ty;
						if(ty < yMin)
							yMin = ty;
						m_Y[index] = ty;
				
					}
				}
				else
				{
					for(int index = 0; index < m_Y.Length; index++)
					{
						float ty = m_Y[index]/firstTime;
						if(ty > yMax)
							yMax = ty;
						if(ty < yMin)
							yMin = ty;
						m_Y[index] = ty;
				
					}
				}
			}
			else
			{
				if(timesExist)
				{
					for(int index = 0; index < m_Y.Length; index++)
					{
						float ty = m_Y[index]* (float)m_accumTimes[index];
						if(ty > yMax)
							yMax = ty;
						if(ty < yMin)
							yMin = ty;
						m_Y[index] = ty;
				
					}
				}
				else
				{
					for(int index = 0; index < m_Y.Length; index++)
					{
						float ty = m_Y[index] * firstTime;
						if(ty > yMax)
							yMax = ty;
						if(ty < yMin)
							yMin = ty;
						m_Y[index] = ty;
				
					}
				}
			}

			// If no Y value was converted, yMin is still float.MaxValue and the stored Y limits
			// are left as they were.
			if(yMin <float.MaxValue)
			{
				m_FXLimits.YMin = yMin;
				m_FXLimits.YMax = yMax;

			}

			m_yUnitsAndPrecision.DataUnit = newBaseUnit;

			return true;
		}

		/// <summary>
		/// Only absolute-time X is converted. The delay is handed to the converter before
		/// conversion and restored in finally, even when the method returns early or throws.
		/// </summary>
		private bool ConvertXUnits(IPSetUnits units, IUnitsConverter converter)
		{
			// This is to deal with the special 'X' value of DelayChange_
			// as defined in FXDataBase.  It will represent zero seconds to
			// *the unit converter*.  In other words, it will 'wait' for
			// the instance of the start of X - whatever it is in *that* function/class - as the start.
			//
			// This is not quite right, but its better than having some
			// huge linear function value from 1900!!!!!
			double originalDelayValue = FXDataBase.UnitConverterDelayChange(ref converter, m_delayTime);

			try
			{
				DataUnit currentUnit = m_xUnitsAndPrecision.DataUnit;
				DataValueType dataValueType = m_xUnitsAndPrecision.DataValueType;

				if (dataValueType == DataValueType.Unknown || currentUnit == DataUnit.Unknown)
					return false;

				DataUnit newBaseUnit = units.GetUnits(dataValueType);

				if (currentUnit == DataUnit.Unknown || currentUnit == newBaseUnit || 
					dataValueType != DataValueType.AbsoluteTime)
					return false;

				if (!m_useInterpolated)
				{
					// XAXUncertainty Computation
					if (m_xUncertainty != 0 && m_X.Length > 1)
					{
						double temp = (m_X[0] + m_X[m_X.Length - 1])/2;
						double tempMax = temp + m_xUncertainty;
						double tempMin = temp - m_xUncertainty;
						tempMax = converter.Interpolate(currentUnit, newBaseUnit, tempMax);
						tempMin = converter.Interpolate(currentUnit, newBaseUnit, tempMin);
						m_xUncertainty = (tempMax - tempMin)/ 2;
					}

					

					converter.Convert(currentUnit, newBaseUnit, m_X);

					for (int i = 0; i < m_ContiguousXRanges.Count; i++) 
					{
						if(!m_ContiguousXRanges.IsEmpty())
						{
							converter.Convert(currentUnit, newBaseUnit, m_ContiguousXRanges[i]);
							m_ContiguousXRanges[i].DataUnit = newBaseUnit;
						}
							
					}

					if (m_FXLimits != null)
					{
						m_FXLimits.MeasuredXMax = converter.Convert(currentUnit, newBaseUnit, m_FXLimits.MeasuredXMax);
						m_FXLimits.MeasuredXMin = converter.Convert(currentUnit, newBaseUnit, m_FXLimits.MeasuredXMin);
						m_FXLimits.XAtMaxY = converter.Convert(currentUnit, newBaseUnit, m_FXLimits.XAtMaxY);
					}

					// The forced range uses Convert even on the interpolated path.
					if (!Double.IsNaN(m_forcedXMax))
					{
						m_forcedXMin = converter.Convert(currentUnit, newBaseUnit, m_forcedXMin);
						m_forcedXMax = converter.Convert(currentUnit, newBaseUnit, m_forcedXMax);
					}
				} 
				else
				{
					// XAXUncertainty Computation
					if (m_xUncertainty != 0 && m_X.Length > 1)
					{
						double temp = (m_X[0] + m_X[m_X.Length - 1])/2;
						double tempMax = temp + m_xUncertainty;
						double tempMin = temp - m_xUncertainty;
						tempMax = converter.Interpolate(currentUnit, newBaseUnit, tempMax);
						tempMin = converter.Interpolate(currentUnit, newBaseUnit, tempMin);
						m_xUncertainty = (tempMax - tempMin)/ 2;
					}

					converter.Interpolate(currentUnit, newBaseUnit, m_X);

					for (int i = 0; i < m_ContiguousXRanges.Count; i++) 
					{
						if(!m_ContiguousXRanges.IsEmpty())
						{
							converter.Interpolate(currentUnit, newBaseUnit, m_ContiguousXRanges[i]);
							m_ContiguousXRanges[i].DataUnit = newBaseUnit;
						}
					
					}

					if (m_FXLimits != null)
					{
						m_FXLimits.MeasuredXMax = converter.Interpolate(currentUnit, newBaseUnit, m_FXLimits.MeasuredXMax);
						m_FXLimits.MeasuredXMin = converter.Interpolate(currentUnit, newBaseUnit, m_FXLimits.MeasuredXMin);
						m_FXLimits.XAtMaxY = converter.Interpolate(currentUnit, newBaseUnit, m_FXLimits.XAtMaxY);
					}

					if (!Double.IsNaN(m_forcedXMax))
					{
						m_forcedXMin = converter.Convert(currentUnit, newBaseUnit, m_forcedXMin);
						m_forcedXMax = converter.Convert(currentUnit, newBaseUnit, m_forcedXMax);
					}
				}

				m_xUnitsAndPrecision.DataUnit = newBaseUnit;

				return true;
			}
			finally
			{
				// It is important to restore the X value of DelayChange_ in FXDataBase
				// instances to the static variable (if applicable) so that the delay changes
				// behave like DelayChange_ before an SetUnits() is called on this XYArrayStore.
				FXDataBase.UnitConverterDelayRestore(converter,originalDelayValue);
			}
		}

		protected bool BaseConvertPrecision()
		{
			bool rv  = UpdateXPrecision();
			rv      |= UpdateYPrecision();

			return rv;
		}

		private bool UpdateXPrecision()
		{
			DataUnit currentUnit = m_xUnitsAndPrecision.DataUnit;
			DataValueType dataValueType = m_xUnitsAndPrecision.DataValueType;
			if(dataValueType == DataValueType.Unknown ||
				currentUnit == DataUnit.Unknown)
				return false;

			bool dirty = false;
			// Without an entry in the library, precision falls back to 1 prescribed digit.
			// Contiguous X ranges follow the X precision.
			IPrecisionInfo precis = PrecisionLibrary.GetPrecision(dataValueType, currentUnit);
			DisplayPrecisionType precType = DisplayPrecisionType.UsePrescribedPrecision;
			long prec = 1;
			if(precis != null)
			{
				precType = precis.PrecisionType;
				prec = precis.Digits;
			}

			if(precType != m_xUnitsAndPrecision.PrecisionType)
			{
				m_xUnitsAndPrecision.PrecisionType = precType;
				for(int ind = 0; ind < m_ContiguousXRanges.Count; ind++)
					m_ContiguousXRanges[ind].PrecisionType = precType;

				dirty = true;
			}

			if(prec != m_xUnitsAndPrecision.PrecisionDigits)
			{
				m_xUnitsAndPrecision.PrecisionDigits = prec;
				for(int ind = 0; ind < m_ContiguousXRanges.Count; ind++)
					m_ContiguousXRanges[ind].PrecisionDigits = prec;

				dirty = true;
			}

			return dirty;
		}

		private bool UpdateYPrecision()
		{
			DataUnit currentUnit = m_yUnitsAndPrecision.DataUnit;
			DataValueType dataValueType = m_yUnitsAndPrecision.DataValueType;
			if(dataValueType == DataValueType.Unknown ||
				currentUnit == DataUnit.Unknown)
				return false;

			bool dirty = false;
			IPrecisionInfo precis = PrecisionLibrary.GetPrecision(dataValueType, currentUnit);
			DisplayPrecisionType precType = DisplayPrecisionType.UsePrescribedPrecision;
			long prec = 1;
			if(precis != null)
			{
				precType = precis.PrecisionType;
				prec = precis.Digits;
			}

			if(precType != m_yUnitsAndPrecision.PrecisionType)
			{
				m_yUnitsAndPrecision.PrecisionType = precType;

				dirty = true;
			}

			if(prec != m_yUnitsAndPrecision.PrecisionDigits)
			{
				m_yUnitsAndPrecision.PrecisionDigits = prec;

				dirty = true;
			}

			return dirty;
		}

		/// <summary>
		/// Adjusts the X values, ranges, and limits taking into account the delay time
		/// This function is thread safe
		/// </summary>
		/// <param name="oldDelay">The value of the old delay time</param>
		/// <param name="newDelay">The value of the new delay time</param>
		protected void BaseAdjustDelayTime(double oldDelay, double newDelay)
		{
			// MaxValue and MinValue are rejected, but NaN delays pass this check.
			if(oldDelay == double.MaxValue ||oldDelay == double.MinValue ||
			   newDelay == double.MaxValue ||newDelay == double.MinValue)
			{
				throw new ArgumentException(Resources.AcquisitionMetadata_Invalid_Delay_Time);
			}
							
			// The lock is held for the whole adjustment, as the summary says this method is thread
			// safe. XMin and XMax are recomputed from the shifted X values the next time they are
			// read, after MarkAsChanged.
			lock(this.m_myLock)
			{
				DataUnit xUnits = m_xUnitsAndPrecision.DataUnit;
				DelayCalculator.Adjust(oldDelay, newDelay, xUnits, m_X);
				DelayCalculator.Adjust(oldDelay, newDelay, xUnits, m_ContiguousXRanges);

				m_FXLimits.MeasuredXMax = DelayCalculator.Adjust(oldDelay, newDelay, xUnits, m_FXLimits.MeasuredXMax);
				m_FXLimits.MeasuredXMin = DelayCalculator.Adjust(oldDelay, newDelay, xUnits, m_FXLimits.MeasuredXMin);

				if(!double.IsNaN(m_forcedXMax))
				{
					m_forcedXMax = DelayCalculator.Adjust(oldDelay, newDelay, xUnits, m_forcedXMax);
					m_forcedXMin = DelayCalculator.Adjust(oldDelay, newDelay, xUnits, m_forcedXMin);
				}

				m_delayTime = newDelay;

				MarkAsChanged();
			}
		}
	}
}
