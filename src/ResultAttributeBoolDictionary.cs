/*
 * Stores a set of ResultAttribute keys, each mapped to a bool, as two parallel arrays of 32-bit
 * words: key k lives in word k/32 at bit k%32, one array marking which keys are present and the
 * other holding their values. Add grows both arrays when a key lies past the current word count,
 * the indexers read and write bits through the private AttributeBit and FlagBit helpers, and
 * RABIterator walks present keys by position. The entry count is cached in m_count, where -1 means
 * it must be recounted. Custom serialization packs both arrays into one uint array.
 */
namespace Agilent.MassSpectrometry.DataAnalysis
{
   using System;
   using System.Collections;
   using System.Collections.Generic;
   using System.Runtime.Serialization;

   /// <summary>
   /// A dictionary, the keys of which are ResuleAttribute enumeration values and the values of which are boolean
   /// </summary>
   /// <remarks>There are so many bits in the range of allowed ResultAttribute enumeration
   /// values that a true implementation of this dictionary as a
   /// Dictionary of ResultAttribute and bool would be crawling with
   /// empty slots</remarks>
   /// 
   [Serializable]
   public class ResultAttributeBoolDictionary:
      IEnumerable, ISerializable
   {
      /// <summary>
      /// Cached number of present keys; -1 marks it stale, and the Count getter then recounts the
      /// set bits in m_attrBits.
      /// </summary>
      short m_count;
      /// <summary>
      /// Number of words in each bit array, never below 6 after any constructor, so keys 0 through
      /// 191 fit without growth.
      /// </summary>
      ushort m_arraySize;
      uint[] m_attrBits;   // Key is present ?
      uint[] m_flagBits;   // Key has value true ?

      /// <summary>
      /// Writes one uint array laid out as version, word count, all presence words, then all value
      /// words; with the default 6 words that is 14 entries.
      /// </summary>
      void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
      {
         uint[] data = new uint[(2 * m_arraySize) + 2];

         data[0] = m_version;
         data[1] = m_arraySize;
         for (int i = 0; i < m_arraySize; ++i)
         {
            data[2 + i] = m_attrBits[i];
            data[2 + i + m_arraySize] = m_flagBits[i];
         }
         info.AddValue("DictionaryRAB", data);
      }

      private ushort m_version = 1;

      /// <summary>
      /// Rebuilds the arrays from the layout written by GetObjectData, using the stored word count
      /// to find where the value words start, at offset 2 plus that count.
      /// </summary>
      private ResultAttributeBoolDictionary(SerializationInfo info, StreamingContext context)
      {
         uint[] data = (uint[]) info.GetValue("DictionaryRAB", typeof(uint[]));

         ushort version = (ushort) data[0];
         ushort arraySize = (ushort) data[1];

         // Allocates at least 6 words even when fewer were stored, zero-filling words past the
         // stored count, so the minimum size shared with the other constructors holds.
         m_arraySize = 6;

         if (arraySize > m_arraySize)
         {
            m_arraySize = arraySize;
         }

         m_attrBits = new uint[m_arraySize];
         m_flagBits = new uint[m_arraySize];

         for (int i = 0; i < arraySize; ++i)
         {
            m_attrBits[i] = data[2 + i];
            m_flagBits[i] = data[2 + i + arraySize];
         }
         for (int i = arraySize; i < m_arraySize; ++i)
         {
            m_attrBits[i] = 0;
            m_flagBits[i] = 0;
         }
         // The count is not stored, so it is left stale and recomputed on the first use of Count.
         m_count = -1;
      }

      public ResultAttributeBoolDictionary()
      {
         m_count = -1;
         m_arraySize = 6;
         m_attrBits = new uint[m_arraySize];
         m_flagBits = new uint[m_arraySize];

         for (int i = 0; i < m_arraySize; ++i)
         {
            m_attrBits[i] = 0;
            m_flagBits[i] = 0;
         }
      }

      /// <summary>
      /// Entries go in one at a time through Add, so a key past bit 191 grows the arrays just as a
      /// later Add would.
      /// </summary>
      public ResultAttributeBoolDictionary(Dictionary<ResultAttribute, bool> source)
      {
         m_count = -1;
         m_arraySize = 6;
         m_attrBits = new uint[m_arraySize];
         m_flagBits = new uint[m_arraySize];

         for (int i = 0; i < m_arraySize; ++i)
         {
            m_attrBits[i] = 0;
            m_flagBits[i] = 0;
         }

         foreach (KeyValuePair<ResultAttribute, bool> pair in source)
         {
            this.Add(pair.Key, pair.Value);
         }
      }

      /// <summary>
      /// The number of entries in the dictionary
      /// </summary>
      /// <remarks>The number of key-value pairs in the dictionary</remarks>
      public int Count
      {
         get
         {
            // Recounts by testing all 32 bits of every presence word, then caches the result for
            // later calls.
            if (m_count < 0)
            {
               m_count = 0;
               for (int i = 0; i < m_arraySize; ++i)
               {
                  uint flag = 1;
                  for (int j = 0; j < 32; ++j)
                  {
                     if ((m_attrBits[i] & flag) > 0)
                     {
                        m_count++;
                     }
                     flag = flag << 1;
                  }
               }
            }
            return m_count;
         }
      }

      /// <summary>
      /// An existing key only gets its value bit rewritten and leaves the count unchanged; a new
      /// key may first grow both arrays, copying the old words and zeroing the rest.
      /// </summary>
      public void Add(ResultAttribute attribute, bool flag)
      {
         uint uiAttr = (uint)attribute;

         if (AttributeBit(uiAttr))
         {
            FlagBit(uiAttr, flag);
            return;
         }

         // Words needed to hold this key: attribute 200 gives 200/32 + 1 = 7, which exceeds the
         // default 6 and grows both arrays to 7 words.
         ushort newSize = (ushort)((uiAttr / 32) + 1);
         if (newSize > m_arraySize)
         {
            uint[] newAttrAry = new uint[newSize];
            uint[] newFlagAry = new uint[newSize];
            int i;
            for (i = 0; i < m_arraySize; ++i)
            {
               newAttrAry[i] = m_attrBits[i];
               newFlagAry[i] = m_flagBits[i];
            }
            for ( ; i < newSize; ++i)
            {
               newAttrAry[i] = 0;
               newFlagAry[i] = 0;
            }
            m_arraySize = newSize;
            m_attrBits = newAttrAry;
            m_flagBits = newFlagAry;
         }
         AttributeBit(uiAttr, true);   // Marks the attribute presence
         FlagBit(uiAttr, flag);    // Sets the flag for this entry
         // When the count is stale, Count recounts after the new bit is already set, so the new
         // key is counted exactly once; otherwise the cached value is bumped.
         if (m_count < 0)
         {
            m_count = (short)(this.Count);
         }
         else 
         {
            ++m_count;
         }
      }

      public bool ContainsKey(ResultAttribute attribute)
      {
         return AttributeBit((uint)attribute);
      }

      /// <summary>
      /// Reading or writing an absent key throws ArgumentOutOfRangeException; new keys must go
      /// through Add.
      /// </summary>
      public bool this[ResultAttribute attribute]
      {
         get
         {
            bool hasAttr = AttributeBit((uint)attribute);
            if (hasAttr)
            {
               return FlagBit((uint)attribute);
            }
            throw new ArgumentOutOfRangeException("attribute", attribute, "Dictionary does not contain an entry for this attribute");
         }
         set
         {
            bool hasAttr = AttributeBit((uint)attribute);
            if (hasAttr)
            {
               FlagBit((uint)attribute, value);
            }
            else
            {
               throw new ArgumentOutOfRangeException("attribute", attribute, "Dictionary does not contain an entry for this attribute");
            }
         }
      }

      /// <summary>
      /// Maps a position among present keys to its key by scanning bits in ascending order, so
      /// index 0 is the smallest present attribute; with keys 3 and 40 present, index 1 yields 40.
      /// </summary>
      public ResultAttribute this[int index]
      {
         get
         {
            if (index >= Count)
            {
               throw new ArgumentOutOfRangeException("index", index, "Exceeds the number of entries in the ResultAttributeBoolDictionary");
            }
            int nFound = -1;
            // Bit position across all words, equal to the attribute value of the bit being tested.
            int nBit = -1;
            for (int i = 0; i < m_arraySize; ++i)
            {
               uint flag = 1;
               for (int j = 0; j < 32; ++j)
               {
                  ++nBit;
                  if ((m_attrBits[i] & flag) > 0)
                  {
                     ++nFound;
                     if (nFound == index)
                     {
                        return (ResultAttribute)nBit;
                     }
                  }
                  flag = flag << 1;
               }
            }
            return 0;
         }
      }

      /// <summary>
      /// Returns a list of all supported ResultAttribute enumeration values
      /// </summary>
      /// <remarks>The list of all values supported by this dictionary. Values already present
      /// in the dictionary may be either <true/> or <false/></remarks>
      public IList<ResultAttribute> SupportedAttributes
      {
         get
         {
            IList<ResultAttribute> supported = new List<ResultAttribute>();

            // Only values defined in the ResultAttribute enumeration are checked, so the list
            // holds the defined values that are present as keys.
            foreach (ResultAttribute resultAttribute in Enum.GetValues(typeof(ResultAttribute)))
            {
               if (this.ContainsKey(resultAttribute))
               {
                  supported.Add(resultAttribute);
               }
            }
            return supported;
         }
      }

      IEnumerator IEnumerable.GetEnumerator()
      {
         return new RABIterator(this);
      }

      /// <summary>
      /// Yields boxed KeyValuePair entries of ResultAttribute and bool by position; each Current
      /// rescans the bits through the position indexer, and Dispose drops the dictionary so later
      /// MoveNext calls throw.
      /// </summary>
      public class RABIterator : IEnumerator, IDisposable
      {
         private ResultAttributeBoolDictionary m_dict;
         private int m_index = -1;

         public RABIterator(ResultAttributeBoolDictionary dictionary)
         {
            m_dict = dictionary;
         }

         #region IEnumerator Members

         object IEnumerator.Current
         {
            get
            {
               if (m_dict != null && m_index > -1)
               {
                  ResultAttribute attr = m_dict[m_index];
                  bool flag = m_dict[attr];
                  return new KeyValuePair<ResultAttribute, bool>(attr, flag);
               }
               throw new InvalidOperationException("Call to uninitialized or disposed enumerator");
            }
         }

         bool IEnumerator.MoveNext()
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
            // Running past the end returns to the before-first state, so Current throws until
            // MoveNext is called again.
            m_index = -1;
            return false;
         }

         void IEnumerator.Reset()
         {
            m_index = -1;
         }

         #endregion

         #region IDisposable Members

         void IDisposable.Dispose()
         {
            m_dict = null;
         }

         #endregion
      }
      #region Private Methods

