/*
 * Describes one compound found in a single data file: its number and names, the algorithm that
 * found it, polarity, timing, size values, charge range and base or significant ion m/z. Through
 * its base interfaces, the same object also carries result attributes, unit and precision
 * conversion, and shifting of times to a device delay. Mass, Volume, IonCount and
 * SaturationWarning are get-only, so callers can read them but cannot set them through this
 * interface.
 */
using System;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A compound found in a data file.
    /// </summary>
    public interface ICompound : IResultAttributes, IConvertibleValueContainer, IDelayTimeContainer
    {
        int CompoundNumber { get; set; }
        string CompoundName { get; set; }
        string AlgorithmName { get; set; }
        string DataFileName { get; set; }
        CpdMiningAlgorithm CpdMiningAlgorithm { get; set; }
        CpdSpectralTypes CpdSpectralTypes { get; set; }
        IAcqMetaData AcquisitionMetaData { get; set; }
        IonPolarity IonPolarity { get; set; }
        double Mass { get; }
        double RetentionTime { get; set; }
        double StartTime { get; set; }
        double EndTime { get; set; }
        double Abundance { get; set; }
        double Area { get; set; }
        double Height { get; set; }
        double Width { get; set; }
        double Volume { get; }
        int IonCount { get; }
        bool SaturationWarning { get; }
        double BasePeakMz { get; set; }
        double SignificantIonMz { get; set; }
        int MinZ { get; set; }
        int MaxZ { get; set; }
        int ZCount { get; set; }
        /// <summary>
        /// The algorithm type is passed alongside the details, which also expose their own
        /// AlgorithmType.
        /// </summary>
        void SetCpdDetails(Type algorithmType, ICpdDetails details);
        ICompound Clone();
    }
}
