using System;
using System.Runtime.Serialization.Formatters.Binary;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Main definition of parameters for XML data export.
    /// </summary>
    public class MzDataExportParameter : IMzDataExportParameter
    {
        /// <summary>
        /// Data members.
        /// </summary>
        private IPSetMzDataExportOptions m_MzDataExportOptions;
        private IPSetPeakFilter m_MsPeakFilters;
        private IPSetPeakFilter m_MsMsPeakFilters;
        private IPSetChargeStateAssignment m_MsChargeStateParameters;
        private IPSetChargeStateAssignment m_MsMsChargeStateParameters;
        private IPSetTofPeakFinder m_TofPeakFindParameters;
        private bool m_UseDefaultFileName;
        private string m_FileName;

        /// <summary>
        /// Constructor 
        /// </summary>
        public MzDataExportParameter()
        {
            // Every child parameter set starts as null and stays so until a caller assigns one.
            // Equals and the copy constructor both accept null in every slot.
            m_MzDataExportOptions = null;
            m_MsMsPeakFilters = null;
            m_MsPeakFilters = null;
            m_MsChargeStateParameters = null;
            m_MsMsChargeStateParameters = null;
            m_TofPeakFindParameters = null;
            m_UseDefaultFileName = true;
            // The file name starts empty, not null, and UseDefaultFileName starts true.
            m_FileName = string.Empty;
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="source"></param>
        public MzDataExportParameter(IMzDataExportParameter source)
        {
            // Each child set that is not null is cloned, so the copy shares no child objects with
            // the source. A null child stays null.
            if (source.MzDataExportOptions != null)
            {
                m_MzDataExportOptions = source.MzDataExportOptions.Clone();
            }
            else
            {
                m_MzDataExportOptions = null;
            }
            if (source.MsPeakFilters != null)
            {
                m_MsPeakFilters = source.MsPeakFilters.Clone();
            }
            else
            {
                m_MsPeakFilters = null;
            }
            if (source.MsMsPeakFilters != null)
            {
                m_MsMsPeakFilters = source.MsMsPeakFilters.Clone();
            }
            else
            {
                m_MsMsPeakFilters = null;
            }
            if (source.MsChargeStateParameters != null)
            {
                m_MsChargeStateParameters = source.MsChargeStateParameters.Clone();
            }
            else
            {
                m_MsChargeStateParameters = null;
            }
            if (source.MsMsChargeStateParameters != null)
            {
                m_MsMsChargeStateParameters = source.MsMsChargeStateParameters.Clone();
            }
            else
            {
                m_MsMsChargeStateParameters = null;
            }
            if (source.TofPeakFindParameters != null)
            {
                m_TofPeakFindParameters = source.TofPeakFindParameters.Clone();
            }
            else
            {
                m_TofPeakFindParameters = null;
            }
            // The string is shared with the source, which is harmless because strings are
            // immutable.
            m_UseDefaultFileName = source.UseDefaultFileName;
            m_FileName = source.FileName;
        }

        /// <summary>
        /// Returns a bool value indicating whether this IParameter instance is equal to
        /// the specified IParameter instance.
        /// </summary>
        /// <param name="other">An IParameter instance to compare to this instance.</param>
        /// <returns><see langword="true"/> if this IPParameter instance has the same values as 
        /// the specified Parameter instance; <see langword="false"/> otherwise.</returns>
        public override bool Equals(object other)
        {
            lock (this)
            {
                // An argument that is not an IMzDataExportParameter, including null, becomes null
                // here, and the typed Equals then returns false.
                return Equals(other as IMzDataExportParameter);
            }
        }

        /// <summary>
        /// Gets a hash code for this instance.
        /// </summary>
        /// <returns>A hash code for this instance.</returns>
        public override int GetHashCode()
        {
            // The hash is inherited from object, so two instances that are equal by value may
            // still hash differently.
            return base.GetHashCode();
        }

        /// <summary>
        /// Explicit implementation of ICloneable. See <see cref="Clone"/> for details.
        /// </summary>
        /// <returns>A clone of this instance.</returns>
        object ICloneable.Clone()
        {
            return MakeClone();
        }

        /// <summary>
        /// Creates a copy of this IMzDataExportParameter.
        /// </summary>
        /// <returns>A copy of this IMzDataExportParameter instance.</returns>
         private IMzDataExportParameter MakeClone()
        {
            return new MzDataExportParameter(this);
        }

        /// <summary>
        /// Property to get/set parameters for export of spectra.
        /// </summary>
        public IPSetMzDataExportOptions MzDataExportOptions 
        {
            get { return m_MzDataExportOptions; }
            set { m_MzDataExportOptions = value; }
        }

        /// <summary>
        /// Property to get/set parameters for export of spectra. 
        /// </summary>
        public IPSetPeakFilter MsPeakFilters
        {
            get { return m_MsPeakFilters; }
            set { m_MsPeakFilters = value; }
        }

        /// <summary>
        /// Property to get/set parameters for export of MS/MS spectra.
        /// </summary>
        public IPSetPeakFilter MsMsPeakFilters
        {
            get { return m_MsMsPeakFilters; }
            set { m_MsMsPeakFilters = value; }
        }

        /// <summary>
        /// Property to get/set parameters for export of MS charge states.
        /// </summary>
        public IPSetChargeStateAssignment MsChargeStateParameters
        {
            get { return m_MsChargeStateParameters; }
            set { m_MsChargeStateParameters = value; }
        }

        /// <summary>
        /// Property to get/set parameters for export of MS/MS charge states.
        /// </summary>
        public IPSetChargeStateAssignment MsMsChargeStateParameters
        {
            get { return m_MsMsChargeStateParameters; }
            set { m_MsMsChargeStateParameters = value; }
        }

        /// <summary>
        /// Property to get/set parameters for TOF-based peak finding.
        /// </summary>
        public IPSetTofPeakFinder TofPeakFindParameters
        {
            get { return m_TofPeakFindParameters; }
            set { m_TofPeakFindParameters = value; }
        }

        /// <summary>
        /// Property to get/set the flag indicating to use default folder and file name.
        /// </summary>
        public bool UseDefaultFileName
        {
            get { return m_UseDefaultFileName; }
            set { m_UseDefaultFileName = value; }
        }

        /// <summary>
        /// Property to get/set the file name (including path) for the export file.
        /// </summary>
        public string FileName
        {
            get { return m_FileName; }
            set { m_FileName = value; }
        }

        /// <summary>
        /// Standard way to clone.
        /// </summary>
        /// <returns>The cloned clone.</returns>
        public IMzDataExportParameter Clone()
        {
            return MakeClone();
        }

        /// <summary>
        /// Determines whether two export parameter instances are equal.
        /// </summary>
        /// <param name="other">The other export parameter instance</param>
        /// <returns>True if the values are the same.</returns>
        public bool Equals(IMzDataExportParameter other)
        {
            bool ret = true;
            // This cast repeats the parameter's own type, so it only passes null through.
            IMzDataExportParameter that = other as IMzDataExportParameter;
            if (that == null)
            {
                ret = false;
            }
            else
            {
                // The null checks make two null children equal, and make one null child against
                // one set child unequal. When this side is null, the other side's Equals is never
                // called.
                if (this.m_MzDataExportOptions != null)
                {
                    if (!(this.m_MzDataExportOptions.Equals(that.MzDataExportOptions)))
                    {
                        ret = false;
                    }
                }
                else if (that.MzDataExportOptions != null)
                {
                    ret = false;
                }
                if (this.m_MsPeakFilters != null)
                {
                    if (!(this.m_MsPeakFilters.Equals(that.MsPeakFilters)))
                    {
                        ret = false;
                    }
                }
                else if (that.MsPeakFilters != null)
                {
                    ret = false;
                }
                if (this.m_MsMsPeakFilters != null)
                {
                    if (!(this.m_MsMsPeakFilters.Equals(that.MsMsPeakFilters)))
                    {
                        ret = false;
                    }
                }
                else if (that.MsMsPeakFilters != null)
                {
                    ret = false;
                }
                if (this.m_MsChargeStateParameters != null)
                {
                    if (!(this.m_MsChargeStateParameters.Equals(that.MsChargeStateParameters)))
                    {
                        ret = false;
                    }
                }
                else if (that.MsChargeStateParameters != null)
                {
                    ret = false;
                }
                if (this.m_MsMsChargeStateParameters != null)
                {
                    if (!(this.m_MsMsChargeStateParameters.Equals(that.MsMsChargeStateParameters)))
                    {
                        ret = false;
                    }
                }
                else if (that.MsMsChargeStateParameters != null)
                {
                    ret = false;
                }
                if (this.m_TofPeakFindParameters != null)
                {
                    if (!(this.m_TofPeakFindParameters.Equals(that.TofPeakFindParameters)))
                    {
                        ret = false;
                    }
                }
                else if (that.TofPeakFindParameters != null)
                {
                    ret = false;
                }
                // The file name is compared even when UseDefaultFileName is true, so two sets that
                // differ only in a file name that is not used still compare unequal.
                if ((this.m_UseDefaultFileName != that.UseDefaultFileName) ||
                    (this.m_FileName != that.FileName))
                {
                    ret = false;
                }
            }

            // Every field is checked even after one difference is found, so the cost does not
            // depend on where the difference is.
            return ret;
        }
    }
}
