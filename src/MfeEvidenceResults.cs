using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace Agilent.MassSpectrometry.DataAnalysis
{
   /// <summary>
   /// Class that holds automated MS Feature extraction result data.
   /// </summary>
   [Serializable]
   public class MfeEvidenceResults : SpecialMsPeakResults, IMfeEvidenceResults
   {
      #region serialization implementation

      /// <summary>
      /// Kept under the "MfeEvidenceResults+" key. Reading accepts only 0, in addition to the base
      /// check.
      /// </summary>
      private readonly int m_version = 0;

      /// <summary>
      /// Just calls VGetObjectData().
      /// </summary>
      /// <param name="info"></param>
      /// <param name="context"></param>
      protected override void VGetObjectData(SerializationInfo info, StreamingContext context)
      {
         base.VGetObjectData(info, context);
         string name = "MfeEvidenceResults+";
         info.AddValue(name + "m_version", m_version);
      }

      /// <summary>
      /// The deserialization constructor.
      /// </summary>
      /// <param name="info"></param>
      /// <param name="context"></param>
      protected MfeEvidenceResults(SerializationInfo info, StreamingContext context)
         : base(info, context)
      {
         int version = -1;
         try
         {
            string baseName = "MfeEvidenceResults+";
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
      /// Default constructor.
      /// </summary>
      public MfeEvidenceResults()
      {
      }

      /// <summary>
      /// Copy constructor from MfeEvidenceResults.
      /// </summary>
      /// <param name="source"></param>
      public MfeEvidenceResults(MfeEvidenceResults source)
         : base(source)
      {
      }
      
      /// <summary>
      /// Abstract method from base class that implements ICloneable.Clone().
      /// </summary>
      /// <returns></returns>
      protected override object VClone()
      {
         // The copy constructor copies only the base peak list.
         return new MfeEvidenceResults(this);
      }

      /// <summary>
      /// Constructor from just the IMsPeakList IMfeResults would include the
      /// best peak from MfeAgilentCFMethod, any other peaks extracted by
      /// the Cef, the base peak, and the peak at the iMfeMaxRt.
      /// <para/>
      /// Also includes the precursor peaks, fragments, and neutral losses.
      /// </summary>
      /// <param name="msPeaks"></param>
      public MfeEvidenceResults(IMsPeakList msPeaks)
      {
         // Each peak must implement IResultAttributes, because resAtt is dereferenced without a
         // null check.
         foreach (IMsPeak msPeak in msPeaks)
         {
            IResultAttributes resAtt = msPeak as IResultAttributes;
            IMsPeakInfo newInfo = new MsPeakInfo();
            newInfo.Abundance = msPeak.Height;
            newInfo.Mz = msPeak.CenterX;
            newInfo.StartIdx = msPeak.StartIndex;
            newInfo.EndIdx = msPeak.EndIndex;
            newInfo.Saturated = false;
            if ( resAtt.HasValue(ResultAttribute.SaturationWarning) )
            {
               newInfo.Saturated = msPeak.SaturationWarning;
            }
            if ( resAtt.HasValue(ResultAttribute.MaxAbundance) )
            {
               newInfo.MaxY = msPeak.MaxY;
            }
            // Unlike PrecursorIdResults, the charge comes from each peak when it reports one, and
            // stays 0 otherwise.
            if ( resAtt.HasValue(ResultAttribute.IonCharge) )
            {
               newInfo.ChargeState = (short)msPeak.ChargeState;
            }
            if ( resAtt.HasValue(ResultAttribute.IonSpecies) )
            {
               newInfo.IonSpecies = msPeak.IonSpecies;
            }
            if ( resAtt.HasValue(ResultAttribute.Resolution) )
            {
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

      #region Interface: IMfeEvidenceResults

      IMsPeakInfo IMfeEvidenceResults.BasePeak
      {
         get
         {
            IMsPeakInfo bestInfo = null;
            // Starting at double.MinValue lets any finite abundance win. Ties keep the first peak.
            // An empty list, or one whose abundances are all NaN, returns null, because NaN never
            // compares greater.
            double bestAbundance = double.MinValue;
            foreach (IMsPeakInfo info in this.m_peakInfoList)
            {
               if (info.Abundance > bestAbundance)
               {
                  bestAbundance = info.Abundance;
                  bestInfo = info;
               }
            }
            return bestInfo;
         }
      }

      IMfeEvidenceResults IMfeEvidenceResults.Clone()
      {
         return VClone() as IMfeEvidenceResults;
      }
      #endregion
   }
}
