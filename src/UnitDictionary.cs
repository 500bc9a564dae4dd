namespace Agilent.MassSpectrometry.DataAnalysis
{
   using System;
   using System.Collections.Generic;
   using System.Runtime.Serialization;

   /// <summary>
   /// Map from DataValueType to DataUnit, stored as two parallel byte lists, so every key and unit
   /// value must fit in 0..255.
   /// </summary>
   [Serializable]
   [System.CLSCompliant(false)]
   public class UnitDictionary : TwoByteDictionary<DataValueType, DataUnit>, IUnitDictionary, ISerializable
   {
      /// <summary>
      /// Checks if this dictionary contains already a unit for the datavaluetype.
      /// If so, nothing is added.
      /// </summary>
      public static void AddToDictionary(IUnitDictionary unitDict, DataValueType dataValueType, DataUnit dataUnit, bool warnOnUnitDifference)
      {
         // An existing unit is never overwritten here; the first unit added for a value type wins.
         if (unitDict.ContainsKey(dataValueType))
         {
            if (warnOnUnitDifference)
            {
               // The found unit is read but not compared or reported; with warnOnUnitDifference
               // set the dictionary is still left unchanged.
               DataUnit foundUnit = unitDict[dataValueType];
            }
         }
         else
         {
            unitDict.Add(dataValueType, dataUnit);
         }
      }

      /// <summary>
      /// Checks if this dictionary contains already a unit for the datavaluetype.
      /// If so, the dictionary is updated with the new value.
      /// </summary>
      public static void UpdateDictionaryUnits(IUnitDictionary unitDict, DataValueType dataValueType, DataUnit dataUnit, bool warnOnUnitChange)
      {
         // Absent keys are not added, so this only changes units already present; an equal unit is
         // left as is.
         if (unitDict.ContainsKey(dataValueType) && unitDict[dataValueType] != dataUnit)
         {
            // The counter only counts down to zero and is shared by every dictionary, because it
            // is a static on the generic base.
            if (warnOnUnitChange && UnitDictionary.S_UnitChangeAssertionCount > 0)
            {
               UnitDictionary.S_UnitChangeAssertionCount--;
            }
            unitDict[dataValueType] = dataUnit;
         }
      }

      private static DataValueType DataValueTypeCast(byte b)
      {
         DataValueType dvt = (DataValueType)b;
         return dvt;
      }

      private static DataUnit DataUnitCast(byte b)
      {
         return (DataUnit)b;
      }

      /// <summary>
      /// Static casts shared by all instances turn the stored bytes back into enum values for reads
      /// and enumeration.
      /// </summary>
      private static KeyCast m_keyCast = new KeyCast(DataValueTypeCast);
      private static ValueCast m_valueCast = new ValueCast(DataUnitCast);

      #region ISerializable Members

      /// <summary>
      /// Serializes the data members of this instance of the class into a
      /// binary formatted stream for possible storage in a file or other Stream object.
      /// </summary>
      /// <param Name="info">The SerializationInfo object into which members will be stored.</param>
      /// <param Name="context">The streaming context.</param>
      void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
      {
         base.VGetObjectData(info, context);
      }

      #endregion
      protected UnitDictionary(SerializationInfo info, StreamingContext context)
         : base(info, context, m_keyCast, m_valueCast)
      {
      }
      public UnitDictionary() : base(m_keyCast, m_valueCast)
      {
      }

      /// <summary>
      /// Passing a source that is not a UnitDictionary gives null to the copy constructor, which
      /// then throws on source.m_keys.
      /// </summary>
      public UnitDictionary(IUnitDictionary source)
         : base(source as UnitDictionary)
      {
      }
      public UnitDictionary(Dictionary<DataValueType, DataUnit> sourceDict) : base(sourceDict, m_keyCast, m_valueCast)
      {
      }
   }
}
