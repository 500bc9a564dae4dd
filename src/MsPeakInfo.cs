/*
 * Stores the values of one MS peak, exposed through IMsPeakInfo. Abundance, m/z and the saturation
 * flag are the measured values; calculated m/z and abundance, charge, index range, ion species,
 * maximum, resolution and width are optional. Initialize gives every optional value a sentinel
 * meaning absent: NaN for doubles, 0 for charge, -1 for indices and an empty string for ion
 * species. Serialization always writes the measured values, writes each optional value only when
 * it differs from its sentinel, and records which ones were written in a bit mask. Deserialization
 * resets to the sentinels and reads back only the flagged keys.
 */
using System;
using System.Runtime.Serialization;

namespace Agilent.MassSpectrometry.DataAnalysis
{
   /// <summary>
   /// Standard data collected and presented (eventually) with special MS Peak results.
   /// This class must remain serializable.
   /// </summary>
   [Serializable]
   public class MsPeakInfo : IMsPeakInfo, ICloneable, ISerializable
   {
      #region serialization implementation

      /// <summary>
      /// Format written by VGetObjectData. Version 1 stores the flag mask as a 32-bit value, while
      /// version 0 streams stored it as a 16-bit value and can still be read.
      /// </summary>
      private int m_version = 1;

      /// <summary>
      /// One bit per optional value in hasValuesFlags. Each must stay a distinct single bit,
      /// combined with OR and tested with AND, and keep its value, since stored streams carry these
      /// bits.
      /// </summary>
      readonly int s_hasCalculatedMz = 0x0001;
      readonly int s_hasChargeState = 0x0002;
      readonly int s_hasEndIdx = 0x0004;
      readonly int s_hasIonSpecies = 0x0008;
      readonly int s_hasMaxY = 0x0010;
      readonly int s_hasResolution = 0x0020;
      readonly int s_hasStartIdx = 0x0040;
      readonly int s_hasWidth = 0x0080;
      readonly int s_hasCalculatedAbundance = 0x0100;

      /// <summary>
      /// Just calls VGetObjectData().
      /// </summary>
      /// <param name="info"></param>
      /// <param name="context"></param>
      void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
      {
         // Serialization goes through the virtual VGetObjectData, so a derived class can add its
         // own entries after the base ones.
         VGetObjectData(info, context);
      }

      /// <summary>
      /// Saves the peak values; optional values are flagged in hasValuesFlags.
      /// </summary>
      /// <param name="info"></param>
      /// <param name="context"></param>
      protected virtual void VGetObjectData(SerializationInfo info, StreamingContext context)
      {
         string name = "MsPeakInfo+";
         info.AddValue(name + "m_version", m_version);
         info.AddValue(name + "m_abundance", m_abundance);
         info.AddValue(name + "m_mz", m_mz);
         info.AddValue(name + "m_saturated", m_saturated);
         // Each optional value below is added only when it differs from its Initialize sentinel,
         // and its bit is ORed in. For example, a peak with a calculated m/z and charge 2 but
         // nothing else gets flags 0x0001 | 0x0002 = 0x0003.
         int hasValuesFlags = 0;

         if (!double.IsNaN(m_calculatedAbundance))
         {
            hasValuesFlags |= s_hasCalculatedAbundance;
            info.AddValue(name + "m_calculatedAbundance", m_calculatedAbundance);
         }
         if (!double.IsNaN(m_calculatedMz))
         {
            hasValuesFlags |= s_hasCalculatedMz;
            info.AddValue(name + "m_calculatedMz", m_calculatedMz);
         }
         // Charge 0 means unknown and is not written; any other charge, negative included, is
         // written.
         if (m_chargeState != 0)
         {
            hasValuesFlags |= s_hasChargeState;
            info.AddValue(name + "m_chargeState", m_chargeState);
         }
         // Index -1 marks an unset end; 0 is a valid index and is written.
         if (m_endIdx >= 0)
         {
            hasValuesFlags |= s_hasEndIdx;
            info.AddValue(name + "m_endIdx", m_endIdx);
         }
         // A null ion species is not equal to the empty string, so it is written with its flag set
         // and read back as null.
         if (m_ionSpecies != String.Empty)
         {
            hasValuesFlags |= s_hasIonSpecies;
            info.AddValue(name + "m_ionSpecies", m_ionSpecies);
         }
         if (!double.IsNaN(m_maxY))
         {
            hasValuesFlags |= s_hasMaxY;
            info.AddValue(name + "m_maxY", m_maxY);
         }
         if (!double.IsNaN(m_resolution))
         {
            hasValuesFlags |= s_hasResolution;
            info.AddValue(name + "m_resolution", m_resolution);
         }
         if (m_startIdx >= 0)
         {
            hasValuesFlags |= s_hasStartIdx;
            info.AddValue(name + "m_startIdx", m_startIdx);
         }
         if (!double.IsNaN(m_width))
         {
            hasValuesFlags |= s_hasWidth;
            info.AddValue(name + "m_width", m_width);
         }
         info.AddValue(name + "hasValuesFlags", hasValuesFlags);
      }


