/*
 * Confirms chemical formulas against an MS data file and returns one compound result for each
 * formula it gets through. The public FindCompounds first caches parameters in Init. It then takes
 * its formulas from a user list, the file's sample data or a compound database, the last with
 * optional expected retention times. The chromatogram peak finder, the extraction parameter set
 * and the MS peak finder it builds are shared through fields by every later step. For each formula
 * and polarity it extracts one ion chromatogram over the m/z windows of the formula's ion species,
 * finds its peaks, reads a spectrum per peak and scores it by the summed heights of
 * species-matched peaks. The best match per formula becomes a Compound carrying its chromatogram
 * and spectrum.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Agilent.MassSpectrometry;

namespace Agilent.MassSpectrometry.DataAnalysis
{
	/// <summary>
	/// Stateful finder: Init and the setup steps of FindCompounds fill the private fields, and the
	/// private helpers read them. A FindCompounds call therefore rebuilds all per-run state before
	/// it is used, and concurrent calls on one instance would share those fields.
	/// </summary>
	public class FindCpdsByFormula : IFindCompounds, IInterruptAlgorithm
	{
		#region public functions
		//--------------------------------------------------

		// constructor

		public FindCpdsByFormula()
		{
			// The filter propagator is the only helper made once per instance; it builds the
			// spectrum request for each chromatogram in the private FindCompounds.
			m_filterProp = new FilterPropagator();
		}

		// ICreateFXDataList members

		ICreateFXDataList IFindCompounds.FXDataCoreListCreator
		{
			get
			{
				// When left null, CreateCpdResult falls back to a plain CoreList for each
				// compound's data list.
				return m_fxDataCoreListCreator;
			}

			set
			{
				m_fxDataCoreListCreator = value;
			}
		}

		// IFindCompounds members

		IFindCpdResults IFindCompounds.FindCompounds(IFindCompoundsParameters findParameters)
		{
			// An empty result object is returned as is when the file has no MS data or no formula
			// is found.
			IFindCpdResults findCpdResults;
			findCpdResults = new FindCpdResults();
			// Null parameters are rejected here, before IsMsDataPresent and Init would dereference
			// them.
			if (findParameters == null)
			{
				throw new System.ArgumentNullException("findParameters argument is null");
			}
			// Check for an MS file
			if (!IsMsDataPresent(findParameters))
			{
				return findCpdResults;
			}
			// Init must run before anything below, since formula gathering, integrator setup and
			// the EIC parameter set all read fields it fills.
			Init(findParameters);

			// step 1: gather the formulae from the given source, this will be an output parameter containing the formulae only,
			// also RT and the database id associated (if another algorithm do find first does the work and get back the result
			// with formula and RT and db id

			ICoreList<string> formulaeToSearchList = null;
			// Stays null unless the database source is chosen; it then holds one retention time
			// per formula, NaN where none was stored.
			ICoreList<double> rtList = null;
			// Reset on every run so a previous database run cannot turn on RT windows for a run
			// that uses another formula source.
			m_useRTExpansionWidth = false;
			// Check user's formula source choice
			if (m_psetFindCpdsFormula.FormulaSourceToConfirm == FormulaSource.SpecifiedFormulas)
			{
				// The user list is cloned, so the run works on its own copy of the specified
				// formulas.
				GetFormulaeFromUserSpecifiedList(out formulaeToSearchList);
			}
			else if (m_psetFindCpdsFormula.FormulaSourceToConfirm == FormulaSource.SampleListFile)
			{
				// Reads formulas from the file's stored sample data; a file without it ends the
				// run with a user-facing suggestion exception.
				GetFormulaeFromWorklist(out formulaeToSearchList);
			}
			else if (m_psetFindCpdsFormula.FormulaSourceToConfirm == FormulaSource.Database)
			{
				// The return value decides whether each formula's extraction is narrowed to a
				// window around its expected retention time.
				m_useRTExpansionWidth = GetFormulaeAndRTFromDatabase(out formulaeToSearchList, out rtList);
			}
			// check for empty formulae list
			if (formulaeToSearchList.Count == 0)
			{
				// No compounds to search for, return
				return findCpdResults;
			
			}

			// step 2:
			// choose one of the three integrators as set up in formula algorithm parameters, Msms integrator is assumed as default here
			if (m_findCpdsFormulaParams.PSetIntegratorSelection.UseRTEIntegrator)
			{
				// Both integrator choices fill m_chromPf and m_chromIfpp, which the private
				// FindCompounds uses to find chromatogram peaks.
				CreateRTEIntegrator(out m_chromPf, out m_chromIfpp);
			}
			else
			{
				// The MS/MS chromatogram integrator is used whenever the RTE integrator is not
				// selected, with a default peak filter.
				CreateMsMsIntegrator(out m_chromPf, out m_chromIfpp);
			}
			// step 3: create eic pset
			IPSetExtractChrom parmChromExtract = CreateEicPSet();

			// step 4: create MS peak finder
			CreateMsPeakFinder(out m_mspf, out m_mspfParams);

			// Do the actual Compound finding
			ICoreList<ICpdResult> cpdResultList = new CoreList<ICpdResult>();
			// Compound numbers continue from the caller's first number; CreateCpdResult advances
			// this counter by reference for each result.
			int currentCpdNumber = findParameters.FirstCompoundNumber;
			int overallPctComplete = 0;
			double dOverallPct = 0.0;
			double dPctPerFormula = 0.0;
			if (formulaeToSearchList.Count > 0)
			{
				// Each formula's share of the progress. Example with 3 formulas: 33.33 each;
				// progress is reported before it is added, so the messages show 0, 33 and 67
				// percent.
				dPctPerFormula = (double)100 / (double)formulaeToSearchList.Count;
				int formulaCount = 0;
				foreach (string formula in formulaeToSearchList)
				{
					formulaCount++;
					// A cancel stops the loop; the compounds made so far are still returned.
					if (m_CancelIndicator.Cancel)
					{
						break;
					}
					// Increment the % complete
					string strProgress;
					strProgress = string.Format("Confirming Formula: ({0} of {1}): {2}"
						, formulaCount
						, formulaeToSearchList.Count
						, formula);
					// The same message and percentage are passed down so per-peak progress in the
					// private FindCompounds extends this formula's text.
					NotifyAlgorithmProgress(ProgressStage.Unknown, strProgress, overallPctComplete);
			
					// Update the % complete
					dOverallPct += dPctPerFormula;
					// Convert.ToInt32 rounds rather than truncates, so 66.67 becomes 67.
					overallPctComplete = System.Convert.ToInt32(dOverallPct);
					List<IonSearchSpecies> positiveionSpeciesList = null;
					List<IonSearchSpecies> negativeionSpeciesList = null;

					RangeCollection mzRangeCollectionPos = null;
					RangeCollection mzRangeCollectionNeg = null;
					
					IChromatogram[] positiveEicList = null;
					IChromatogram[] negativeEicList = null;
					CompoundMatch positiveMatch = null;
					CompoundMatch negativeMatch = null;
					CompoundMatch bestFormulaMatch = null;
					IRange expectedRTRange=null;
					double rt=double.NaN;
					// rtList is filled only on the database path, in step with the formula list,
					// so formulaCount-1 indexes the same entry. Other sources leave
					// m_useRTExpansionWidth false, so the short-circuit is
					// what keeps a null rtList from being indexed.
					if (m_useRTExpansionWidth && !double.IsNaN(rtList[formulaCount-1]))
					{
						// The window is centred on the formula's expected retention time and is as
						// wide as the configured expansion width, in minutes; it limits the scans
						// read for the EIC.
						expectedRTRange = new CenterWidthRange(rtList[formulaCount-1],m_psetFindCpdsFormula.RetentionTimeExpansionWidth);
						expectedRTRange.DataUnit = DataUnit.Minutes;
						rt = rtList[formulaCount-1];
					}
					// The file's polarity decides which polarities are searched; for mixed files
					// both are searched and the higher score wins.
					switch (m_dataFilePolarity)
					{
						case IonPolarity.Positive:
							// The extraction parameter set is shared, so the storage type must be
							// set for the polarity before every extraction.
							parmChromExtract.DesiredMSStorage = m_posStorageType;
							// each chromatogram represents one species of the candidate, only one species is tagged as the main species
							GenerateIonSpeciesList(parmChromExtract, m_findCpdsFormulaParams.PositiveProbableSpecies,
								formula, out positiveionSpeciesList, out mzRangeCollectionPos);
							positiveEicList = GenerateEic(findParameters, mzRangeCollectionPos, 
								parmChromExtract, IonPolarity.Positive,expectedRTRange);
							positiveMatch = FindCompounds(positiveEicList, positiveionSpeciesList, rt, overallPctComplete,
								strProgress, formula, IonPolarity.Positive);
							bestFormulaMatch = positiveMatch;
							break;


						case IonPolarity.Negative:
							parmChromExtract.DesiredMSStorage = m_negStorageType;
							GenerateIonSpeciesList(parmChromExtract, m_findCpdsFormulaParams.NegativeProbableSpecies,
								formula, out negativeionSpeciesList, out mzRangeCollectionNeg);
							negativeEicList = GenerateEic(findParameters, mzRangeCollectionNeg,
								parmChromExtract, IonPolarity.Negative, expectedRTRange);
							negativeMatch = FindCompounds(negativeEicList, negativeionSpeciesList, rt, overallPctComplete,
								strProgress, formula, IonPolarity.Negative);
							bestFormulaMatch = negativeMatch;
							break;

						// Positive is searched first and kept by default; negative replaces it
						// only with a strictly higher score, so an equal score keeps positive.
						case IonPolarity.PosAndNeg:
							parmChromExtract.DesiredMSStorage = m_posStorageType;
							GenerateIonSpeciesList(parmChromExtract, m_findCpdsFormulaParams.PositiveProbableSpecies,
								formula, out positiveionSpeciesList, out mzRangeCollectionPos);
							positiveEicList = GenerateEic(findParameters, mzRangeCollectionPos,
								parmChromExtract, IonPolarity.Positive, expectedRTRange);
							positiveMatch = FindCompounds(positiveEicList, positiveionSpeciesList, rt, overallPctComplete,
								strProgress, formula, IonPolarity.Positive);
							bestFormulaMatch = positiveMatch;
							parmChromExtract.DesiredMSStorage = m_negStorageType;
							GenerateIonSpeciesList(parmChromExtract, m_findCpdsFormulaParams.NegativeProbableSpecies,
								formula, out negativeionSpeciesList, out mzRangeCollectionNeg);
							negativeEicList = GenerateEic(findParameters, mzRangeCollectionNeg,
								parmChromExtract, IonPolarity.Negative, expectedRTRange);
							negativeMatch = FindCompounds(negativeEicList, negativeionSpeciesList, rt, overallPctComplete,
								strProgress, formula, IonPolarity.Negative);
							// choose the one with better match quality
							if (negativeMatch != null)
							{
								if (positiveMatch == null || negativeMatch.MatchScore > positiveMatch.MatchScore)
								{
									bestFormulaMatch = negativeMatch;
								}
							}
							break;
					
						default:
							// Any other file polarity ends the whole run and returns null, not a
							// result object.
							return null;
	
					}
					// The private FindCompounds returns null when cancelled between peaks;
					// stopping here keeps that null match out of CreateCpdResult.
					if (m_CancelIndicator.Cancel)
					{
						break;
					}
					// Create the compound object
					ICpdResult cpdResult = CreateCpdResult(ref currentCpdNumber, formula, bestFormulaMatch);

					// Add this compound to the list
					cpdResultList.Add(cpdResult);
				}
			}
			// Only the per-compound list is filled; grouped raw spectra and overall chromatograms
			// are left null and one group number is reported.
			findCpdResults.MaxUsedGroupNumber = 1;
			findCpdResults.GrpRawSpectra = null;
			findCpdResults.OverallChromatograms = null;
			findCpdResults.CpdResultList = cpdResultList; 
			return findCpdResults;
		}

		/// <summary>
		/// Returns a new, empty list for every compound, whatever the requested data type.
		/// </summary>
		List<IFXData> IFindCompounds.GetCpdDataObjects(ICompound compound, ICpdDetails details,
			CpdDataObjectType type, IDataAccess dataAccess)
		{
			List<IFXData> objList;

			objList = new List<IFXData>();

			return objList;
		}

		// IInterruptAlgorithm members

		CancelIndicator IInterruptAlgorithm.CancelIndicator
		{
			get
			{
				// A fresh indicator is created with each instance; callers may replace it to share
				// cancellation with other code.
				return m_CancelIndicator;
			}

			set
			{
				m_CancelIndicator = value;
			}
		}

		// IAlgorithm members

		public event ProgressEventHandler ProgressEvent;
		
		/// <summary>
		/// Applicable only when the file holds MS data and its scan types include the plain Scan
		/// flag, tested with a bitwise AND on the flags enum.
		/// </summary>
		public static bool IsAlgorithmApplicableForData(IDataAccess dataFile)
		{
			bool isApplicable = false;
			IBDAFileInformation fileInfo = dataFile.FileInformation;
			if (fileInfo.IsMSDataPresent())
			{
				IBDAMSScanFileInformation msdaScanInfo = fileInfo.MSScanFileInformation;
				if ((msdaScanInfo.ScanTypes & MSScanType.Scan) != MSScanType.None)
				{
					isApplicable = true;
				}
			}
			return isApplicable;
		}

		#endregion // public functions

		#region private functions

		/// <summary>
		/// Adds one m/z window for a species, centred on its lowest m/z, shaped by the extraction
		/// set's expansion mode.
		/// </summary>
		private static void AddMzToCollection(IPSetExtractChrom parmChromExtract, RangeCollection mzRangeCollection,
			IonSearchSpecies species)
		{
			try
			{
				IRange mzRange = null;

				switch (parmChromExtract.SingleMzExpansionMode)
				{
					case SingleMzExpansionMode.FixedWidth:
						// Twice the configured width is passed as the range width, so the setting
						// acts as the distance on each side of the centre.
						mzRange = new CenterWidthRange(species.LowestMz,
							parmChromExtract.SingleMzWidth * 2);
						break;

					case SingleMzExpansionMode.Ppm:
						// The ppm setting is likewise doubled to give the full width of the ppm
						// range.
						mzRange = new CenterWidthPpmRange(species.LowestMz,
							parmChromExtract.SinglePpmWidth * 2);
						break;

					case SingleMzExpansionMode.Range:
						// Range mode uses separate low and high offsets around the species m/z.
						mzRange = new AsymmetricRange(species.LowestMz,
							parmChromExtract.AsymmetricMzWidthLow, parmChromExtract.AsymmetricMzWidthHigh);
						break;
				}

				// Reached when the expansion mode matches none of the three cases above.
				if (mzRange == null)
				{
					throw new System.ArgumentNullException("Range object is null");
				}
				// Each window is tagged in daltons and peak-mean values, matching the collection
				// made by MakeRangeCollection.
				mzRange.DataUnit = DataUnit.Daltons;
				mzRange.DataValueType = DataValueType.PeakMean;

				mzRangeCollection.Add(mzRange);
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// Converts a chromatogram's x axis to minutes in place, using the file's acquisition
		/// metadata, so peak centres can be compared with the minute-based RT tolerance and time
		/// filters.
		/// </summary>
		private void ConvertXUnitsToMinutes(ref IChromatogram chromToSearch)
		{
			if (chromToSearch== null)
			{
				throw (new System.ArgumentNullException("The chromatogram object is null"));
			}

			try
			{
				// Already-minute chromatograms are left untouched.
				if (chromToSearch.DataUnits.XUnit != DataUnit.Minutes)
				{
					IPSetUnits unitsPSet = new PSetUnits();
					unitsPSet.ChromXValueUnitType = DataUnit.Minutes;
					IUnitsConverter convertToUnits = m_dataaccess.AcquisitionMetaData;
					chromToSearch.ConvertUnits(unitsPSet, convertToUnits);
				}
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// Converts the x axis to the data access object's chosen chromatogram unit; used on the
		/// chromatogram attached to the compound after the search worked in minutes.
		/// </summary>
		private void ConvertXUnitsToUserSelected(ref IChromatogram chromToSearch)
		{
			if (chromToSearch == null)
			{
				throw (new System.ArgumentNullException("The chromatogram object is null"));
			}

			try
			{
				if (chromToSearch.DataUnits.XUnit != m_dataaccess.DataUnit.ChromXValueUnitType)
				{
					IPSetUnits unitsPSet = new PSetUnits();
					unitsPSet.ChromXValueUnitType = m_dataaccess.DataUnit.ChromXValueUnitType;
					IUnitsConverter convertToUnits = m_dataaccess.AcquisitionMetaData;
					chromToSearch.ConvertUnits(unitsPSet, convertToUnits);
				}
			}
			catch
			{
				throw;
			}
		}


		/// <summary>
		/// Builds one compound result from the best match, consuming the next compound number
		/// through the ref counter. Example: nextCpdId 5 gives "Compound 5" and leaves 6 for the
		/// next formula.
		/// </summary>
		private ICpdResult CreateCpdResult(ref int nextCpdId, string formula, CompoundMatch cpdOverallMatch)
		{
			try
			{
				ICpdResult cpd = new CpdResult();
				Compound compound = new Compound();
				// Numbering moves forward before any optional field is set, so a thrown exception
				// below still leaves the counter advanced.
				compound.CompoundName = "Compound " + nextCpdId;
				compound.CompoundNumber = nextCpdId;
				nextCpdId++;
				compound.CpdMiningAlgorithm = CpdMiningAlgorithm.FindCpdsByFormula;
				compound.AlgorithmName = "Find By Formula";
				compound.DataFileName = m_findCpdParams.AnalysisFileName;
				compound.IonPolarity = cpdOverallMatch.IonPolarity;
				compound.CpdSpectralTypes = CpdSpectralTypes.MsOnly;
				compound.SetCpdDetails(typeof(FindCpdsByFormula), new FindCpdsByFormulaCpdDetails());
				cpd.Compound = compound;

				compound.SaturationWarning = cpdOverallMatch.IsSaturated;
				
				// Negative counts and NaN values mark match fields that were never filled, so the
				// compound keeps its own defaults for them.
				if (cpdOverallMatch.IonCount >= 0)
					compound.IonCount = cpdOverallMatch.IonCount;
				if (!Double.IsNaN(cpdOverallMatch.ChromPeakHeight))
					compound.Height = cpdOverallMatch.ChromPeakHeight;
				if (!Double.IsNaN(cpdOverallMatch.ChromPeakWidth))
					compound.Width = cpdOverallMatch.ChromPeakWidth;
				if (!Double.IsNaN(cpdOverallMatch.ChromPeakArea))
					compound.Area = cpdOverallMatch.ChromPeakArea;
				if (!Double.IsNaN(cpdOverallMatch.BasePeakMz))
					compound.BasePeakMz = cpdOverallMatch.BasePeakMz;
				if (!Double.IsNaN(cpdOverallMatch.StartTime))
					compound.StartTime = cpdOverallMatch.StartTime;
				if (!Double.IsNaN(cpdOverallMatch.EndTime))
					compound.EndTime = cpdOverallMatch.EndTime;
				if (!Double.IsNaN(cpdOverallMatch.SignificantIonMz))
					compound.SignificantIonMz = cpdOverallMatch.SignificantIonMz;
				if (cpdOverallMatch.MinZ >= 0)
					compound.MinZ = cpdOverallMatch.MinZ;
				if (cpdOverallMatch.MaxZ >= 0)
					compound.MaxZ = cpdOverallMatch.MaxZ;
				if (cpdOverallMatch.ZCount >= 0)
					compound.ZCount = cpdOverallMatch.ZCount;
				if (!Double.IsNaN(cpdOverallMatch.Mass))
					compound.Mass = cpdOverallMatch.Mass;

				(compound as Compound).AcquisitionMetaData = m_dataaccess.AcquisitionMetaData;
				// Without an EIC the compound has no data list or result list entry; only its
				// basic fields and units are set.
				if (cpdOverallMatch.EIC != null)
				{
					// Create the necessary infrastructure for the cpd
					IChromatogram chrom = cpdOverallMatch.EIC;
					// Convert chromatogram units to user units
					ConvertXUnitsToUserSelected(ref chrom);
					// The injected list creator, when present, decides the list type for the
					// compound's chromatogram and spectrum.
					if (m_fxDataCoreListCreator != null)
						cpd.FxDataList = m_fxDataCoreListCreator.CreateFXCoreList();
					else
						cpd.FxDataList = new CoreList<IFXData>();

					// The compound number is recorded on the chromatogram's processing description
					// before it is stored.
					AddProcessingInfoToCgram(chrom, compound.CompoundNumber);
					cpd.FxDataList.Add(chrom);

					// A spectrum is present only when some peak produced a winning score; its
					// formula confirmation result is copied to the compound.
					if (cpdOverallMatch.Spectrum != null)
					{
						IResultList resultList = cpdOverallMatch.Spectrum.ResultList;
						// The spectrum keeps its formula confirmation as a find-by-formula result list.
						IResult formulaConfirmResult = resultList.ResultOfType(typeof(IFbfResultList));
						// The result comes from the list FindCompounds added formulaConfirmResults
						// to, so it describes the winning spectrum.
						compound.ResultList.Add(formulaConfirmResult);
						IMassSpectrum spectrum = cpdOverallMatch.Spectrum as IMassSpectrum;
						AddProcessingInfoToSpectrum(spectrum, compound.CompoundNumber);
						cpd.FxDataList.Add(spectrum);
						if (!double.IsNaN(cpdOverallMatch.Abundance))
							compound.Abundance = cpdOverallMatch.Abundance;
						if (!Double.IsNaN(cpdOverallMatch.RT))
							compound.RetentionTime = cpdOverallMatch.RT;
					}
					else
					{
						// With no winning spectrum the compound still gets a confirmation result
						// that names only the target formula.
						IFormulaConfirmResults formulaConfirmResult = new FormulaConfirmResults();
						formulaConfirmResult.TargetFormula = formula;
						compound.ResultList.Add(formulaConfirmResult);
					}

					// Called after the result list is complete so the compound's fields reflect
					// the added results.
					compound.UpdateFromResults();
				}
				// Let us do all normalization here. At present this thing makes us normalize at the end. 
				IPSetUnits letUsUsePset = m_dataaccess.DataUnit;
				// The compound is converted to the data access unit set last, after all values
				// have been copied in the file's own units.
				compound.ConvertUnits(letUsUsePset, compound);

				return cpd;
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// Builds the shared EIC request: MS-level full scans, one summed mass chromatogram, and
		/// the m/z expansion mode and widths copied from the formula settings.
		/// </summary>
		private IPSetExtractChrom CreateEicPSet()
		{
			try
			{
				IPSetExtractChrom parmChromSetOfEic = new PSetExtractChrom();
				parmChromSetOfEic.MSLevelFilter = MSLevel.MS;
				parmChromSetOfEic.MSScanTypeFilter = MSScanType.Scan;
				parmChromSetOfEic.ChromatogramType = ChromType.MassChromatogram;
				// This storage type is a placeholder; the main loop overwrites it with the
				// per-polarity type before every extraction.
				parmChromSetOfEic.DesiredMSStorage = DesiredMSStorageType.PeakElseProfile;
				parmChromSetOfEic.DoCycleSum = true;
				parmChromSetOfEic.ExtractOneChromatogramPerScanSegment = false;
				parmChromSetOfEic.SingleChromatogram = true;
				parmChromSetOfEic.SingleMzExpansionMode = m_psetFindCpdsFormula.SingleMzExpansionMode;
	
				// Only the widths used by the chosen mode are copied; AddMzToCollection reads the
				// same fields when building windows.
				switch (parmChromSetOfEic.SingleMzExpansionMode)
				{
					case SingleMzExpansionMode.Range:
						parmChromSetOfEic.AsymmetricMzWidthLow = m_psetFindCpdsFormula.AsymmetricMzWidthLow;
						parmChromSetOfEic.AsymmetricMzWidthHigh = m_psetFindCpdsFormula.AsymmetricMzWidthHigh;
						break;

					case SingleMzExpansionMode.FixedWidth:
						parmChromSetOfEic.SingleMzWidth = m_psetFindCpdsFormula.SingleMzWidth;
						break;

					case SingleMzExpansionMode.Ppm:
						parmChromSetOfEic.SinglePpmWidth = m_psetFindCpdsFormula.SinglePpmWidth;
						break;

					default:
						// An unknown mode fails here, before any extraction is attempted.
						throw new System.ArgumentException("Invalid SingleMzExpansionMode");
				}
				return parmChromSetOfEic; 
			}
			catch 
			{
				throw;
			}
		}

		/// <summary>
		/// Creates the MS/MS chromatogram peak finder with a new default chromatogram peak filter
		/// rather than the one configured in the parameters.
		/// </summary>
		private void CreateMsMsIntegrator(out IFindPeaks pf, out IFindPeaksParameters ifpp)
		{
			try
			{
				pf = new FindPeaksMsMsChrom();
				IPSetPeakFilter psetPeakfilter = new PSetChromPeakFilter();
				FindPeaksMsMsChromParameters FindPeaksMsMsChromParam = new FindPeaksMsMsChromParameters();
				FindPeaksMsMsChromParam.PeakFilterParameters = psetPeakfilter;
				ifpp = FindPeaksMsMsChromParam;
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// Sets up the spectrum peak finder with the configured spectrum peak filter, charge-state
		/// and TOF settings; its peaks are the ones matched to ion species.
		/// </summary>
		private void CreateMsPeakFinder(out IFindPeaks mspf, out FindPeaksMSParameters mspfParams)
		{
			try
			{
				mspf = new FindPeaksMS();
				mspfParams = new FindPeaksMSParameters();
				mspfParams.PeakFilterParameters = m_findCpdsFormulaParams.PSetPeakFilterMsSpectrum;
				mspfParams.ChargeStateParameters = m_findCpdsFormulaParams.PSetChargeStateAssignment;
				mspfParams.TOFParameters = m_findCpdsFormulaParams.IPSetTofPeakFinder;
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// Creates the general chromatogram peak finder, using the configured RTE integrator and
		/// chromatogram peak filter settings.
		/// </summary>
		private void CreateRTEIntegrator(out IFindPeaks pf, out IFindPeaksParameters ifpp)
		{
			try
			{
				pf = new FindPeaksGeneralChrom();
				IPSetPeakFind integratorSettings = m_findCpdsFormulaParams.PSetRteIntegrator;
				IPSetPeakFilter psetPeakfilter = m_findCpdsFormulaParams.PSetPeakFilterChromatogram;
				FindPeaksGeneralChromParameters findPeaksGeneralChromParam = new FindPeaksGeneralChromParameters();
				findPeaksGeneralChromParam.PeakFilterParameters = psetPeakfilter;
				findPeaksGeneralChromParam.PeakFinderParameters = integratorSettings as IPSetRTEIntegrator;
				ifpp = findPeaksGeneralChromParam;
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// Searches one EIC for one polarity: every chromatogram peak that passes the time filters
		/// and RT tolerance gets a spectrum, and the spectrum with the highest summed species peak
		/// height becomes the match. Returns null when cancelled mid-search.
		/// </summary>
		private CompoundMatch FindCompounds(IChromatogram[] chromatogramList, List<IonSearchSpecies> ionSearchSpeciesList, 
			double rtExpected, int overallPctComplete, string progressMsg, string formula, IonPolarity ionPolarity)
		{
			// Check for null
			if (chromatogramList == null || ionSearchSpeciesList == null)
			{
				// GenerateEic returns null when no species list was formed, so a formula with no
				// species fails here.
				throw (new System.ArgumentNullException("chromatogramList or ionSearchSpeciesList is null"));
			}

			// Create the compound match object
			CompoundMatch cpdOverallMatch = new CompoundMatch();
				
			try
			{
				// Extract using the polarity to use for things
				// Polarity is needed to create the peak storage option
				DesiredMSStorageType desiredMSStorage = m_posStorageType;
				if (ionPolarity == IonPolarity.Negative)
				{
					desiredMSStorage = m_negStorageType;
				}

				// Find the peaks this chromatogram
				IPeakList foundPeakList = null;
				// GenerateEic throws unless exactly one chromatogram comes back, so index 0 is the
				// only entry.
				IChromatogram chromatogram = chromatogramList[0]; // guaranteed only one Eic since molecular weight is the only search property
				// Peaks must be found in minutes because rtExpected, the RT tolerance and the time
				// filters are all in minutes.
				ConvertXUnitsToMinutes(ref chromatogram);
				m_chromPf.FindPeaks(chromatogram,
					m_chromIfpp, out foundPeakList);
				// The found peaks are attached to the chromatogram, and
				// RemoveNonMatchingChromPeaks later trims this same list.
				chromatogram.PeakList = foundPeakList;

				// Step though each peak
				int numPeaks = foundPeakList.Count;

				// Set up the peak storage parameters - desirePeakSpecies is determined by the polarity
				IPSetExtractSpectrum pSetSpecExtract = m_filterProp.CreateSpectrumRequest(desiredMSStorage, chromatogram);
								
				// Copy the chromatogram to the CompoundMatch for possible future use
				cpdOverallMatch.EIC = chromatogram;

				// currPeakSeqIdx is also passed to ReadSpectrum, so it selects which chromatogram
				// peak the spectrum is read from.
				for (int currPeakSeqIdx = 0; currPeakSeqIdx < numPeaks; currPeakSeqIdx++)
				{
					// Returning null here discards any match found so far for this formula.
					if (m_CancelIndicator.Cancel)
					{
						return null;
					}
					int peakNum = currPeakSeqIdx + 1;
					string progressMsgwithPKno = String.Format("{0}  examining spectrum {1} / {2}"
						, progressMsg
						, peakNum.ToString()
						, numPeaks.ToString());
					NotifyAlgorithmProgress(ProgressStage.Unknown, progressMsgwithPKno, overallPctComplete);

					// With filters set, a peak is skipped unless its centre falls in at least one
					// of the time ranges.
					if (m_timeRangeFilters != null)
					{
						bool chromPeakIsInATimeRange = false;
						foreach (IRange timeRange in m_timeRangeFilters)
						{
							if (timeRange.IsValueWithinRange(foundPeakList[currPeakSeqIdx].CenterX))
							{
								chromPeakIsInATimeRange = true;
								break;
							}
						}
						if (chromPeakIsInATimeRange == false)
						{
							continue;
						}
					}
				
					// NaN means no expected RT, so every peak is checked. Example: expected 5.0,
					// tolerance 0.2 keeps centres from 4.8 to 5.2.
					if (!double.IsNaN(rtExpected))
					{
						double lowerBound = rtExpected - m_findCpdsFormulaParams.PSetFindCpdsFormula.RetentionTimeTolerance - double.Epsilon;
						double upperBound = rtExpected + m_findCpdsFormulaParams.PSetFindCpdsFormula.RetentionTimeTolerance + double.Epsilon;
						//if peak not in range of rt + and - rtTol skip this peak and contnue with next pek
						double rtFound = foundPeakList[currPeakSeqIdx].CenterX;
						// Written as negated comparisons so a NaN peak centre also fails the test
						// and is skipped.
						if (!(rtFound >= lowerBound) || !(rtFound <= upperBound))
						{
							continue;
						}
					}


					// search current chrom peak for all species candidates
					List<MatchingPeakInfo> matchingPeaks = new List<MatchingPeakInfo>();
					// Get the spectra for the current peak
					ISpectrum[] spectrumArr = m_dataaccess.ReadSpectrum(m_pSetPeakSpecExtract, 
						pSetSpecExtract, chromatogram, m_bkgspecArr, currPeakSeqIdx);
					// Background spectra come from m_bkgspecArr, which Init sets to an empty
					// array.
					ISpectrum spectrum = null;
					for (int specCounter = 0; specCounter < spectrumArr.GetLength(0); specCounter++)
					{
						spectrum = spectrumArr[0];

						// Find the peaks for this one
						// clear out the old matching peak list
						IPeakList listOfPeaks;
						listOfPeaks = null;

						int curPeakIdx = 0;
						// Spectrum peaks found here are the candidates for every species, and are
						// stored on the spectrum with it.
						m_mspf.FindPeaks(spectrum, m_mspfParams, out listOfPeaks);
						spectrum.PeakList = listOfPeaks;
						// Create the Formula Confirm results object and fill it out
						IFormulaConfirmResults formulaConfirmResults = new FormulaConfirmResults();
						formulaConfirmResults.TargetFormula = formula;
				
						// Counts every spectrum peak that fell in any species window, not just the
						// one chosen per species, and becomes the compound's ion count.
						int numEvidencePeaks = 0;
						double baseMz = 0;
						// curPeakIdx is declared outside this loop, so each species resumes from
						// where the previous one stopped; the walk only moves forward and a passed
						// peak is never revisited.
						foreach (IonSearchSpecies species in ionSearchSpeciesList)
						{
							double mzToSearch = species.LowestMz;
							double absoluteMzTolMultiplier = species.AbsMzToleranceMultiplier;
							// Get mz
							string speciesString = species.SpeciesString;
							IPeak lastMatchingPeak = null;

							 // Peaks below the window are skipped, in-window peaks are all
							 // consumed, and the first peak above the window ends this species
							 // while staying unconsumed for the next.
							 while (curPeakIdx < listOfPeaks.Count)
							{
//								 Find the closest to the actual tolerance
								IPeak curMsPeak = listOfPeaks[curPeakIdx];
								double dMSPeakCenter = curMsPeak.CenterX;
								// The tolerance depends on the peak's own m/z when ppm is used, so
								// the window is recomputed for each peak.
								double halfTolerance = GetAbsoluteMassTolerance(dMSPeakCenter, absoluteMzTolMultiplier);
								double mzTollLowerLimit = mzToSearch - halfTolerance;
								double mzTollUpperlimit = mzToSearch + halfTolerance;
//								 Determine if this peak falls within the tolerance
								if (dMSPeakCenter >= mzTollLowerLimit && dMSPeakCenter <= mzTollUpperlimit)
								{
//									 If the last peak was > abundance than this one, don't do anything
									if (lastMatchingPeak != null)
									{
										// The tallest in-window peak wins; on equal height the one
										// closer to the target m/z wins. Example: target 300.000,
										// peaks 300.002 and 299.999 of equal height pick 299.999.
										if (curMsPeak.MaxY > lastMatchingPeak.MaxY)
										{
											lastMatchingPeak = curMsPeak;
										}
										else if ((curMsPeak.MaxY == lastMatchingPeak.MaxY) &&
											(Math.Abs(dMSPeakCenter - mzToSearch) < Math.Abs(lastMatchingPeak.CenterX - mzToSearch)))
										{
											lastMatchingPeak = curMsPeak;
										}
									}
									else
									{
										lastMatchingPeak = curMsPeak;
									}
									numEvidencePeaks++;

//									 Increment indexing after processing
									curPeakIdx += 1;
								}
								else if (dMSPeakCenter < mzTollLowerLimit)
								{
//									 Need to compute the next higher tolerance limits
									curPeakIdx += 1;
								}
								else if (dMSPeakCenter > mzTollUpperlimit)
								{
//									 "Jump out of this - onto the next m/z"
									break;
								}
							}

							// Only species with a chosen peak count toward the score and the
							// charge range; the others leave no entry.
							if (lastMatchingPeak != null)
							{
//								 Which result list do we need to cast this into the algorithm specific ones
								IResultAttributes resultsAttributes = lastMatchingPeak as IResultAttributes;
								MatchingPeakInfo matchingPeak = new MatchingPeakInfo();
								matchingPeak.m_lastMatchingPeak = lastMatchingPeak;
								matchingPeak.m_IonSpecies = species;
								matchingPeaks.Add(matchingPeak);
								// add all species and their peaks info to the formula confirmation results
								IMsPeakInfo peakInfo = new MsPeakInfo();
								peakInfo.Abundance = lastMatchingPeak.Height;
								peakInfo.CalculatedMz = species.LowestMz;
								peakInfo.EndIdx = lastMatchingPeak.EndIndex;
								peakInfo.IonSpecies = species.SpeciesString;
								peakInfo.MaxY = lastMatchingPeak.MaxY;
								peakInfo.Mz = lastMatchingPeak.CenterX;
								// Each attribute is copied only when the peak finder provided it,
								// so missing attributes leave the peak info defaults.
								if (resultsAttributes.HasValue(ResultAttribute.ChargeState))
								{
									System.Int16 chargeState=System.Convert.ToInt16(resultsAttributes.Value(ResultAttribute.ChargeState));
									peakInfo.ChargeState = chargeState;
								}
								if (resultsAttributes.HasValue(ResultAttribute.Resolution))
								{
									double res = System.Convert.ToDouble(resultsAttributes.Value(ResultAttribute.Resolution));
									peakInfo.Resolution = res;
								}
								if (resultsAttributes.HasValue(ResultAttribute.FWHH))
								{
									double wid = System.Convert.ToDouble(resultsAttributes.Value(ResultAttribute.FWHH));
									peakInfo.Width = wid;
								}
								if (resultsAttributes.HasValue(ResultAttribute.IsSaturated))
								{
									Boolean sat = System.Convert.ToBoolean(resultsAttributes.Value(ResultAttribute.IsSaturated));
									peakInfo.Saturated = sat;
								}
								formulaConfirmResults.PeakInfo.Add(peakInfo);
							}

							// The base peak m/z is the centre of the most abundant peak in the
							// whole spectrum, independent of the species matched.
							if (listOfPeaks.Count > 0)
							{
								// Now interrogate this peak to add the peak the base peak m/z
								List<int> peakIDWithLargestAbun = listOfPeaks.PeaksWithLargestValue(ResultAttribute.Abundance, 1);
								if (peakIDWithLargestAbun.Count > 0)
								{
									int index = listOfPeaks.IndexFromID(peakIDWithLargestAbun[0]);
									baseMz = listOfPeaks[index].CenterX;
								}
							}
						}
						// Find the average match quality
						double matchQuality = GetMatchQuality(matchingPeaks);
						
						// Only a strictly higher score replaces the stored match, so among spectra
						// with equal scores the first one seen is kept.
						if (matchQuality > cpdOverallMatch.MatchScore)
						{
							// Get the best evidence of the ions
							MatchingPeakInfo bestEvidencePeak = GetBestEvidencePeak(matchingPeaks);
							// Copy the match information over
							cpdOverallMatch.MatchScore = matchQuality;
							// Add the result list to the spectrum 
							spectrum.ResultList.Add(formulaConfirmResults);
							cpdOverallMatch.Spectrum = spectrum;
							cpdOverallMatch.EIC = chromatogram;
							// The peak ID kept here decides which chromatogram peak survives
							// RemoveNonMatchingChromPeaks.
							cpdOverallMatch.ChromPeakId = foundPeakList[currPeakSeqIdx].ID;
							cpdOverallMatch.RT = foundPeakList[currPeakSeqIdx].CenterX;
							cpdOverallMatch.Abundance = bestEvidencePeak.m_lastMatchingPeak.MaxY;
							cpdOverallMatch.SignificantIonMz = bestEvidencePeak.m_lastMatchingPeak.CenterX;
							cpdOverallMatch.IonPolarity = ionPolarity;
							cpdOverallMatch.IonCount = numEvidencePeaks;
							// The compound is flagged as saturated if any matched species peak
							// reported saturation.
							cpdOverallMatch.IsSaturated = IsAnyPeakSaturated(formulaConfirmResults);
							cpdOverallMatch.ChromPeakHeight = foundPeakList[currPeakSeqIdx].Height;
							IResultAttributes resultsAttributes = foundPeakList[currPeakSeqIdx] as IResultAttributes;
							if (resultsAttributes.HasValue(ResultAttribute.FWHH))
							{
								double wid = System.Convert.ToDouble(resultsAttributes.Value(ResultAttribute.FWHH));
								cpdOverallMatch.ChromPeakWidth = wid;
							}
							if (resultsAttributes.HasValue(ResultAttribute.Area))
							{
								double area = System.Convert.ToDouble(resultsAttributes.Value(ResultAttribute.Area));
								cpdOverallMatch.ChromPeakArea = area;
							}
							cpdOverallMatch.BasePeakMz = baseMz;
							IRange timeRange = spectrum.Description.OverallAcqTimeRange;
							if (timeRange != null)
							{
								cpdOverallMatch.StartTime = timeRange.Start;
								cpdOverallMatch.EndTime = timeRange.End;
							}
							// Charge range is taken from the negated electron counts of matched
							// species. Example: species with electron counts -1 and -2 give MinZ 1
							// and MaxZ 2.
							if (formulaConfirmResults.PeakInfo.Count > 0)
							{
								ISpeciesDefinition refSpecies = SpeciesDefinition.Parse(formulaConfirmResults.PeakInfo[0].IonSpecies);
								int minElecCount = -refSpecies.ElectronCount;
								int maxElecCount = -refSpecies.ElectronCount;
								foreach (IMsPeakInfo peakInfo in formulaConfirmResults.PeakInfo)
								{
									ISpeciesDefinition species = SpeciesDefinition.Parse(peakInfo.IonSpecies);
									if (-species.ElectronCount < minElecCount)
									{
										minElecCount = -species.ElectronCount;
									}
									if (-species.ElectronCount > maxElecCount)
									{
										maxElecCount = -species.ElectronCount;
									}
									// SignificantIonMz starts at the best evidence peak centre and
									// is raised to the largest matched m/z, which the molecular
									// weight uses.
									if (Double.IsNaN(cpdOverallMatch.SignificantIonMz))//use the largest m/z for molecular weight calculation
									{
										cpdOverallMatch.SignificantIonMz = peakInfo.Mz;
									}
									else if (peakInfo.Mz > cpdOverallMatch.SignificantIonMz)
									{
										cpdOverallMatch.SignificantIonMz = peakInfo.Mz;
									}
								}
								// A zero charge is not stored, leaving the match default in place.
								if (minElecCount!=0)
								{
									cpdOverallMatch.MinZ = minElecCount;
								}
								if (maxElecCount != 0)
								{
									cpdOverallMatch.MaxZ = maxElecCount;
								}
							}
							// ZCount counts the matched species of the winning spectrum, one per
							// species.
							cpdOverallMatch.ZCount = matchingPeaks.Count;
						}
					}
				}
				// The chromatogram keeps only the peak of the winning spectrum; when nothing won,
				// ChromPeakId keeps its initial value.
				RemoveNonMatchingChromPeaks(cpdOverallMatch, ref foundPeakList);
			}
			catch
			{
				throw;
			}

			return cpdOverallMatch;
		}

		/// <summary>
		/// Removes every chromatogram peak whose ID differs from the match's peak ID; the loop runs
		/// backwards so removals do not shift peaks still to be visited.
		/// </summary>
		private static void RemoveNonMatchingChromPeaks(CompoundMatch cpdMatch, ref IPeakList chromPeakList)
		{
			try
			{
				int numChromPeaks = chromPeakList.Count;

				// Go through the chromPeaks for the highest level matching chrom, and remove the ones that do not match
				for (int i = numChromPeaks - 1; i >= 0; i--)
				{
					IPeak curPeak = chromPeakList[i];
					if (curPeak.ID != cpdMatch.ChromPeakId)
					{
						chromPeakList.Remove(chromPeakList.PeakWithID(curPeak.ID));
					}
				}
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// Returns true as soon as one peak info is saturated; an empty peak list gives false.
		/// </summary>
		private bool IsAnyPeakSaturated(IFormulaConfirmResults formulaConfirmResults)
		{
			bool result = false;
			
			foreach (IMsPeakInfo msPeakInfo in formulaConfirmResults.PeakInfo)
			{
				// Set the result to true if any of the peaks are saturated
				if (msPeakInfo.Saturated == true)
				{
					result = true;
					break;
				}
			}

			return result;
		}

		/// <summary>
		/// Returns the half-width of the m/z match window used around each species.
		/// </summary>
		private double GetAbsoluteMassTolerance(double mzFound, double absMzToleranceMultiplier)
		{
			try
			{
				double dTol = 0.0;
				if (m_UseAbsoluteMassTolerance)
				{
					// Absolute mode scales the configured tolerance by the species multiplier and
					// divides by 1000. Example: tolerance 5, multiplier 1 gives 0.005.
					dTol = absMzToleranceMultiplier * m_AbsoluteMassTolerance / 1000 + double.Epsilon;
				}
				else
				{
					// Relative mode treats the tolerance as parts per million of the peak's m/z.
					// Example: 5 ppm at m/z 500 gives 0.0025.
					dTol = m_RelativeMassTolerance * mzFound / 1e6 + double.Epsilon;
				}
				return dTol;
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// Picks the matched species peak with the largest MaxY; with equal heights the earliest in
		/// the list is kept. An empty list gives null.
		/// </summary>
		private MatchingPeakInfo GetBestEvidencePeak(List<MatchingPeakInfo> matchingPeaks)
		{
			try
			{
				MatchingPeakInfo bestEvidencePeak;
				if (matchingPeaks == null)
				{
					throw new System.ArgumentNullException("No peaks found");
				}
				// Starting below zero lets the first peak win even with a zero height.
				double bestEvidence = -1.0;
				if (matchingPeaks.Count == 0)
				{
					return null;
				}

				bestEvidencePeak = matchingPeaks[0];
				foreach (MatchingPeakInfo testEvidence in matchingPeaks)
				{
					// abundance is the height of peak above baseline
					if (testEvidence.m_lastMatchingPeak.MaxY > bestEvidence)
					{
						bestEvidencePeak = testEvidence;
						bestEvidence = testEvidence.m_lastMatchingPeak.MaxY;
					}
				}

				return bestEvidencePeak;
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// The match score is the plain sum of MaxY over the chosen species peaks; an empty list
		/// scores 0. Example: heights 1000 and 250 give 1250.
		/// </summary>
		private double GetMatchQuality(List<MatchingPeakInfo> matchingPeaks)
		{
			try
			{
				double matchQuality;
				if (matchingPeaks == null)
				{
					throw new System.ArgumentNullException("No peaks found");
				}
				matchQuality = 0;
				foreach (MatchingPeakInfo testMatch in matchingPeaks)
				{
					matchQuality = matchQuality + testMatch.m_lastMatchingPeak.MaxY;
				}
				return matchQuality;
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// Reads one EIC over all species windows for a polarity; a null window collection skips
		/// the read and returns null.
		/// </summary>
		private static IChromatogram[] GenerateEic(IFindCompoundsParameters findParameters, RangeCollection mzRangeCollection,
			IPSetExtractChrom parmChromExtract, IonPolarity polarity, IRange expectedRTRange)
		{
			IChromatogram[] chromatogramArray = null;
			try
			{
				if (mzRangeCollection != null)
				{
					// The shared parameter set is overwritten for each call, so the mass ranges,
					// polarity and scan range of an earlier formula do not carry over.
					parmChromExtract.IncludeMassRanges = mzRangeCollection;
					parmChromExtract.IonPolarityFilter = polarity;
					if (expectedRTRange != null)
					{
						parmChromExtract.ScanRange = expectedRTRange;
					}
					else
					{
						// Without an expected RT window a new, unbounded range is set so an
						// earlier formula's RT window is cleared.
						parmChromExtract.ScanRange = new MinMaxRange();
					}
					chromatogramArray = findParameters.DataAccess.ReadChromatogram(parmChromExtract);

					// The private FindCompounds reads only index 0, so any other count is refused
					// here.
					if (chromatogramArray.GetLength(0) != 1)
					{
						throw (new System.InvalidOperationException("The EIC extraction returned more than one chromatogram when expecting only 1"));
					}
				}
				return chromatogramArray; 
			}
			catch 
			{
				throw;
			}
		}

		/// <summary>
		/// Forms the formula's search species from the probable-species settings and builds one m/z
		/// window per species for extraction.
		/// </summary>
		private static void GenerateIonSpeciesList(IPSetExtractChrom parmChromExtract, IPSetProbableSpecies ionSpecies,
			string formula, out List<IonSearchSpecies> ionSpeciesList, out RangeCollection mzRangeCollection)
		{
			try
			{
				ionSpeciesList = IonSearchSpecies.FormSearchSpeciesList(formula, ionSpecies);
				if (ionSpeciesList != null)
				{
					// The collection is created only when species exist; a null species list also
					// leaves the collection null.
					mzRangeCollection = MakeRangeCollection();

					foreach (IonSearchSpecies species in ionSpeciesList)
					{
						AddMzToCollection(parmChromExtract, mzRangeCollection, species);
					}
				}
				else
				{
					mzRangeCollection = null; 
				}
			}
			catch 
			{
				throw;
			}
		}

		/// <summary>
		/// Reads every database entry's formula and retention time, keeping the two lists
		/// index-aligned, and returns whether the expected RT window should be used.
		/// </summary>
		private bool GetFormulaeAndRTFromDatabase(out ICoreList<string> formulaeToSearchList, out ICoreList<double> rtList)
		{
			// whether the expected retention time width is used, initially false
			bool bUseExpectedRTWidth = false;

			formulaeToSearchList = new CoreList<string>();
			rtList = new CoreList<double>();

			try
			{
				//read the res-id,reslt-typ and reslt-val from the cpd-db and store it in a dataset
				ICpdDbAccessor CpdDbAccessor = m_findCpdsFormulaParams.CpdDbAccessor;
				DataSet searchresultsSet = CpdDbAccessor.GetAllDBEntries();

				// The dataset is expected to hold a table named SearchResults; the formula and RT
				// columns are looked up by attribute names.
				DataTable searchResultDataTable = searchresultsSet.Tables["SearchResults"];
				for (int rowLoop = 0; rowLoop < searchResultDataTable.Rows.Count; rowLoop++)
				{
					RangeCollection rcol = new RangeCollection();
					rcol.DataUnit = DataUnit.Minutes;
					string formula=searchResultDataTable.Rows[rowLoop][ResultAttribute.FormulaString.ToString()].ToString();
					string strrt=searchResultDataTable.Rows[rowLoop][ResultAttribute.RetentionTimeString.ToString()].ToString();
					double rt=double.NaN;
					// An empty RT string is stored as NaN so the list stays aligned with the
					// formulas.
					if (strrt.Length>0)
					{
						rt = System.Convert.ToDouble(strrt);
					}
					
					formulaeToSearchList.Add(formula);
					rtList.Add(rt);
				}
				// The search field setting decides both filtering and whether the RT window flag
				// is returned.
				switch (m_psetFindCpdsFormula.SearchFields)
				{
					case CpdDbSearchFields.FormulaAndAcqReten:
						// remove all the formuale with end result as empty string and its corresponing rt 
						for (int formulaCount = formulaeToSearchList.Count - 1; formulaCount >= 0; formulaCount--)
						{
							// Rows are removed from the end backwards, in both lists at once, so
							// the indices of the rows still to check stay valid. Example: RTs 1.2,
							// NaN, 3.4 leave two formulas.
							if (double.IsNaN(rtList[formulaCount]))
							{
								formulaeToSearchList.RemoveAt(formulaCount);
								rtList.RemoveAt(formulaCount);
							}
						}
						// Entries kept after the removal all have an RT, so the main loop can
						// centre a window on each.
						bUseExpectedRTWidth = true;
						break;

					case CpdDbSearchFields.FormulaAndTables:
						bUseExpectedRTWidth = false;
						break;
					case CpdDbSearchFields.IdentAndAcqReten:
						bUseExpectedRTWidth = true;
						break;
					default:
						throw new System.ArgumentOutOfRangeException("The SearchField option is invalid");
				}
				return bUseExpectedRTWidth;
			}
			catch
			{
				throw;
			}
		}

		private void GetFormulaeFromUserSpecifiedList(out ICoreList<string> formulaeToSearchList)
		{
			try
			{
				formulaeToSearchList = new CoreList<string>();
				// The clone replaces the list just created, giving the run its own copy of the
				// specified formulas.
				formulaeToSearchList = m_psetFindCpdsFormula.SpecifiedFormulas.Clone();
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// Reads formulas from the file's stored sample data under the given key, taking the fourth
		/// column of its first table.
		/// </summary>
		private void GetFormulaeFromWorklist(out ICoreList<string> formulaeToSearchList)
		{
			formulaeToSearchList = new CoreList<string>();
			// Make sure this file has the information
			try
			{
				// This probe read only checks the data can be read; on failure ThrowUserMessage
				// throws, so the second read runs only after a successful probe.
				m_dataaccess.GetSampleData("MFC");
			}
			catch
			{
				ThrowUserMessage(UserMessageType.Suggestion, "This datafile may have been acquired with an older version of the software and as a result could not read the SampleInformation. You can use the other two options to do Find By Formula",
					null);
			}
			try
			{
				// A missing dataset or table leaves the formula list empty, which ends the run
				// with no compounds.
				DataSet mcfData = m_dataaccess.GetSampleData("MFC");
				if (mcfData != null)
				{
					// Take the very first table
					DataTable mcfStoredTable = mcfData.Tables["Table1"];
					if (mcfStoredTable != null)
					{
						// The table must have exactly five columns before the fourth is read as
						// the formula.
						if (mcfStoredTable.Columns.Count != 5)
						{
							throw (new System.ArgumentOutOfRangeException("The DataTable contains " + mcfStoredTable.Columns.Count.ToString() + " when expecting 5"));
						}
						// Extract the formula
						for (int rowCount = 0; rowCount < mcfStoredTable.Rows.Count; rowCount++)
						{
							formulaeToSearchList.Add(mcfStoredTable.Rows[rowCount][3].ToString());
						}
					}
				}
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// Caches the parameters, data access, tolerances, storage types and time filters into
		/// fields for one run; later steps depend on every field set here.
		/// </summary>
		private void Init(IFindCompoundsParameters findParameters)
		{
			try
			{
				m_findCpdParams = findParameters;

				m_dataaccess = findParameters.DataAccess;

				// set up common functions for Spec Reads
				m_bkgspecArr = new ISpectrum[0];

				// The parameters must be the formula-specific type; the following lines use its
				// members directly.
				m_findCpdsFormulaParams = findParameters as FindCpdsByFormulaParameters;
				m_psetFindCpdsFormula = m_findCpdsFormulaParams.PSetFindCpdsFormula;

				m_pSetPeakSpecExtract = m_findCpdsFormulaParams.PSetPeakSpectrumExtraction;

				// Set the property in case we need the PeakFinder
				m_mspf = null;

				// Set the property in case we need the PeakFinder
				m_mspfParams = null;


				// The file polarity chooses which storage types are computed and which polarity
				// branches the main loop runs.
				m_dataFilePolarity = findParameters.DataAccess.FileInformation.MSScanFileInformation.IonPolarity;

				// Cache necessary PSet values
				m_UseAbsoluteMassTolerance = m_psetFindCpdsFormula.UseAbsoluteMassTolerance;
				// The tolerance settings are cached once so GetAbsoluteMassTolerance does not
				// reread the parameter set for every peak.
				m_AbsoluteMassTolerance = m_psetFindCpdsFormula.AbsoluteMassTolerance;
				m_RelativeMassTolerance = m_psetFindCpdsFormula.RelativeMassTolerance;
				
				// Which peak storage should be used
				bool bIncludeAllLevels = false;

				// Figure out storage options
				// Use the polarity for the positive storage options
				m_posStorageType = DesiredMSStorageType.PeakElseProfile;
				// Storage types are looked up only for polarities present in the file; the other
				// keeps PeakElseProfile.
				if (m_dataFilePolarity == IonPolarity.Positive || m_dataFilePolarity == IonPolarity.PosAndNeg)
				{
					IMSChromatogram jmscgram;
					m_posStorageType = FindCpdsUtilities.GetStorageTypeToUse(m_dataaccess, IonPolarity.Positive, bIncludeAllLevels, MSLevel.MS, out jmscgram);
				}

				// use teh polarity for the negative storage options
				m_negStorageType = DesiredMSStorageType.PeakElseProfile;
				if (m_dataFilePolarity == IonPolarity.Negative || m_dataFilePolarity == IonPolarity.PosAndNeg)
				{

					IMSChromatogram jmscgram;
					m_negStorageType = FindCpdsUtilities.GetStorageTypeToUse(m_dataaccess, IonPolarity.Negative, bIncludeAllLevels, MSLevel.MS, out jmscgram);
				}

				// Cache the time range filter collection
				m_timeRangeFilters = null;
				// When ranges are used but none are given, the filter is dropped and every
				// chromatogram peak passes.
				if (m_findCpdsFormulaParams.PsetTimeRangeFilters.UseRanges)
				{
					m_timeRangeFilters = m_findCpdsFormulaParams.PsetTimeRangeFilters.Ranges;
					if (m_timeRangeFilters == null || m_timeRangeFilters.IsEmpty())
					{
						m_timeRangeFilters = null;
					}
					else
					{
						DataUnit dataUnits = m_timeRangeFilters.DataUnit;
						if (dataUnits != DataUnit.Minutes)
						{
							// Ranges are cloned before conversion so the caller's parameter set
							// keeps its own units.
							m_timeRangeFilters = m_timeRangeFilters.Clone();
							IUnitsConverter converter = m_dataaccess.AcquisitionMetaData;
							converter.Convert(dataUnits, DataUnit.Minutes, m_timeRangeFilters);
						}
					}
				}
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// False for null parameters or files without MS data; FindCompounds then returns an empty
		/// result.
		/// </summary>
		private bool IsMsDataPresent(IFindCompoundsParameters findCpdParams)
		{
			bool bIsMS = false;
			if (findCpdParams != null)
			{
				bIsMS = findCpdParams.DataAccess.FileInformation.IsMSDataPresent();
			}
			return bIsMS;
		}

		/// <summary>
		/// The window collection is tagged in daltons and peak-mean values, the same tags
		/// AddMzToCollection gives each window.
		/// </summary>
		private static RangeCollection MakeRangeCollection()
		{
			RangeCollection rangeCollection;

			rangeCollection = new RangeCollection();
			rangeCollection.DataUnit = DataUnit.Daltons;
			rangeCollection.DataValueType = DataValueType.PeakMean;

			return rangeCollection;
		}

		/// <summary>
		/// Raise progress event
		/// </summary>
		/// <param name="stage">progress stage</param>
		/// <param name="message">progress message</param>
		/// <param name="intPctComplete">pct complete of the progress</param>
		private void NotifyAlgorithmProgress(ProgressStage stage, string message, int intPctComplete)
		{
			// Progress is capped at 99 so this algorithm never reports completion itself.
			int intTempComplete = intPctComplete;
			// Don't allow the percentages to run past 99 percent.  The calling algorithm should do this
			if (intPctComplete >= 100)
			{
				intTempComplete = 99;
			}

			ProgressEventArgs progressEventArgs = new ProgressEventArgs(stage, message, intTempComplete);
			// Fired synchronously, so handlers run on the searching thread before the search
			// continues.
			EventHelper.FireEventSynchronously(ProgressEvent, this, progressEventArgs);
		}

		/// <summary>
		/// Records the compound number and mining algorithm on a clone of the chromatogram's
		/// description, then writes it into the processing history.
		/// </summary>
		private void AddProcessingInfoToCgram(IChromatogram cpdChrom, int cpdNumber)
		{
			// Cloning lets the modified description go into the history without changing the
			// chromatogram's current description.
			IMSChromDescription modifiedDescription = cpdChrom.Description.Clone() as IMSChromDescription;
			modifiedDescription.CompoundNumbers.Add(cpdNumber);
			modifiedDescription.CpdMiningAlgorithm = CpdMiningAlgorithm.FindCpdsByFormula;

			List<IFXData> operands = new List<IFXData>();
			operands.Add(cpdChrom as IFXData);

			List<IParameterSet> pSetList = new List<IParameterSet>();
			UpdateProcessingHistoryInfoNode(cpdChrom as IFXData, modifiedDescription, operands, pSetList);

			// set to processing-history-only
			(cpdChrom as IFXData).XYProcessingHistory.InfoOnly = true;
		}

		/// <summary>
		/// Does for the spectrum what AddProcessingInfoToCgram does for the chromatogram, setting a
		/// single compound number.
		/// </summary>
		private void AddProcessingInfoToSpectrum(IMassSpectrum msSpec, int cpdNumber)
		{
			IMassSpecDescription modifiedDescription = msSpec.Description.Clone() as IMassSpecDescription;
			modifiedDescription.CompoundNumber = cpdNumber;
			modifiedDescription.CpdMiningAlgorithm = CpdMiningAlgorithm.FindCpdsByFormula;

			List<IFXData> operands = new List<IFXData>();
			operands.Add(msSpec as IFXData);

			List<IParameterSet> pSetList = new List<IParameterSet>();
			UpdateProcessingHistoryInfoNode(msSpec as IFXData, modifiedDescription, operands, pSetList);

			// set to processing-history-only
			(msSpec as IFXData).XYProcessingHistory.InfoOnly = true;
		}

		/// <summary>
		/// Fills the processing history of the result object from the algorithm identity fields and
		/// the given description, operands and parameter sets.
		/// </summary>
		private void UpdateProcessingHistoryInfoNode(IFXData resultObject,
			IDescription desc, List<IFXData> operands, List<IParameterSet> pSetList)
		{
			// The history node needs at least one operand; both callers pass the data object
			// itself.
			if (operands == null || operands.Count == 0)
			{
				throw new System.ArgumentException(" No operands available for the info node.");
			}

			// The algorithm name, variation, version and author fields identify this finder in the
			// processing history.
			IAlgorithmInfo processingHistoryAlgorithmInfo = new AlgorithmInfo(m_algorithmName,
				m_algorithmVariationName, m_algorithmVersion, m_algorithmAuthor,
				pSetList);

			// Set metadata on the finding algorithm's result object (for the results page)
			XYProcessingHistory.CreateAndFillProcessingHistory(processingHistoryAlgorithmInfo,
				desc, operands, resultObject);

		}

		/// <summary>
		/// Throws an application exception carrying a user message built from the key, with an
		/// inner exception only when one is given; it does not return.
		/// </summary>
		private void ThrowUserMessage(UserMessageType type, string messageKey, System.Exception innerException)
		{
			MSDAApplicationException ex = null;
			// The message key carries the full message text, with message code 0, an empty string
			// and no format arguments.
			IUserMessage usrMsg = new UserMessage(type, 0, string.Empty, messageKey, new object[] { });
			// Only set the internal exception if it was passed in
			if (innerException != null)
				ex = new MSDAApplicationException(usrMsg, innerException);
			else
				ex = new MSDAApplicationException(usrMsg);
			throw ex;
		}
		#endregion

		#region private members

		// fields

		private string m_algorithmName = "Find Compound";
		/// <summary>
		/// The variation name is read from resources when the instance is created.
		/// </summary>
		private string m_algorithmVariationName = BaseUtilities.GetResourceString("ByFormula", true);
		private string m_algorithmVersion = "1.0.0.0";
		private string m_algorithmAuthor = "Agilent Technologies, Inc.";
		/// <summary>
		/// Injected through the IFindCompounds property; null selects the plain CoreList fallback.
		/// </summary>
		private ICreateFXDataList m_fxDataCoreListCreator = null;
		/// <summary>
		/// Checked between formulas and between chromatogram peaks.
		/// </summary>
		private CancelIndicator m_CancelIndicator = new CancelIndicator();
		/// <summary>
		/// Set by Init from the parameters; used for spectrum reads, unit conversion and sample
		/// data.
		/// </summary>
		IDataAccess m_dataaccess;
		IPSetPeakSpectrumExtraction m_pSetPeakSpecExtract;
		/// <summary>
		/// Null when time filtering is off; otherwise held in minutes after Init converts it.
		/// </summary>
		RangeCollection m_timeRangeFilters;
		/// <summary>
		/// Passed to every spectrum read as the background spectra; Init sets it to an empty array.
		/// </summary>
		ISpectrum[] m_bkgspecArr;
		FindCpdsByFormulaParameters m_findCpdsFormulaParams;
		IPSetFindCpdsFormula m_psetFindCpdsFormula;
		IFindCompoundsParameters m_findCpdParams;
		/// <summary>
		/// Storage type for positive extractions and spectrum requests, found by Init from the
		/// file.
		/// </summary>
		DesiredMSStorageType m_posStorageType;
		DesiredMSStorageType m_negStorageType;
		IFindPeaks m_chromPf;
		IFindPeaksParameters m_chromIfpp;
		IFindPeaks m_mspf;
		FindPeaksMSParameters m_mspfParams;
		/// <summary>
		/// Mixed is only the starting value; Init replaces it with the file's polarity before it is
		/// read.
		/// </summary>
		IonPolarity m_dataFilePolarity = IonPolarity.Mixed;
		/// <summary>
		/// Builds spectrum read requests from a chromatogram and a storage type.
		/// </summary>
		IFilterPropagator m_filterProp;
		/// <summary>
		/// Chooses between the absolute and ppm branches of GetAbsoluteMassTolerance.
		/// </summary>
		bool m_UseAbsoluteMassTolerance;
		double m_AbsoluteMassTolerance;
		double m_RelativeMassTolerance;
		/// <summary>
		/// True only on the database path when its search fields call for RT windows.
		/// </summary>
		bool m_useRTExpansionWidth;
		bool m_useRTRangeFilters;

		/// <summary>
		/// Pairs the chosen spectrum peak with the species it matched, for scoring and
		/// best-evidence selection.
		/// </summary>
		internal class MatchingPeakInfo
		{
			public IPeak m_lastMatchingPeak;
			public IonSearchSpecies m_IonSpecies;
		}

		#endregion //privates members
	}
}
