/*
 * Translates the filters of existing chromatograms into spectrum-extraction requests, and the
 * filters of existing spectra into chromatogram-extraction requests. With several sources, the
 * first non-null one seeds the request and each later one is merged into it. Differing scan types,
 * polarities or ionization modes widen the filter, and fragmentor voltage and collision energy
 * ranges grow to cover every value. A shared m/z-of-interest filter is kept only while the MS/MS
 * sources compared carry the same set, and a scan segment is kept only while every source names
 * the same one. Collections of more than 100 m/z ranges are collapsed into one covering range, and
 * the MS level is recomputed from the final scan type after each merge.
 */
using System;

namespace Agilent.MassSpectrometry.DataAnalysis
{
   /// <summary>
   /// This is a utility class that knows how to propagate filters from 
   /// chromatograms, spectra and chromatogram requests.  It can be used as
   /// a utility class in various languages (C#, VB.NET) when these various criteria
   /// have to be pushed around from one location to another.
   /// </summary>
   public partial class FilterPropagator : IFilterPropagator
   {
      /// <summary>
      /// When an EICS/TICS is made from a range collection with a severely large number of ranges
      /// the data access layer will go out of memory and slow down considerably.  This property will
      /// control how many ranges will get passed down to the data access layer.  A single range 
      /// is encompassed when it is larger than this count.
      /// </summary>
      private const int FILTER_RANGECOLLECTION_LIMIT = 100;
      #region Private Methods
      #region Methods To Create Spectrum Request
      /// <summary>
      /// Check if the given chromatogram array is empty.
      /// </summary>
      /// <param name="sourceChromatograms">An array of chromatogram whose underlying filters
      /// need to be propagated to the newly created spectrum request.</param>
      /// <returns>A flag indicating if the given chromatogram array is empty.</returns>
      private bool IsEmptyChromList(IChromatogram[] sourceChromatograms)
      {
         // Counts as empty when the array is null, has no elements, or holds only null entries.
         bool bIsEmptyChromList = false;
         if (sourceChromatograms == null ||
            sourceChromatograms.Length == 0)
         {
            bIsEmptyChromList = true;
         }
         else
         {
            int i = 0;
            for (; i < sourceChromatograms.Length; i++)
            {
               if (sourceChromatograms[i] != null)
                  break;
            }
            // The loop stops at the first non-null entry, so i reaching Length means none was
            // found.
            if (i >= sourceChromatograms.Length)
            {
               bIsEmptyChromList = true;
            }
         }
         return bIsEmptyChromList;
      }

      /// <summary>
      /// Collapses a collection of more than 100 ranges into one range, in place: the caller's
      /// collection is sorted, cleared and refilled, and the same instance is returned. Null, and
      /// collections at or below the limit, come back untouched. Example: 150 ranges whose sorted
      /// first range starts at 100.0 and whose last ends at 900.0 become one range 100.0–900.0,
      /// carrying the collection's unit and precision settings.
      /// </summary>
      public static RangeCollection ChangeRangeCollectionToSingleRangeCollection(RangeCollection mzofIntRangeCol)
      {
         if (mzofIntRangeCol == null)
            return null;
         int length = mzofIntRangeCol.Count;
         if (length <= FILTER_RANGECOLLECTION_LIMIT)
            return mzofIntRangeCol;  // no change

         // Sorting ascending lets the first element supply the low bound and the last element the
         // high bound.
         mzofIntRangeCol.Sort(SortDirection.Ascending);
         double low = mzofIntRangeCol[0].Start;
         double hi = mzofIntRangeCol[length - 1].End;
         MinMaxRange newRange = new MinMaxRange(low, hi);
         // Unit and precision settings are written through the interface, so the new range reports
         // values the same way as the collection it replaces.
         IUnitsAndPrecision unitsAndPrecision = newRange;
         unitsAndPrecision.DataUnit = mzofIntRangeCol.DataUnit;
         unitsAndPrecision.DataValueType = mzofIntRangeCol.DataValueType;
         unitsAndPrecision.PrecisionDigits = mzofIntRangeCol.PrecisionDigits;
         unitsAndPrecision.PrecisionType = mzofIntRangeCol.PrecisionType;

         // Clearing and re-adding keeps the caller's reference valid, so anyone holding this
         // collection sees the single range too.
         mzofIntRangeCol.Clear();
         mzofIntRangeCol.Add(newRange);
         return mzofIntRangeCol;
      }

