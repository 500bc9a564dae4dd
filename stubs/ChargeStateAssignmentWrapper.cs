// Stands in for the outside native charge-state assignment (isotope clustering) library.
using System;
using System.Collections.Generic;

namespace Agilent.MassSpectrometry
{
    /// <summary>
    /// Groups peaks sorted by m/z into isotope clusters spaced 1.003/z apart and gives each
    /// member the cluster's charge and id.
    /// </summary>
    public class ChargeStateAssignmentWrapper
    {
        private const double IsotopeSpacing = 1.0033548;

        private IsotopeModel m_isotopeModel = IsotopeModel.Unknown;
        private int m_minZ = 1;
        private int m_maxZ = 99;
        private bool m_deisotope;
        private double m_absTolerance;
        private double m_relTolerance;
        private bool m_allowGap;

        /// <summary>
        /// Sets the isotope model, the charge range, whether to deisotope, and the m/z tolerance
        /// absTolerance + relTolerance * m/z; both at 0 turn assignment off.
        /// </summary>
        public void SetParameters(IsotopeModel isotopeModel, int minZ, int maxZ, bool deisotope,
            double absTolerance, double relTolerance)
        {
            m_isotopeModel = isotopeModel;
            m_minZ = Math.Max(minZ, 1);
            m_maxZ = maxZ;
            m_deisotope = deisotope;
            m_absTolerance = absTolerance;
            m_relTolerance = relTolerance;
        }

        /// <summary>
        /// Lets a cluster skip one missing isotope.
        /// </summary>
        public void SetAllowGapFlag(bool allowGap)
        {
            m_allowGap = allowGap;
        }

        /// <summary>
        /// Fills charges and cluster ids (1, 2, ...; 0 and charge 0 for a peak in no cluster) of
        /// the peaks, given by index, m/z (ascending) and height. Each cluster starts at its
        /// lowest m/z; when deisotoping, the other members get the negative charge. The charge
        /// giving the most members wins, then the one with fewer gaps, then the lower one.
        /// Returns the number of peaks.
        /// </summary>
        public int AssignChargeStates(int[] index, double[] mz, double[] height, int[] charge, int[] clusterId)
        {
            int count = index.Length;
            Array.Clear(charge, 0, count);
            Array.Clear(clusterId, 0, count);
            if (m_absTolerance <= 0 && m_relTolerance <= 0)
            {
                return count;
            }
            bool[] used = new bool[count];
            int cluster = 0;
            for (int i = 0; i < count; i++)
            {
                if (used[i])
                {
                    continue;
                }
                List<int> best = null;
                int bestZ = 0;
                int bestGaps = 0;
                for (int z = m_minZ; z <= m_maxZ; z++)
                {
                    int gaps;
                    List<int> members = Cluster(i, z, mz, used, out gaps);
                    if (members.Count > 1 && (best == null || members.Count > best.Count
                        || (members.Count == best.Count && gaps < bestGaps)))
                    {
                        best = members;
                        bestZ = z;
                        bestGaps = gaps;
                    }
                }
                if (best == null)
                {
                    continue;
                }
                cluster++;
                foreach (int j in best)
                {
                    used[j] = true;
                    charge[j] = (m_deisotope && j != i) ? -bestZ : bestZ;
                    clusterId[j] = cluster;
                }
            }
            return count;
        }

        /// <summary>
        /// The unused peaks found at each isotope step of 1/z from the first one.
        /// </summary>
        private List<int> Cluster(int first, int z, double[] mz, bool[] used, out int gaps)
        {
            List<int> members = new List<int>();
            members.Add(first);
            gaps = 0;
            double step = IsotopeSpacing / z;
            int last = first;
            while (true)
            {
                int next = Nearest(mz, used, last, mz[last] + step);
                if (next < 0 && m_allowGap && gaps == 0)
                {
                    next = Nearest(mz, used, last, mz[last] + 2 * step);
                    gaps += next < 0 ? 0 : 1;
                }
                if (next < 0)
                {
                    return members;
                }
                members.Add(next);
                last = next;
            }
        }

        /// <summary>
        /// The unused peak after 'after' nearest to the m/z within the tolerance, or -1.
        /// </summary>
        private int Nearest(double[] mz, bool[] used, int after, double target)
        {
            double tolerance = m_absTolerance + m_relTolerance * target;
            int nearest = -1;
            for (int k = after + 1; k < mz.Length && mz[k] <= target + tolerance; k++)
            {
                if (!used[k] && Math.Abs(mz[k] - target) <= tolerance
                    && (nearest < 0 || Math.Abs(mz[k] - target) < Math.Abs(mz[nearest] - target)))
                {
                    nearest = k;
                }
            }
            return nearest;
        }
    }
}
