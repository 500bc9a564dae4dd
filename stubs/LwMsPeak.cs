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
        public bool XIsMz { get; set; }
    }
}
