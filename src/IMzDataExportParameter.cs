using System;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The settings of an mzData export.
    /// </summary>
    public interface IMzDataExportParameter : ICloneable
    {
        /// <summary>The export options.</summary>
        IPSetMzDataExportOptions MzDataExportOptions { get; }

        /// <summary>The MS peak filters.</summary>
        IPSetPeakFilter MsPeakFilters { get; }

        /// <summary>The MS/MS peak filters.</summary>
        IPSetPeakFilter MsMsPeakFilters { get; }

        /// <summary>The MS charge-state settings.</summary>
        IPSetChargeStateAssignment MsChargeStateParameters { get; }

        /// <summary>The MS/MS charge-state settings.</summary>
        IPSetChargeStateAssignment MsMsChargeStateParameters { get; }

        /// <summary>The TOF peak finder settings.</summary>
        IPSetTofPeakFinder TofPeakFindParameters { get; }

        /// <summary>Whether the default file name is used.</summary>
        bool UseDefaultFileName { get; }

        /// <summary>The file name.</summary>
        string FileName { get; }
    }
}