      /// <summary>
      /// Array form of the collapse. Unlike the collection form, it leaves the input untouched and
      /// returns a new one-element array, and it finds the bounds by scanning every element rather
      /// than by sorting. Null, and arrays of 100 or fewer ranges, are returned as they are.
      /// </summary>
      public static IRange[] ChangeMzRangeArrayToSingleRange(IRange[] rangeArray)
      {
         if (rangeArray == null)
            return null;
         int length = rangeArray.Length;
         if (length <= FILTER_RANGECOLLECTION_LIMIT)
            return rangeArray;  // no change

         // Seeded with opposite extremes, so the first element always replaces both bounds; e.g.
         // starts {300, 120, 450} and ends {310, 130, 900} give 120–900.
         double low = double.MaxValue;
         double hi = double.MinValue;
         for (int ii = 0; ii < rangeArray.Length; ii++)
         {
            if (rangeArray[ii].Start < low)
               low = rangeArray[ii].Start;
            if (rangeArray[ii].End > hi)
               hi = rangeArray[ii].End;
         }

         IRange newRange = new MinMaxRange(low, hi);
         // Unit, value type and precision are taken from the first element only; the other
         // elements' settings are not consulted.
         newRange.DataUnit = rangeArray[0].DataUnit;
         newRange.DataValueType = rangeArray[0].DataValueType;
         newRange.PrecisionType = rangeArray[0].PrecisionType;
         newRange.PrecisionDigits = rangeArray[0].PrecisionDigits;

         IRange[] retVal = new IRange[1];
         retVal[0] = newRange;
         return retVal;
      }
      /// <summary>
      /// Sets the spectrum type on an existing request; switching to UV also resets the UV device
      /// name to an empty string.
      /// </summary>
      public static void ChangeSpecTypeOfSpectrumRequest(IPSetExtractSpectrum psetExtractSpectrum, SpecType newSpecType)
      {
         psetExtractSpectrum.SpectrumType = newSpecType;
         if (newSpecType == SpecType.Uv) // clear out leftovers for MS chromatogram
         {
            psetExtractSpectrum.UVDeviceName = string.Empty;
         }
      }
      /// <summary>
      /// Always collapses, with no limit check, and returns a new range instead of changing what
      /// the collection holds. The collection is still sorted in place as a side effect. Bounds
      /// come from the first range's start and the last range's end after sorting, as in the
      /// collection form above.
      /// </summary>
      public static IRange ChangeRangeCollectionToSingleRange(RangeCollection mzofIntRangeCol)
      {
         if (mzofIntRangeCol == null)
            return null;
         int length = mzofIntRangeCol.Count;
         mzofIntRangeCol.Sort(SortDirection.Ascending);
         double low = mzofIntRangeCol[0].Start;
         double hi = mzofIntRangeCol[length - 1].End;
         MinMaxRange newRange = new MinMaxRange(low, hi);
         IUnitsAndPrecision unitsAndPrecision = newRange;
         unitsAndPrecision.DataUnit = mzofIntRangeCol.DataUnit;
         unitsAndPrecision.DataValueType = mzofIntRangeCol.DataValueType;
         unitsAndPrecision.PrecisionDigits = mzofIntRangeCol.PrecisionDigits;
         unitsAndPrecision.PrecisionType = mzofIntRangeCol.PrecisionType;
         return newRange;
      }
      /// <summary>
      /// Chooses the builder by chromatogram kind. MS chromatogram types get the full MS filter
      /// copy, UV chromatograms get a UV request naming the device, and any other kind gets a
      /// request holding only the defaults. The MS check comes first, so a description passing both
      /// tests is treated as MS.
      /// </summary>
      private IPSetExtractSpectrum CreateSpecRequestFromChromatogram(IChromatogram sourceChromatogram)
      {
         if (BaseUtilities.IsMSChromType(sourceChromatogram.Description.ChromType))
            return CreateMSSpecRequestFromMSChromatogram(sourceChromatogram as IMSChromatogram);
         else if (ChromDescription.IsUVChromatogram(sourceChromatogram.Description))
            return CreateUVSpecRequestFromUVChromatogram(sourceChromatogram);
         else
            return CreateMSSpecRequestFromNonMSChromatogram(sourceChromatogram);
      }
      /// <summary>
      /// The device name and number come from the description's data source, read as an acquisition
      /// data source, so a later extraction targets the same UV detector.
      /// </summary>
      private static IPSetExtractSpectrum CreateUVSpecRequestFromUVChromatogram(IChromatogram sourceChromatogram)
      {
         IPSetExtractSpectrum specRequest = new PSetExtractSpectrum();
         SetDefaultSpectrumExtractionValues(specRequest);
         specRequest.SpectrumType = SpecType.Uv;
         var desc = sourceChromatogram.Description.DataSource as IAcqDataSource;
         specRequest.UVDeviceName = desc.DeviceName;
         specRequest.OrdinalNumber = desc.DeviceNumber;
         return specRequest;
      }

      private static IPSetExtractSpectrum CreateMSSpecRequestFromNonMSChromatogram(IChromatogram sourceChromatogram)
      {
         // The returned request may not be exactly like the other Request extract from a MS Chromatogram, 
         //  but at least it will return a valid & default request
         IPSetExtractSpectrum specRequest = new PSetExtractSpectrum();
         // The defaults impose no MS filtering: all scan types, either polarity, and empty m/z and
         // voltage ranges.
         SetDefaultSpectrumExtractionValues(specRequest);

         return specRequest;
      }

      /// <summary>
      /// Copies each MS filter from the chromatogram's details onto a fresh request. Defaults are
      /// not applied here, so any field skipped below because its FilteredOn flag is false keeps
      /// the value a new request starts with.
      /// </summary>
      private static IPSetExtractSpectrum CreateMSSpecRequestFromMSChromatogram(IMSChromatogram sourceChromatogram)
      {
         IPSetExtractSpectrum specRequest = new PSetExtractSpectrum();

         IMSChromDescription currChromDesc = sourceChromatogram.Description;
         IMSDetails msDetails = currChromDesc.MSDetails;

         // An unspecified scan type is widened to All. The MS level is then derived from whichever
         // scan type results.
         specRequest.MSScanTypeFilter = msDetails.MSScanType;
         if (MSScanType.NotSpecified == specRequest.MSScanTypeFilter)
            specRequest.MSScanTypeFilter = MSScanType.All;

         // Fix for JSCHMSD00029306-10 No upgrade for TOF data files
         // Because we can't propagate MSLevel from EIC to EIC program, the new EIC by this constructor will not be 
         // the same as old EIC, so we need recalculate MSLevel from ScanType here 
         specRequest.MSLevelFilter = BaseUtilities.MapScanTypeToMSLevel(specRequest.MSScanTypeFilter);

         // Cloned so that later merging or collapsing changes the request's copy, not the
         // chromatogram's own m/z collection.
         specRequest.MzOfInterestFilter = msDetails.MZOfInterest.Clone();
         if (specRequest.MzOfInterestFilter.Count > FILTER_RANGECOLLECTION_LIMIT)
            specRequest.MzOfInterestFilter = ChangeRangeCollectionToSingleRangeCollection(specRequest.MzOfInterestFilter);

         if (msDetails.FilteredOnIonPolarity)
         {
            // Polarity is copied only when the chromatogram was filtered on it; an unspecified
            // value becomes Either, matching both polarities.
            specRequest.IonPolarityFilter = msDetails.IonPolarity;
            if (IonPolarity.Unspecified == specRequest.IonPolarityFilter)
               specRequest.IonPolarityFilter = IonPolarity.Either;
         }
         if (msDetails.FilteredOnIonizationMode)
         {
            specRequest.IonizationMode = msDetails.IonizationMode;
         }
         if (msDetails.FilteredOnFragmentor)
         {
            // A positive voltage becomes a point range with Min = Max = voltage (e.g. 135 gives
            // 135–135); zero or negative leaves the range as freshly constructed.
            IMinMaxRange fragmentorVoltage = new MinMaxRange();
            if (msDetails.FragmentorVoltage > 0)
            {
               fragmentorVoltage.Min = msDetails.FragmentorVoltage;
               fragmentorVoltage.Max = msDetails.FragmentorVoltage;
            }
            specRequest.FragmentorVoltage = fragmentorVoltage;
         }
         if (msDetails.FilteredOnCollisionEnergy)
         {
            IMinMaxRange collisionEnergy = new MinMaxRange();
            // Collision energy tests >= 0, so a zero energy still yields a 0–0 point range, unlike
            // the fragmentor test above.
            if (msDetails.CollisionEnergy >= 0)
            {
               collisionEnergy.Min = msDetails.CollisionEnergy;
               collisionEnergy.Max = msDetails.CollisionEnergy;
            }
            specRequest.CollisionEnergy = collisionEnergy;
         }
         // The scan method number defaults to 0 and takes the start of the scan segment range when
         // that range is not empty; the long cast drops any fraction.
         specRequest.ExtractByCycle = sourceChromatogram.Description.IsCycleSummed;
         specRequest.ScanMethodNumber = 0;
         if (!currChromDesc.ScanSegmentNumber.IsEmpty())
         {
            specRequest.ScanMethodNumber = (long)currChromDesc.ScanSegmentNumber.Start;
         }

         // The scan range collection always gets the chromatogram's unit and precision, even when
         // it stays empty, so ranges added later by the merge step share those settings.
         RangeCollection scanRange = new RangeCollection();
         IRange range = currChromDesc.ScanRange;
         scanRange.InitializeUnitsAndPrecision(range.DataUnit, range.DataValueType, range.PrecisionType, range.PrecisionDigits);

         if (!currChromDesc.ScanRange.IsEmpty())
         {
            range = range.Clone();
            scanRange.Add(range);
         }
         specRequest.ScanRange = scanRange;
         return specRequest;
      }
      #endregion
      #region Methods To Create Chromatogram Request
      /// <summary>
      /// Routes by runtime type, checking mass spectra before UV spectra; anything else, including
      /// null, throws NotSupportedException.
      /// </summary>
      private void FindFilterCriteria(ISpectrum sourceSpectrum, ref IPSetExtractChrom psetExtractChrom)
      {
         if (sourceSpectrum is IMassSpectrum)
            FindFilterCriteriaFromMSSpectrum(sourceSpectrum as IMassSpectrum, ref psetExtractChrom);
         else if (sourceSpectrum is IUVSpectrum)
            FindFilterCriteriaFromUVSpectrum(sourceSpectrum as IUVSpectrum, ref psetExtractChrom);
         else throw new NotSupportedException(Resources.SourceSpec_HasToBe_MSUVSpectrum);
      }

