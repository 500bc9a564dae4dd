namespace Agilent.MassSpectrometry.DataAnalysis
{
    using System;

    /// <summary>
    /// Adjusts the values of the given range and returns.
    /// </summary>
    public class DelayCalculator
    {
            /// <summary>
            /// Helper function to adjust double values based on the 
            /// supplied delay values
            /// </summary>
            /// <param name="currentDelay">The Current delay value.</param>
            /// <param name="newDelay">The new delay value.</param>
            /// <param name="value">The value to be adjusted.</param>
            /// <returns>The adjusted value.</returns>
            static public double Adjust(double currentDelay, double newDelay, double value)
            {
                double retVal = value;
                // double.MaxValue and double.MinValue act as open-ended bounds and are returned
                // unchanged, so shifting cannot turn them into finite values or overflow them.
                if ((value != double.MaxValue) && (value != double.MinValue))
                {
                    // The value moves by the old delay minus the new delay; for example 5.0 with
                    // current 0.5 and new 0.2 gives 5.3.
                    retVal = value + currentDelay - newDelay;
                }
                return retVal;
            }

            /// <summary>
            /// Helper function to adjust double values based on the 
            /// supplied delay values
            /// </summary>
            /// <param name="currentDelay">The Current delay value.</param>
            /// <param name="newDelay">The new delay value.</param>
            /// <param name="values">The double array of values to be ajusted.</param>
            static public void Adjust(double currentDelay, double newDelay, double[] values)
            {
                // A null array throws a NullReferenceException here, because there is no argument
                // check.
                for(int i=0;i<values.Length;i++)
                    values[i] = Adjust(currentDelay, newDelay, values[i]);
            }

            /// <summary>
            /// Helper function to adjust double values based on the 
            /// supplied delay values
            /// </summary>
            /// <param name="currentDelay">The Current delay value.</param>
            /// <param name="newDelay">The new delay value.</param>
            /// <param name="range">The <see cref="IRange"/> object to be adjusted for timing or scan delay.</param>
            static public void Adjust(double currentDelay, double newDelay, IRange range)
            {
                if(range == null)
                {
                    throw new System.ArgumentNullException("Invalid input param.");
                }
                // The range's own unit is used, so ranges with DataUnit.None are left unchanged.
                Adjust(currentDelay, newDelay, range.DataUnit, range);
            }

            /// <summary>
            /// Helper function to adjust double values based on the 
            /// supplied delay values
            /// </summary>
            /// <param name="currentDelay">The Current delay value.</param>
            /// <param name="newDelay">The new delay value.</param>
            /// <param name="rngCollection">A <see cref="RangeCollection"/> object to be adjusted for timing or scan delay.</param>
            static public void Adjust(double currentDelay, double newDelay, RangeCollection rngCollection)
            {
                if (rngCollection == null)
                {
                    throw new System.ArgumentNullException("Invalid input param.");
                }

                // An empty collection is returned at once, without looking at any range.
                if(rngCollection.IsEmpty())
                {
                    return;
                }

                foreach(IRange range in rngCollection)
                {
                    // Each range is shifted in its own unit, so a collection that mixes units is
                    // handled one range at a time.
                    Adjust(currentDelay, newDelay, range.DataUnit, range);
                }
            }

            /// <summary>
            /// Helper function to adjust a double value based on the supplied parameters
            /// </summary>
            /// <param name="currentDelay">The current delay</param>
            /// <param name="newDelay">The new delay</param>
            /// <param name="units">The <see cref="DataUnits"/> applicable to the given value</param>
            /// <param name="value">The value to be adjusted</param>
            /// <returns>The adjusted value</returns>
            static public double Adjust(double currentDelay, double newDelay, DataUnit units, double value)
            {
                switch(units)
                {
                    case DataUnit.Minutes:
                        return Adjust(currentDelay,newDelay,value);
                    case DataUnit.Seconds:
                        // The delays are given in minutes, so they are scaled to seconds here; for
                        // example a delay change of 0.5 to 0.2 minutes shifts a value in seconds
                        // by 18.
                        return Adjust(60.0*currentDelay,60.0*newDelay,value);
                    default:
                        // Units other than time, such as mass, are returned unchanged.
                        return value;
                }
            }

            /// <summary>
            /// Helper function to adjust double value array based on the supplied parameters
            /// </summary>
            /// <param name="currentDelay">The current delay</param>
            /// <param name="newDelay">The new delay</param>
            /// <param name="units">The <see cref="DataUnits"/> applicable to the given value</param>
            /// <param name="values">The values to be adjusted</param>
            static public void Adjust(double currentDelay, double newDelay, DataUnit units, double[] values)
            {
                switch(units)
                {
                    case DataUnit.Minutes:
                        for(int i=0;i<values.Length;i++)
                            values[i] = Adjust(currentDelay,newDelay,values[i]);
                        break;
                    case DataUnit.Seconds:
                        // The delays are converted once before the loop, not once for each
                        // element.
                        currentDelay = 60.0*currentDelay;
                        newDelay = 60.0*newDelay;

                        for(int i=0;i<values.Length;i++)
                            values[i] = Adjust(currentDelay, newDelay, values[i]);
                        break;
                    default:
                        break;
                }
            }
          
            /// <summary>
            /// Helper function to adjust value range based on the supplied parameters
            /// </summary>
            /// <param name="currentDelay">The current delay</param>
            /// <param name="newDelay">The new delay </param>
            /// <param name="units">The <see cref="DataUnits"/> applicable to this range</param>
            /// <param name="range">The range to be adjusted.</param>
            static public void Adjust(double currentDelay, double newDelay, DataUnit units, IRange range)
            {
                if(range == null)
                {
                    throw new System.ArgumentNullException("Invalid input param.");
                }

                // An empty range is left alone before any unit check, so a unit mismatch on an
                // empty range does not throw.
                if(range.IsEmpty())
                {
                    return;
                }
                DataUnit rangeUnits = range.DataUnit;
                // A range with unit None accepts any units given; any other unit must match
                // exactly or the call throws.
                if(rangeUnits != DataUnit.None && rangeUnits != units)
                {
                    throw new System.InvalidOperationException("Units specified to DelayCalculator do not match those of the specified IRange");
                }
                // The unit check above runs first, so a mismatch throws even when the units given
                // are not time units.
                if(units != DataUnit.Minutes && units !=DataUnit.Seconds)
                {
                    // We only modify ranges associated with times or delays.
                    return; 
                }
                else if (range is IMinMaxRange)
                {
                    // The test is on the interface but the cast is to the concrete class, so an
                    // IMinMaxRange from another class falls through silently, without a change or
                    // an exception.
                    MinMaxRange mmRange = range as MinMaxRange;
                    if (mmRange != null)
                    {
                        // Min and Max are adjusted one after the other through their own setters.
                        mmRange.Min = Adjust(currentDelay, newDelay, units, mmRange.Min);
                        mmRange.Max = Adjust(currentDelay, newDelay, units, mmRange.Max);
                    }
                }
                else if (range is IAsymmetricRange)
                {
                    AsymmetricRange asymRange = range as AsymmetricRange;
                    if (asymRange != null)
                    {
                        // Only the center moves; the width stays the same, so the range keeps its
                        // size.
                        asymRange.Center = Adjust(currentDelay, newDelay, units, asymRange.Center);
                    }
                }
                else if (range is ICenterWidthRange)
                {
                    CenterWidthRange cwRange = range as CenterWidthRange;
                    if (cwRange != null)
                    {
                        cwRange.Center = Adjust(currentDelay, newDelay, units, cwRange.Center);
                    }
                }

                else if (range is ICenterWidthPctRange)
                {
                    CenterWidthPctRange cwPctRange = range as CenterWidthPctRange;
                    if (cwPctRange != null)
                    {
                        cwPctRange.Center = Adjust(currentDelay, newDelay, units, cwPctRange.Center);
                    }
                }
                else if (range is ICenterWidthPpmRange)
                {
                    CenterWidthPpmRange cwPpmRange = range as CenterWidthPpmRange;
                    if (cwPpmRange != null)
                    {
                        cwPpmRange.Center = Adjust(currentDelay, newDelay, units, cwPpmRange.Center);
                    }
                }
                else
                {
                    // Range types not listed above throw rather than being left unadjusted.
                    throw new NotSupportedException(Resources.Range_Not_Supported_By_DelayAdjuster);
                }
            }

            /// <summary>
            /// Adjusts an array of ranges for the given delay
            /// </summary>
            /// <param name="currentDelay">The current delay</param>
            /// <param name="newDelay">The new delay</param>
            /// <param name="units">The <see cref="DataUnits"/> applicable to this range</param>
            /// <param name="rngCollection">The rangeCollection to be adjusted</param>
            static public void Adjust(double currentDelay, double newDelay, DataUnit units, RangeCollection rngCollection)
            {
                if(rngCollection == null)
                {
                    throw new System.ArgumentNullException("Invalid input param.");
                }

                if (rngCollection.IsEmpty())
                {
                    return;
                }

                // This unit check is made once for the whole collection, so collections of
                // non-time ranges are not walked.
                if(units != DataUnit.Minutes && units !=DataUnit.Seconds)
                {
                    // We only modify ranges associated with times or delays.
                    return; 
                }

                foreach (IRange range in rngCollection)
                {
                    // Every range goes through the unit-match check, so a single mismatched range
                    // throws partway through, after earlier ranges have already been changed.
                    Adjust(currentDelay, newDelay, units, range);
                }
            }
        
    }
}
