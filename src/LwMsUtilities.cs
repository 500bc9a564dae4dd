using System;
using System.Collections.Generic;
using System.Linq;

namespace Agilent.MassSpectrometry.DataAnalysis
{
	/// <summary>
	/// LwMsUtilities contains helpful functions for very specifically targeted uses. 
	/// Methods in this class will almost certainly need to be modified to handle anything beyond their targeted cases, whether due to 
	/// current implementation or infrastructure limitations in the targeted environment.
	/// 
	/// Requirements for future changes should be generated and reviewed with the TOF architecture and team before implementation.
	/// </summary>
	public class LwMsUtilities
	{
		/// <summary>
		/// Width model with a constant width of 1.0, so calculated patterns give relative heights
		/// and centroids only.
		/// </summary>
		internal class SimpleMsPkWidthModel : IFunction
		{
			#region IFunction Members

			bool IFunction.IsConstant => true;

			double IFunction.Y(double x)
			{
				return 1.0;
			}

			#endregion
		}

		#region Fields

		private BaselineParamWrapper m_msBaselineParms;
		private SpectrumParamWrapper m_msSpecParms;
		private PeakFilterParamWrapper m_msFilterParms;
		private PeakLocateParamWrapper m_msLocateParms;
		private LwIsotopeGrouperParamWrapper m_msGroupingParms;
		private LwIsotopeGrouperParamWrapper m_msMsGroupingParms;
		private LwMsPeakFinderParameters m_tofPfParamCollection;

		private ILwMsPeakFinder m_msPeakFinder;
		/// <summary>
		/// Element symbols used for lookup; the list is built once from this array.
		/// </summary>
		private static string[] s_simpleElementArray = new string[]
		  {   "H", "He", "Be", "C", "N", "O", "F", "Na", "Al", "P", "Ar", "Sc", "V",
			  "Mn", "Co", "As", "Y", "Nb", "Rh", "I", "Cs", "La", "Pr", "Tb", "Ho",
			  "Tm", "Ta", "Au", "Bi", "Th" };
		private static List<string> s_simpleElementList = new List<string>(s_simpleElementArray);
		#endregion Fields

		#region Construction

		public LwMsUtilities(IFindPeaksParameters tofPeakFinderParameters)
		{

			LwMsPeakFinderParameters paramExtended = tofPeakFinderParameters as LwMsPeakFinderParameters;
			if (paramExtended == null)
			{
				throw new ArgumentException("Parameters are not LwMsPeakFinderParameters");
			}

			LwIsotopeGrouperParamWrapper msMsGroupingParms = paramExtended.IsotopeGrouping;

			Init(tofPeakFinderParameters, msMsGroupingParms);
		}

		// Alternate constructor requires an explicit MS/MS grouping parameter - for MS2 peaks
		public LwMsUtilities(IFindPeaksParameters tofPeakFinderParameters,
			LwIsotopeGrouperParamWrapper msMsGroupingParameters)
		{
			Init(tofPeakFinderParameters, msMsGroupingParameters);
		}

		private void Init(IFindPeaksParameters tofPeakFinderParameters, LwIsotopeGrouperParamWrapper msMsGroupingParameters)
		{
			// cast to LwMsPeakFinderParameters
			LwMsPeakFinderParameters paramExtended = tofPeakFinderParameters as LwMsPeakFinderParameters;
			if (paramExtended == null)
			{
				throw new ArgumentException("Parameters are not LwMsPeakFinderParameters");
			}

			// get the parameter sets from LwMsPeakFinderParameters:
			m_msBaselineParms = paramExtended.Baseline;
			m_msGroupingParms = paramExtended.IsotopeGrouping;
			m_msFilterParms = paramExtended.PeakFilters;
			m_msLocateParms = paramExtended.PeakLocate;
			m_msSpecParms = paramExtended.Spectrum;
			m_msMsGroupingParms = msMsGroupingParameters;

			// This working copy is overwritten by every GetTofPeakFindParameters call, so one
			// instance is not meant for concurrent searches.
			m_tofPfParamCollection = paramExtended.Clone();

			m_msPeakFinder = new LwMsPeakFinder();
		}
		#endregion Construction

