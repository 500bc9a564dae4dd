using System;
using System.Collections.Generic;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A list of compared compounds.
    /// </summary>
    public interface IDifferentialCompoundList : IList<IDifferentialCompound>, ICloneable
    {
    }
}
