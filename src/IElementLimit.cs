using System;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The lowest and highest count of an element.
    /// </summary>
    public interface IElementLimit
    {
        String Element { get; set; }
        long MinimumNumber { get; set; }
        long MaximumNumber { get; set; }
        bool IsValid();
        IElementLimit Clone();
        bool Equals(IElementLimit other);
    }
}
