/*
 * Holds one process-wide set of plot title definitions, created with defaults on first read, and
 * records when it was created or last replaced.
 */
namespace Agilent.MassSpectrometry.DataAnalysis
{
   using System;

   public class PlotTitlePolicy
   {
      private static DateTime m_lastModificationTime;
      private static IPSetPlotTitleDefinitions m_pset;

      public static IPSetPlotTitleDefinitions TitlePSet
      {
         get
         {
            if (m_pset == null)
            {
               m_pset = new PSetPlotTitleDefinitions();
               m_lastModificationTime = DateTime.Now;
            }
            return m_pset;
         }
         set
         {
            // Stores value.Clone(), not value itself; a null value throws.
            m_pset = value.Clone();
            m_lastModificationTime = DateTime.Now;
         }
      }

      public static DateTime LastModificationTime
      {
         get
         {
            return PlotTitlePolicy.m_lastModificationTime;
         }
      }

   }
}