      /// <summary>
      /// Only the device name and number are carried over for UV; the other filters on the request
      /// are left as they were.
      /// </summary>
      private void FindFilterCriteriaFromUVSpectrum(IUVSpectrum sourceSpectrum, ref IPSetExtractChrom psetExtractChrom)
      {
         var desc = sourceSpectrum.Description.DataSource as IAcqDataSource;
         psetExtractChrom.DeviceName = desc.DeviceName;
         psetExtractChrom.OrdinalNumber = desc.DeviceNumber;
      }
      /// <summary>
      /// Writes the first spectrum's MS filters onto the request. Unlike the spectrum-request path,
      /// polarity is copied whether or not the details say it was filtered on. Ionization mode,
      /// fragmentor voltage and collision energy still depend on their FilteredOn flags.
      /// </summary>
      private void FindFilterCriteriaFromMSSpectrum(IMassSpectrum sourceSpectrum, ref IPSetExtractChrom psetExtractChrom)
      {
         // pec refers to the same request object as the ref parameter; the method changes that
         // object and never reassigns the parameter.
         IPSetExtractChrom pec = psetExtractChrom;

         IMassSpecDescription specDesc = sourceSpectrum.Description;
         IMSDetails msDetails = specDesc.MSDetails;

         pec.IonPolarityFilter = msDetails.IonPolarity;
         if (IonPolarity.Unspecified == pec.IonPolarityFilter)
            pec.IonPolarityFilter = IonPolarity.Either;

         MSScanType currMSScanType = msDetails.MSScanType;
         if (MSScanType.NotSpecified == currMSScanType)
            currMSScanType = MSScanType.All;

         // Sets the scan type and derives the MS level from it in one step, keeping the two
         // consistent.
         SetupExtractChromForMSScanType(pec, currMSScanType);

         pec.MzOfInterestFilter = msDetails.MZOfInterest.Clone();
         if (pec.MzOfInterestFilter.Count > FILTER_RANGECOLLECTION_LIMIT)
            pec.MzOfInterestFilter = ChangeRangeCollectionToSingleRangeCollection(pec.MzOfInterestFilter);

         if (msDetails.FilteredOnIonizationMode)
         {
            pec.IonizationMode = msDetails.IonizationMode;
         }
         if (msDetails.FilteredOnFragmentor)
         {
            IMinMaxRange fragmentorVoltage = new MinMaxRange();
            if (msDetails.FragmentorVoltage > 0)
            {
               fragmentorVoltage.Min = msDetails.FragmentorVoltage;
               fragmentorVoltage.Max = msDetails.FragmentorVoltage;
            }
            pec.FragmentorVoltage = fragmentorVoltage;
         }
         if (msDetails.FilteredOnCollisionEnergy)
         {
            IMinMaxRange collisionEnergy = new MinMaxRange();
            if (msDetails.CollisionEnergy >= 0)
            {
               collisionEnergy.Min = msDetails.CollisionEnergy;
               collisionEnergy.Max = msDetails.CollisionEnergy;
            }
            pec.CollisionEnergy = collisionEnergy;
         }
         // Cycle summing and one-chromatogram-per-segment are switched off for requests built from
         // spectra.
         pec.DoCycleSum = false;
         pec.ExtractOneChromatogramPerScanSegment = false;
         // A positive scan method number becomes a zero-width segment range centred on it (e.g. 2
         // gives 2 ± 0); otherwise the segment is an empty range.
         if (specDesc.ScanMethodNumber > 0)
         {
            pec.ScanSegmentNumber = new CenterWidthRange(specDesc.ScanMethodNumber, 0);
         }
         else
         {
            pec.ScanSegmentNumber = new CenterWidthRange();
         }
      }
      /// <summary>
      /// Merges one more scan type into the running filter while scan-type filtering is on; when it
      /// is off, the first input is returned unchanged. Once the merge reaches All, both flags are
      /// cleared. Later spectra then stop changing the scan type, and the m/z filter is dropped at
      /// the end of the merge.
      /// </summary>
      private MSScanType DoScanTypeFiltering(MSScanType input1ScanType,
                                            MSScanType input2ScanType,
                                            ref bool continueFilterOnScanType,
                                            ref bool continueFilterOnMzOfInterest)
      {
         if (!continueFilterOnScanType)
            return input1ScanType;
         MSScanType outputScanType = CombineScanTypes(input1ScanType, input2ScanType);
         if (outputScanType == MSScanType.All)
         {
            continueFilterOnMzOfInterest = false;
            continueFilterOnScanType = false;
         }
         return outputScanType;
      }
      /// <summary>
      /// Scan types are bit flags. If the two share any bit, the first is kept as is. Otherwise the
      /// result is All when either is All, MS2 when both are MS/MS types, MS1 when the first is not
      /// MS/MS and the second is an MS type, and All in every other case. The rules are not
      /// symmetric: the MS1 case tests the first input against MS/MS and the second against MS.
      /// </summary>
      private MSScanType CombineScanTypes(MSScanType input1ScanType, MSScanType input2ScanType)
      {
         MSScanType outputScanType = input1ScanType;
         if (0 >= (input1ScanType & input2ScanType))
         {
            // not anded, so we need to figure our what either can give us
            if (MSScanType.All == input1ScanType ||
               MSScanType.All == input2ScanType)
            {
               outputScanType = MSScanType.All;
            }
            else if (BaseUtilities.IsScanTypeMSMS(input1ScanType) &&
               BaseUtilities.IsScanTypeMSMS(input2ScanType))
            {
               outputScanType = MSScanType.MS2;
            }
            else if (!BaseUtilities.IsScanTypeMSMS(input1ScanType) &&
               BaseUtilities.IsScanTypeMS(input2ScanType))
            {
               outputScanType = MSScanType.MS1;
            }
            else
            {
               outputScanType = MSScanType.All;
            }
         }
         return outputScanType;
      }
      /// <summary>
      /// Both collections are cloned before sorting, so the callers' order is untouched and a
      /// difference in order alone does not count as a mismatch. Filtering continues only when the
      /// sorted copies compare equal.
      /// </summary>
      private bool IsContinueMzOfInterestFiltering(RangeCollection input1MzOfInterest,
                                                   RangeCollection input2MzOfInterest)
      {
         bool outContinueMzOfIntFilter = true;
         RangeCollection newInput1MzOfInterest = input1MzOfInterest.Clone();
         RangeCollection newInput2MzOfInterest = input2MzOfInterest.Clone();
         newInput1MzOfInterest.Sort(SortDirection.Ascending);
         newInput2MzOfInterest.Sort(SortDirection.Ascending);
         bool isTheSameMzOfInterest = newInput1MzOfInterest.Equals(newInput2MzOfInterest);
         if (!isTheSameMzOfInterest)
            outContinueMzOfIntFilter = false;

         return outContinueMzOfIntFilter;
      }
      /// <summary>
      /// The MS level is never set on its own here; it is always derived from the scan type written
      /// with it.
      /// </summary>
      public static void SetupExtractChromForMSScanType(IPSetExtractChrom psetChrom, MSScanType scanType)
      {
         // Fix for JSCHMSD00029306-10 No upgrade for TOF data files
         // Because we can't propagate MSLevel from Specification to Chromatogram, the new Chromatogram by this constructor will not be 
         // the same as old Chromatogram, so we need recalculate MSLevel from ScanType here 
         psetChrom.MSLevelFilter = BaseUtilities.MapScanTypeToMSLevel(scanType);
         psetChrom.MSScanTypeFilter = scanType;
      }
      /// <summary>
      /// Works like scan-type merging. While the flag is set the polarities are combined, and
      /// reaching Either clears the flag, so later spectra leave the polarity at Either.
      /// </summary>
      private IonPolarity DoIonPolarityFiltering(IonPolarity input1IonPolarity,
                                                IonPolarity input2IonPolarity,
                                                ref bool continueFilterOnIonPolarity)
      {
         if (!continueFilterOnIonPolarity)
            return input1IonPolarity;
         IonPolarity outputIonPolarity = CombineIonPolarity(input1IonPolarity, input2IonPolarity);
         if (outputIonPolarity == IonPolarity.Either)
         {
            continueFilterOnIonPolarity = false;
         }
         return outputIonPolarity;
      }
      /// <summary>
      /// Equal polarities keep the value and any difference gives Either; e.g. Positive with
      /// Negative gives Either, while Positive with Positive stays Positive.
      /// </summary>
      private IonPolarity CombineIonPolarity(IonPolarity input1IonPolarity, IonPolarity input2IonPolarity)
      {
         IonPolarity outputIonPolarity = input1IonPolarity;
         if (input1IonPolarity != input2IonPolarity)
         {
            outputIonPolarity = IonPolarity.Either;
         }
         return outputIonPolarity;
      }
      /// <summary>
      /// Widens the referenced range object in place to include the new value, by casting it to
      /// MinMaxRange and moving Min down or Max up. For example, 100–120 merged with 140 becomes
      /// 100–140, and merged with 90 becomes 90–120. An empty range is left alone. The reference is
      /// never reassigned, so the change reaches the request only because the range object is
      /// shared with it.
      /// </summary>
      private void DoFragmentorVoltageCollisionEnergyFiltering(ref IRange input1FragVoltage,
                                                              double input2FragVoltage)
      {
         if (!input1FragVoltage.IsEmpty())
         {
            IMinMaxRange fragVoltage = input1FragVoltage as MinMaxRange;
            if (input2FragVoltage < fragVoltage.Start)
            {
               fragVoltage.Min = input2FragVoltage;
            }
            if (input2FragVoltage > fragVoltage.End)
            {
               fragVoltage.Max = input2FragVoltage;
            }
         }
      }
      #endregion
      #endregion Privated Methods
      #region Public Methods
      #region Implementation Of IFilterPropagator Interface Functions
      /// <summary>
      /// Builds one spectrum request from many chromatograms. An empty or all-null list yields the
      /// defaults. Otherwise the first non-null chromatogram creates the request, and each later
      /// non-null chromatogram with an MS description is merged into it; later non-MS chromatograms
      /// are skipped. A given retention-time range becomes the scan range. For a single
      /// baseline-subtracted or smoothed chromatogram, that range is first snapped to the
      /// chromatogram's own times.
      /// </summary>
      public IPSetExtractSpectrum CreateSpectrumRequest(DesiredMSStorageType desiredStorageType, IChromatogram[] sourceChromatograms, RangeCollection retentionTimeRange)
      {
         IPSetExtractSpectrum specRequest = null;
         #region Loop through chromatograms to find ions of interest
         bool isEmptyChromList = IsEmptyChromList(sourceChromatograms);
         if (isEmptyChromList)
         {
            specRequest = new PSetExtractSpectrum();
            SetDefaultSpectrumExtractionValues(specRequest);
         }
         else
         {
            // chromDesc only marks whether the request has been created yet; the first non-null
            // chromatogram sets it once.
            IChromDescription chromDesc = null;
            bool continueFilterOnMzOfInterest = true;

            for (int i = 0; i < sourceChromatograms.Length; i++)
            {
               // Add filters from each chromatogram to this specRequest.

               IChromatogram currChromatogram = sourceChromatograms[i];
               if (currChromatogram == null)
                  continue;
               IChromDescription currChromDesc = currChromatogram.Description;
               if (chromDesc == null)
               {
                  specRequest = CreateSpecRequestFromChromatogram(currChromatogram);
                  chromDesc = currChromDesc;
               }
               else
               {
                  if (currChromDesc is IMSChromDescription currMSChromDesc)
                     continueFilterOnMzOfInterest = AddChromFilterToSpectrumRequest(specRequest, currMSChromDesc, continueFilterOnMzOfInterest);
               }
            }
            // A mismatch between MS/MS m/z sets, or scan types merging to All, drops the m/z
            // filter entirely rather than keeping a partial one.
            if (!continueFilterOnMzOfInterest)
            {
               specRequest.MzOfInterestFilter = new RangeCollection();
            }
            // Recomputed after the merge because the scan type may have changed; the merge step
            // itself resets the MS level only when the scan type became All.
            specRequest.MSLevelFilter = BaseUtilities.MapScanTypeToMSLevel(specRequest.MSScanTypeFilter);
         }
         #endregion Loop through chromatograms to find ions of interest
         #region Set Scan Range
         bool scanRangeSet = false;
         // The snapping case applies only to a one-element array whose chromatogram has an MS
         // description of baseline subtract or baseline smooth type.
         if (sourceChromatograms != null && sourceChromatograms.Length == 1)
         {
            IChromatogram chrom = sourceChromatograms[0];
            if (chrom != null)
            {
               // Logic: special case for chromatograms coming from baseline subtract/ smooth.
               // populate scan ranges with times from the smoothed chromatogram.
               if (chrom.Description is MSChromDescription chromDesc)
               {
                  if (chromDesc.ChromType == ChromType.BaselineSubtract ||
                     chromDesc.ChromType == ChromType.BaselineSmooth)
                  {
                     // The x values of the chromatogram's store are its retention times; the
                     // binary search used when snapping needs them in ascending order.
                     double[] xVals = (chrom.XYStore as IFXArrayStore).GetXArray();
                     if (retentionTimeRange != null)
                     {
                        specRequest.ScanRange = SnapToNearestRT(xVals, retentionTimeRange);
                        scanRangeSet = true;
                     }

                     // With exactly one signal range, that range is also copied to the request's
                     // mass range.
                     if (chromDesc.SignalRanges.Count == 1)
                     {
                        specRequest.MassRange = chromDesc.SignalRanges[0];
                     }
                  }
               }
            }
         }
         // In every other case the retention-time range is cloned as given. With no retention-time
         // range, the scan range stays as the builder left it; the empty-list defaults do not set
         // it.
         if (!scanRangeSet && retentionTimeRange != null)
         {
            // if the filter propagation gave us a scan range, put it into the request
            specRequest.ScanRange = retentionTimeRange.Clone();
         }
         #endregion Set Scan Range
         // The storage type is set last, so it applies whichever path built the request.
         specRequest.DesiredMSStorage = desiredStorageType;
         return specRequest;
      }