		#region Public Methods

		public static IMsPeakList ConvertLwPeakList(ILwMsPeakList lwPeakList)
		{
			// A null input gives an empty list, but cross-peak attributes are still computed.
			IMsPeakList msPeakList = new MsPeakList<MsPeak>();

			if (lwPeakList != null)
			{
				for (int i = 0; i < lwPeakList.Count; i++)
				{
					ILwMsPeak lwPeak = lwPeakList[i];
					IMsPeak msPeak = msPeakList.NewPeak as IMsPeak;

					msPeak.CenterX = lwPeak.CenterX;
					msPeak.Height = lwPeak.Height;
					msPeak.MaxY = lwPeak.Height;

					if (lwPeak.HasValue(LwPeakAttribute.kClusterId))
					{
						msPeak.IsotopeCluster = (int)lwPeak.ClusterId;
					}
					if (lwPeak.HasValue(LwPeakAttribute.kIonSpecies))
					{
						msPeak.TargetCpdIonSpecies = lwPeak.IonSpecies;
					}
					if (lwPeak.HasValue(LwPeakAttribute.kWarning))
					{
						// Only the saturated bit of the warning flags is carried over.
						msPeak.SaturationWarning = (lwPeak.Warning & LwPeakWarning.kSaturated) > 0;
					}
					if (lwPeak.HasValue(LwPeakAttribute.kZ))
					{
						msPeak.ChargeState = (int)lwPeak.Z;
					}

					msPeakList.Add(msPeak);
				}
			}

			msPeakList.ComputeCrossPeakAttributes();

			return msPeakList;
		}

		/// <summary>
		/// Finds the ILwMsPeak in a given peak list closest to a peak of interest (based on CenterX). Peak list is expected to be sorted by CenterX
		/// </summary>
		public static ILwMsPeak ClosestExistingPeak(ILwMsPeakList peakList, double mzOfInterest)
		{
			ILwMsPeak targetPeak = new LwMsPeak();
			targetPeak.CenterX = mzOfInterest;

			return ClosestExistingPeak(peakList, targetPeak);
		}

		/// <summary>
		/// Finds the ILwMsPeak in a given peak list closest to a peak of interest (based on CenterX). Peak list is expected to be sorted by CenterX
		/// </summary>
		public static ILwMsPeak ClosestExistingPeak(ILwMsPeakList peakList, ILwMsPeak targetPeak)
		{
			int idx = ClosestExistingPeakIdx(peakList, targetPeak);
			if (idx >= 0)
			{
				return peakList[idx];
			}
			return null;
		}

		/// <summary>
		/// Finds the index in an ILwMsPeakList of the ILwMsPeak closest to a specified m/z value.
		/// </summary>
		/// <remarks>
		/// Uses a binary search to lookup the closest existing CenterX value to the provided target peak. Peak list is expected to be sorted by CenterX
		/// </remarks>
		/// <param name="peakList">The list of peaks to search</param>
		/// <param name="targetPeak">The peak that the search function matches against</param>
		/// <returns>The index into peakList of the closest existing peak</returns>
		public static int ClosestExistingPeakIdx(ILwMsPeakList peakList, ILwMsPeak targetPeak)
		{
			// Returns -1 for a null or empty list, and callers map that to a null peak.
			if (peakList == null || peakList.Count == 0)
			{
				return -1;
			}
			if (peakList.Count == 1)
			{
				return 0;
			}
			IComparer<ILwMsPeak> comp = LwPeakComparerFactory<ILwMsPeak>.Comparer(LwPeakAttribute.kCenterX);
			// Binary search is only correct if the peaks are sorted by CenterX.
			int idx = peakList.Peaks.BinarySearch(targetPeak, comp);
			if (idx >= 0)
			{
				return idx;
			}
			// The complement gives the insertion point: idx is the first peak above the target,
			// and idx - 1 is the last peak below it.
			idx = ~idx;
			if (idx == 0)
			{
				return 0;
			}
			if (idx >= peakList.Count)
			{
				return peakList.Count - 1;
			}
			double nextPk = Math.Abs(peakList[idx].CenterX - targetPeak.CenterX);
			double prevPk = Math.Abs(peakList[idx - 1].CenterX - targetPeak.CenterX);
			// On a tie the lower-m/z peak is chosen.
			if (nextPk < prevPk)
			{
				return idx;
			}
			else
			{
				return idx - 1;
			}
		}
		#endregion Public Methods


