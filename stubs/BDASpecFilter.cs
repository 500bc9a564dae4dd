// Stands in for the spectrum request of the outside raw-data access library.
using System;
using System.Linq;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// What to read as a spectrum from a data file. Two requests are equal when all their
    /// settings are.
    /// </summary>
    [Serializable]
    public class BDASpecFilter : IBDASpecFilter
    {
        /// <summary>
        /// A request with empty ranges and no scans, m/z or time ranges selected.
        /// </summary>
        public BDASpecFilter()
        {
            CollisionEnergy = new MinMaxRange();
            CompensationField = new MinMaxRange();
            DispersionField = new MinMaxRange();
            FragmentorVoltage = new MinMaxRange();
            MassRange = new MinMaxRange();
            MzOfInterestFilter = new IRange[0];
            ScanRange = new IRange[0];
            ScanIds = new int[0];
            DeviceName = string.Empty;
        }

        /// <inheritdoc/>
        public bool AverageSpectrum { get; set; }

        /// <inheritdoc/>
        public IRange CollisionEnergy { get; set; }

        /// <inheritdoc/>
        public IRange CompensationField { get; set; }

        /// <inheritdoc/>
        public IRange DispersionField { get; set; }

        /// <inheritdoc/>
        public DesiredMSStorageType DesiredMSStorageType { get; set; }

        /// <inheritdoc/>
        public string DeviceName { get; set; }

        /// <inheritdoc/>
        public bool ExtractByCycle { get; set; }

        /// <inheritdoc/>
        public IRange FragmentorVoltage { get; set; }

        /// <inheritdoc/>
        public IonPolarity IonPolarityFilter { get; set; }

        /// <inheritdoc/>
        public IonizationMode IonizationMode { get; set; }

        /// <inheritdoc/>
        public MSLevel MSLevelFilter { get; set; }

        /// <inheritdoc/>
        public MSScanType MSScanTypeFilter { get; set; }

        /// <inheritdoc/>
        public IRange MassRange { get; set; }

        /// <inheritdoc/>
        public bool MassUnits { get; set; }

        /// <inheritdoc/>
        public IRange[] MzOfInterestFilter { get; set; }

        /// <inheritdoc/>
        public long OrdinalNumber { get; set; }

        /// <inheritdoc/>
        public int[] ScanIds { get; set; }

        /// <inheritdoc/>
        public IRange[] ScanRange { get; set; }

        /// <inheritdoc/>
        public SpecType SpectrumType { get; set; }

        /// <summary>
        /// Scan method to read; 0 for all.
        /// </summary>
        public int ScanMethodNumber { get; set; }

        /// <summary>
        /// True when every setting of the other request is the same.
        /// </summary>
        public override bool Equals(object obj)
        {
            BDASpecFilter other = obj as BDASpecFilter;
            if (other == null)
            {
                return false;
            }
            return AverageSpectrum == other.AverageSpectrum
                && Equals(CollisionEnergy, other.CollisionEnergy)
                && Equals(CompensationField, other.CompensationField)
                && Equals(DispersionField, other.DispersionField)
                && DesiredMSStorageType == other.DesiredMSStorageType
                && DeviceName == other.DeviceName
                && ExtractByCycle == other.ExtractByCycle
                && Equals(FragmentorVoltage, other.FragmentorVoltage)
                && IonPolarityFilter == other.IonPolarityFilter
                && IonizationMode == other.IonizationMode
                && MSLevelFilter == other.MSLevelFilter
                && MSScanTypeFilter == other.MSScanTypeFilter
                && Equals(MassRange, other.MassRange)
                && MassUnits == other.MassUnits
                && SameRanges(MzOfInterestFilter, other.MzOfInterestFilter)
                && OrdinalNumber == other.OrdinalNumber
                && (ScanIds ?? new int[0]).SequenceEqual(other.ScanIds ?? new int[0])
                && SameRanges(ScanRange, other.ScanRange)
                && SpectrumType == other.SpectrumType
                && ScanMethodNumber == other.ScanMethodNumber;
        }

        /// <summary>
        /// Hash of the settings that identify the request most often.
        /// </summary>
        public override int GetHashCode()
        {
            return HashCode.Combine(SpectrumType, MSLevelFilter, MSScanTypeFilter, IonPolarityFilter, ScanMethodNumber);
        }

        private static bool SameRanges(IRange[] first, IRange[] second)
        {
            return (first ?? new IRange[0]).SequenceEqual(second ?? new IRange[0]);
        }
    }
}
