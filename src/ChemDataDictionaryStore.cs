using System;
using System.Collections.Generic;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// ChemDataDictionary store for tracking and serving changes in ChemDataDictionary accepted on this
    /// instrument.
    /// </summary>
    public static class ChemDataDictionaryStore
    {
        private static readonly Object threadLock = new Object();
        private static IChemDataDictionary m_Dictionary;
        private static DateTime timeStamp;


        /// <summary>
        /// Returns the most recent unique instance of the Dictionary containing a copy of consolidated chemical
        /// information.
        /// </summary>
        public static IChemDataDictionary Dictionary
        { 
            get 
            {
                InitializeDD(); 
                return m_Dictionary;
             }
        }

        /// <summary>
        /// Returns true when the dictionary on disk is newer than the stored stamp or than the
        /// given time. The next read of the dictionary then rebuilds it.
        /// </summary>
        public static bool CheckTimeStamp(DateTime lastWriteTime)
        {  
            lock (threadLock)
            {
                DateTime trackedTime = ChemDataDictionary.GetLatestDictionaryWriteTime();
 
                return (timeStamp < trackedTime) || (lastWriteTime < trackedTime);
            }
        }

        /// <summary>
        /// Returns the most recent unique instance of the Dictionary containing copies of method-based
        /// chemical information.
        /// </summary>
        public static IChemDataDictionaryOverrides MethodDictionary
        {
            get
            {
                InitializeDD();
                return m_Dictionary as IChemDataDictionaryOverrides;
            }
        }
        /// <summary>
        /// All creation and replacement happens under the lock, so concurrent readers never build
        /// two dictionaries at once.
        /// </summary>
        private static void InitializeDD()
        { 
            lock (threadLock)
            {
                if (m_Dictionary == null)
                {
                    m_Dictionary = new ChemDataDictionary();
                    timeStamp = ChemDataDictionary.GetLatestDictionaryWriteTime();
                }
                else
                {
                    // When the file changed, a fresh dictionary is loaded but the method-level
                    // overrides of the old one are carried over.
                    DateTime latestWriteTime = ChemDataDictionary.GetLatestDictionaryWriteTime();
                    if (CheckTimeStamp(latestWriteTime))
                    {
                        timeStamp = latestWriteTime;
                        IChemDataDictionaryOverrides iDD = m_Dictionary as IChemDataDictionaryOverrides;
                        IMethodCDD iMethodCDD = iDD.MethodCDDInformation;  // keep the method CDD only
                        m_Dictionary = new ChemDataDictionary();
                        iDD = m_Dictionary as IChemDataDictionaryOverrides;
                        iDD.MethodCDDInformation = iMethodCDD;
                    }
                }
            }
        }
    }
}
