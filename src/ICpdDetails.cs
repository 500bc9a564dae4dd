using System;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Algorithm-specific details of a compound.
    /// </summary>
    public interface ICpdDetails
    {
        Type AlgorithmType { get; }
    }
}
