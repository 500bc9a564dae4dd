namespace Agilent.MassSpectrometry.DataAnalysis
{
   /// <summary>
   /// Provides a way to cycle through the standard lines.
   /// </summary>
   /// <remarks>This class can return a sequence of line defintions.
   /// It remembers the last line returned for each "key", and returns
   /// lines in order in successive requests.  Several keys implies
   /// several independent sequences.
   /// </remarks>
   [System.Serializable]
   public class LineCycle
   {
      /// <summary>
      /// The version number
      /// </summary>
      int m_version;
      /// <summary>
      /// Each key maps to the index of the line it last returned; -1 means the next call yields
      /// line 0.
      /// </summary>
      IPSetLineDefinitions m_lineSet;
      System.Collections.Generic.Dictionary<string, int> m_keyDictionary;

      /// <summary>
      /// Blank constructor.
      /// </summary>
      public LineCycle()
      {
         // Default set built from the argument 3; its meaning is defined by PSetLineDefinitions.
         m_lineSet = new PSetLineDefinitions(3);
         m_keyDictionary = new System.Collections.Generic.Dictionary<string, int>();
      }

      /// <summary>
      /// Constructor.
      /// </summary>
      /// <remarks>The constructor accepts a single parameter that is
      /// a reference to the collection or cycle of line defintions.
      /// </remarks>
      public LineCycle(IPSetLineDefinitions lineSet)
      {
         // The set is cloned so that later changes by the caller do not affect the cycles; the
         // property setter below stores its value without cloning.
         m_lineSet = lineSet.Clone();
         m_keyDictionary = new System.Collections.Generic.Dictionary<string, int>();
      }

      /// <summary>
      /// The IPSetLineDefinitions object used for definining the cycle
      /// </summary>
      /// <remarks>Setting the PSetLineDefinition resets all cycles.</remarks>
      public IPSetLineDefinitions PSetLineDefinitions
      {
         get { return m_lineSet; }
         set
         {
            // All cycles are reset because the stored indices may exceed the new set's ListCount.
            m_lineSet = value;
            // Keys are copied to a list first because assigning through the indexer while
            // enumerating the dictionary would invalidate the enumerator.
            System.Collections.Generic.List<string> keys = new System.Collections.Generic.List<string>();
            foreach (System.Collections.Generic.KeyValuePair<string, int> pair in m_keyDictionary)
            {
               keys.Add(pair.Key);
            }
            for (int i = 0; i < keys.Count; ++i)
            {
               m_keyDictionary[keys[i]] = -1;
            }
         }
      }

      /// <summary>
      /// Get the next line definition in the cycle.
      /// </summary>
      /// <remarks>Obtains the "next" line definition if
      /// the cycle has been initialized.  If the cycle
      /// has not been initialized, the first line is
      /// returned.
      /// </remarks>
      public ILineDefinition NextLine(string cycleKey)
      {
         if (!m_keyDictionary.ContainsKey(cycleKey))
         {
            // An unknown key creates a new cycle at -1, so its first call returns line 0.
            ResetCycle(cycleKey);
         }

         int index = m_keyDictionary[cycleKey];

         // The index wraps to 0 after the last line. With three lines the sequence is 0, 1, 2, 0,
         // and so on. An empty set would still request index 0.
         if (++index >= m_lineSet.ListCount)
         {
            index = 0;
         }
         // NOTE A LineDefinition is basically an Color value and an enum, so who cares if it's read/write
         // The LineDefinitions is what needs to be ReadOnly so I don't care if LineDefinition is read/write
#pragma warning disable 0618
         ILineDefinition lineDefinition = m_lineSet.GetLineDefinition(index);
#pragma warning restore 0618
         // The index is stored only after the lookup succeeds, so a throwing GetLineDefinition
         // leaves the cycle unchanged.
         m_keyDictionary[cycleKey] = index;
         return lineDefinition;
      }

      /// <summary>
      /// Resets the cycle for the specified key.
      /// </summary>
      /// <remarks>After resetting the cycle, the next call to NextLine
      /// will return the first line in the cycle.
      /// </remarks>
      public void ResetCycle(string cycleKey)
      {
         if (m_keyDictionary.ContainsKey(cycleKey))
         {
            m_keyDictionary[cycleKey] = -1;
         }
         else
         {
            m_keyDictionary.Add(cycleKey, -1);
         }
      }

      /// <summary>
      /// Resets all cycles.
      /// </summary>
      public void ResetAllCycles()
      {
         // Keys are snapshotted because ResetCycle writes to the dictionary being enumerated.
         System.Collections.Generic.List<string> keys = new System.Collections.Generic.List<string>();
         foreach (System.Collections.Generic.KeyValuePair<string, int> pair in m_keyDictionary)
         {
            keys.Add(pair.Key);
         }

         foreach (string key in keys)
         {
            ResetCycle(key);
         }
      }

      /// <summary>
      /// Removes the cycle.
      /// </summary>
      /// <remarks>Removes the cycle for the specified key.
      /// </remarks>
      public void RemoveCycle(string cycleKey)
      {
         if (m_keyDictionary.ContainsKey(cycleKey))
         {
            m_keyDictionary.Remove(cycleKey);
         }
      }
   }
}
