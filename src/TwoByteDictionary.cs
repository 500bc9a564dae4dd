/*
 * Maps enum-like keys to enum-like values by storing each as a single byte in two parallel lists,
 * where a key and its value share a list index. Keys and values go in through Convert.ToByte and
 * come back out through the KeyCast and ValueCast delegates a derived class supplies, so both
 * types must fit in 0–255. Lookups are linear searches over the key bytes, and BBIterator walks
 * entries by position. Serialization writes both lists into one byte array that the protected
 * constructor splits back apart.
 */
namespace Agilent.MassSpectrometry.DataAnalysis
{
   using System;
   using System.Collections.Generic;
   using System.Runtime.Serialization;
   using System.Globalization;

   [Serializable]
   [System.CLSCompliant(false)]
   public abstract class TwoByteDictionary<K, V> : IEnumerable<KeyValuePair<K, V>>, ISerializable
   where K : struct, IConvertible
   where V : struct, IConvertible
   {

      /// <summary>
      /// Turn a stored byte back into the key or value type; the conversion into a byte is always
      /// Convert.ToByte.
      /// </summary>
      public delegate K KeyCast(byte b);
      public delegate V ValueCast(byte v);

      byte m_version;
      /// <summary>
      /// Parallel lists: m_values[i] belongs to m_keys[i], and every method that inserts adds to
      /// both.
      /// </summary>
      List<byte> m_keys;
      List<byte> m_values;

      private KeyCast m_keyCast;
      private ValueCast m_valueCast;

      #region ISerializable Members

      /// <summary>
      /// Serializes the data members of this instance of the class into a
      /// binary formatted stream for possible storage in a file or other Stream object.
      /// </summary>
      /// <param Name="info">The SerializationInfo object into which members will be stored.</param>
      /// <param Name="context">The streaming context.</param>
      protected virtual void VGetObjectData(SerializationInfo info, StreamingContext context)
      {
         // The array holds all key bytes followed by all value bytes: with 3 entries it is 6
         // bytes, keys at 0–2 and values at 3–5.
         info.AddValue("m_version", m_version);
         int count = m_keys.Count;
         byte[] data = new byte[2 * count];
         m_keys.CopyTo(0, data, 0, count);
         m_values.CopyTo(0, data, count, count);
         info.AddValue("data", data);
      }

      void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
      {
         VGetObjectData(info, context);
      }

      #endregion

      protected TwoByteDictionary(SerializationInfo info, StreamingContext context, KeyCast keyCast, ValueCast valueCast)
      {
         byte version = info.GetByte("m_version");

         byte[] data = (byte[])info.GetValue("data", typeof(byte[]));
         // Half the array length is the entry count, matching the layout written by
         // VGetObjectData.
         int len = data.Length / 2;

         m_keys = new List<byte>();
         m_values = new List<byte>();

         for (int i = 0; i < len; i++)
         {
            m_keys.Add(data[i]);
            m_values.Add(data[i + len]);
         }
         // The delegates are not part of the serialized data, so the derived class must pass them
         // in again here.
         m_keyCast = keyCast;
         m_valueCast = valueCast;
      }

      public TwoByteDictionary(KeyCast keyCast, ValueCast valueCast)
      {
         m_keys = new List<byte>();
         m_values = new List<byte>();
         m_keyCast = keyCast;
         m_valueCast = valueCast;
      }

      public TwoByteDictionary(TwoByteDictionary<K, V> source)
      {
         // The byte lists are copied, so later Adds to either dictionary leave the other
         // unchanged; the cast delegates are shared.
         m_keys = new List<byte>(source.m_keys);
         m_values = new List<byte>(source.m_values);
         m_keyCast = source.m_keyCast;
         m_valueCast = source.m_valueCast;
      }

      public TwoByteDictionary(Dictionary<K, V> source, KeyCast keyCast, ValueCast valueCast)
      {
         m_keys = new List<byte>();
         m_values = new List<byte>();

         foreach (KeyValuePair<K, V> pair in source)
         {
            // Convert.ToByte throws OverflowException for a key or value outside 0–255.
            byte key = Convert.ToByte(pair.Key, CultureInfo.CurrentUICulture);
            byte value = Convert.ToByte(pair.Value, CultureInfo.CurrentUICulture);

            m_keys.Add(key);
            m_values.Add(value);
         }
         m_keyCast = keyCast;
         m_valueCast = valueCast;
      }

      /// <summary>
      /// Shared counter that UnitDictionary.UpdateDictionaryUnits decrements, stopping at zero,
      /// each time it replaces a differing unit with warnOnUnitChange set.
      /// </summary>
      internal static int S_UnitChangeAssertionCount = 3;

      public int Count { get { return m_keys.Count; } }

      /// <summary>
      /// An existing key keeps its position and only its value byte is replaced, so each key byte
      /// appears at most once.
      /// </summary>
      public void Add(K key, V value)
      {
         byte bkey = Convert.ToByte(key, CultureInfo.CurrentUICulture);
         byte bval = Convert.ToByte(value, CultureInfo.CurrentUICulture);

         int index = m_keys.IndexOf(bkey);
         if (index >= 0)
         {
            // replace
            m_values[index] = bval;
            return;
         }

         m_keys.Add(bkey);
         m_values.Add(bval);
      }

      public bool ContainsKey(K key)
      {
         byte bkey = Convert.ToByte(key, CultureInfo.CurrentUICulture);
         return m_keys.Contains(bkey);
      }

      /// <summary>
      /// Reading or writing an absent key throws ArgumentOutOfRangeException; only Add inserts.
      /// </summary>
      public V this[K key]
      {
         get
         {
            byte bkey = Convert.ToByte(key, CultureInfo.CurrentUICulture);
            int i = m_keys.IndexOf(bkey);
            if (i >= 0)
            {
               return m_valueCast(m_values[i]);
            }
            throw new ArgumentOutOfRangeException("key", key, "Dictionary does not contain an entry for this key");
         }
         set
         {
            byte bkey = Convert.ToByte(key, CultureInfo.CurrentUICulture);
            int i = m_keys.IndexOf(bkey);
            if (i >= 0)
            {
               m_values[i] = Convert.ToByte(value, CultureInfo.CurrentUICulture);
            }
            else
            {
               throw new ArgumentOutOfRangeException("key", key, "Dictionary does not contain an entry for this key");
            }
         }
      }

      /// <summary>
      /// Positions follow insertion order, since Add appends and never reorders.
      /// </summary>
      public K this[int index]
      {
         get
         {
            if (index < m_keys.Count)
            {
               return m_keyCast(m_keys[index]);
            }
            throw new ArgumentOutOfRangeException("index", index, "Exceeds the number of entries in the dictionary");
         }
      }

      /// <summary>
      /// Has its own type parameters so it can be built with the outer K and V; it gets each key by
      /// position, then looks up its value by key, a second linear search.
      /// </summary>
      public class BBIterator<K2, V2> : IEnumerator<KeyValuePair<K2, V2>>
         where K2 : struct, IConvertible
         where V2 : struct, IConvertible
      {
         private TwoByteDictionary<K2, V2> m_dict;
         private int m_index = -1;
         public BBIterator(TwoByteDictionary<K2, V2> dictionary)
         {
            m_dict = dictionary;
         }

         #region IEnumerator Members

         object System.Collections.IEnumerator.Current
         {
            get
            {
               if (m_dict != null && m_index > -1)
               {
                  K2 key = m_dict[m_index];
                  return new KeyValuePair<K2, V2>(key, m_dict[key]);
               }
               throw new InvalidOperationException("Call to uninitialized or disposed enumerator");
            }
         }

         bool System.Collections.IEnumerator.MoveNext()
         {
            if (m_dict == null)
            {
               throw new InvalidOperationException("Call to uninitialized or disposed enumerator");
            }

            ++m_index;
            if (m_index < m_dict.Count)
            {
               return true;
            }
            // Running past the end returns to the before-first state; a later MoveNext starts
            // again from the first entry.
            m_index = -1;
            return false;
         }

         void System.Collections.IEnumerator.Reset()
         {
            m_index = -1;
         }

         KeyValuePair<K2, V2> IEnumerator<KeyValuePair<K2, V2>>.Current
         {
            get
            {
               K2 key = m_dict[m_index];
               V2 val = m_dict[key];
               return new KeyValuePair<K2, V2>(key, val);
            }
         }
         #endregion

         #region IDisposable Members

         /// <summary>
         /// Clearing the reference makes later MoveNext calls and the non-generic Current throw
         /// InvalidOperationException.
         /// </summary>
         void IDisposable.Dispose()
         {
            m_dict = null;
         }

         #endregion
      }

      /// <summary>
      /// Both enumerators are new BBIterator instances that start before the first entry.
      /// </summary>
      System.Collections.Generic.IEnumerator<KeyValuePair<K, V>> IEnumerable<KeyValuePair<K, V>>.GetEnumerator()
      {
         return new BBIterator<K, V>(this);
      }

      System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
      {
         return new BBIterator<K, V>(this);
      }
   }
}
