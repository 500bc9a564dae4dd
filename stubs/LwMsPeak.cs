// Stands in for the lightweight mass spectrum peak of the outside raw-data access library.
using System;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A mass spectrum peak whose attributes may or may not be set.
    /// </summary>
    [Serializable]
    public class LwMsPeak : LwPeak, ILwMsPeak
    {
        /// <summary>
        /// Creates a peak with no attribute set and X in m/z.
        /// </summary>
        public LwMsPeak()
        {
            XIsMz = true;
        }

        /// <summary>
        /// Copies the source peak.
        /// </summary>
        public LwMsPeak(LwMsPeak source)
            : base(source)
        {
            XIsMz = source.XIsMz;
        }

        /// <inheritdoc/>
        public double CenterX
        {
            get { return Get<double>(LwPeakAttribute.CenterX); }
            set { Set(LwPeakAttribute.CenterX, value); }
        }

        /// <inheritdoc/>
        public double Height
        {
            get { return Get<double>(LwPeakAttribute.Height); }
            set { Set(LwPeakAttribute.Height, value); }
        }

        /// <inheritdoc/>
        public double ApexY
        {
            get { return Get<double>(LwPeakAttribute.ApexY); }
            set { Set(LwPeakAttribute.ApexY, value); }
        }

        /// <inheritdoc/>
        public int StartIndex
        {
            get { return Get<int>(LwPeakAttribute.StartIndex); }
            set { Set(LwPeakAttribute.StartIndex, value); }
        }

        /// <inheritdoc/>
        public int EndIndex
        {
            get { return Get<int>(LwPeakAttribute.EndIndex); }
            set { Set(LwPeakAttribute.EndIndex, value); }
        }

        /// <inheritdoc/>
        public short Z
        {
            get { return Get<short>(LwPeakAttribute.Charge); }
            set { Set(LwPeakAttribute.Charge, value); }
        }

        /// <inheritdoc/>
        public short ClusterId
        {
            get { return Get<short>(LwPeakAttribute.ClusterId); }
            set { Set(LwPeakAttribute.ClusterId, value); }
        }

        /// <inheritdoc/>
        public string IonSpecies
        {
            get { return Get<string>(LwPeakAttribute.kIonSpecies) ?? string.Empty; }
            set { Set(LwPeakAttribute.kIonSpecies, value); }
        }

        /// <inheritdoc/>
        public LwPeakWarning Warning
        {
            get { return Get<LwPeakWarning>(LwPeakAttribute.Warning); }
            set { Set(LwPeakAttribute.Warning, value); }
        }

        /// <inheritdoc/>
        public bool XIsMz { get; set; }
    }
}