      // this function returns a new rtRanges collection containing
      // times from those snaped to the possibly discrete x array.
      private RangeCollection SnapToNearestRT(double[] xvals, RangeCollection rtRanges)
      {
         // With no x values there is nothing to snap to, so a clone of the ranges is returned.
         if (xvals == null || xvals.Length == 0)
         {
            return rtRanges.Clone();
         }

         RangeCollection newTimes = new RangeCollection();
         newTimes.InitializeUnitsAndPrecision(rtRanges.DataUnit, rtRanges.DataValueType,
            rtRanges.PrecisionType, rtRanges.PrecisionDigits);

         // Each range is snapped on its own. A point range (start equals end) becomes a zero-width
         // centre range at the nearest time. Otherwise both ends snap separately into a min–max
         // range; e.g. with x {1.0, 1.2, 1.4}, the range 1.05–1.35 becomes 1.0–1.4.
         foreach (IRange rt in rtRanges)
         {
            int start = SnapToNearestRTHelper(xvals, rt.Start);
            IRange newRange = null;
            if (rt.End == rt.Start)
            {
               // x,0 style
               newRange = new CenterWidthRange(xvals[start], 0);
            }
            else
            {
               int end = SnapToNearestRTHelper(xvals, rt.End);
               newRange = new MinMaxRange(xvals[start], xvals[end]);
            }
            // Only unit and value type are copied to each new range; precision is held on the
            // collection, which was initialised above.
            newRange.DataUnit = rtRanges.DataUnit;
            newRange.DataValueType = rtRanges.DataValueType;

            newTimes.Add(newRange);
         }
         return newTimes;
      }
      private int SnapToNearestRTHelper(double[] xvals, double r)
      {
         // Array.BinarySearch returns the index of an exact match, or, when none matches, the
         // bitwise complement of the index of the first larger element.
         int i = System.Array.BinarySearch(xvals, r);
         int answer = 0;
         if (i < 0)
         {
            // these values will NOT be identical.
            // since we don't have an exact match, we need to 
            // figure out which one is closer.
            int insertionPoint = ~i;
            // A time below the first x snaps to index 0, and one beyond the last snaps to the
            // final index.
            if (insertionPoint == 0)
            {
               answer = 0;
            }
            else if (insertionPoint == xvals.Length)
            {
               answer = xvals.Length - 1;
            }
            else
            {
               // one wouldn't want to write a spectrum extraction filter with a specific non-existant RT.
               double distLeft = r - xvals[insertionPoint - 1];
               double distRight = xvals[insertionPoint] - r;
               // Ties go to the left neighbour. Example with x {1.0, 1.2, 1.4} and r = 1.25: the
               // insertion point is 2, the left distance 0.05 and the right 0.15, so index 1 (1.2)
               // is chosen.
               if (distLeft <= distRight)
               {
                  answer = insertionPoint - 1;
               }
               else
               {
                  answer = insertionPoint;
               }
            }
         }
         else
         {
            answer = i;
         }
         return answer;
      }
      private bool AddChromFilterToSpectrumRequest(IPSetExtractSpectrum specRequest,
                                                   IMSChromDescription currChromDesc,
                                                   bool continueFilterOnMzOfInterest)
      {
         // Merges one more MS chromatogram's filters into the request and returns whether m/z
         // filtering may continue. An unspecified scan type and polarity are first widened to All
         // and Either.
         MSScanType currScanType = currChromDesc.MSDetails.MSScanType;
         IonPolarity currIonPolarity = currChromDesc.MSDetails.IonPolarity;
         if (MSScanType.NotSpecified == currChromDesc.MSDetails.MSScanType)
            currScanType = MSScanType.All;
         if (IonPolarity.Unspecified == currChromDesc.MSDetails.IonPolarity)
            currIonPolarity = IonPolarity.Either;

         // When the combined type is All, the MS level is cleared here; the caller recomputes it
         // from the final scan type after its loop.
         MSScanType combinedScanType = CombineScanTypes(specRequest.MSScanTypeFilter, currScanType);
         if (combinedScanType == MSScanType.All)
         {
            specRequest.MSLevelFilter = MSLevel.NotSpecified;
         }
         specRequest.MSScanTypeFilter = combinedScanType;
         // m/z sets are compared only when both the combined and the current scan types are MS/MS;
         // once the flag is false it stays false.
         if (continueFilterOnMzOfInterest &&
            BaseUtilities.IsScanTypeMSMS(specRequest.MSScanTypeFilter) &&
            BaseUtilities.IsScanTypeMSMS(currScanType))
         {
            continueFilterOnMzOfInterest = IsContinueMzOfInterestFiltering(specRequest.MzOfInterestFilter,
                                                                           currChromDesc.MSDetails.MZOfInterest);
         }

         specRequest.IonPolarityFilter = CombineIonPolarity(specRequest.IonPolarityFilter, currIonPolarity);

         // Default on either side wins. Otherwise the modes are bit flags and are ORed, so the
         // request accepts the union of modes.
         if (specRequest.IonizationMode == IonizationMode.Default ||
             currChromDesc.MSDetails.IonizationMode == IonizationMode.Default)
         {
            specRequest.IonizationMode = IonizationMode.Default;
         }
         else
         {
            specRequest.IonizationMode |= currChromDesc.MSDetails.IonizationMode;
         }

         // The request's current ranges are widened in place to cover this chromatogram's
         // fragmentor voltage and collision energy.
         IRange fragmentorVoltage = specRequest.FragmentorVoltage;
         DoFragmentorVoltageCollisionEnergyFiltering(ref fragmentorVoltage, currChromDesc.MSDetails.FragmentorVoltage);
         IRange collisionEnergy = specRequest.CollisionEnergy;
         DoFragmentorVoltageCollisionEnergyFiltering(ref collisionEnergy, currChromDesc.MSDetails.CollisionEnergy);

         // Cycle extraction is on if any merged chromatogram was cycle summed.
         if (currChromDesc.IsCycleSummed)
         {
            specRequest.ExtractByCycle = true;
         }
         // The scan method number survives only if every chromatogram has a segment starting at
         // the same number; an empty or different segment resets it to 0.
         if (currChromDesc.ScanSegmentNumber.IsEmpty())
         {
            specRequest.ScanMethodNumber = 0;
         }
         else if (specRequest.ScanMethodNumber != currChromDesc.ScanSegmentNumber.Start)
         {
            specRequest.ScanMethodNumber = 0;
         }
         // Non-empty scan ranges accumulate, one clone per chromatogram, in the request's scan
         // range collection.
         if (!currChromDesc.ScanRange.IsEmpty())
         {
            specRequest.ScanRange.Add(currChromDesc.ScanRange.Clone());
         }
         return continueFilterOnMzOfInterest;
      }
      private static void SetDefaultSpectrumExtractionValues(IPSetExtractSpectrum specRequest)
      {
         // Baseline values for a request with no source filtering. ScanRange and DesiredMSStorage
         // are not touched here; callers set them.
         specRequest.MSLevelFilter = MSLevel.NotSpecified;
         specRequest.MSScanTypeFilter = MSScanType.All;
         specRequest.MzOfInterestFilter = new RangeCollection();
         specRequest.MassRange = new CenterWidthRange();
         specRequest.IonPolarityFilter = IonPolarity.Either;
         specRequest.IonizationMode = IonizationMode.Default;
         specRequest.FragmentorVoltage = new MinMaxRange();
         specRequest.CollisionEnergy = new MinMaxRange();
         specRequest.ExtractByCycle = true;
      }
      /// <summary>
      /// Creates an object of type IPSetExtractSpectrum that contains all of the filter information needed
      /// to return a Spectrum that can be displayed on the Spectral Viewer.
      /// </summary>
      /// <param name="desiredStorageType">The storage type required when querying for spectra.</param>
      /// <param name="sourceChromatogram">The Chromatogram that will provide the filter information
      /// for the Spectrum Request.</param>
      /// <returns>An object containing the filter information.</returns>
      public IPSetExtractSpectrum CreateSpectrumRequest(DesiredMSStorageType desiredStorageType, IChromatogram sourceChromatogram)
      {
         IPSetExtractSpectrum specRequest = null;
         // A null chromatogram gives the same defaults as the shared helper, written out inline,
         // plus an empty scan range and the storage type.
         if (sourceChromatogram == null)
         {
            specRequest = new PSetExtractSpectrum();
            specRequest.MSLevelFilter = MSLevel.NotSpecified;
            specRequest.MSScanTypeFilter = MSScanType.All;
            specRequest.MzOfInterestFilter = new RangeCollection();
            specRequest.MassRange = new CenterWidthRange();
            specRequest.IonPolarityFilter = IonPolarity.Either;
            specRequest.ScanRange = new RangeCollection();
            specRequest.DesiredMSStorage = desiredStorageType;
            specRequest.IonizationMode = IonizationMode.Default;
            specRequest.FragmentorVoltage = new MinMaxRange();
            specRequest.CollisionEnergy = new MinMaxRange();
            specRequest.ExtractByCycle = true;
         }
         else
         {
            // The storage type is applied after the request is built from the chromatogram.
            specRequest = CreateSpecRequestFromChromatogram(sourceChromatogram);
            specRequest.DesiredMSStorage = desiredStorageType;
         }
         return specRequest;
      }

