/*
 * Serializable record of one scan's ID, retention time and total ion current, read and written
 * through plain properties.
 */
using System;

namespace Agilent.MassSpectrometry.DataAnalysis
{
   [Serializable]
   public class AutoMsMsScanInfo
   {
      private int m_version;
      private long m_scanID;
      private double m_rt;
      private double m_tic;

      /// <summary>
      /// All three values start at -1, which marks them as not yet set until a caller assigns them.
      /// </summary>
      public AutoMsMsScanInfo()
      {
         m_scanID = -1;
         m_rt = -1;
         m_tic = -1;
      }

      public double RT
      {
         get { return m_rt; }
         set { m_rt = value; } // min
      }

      public long ScanID
      {
         get { return m_scanID; }
         set { m_scanID = value; }
      }

      public double TIC
      {
         get { return m_tic; }
         set { m_tic = value; }
      }
   }
}
