using System;
using System.Collections.Generic;

namespace Agilent.MassSpectrometry.DataAnalysis
{
   [Serializable]
   public class TofSpectrum : MassSpectrum, ITofSpectrum
   {
      private readonly int m_version;
      private IPSetTofCalibration m_calibration;
      private string m_SpeciesForProductIonSpectra = String.Empty;

      #region Constructor & Copy Constructors

      public TofSpectrum()
      {
         Initialize();
      }

      /// <summary>
      /// Only the calibration is copied here; the data store is copied by the base constructor.
      /// </summary>
      public TofSpectrum(TofSpectrum source)
         : base(source, false)
      {
         if (null == source)
         {
            throw new ArgumentNullException("The source object for the copy constructor is null.");
         }
         if (null != source.m_calibration)
         {
            m_calibration = source.m_calibration.Clone();
         }
      }

      protected TofSpectrum(TofSpectrum source, Boolean asReadOnlyWrapper)
         : base(source, asReadOnlyWrapper)
      {
         if (null == source)
         {
            throw new ArgumentNullException("The source object for the copy constructor is null.");
         }
         CopyFrom(source);
         MarkAsChanged();
      }


      private void Initialize()
      {
         // substitute the FXArrayStore for the base custom store
         FXArrayStore spectrumStore = new FXArrayStore();
         spectrumStore.OuterObject = this;

         // set the data to default units Thomsons and intensities
         BaseXYStore = spectrumStore;
         DataUnits.XValueType = DataValueType.scalarMass;
         DataUnits.XUnit = DataUnit.Thomsons;
         DataUnits.YValueType = DataValueType.IonAbundance;
         DataUnits.YUnit = DataUnit.AbundanceCount;

         // clear the calibration
         m_calibration = null;

         // New spectra hold masses in Thomsons with a sampling period of 1.0 and no calibration, so
         // any mass/time conversion fails until a calibration is set.
         SamplingPeriod = 1.0;
         
         MarkAsChanged();
      }

      // Copy constructor helper
      private void CopyFrom(XYDataBase source)
      {
         TofSpectrum otherSpec = source as TofSpectrum;

         if (null != otherSpec)
         {
            if (null != otherSpec.m_calibration)
            {
               m_calibration = otherSpec.m_calibration.Clone();
            }
         }
         // Copy of the base XYStore handled by XYDataBase
      }

      public string SpeciesForProductIonSpectra
      {
         get
         {
            return m_SpeciesForProductIonSpectra;
         }
         set
         {
            // The species is stored only for product ion scans; on other scans the assignment is
            // ignored without notice.
            if (Description.MSDetails.MSScanType == MSScanType.Product)
               m_SpeciesForProductIonSpectra = value;
         }
      }

      #endregion

      #region Implementation of Consistency
      protected override bool VHasChanged
      {
         get
         {
            lock (m_myLock)
            {
               if (base.VHasChanged)
               {
                  return true;
               }
            }
            return false;
         }
      }

      /// <summary>
      /// Locking the same object twice is harmless because Monitor locks are reentrant in the
      /// thread that already holds them.
      /// </summary>
      protected override void VMakeConsistent()
      {
         lock (m_myLock)
         {
            lock (m_myLock)
            {
               base.VMakeConsistent();
            }
         }
      }
      #endregion

      #region Implementation of PSetDetailer
      public override IPSetUnits CreatePSetUnits()
      {
         IPSetUnits unitsOut = new PSetUnits();
         unitsOut.MsXValueUnitType = DataUnits.XUnit;
         // a spectrum does not have a GenericXValueType, so we don't set it.

         return unitsOut;
      }

      /// <summary>
      /// Precision can only be produced for Thomsons or MilliIntegerMass x units; any other unit
      /// throws.
      /// </summary>
      public override IPSetPrecision CreatePSetPrecision()
      {
         PSetPrecision precisionOut = new PSetPrecision();
         if (DataUnits.XUnit == DataUnit.Thomsons ||
             DataUnits.XUnit == DataUnit.MilliIntegerMass)
         {
            precisionOut.XMsMzPrecisionType = this.PrecisionType;
            precisionOut.XMsMzPrecisionDigits = this.PrecisionDigits;
         }
         else
         {
            if (DataUnits.XUnit == DataUnit.None)
            {
               throw new System.ArgumentException("The xDataUnit is Unspecified.");
            }
            else
            {
               // we found a XUnit that is not supported in MassSpectrum
               throw new System.ArgumentException("Unsupported Xunit for MassSpectrum.");
            }
         }

         return precisionOut;
      }