		//++++++++++++++++++++++++++++++ START for determining clusters given species ++++++++++++++++++++++++++++++
		public ILwMsPeakList GetClusterForFormula(IBDASpecData spectrum, double peakMz, double peakHeight, string speciesString, string assumedCpdFormula)
		{
		ILwMsPeakList isotopeCluster = new LwMsPeakList();
			try
			{
				int msLevel;
			// Any level other than MS, including unknown values, is treated as level 2.
			switch (spectrum.MSLevelInfo)
			{
				case MSLevel.MS:
		   msLevel = 1;
		  break;
				case MSLevel.MSMS:
		default:
					msLevel = 2;
					break;
			}

			string compactFormula = null;
			// A null formula reaches GetClusterSearchLimitsKnownFormula, which throws
			// ArgumentNullException.
			if (assumedCpdFormula != null)
				compactFormula = Molecule.CompactFormula(assumedCpdFormula);
		ISpeciesDefinition speciesDefinition = SpeciesDefinition.Parse(speciesString);

			ILwMsPeakList nearbyPeaks = FindNearbyPeaksKnownFormula(spectrum, peakHeight, speciesDefinition, compactFormula, msLevel);
			// A null peakOfInterest (no peaks found) gives an empty cluster;
			// RemoveUnlikelyPeakStrings then skips its work because the cluster is empty.
			ILwMsPeak peakOfInterest = ClosestExistingPeak(nearbyPeaks, peakMz);
			isotopeCluster = this.GetIsotopeGroup(nearbyPeaks, peakOfInterest);
			isotopeCluster = this.RemoveUnlikelyPeakStrings(isotopeCluster, peakOfInterest, msLevel);
			// Trim peak cluster using the theoretical formula
			isotopeCluster = this.TrimClusterToFitFormula(isotopeCluster, compactFormula, speciesDefinition, peakMz, peakHeight);


			// we're done, send back the list.
			return isotopeCluster;
			}
			catch
			{
				throw;
			}
		}
		//------------------------------ END for determining clusters given the species ------------------------------

		//++++++++++++++++++++++++++++++ START for determining clusters given masses ++++++++++++++++++++++++++++++
		public ILwMsPeakList GetClusterForMass(IBDASpecData spectrum, double peakMz, double peakHeight, string speciesString, double assumedCpdMass)
		{
			ILwMsPeakList isotopeCluster = new LwMsPeakList();
			try
			{
				int msLevel = 1;
				if (spectrum.MSLevelInfo == MSLevel.MSMS)
				{
					msLevel = 2;
				}
				ISpeciesDefinition speciesDefinition = SpeciesDefinition.Parse(speciesString);
				ILwMsPeakList nearbyPeaks = FindNearbyPeaksKnownMass(spectrum, peakHeight, speciesDefinition, assumedCpdMass, msLevel);
				ILwMsPeak peakOfInterest = ClosestExistingPeak(nearbyPeaks, peakMz);
				isotopeCluster = this.GetIsotopeGroup(nearbyPeaks, peakOfInterest);
				isotopeCluster = this.RemoveUnlikelyPeakStrings(isotopeCluster, peakOfInterest, msLevel);
			}
			catch
			{
				throw;
			}
			return isotopeCluster;
		}
		//------------------------------ END for determining clusters given masses ------------------------------


