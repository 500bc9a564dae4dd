/*
 * Exposes a BaseXYArrayStore through several data-store interfaces, with most explicit interface
 * members forwarding straight to a matching Base member. Calls that change the points, such as
 * setting data, converting units, adjusting delay time or setting an X or Y value, then refresh
 * the limits so the cached limits follow the arrays. Both Limits getters lock on the instance and
 * call VMakeConsistent before they read BaseLimits. Cloning goes through VMakeClone, which takes
 * the same instance lock. The measured range getter locks m_myLock instead.
 */
using System.Text;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    using System;

    [Serializable]
    public class FXArrayStore : BaseXYArrayStore, IFXArrayStore, IFXStore, IXYStore, IConsistency, ICloneable, IConvertibleValueContainer, IAdjustDelayTime
    {
        private readonly int m_version;

        public FXArrayStore()
            : base(true)
        {
        }

        /// <summary>
        /// Copy constructor used by VMakeClone; it passes false as the base's read-only-wrapper
        /// flag, so the result is not built as a wrapper.
        /// </summary>
        protected FXArrayStore(FXArrayStore source)
            : base(source, false)
        {
        }

        /// <summary>
        /// Lets a derived class choose whether the new store is built as a read-only wrapper over
        /// the source.
        /// </summary>
        protected FXArrayStore(FXArrayStore source, bool asReadOnlyWrapper)
            : base(source, asReadOnlyWrapper)
        {
        }

        public override string ToString()
        {
            // The 50 only sets the builder's starting capacity; a store of 120 points gives
            // "FXArrayStore of 120 points".
            StringBuilder sb = new StringBuilder("FXArrayStore of ", 50);
            sb.AppendFormat("{0} points", BaseCount);
            return sb.ToString();
        }

        /// <summary>
        /// Reads and writes BaseFXData, the object this store reports as its outer data object.
        /// </summary>
        public IFXData OuterObject
        {
            get
            {
                return BaseFXData;
            }

            set
            {
                BaseFXData = value;
            }
        }

        public IFXStore Clone()
        {
            // The as-cast cannot yield null here, because VMakeClone builds an FXArrayStore, which
            // implements IFXStore.
            return VMakeClone() as IFXStore;
        }

        protected override BaseXYArrayStore VMakeClone()
        {
            // Locking on this keeps the copy from running alongside the Limits getters, which lock
            // on the same instance.
            lock (this)
            {
                FXArrayStore newStore = new FXArrayStore(this);

                return newStore;
            }
        }

        #region Implementation of IFXStore

        double IFXStore.XUncertainty
        {
            get
            {
                return BaseXUncertainty;
            }
            set
            {
                BaseXUncertainty = value;
            }
        }

        UncertaintyType IFXStore.UncertaintyType
        {
            get
            {
                return BaseUncertaintyType;
            }
            set
            {
                BaseUncertaintyType = value;
            }
        }

        /// <summary>
        /// Takes a range of point indices, unlike IndexOfMaximumY, which takes a range of X values.
        /// </summary>
        int IFXStore.YMaxIndex(int minPoint, int maxPoint)
        {
            return BaseYMaxIndex(minPoint, maxPoint);
        }

        float IFXStore.DefaultYValue
        {
            get
            {
                return BaseDefaultYValue;
            }
            set
            {
                BaseDefaultYValue = value;
            }
        }

        int IFXStore.IndexAtX(double x, ClosestType closeType)
        {
            return BaseIndexAtX(x, closeType);
        }

        int IFXStore.YMinIndex(int minPoint, int maxPoint)
        {
            return BaseYMinIndex(minPoint, maxPoint);
        }

        IFXLimits IFXStore.Limits
        {
            get
            {
                // VMakeConsistent runs before BaseLimits is read, and the lock keeps the two steps
                // together.
                lock (this)
                {
                    VMakeConsistent();

                    return BaseLimits;
                }
            }
        }

        RangeCollection IFXStore.ContiguousXRanges
        {
            get
            {
                return BaseContiguousXRanges;
            }
        }
        #endregion

        #region Implementation of IXYStore

        IDataUnits IXYStore.DataUnits
        {
            get
            {
                return BaseDataUnits;
            }
            set
            {
                // Stores a clone, so later changes to the caller's object do not reach this store;
                // a null value throws when Clone is called.
                BaseDataUnits = value.Clone();
            }
        }

        IUnitsAndPrecision IXYStore.XUnitsAndPrecision
        {
            get
            {
                return BaseXUnitsAndPrecision;
            }
        }

        IUnitsAndPrecision IXYStore.YUnitsAndPrecision
        {
            get
            {
                return BaseYUnitsAndPrecision;
            }
        }

        DisplayPrecisionType IXYStore.PrecisionType
        {
            get
            {
                return BasePrecisionType;
            }
            set
            {
                BasePrecisionType = value;
            }
        }

        long IXYStore.PrecisionDigits
        {
            get
            {
                return BasePrecisionDigits;
            }
            set
            {
                BasePrecisionDigits = value;
            }
        }

        void IXYStore.GetPoint(int index, out double x, out double y)
        {
            BaseGetPoint(index, out x, out y);
        }

        /// <summary>
        /// Finds the point with the largest Y among points whose X lies between xMin and xMax.
        /// </summary>
        int IXYStore.IndexOfMaximumY(double xMin, double xMax)
        {
            return BaseYMaxIndexOverX(xMin, xMax);
        }

        IXYLimits IXYStore.Limits
        {
            get
            {
                lock (this)
                {
                    VMakeConsistent();

                    return BaseLimits;
                }
            }
        }

        IXYStore IXYStore.Clone()
        {
            return VMakeClone() as IXYStore;
        }

        double IXYStore.GetY(int index)
        {
            return BaseGetY(index);
        }

        XSamplingType IXYStore.XSamplingType
        {
            get
            {
                return BaseXSamplingType;
            }
            set
            {
                BaseXSamplingType = value;
            }
        }

        double IXYStore.GetX(int index)
        {
            return BaseGetX(index);
        }

        double IXYStore.GetAccumulationTime(int index)
        {
            return BaseGetAccumulationTime(index);
        }
        #endregion

        #region Interface IConvertibleValueContainer implementation

        bool IConvertibleValueContainer.ConvertUnits(IPSetUnits units, IUnitsConverter converter)
        {
            bool converted = BaseConvertUnits(units, converter);

            // Limits are refreshed only when the base reports that a conversion took place.
            if (converted)
            {
                ((IFXArrayStore)this).RefreshLimits();
            }

            return converted;
        }

        bool IConvertibleValueContainer.UpdatePrecision()
        {
            return BaseConvertPrecision();
        }
        #endregion

        #region Interface IAdjustDelayTime implementation

        void IAdjustDelayTime.AdjustDelayTime(double oldDelay, double newDelay)
        {
            // The limits are refreshed after the delay change so they match the adjusted data.
            BaseAdjustDelayTime(oldDelay, newDelay);
            ((IFXArrayStore)this).RefreshLimits();
        }
        #endregion

        #region Interface IFXArrayStore implementation

        void IFXArrayStore.SetData(double[] xarray, float[] yarray, int pointCount, IRange measuredRange)
        {
            // Passes null for the accumulation-time array; the limits are refreshed afterwards.
            BaseSetData(xarray, yarray, null, pointCount, measuredRange);
            ((IFXArrayStore)this).RefreshLimits();
        }

        void IFXArrayStore.SetData(double[] xarray, float[] yarray, float[] accumTimeArray, int pointCount, IRange measuredRange)
        {
            BaseSetData(xarray, yarray, accumTimeArray, pointCount, measuredRange);
            ((IFXArrayStore)this).RefreshLimits();
        }

        public void SetData(double[] xarray, float[] yarray, int pointCount, IRange measuredRange, bool forceMeasuredRange)
        {
            BaseSetData(xarray, yarray, null, pointCount, measuredRange);
            // With forceMeasuredRange set and no points stored, the limits come from the measured
            // range rather than from the data. For example, empty arrays with a measured range of
            // 1.0 to 5.0 lead to BaseRefreshLimits(1.0, 5.0). In every other case the limits come
            // from the stored points.
            if (BaseCount == 0 && forceMeasuredRange && measuredRange != null && !measuredRange.IsEmpty())
            {
                BaseRefreshLimits(measuredRange.Start, measuredRange.End);
            }
            else
            {
                ((IFXArrayStore)this).RefreshLimits();
            }
        }

        void IFXArrayStore.SetData(double xstart, double xstep, float[] yarray, IRange measuredRange)
        {
            // X values are generated from the start and step, one per Y value; xstart 2, xstep 0.5
            // and three Y values give X values of 2, 2.5 and 3.
            double[] xarray = new double[yarray.GetLength(0)];
            double x = xstart;
            for (int i = 0; i < yarray.GetLength(0); i++)
            {
                xarray[i] = x;
                x += xstep;
            }
            // The generated arrays go to the base with -1 as the point count, and the limits are
            // refreshed afterwards.
            BaseSetData(xarray, yarray, null, -1, measuredRange);
            ((IFXArrayStore)this).RefreshLimits();
        }

        IRange IFXArrayStore.MeasuredRange
        {
            get
            {
                // Guarded by m_myLock rather than by the instance lock, and each call returns a
                // new MinMaxRange.
                lock(m_myLock)
                {
                    MinMaxRange measuredRange = new MinMaxRange(BaseMeasuredXMin, BaseMeasuredXMax);

                    return measuredRange;
                }
            }
            set
            {
                BaseSetMeasuredRange(value);
            }
        }

        void IFXArrayStore.SetX(int index, double x)
        {
            // An X outside the measured range is ignored without error, and then no refresh
            // happens. The bounds are inclusive, so with a range of 0 to 10, x = 10 is stored but
            // 10.5 is not.
            if (x <= BaseMeasuredXMax && x >= BaseMeasuredXMin)
            {
                BaseSetX(index, x);
                ((IFXArrayStore)this).RefreshLimits();
            }
        }

        void IFXArrayStore.SetY(int index, double y)
        {
            // Unlike SetX, SetY checks no range and always refreshes the limits.
            BaseSetY(index, y);
            ((IFXArrayStore)this).RefreshLimits();
        }

        void IFXArrayStore.RefreshLimits()
        {
            // The other interface methods of this class call this one after they change data, so
            // all limit updates pass through BaseRefreshLimits.
            BaseRefreshLimits();
        }

        double[] IFXArrayStore.GetXArray()
        {
            return BaseGetXArray();
        }

        float[] IFXArrayStore.GetYArray()
        {
            return BaseGetYArray();
        }

        float[] IFXArrayStore.GetAccumulationTimeArray()
        {
            return BaseGetAccumTimeArray();
        }
        #endregion
    }
}
