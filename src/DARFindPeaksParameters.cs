/*
 * Holds the inputs for a DAR peak-finding run: a required peak-filter parameter set, an optional
 * time-range restriction set, and plain numeric and flag settings. The two parameter sets are
 * exposed through the IFindPeaksParameters members. Those members let a caller look one up by its
 * exact runtime type, or replace both at once from a list. The remaining settings are read/write
 * properties with no validation.
 */
using System;
using System.Collections.Generic;

using Agilent.MassSpectrometry.DataAnalysis;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The DAR FindPeaks wants two parameter sets, the find-peaks parameter set 
    /// <see cref="IPSetPeakFilter"/>  and the restricted time range set <see cref="IPSetRangeCollection"/>.
    /// but they are packaged as ILW chromatogram parameters, so here's the packager.
    /// </summary>
    public class DARFindPeaksParameters : IFindPeaksParameters
    {
        #region private methods
        /// <summary>
        /// Required once ParameterSets is assigned, because that setter refuses a list without one.
        /// PeakFilterParameters can still overwrite this field directly, including with null.
        /// </summary>
        private IPSetPeakFilter m_Filter = null;
        /// <summary>
        /// Optional: the ParameterSets setter stores null here when the list held no range
        /// collection.
        /// </summary>
        private IPSetRangeCollection m_TimerangeRestrictions = null;
        private double m_DarZeroMass;
        private double m_DrugLinkerMass;
        private int m_MaxDARPeakNumber;
        private int m_PeakStepSize;
        private bool m_UseZeroAsPeakBaseline; 
        private bool m_UseMostAbundantPeakHeightForArea;
        private bool m_IsReducedMethodProcessing;
        #endregion

        #region IFindPeaksParameters implementation
        // (without this, Lc/Ms can't find it to pass params to..)
        public IParameterSet ParameterSetByType(Type desiredType)
        {
            // Matches on the exact runtime type, so passing an interface or base type finds
            // nothing. The filter is tested first. Null is returned when neither field matches or
            // both are null.
            if (m_Filter != null && m_Filter.GetType() == desiredType)
            {
                return m_Filter;
            }
            else if (m_TimerangeRestrictions != null && m_TimerangeRestrictions.GetType() == desiredType)
            {
                return m_TimerangeRestrictions;
            }
            return null;
        }

        // required by the interface
        public List<IParameterSet> ParameterSets
        {
            get
            {
                // A new list is built on each read, with the filter first and the range set
                // second; either slot may be null.
                List<IParameterSet> paramsList = new List<IParameterSet>();
                paramsList.Add(m_Filter);
                paramsList.Add(m_TimerangeRestrictions);
                return paramsList;
            }
            set
            {
                IPSetPeakFilter peakFilter = null;
                IPSetRangeCollection rangeCollection = null;

                // Null entries are skipped. A repeated entry of either kind is not skipped: it
                // reaches the final branch and throws unless it also matches the other kind.
                for (int i = 0; i < value.Count; i++)
                {
                    // The test is on the concrete PSetMSPeakFilter class, so any other
                    // IPSetPeakFilter implementation is rejected as an unexpected type.
                    if (value[i] is PSetMSPeakFilter && peakFilter == null)
                    {
                        peakFilter = value[i] as IPSetPeakFilter;
                    }
                    else if (value[i] is IPSetRangeCollection && rangeCollection == null)
                    {
                        rangeCollection = value[i] as IPSetRangeCollection;
                    }
                    else if (value[i] != null)
                    {
                        throw new ArgumentException("Unexpected type of ParameterSet: " + value[i].GetType().ToString());
                    }
                }
                if (peakFilter == null)
                {
                    throw new ArgumentException("Missing a required ParameterSet");
                }
                // Both fields are assigned only after the whole list has been checked, so a call
                // that throws leaves the previous sets in place.
                m_Filter = peakFilter;
                m_TimerangeRestrictions = rangeCollection; // can be null
            } // set ParameterSets
        }
        #endregion

        #region public methods
        /// <summary>
        /// Available only as a convenience for the LC/MS programmer..
        /// </summary>
        public IPSetPeakFilter PeakFilterParameters { get {return m_Filter;} set { m_Filter = value; }}
        #endregion public methods

        #region public properties
        public double DARZeroMass
        {
            get { return m_DarZeroMass; }
            set { m_DarZeroMass = value; }
        }
        public double DrugLinkerMass
        {
            get { return m_DrugLinkerMass; }
            set { m_DrugLinkerMass = value; }
        }
        public int PeakStepSize
        {
            get { return m_PeakStepSize; }
            set { m_PeakStepSize = value; }
        }
        public int MaxDARPeakNumber
        {
            get { return m_MaxDARPeakNumber; }
            set { m_MaxDARPeakNumber = value; }
        }
        public bool UseZeroAsPeakBaseline
        {
            get { return m_UseZeroAsPeakBaseline; }
            set { m_UseZeroAsPeakBaseline = value; }
        }
        public bool UseMostAbundantPeakHeightForArea
        {
            get { return m_UseMostAbundantPeakHeightForArea; }
            set { m_UseMostAbundantPeakHeightForArea = value; }
        }
        public bool IsReducedMethodProcessing
        {
            get { return m_IsReducedMethodProcessing; }
            set { m_IsReducedMethodProcessing = value; }
        }
        #endregion
    
    }
}
