using System.Collections;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A list of plot annotations.
    /// </summary>
    public interface IAnnotationList
    {
        /// <summary>
        /// Gets the annotations.
        /// </summary>
        IList Annotations { get; }
    }
}