      #endregion

      #region Implementation of ITofSpectrum

      /// <summary>
      /// The getter returns a clone and the setter stores a clone, so callers never share the
      /// stored calibration object. The setter throws on null.
      /// </summary>
      IPSetTofCalibration ITofSpectrum.Calibration
      {
         get
         {
            lock (m_myLock)
            {
               if (null == m_calibration)
               {
                  return null;
               }
               return m_calibration.Clone();
            }
         }
         set // IPSetTofCalibration
         {
            lock (m_myLock)
            {
               m_calibration = value.Clone();
            }
         }
      }

      /// <summary>
      /// Masses are mapped to flight times with the old calibration and back to masses with the new
      /// one, so every point keeps its measured time. This needs an existing calibration that
      /// converts time and mass, and an array store whose measured range is min/max.
      /// </summary>
      void ITofSpectrum.Recalibrate(IPSetTofCalibration newCalibration)
      {
         lock (m_myLock)
         {
            IFXStore xyStore = XYStore;
            if (xyStore != null && xyStore.DataUnits.XValueType == DataValueType.scalarMass)
            {
               ITofTimeMassConverter oldCalibration = m_calibration as ITofTimeMassConverter;
               ITofTimeMassConverter newTofCalibration =
                  newCalibration as ITofTimeMassConverter;

               if (null != xyStore as IFXArrayStore)
               {
                  IFXArrayStore tempStore = xyStore as IFXArrayStore;
                  double[] xArray = tempStore.GetXArray();
                  float[] yArray = tempStore.GetYArray();
                  IMinMaxRange measuredRange = tempStore.MeasuredRange as IMinMaxRange;
                  double[] times = oldCalibration.MassesToTimes(xArray);
                  double newStartTime = oldCalibration.MassToTime(measuredRange.Start);
                  double newEndTime = oldCalibration.MassToTime(measuredRange.End);
                  xArray = newTofCalibration.TimesToMasses(times);
                  measuredRange.Min = newTofCalibration.TimeToMass(newStartTime);
                  measuredRange.Max = newTofCalibration.TimeToMass(newEndTime);
                  tempStore.SetData(xArray, yArray, -1, measuredRange);
               }
            }
            // The new calibration is stored even when the store is not mass-based or not an array
            // store, so in that case the data is left as it was.
            m_calibration = newCalibration.Clone();
         }
      }