      /// <summary>
      /// Bounds-checked read: a key beyond the allocated words is reported absent rather than
      /// indexing past the array, which ContainsKey and both indexers rely on.
      /// </summary>
      private bool AttributeBit(uint attrValue)
      {

         int idx = (int)(attrValue / 32);
         int shift = (int)(attrValue % 32);
         if (idx >= m_arraySize)
         {
            return false;
         }
         // Attribute 37 gives word 1 and shift 5, so the mask is 0x20.
         uint mask = (uint)(1 << shift);

         return (m_attrBits[idx] & mask) != 0;
      }

      /// <summary>
      /// No bounds check: the caller must already have grown the arrays to cover the key, as Add
      /// does before calling this.
      /// </summary>
      private void AttributeBit(uint attrValue, bool present)
      {
         int idx = (int)(attrValue / 32);
         int shift = (int)(attrValue % 32);
         uint mask = (uint)(1 << shift);

         if (present)
         {
            m_attrBits[idx] |= mask;
         }
         else
         {
            m_attrBits[idx] &= ~mask;
         }
      }

      /// <summary>
      /// No bounds check; it is called only after AttributeBit has confirmed the key is present and
      /// therefore within range.
      /// </summary>
      private bool FlagBit(uint attrValue)
      {
         int idx = (int)(attrValue / 32);
         int shift = (int)(attrValue % 32);
         uint mask = (uint)(1 << shift);

         return (m_flagBits[idx] & mask) != 0;
      }

      private void FlagBit(uint attrValue, bool present)
      {
         int idx = (int)(attrValue / 32);
         int shift = (int)(attrValue % 32);
         uint mask = (uint)(1 << shift);

         if (present)
         {
            m_flagBits[idx] |= mask;
         }
         else
         {
            m_flagBits[idx] &= ~mask;
         }
      }

      #endregion
   }
}