		private LwMsPeakFinderParameters GetTofPeakFindParameters(
				double absThreshold,
				MSLevel msLevel,
				bool doGrouping,
				int singleZ,
				double minX,
				double maxX)
		{
			// Every setting is reassigned on each call so nothing carries over from the previous
			// search in the shared collection.
			m_tofPfParamCollection.Baseline = m_msBaselineParms;
			m_tofPfParamCollection.ComputeArea = false;
			m_tofPfParamCollection.ComputeWidth = false;
			m_tofPfParamCollection.DoIsotopeGrouping = doGrouping; // caller may choose to disable grouping; e.g. for manual tune driven centroiding.
			m_tofPfParamCollection.EnableHtCorrections = true;
			m_tofPfParamCollection.EnableLbFilters = true;
			m_tofPfParamCollection.EnablePsFilters = true;

			LwIsotopeGrouperParamWrapper grouping = m_msGroupingParms;
			if (msLevel == MSLevel.MSMS)
			{
				grouping = m_msMsGroupingParms;
			}

			// The grouping is cloned before narrowing z so the stored MS and MS/MS parameters are
			// not changed.
			if (singleZ != 0)  // only find peaks with the specified z
			{
				grouping = grouping.Clone();
				grouping.MinZ = (short)singleZ;
				grouping.MaxZ = (short)singleZ;
			}

			m_tofPfParamCollection.IsotopeGrouping = grouping;

			// The range limit applies only if both bounds are nonzero; a zero bound means the
			// whole spectrum is searched.
			m_tofPfParamCollection.LimitPeakXRange = (minX != 0) && (maxX != 0);
			m_tofPfParamCollection.MinPeakX = minX;
			m_tofPfParamCollection.MaxPeakX = maxX;

			// Adjust filter parameters
			PeakFilterParamWrapper filterParams = m_msFilterParms; // get the default set of filter parameters (i.e. - those passed into constructor)
			// A positive threshold replaces all constructor filters with a single absolute-height
			// filter.
			if (absThreshold > 0) // if we specified a threshold
			{
				filterParams = new PeakFilterParamWrapper(); // start from an empty filter set
				filterParams.Clear();
				filterParams.PkHtThresholdAbs = absThreshold;
			}
			m_tofPfParamCollection.PeakFilters = filterParams; // apply the new parameters

			m_tofPfParamCollection.PeakLocate = m_msLocateParms;
			m_tofPfParamCollection.Spectrum = m_msSpecParms;

			return m_tofPfParamCollection;
		}


		private ILwMsPeakList FindNearbyPeaksKnownFormula(IBDASpecData spectrum, double pKHeight, ISpeciesDefinition speciesDefinition, string neutralFormula, int msLevel)
		{
			double xLo;
			double xHi;
			double yThreshold;
			int pkChargeState = Math.Abs(speciesDefinition.ElectronCount);

			GetPfLimitsForFormula(pKHeight, neutralFormula, speciesDefinition, out xLo, out xHi, out yThreshold);

			ILwMsPeakList peakList = this.FindAndGroupPeaksInRange(spectrum, xLo, xHi, yThreshold, pkChargeState, msLevel);

			return peakList;
		}

		private void GetPfLimitsForFormula(double pkHeight, string neutralFormula, ISpeciesDefinition speciesDefinition, out double mzLo, out double mzHi, out double yThreshold)
		{
			double yMin;
			GetClusterSearchLimitsKnownFormula(neutralFormula, speciesDefinition, out mzLo, out mzHi, out yMin);

			// yMin is a relative height; example: 0.01 * 50000 gives a threshold of 500. The floor
			// is 20 counts, but the threshold is never above the peak height itself.
			yThreshold = yMin * pkHeight;
			if (yThreshold < 20)
			{
				yThreshold = 20;
			}
			if (yThreshold > pkHeight)
			{
				yThreshold = 0.95 * pkHeight;
			}
		}

