// Stands in for the compound database search results of the outside compound database library.
using System.Collections.Generic;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Results of a compound database search: one hit list for each searched m/z.
    /// </summary>
    public interface ICpdDbSearchResults : IEnumerable<ICpdDbSearchHitList>
    {
    }
}