      /// <summary>
      /// Fills gaps in the time axis with zero-intensity points at a regular step. Mass data is
      /// converted to time with the current calibration, filled, and converted back. Does nothing
      /// unless the store has more than two limits.
      /// </summary>
      void ITofSpectrum.ZeroFill()
      {
         try
         {
            if (XYStore.Limits.Count > 2)
            {
               IFXArrayStore fxStore = XYStore as IFXArrayStore;
               double[] xArray = null;
               float[] yArray = null;
               double[] timesArray = null;

               IPSetTofCalibration calibration = ((ITofSpectrum)this).Calibration;
               ITofCalibration tempTofCalibration = new TofCalibration();
               if (DataUnits.XValueType == DataValueType.scalarTime)
               {
                  timesArray = fxStore.GetXArray();
                  yArray = fxStore.GetYArray();
               }
               else
               {
                  xArray = fxStore.GetXArray();
                  yArray = fxStore.GetYArray();         // y array is of type float
                  timesArray = tempTofCalibration.MassToTime(calibration, xArray);
               }

               double minTimeSpacing = Double.MaxValue;
               for (int i = 0; i < (timesArray.Length - 1); i++)
               {
                  // this is the actual spacing, which we do not want to use to compute the number of zeros to add
                  // we only want to use a minTimeSpacing that makes sense, now we round up to the nearest quarter of a microsecond
                  double timeSpacing = Math.Round((timesArray[i + 1] - timesArray[i]) * 4, 0) / 4;
                  if (timeSpacing < minTimeSpacing)
                  {
                     minTimeSpacing = timeSpacing;
                  }
               }

               // round timeSpacing to milliseconds (microsecond resolution)
               double timeSpacingRounded = Math.Round(minTimeSpacing, 3);
               double endTime = timesArray[timesArray.Length - 1];
               double startTime = timesArray[0];
               // Point count is span over step, plus one for the first point and 0.5 so the result
               // rounds; e.g. times 10 to 12 at step 0.5 give (int)(1.5 + 4) = 5 points.
               int totalLength = (int)(1.5 + ((endTime - startTime) / timeSpacingRounded));
               double[] resultingTimesArray = new double[totalLength];
               float[] resultingIntensityArray = new float[totalLength];
               resultingTimesArray[0] = timesArray[0];
               resultingIntensityArray[0] = yArray[0];
               double currentTime = resultingTimesArray[0];
               int count = 0;

               for (int count1 = 1; count1 < timesArray.Length; count1++)
               {
                  double time = timesArray[count1];
                  double difference = time - currentTime;
                  // A gap of n steps adds n - 1 zeros before the real point; e.g. a gap of 1.0 at
                  // step 0.25 gives 4, so three zeros are inserted.
                  int noOfZeros = (int)(difference / timeSpacingRounded + 0.5);
                  for (int i = noOfZeros; i > 1; i--)
                  {
                     resultingTimesArray[++count] = currentTime + timeSpacingRounded;
                     resultingIntensityArray[count] = (float)0.0;
                     currentTime += timeSpacingRounded;
                  }
                  resultingTimesArray[++count] = time;
                  resultingIntensityArray[count] = yArray[count1];
                  currentTime = time;
               }

               double[] resultingMassArray = null;
               if (DataUnits.XValueType == DataValueType.scalarTime)
               {
                  resultingMassArray = resultingTimesArray;
               }
               else
               {
                  resultingMassArray = tempTofCalibration.TimeToMass(calibration, resultingTimesArray);
               }

               IRange range = fxStore.MeasuredRange;
               IMinMaxRange measuredRange = range as IMinMaxRange;

               if (measuredRange != null)
               {
                  // The measured range is only widened, never narrowed, to cover the first and
                  // last x values of the filled data.
                  if (resultingMassArray[0] < measuredRange.Min)
                  {
                     measuredRange.Min = resultingMassArray[0];
                  }
                  if (resultingMassArray[(resultingMassArray.Length - 1)] > measuredRange.Max)
                  {
                     measuredRange.Max = resultingMassArray[(resultingMassArray.Length - 1)];
                  }
               }

               // now set the data on the spectrum

               fxStore.SetData(resultingMassArray, resultingIntensityArray, -1, range);

               // create description
               IDescription description = Description.Clone();

               // create input list
               List<IFXData> input = new List<IFXData>();
               input.Add(this);

               // create parameter set list
               List<IParameterSet> pSets = new List<IParameterSet>();
               // The fill is recorded in the processing history with this spectrum as its only
               // input and no parameter sets.
               AlgorithmInfo algInfo = new AlgorithmInfo("ZeroFill", "TofMassSpectrum",
                   "1.0.0.0", "Agilent Technologies, Inc.", pSets);

               Agilent.MassSpectrometry.DataAnalysis.XYProcessingHistory.CreateAndFillProcessingHistory(algInfo, description, input, this);
               this.XYProcessingHistory.InfoOnly = false;
            }
         }
         catch
         {
            throw;
         }
      }

      #endregion

      #region ICloneableExtended
      protected override XYDataBase VMakeClone()
      {
         return new TofSpectrum(this);
      }

      [CLSCompliant(false)]
      public new /* obsolete hides base type */ ITofSpectrum Clone()
      {
         // GetUserData() will get called deep in the heart of MakeClone().
         return (VMakeClone()) as ITofSpectrum;
      }

      #endregion

      #region Overrides and fixes for Unit conversion
      // Overrides of the conversion calls that do not allow client code
      // to convert between time and mass and all other value types.

      // These are the routines that actually convert from one unit to another by calling the
      // routine on the derived hierarchy down to this class (allows for specialized code per class)
      // Each override does computation and typically coverts donor array data from the existing units to the new ones.
      // In the case of most conversions, something like the scalar x units might be changed from mass to time, but all y axis
      // units should be the same for the ranges

