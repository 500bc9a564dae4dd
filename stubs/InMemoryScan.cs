// Stands in for one scan of a data file read by the outside raw-data access library.
using System;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// One MS or MS/MS scan: when it was taken, what it selected, and its m/z and height arrays.
    /// </summary>
    public class InMemoryScan
    {
        /// <summary>
        /// Holds a scan. The precursor m/z is that of an MS/MS scan (NaN for an MS scan); the
        /// m/z values must increase.
        /// </summary>
        public InMemoryScan(double retentionTime, MSLevel msLevel, IonPolarity polarity, double precursorMz,
            double[] mz, float[] heights)
        {
            if (mz == null || heights == null || mz.Length != heights.Length)
            {
                throw new ArgumentException("The m/z and height arrays must have the same length.");
            }
            RetentionTime = retentionTime;
            MSLevel = msLevel;
            IonPolarity = polarity;
            PrecursorMz = precursorMz;
            Mz = mz;
            Heights = heights;
        }

        /// <summary>Retention time in minutes.</summary>
        public double RetentionTime { get; private set; }

        /// <summary>MS for a full scan, MSMS for a product ion scan.</summary>
        public MSLevel MSLevel { get; private set; }

        /// <summary>Ion polarity.</summary>
        public IonPolarity IonPolarity { get; private set; }

        /// <summary>Precursor m/z of an MS/MS scan.</summary>
        public double PrecursorMz { get; private set; }

        /// <summary>m/z values, increasing.</summary>
        public double[] Mz { get; private set; }

        /// <summary>Heights, one for each m/z.</summary>
        public float[] Heights { get; private set; }

        /// <summary>Collision energy of an MS/MS scan.</summary>
        public double CollisionEnergy { get; set; }

        /// <summary>Charge state of the precursor; 0 when unknown.</summary>
        public int ChargeState { get; set; }

        /// <summary>
        /// True for an MS scan, false for an MS/MS scan.
        /// </summary>
        internal bool IsMs1
        {
            get { return MSLevel == MSLevel.MS; }
        }

        /// <summary>
        /// Scan for an MS scan, ProductIon for an MS/MS scan.
        /// </summary>
        internal MSScanType ScanType
        {
            get { return IsMs1 ? MSScanType.Scan : MSScanType.ProductIon; }
        }

        /// <summary>
        /// Sum of the heights.
        /// </summary>
        internal double TotalIon
        {
            get
            {
                double sum = 0;
                foreach (float height in Heights)
                {
                    sum += height;
                }
                return sum;
            }
        }

        /// <summary>
        /// Index of the highest point, or -1 for an empty scan.
        /// </summary>
        internal int BasePeakIndex
        {
            get
            {
                int index = -1;
                for (int i = 0; i < Heights.Length; i++)
                {
                    if (index < 0 || Heights[i] > Heights[index])
                    {
                        index = i;
                    }
                }
                return index;
            }
        }
    }
}
