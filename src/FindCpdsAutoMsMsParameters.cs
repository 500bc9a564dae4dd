using System;
using System.Xml.Serialization;

using Agilent.MassSpectrometry.DataAnalysis;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// class for encapsulating Parameters for Find Compounds Auto MS/MS Algorithm
    /// through the UI layer
    /// </summary>
    public class FindCpdsAutoMsMsParameters : IFindCompoundsParameters
    {
        /// <summary>
        /// The data access, background spectra and parameter sets all start as null and are never
        /// validated here, so consumers must check them before use.
        /// </summary>
        IDataAccess m_dataAccess = null;
        IMassSpectrum[] m_BackgroundMassSpectrum = null;

        IPSetRangeCollection m_timeRangeFilters = null;
        IPSetExcludeMass m_excludeMasses = null;
        IPSetPeakFilter m_chromPeakFilters = null;
        IPSetFindCpdsAutoMsMs m_pSetAutoMsMs = null;


        /// <summary>
        /// Constructor
        /// </summary>
        public FindCpdsAutoMsMsParameters()
        {
        }

        #region ImplementationOfInterface_IFindCompoundsParameters

        /// <summary>
        /// Numbering starts at 1 by default; the setter accepts any value, including zero or
        /// negatives, without checking.
        /// </summary>
        int m_NextCompoundNumber = 1;
        int m_NextGroupNumber = 1;
        /// <summary>
        /// Defaults to an empty string rather than null, so callers can read the name without a
        /// null check until someone assigns null.
        /// </summary>
        string m_analysisFileName = string.Empty;

        /// <summary>
        /// First number that will be assigned to the compounds found by the Method.
        /// </summary>
        public int FirstCompoundNumber
        {
            // Despite the property name, this returns the "next" compound number field, so whoever
            // assigns numbers during extraction may advance it past the first value.
            get { return m_NextCompoundNumber; }
            set { m_NextCompoundNumber = value; }
        }

        /// <summary>
        /// First group Id that will be assigned to mass features found for the compounds
        /// found by the Method.
        /// </summary>
        public int FirstGroupNumber
        {
            get { return m_NextGroupNumber; }
            set { m_NextGroupNumber = value; }
        }

        /// <summary>
        /// Name of the analysis file from which we are extracting the compounds.
        /// </summary>
        public string AnalysisFileName
        {
            get { return m_analysisFileName; }
            set { m_analysisFileName = value; }
        }

        /// <summary>
        /// Data access to use when extracting the compounds from the analysis file.
        /// </summary>
        public IDataAccess DataAccess
        {
            get { return m_dataAccess; }
            set { m_dataAccess = value; }
        }

        /// <summary>
        /// Time range filters to use when extracting the compounds.
        /// These filters define the ranges where data will be extracted from the data file.
        /// </summary>
        public IPSetRangeCollection TimeRangeFilters
        {
            get { return m_timeRangeFilters; }
            set { m_timeRangeFilters = value; }
        }

        /// <summary>
        /// Background spectra to be subtracted from the compound feature spectra.
        /// This is an optional pre-processing step.
        /// </summary>
        public IMassSpectrum[] BackgroundSpectrum
        {
            get { return m_BackgroundMassSpectrum; }
            set { m_BackgroundMassSpectrum = value; }
        }

        /// <summary>
        /// Parameters to use for the IFindCompounds algorithm.
        /// </summary>
        public IPSetFindCpdsAutoMsMs FindCpdParameters
        {
            get { return m_pSetAutoMsMs; }
            set { m_pSetAutoMsMs = value; }
        }

        /// <summary>
        /// Set of excluded masses to ignore when performing MS-Peak detection.
        /// </summary>
        public IPSetExcludeMass ExcludedMasses
        {
            get { return m_excludeMasses; }
            set { m_excludeMasses = value; }
        }

        /// <summary>
        /// Chromatogram peak filters to be applied during compound identification.
        /// </summary>
        public IPSetPeakFilter ChromatogramPeakFilters
        {
            get { return m_chromPeakFilters; }
            set
            {
                // The "as" cast yields null both for a null value and for any filter that is not a
                // PSetChromPeakFilter, so this setter rejects null as well as other filter kinds,
                // and the field can never be cleared back to null.
                PSetChromPeakFilter filter = (value as PSetChromPeakFilter);
                if (filter == null)
                    throw new ArgumentException("Peak filters for FindCpdsAutoMsMsParameter must be of type PSetChromPeakFilter.");

                // The field is only assigned after the type check passes, so a rejected value
                // leaves the previous filters in place.
                m_chromPeakFilters = value;
            }
        }

        #endregion ImplementationOfInterface_IFindCompoundsParameters
    }
}