      public override void Convert(DataUnit currentUnit, DataUnit newUnit, RangeCollection theCollection)
      {
         if (currentUnit == newUnit)
         {
            return;
         }

         // Range conversion between Thomsons and MilliIntegerMass uses the calibration; every other
         // pair of units goes to the base class.
         if (currentUnit == DataUnit.Thomsons || currentUnit == DataUnit.MilliIntegerMass)
         {
            if (newUnit == DataUnit.MilliIntegerMass || newUnit == DataUnit.Thomsons)
            {
               ConvertRangeCollectionBetweenMassTime(currentUnit, newUnit, theCollection);
               return;
            }
         }
         // fall through
         base.Convert(currentUnit, newUnit, theCollection);
      }

      // this routine should not get called unless there is an error in the interface or somebody calls from the MassSpectrum level
      public override void Convert(DataUnit currentUnit, DataUnit newUnit, IRange theRange)
      {
         if (currentUnit == newUnit)
         {
            return;
         }

         if (currentUnit == DataUnit.Thomsons || currentUnit == DataUnit.MilliIntegerMass)
         {
            if (newUnit == DataUnit.MilliIntegerMass || newUnit == DataUnit.Thomsons)
            {
               ConvertRangeBetweenMassTime(currentUnit, newUnit, theRange);
               return;
            }
         }
         // fall through
         base.Convert(currentUnit, newUnit, theRange);
      }

      public override void Convert(DataUnit oldUnit, DataUnit newUnit, double[] values)
      {
         // In this class, Thomsons to MilliIntegerMass means masses to flight times through the
         // calibration, and the reverse direction means times to masses. Results are written back
         // into the caller's array.
         if (oldUnit == DataUnit.Thomsons && newUnit == DataUnit.MilliIntegerMass)
         {
            // convert each element from old units to new ones
            ITofTimeMassConverter tempCalibration = m_calibration as ITofTimeMassConverter;
            if (null != tempCalibration)
            {
               double[] timeValues = tempCalibration.MassesToTimes(values);
               timeValues.CopyTo(values, 0);
            }
            else
            {
               // Thrown when the calibration is null or does not convert time and mass.
               throw new ArgumentNullException("PSetTofCalibration do not support TimeMass Converter");
            }
         }
         else if (oldUnit == DataUnit.MilliIntegerMass && newUnit == DataUnit.Thomsons)
         {
            ITofTimeMassConverter tempCalibration = m_calibration as ITofTimeMassConverter;
            if (null != tempCalibration)
            {
               double[] massValues = tempCalibration.TimesToMasses(values);
               massValues.CopyTo(values, 0);
            }
            else
            {
               throw new ArgumentNullException("PSetTofCalibration do not support TimeMass Converter");
            }
         }
         else
         {
            base.Convert(oldUnit, newUnit, values);
         }
      }

      public override double Convert(DataUnit oldUnit, DataUnit newUnit, double value)
      {
         double convertedValue = 0;
         if (oldUnit == DataUnit.Thomsons && newUnit == DataUnit.MilliIntegerMass)
         {
            ITofTimeMassConverter tempCalibration = m_calibration as ITofTimeMassConverter;
            if (null != tempCalibration)
            {
               convertedValue = tempCalibration.MassToTime(value);
            }
            else
            {
               throw new ArgumentNullException("PSetTofCalibration do not support TimeMass Converter");
            }
         }
         else if (oldUnit == DataUnit.MilliIntegerMass && newUnit == DataUnit.Thomsons)
         {
            ITofTimeMassConverter tempCalibration = m_calibration as ITofTimeMassConverter;
            if (null != tempCalibration)
            {
               convertedValue = tempCalibration.TimeToMass(value);
            }
            else
            {
               throw new ArgumentNullException("PSetTofCalibration do not support TimeMass Converter");
            }
         }
         else
         {
            convertedValue = base.Convert(oldUnit, newUnit, value);
         }

         return convertedValue;
      }

