using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace Agilent.MassSpectrometry.DataAnalysis
{
   /// <summary>
   /// Custom result based on SpecialMsPeakResults (the MsPeakInfo).
   /// </summary>
   [Serializable]
   public class PrecursorIdResults : SpecialMsPeakResults, IPrecursorIdResults
   {
      #region serialization implementation

      /// <summary>
      /// This version is separate from the base one and sits under its own "PrecursorIdResults+"
      /// key. On reading, both must be 0.
      /// </summary>
      private readonly int m_version = 0;

      /// <summary>
      /// Just calls VGetObjectData().
      /// </summary>
      /// <param name="info"></param>
      /// <param name="context"></param>
      protected override void VGetObjectData(SerializationInfo info, StreamingContext context)
      {
         // The base keys are written first, then this class's version. Keys are looked up by name,
         // so the prefixes keep them from colliding.
         base.VGetObjectData(info, context);
         string name = "PrecursorIdResults+";
         info.AddValue(name + "m_version", m_version);
      }


      /// <summary>
      /// The deserialization constructor.
      /// </summary>
      /// <param name="info"></param>
      /// <param name="context"></param>
      protected PrecursorIdResults(SerializationInfo info, StreamingContext context)
         : base(info, context)
      {
         int version = -1;
         try
         {
            string baseName = "PrecursorIdResults+";
            version = info.GetInt32(baseName + "m_version");
            if (version != 0)
            {
               throw new SerializationException("Unrecognized m_version for PrecursorIdResults deserialization (" + version.ToString() + ")");
            }
         }
         catch // no exception handling here
         {
            throw;
         }
      }
      #endregion

      #region constructors

      /// <summary>
      /// Default PrecursorIdResults constructor.
      /// </summary>
      public PrecursorIdResults()
      {
      }

      /// <summary>
      /// Copy constructor for PrecursorIdResults.
      /// </summary>
      /// <param name="source">The source PrecursorIdResults object.</param>
      public PrecursorIdResults(IPrecursorIdResults source)
         : base(source)
      {
      }

      /// <summary>
      /// Abstract method from base class that implements ICloneable.Clone().
      /// </summary>
      /// <returns></returns>
      protected override object VClone()
      {
         // Goes through the copy constructor. Only the base peak list is carried over, since this
         // class adds no fields.
         return new PrecursorIdResults(this as IPrecursorIdResults);
      }

      /// <summary>
      /// Constructor from a list of IMsPeaks (the precursor peaks).
      /// </summary>
      /// <param name="msPeaks">A System.Collections.Generic.List of type
      /// IMsPeaks.</param>
      /// <param name="chargeState">
      /// The charge state of all inputPeaks (or 0 if unknown.)
      /// </param>
      public PrecursorIdResults(System.Collections.Generic.List<IMsPeak> msPeaks, int chargeState)
      {
         // msPeaks must not be null. Each peak must also implement IResultAttributes, because
         // resAtt is used without a null check.
         foreach ( IMsPeak msPeak in msPeaks )
         {
            IResultAttributes resAtt = msPeak as IResultAttributes;
            IMsPeakInfo newInfo = new MsPeakInfo();
            newInfo.Abundance = msPeak.Height;
            newInfo.Mz = msPeak.CenterX;
            newInfo.StartIdx = msPeak.StartIndex;
            newInfo.EndIdx = msPeak.EndIndex;
            // Saturated stays false unless the peak reports a saturation value. MaxY, Resolution
            // and Width keep MsPeakInfo's NaN defaults when absent.
            newInfo.Saturated = false;
            if ( resAtt.HasValue(ResultAttribute.SaturationWarning) )
            {
               newInfo.Saturated = msPeak.SaturationWarning;
            }
            if ( resAtt.HasValue(ResultAttribute.MaxAbundance) )
            {
               newInfo.MaxY = msPeak.MaxY;
            }

            // 0 means unknown charge. ChargeState is then left at 0, which WeightedMzShift treats
            // as 1 and MsPeakInfo does not serialize. The short cast truncates values outside the
            // short range.
            if ( 0 != chargeState ) // higher level function passes in a non-zero if it knows
            {
               newInfo.ChargeState = (short)chargeState;
            }

            if ( resAtt.HasValue(ResultAttribute.Resolution) )
            {
               // The attribute value is converted with the current UI culture, so string values
               // parse by that culture's number format.
               newInfo.Resolution = System.Convert.ToDouble(resAtt.Value(ResultAttribute.Resolution), CultureInfo.CurrentUICulture);
            }

            if ( resAtt.HasValue(ResultAttribute.Width) )
            {
               newInfo.Width = System.Convert.ToDouble(resAtt.Value(ResultAttribute.Width), CultureInfo.CurrentUICulture);
            }

            m_peakInfoList.Add(newInfo);
         }
      }
      #endregion

      #region Interface: IPrecursorResults

      /// <summary>
      /// Clone()
      /// </summary>
      /// <returns></returns>
      IPrecursorIdResults IPrecursorIdResults.Clone()
      {
         return VClone() as IPrecursorIdResults;
      }

      #endregion
   }
}
