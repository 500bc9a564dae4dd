using System;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A data file selected for batch extraction.
    /// </summary>
    public interface IBatchExtractorFileSelect : ICloneable
    {
        /// <summary>The data file.</summary>
        string FileName { get; set; }

        /// <summary>Whether the file is shown after extraction.</summary>
        bool AutoShow { get; set; }

        /// <summary>Makes a copy of the selection.</summary>
        new IBatchExtractorFileSelect Clone();
    }
}