		private void GetClusterSearchLimitsKnownFormula(string neutralFormula, ISpeciesDefinition speciesDefinition, out double xLow, out double xHigh, out double yMin)
		{
			if (neutralFormula == null || neutralFormula.Trim() == string.Empty)
			{
				throw new ArgumentNullException("neutralFormula");
			}
			if (speciesDefinition == null)
			{
				throw new ArgumentNullException("speciesDefinition");
			}

			Molecule mol = Molecule.ParseComplex(neutralFormula);

			/* Get the lowest isotopic mass that we're likely to see for this formula.  I.e., for
			* organics, we could use C13 * X, for TMLs, we could use mass and mod counts * per isotope values
			*/
			double monoMass = mol.MonoisotopicMass;
			double isoLowMass = mol.LowestIsotopeMass;

			IFunction widthModel = new SimpleMsPkWidthModel();
			IsotopePattern cpdPattern = MSCalculator.CalculateIsotopePattern(neutralFormula, speciesDefinition, widthModel);
			SpectralPeak[] specPeaks = cpdPattern.Peaks;

			// Starting at 1.0 assumes pattern heights are normalized so the tallest is 1.0.
			yMin = 1.0;
			for (int i = 0; i < specPeaks.Length; i++)
			{
				SpectralPeak pk = specPeaks[i];
				if (pk.Height < yMin)
				{
					yMin = pk.Height;
				}
			}
			const double kMinIncrement = 1.1;
			const double kMaxIncrement = 0.2;
			// The window spans from 1.1 below the first calculated centroid to 0.2 above the last
			// one.
			xLow = specPeaks[0].CentroidMZ - kMinIncrement;
			xHigh = specPeaks[specPeaks.Length - 1].CentroidMZ + kMaxIncrement;

			// yMin is clamped into [0.0005, 0.01]; a single-peak pattern, which leaves yMin at
			// 1.0, gets 0.01.
			if (yMin == 1.0 || yMin > 0.01) // keep the relative height between 0.0005 and 0.01, making sure the cluster makes sense height wise
			{
				yMin = 0.01;
			}
			else
			{
				if (yMin < 0.0005)
				{
					yMin = 0.0005;
				}
			}
		}

		private ILwMsPeakList FindAndGroupPeaksInRange(IBDASpecData spectrum, double mzLo, double mzHi, double yThreshold, int pkChargeState, int msLevel)
		{
			bool doGrouping = true;
			var pfParams = this.GetTofPeakFindParameters(yThreshold, spectrum.MSLevelInfo, doGrouping, pkChargeState,
						   mzLo, mzHi);
			ILwMsPeakList peakList = m_msPeakFinder.FindMsPeaks(pfParams, spectrum);
			return peakList;

		}

		private ILwMsPeakList GetIsotopeGroup(ILwMsPeakList peakList, ILwMsPeak peakOfInterest)
		{
			ILwMsPeakList isotopeCluster = new LwMsPeakList();
			List<ILwMsPeak> isoPeaks = isotopeCluster.Peaks;

			if (peakOfInterest != null)
			{
				int clusterId = 0;
				if (peakOfInterest.HasValue(LwPeakAttribute.kClusterId))
				{
					clusterId = peakOfInterest.ClusterId;
				}
				// A cluster id of 0 or a missing id means the peak was not grouped, so it forms a
				// cluster by itself.
				if (clusterId == 0) // peakId <=> 0 if we didn't find isotopes
				{
					isoPeaks.Add(peakOfInterest);
				}
				else
				{
					foreach (ILwMsPeak peak in peakList.Peaks)
					{
						if (peak.HasValue(LwPeakAttribute.kClusterId) && peak.ClusterId == clusterId)
						{
							isoPeaks.Add(peak);
						}
					}
				}
			}
			return isotopeCluster;
		}

