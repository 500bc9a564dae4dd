/*
 * Declares a cloneable fragment ion record holding observed m/z, height, retention time,
 * instrument settings, library values, and a confirmation flag with notes. Since no typed Clone is
 * declared here, ICloneable.Clone returns object.
 */
using System;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A fragment ion found for a compound.
    /// </summary>
    public interface IFragmentIonInfo : ICloneable
    {
        double MZ { get; set; }
        double Height { get; set; }
        double RetentionTime { get; set; }
        double RetentionTimeDiff { get; set; }
        double CoeultionScore { get; set; }
        string FragmentIonsNotes { get; set; }
        double FragmentorVoltage { get; set; }
        double CollisionEnergy { get; set; }
        double SignalToNoise { get; set; }
        bool IonConfirmed { get; set; }
        string FragIonParentCpdName { get; set; }
        FragmentIonSource FragIonSource { get; set; }
        /// <summary>
        /// This is the only method here; it takes the disqualification note as its sole argument.
        /// </summary>
        void DisqualifyFragIon(string disQnote);
        string DbCpdName { get; set; }
        double LibY { get; set; }
        double LibMZ { get; set; }
        double ObservedPkHeight { get; set; }
    }
}
