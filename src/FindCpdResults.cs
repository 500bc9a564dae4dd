using System;

using Agilent.MassSpectrometry.DataAnalysis;

namespace Agilent.MassSpectrometry.DataAnalysis
{
   #region cpdResult

   /// <summary>
   /// A class to hold the found compounds and the data in which the
   /// compound was found for use in the FindCpd Chemstation Plugin.
   /// 
   /// This is not a public API, but only for the FindCpd Chemstaion 
   /// plugin.
   /// </summary>
   public class CpdResult : ICpdResult
   {
      private ICompound m_compound;
      private ICoreList<IFXData> m_fxDataList;
      private IChromatogram m_keyChromatogram;
      private int m_peakKey;

      #region Constructors

      /// <summary>
      /// This contructor creates an empty result with no compound and no fXData.
      /// </summary>
      public CpdResult()
      {
         m_compound = null;
         m_fxDataList = null;
         m_keyChromatogram = null;
         m_peakKey = 0;
      }

      /// <summary>
      /// The full contructor.
      /// 
      /// The intent is that this contructor
      /// takes valid found compounds and the
      /// corresponding data in which they
      /// were foound.
      /// </summary>
      /// <param name="compound">
      /// ICompound Object, the found compound.
      /// </param>
      /// <param name="fxDataList">
      /// IFXData Object, these are the chromatograms
      /// to which the found compounds corresponds
      /// to. These IFXData Objects can contain
      /// either chromatograms or Spectra.
      /// </param>
      public CpdResult(ICompound compound,
                       ICoreList<IFXData> fxDataList,
                       IChromatogram keyChrom,
                       int pkKey)
      {
         m_compound = compound;
         m_fxDataList = fxDataList;
         m_keyChromatogram = keyChrom;
         m_peakKey = pkKey;
      }
      #endregion

      #region AddFxData

      /// <summary>
      /// Add the FxData to the list instance variable.  This
      /// is the data that corresponds to the compound
      /// </summary>
      /// <param name="fxData">
      /// A IFXData Object, this will be the fXData
      /// that lead to the compound.
      /// </param>
      public void AddFxData(IFXData fxData)
      {
         // Adds to the shared list, so the list passed to the constructor also changes.
         if (m_fxDataList == null)
            m_fxDataList = new CoreList<IFXData>();
         m_fxDataList.Add(fxData);
      }
      #endregion

      #region ICpdResult Members

      ICompound ICpdResult.Compound
      {
         get
         {
            return m_compound;
         }
         set
         {
            m_compound = value;
         }
      }

      ICoreList<IFXData> ICpdResult.FxDataList
      {
         get
         {
            return m_fxDataList;
         }
         set
         {
            m_fxDataList = value;
         }
      }

      IChromatogram ICpdResult.KeyChromatogram
      {
         get
         {
            return m_keyChromatogram;
         }
         set
         {
            m_keyChromatogram = value;
         }
      }

      int ICpdResult.PeakKey
      {
         get
         {
            return m_peakKey;
         }
         set
         {
            m_peakKey = value;
         }
      }
      #endregion
   }
   #endregion

   #region FindCpdResults
   /// <summary>
   /// A class to hold the results of a FindCompounds Operation in the FindCpds Chemstaion
   /// Plugin.
   /// 
   /// This is not a public API class.
   /// </summary>
   public class FindCpdResults
      : IFindCpdResults
   {
      private ICoreList<ICpdResult> m_cpdResultList;
      private ICoreList<IChromatogram> m_overallChromList;
      private ICoreList<IFXData> m_grpRawSpectra;
      private int m_maxUsedGrpNumber;

      /// <summary>
      /// A default contructor.
      /// </summary>
      public FindCpdResults()
      {
         m_cpdResultList = new CoreList<ICpdResult>();
         m_grpRawSpectra = null;
         m_overallChromList = null;
         m_maxUsedGrpNumber = 0;
      }

      #region IFindCpdResults Members

      /// <summary>
      /// ICoreList<ICpdResult> Object, this is the CpdResults that have
      /// been found by the FindCpds Chemstation Plugin.
      /// </summary>
      public ICoreList<ICpdResult> CpdResultList
      {
         get { return m_cpdResultList; }
         set { m_cpdResultList = value; }
      }

      /// <summary>
      /// An int value of the Maximum group number that was used
      /// during the current FindCompopunds Operation.
      /// </summary>
      public int MaxUsedGroupNumber
      {
         get { return m_maxUsedGrpNumber; }
         set { m_maxUsedGrpNumber = value; }
      }

      /// <summary>
      /// ICoreList<IFXData>, the raw spectra being extracted
      /// around identified group peaks. 
      /// 
      /// Setting of this variable is not
      /// required unless it will be displayed.
      /// </summary>
      public ICoreList<IFXData> GrpRawSpectra
      {
         get { return m_grpRawSpectra; }
         set { m_grpRawSpectra = value; }
      }

      /// <summary>
      /// This is a list of the TICs reflecting the over all chromatograms included.  They have had the document peak filter applied and have had
      /// integrated peaks removed which are from the included ranges.  This every only gets set if the document peak filter is set to turn anything on (not set to just a synthetic peak) and is not
      /// required unless it will be displayed.
      /// </summary>
      public ICoreList<IChromatogram> OverallChromatograms
      {
         get { return m_overallChromList; }
         set { m_overallChromList = value; }
      }

      #endregion
   }
   #endregion
}