		private ILwMsPeakList RemoveUnlikelyPeakStrings(ILwMsPeakList isotopeCluster, ILwMsPeak peakOfInterest, int msLevel)
		{
			IsotopeModel isotopeModel = this.m_msGroupingParms.IsotopeModel;
			if (msLevel > 1)
			{
				isotopeModel = this.m_msMsGroupingParms.IsotopeModel;
			}

			// remove peaks containing large jumps in intensity (from t-peaks and mysterious additional peaks)
			if ((isotopeCluster.Count > 0) && isotopeModel == IsotopeModel.kTofTmls) // tune molecule model
			{
				ILwMsPeakList result = isotopeCluster;
				List<ILwMsPeak> remancingPeaks = result.Peaks;//list of peaks used as a copy to the LwMsPeakList, since list just holds pointers.
				List<int> indicesToRemove = new List<int>();

				double priorPeakHeight = 0.0;
				int previousGoodIndex;
				int prevPeakIndex = -1;

				priorPeakHeight = remancingPeaks[0].Height;
				previousGoodIndex = 0;

				for (int i = 0; i < result.Count; ++i)
				{
					// A peak counts as good while it stays below 1.75 times the previous good
					// height; example: after 100, a height of 175 or more breaks the run.
					double peakLowThreshold = priorPeakHeight * 1.75; //1.75 is set as the thresh hold
					ILwMsPeak peak = remancingPeaks[i];
					double thisHeight = peak.Height;
					if (thisHeight < peakLowThreshold)
					{
						++previousGoodIndex;
						priorPeakHeight = thisHeight;
						prevPeakIndex = i;
					}
					else
					{
						// Marks the peak before a jump only after a run of at least 3 and a rise
						// of more than 10 times.
						if ((previousGoodIndex >= 3) &&
							(thisHeight > 10 * priorPeakHeight) &&
							(prevPeakIndex >= 0))
						{
							indicesToRemove.Add(prevPeakIndex); // mark the previous (bad) peak for removal
						}
						previousGoodIndex = 1;
						priorPeakHeight = thisHeight;
					}
				}

				int startIndex = 0;
				for (int j = 0; j < indicesToRemove.Count; ++j)
				{
					// GetRange takes a count: indicesToRemove[j] + 1 peaks starting at 0, ending
					// with the marked peak.
					List<ILwMsPeak> goodPeaks = result.Peaks.GetRange(startIndex, indicesToRemove[j] + 1);
					// Keeps the first segment that holds the peak of interest; if none does, the
					// peaks after the last mark are kept.
					if (goodPeaks.Contains(peakOfInterest))
					{
						result.Peaks = goodPeaks;
						break;
					}

					if (j == indicesToRemove.Count - 1) // last one
					{
						result.Peaks = result.Peaks.GetRange(indicesToRemove[j] + 1, result.Count - (indicesToRemove[j] + 1));
						break;
					}
				}

				isotopeCluster = result;
			}
			return isotopeCluster;
		}