      public IPSetExtractChrom CreateChromatogramRequest(IPSetExtractChrom psetExtractChrom, ISpectrum[] sourceSpectra)
      {
         // A null request throws. The request is cloned first, so the caller's object is never
         // modified, and with no spectra the clone is returned unchanged.
         if (psetExtractChrom == null)
            throw new ArgumentNullException();
         var newPSetExtractChrom = psetExtractChrom.Clone();
         if (sourceSpectra == null || sourceSpectra.GetLength(0) <= 0)
            return newPSetExtractChrom;
         GetChromatogramRequestObject(ref newPSetExtractChrom, sourceSpectra);
         return newPSetExtractChrom;
      }
      private void GetChromatogramRequestObject(ref IPSetExtractChrom newPSetExtractChrom,
                                               ISpectrum[] sourceSpectra)
      {
         // Both inputs are required; a null spectra array from either public caller ends here.
         if (newPSetExtractChrom == null || sourceSpectra == null)
            throw new ArgumentNullException("inputs");
         // You can't query for an eic from deconvoluted spectrum.
         // you should query for an eic from the original compositememoryspectrum/CompositeMemorySpectrum/composite sql spectrum.
         for (int i = 0; i < sourceSpectra.Length; i++)
         {
            // Every mass spectrum is checked before anything is written, so a deconvoluted
            // spectrum anywhere in the array throws an application error with the request
            // untouched. UV and null entries pass this check.
            if (sourceSpectra[i] is IMassSpectrum newMass)
            {
               SpecType tempSpecType = newMass.Description.SpecType;
               IPeakList tempPeakList = newMass.PeakList;
               if (tempPeakList is MsPeakList<DeconvolutedMsPeak> || tempSpecType == SpecType.DeconSpectrum || tempSpecType == SpecType.DeconEnhanced)
               {
                  UserMessage newUserMessage = new UserMessage(Severity.Error, string.Empty,
                      ProgramModule.GraphicalControls, CoreTypesMessages.CantGetEicFromDeconvolutedSpectrum);
                  throw new MSDAApplicationException(newUserMessage);
               }
            }
         }
         // The first spectrum seeds the request and must be a mass or UV spectrum; null or any
         // other type throws NotSupportedException.
         FindFilterCriteria(sourceSpectra[0], ref newPSetExtractChrom);
         // The three flags track whether each filter is still being merged; each can only go from
         // true to false.
         bool continueFilterOnScanType = true;
         bool continueFilterOnMzOfInterest = true;
         bool continueFilterOnIonPolarity = true;
         // Later spectra are merged starting at index 1; null entries are skipped.
         for (int i = 1; i < sourceSpectra.Length; i++)
         {
            if (sourceSpectra[i] != null)
            {
               ISpectrum currSpectrum = sourceSpectra[i];
               // Later spectra that are not mass spectra carry no MS filters to merge and are
               // skipped.
               IMassSpecDescription specDesc = currSpectrum.Description as IMassSpecDescription;
               if (specDesc == null)
                  continue;
               _ = currSpectrum.XYStore;
               // Unspecified scan type and polarity are written back through the description's
               // details as All and Either before merging.
               if (specDesc.MSDetails.MSScanType == MSScanType.NotSpecified)
                  specDesc.MSDetails.MSScanType = MSScanType.All;
               if (IonPolarity.Unspecified == specDesc.MSDetails.IonPolarity)
                  specDesc.MSDetails.IonPolarity = IonPolarity.Either;

               // scan type work:
               MSScanType currScanType = specDesc.MSDetails.MSScanType;
               MSScanType prevScanType = newPSetExtractChrom.MSScanTypeFilter;
               // The request's scan type is rewritten each time, with the MS level derived from
               // it, even after scan-type merging has stopped.
               var newScanType = DoScanTypeFiltering(prevScanType, currScanType, ref continueFilterOnScanType, ref continueFilterOnMzOfInterest);
               SetupExtractChromForMSScanType(newPSetExtractChrom, newScanType);
               if (continueFilterOnMzOfInterest &&
                  BaseUtilities.IsScanTypeMSMS(newPSetExtractChrom.MSScanTypeFilter) &&
                  BaseUtilities.IsScanTypeMSMS(specDesc.MSDetails.MSScanType))
               {
                  // Don't continue to filter on MzOfInterest if one
                  // selected MS/MS Prec.Mz doesn't contain the other selected MS/MS Prec.Mz
                  continueFilterOnMzOfInterest = IsContinueMzOfInterestFiltering(newPSetExtractChrom.MzOfInterestFilter,
                                                                                 specDesc.MSDetails.MZOfInterest);
               }

               //////////////////////////////
               // IonPolarity Filter Creation
               newPSetExtractChrom.IonPolarityFilter = DoIonPolarityFiltering(newPSetExtractChrom.IonPolarityFilter, specDesc.MSDetails.IonPolarity, ref continueFilterOnIonPolarity);

               //////////////////////////////
               // IonizationMode  Filter Creation
               if (newPSetExtractChrom.IonizationMode == IonizationMode.Default ||
                    specDesc.MSDetails.IonizationMode == IonizationMode.Default)
               {
                  // Same rule as the spectrum path: Default on either side makes the request
                  // Default, and otherwise the modes are ORed.
                  newPSetExtractChrom.IonizationMode = IonizationMode.Default;
               }
               else
               {
                  newPSetExtractChrom.IonizationMode |= specDesc.MSDetails.IonizationMode;
               }

               //////////////////////////////
               // Fragmentor Filter Creation
               var inputFragVoltage = newPSetExtractChrom.FragmentorVoltage as IRange;
               // The fragmentor and collision energy ranges are widened in place through the range
               // objects the request holds.
               DoFragmentorVoltageCollisionEnergyFiltering(ref inputFragVoltage, specDesc.MSDetails.FragmentorVoltage);

               //////////////////////////////
               // Collision Energy Filter Creation
               var inputCollisionEnergy = newPSetExtractChrom.CollisionEnergy;
               DoFragmentorVoltageCollisionEnergyFiltering(ref inputCollisionEnergy, specDesc.MSDetails.CollisionEnergy);

               ////////////////////////////////////////
               // Scan Method Number Filter Creation
               var topScanMethodNumber = newPSetExtractChrom.ScanSegmentNumber;
               // Example: a first spectrum with method 3 gives segment 3. A later spectrum with 3
               // keeps it, while one with 5 or 0 clears it to an empty range, and once it is empty
               // no later spectrum restores it.
               long scanMethodNumber = specDesc.ScanMethodNumber;
               if (scanMethodNumber > 0)
               {
                  if (topScanMethodNumber.IsEmpty() || topScanMethodNumber.Start != scanMethodNumber)
                  {
                     newPSetExtractChrom.ScanSegmentNumber = new CenterWidthRange();
                  }
               }
               else
               {
                  newPSetExtractChrom.ScanSegmentNumber = new CenterWidthRange();
               }
            }
         } // END - for
         // Dropping the m/z filter covers both causes: scan types merging to All, and MS/MS m/z
         // sets that differ.
         if (!continueFilterOnMzOfInterest)
         {
            newPSetExtractChrom.MzOfInterestFilter = new RangeCollection();
         }

         // Fix for JSCHMSD00029306-10 No upgrade for TOF data files
         // MSLevelFilter is orthogonal to MSScanType, it will be combine existing MSLevelFilter with
         // new one, but finally MSScanType means more, so it is incorrect if we only combine MSLevelFilter.
         // We'll recalculate MSLevelFilter from MSScanType, Debug message when GetChromatogram failed:
         // newPSetExtractChrom.MSScanTypeFilter = MS2 newPSetExtractChrom.MSLevelFilter: MS1
         newPSetExtractChrom.MSLevelFilter = BaseUtilities.MapScanTypeToMSLevel(newPSetExtractChrom.MSScanTypeFilter);
      }

