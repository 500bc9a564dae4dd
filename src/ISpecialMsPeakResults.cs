using System;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A result that holds details of selected mass spectral peaks.
    /// </summary>
    public interface ISpecialMsPeakResults : IResult, ICloneable
    {
        new ISpecialMsPeakResults Clone();
        ICoreList<IMsPeakInfo> PeakInfo { get; set; }
    }
}