		private ILwMsPeakList TrimClusterToFitFormula(ILwMsPeakList isotopeCluster, string neutralFormula, ISpeciesDefinition speciesDefinition, double pkMz, double pkHeight)
		{
            ILwMsPeakList result = isotopeCluster;
			Molecule mol = Molecule.ParseComplex(neutralFormula); // get the molecule from the formula(e.g. C14H111NO4)
			IFunction widthModel = new SimpleMsPkWidthModel(); // use a dummy width model to get the peak units and heights, not attempt to get realistic ones
			IsotopePattern cpdPattern = MSCalculator.CalculateIsotopePattern(neutralFormula, speciesDefinition, widthModel); // using formula calculator(theoretical), calcule the pattern with given formula
			SpectralPeak[] specPeaks = cpdPattern.Peaks; // get the peaks out of the cpdPattern


			// try to isolate the theoretical peak that best matches our mass: Find the peak in the pattern with a centroid closest to the peak m/z
			int peakIndexClosestMatch = -1;
			double closestMassDiff = double.MaxValue;
			for (int i = 0; i < specPeaks.Length; ++i)
			{
				double thisMassDiff = Math.Abs(specPeaks[i].CentroidMZ - pkMz);
				if (thisMassDiff < closestMassDiff)
				{
					closestMassDiff = thisMassDiff;
					peakIndexClosestMatch = i;
				}
			}

			// The index is always found when the pattern has peaks; an empty pattern leaves the
			// cluster unchanged.
			if (peakIndexClosestMatch >= 0)
			{
				const double minStartWidth = 20;
				double closestPkHt = specPeaks[peakIndexClosestMatch].Height; // get the peak height of the closest match
				double matchedHtFraction = closestPkHt / pkHeight; // ratio of the theoretical height of the closest match to the measured peak height
				// Example: theoretical height 0.5 and measured height 1000 give a cutoff of 20 *
				// 0.0005 = 0.01.
				double scaledHeight = minStartWidth * matchedHtFraction; // minimum theoretical height a peak needs to be kept

				double rangeStart = specPeaks[0].CentroidMZ;
				double rangeEnd = rangeStart;
				for (int i = 1; i < specPeaks.Length; ++i) // find peaks in the calculated pattern with a high enough intensity, and any peaks up to the closest match.
				{
					if ((specPeaks[i].Height > scaledHeight) || (i <= peakIndexClosestMatch))
					{
						rangeEnd = specPeaks[i].CentroidMZ;
					}
				}
				// widen the range by half of the isotope spacing for the charge state
				int chargeState = Math.Abs(speciesDefinition.ElectronCount);
				// A zero electron count makes halfWidth infinite, so every peak would pass the
				// range check.
				double halfWidth = 0.5 / chargeState;
				rangeStart = rangeStart - halfWidth;
				rangeEnd = rangeEnd + halfWidth;
				// The range is widened so it always includes the measured peak m/z.
				if (rangeStart > pkMz)
				{
					rangeStart = pkMz - 0.001;
				}
				if (rangeEnd < pkMz)
				{
					rangeEnd = pkMz + 0.001;
				}

				// Trim cluster to our range
				result = new LwMsPeakList();
				foreach (ILwMsPeak peak in isotopeCluster.Peaks)
				{
					double mz = peak.CenterX;
					if ((mz >= rangeStart) && (mz <= rangeEnd))
					{
						result.Add(peak);
					}
				}
			}
			return result;
		}

		private ILwMsPeakList FindNearbyPeaksKnownMass(IBDASpecData spectrum, double pkHeight,
			ISpeciesDefinition speciesDefinition, double mass, int msLevel)
		{
			int baseCount = speciesDefinition.BaseCount;
			int modCount = (speciesDefinition.ModifierCount);
			int z = Math.Abs(speciesDefinition.ElectronCount);
			if (z == 0)
			{
				// A neutral species is treated as z = 1 to avoid dividing by zero.
				z = 1;
			}
			double modMass = Math.Abs(Molecule.ParseComplex(speciesDefinition.ModifierFormula).LowestIsotopeMass);

			// get the assumed mass of a species, associated to given mass
			double neutralLoss = 0.0;
			if (speciesDefinition.NeutralLoss != string.Empty)
			{
				neutralLoss = Math.Abs(Molecule.ParseComplex(speciesDefinition.NeutralLoss).LowestIsotopeMass);
			}
			// Example: base count 1, mass 500, one modifier of 1.007, no loss and z = 1 give
			// 501.007.
			double peakMz = (baseCount * mass + modCount * modMass - neutralLoss) / z;
			double xLo = peakMz - 1.1; //x low peak value based on the peak of interest
			// The window is asymmetric (1.1 below, 10 above) so the heavier isotopes are included.
			double xHi = peakMz + 10; //x high peak value based on the peak of interest

			// Get the yThreshold needed the find peak
			double yThreshold = 0.0005 * pkHeight;
			// Lower the height thresholds a bit to ensure the complete cluster is visible
			if (yThreshold < 20)
			{
				yThreshold = 20;
			}
			if (yThreshold > pkHeight)
			{
				yThreshold = .95*pkHeight;
			}

			// Find and group peaks
			ILwMsPeakList peakList = this.FindAndGroupPeaksInRange(spectrum, xLo, xHi, yThreshold, z, msLevel);
			return peakList;
		}
	}
}
