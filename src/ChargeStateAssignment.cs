/*
 * Assigns charge states and isotope cluster IDs to an MS peak list by copying each peak's center
 * and height into parallel arrays, passing them to a ChargeStateAssignmentWrapper, and writing the
 * results back onto the peaks. The wrapper is configured from the parameters before the empty-list
 * check. Old charge and cluster values are then cleared, and the list is put in ascending m/z
 * order. Results are walked from last to first so removals keep earlier indices valid. The
 * original sort is restored at the end.
 */
using System;

namespace Agilent.MassSpectrometry.DataAnalysis
{
	public class ChargeStateAssignment : IAssignChargeStates
    {
		public ChargeStateAssignment()
		{

		}

		#region Charge State Assignment

        public void AssignChargeStates(IPSetChargeStateAssignment parameters, IPeakList peakList)
        {
            // Lists that are not MS peak lists, or that lack a charge state attribute, are
            // returned unchanged.
            if (!(peakList is IMsPeakList)) return;

            IResultAttributeDefinitions attrDef = peakList.PeakAttributeDefinitions;
            if (!attrDef.IsSupported(ResultAttribute.ChargeState)) return;

            Agilent.MassSpectrometry.ChargeStateAssignmentWrapper  chargeState = new Agilent.MassSpectrometry.ChargeStateAssignmentWrapper();

            short msMin = 1;

            // The default range is 1 to 99. With the limit flag set, the maximum is always taken
            // from the parameters, but a minimum below 1 keeps the default of 1.
            short msMax = 99;
            if (parameters.LimitMaxChargeState)
            {
				msMax = (short) parameters.MaximumChargeState;
                if (parameters.MinimumChargeState >= 1)
					msMin = (short) parameters.MinimumChargeState;

            }

            bool deisotope         = parameters.Deisotope;
            double absoluteMassTol = parameters.AbsoluteTolerance;
            // The relative tolerance is given in ppm, so 20 becomes 0.00002.
            double relMassTol      = parameters.RelativeTolerance / 1000000;
            bool chargUnkAsSingly  = parameters.TreatUnknownAsSinglyCharged;
            bool sumHeights        = parameters.SumDeisotopedAbundances;
            IsotopeModelType imt   = parameters.IsotopeModel;
            // Any model type not matched below is passed as None.
            var isotopeModel       = Agilent.MassSpectrometry.IsotopeModel.None;

            if (imt == IsotopeModelType.Normal)
				isotopeModel = Agilent.MassSpectrometry.IsotopeModel.Normal;
            else if (imt == IsotopeModelType.PeptideUnlabeled)
				isotopeModel = Agilent.MassSpectrometry.IsotopeModel.PeptideUnlabeled;
            else if (imt == IsotopeModelType.PeptideEnriched)
				isotopeModel = Agilent.MassSpectrometry.IsotopeModel.PeptideEnriched;
            else if (imt == IsotopeModelType.Moat)
				isotopeModel = Agilent.MassSpectrometry.IsotopeModel.Moat;

            chargeState.SetParameters(isotopeModel, msMin, msMax, deisotope, absoluteMassTol, relMassTol);
            chargeState.SetAllowGapFlag(true);

            // An empty list returns here, before its previous charge and cluster values are
            // cleared.
            if (peakList.Count == 0)
            {
                // Not much to do on an empty peak list.
                return;
            }

            peakList.ClearValues(ResultAttribute.ChargeState);
            peakList.ClearValues(ResultAttribute.IsotopeClusterID);

            ISortByAttribute sortByAttr = peakList as ISortByAttribute;
            bool isSorted        = sortByAttr.IsSorted;
            ResultAttribute attr = sortByAttr.SortAttribute;
            SortDirection dir    = sortByAttr.SortDirection;
            // The arrays are filled in list order, so this ensures the wrapper receives masses in
            // ascending m/z order.
            if (!isSorted || (isSorted && ((attr != ResultAttribute.MZ) || (dir != SortDirection.Ascending))))
            {
                sortByAttr.Sort(ResultAttribute.MZ);
            }

            int numPeaks = peakList.Count;
            int[]      indicies = new int[numPeaks];
            int[]  outCharge    = new int[numPeaks];
            int[]  outCID       = new int[numPeaks];
            double[] masses     = new double[numPeaks];
            double[] intensity  = new double[numPeaks];

            bool[] wasUsed = new bool[numPeaks];

            for (int ii = 0; ii < peakList.Count; ++ii)
            {
                IMsPeak peak = peakList[ii] as IMsPeak;
                indicies[ii]  = ii;
                outCharge[ii] = 0;
                outCID[ii]    = 0;
                masses[ii]    = peak.CenterX;
                intensity[ii] = peak.Height;
                wasUsed[ii]   = false;
            }

            // Only the first numRet entries of outCharge and outCID are read. A negative charge
            // marks a peak that deisotoping folded into its cluster.
            int numRet = chargeState.AssignChargeStates(indicies, masses, intensity, outCharge, outCID);

            // Iterating backwards means RemoveAt(jj) only shifts peaks that have already been
            // processed.
            for (int jj = (numRet - 1); jj >= 0; --jj)
            {
                int charge = outCharge[jj];
                int cid    = outCID[jj];

                // First, sum up any heights of peaks from the same isotope cluster now, while we still know what's in that cluster.
                if (deisotope && sumHeights && !wasUsed[jj])
                {
                    double totalHeight = 0;

                    // This scans down from jj through peaks with the same cluster ID, adding their
                    // heights until it reaches one with a non-negative charge, which takes the
                    // total. For example, heights 100 (charge 2), 60 (-1) and 30 (-1) at positions
                    // 0 to 2 give 190 at position 0. wasUsed stops positions 1 and 0 from being
                    // summed again.
                    for (int kk = jj; kk >= 0; --kk)
                    {
                        if (outCID[kk] == cid)
                        {
                            totalHeight += intensity[kk];
                            wasUsed[kk] = true;

                            if (outCharge[kk] >= 0)
                            {
                                intensity[kk] = totalHeight;
                                break;
                            }
                        }
                    }
                }

                // Next, remove any peaks that the deisotoping we asked for still left for us.
                if (deisotope && charge < 0)
                {
                    peakList.RemoveAt(jj);
                }

                // Next, update the values for any peaks that remain.
                else
                {
                    // An unknown charge is reported as 1 only when that option is set.
                    if (charge == 0 && chargUnkAsSingly)
                        charge = 1;

                    IMsPeak peak = peakList[jj] as IMsPeak;
                    // Peaks with charge 0 and the option off are left with cleared values.
                    if (charge > 0 || chargUnkAsSingly)
                    {
                        if (charge > 0)
                            peak.ChargeState = charge;
                        if (cid > 0)
                            peak.IsotopeCluster = cid;
                        // Intensities change only in the deisotope summing step, so the height is
                        // rewritten only there.
                        if (sumHeights && intensity[jj] != peak.Height)
                        {
                            peak.Height = intensity[jj];
                        }
                    }
                }
            }

            // A list that was unsorted on entry stays in ascending m/z order. A descending sort is
            // restored by sorting ascending and then reversing.
            if (isSorted)
            {
                if (attr != ResultAttribute.MZ)
                {
                    sortByAttr.Sort(attr);
                }
                if (dir != SortDirection.Ascending)
                {
                    sortByAttr.Reverse();
                }
            }
        }
        #endregion

    }
}