      /// <summary>
      /// The deserialization constructor.
      /// </summary>
      /// <param name="info"></param>
      /// <param name="context"></param>
      protected MsPeakInfo(SerializationInfo info, StreamingContext context)
      {
         int version = -1;
         try
         {
            string baseName = "MsPeakInfo+";
            version = info.GetInt32(baseName + "m_version");
            // Both format versions are accepted; anything else is rejected before any field is
            // read.
            if (version != 0 && version != 1)
            {
               throw new SerializationException("Unrecognized m_version for MsPeakInfo deserialization (" + version.ToString() + ")");
            }

            Initialize(); // set default values based on NaN and 0 for the ones that don't matter;

            m_abundance = info.GetDouble(baseName + "m_abundance");
            m_mz = info.GetDouble(baseName + "m_mz");
            m_saturated = info.GetBoolean(baseName + "m_saturated");

            // The indices are first read without consulting the mask. When a key is absent,
            // GetInt32 throws and the empty catch keeps the -1 from Initialize. The flagged reads
            // further down read the same keys again.
            try
            {
               m_endIdx = info.GetInt32(baseName + "m_endIdx");
            }
            catch
            {
            }

            try
            {
               m_startIdx = info.GetInt32(baseName + "m_startIdx");
            }
            catch
            {
            }

            int hasValuesFlags = 0;
            // Version 0 streams hold the mask as a 16-bit value. Version 1 matches VGetObjectData,
            // which adds it as an int.
            if (0 == version)
            {
               hasValuesFlags = info.GetInt16(baseName + "hasValuesFlags");
            }
            else // in V1 we can store any of these flags
            {
               hasValuesFlags = info.GetInt32(baseName + "hasValuesFlags");
            }

            // Only flagged keys are requested, since unflagged ones were never written and reading
            // a missing key would throw. Unflagged values keep their sentinels.
            if ((hasValuesFlags & s_hasCalculatedAbundance) > 0)
            {
               m_calculatedAbundance = info.GetDouble(baseName + "m_calculatedAbundance");
            }
            if ((hasValuesFlags & s_hasCalculatedMz) > 0)
            {
               m_calculatedMz = info.GetDouble(baseName + "m_calculatedMz");
            }
            if ((hasValuesFlags & s_hasChargeState) > 0)
            {
               m_chargeState = info.GetInt16(baseName + "m_chargeState");
            }
            if ((hasValuesFlags & s_hasEndIdx) > 0)
            {
               m_endIdx = info.GetInt32(baseName + "m_endIdx");
            }
            if ((hasValuesFlags & s_hasIonSpecies) > 0)
            {
               m_ionSpecies = info.GetString(baseName + "m_ionSpecies");
            }
            if ((hasValuesFlags & s_hasMaxY) > 0)
            {
               m_maxY = info.GetDouble(baseName + "m_maxY");
            }
            if ((hasValuesFlags & s_hasResolution) > 0)
            {
               m_resolution = info.GetDouble(baseName + "m_resolution");
            }
            if ((hasValuesFlags & s_hasStartIdx) > 0)
            {
               m_startIdx = info.GetInt32(baseName + "m_startIdx");
            }
            if ((hasValuesFlags & s_hasWidth) > 0)
            {
               m_width = info.GetDouble(baseName + "m_width");
            }
         }
         catch
         {
            throw;
         }
      }
      #endregion

      #region Private implementation

      private double m_abundance;
      private double m_mz;
      private bool m_saturated;

      private double m_calculatedAbundance;
      private double m_calculatedMz;
      private short m_chargeState;
      private int m_endIdx;
      private string m_ionSpecies;
      private double m_maxY;
      private double m_resolution;
      private int m_startIdx;
      private double m_width;

