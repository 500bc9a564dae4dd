using System.Drawing;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// An item that adds annotations to plots.
    /// </summary>
    public interface IPlotItemAnnotation
    {
        /// <summary>
        /// Adds annotations for the items to the plot preferences.
        /// </summary>
        void SetPlotAnnotations(IPlotPreferences preferences, string annotationListKey, ItemsToAnnotate whichItems, Color annotationColor);
    }
}
