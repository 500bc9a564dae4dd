using System.Drawing;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A parameter holding a color.
    /// </summary>
    public interface IColorParameter : IParameter
    {
        /// <summary>The value.</summary>
        Color Value { get; set; }

        /// <summary>The default value.</summary>
        Color DefaultValue { get; }
    }
}
