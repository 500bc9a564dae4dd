/*
 * Carries every setting a find-compounds-by-formula run needs: the analysis file and data access,
 * integration, peak filtering, spectrum extraction, TOF peak finding, charge state assignment,
 * time ranges and the compound database accessor. The file name, data access and first compound
 * and group numbers are reachable only through an IFindCompoundsParameters reference, while the
 * parameter sets are public properties. Most setters store the value as given. The two peak filter
 * setters and the spectrum extraction setter check the type first and throw ArgumentException
 * instead of storing a value of the wrong kind.
 */
using System;

using Agilent.MassSpectrometry.DataAnalysis;

namespace Agilent.MassSpectrometry.DataAnalysis
{
   /// <summary>
   /// This class supports the passing of paramters needed to do Find Compounds by
   /// Formula.  This file was designed to isolate more of the things needed to do
   /// compound identifification.
   /// <para>
   /// This class only has a default contructor and getters and setters for through its
   /// properties.
   /// </para>
   /// </summary>
   public class FindCpdsByFormulaParameters
      : IFindCompoundsParameters
   {
      /// <summary>
      /// With no constructor, each field starts null or zero until a caller sets it, so readers
      /// must allow for unset parameter sets.
      /// </summary>
      private string m_analysisFileName;
      private IDataAccess m_dataAccess;
      private int m_firstCompoundNumber;
      private int m_firstGroupNumber;
      private IPSetFindCpdsFormula m_psetFindCpdsFormula;
      /// <summary>
      /// Separate slots for positive and negative probable species, each set independently through
      /// its own property.
      /// </summary>
      private IPSetProbableSpecies m_psetProbableSpecies_Pos;
      private IPSetProbableSpecies m_psetProbableSpecies_Neg;
      private IPSetExcludeMass m_psetExcludeMass;

      private IPSetIntegratorSelection m_psetIntegratorSelection;
      private IPSetRTEIntegrator m_psetRTEIntegrator;
      private IPSetPeakFilter m_psetPeakFilter_Chrom;

      private IPSetPeakSpectrumExtraction m_psetPeakspectrumExtraction;

      private IPSetTofPeakFinder m_psetTofPeakFinder;
      private IPSetPeakFilter m_psetPeakFilter_MS;
      private IPSetChargeStateAssignment m_psetChargeStateAssignment;

      private IPSetRangeCollection m_psetTimeRangeFilters;

      private ICpdDbAccessor m_cpdDbAccessor;

      #region IFindCompoundsParameters Members

      /// <summary>
      /// Explicit interface implementation: these four members are hidden on a
      /// FindCpdsByFormulaParameters variable and must be reached through IFindCompoundsParameters.
      /// </summary>
      string IFindCompoundsParameters.AnalysisFileName
      {
         get { return m_analysisFileName; }
         set { m_analysisFileName = value; }
      }

      IDataAccess IFindCompoundsParameters.DataAccess
      {
         get { return m_dataAccess; }
         set { m_dataAccess = value; }
      }

      int IFindCompoundsParameters.FirstCompoundNumber
      {
         get { return m_firstCompoundNumber; }
         set { m_firstCompoundNumber = value; }
      }

      int IFindCompoundsParameters.FirstGroupNumber
      {
         get { return m_firstGroupNumber; }
         set { m_firstGroupNumber = value; }
      }

      #endregion

      public IPSetFindCpdsFormula PSetFindCpdsFormula
      {
        get { return m_psetFindCpdsFormula; }
        set { m_psetFindCpdsFormula = value; }
      }

      public IPSetProbableSpecies PositiveProbableSpecies
      {
         get { return m_psetProbableSpecies_Pos; }
         set { m_psetProbableSpecies_Pos = value; }
      }

      public IPSetProbableSpecies NegativeProbableSpecies
      {
         get { return m_psetProbableSpecies_Neg; }
         set { m_psetProbableSpecies_Neg = value; }
      }

      public IPSetExcludeMass PSetExcludeMass
      {
        get { return m_psetExcludeMass; }
        set { m_psetExcludeMass = value; }
      }

      public IPSetIntegratorSelection PSetIntegratorSelection
      {
         get { return m_psetIntegratorSelection; }
         set { m_psetIntegratorSelection = value; }
      }

      public IPSetRTEIntegrator PSetRteIntegrator
      {
         get { return m_psetRTEIntegrator; }
         set { m_psetRTEIntegrator = value; }
      }

      public IPSetPeakFilter PSetPeakFilterChromatogram
      {
         get { return m_psetPeakFilter_Chrom; }
         set
         {
            // Chromatogram and MS filters share IPSetPeakFilter, so the concrete type is checked
            // here. Null also fails the is test and throws, so this field cannot be cleared
            // through the setter.
            if (value is PSetChromPeakFilter)
            {
               m_psetPeakFilter_Chrom = value;
            }
            else
            {
               throw new ArgumentException("Parameter must be of type PSetChromPeakFilter");
            }
         }
      }

      public IPSetPeakSpectrumExtraction PSetPeakSpectrumExtraction
      {
         get { return m_psetPeakspectrumExtraction; }
         set
         {
            // Only the concrete PSetPeakSpectrumExtraction is checked; null or any other
            // implementation is stored without inspection.
            if (value is PSetPeakSpectrumExtraction)
            {
               PSetPeakSpectrumExtraction ps = value as PSetPeakSpectrumExtraction;
               // A PSetPeakSpectrumExtraction set for any type other than MS throws before
               // assignment, leaving the earlier value in place.
               if (ps.PeakSpectrumType != PeakSpectrumDataType.MS)
               {
                  throw new ArgumentException("Parameter should be designated for MS usage");
               }
            }

            m_psetPeakspectrumExtraction = value;
         }
      }

      public IPSetTofPeakFinder IPSetTofPeakFinder
      {
        get { return m_psetTofPeakFinder; }
        set { m_psetTofPeakFinder = value; }
      }

      public IPSetPeakFilter PSetPeakFilterMsSpectrum
      {
         get { return m_psetPeakFilter_MS; }
         set
         {
            // Mirror of the chromatogram filter check: only a PSetMSPeakFilter is kept, and null
            // or a PSetChromPeakFilter throws.
            if (value is PSetMSPeakFilter)
            {
               m_psetPeakFilter_MS = value;
            }
            else
            {
               throw new ArgumentException("Parameter must be of type PSetMSPeakFilter");
            }
         }
      }

      public IPSetChargeStateAssignment PSetChargeStateAssignment
      {
        get { return m_psetChargeStateAssignment; }
        set { m_psetChargeStateAssignment = value; }
      }

      public IPSetRangeCollection PsetTimeRangeFilters
      {
        get { return m_psetTimeRangeFilters; }
        set { m_psetTimeRangeFilters = value; }
      }

      /// <summary>
      /// Stored as given with no check; null is accepted.
      /// </summary>
      public ICpdDbAccessor CpdDbAccessor
      {
        get { return m_cpdDbAccessor; }
        set { m_cpdDbAccessor = value; }
      }

   }
}