      /// <summary>
      /// The sentinels set here define what counts as absent for VGetObjectData, so changing one
      /// changes which values are serialized.
      /// </summary>
      private void Initialize()
      {
         m_abundance = double.NaN;
         m_calculatedAbundance = double.NaN;
         m_calculatedMz = double.NaN;
         m_chargeState = 0;
         m_endIdx = -1; // invalid
         m_ionSpecies = String.Empty;
         m_maxY = double.NaN;
         m_mz = double.NaN;
         m_resolution = double.NaN;
         m_saturated = false;
         m_startIdx = -1; // invalid
         m_width = double.NaN;
      }

      #endregion

      #region constructors

      /// <summary>
      /// Default constructor.
      /// </summary>
      public MsPeakInfo()
      {
         Initialize();
      }

      /// <summary>
      /// Copy constructor (to override default constructor).
      /// </summary>
      /// <param name="source"></param>
      public MsPeakInfo(IMsPeakInfo source)
      {
         // Every field is overwritten from the source, sentinels included, so a value absent in
         // the source stays absent in the copy.
         Initialize();
         m_abundance = source.Abundance;
         m_calculatedAbundance = source.CalculatedAbundance;
         m_calculatedMz = source.CalculatedMz;
         m_chargeState = source.ChargeState;
         m_endIdx = source.EndIdx;
         m_ionSpecies = source.IonSpecies;
         m_maxY = source.MaxY;
         m_mz = source.Mz;
         m_resolution = source.Resolution;
         m_saturated = source.Saturated;
         m_startIdx = source.StartIdx;
         m_width = source.Width;
      }
      #endregion

      #region Interface: ICloneable
      object System.ICloneable.Clone()
      {
         // Both Clone paths build a new MsPeakInfo through the copy constructor, which copies each
         // field value from this instance.
         return new MsPeakInfo(this);
      }
      #endregion

      #region Interface: IMsPeakInfo
      double IMsPeakInfo.Abundance
      {
         get
         {
            return m_abundance;
         }
         set
         {
            m_abundance = value;
         }
      }

      double IMsPeakInfo.CalculatedAbundance
      {
         get
         {
            return m_calculatedAbundance;
         }
         set
         {
            m_calculatedAbundance = value;
         }
      }

      /// <summary>
      /// NaN means no calculated m/z; the weighted m/z shift in SpecialMsPeakResults skips such
      /// peaks.
      /// </summary>
      double IMsPeakInfo.CalculatedMz
      {
         get
         {
            return m_calculatedMz;
         }
         set
         {
            m_calculatedMz = value;
         }
      }

      /// <summary>
      /// A charge of 0 is treated as unknown: it is not serialized, and WeightedMzShift uses charge
      /// 1 for it.
      /// </summary>
      short IMsPeakInfo.ChargeState
      {
         get
         {
            return m_chargeState;
         }
         set
         {
            m_chargeState = value;
         }
      }

      IMsPeakInfo IMsPeakInfo.Clone()
      {
         return new MsPeakInfo(this);
      }

      /// <summary>
      /// No range check is made here. A negative index is treated as absent when serialized, and
      /// nothing requires EndIdx to be at least StartIdx.
      /// </summary>
      int IMsPeakInfo.EndIdx
      {
         get
         {
            return m_endIdx;
         }
         set
         {
            m_endIdx = value;
         }
      }

      string IMsPeakInfo.IonSpecies
      {
         get
         {
            return m_ionSpecies;
         }
         set
         {
            m_ionSpecies = value;
         }
      }

      double IMsPeakInfo.MaxY
      {
         get
         {
            return m_maxY;
         }
         set
         {
            m_maxY = value;
         }
      }

      double IMsPeakInfo.Mz
      {
         get
         {
            return m_mz;
         }
         set
         {
            m_mz = value;
         }
      }

      double IMsPeakInfo.Resolution
      {
         get
         {
            return m_resolution;
         }
         set
         {
            m_resolution = value;
         }
      }

      bool IMsPeakInfo.Saturated
      {
         get
         {
            return m_saturated;
         }
         set
         {
            m_saturated = value;
         }
      }

      int IMsPeakInfo.StartIdx
      {
         get
         {
            return m_startIdx;
         }
         set
         {
            m_startIdx = value;
         }
      }

      double IMsPeakInfo.Width
      {
         get
         {
            return m_width;
         }
         set
         {
            m_width = value;
         }
      }
      #endregion
   }
}
