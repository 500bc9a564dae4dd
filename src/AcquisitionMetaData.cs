/*
 * Holds paired arrays of retention times and base peak masses, and uses the retention-time array
 * as a lookup table to convert X-axis values between minutes, seconds and 1-based scan numbers.
 * Readers and converters first call MakeConsistent, and the consistency hook VMakeConsistent runs
 * CheckConsistency, which requires equal-length arrays with strictly increasing times. Setters
 * store or edit the arrays and call MarkAsChanged, and validation is left to the next consistency
 * pass. Convert snaps scan values to the nearest stored point, while Interpolate yields fractional
 * scan numbers and extrapolates linearly past the ends. A delay in minutes is added when
 * converting into scans and subtracted when converting out of them; the interface overloads pass
 * m_currentDelay to private overloads that take the delay explicitly.
 */
using System;
using System.Text;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// AcquisitionMetaData is a concrete class to hold base peak masses of chromatograms.
    /// </summary> 
    [Serializable]
    public class AcquisitionMetaData : ConsistencyBase, IAcqMetaData, IUnitsConverter,
        IAdjustDelayTime, IUnitsConverterDelayed
    {
        #region Member fields

        /// <summary>
        /// Retention times in minutes, as the conversions treat them; index i stands for scan
        /// number i + 1, and binary searches rely on the values rising strictly.
        /// </summary>
        double[] m_rt;  // contains all the retention time values
        /// <summary>
        /// Base peak mass for the retention time at the same index, so both arrays must keep the
        /// same length.
        /// </summary>
        double[] m_basePeakMass;
        /// <summary>
        /// Delay in minutes used by the interface conversion overloads; being NonSerialized, a
        /// deserialized instance holds the default 0 here.
        /// </summary>
        [NonSerialized] double m_currentDelay;
        /// <summary>
        /// Guards only the array replacement in SetData; the index setters and readers do not take
        /// it.
        /// </summary>
        private object m_myLock = new object();
        private int m_version = 3;  //Current version number of AcquisitionMetaData object
        #endregion

        #region Constructors
        /// <summary>
        /// Starts with empty arrays, so Count is 0 and CheckConsistency accepts the state.
        /// </summary>
        public AcquisitionMetaData()
        {
            m_rt = new double[0];
            m_basePeakMass = new double[0];
            m_currentDelay = 0;
        }

        /// <summary>
        /// Clones both arrays, so SetRT or SetBPM on the copy leaves the source untouched; a null
        /// source array becomes an empty one, and the delay is copied as is.
        /// </summary>
        public AcquisitionMetaData(AcquisitionMetaData source)
        {
            if (source == null) 
            {
                throw new ArgumentNullException("The source for copy constructor is null.");
            }

            if (source.m_rt != null)
            {
                m_rt = (double[])source.m_rt.Clone();
            }
            else
            {
                m_rt = new double[0];
            }

            if (source.m_basePeakMass != null)
            {
                m_basePeakMass = (double[])source.m_basePeakMass.Clone();
            }
            else
            {
                m_basePeakMass = new double[0];
            }

            m_currentDelay = source.m_currentDelay;
            // Flags the copy as changed so its data is validated again on first use.
            MarkAsChanged();
        }

        /// <summary>
        /// Validation runs before the base hook, so an InvalidXYDataException from CheckConsistency
        /// leaves the base step unrun.
        /// </summary>
        protected override void VMakeConsistent()
        {
            CheckConsistency();
            base.VMakeConsistent();
        }
        #endregion

        #region Implementation of IAcqMetaData
        /// <summary>
        /// Number of points in the AMD.
        /// </summary>
        int IAcqMetaData.Count
        {
            get
            {
                // A null time array reports 0 points without validating; otherwise validation runs
                // first, so bad data throws instead of returning a length.
                if (m_rt == null)
                {
                    return 0;
                }


                ((IConsistency)this).MakeConsistent();

                return m_rt.Length;
            }
        }

        /// <inheritDoc/>
        double IAcqMetaData.FindBPM(DataUnit rtUnit, double rtValue)
        {
            ((IConsistency)this).MakeConsistent();
            // Minutes are searched directly, seconds are divided by 60 first, and scan values are
            // rounded and clamped to 1..Count. With no points, the lookup ends in an out-of-range
            // array access, which throws.
            int index = -1;

            if (rtUnit == DataUnit.Min)
            {
                index = GetClosestIndexAtRT(rtValue);
            }
            else if (rtUnit == DataUnit.Sec)
            {
                // For example, 90 seconds becomes 1.5 minutes, and the nearest stored time to 1.5
                // selects the mass.
                double rtInMin = SecToMin(rtValue);
                index = GetClosestIndexAtRT(rtInMin);
            }
            else if (rtUnit == DataUnit.Scans)
            {
                // Math.Round rounds halves to even, so 2.5 selects scan 2 and 3.5 selects scan 4;
                // GetIndexFromScanNumber then clamps and shifts to a 0-based index.
                int rtValueInt = (int)Math.Round(rtValue, 0);
                index = GetIndexFromScanNumber(rtValueInt);
            }
            else
            {
                throw new ArgumentException(Resources.AcquisitionMetadata_Invalid_Data_Unit);
            }
            return m_basePeakMass[index];
        }

        /// <inheritDoc/>
        double IAcqMetaData.GetBPM(int index)
        {
            ((IConsistency)this).MakeConsistent();
            // Checks bounds against the mass array; after validation, both arrays have the same
            // length.
            if (index < 0 || index >= m_basePeakMass.Length)
            {
                throw new System.ArgumentException(Resources.AcquisitionMetadata_Invalid_Index);
            }
            ((IConsistency)this).MakeConsistent();
            return m_basePeakMass[index];
        }

        /// <inheritDoc/> 
        int IAcqMetaData.GetClosestIndexAtRT(double rt)
        {
            ((IConsistency)this).MakeConsistent();
            return GetClosestIndexAtRT(rt);
        }

        /// <inheritDoc/> 
        double IAcqMetaData.GetRT(int index)
        {
            ((IConsistency)this).MakeConsistent();
            // The index is checked against the mass array length, which equals the time array
            // length once CheckConsistency has passed.
            if (index < 0 || index >= m_basePeakMass.Length)
            {
                throw new System.ArgumentException(Resources.AcquisitionMetadata_Invalid_Index);
            }
            ((IConsistency)this).MakeConsistent();
            return m_rt[index];
        }

        /// <inheritdoc/>
        void IAcqMetaData.SetBPM(int index, double bpMass)
        {
            // Edits the stored array in place without validating; the change is only checked at
            // the next consistency pass.
            if (m_basePeakMass == null || index < 0 || index >= m_basePeakMass.Length)
            {
                throw new System.ArgumentException(Resources.AcquisitionMetadata_Invalid_Index);
            }
            // SetData keeps the caller's arrays by reference, so this write is also visible in the
            // array that was passed in.
            m_basePeakMass[index] = bpMass;
            MarkAsChanged();
        }

        /// <inheritdoc/>
        void IAcqMetaData.SetData(double[] rt, double[] bpm, int pointCount)
        {
            // Swaps in both arrays under the lock; ordering and uniqueness of the times are not
            // checked here but on the next MakeConsistent.
            lock (this.m_myLock)
            {
                // Note: The check for nulls is allowed (acceptable).
                if (rt != null || bpm != null)
                {
                    if (rt.Length != bpm.Length)
                    {
                        throw new System.ArgumentException(Resources.AcquisitionMetadata_Arrays_Must_Have_Equal_Lengths);
                    }
                    // pointCount is only checked against the array length; the stored arrays keep
                    // their full length.
                    if (pointCount > rt.Length)
                    {
                        throw new System.ArgumentException(Resources.AcquisitionMetadata_Point_Count_Exceeds_Array);
                    }
                }
                // The arrays are stored by reference, not copied.
                m_rt = rt;
                m_basePeakMass = bpm;
                MarkAsChanged();
            }
        }

        /// <inheritdoc/>
        void IAcqMetaData.SetRT(int index, double rt)
        {
            if (m_rt == null || index < 0 || index >= m_rt.Length)
            {
                throw new System.ArgumentException(Resources.AcquisitionMetadata_Invalid_Index);
            }
            m_rt[index] = rt;
            MarkAsChanged();
        }
        #endregion

        #region IUnitsConverter Members
        /// <summary>
        /// Implements the IUnitsConverter.Convert method.  Converts the RangeCollection
        /// between the X-axis unit types (scan, seconds and minutes)
        /// </summary>
        /// <param name="currentUnit">The current unit of the Y values being passed in.</param>
        /// <param name="newUnit">The desired unit for this object.</param>
        /// <param name="theCollection">The RangeCollection to convert.</param>
        void IUnitsConverter.Convert(DataUnit currentUnit, DataUnit newUnit, RangeCollection theCollection)
        {
            // A null collection throws; disallowed unit pairs, including same-unit pairs, and
            // empty collections return with the collection untouched.
            try
            {
                // Otherwise the collection's ConvertUnits receives this object as the converter.
                if (theCollection == null)
                {
                    throw new ArgumentNullException("Invalid input param.");
                }
                if (!ConversionIsAllowed(currentUnit, newUnit))
                {
                    return;
                }
                if (theCollection.IsEmpty())
                {
                    return;
                }

                // Converted between the units given, whatever kind of value the collection holds.
                theCollection.ConvertUnits(currentUnit, newUnit, this);
            }
            catch
            {
                throw;
            }
        }

        /// <inheritdoc/>
        void IUnitsConverter.Convert(DataUnit currentUnit, DataUnit newUnit, IRange theRange)
        {
            try
            {
                // Uses the current delay; the private overload takes the delay as a parameter.
                Convert(currentUnit, newUnit, m_currentDelay, theRange);
            }
            catch
            {
                throw;
            }
        }

        /// <inheritdoc/>
        void IUnitsConverter.Convert(DataUnit currentUnit, DataUnit newUnit, double[] doubleArray)
        {
            try
            {
                Convert(currentUnit, newUnit, m_currentDelay, doubleArray);
            }
            catch
            {
                throw;
            }

        }

        /// <inheritdoc/>
        double IUnitsConverter.Convert(DataUnit currentUnit, DataUnit newUnit, double value)
        {
            try
            {
                return Convert(currentUnit, newUnit, m_currentDelay, value);
            }
            catch
            {
                throw;
            }
        }

        /// <inheritdoc/>
        double IUnitsConverter.Interpolate(DataUnit currentUnit, DataUnit newUnit, double value)
        {
            try
            {
                return Interpolate(currentUnit, newUnit, m_currentDelay, value);
            }
            catch
            {
                throw;
            }
        }

        /// <inheritdoc/>
        void IUnitsConverter.Interpolate(DataUnit currentUnit, DataUnit newUnit, double[] values)
        {
            try
            {
                Interpolate(currentUnit, newUnit, m_currentDelay, values);
            }
            catch
            {
                throw;
            }
        }

        /// <inheritdoc/>
        void IUnitsConverter.Interpolate(DataUnit currentUnit, DataUnit newUnit, IRange theRange)
        {
            try
            {
                Interpolate(currentUnit, newUnit, m_currentDelay, theRange);
            }
            catch
            {
                throw;
            }
        }

        /// <inheritdoc />
        double IUnitsConverterDelayed.CurrentDelayTime
        {
            // Delay in minutes: ConvertDouble and InterpolateDouble add it when converting into
            // scans and subtract it when converting out of them. For example, with delay 0.5 and
            // m_rt[1] = 2.0, scan 2 converts to 1.5 minutes.
            get { return m_currentDelay; }
            set { m_currentDelay = value; }
        }

        #region Unused methods of IUnitsConverter
        /// <summary>
        /// The integer and long overloads throw NotImplementedException, so callers must pass
        /// doubles, double arrays or ranges.
        /// </summary>
        void IUnitsConverter.Convert(DataUnit currentUnit, DataUnit newUnit, long[] values)
        {
            throw new NotImplementedException(Resources.AcquisitionMetada_Method_Not_Impl);
        }

        long IUnitsConverter.Convert(DataUnit currentUnit, DataUnit newUnit, long value)
        {
            throw new NotImplementedException(Resources.AcquisitionMetada_Method_Not_Impl);
        }

        void IUnitsConverter.Convert(DataUnit currentUnit, DataUnit newUnit, int[] values)
        {
            throw new NotImplementedException(Resources.AcquisitionMetada_Method_Not_Impl);
        }

        int IUnitsConverter.Convert(DataUnit currentUnit, DataUnit newUnit, int value)
        {
            throw new NotImplementedException(Resources.AcquisitionMetada_Method_Not_Impl);
        }
        #endregion

        private void Convert(DataUnit currentUnit, DataUnit newUnit, double delay, RangeCollection theCollection)
        {
            // Temporarily puts the given delay in the field, because the interface overload reads
            // m_currentDelay; the finally block restores it even when conversion throws.
            double currentValue = m_currentDelay;
            m_currentDelay = delay;
            try
            {
                ((IUnitsConverter)this).Convert(currentUnit, newUnit, theCollection);
            }
            finally
            {
                m_currentDelay = currentValue;
            }
        }

        /// <summary>
        /// Implements the IUnitsConverter.Convert method.  Also see the PSetUnits.ConvertRange method.  
        /// Converts the range between the X-axis unit types (scan, seconds and minutes)
        /// </summary>
        /// <param name="currentUnit">The current unit of the Y values being passed in.</param>
        /// <param name="newUnit">The desired unit for this object.</param>
        /// <param name="theRange">The IRange to convert.</param>
        void Convert(DataUnit currentUnit, DataUnit newUnit, double delay, IRange theRange)
        {

            // Each known range shape converts its position fields through ConvertDouble; the type
            // is tested by interface and then cast to the matching concrete class before values
            // are touched.
            if (theRange == null)
            {
                throw new ArgumentNullException("Invalid input param.");
            }
            if (!ConversionIsAllowed(currentUnit, newUnit))
            {
                return;
            }
            // Disallowed or empty input returns before DataUnit is updated, so the range keeps its
            // old unit.
            if (theRange.IsEmpty())
            {
                return;
            }

            if (theRange is IMinMaxRange)
            {
                MinMaxRange minMaxRange = theRange as MinMaxRange;
                if (minMaxRange != null && !minMaxRange.IsEmpty())
                {
                    minMaxRange.Min = ConvertDouble(currentUnit, newUnit, delay, minMaxRange.Min);
                    minMaxRange.Max = ConvertDouble(currentUnit, newUnit, delay, minMaxRange.Max);
                }
            }
            else if (theRange is IAsymmetricRange)
            {
                AsymmetricRange asymRange = theRange as AsymmetricRange;
                if (asymRange != null && !asymRange.IsEmpty())
                {
                    asymRange.Center = ConvertDouble(currentUnit, newUnit, delay, asymRange.Center);
                    asymRange.LowSpan = ConvertDouble(currentUnit, newUnit, delay, asymRange.LowSpan);
                    asymRange.HighSpan = ConvertDouble(currentUnit, newUnit, delay, asymRange.HighSpan);
                }
            }
            else if (theRange is ICenterWidthRange)
            {
                CenterWidthRange cwRange = theRange as CenterWidthRange;
                if (cwRange != null && !cwRange.IsEmpty())
                {
                    // A zero width would map to zero anyway, so only a nonzero width goes through
                    // the endpoint conversion.
                    if (cwRange.Width != 0)
                    {
                        // Width conversion is special.  We assume that  the width
                        // is symmetric, about the center - and should remain so 
                        // even after the different transformation.
                        double valMax = cwRange.Center + cwRange.Width;
                        double valMin = cwRange.Center - cwRange.Width;
                        // Both endpoints are converted and half their distance becomes the new
                        // width. For example, centre 2 min and width 0.5 min to seconds gives ends
                        // 90 and 150, width 30, and centre 120.
                        valMin = ConvertDouble(currentUnit, newUnit, delay, valMin);
                        valMax = ConvertDouble(currentUnit, newUnit, delay, valMax);

                        cwRange.Width = (valMax - valMin) / 2;
                    }
                    cwRange.Center = ConvertDouble(currentUnit, newUnit, delay, cwRange.Center);
                }
            }
            else if (theRange is ICenterWidthPctRange)
            {
                CenterWidthPctRange cwpRange = theRange as CenterWidthPctRange;
                if (cwpRange != null && !cwpRange.IsEmpty())
                {
                    // Only Center is converted; the width of this range shape is left unchanged.
                    cwpRange.Center = ConvertDouble(currentUnit, newUnit, delay, cwpRange.Center);
                }
            }
            else if (theRange is ICenterWidthPpmRange)
            {
                CenterWidthPpmRange cwppmRange = theRange as CenterWidthPpmRange;
                if (cwppmRange != null && !cwppmRange.IsEmpty())
                {
                    // Only Center is converted; the width of this range shape is left unchanged.
                    cwppmRange.Center = ConvertDouble(currentUnit, newUnit, delay, cwppmRange.Center);
                }
            }
            else
            {
                // An unhandled range type throws before the unit is changed.
                throw new NotSupportedException(Resources.AcquisitionMetadata_Unit_Conversion_Not_Supported);
            }
            // Set after the values are converted, so a range reports its new unit only when it
            // reaches this point.
            theRange.DataUnit = newUnit;
        }

        void Convert(DataUnit currentUnit, DataUnit newUnit, double delay, double[] doubleArray)
        {
            // Converts the array in place; a disallowed pair leaves every element as it was.
            if (!ConversionIsAllowed(currentUnit, newUnit))
            {
                return;
            }
            for (int i = 0; i < doubleArray.Length; i++)
            {
                doubleArray[i] = ConvertDouble(currentUnit, newUnit, delay, doubleArray[i]);
            }
        }

        double Convert(DataUnit currentUnit, DataUnit newUnit, double delay, double value)
        {
            // Same-unit and other disallowed pairs return the input value unchanged.
            if (!ConversionIsAllowed(currentUnit, newUnit))
            {
                return value;
            }
            return ConvertDouble(currentUnit, newUnit, delay, value);
        }

        void Interpolate(DataUnit currentUnit, DataUnit newUnit, double delay, IRange theRange)
        {
            // Mirrors the Convert overload but with fractional scan values. Each handled shape
            // sets DataUnit and returns straight after updating its values.
            if (theRange == null)
            {
                throw new ArgumentNullException("Invalid input param.");
            }
            if (!ConversionIsAllowed(currentUnit, newUnit))
            {
                return;
            }
            // Unlike Convert, an empty range gets the new unit here and still goes through the
            // type tests, whose IsEmpty checks skip its values; an empty range of an unhandled
            // type still throws below.
            if (theRange.IsEmpty())
            {
                theRange.DataUnit = newUnit;
            }

            if (theRange is IMinMaxRange)
            {
                MinMaxRange minMaxRange = theRange as MinMaxRange;
                if (minMaxRange != null && !minMaxRange.IsEmpty())
                {
                    minMaxRange.Min = InterpolateDouble(currentUnit, newUnit, delay, minMaxRange.Min);
                    minMaxRange.Max = InterpolateDouble(currentUnit, newUnit, delay, minMaxRange.Max);
                    theRange.DataUnit = newUnit;
                    return;
                }
            }
            else if (theRange is IAsymmetricRange)
            {
                AsymmetricRange asymRange = theRange as AsymmetricRange;
                if (asymRange != null && !asymRange.IsEmpty())
                {
                    asymRange.Center = InterpolateDouble(currentUnit, newUnit, delay, asymRange.Center);
                    asymRange.LowSpan = InterpolateDouble(currentUnit, newUnit, delay, asymRange.LowSpan);
                    asymRange.HighSpan = InterpolateDouble(currentUnit, newUnit, delay, asymRange.HighSpan);
                    theRange.DataUnit = newUnit;
                    return;
                }
            }
            else if (theRange is ICenterWidthRange)
            {
                CenterWidthRange cenWidRange = theRange as CenterWidthRange;
                if (cenWidRange != null && !cenWidRange.IsEmpty())
                {
                    if (cenWidRange.Width != 0)
                    {
                        // Width conversion is special.  We assume that  the width
                        // is symmetric, about the center - and this should remain so 
                        // even after the different transformation.
                        double valMax = cenWidRange.Center + cenWidRange.Width;
                        double valMin = cenWidRange.Center - cenWidRange.Width;
                        // For example, with m_rt [0,1,2,3], centre 1.5 and width 0.5 minutes to
                        // scans, the ends 2.0 and 1.0 give scans 3 and 2, so width 0.5, and centre
                        // 1.5 gives scan 2.5.
                        valMax = InterpolateDouble(currentUnit, newUnit, delay, valMax);
                        valMin = InterpolateDouble(currentUnit, newUnit, delay, valMin);
                        cenWidRange.Width = (valMax - valMin) / 2;
                    }

                    cenWidRange.Center = InterpolateDouble(currentUnit, newUnit, delay, cenWidRange.Center);
                    theRange.DataUnit = newUnit;
                    return;
                }
            }
            else if (theRange is ICenterWidthPctRange)
            {
                CenterWidthPctRange cenWidPctRange = theRange as CenterWidthPctRange;
                if (cenWidPctRange != null && !cenWidPctRange.IsEmpty())
                {
                    cenWidPctRange.Center = InterpolateDouble(currentUnit, newUnit, delay, cenWidPctRange.Center);
                    theRange.DataUnit = newUnit;
                    return;
                }
            }
            else if (theRange is ICenterWidthPpmRange)
            {
                CenterWidthPpmRange cenWidPpmRange = theRange as CenterWidthPpmRange;
                if (cenWidPpmRange != null && !cenWidPpmRange.IsEmpty())
                {
                    cenWidPpmRange.Center = InterpolateDouble(currentUnit, newUnit, delay, cenWidPpmRange.Center);
                    theRange.DataUnit = newUnit;
                    return;
                }
            }
            else
            {
                throw new NotSupportedException(Resources.AcquisitionMetadata_Unit_Conversion_Not_Supported);
            }
        }

        void Interpolate(DataUnit currentUnit, DataUnit newUnit, double delay, double[] values)
        {
            // Interpolates the array in place; a disallowed pair leaves every element as it was.
            if (!ConversionIsAllowed(currentUnit, newUnit))
            {
                return;
            }
            for (int i = 0; i < values.Length; i++)
            {
                values[i] = InterpolateDouble(currentUnit, newUnit, delay, values[i]);
            }
        }

        double Interpolate(DataUnit currentUnit, DataUnit newUnit, double delay, double value)
        {
            // Disallowed pairs return the input unchanged, as in the matching Convert overload.
            if (!ConversionIsAllowed(currentUnit, newUnit))
            {
                return value;
            }
            return InterpolateDouble(currentUnit, newUnit, delay, value);
        }

        /// <summary>
        /// Validates the data first, so every conversion path fails early on bad arrays.
        /// </summary>
        bool ConversionIsAllowed(DataUnit oldUnit, DataUnit newUnit)
        {
            ((IConsistency)this).MakeConsistent();
            // Nanoseconds on either side throw instead of returning false.
            if (newUnit == DataUnit.Nanoseconds || oldUnit == DataUnit.Nanoseconds)
            {
                throw new NotImplementedException(Resources.AcquisitionMetadata_No_Conv_Nanoseconds);
            }
            // True only for two different units among Min, Sec and Scans; Min to Min returns
            // false, so callers hand back the input unchanged.
            return (AreConvertibleUnits(oldUnit, newUnit)) ? true : false;
        }

        void CheckConsistency()
        {
            // Two null arrays are accepted as a consistent empty state.
            if ((m_rt == null) && (m_basePeakMass == null))
            {
                return;
            }

            // A single null array, or arrays of different lengths, throws.
            if ((m_rt == null) || (m_basePeakMass == null) || (m_rt.Length != m_basePeakMass.Length))
            {
                throw new InvalidXYDataException("RT and BPM arrays must be the same length");
            }

            if (m_rt.Length == 0)
            {
                return;
            }

            // Each time must be strictly greater than the one before it. For example, [1.0, 1.0]
            // fails as not unique and [2.0, 1.0] fails as not increasing.
            double lastVal = m_rt[0];

            double currentVal = 0;
            // start looking for monotonicity at 2nd element
            for (int i = 1; i < m_rt.Length; i++)
            {
                currentVal = m_rt[i];
                if (currentVal == lastVal)
                {
                    throw new InvalidXYDataException("Retention time values must be unique.");
                }

                if (currentVal < lastVal)
                {
                    throw new InvalidXYDataException("Retention time values must be monotonically increasing.");
                }
                lastVal = currentVal;
            }
        }

        bool AreConvertibleUnits(DataUnit unit1, DataUnit unit2)
        {
            // The table is symmetric: each of Min, Sec and Scans pairs with the other two, and
            // every other unit pairs with nothing.
            switch (unit1)
            {
                case DataUnit.Min:
                    if (unit2 == DataUnit.Sec || unit2 == DataUnit.Scans)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                case DataUnit.Sec:
                    if (unit2 == DataUnit.Min || unit2 == DataUnit.Scans)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                case DataUnit.Scans:
                    if (unit2 == DataUnit.Min || unit2 == DataUnit.Sec)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                case DataUnit.Counts:
                    return false;
                case DataUnit.Unspecified:
                    return false;
                case DataUnit.Nanoseconds:
                    {
                        return false;
                    }
                case DataUnit.Joule:
                    {
                        return false;
                    }
                case DataUnit.Volt:
                    {
                        return false;
                    }

                default:
                    return false;
            }
        }

        int GetClosestIndexAtRT(double rt)
        {
            // A NaN time maps to index 0; with null or empty times, the result is -1.
            if (Double.IsNaN(rt))
            {
                return 0;
            }

            int index = -1;
            if ((m_rt != null) && (m_rt.Length != 0))
            {
                // Times before the first point or after the last are clamped to the first or last
                // index without searching.
                if (rt < m_rt[0])
                {
                    index = 0;
                }
                else if (rt > m_rt[m_rt.Length - 1])
                {
                    index = m_rt.Length - 1;
                }

                if (index == -1)
                {
                    // An exact match returns its own index; a miss returns the complement of the
                    // next higher index.
                    index = Array.BinarySearch(m_rt, rt);
                }

                if (index < 0)
                {
                    // BinarySearch returns the bitwise complement of _count
                    // value if the supplied element is greater than all
                    // elements in the array.  No need to check that case because
                    // index = -1 in that case.
                    //
                    // BinarySearch returns the bitwise complement of the index
                    // of the next element larger than the supplied element if
                    // no equal element exists.  The next element larger than
                    // the supplied element could be the smallest element in
                    // the array.
                    int nextHigherIndex = ~index;
                    // Because out-of-range times were clamped above, nextHigherIndex lies between
                    // 1 and Length - 1, so both neighbours exist.
                    double distanceBelow = Math.Abs(rt - m_rt[nextHigherIndex - 1]);
                    double distanceAbove = Math.Abs(rt - m_rt[nextHigherIndex]);

                    // A tie goes to the lower point. For example, with m_rt [1,2,3], rt 2.5 gives
                    // index 1 and rt 2.6 gives index 2.
                    if (distanceBelow <= distanceAbove)
                    {
                        index = nextHigherIndex - 1;
                    }
                    else
                    {
                        index = nextHigherIndex;
                    }
                }
            }
            return index;
        }

        double MinToSec(double value)
        {
            double newValue = value;
            // MaxValue and MinValue pass through unscaled, because MaxValue * 60 would overflow to
            // infinity.
            if ((value != double.MaxValue) && (value != double.MinValue))
            {
                newValue = value * 60;
            }
            return newValue;
        }
        double SecToMin(double value)
        {
            double newValue = value;
            // The same extremes pass through, matching MinToSec so a round trip returns them
            // unchanged.
            if ((value != double.MaxValue) && (value != double.MinValue))
            {
                newValue = value / 60;
            }
            return newValue;
        }


        double InterpolateFromMinToScan(double rt)
        {
            // NaN stays NaN instead of reaching the search or extrapolation.
            if (Double.IsNaN(rt))
            {
                return double.NaN;
            }

            if ((m_rt == null) || (m_rt.Length == 0) || rt < m_rt[0] || rt > m_rt[m_rt.Length - 1])
            {
                double slope;
                double intercept;
                // The flag picks which end's line to use; with no points,
                // GetExtrapolationSlopeIntercept ignores it and gives scan = 1 + 60 * rt, so 0.5
                // min gives 31.
                GetExtrapolationSlopeIntercept((((m_rt == null) || (m_rt.Length == 0)) ? !(rt >= 0) : rt < m_rt[0]), out slope, out intercept);
                return intercept + slope * rt;
            }
            else
            {
                int index = Array.BinarySearch(m_rt, rt);
                double scaleValue = 0.0;

                if (index >= 0)
                {
                    // An exact hit on stored time i is scan i + 1.
                    return index + 1;
                }

                int nextHigherIndex = ~index;
                int nextLowerIndex = nextHigherIndex - 1;
                // Linear position between the two neighbours. For example, with m_rt [1,2,4], rt 3
                // gives 1 + (3 - 2) / (4 - 2) = 1.5, returned as scan 2.5.
                scaleValue = ((double)(nextLowerIndex) + (
                    ((rt - m_rt[nextLowerIndex]) / (m_rt[nextHigherIndex] - m_rt[nextLowerIndex]))
                    ) * 1);

                return scaleValue + 1;  // Scan numbers have 1-based indices
            }
        }

        void GetExtrapolationSlopeIntercept(bool before, out double slope, out double intercept)
        {
            // The line has the form scan = intercept + slope * minutes. With no points, it is 60
            // scans per minute with minute 0 as scan 1.
            if ((m_rt == null) || (m_rt.Length == 0))
            {
                slope = 60;
                intercept = 1;
            }
            else if (m_rt.Length == 1)
            {
                // One point: 60 scans per minute through (m_rt[0], scan 1).
                slope = 60;
                intercept = 1 - slope * m_rt[0];
            }
            else if (before)
            {
                // Before the data: the line through (m_rt[0], 1) and (m_rt[1], 2).
                slope = (1 / (m_rt[1] - m_rt[0]));
                intercept = 1 - slope * m_rt[0];
            }
            else
            {
                int c = m_rt.Length;
                double r0 = m_rt[(c - 2)];
                double r1 = m_rt[(c - 1)];

                // After the data: the line through the last two points, (r0, c - 1) and (r1, c).
                // For example, with m_rt [1,2,4], slope 0.5 and intercept 1, so 5 min gives scan
                // 3.5.
                slope = 1 / (r1 - r0);
                intercept = c - slope * r1;
            }
            return;
        }
        double InterpolateFromScanToMin(double value)
        {
            // Inverse of InterpolateFromMinToScan; NaN stays NaN.
            if (Double.IsNaN(value))
            {
                return double.NaN;
            }

            // Scan values from 0 up to Length - 1 use the table, and others use the inverted
            // extrapolation line, minutes = (scan - intercept) / slope.
            if ((m_rt == null) || (m_rt.Length == 0) || value < 0 || value > m_rt.Length - 1)
            {
                double slope;
                double intercept;
                GetExtrapolationSlopeIntercept((value < 0), out slope, out intercept);
                return (value - intercept) / slope;
            }
            else
            {
                double index = value - 1;
                // Math.Round rounds halves to even, so indexFloor is the nearest integer rather
                // than the floor, and both branches below are needed.
                int indexFloor = System.Convert.ToInt32(Math.Round(index, 0));
                // The tolerance is so small that practically only an exactly integral index
                // returns the stored time directly.
                const double eps = 1.5e-323;
                if (Math.Abs(index - indexFloor) < eps && indexFloor >= 0)
                {
                    return m_rt[indexFloor];
                }

                // assume they are adjacent, so interpolating is fine.
                int lowerIndex;
                int upperIndex;
                // Picks the two stored points around the fractional index. For example, with m_rt
                // [1,2,4], scan 2.5 gives index 1.5, rounded to 2, so the points are 1 and 2 and
                // the result is 2 + 2 * 0.5 = 3 min.
                if (indexFloor < index)
                {
                    // to account for non-integer index
                    lowerIndex = indexFloor;
                    upperIndex = indexFloor + 1;
                }
                else
                {
                    // to account for non-integer index
                    lowerIndex = indexFloor - 1;
                    upperIndex = indexFloor;
                }

                // if the value is scanNumber = 0, lowerIndex = -1.  set lower to zero
                if (lowerIndex < 0)
                {
                    // Scan values below 1 give a negative index; the first two points are used and
                    // the result extrapolates below m_rt[0]. For example, scan 0.5 with [1,2,4]
                    // gives 0.5 min.
                    upperIndex = 1;
                    lowerIndex = 0;
                }
                double lowerrt = m_rt[lowerIndex];
                double upperrt = m_rt[upperIndex];
                return lowerrt + (upperrt - lowerrt) * (index - lowerIndex);
            }
        }
        /// <summary>
        /// Gets the index from scan number.
        /// </summary>
        /// <param name="value">The scan number.</param>
        /// <returns>Returns the index from scan number.</returns>
        int GetIndexFromScanNumber(double value)
        {
            // Clamps the scan number to 1..Length and returns it minus 1. For example, with 5
            // points, 7.4 becomes index 4 and -3 becomes index 0; with no points, the result is
            // -1.
            int index = -1;
            int scanNumber = 0;
            int minScanNumber = 1;
            int maxScanNumber = m_rt.Length;
            if ((value != double.MinValue) && (value != double.MaxValue))
            {
                // Convert.ToInt32 rounds halves to even, so 2.5 becomes 2, and it throws
                // OverflowException for values outside the int range other than the two extremes
                // handled below.
                scanNumber = System.Convert.ToInt32(value);
            }
            else
            {
                if (value == double.MinValue)
                {
                    scanNumber = minScanNumber;
                }
                if (value == double.MaxValue)
                {
                    scanNumber = maxScanNumber;
                }
            }
            if (scanNumber < minScanNumber)
            {
                scanNumber = minScanNumber;
            }
            if (scanNumber > maxScanNumber)
            {
                scanNumber = maxScanNumber;
            }
            index = scanNumber - 1;  // convert the scan number to its index
            return index;
        }
        double ConvertDouble(DataUnit currentUnit, DataUnit newUnit, double delay, double value)
        {
            // Snapping conversion: scan values map to a whole stored point, and NaN passes through
            // unchanged.
            if (Double.IsNaN(value))
            {
                return value;
            }

            if ((currentUnit == DataUnit.Min) && (newUnit == DataUnit.Sec))
            {
                return MinToSec(value);
            }
            if ((currentUnit == DataUnit.Sec) && (newUnit == DataUnit.Min))
            {
                return SecToMin(value);
            }
            else if (currentUnit == DataUnit.Scans)
            {
                // Scans to time uses the nearest whole scan's stored time minus the delay. For
                // example, with m_rt [1,2,4] and delay 0.5, scan 2 gives 1.5 min or 90 s.
                int index = GetIndexFromScanNumber(value);
                double newRT = m_rt[index] - delay;
                if (newUnit == DataUnit.Min)
                {
                    return newRT;
                }
                return MinToSec(newRT);
            }
            else if (newUnit == DataUnit.Scans)
            {
                double minutes = 0.0;
                if (currentUnit == DataUnit.Min)
                {
                    // Time to scans adds the delay and takes the nearest point. For example, with
                    // m_rt [1,2,4], 2.6 + 0.5 = 3.1 is nearer 4 than 2, giving scan 3.
                    minutes = value + delay;
                }
                else
                {
                    minutes = SecToMin(value) + delay;
                }

                int index = GetClosestIndexAtRT(minutes);
                return index + 1;
            }
            else
            {
                throw new NotSupportedException(Resources.AcquisitionMetadata_Unit_Conversion_Not_Supported);
            }
        }
        double InterpolateDouble(DataUnit currentUnit, DataUnit newUnit, double delay, double value)
        {
            // Fractional conversion; NaN is handled inside the interpolation helpers, and Min-Sec
            // pairs fall back to ConvertDouble.
            if (newUnit == DataUnit.Scans)
            {
                double minutes = 0.0;

                if (currentUnit == DataUnit.Min)
                {
                    minutes = value + delay;
                }
                else
                {
                    minutes = SecToMin(value) + delay;
                }

                return InterpolateFromMinToScan(minutes);
            }
            else if (currentUnit == DataUnit.Scans)
            {
                // For example, with m_rt [1,2,4] and delay 0.5, scan 2.5 gives 3 min, minus 0.5 is
                // 2.5 min, or 150 s.
                double value2 = InterpolateFromScanToMin(value);
                double minutes = value2 - delay;

                if (newUnit == DataUnit.Min)
                {
                    return minutes;
                }
                else
                {
                    return MinToSec(minutes);
                }
            }
            else
            {
                return ConvertDouble(currentUnit, newUnit, delay, value);
            }
        }

        /// <summary>
        /// The body is empty, so the call changes nothing; conversions use the delay set through
        /// CurrentDelayTime.
        /// </summary>
        void IAdjustDelayTime.AdjustDelayTime(double oldDelay, double newDelay)
        {
        }
        #endregion
    }
}