      /// <summary>
      /// Interpolation is the same point conversion.
      /// </summary>
      public override double Interpolate(DataUnit oldUnit, DataUnit newUnit, double value)
      {
         // there is no Interpolate method yet, this will have to suffice
         return Convert(oldUnit, newUnit, value);
      }

      /// <summary>
      /// Integer conversions are not supported by this spectrum and always throw.
      /// </summary>
      public override Int64 Convert(DataUnit oldUnit, DataUnit newUnit, Int64 value)
      {
         throw new System.Exception(Resources.AcquisitionMetada_Method_Not_Impl);
      }

      public override void Convert(DataUnit oldUnit, DataUnit newUnit, Int32[] values)
      {
         throw new System.Exception(Resources.AcquisitionMetada_Method_Not_Impl);
      }

      public override int Convert(DataUnit oldUnit, DataUnit newUnit, int value)
      {
         throw new System.Exception(Resources.AcquisitionMetada_Method_Not_Impl);
      }

      public override void Convert(DataUnit oldUnit, DataUnit newUnit, Int64[] values)
      {
         throw new System.Exception(Resources.AcquisitionMetada_Method_Not_Impl);
      }
      #endregion

      #region Implementation

      /// <summary>
      /// Each range point is converted on its own. Widths and spans are converted as if they were
      /// positions, and percent or ppm widths keep their value while only their center moves.
      /// </summary>
      private void ConvertRangeBetweenMassTime(DataUnit currentUnit, DataUnit newUnit, IRange theRange)
      {
         // plain old conversion between two points for all types, no swapping
         if (currentUnit != DataUnit.Thomsons && currentUnit != DataUnit.MilliIntegerMass)
         {
            throw new ArgumentException("Invalid units.");
         }
         if (newUnit != DataUnit.Thomsons && newUnit != DataUnit.MilliIntegerMass)
         {
            throw new ArgumentException("Invalid units.");
         }

         if (theRange is IMinMaxRange)
         {
            // A range that implements the interface but is not the concrete class is left
            // unchanged, yet still gets the new unit below.
            MinMaxRange range1 = theRange as MinMaxRange;        // have to know actual type
            if (null != range1)
            {
               range1.Min = Convert(currentUnit, newUnit, range1.Min);
               range1.Max = Convert(currentUnit, newUnit, range1.Max);
            }
         }
         else if (theRange is IAsymmetricRange)
         {
            AsymmetricRange range1 = theRange as AsymmetricRange;        // have to know actual type
            if (null != range1)
            {
               range1.Center = Convert(currentUnit, newUnit, range1.Center);
               range1.LowSpan = Convert(currentUnit, newUnit, range1.LowSpan);
               range1.HighSpan = Convert(currentUnit, newUnit, range1.HighSpan);
            }
         }
         else if (theRange is ICenterWidthRange)
         {
            CenterWidthRange range1 = theRange as CenterWidthRange;        // have to know actual type
            if (null != range1)
            {
               range1.Center = Convert(currentUnit, newUnit, range1.Center);
               range1.Width = Convert(currentUnit, newUnit, range1.Width);
            }
         }
         else if (theRange is ICenterWidthPctRange)
         {
            CenterWidthPctRange range1 = theRange as CenterWidthPctRange;        // have to know actual type
            if (null != range1)
            {
               range1.Center = Convert(currentUnit, newUnit, range1.Center);
            }
         }
         else if (theRange is ICenterWidthPpmRange)
         {
            CenterWidthPpmRange range1 = theRange as CenterWidthPpmRange;        // have to know actual type
            if (null != range1)
            {
               range1.Center = Convert(currentUnit, newUnit, range1.Center);
            }
         }
         else
         {
            throw new NotSupportedException("The specified units conversion is not supported.");
         }

         ((IUnitsAndPrecision)theRange).DataUnit = newUnit;
      }

      /// <summary>
      /// Every range is converted before the collection itself is labeled with the new unit.
      /// </summary>
      private void ConvertRangeCollectionBetweenMassTime(DataUnit currentUnit, DataUnit newUnit, RangeCollection theCollection)
      {
         for (int i = 0; i < theCollection.Count; i++)
         {
            ConvertRangeBetweenMassTime(currentUnit, newUnit, theCollection[i]);
         }

         theCollection.DataUnit = newUnit;
      }

      #endregion

   }
}