      public IPSetExtractChrom CreateChromatogramRequest(ChromType chromatogramType,
                                                                RangeCollection includeMassRanges,
                                                                ISpectrum[] sourceSpectra)
      {
         // A null mass-range collection throws before any work is done; a null spectra array
         // throws from the shared merge step.
         if (includeMassRanges == null)
            throw new ArgumentNullException("includeMassRanges");
         IPSetExtractChrom newPSetExtractChrom = new PSetExtractChrom();
         GetChromatogramRequestObject(ref newPSetExtractChrom, sourceSpectra);
         // The chromatogram type and a clone of the mass ranges are set after merging, so they
         // override anything the merge wrote.
         newPSetExtractChrom.ChromatogramType = chromatogramType;
         newPSetExtractChrom.IncludeMassRanges = includeMassRanges.Clone();
         return newPSetExtractChrom;
      }
      public IPSetExtractChrom CreateChromatogramRequest(IRange signalWavelength, ISpectrum[] sourceSpectra)
      {
         if (signalWavelength == null)
            throw new ArgumentNullException("signalWavelength");
         IPSetExtractChrom newPSetExtractChrom = new PSetExtractChrom();
         // Some program may create a spectrum from CompositeMemorySpectrum directly(eg AcqStatusLogViewer), 
         // so the spectrum's filepath may be null, and GetChromatogram on a local file system will failed
         var bdaFileInformation = DeviceConfigInfo.GetDeviceConfigInformation();
         // The device configuration file information is attached before merging, so the request
         // has file information even when the source spectra carry none.
         newPSetExtractChrom.FileInformation = bdaFileInformation;
         GetChromatogramRequestObject(ref newPSetExtractChrom, sourceSpectra);
         newPSetExtractChrom.ChromatogramType = ChromType.Uv;
         // The signal wavelength parameter's limits are widened to include the requested
         // wavelength before it is assigned. Example: limits 190–400 with a request of 180–250
         // give new limits 180–400, closed at both ends. The second part of the existing limit is
         // kept.
         var signalWavelenghtInfo = (newPSetExtractChrom as PSetExtractChrom).GetParameter(PSetExtractChrom.KeySignalWavelength) as IRangeParameter;
         // if new signalWavelength is outof parameter limit, extend the limit
         double minStart = Math.Min(signalWavelenghtInfo.Limits.First.Minimum, signalWavelength.Start);
         double maxEnd = Math.Max(signalWavelenghtInfo.Limits.First.Maximum, signalWavelength.End);
         var newParamLimit = new DoubleParameterLimit(minStart, maxEnd, LimitType.Closed, LimitType.Closed);
         var newRangeParamLimit = new RangeParameterLimit(newParamLimit, signalWavelenghtInfo.Limits.Second);
         signalWavelenghtInfo.SetLimits(newRangeParamLimit);
         // A clone is stored, so later changes to the caller's range do not reach the request.
         newPSetExtractChrom.SignalWavelength = signalWavelength.Clone();
         return newPSetExtractChrom;
      }
      /// <summary>
      /// Creates an object of type IBDASpecFilter that contains all of the filter information needed
      /// to return a Spectrum that can be displayed on the Spectral Viewer.  It uses IBDASpecFilter
      /// instead of IPSetExtractSpectrum because not all of the information generated is possible on
      /// SCPI-BDA (IPSetExtractSpectrum inherits from an API which cannot be implemented on SCPI).
      /// </summary>
      /// <param name="desiredStorageType">The storage type required when querying for spectra.</param>
      /// <param name="chromData">The Chromatogram data that contains the filter information
      /// for creating the Spectrum Request.</param>
      /// <returns>An object containing the filter information.</returns>
      public IBDASpecFilter CreateSpectrumRequest(
         DesiredMSStorageType desiredStorageType,
         IBDAChromData chromData)
      {
         IBDASpecFilter specRequest = null;
         // Array form of the defaults: empty m/z and scan range arrays take the place of
         // collections.
         if (chromData == null)
         {
            specRequest = new BDASpecFilter();
            specRequest.MSLevelFilter = MSLevel.NotSpecified;
            specRequest.MSScanTypeFilter = MSScanType.All;
            specRequest.MzOfInterestFilter = new IRange[0];
            specRequest.MassRange = new CenterWidthRange();
            specRequest.IonPolarityFilter = IonPolarity.Either;
            specRequest.ScanRange = new IRange[0];
            specRequest.DesiredMSStorageType = desiredStorageType;
            specRequest.IonizationMode = IonizationMode.Default;
            specRequest.ExtractByCycle = true;
            specRequest.FragmentorVoltage = new MinMaxRange();
            specRequest.CollisionEnergy = new MinMaxRange();
         }
         else
         {
            // Non-null data goes through the data-based builder below, which supports only MS
            // chromatogram types.
            specRequest = CreateSpecRequestFromChromatogram(chromData);
            specRequest.DesiredMSStorageType = desiredStorageType;
         }
         return specRequest;
      }
      #endregion Implementation Of IFilterPropagator Interface Functions
      #region Helper Functions
      private IBDASpecFilter CreateSpecRequestFromChromatogram(IBDAChromData chromData)
      {
         // Non-MS chromatogram types throw NotImplementedException.
         if (BaseUtilities.IsMSChromType(chromData.ChromatogramType))
         {
            return CreateMSSpecRequestFromMSChromatogram(chromData);
         }
         else
         {
            throw new System.NotImplementedException("No code yet for creating spectrum requests from non-MS BdaChromData");
         }
      }

      private static RangeCollection RangeCollectionFromMzRanges(IRange[] mzRanges)
      {
         // Builds a collection of clones from a range array. Unit and value type come from the
         // first range, and a null or empty array gets time units with double values. A null array
         // yields an empty collection.
         RangeCollection retVal = new RangeCollection();
         if (mzRanges != null && mzRanges.Length != 0)
         {
            retVal.DataValueType = mzRanges[0].DataValueType;
            retVal.DataUnit = mzRanges[0].DataUnit;
         }
         else
         {
            retVal.DataUnit = DataUnit.Time;
            retVal.DataValueType = DataValueType.Double;
         }
         if (mzRanges != null)
         {
            foreach (IRange originalRange in mzRanges)
            {
               IRange newRange = originalRange.Clone();
               retVal.Add(newRange);
            }
         }

         return retVal;
      }
      #endregion Helper Functions
      #endregion Public Methods
   }
}
