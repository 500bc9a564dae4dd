using System;
using System.Collections.Generic;

namespace Agilent.MassSpectrometry.DataAnalysis
{

   /// <summary>
   /// Utilities to help with FindCpdsByFormula and FindCpdByMFG, in particular they 
   /// determine which storage type MSScans should use for retrieving slices of data.
   /// </summary>
   public class FindCpdsUtilities
   {
      /// <summary>
      /// Checks that the file has MS data, TOF or Q-TOF data when required, and the required MS
      /// levels, then picks the storage type to read and returns the TIC with the most points.
      /// Throws when any check fails or when no usable TIC is found.
      /// </summary>
      static public DesiredMSStorageType GetStorageTypeToUse(IDataAccess dataAccess, IonPolarity ionPolarity, bool requiresTofData, MSLevel requiredMsLevels, out IMSChromatogram representativeTic)
      {

         // Every branch below either assigns this or throws, so the placeholder is never returned.
         DesiredMSStorageType storageModeToUse = (DesiredMSStorageType)byte.MaxValue; // dummy value, is overwritten before use
         representativeTic = null;
         string dataFileName = dataAccess.DataFileName;
         const string MSG_WRONG_LEVEL = "FindCpdUtilities_Msg_WrongLevel";
         const string MSG_NO_CHROM_OF_STORAGE_TYPE = "FindCpdUtilities_Msg_NoChromOfStorageType";

	      IBDAFileInformation fileInfo = dataAccess.FileInformation;

         if (!fileInfo.IsMSDataPresent())
         {
            throw new NotSupportedException("Cannot find MS compounds in " + dataFileName + " (it does not contain MS data).");
         }

         IBDAMSScanFileInformation msFileInfo = fileInfo.MSScanFileInformation;

         if (requiresTofData)
         {
            DeviceType devType = msFileInfo.DeviceType;
            if ((devType != DeviceType.Tof) && (devType != DeviceType.QTOF))
            {
               throw new NotSupportedException("Cannot find compounds in " + dataFileName + " (it does not contain TOF or Q-TOF data).");
            }
         }

         // Only MS or MSMS or both data is supported.
         MSLevel availableLevels = msFileInfo.MSLevel;

         bool foundLevel = false;

         switch (requiredMsLevels)
         {
            case (MSLevel.MS):
               // A file whose level is Unspecified is accepted for either MS or MSMS, since it may
               // hold both.
               if (availableLevels == MSLevel.MS || availableLevels == MSLevel.Unspecified)
               {
                  foundLevel = true;
               }
               break;

            case (MSLevel.MSMS):
               if (availableLevels == MSLevel.MSMS || availableLevels == MSLevel.Unspecified)
               {
                  foundLevel = true;
               }
               break;

            // Requiring Unspecified means both levels are needed, so only a file reporting
            // Unspecified qualifies. Any other required value leaves foundLevel false and throws.
            case (MSLevel.Unspecified):
               if (availableLevels == MSLevel.Unspecified)
               {
                  foundLevel = true;
               }
               break;
         }

			// Here we only check that required MS levels 
			// are present. We never "fail" if
			// we don't need TOF but are running TOF.

         if (!foundLevel)
         {

					string neededLevel = BaseUtilities.GetEnumString(requiredMsLevels, true);
					// Unspecified has no useful enum text for the message, so the wording is set
					// by hand.
					if (requiredMsLevels == MSLevel.Unspecified)
					{
						neededLevel = "MS and MS/MS";
					}

					throw new MSDAApplicationException(
						new UserMessage(
							UserMessageType.Error, 0, String.Empty, MSG_WRONG_LEVEL, new Object[] { Environment.NewLine, neededLevel + Environment.NewLine, dataFileName }));
         }

         DesiredMSStorageType requestedMode = dataAccess.DesiredMSStorageTypeToUse;
         SpectraFormat specFormat = msFileInfo.SpectraFormat;

         // Special behavior is needed.  It replicates what BDA does.
         if (requestedMode == DesiredMSStorageType.PreferCentroidDataIfAvailable)
         {
            requestedMode = DesiredMSStorageType.PreferPeakDataIfAvailable;
         }

         // first try TIC's, but if there are none of the required storage type then fail

         if (requestedMode == DesiredMSStorageType.PeakOnly || requestedMode == DesiredMSStorageType.ProfileOnly)
         {
            storageModeToUse = CheckForDesiredSingleMode(dataAccess, ionPolarity, requiredMsLevels, ref representativeTic, requestedMode);
         }
         else if (requestedMode == DesiredMSStorageType.PreferPeakDataIfAvailable || requestedMode == DesiredMSStorageType.PreferProfileDataIfAvailable)
         {
            storageModeToUse = CheckForPreferredMode(dataAccess, ionPolarity, requiredMsLevels, ref representativeTic, requestedMode);
         }
         else
         {
            throw new Exception("Unexpected DesiredMSStorageMode " + requestedMode.ToString());
         }

         // Both helpers can finish without a TIC that has points and a non-flat intensity range;
         // that case is reported to the user here.
         if (representativeTic == null)
         {
            string modeNeeded = BaseUtilities.GetEnumString(storageModeToUse, true);

					throw new MSDAApplicationException(
						new UserMessage(
							UserMessageType.Error, 0, String.Empty, MSG_NO_CHROM_OF_STORAGE_TYPE, new Object[] { Environment.NewLine, Environment.NewLine, modeNeeded + Environment.NewLine, dataFileName }));

         }
         return storageModeToUse;
      }

      #region Private Methods

      /// <summary>
      /// Obtains a chromatogram and reports the 
      /// storage type.  The caller is responsible
      /// to resolve a mode that can supply
      /// all, or a preferred subset, of the data.
      /// </summary>
      private static DesiredMSStorageType CheckForPreferredMode(IDataAccess dataAccess,
                                              IonPolarity ionPolarity,
                                              MSLevel requiredMsLevels,
                                              ref IMSChromatogram representativeTic,
                                              DesiredMSStorageType desiredMode)
      {
           // Store both kind of tics here, we will look at all centroid first
         List<IChromatogram> tics = new List<IChromatogram>();
         // The peak request goes first so that a peak preference can return without a second read.
         IPSetExtractChrom psetExtract = CreateTICExtractionPSet(ionPolarity, requiredMsLevels, DesiredMSStorageType.PeakOnly);
         IChromatogram[] chroms = dataAccess.ReadChromatogram(psetExtract);

         int pointsInBiggestTic = 0;
         IFXLimits limits;

         if ((chroms != null) && (chroms.Length > 0))
         {
            for (int i = 0; i < chroms.Length; i++)
            {
               limits = chroms[i].Limits;

               // Empty or flat TICs are skipped; a flat trace has YMax equal to YMin.
               if (limits.Count > 0 && limits.YMax > limits.YMin)
               {
                  tics.Add(chroms[i]);

                  if (limits.Count > pointsInBiggestTic)
                  {
                     pointsInBiggestTic = limits.Count;
                     representativeTic = chroms[i] as IMSChromatogram;
                  }
               }
            }
         }


         // With no usable peak TIC, execution falls through to the profile read instead of
         // failing.
         if (desiredMode == DesiredMSStorageType.PeakOnly || desiredMode == DesiredMSStorageType.PreferPeakDataIfAvailable)
         {
               // if we have found any, then at least some TIC's are centroided
               // if there are no tics, then a MRM file may have only centroided data
               // later code will resolve what to return.
            if (tics.Count > 0)
            {
               return DesiredMSStorageType.PeakOnly;
            }
         }


           // now make one request for all profiles
         psetExtract.DesiredMSStorage = DesiredMSStorageType.ProfileOnly;
         chroms = dataAccess.ReadChromatogram(psetExtract);

         if ((chroms != null) && (chroms.Length > 0))
         {
            for (int i = 0; i < chroms.Length; i++)
            {
               limits = chroms[i].Limits;

               if (limits.Count > 0 && limits.YMax > limits.YMin)
               {
                  tics.Add(chroms[i]);
               }
            }
         }


         List<IChromatogram> desiredTics = new List<IChromatogram>();
         MSStorageMode desiredStorageMode;

         foreach (IMSChromatogram tic in tics)
         {
            desiredStorageMode = tic.Description.MSDetails.MSStorageMode;

            // if (we rquested peaks and got centroids) OR
            // (we rquested profile and got profile)
            if ((desiredStorageMode == MSStorageMode.Peaks && desiredMode == DesiredMSStorageType.PreferPeakDataIfAvailable) ||
                (desiredStorageMode == MSStorageMode.ProfileSpectrum && desiredMode == DesiredMSStorageType.PreferProfileDataIfAvailable))
            {
               desiredTics.Add(tic);
            }
         }

         // Falling back to all TICs keeps a file with only the other storage type usable.
         if (desiredTics.Count == 0)  // if we didn't get what we wanted, then use whatever we got
         {
            desiredTics = tics;
         }

         // Reset so the representative TIC is chosen again from the filtered list, not kept from
         // the peak pass.
         pointsInBiggestTic = 0;
         // If desiredTics is empty this placeholder is returned together with a null TIC, and the
         // caller then throws.
         DesiredMSStorageType storageModeToUse = (DesiredMSStorageType)byte.MaxValue; // dummy value, is overwritten before use

         // from the tics of the approved storage type, see which one has the most points
         // then set the representative tic to this one

         foreach (IMSChromatogram tic in desiredTics)
         {
            if (tic.Limits.Count > pointsInBiggestTic)
            {
               pointsInBiggestTic = tic.Limits.Count;
               representativeTic = tic;
               MSStorageMode storageMode = tic.Description.MSDetails.MSStorageMode;

               // Storage modes other than profile are read as peaks.
               switch (storageMode)
               {
                  case MSStorageMode.Peaks:
                     storageModeToUse = DesiredMSStorageType.PeakOnly;
                     break;
                  case MSStorageMode.ProfileSpectrum:
                     storageModeToUse = DesiredMSStorageType.ProfileOnly;
                     break;
                  default:
                     storageModeToUse = DesiredMSStorageType.PeakOnly;
                     break;
               }
            }
         }

         return storageModeToUse;
      }




      /// <summary>
      /// Reads TICs of one required storage type and throws when none are returned. The reported
      /// type follows the largest non-flat TIC's actual storage mode, which may differ from the one
      /// requested.
      /// </summary>
      private static DesiredMSStorageType CheckForDesiredSingleMode(IDataAccess dataAccess,
                                            IonPolarity ionPolarity,
                                            MSLevel requiredMsLevels,
                                            ref IMSChromatogram representativeTic,
                                            DesiredMSStorageType desiredMode)
      {

         DesiredMSStorageType storageModeToUse = desiredMode;
       

         IPSetExtractChrom psetExtract = CreateTICExtractionPSet(ionPolarity, requiredMsLevels, storageModeToUse);
         IChromatogram[] chroms = dataAccess.ReadChromatogram(psetExtract);

         if ((chroms == null) || (chroms.Length == 0))
         {
            throw new Exception("Could not read a MS chromatogram of the desire storage type (" + storageModeToUse.ToString() + ")");
         }

         int pointsInBiggestTic = 0;
         IMSChromatogram tic;
         IFXLimits limits;

         for (int i = 0; i < chroms.Length; i++)
         {
            // Each result is assumed to be an IMSChromatogram; any other type makes tic null and
            // the next line throws.
            tic = chroms[i] as IMSChromatogram;
            limits = tic.Limits;

            // The strict greater-than keeps the first TIC among several with the same point count.
            if ((limits.Count > pointsInBiggestTic) && (limits.YMax > limits.YMin))
            {
               pointsInBiggestTic = limits.Count;
               representativeTic = tic;

               MSStorageMode storageMode = representativeTic.Description.MSDetails.MSStorageMode;
               switch (storageMode)
               {
                  case MSStorageMode.Peaks:
                     storageModeToUse = DesiredMSStorageType.PeakOnly;
                     break;
                  case MSStorageMode.ProfileSpectrum:
                     storageModeToUse = DesiredMSStorageType.ProfileOnly;
                     break;
                  default:
							storageModeToUse = DesiredMSStorageType.PeakOnly;
                     break;
               }

            }
         }

         return storageModeToUse;
      }

      /// <summary>
      /// create an extraction pset for a TIC of the desired storage type and the correct precision.
      /// The data type will always be double
      /// 
      /// Note that for storageType, the requested format may not be the storage format in the file.
      /// (see PSetExtractChrom for details)
      /// </summary>
      public static IPSetExtractChrom CreateTICExtractionPSet(IonPolarity ionPolarity, MSLevel requiredMsLevels, DesiredMSStorageType storageType)
      {

         PSetExtractChrom psetExtract = null;

         psetExtract = new PSetExtractChrom(false);
         psetExtract.ChromatogramType = ChromType.TotalIon;
         psetExtract.IncludeMassRanges.SetEmpty();
         psetExtract.IonizationMode = IonizationMode.Unspecified;
         psetExtract.FragmentorVoltage.SetEmpty();
         psetExtract.IonPolarityFilter = ionPolarity;
         psetExtract.DesiredMSStorage = storageType;
         psetExtract.MzOfInterestFilter.SetEmpty();
         psetExtract.ScanRange.SetEmpty();

         psetExtract.MSLevelFilter = requiredMsLevels;

         // For MS, the scan types are Scan, SelectedIon, Hyphenated and SRM. MSMS takes every
         // other type, and any other level takes all types.
         if (requiredMsLevels == MSLevel.MS)
         {
            psetExtract.MSScanTypeFilter = MSScanType.Scan |
                                           MSScanType.SelectedIon |
                                           MSScanType.Hyphenated |
                                           MSScanType.SelectedReactionMonitoring;
         }
         else if (requiredMsLevels == MSLevel.MSMS)
         {
            psetExtract.MSScanTypeFilter = MSScanType.All & ~(MSScanType.Scan |
                                            MSScanType.SelectedIon |
                                            MSScanType.Hyphenated |
                                            MSScanType.SelectedReactionMonitoring);
         }
         else
         {
            psetExtract.MSScanTypeFilter = MSScanType.All;
         }

         return psetExtract;
      }
      #endregion

   }


}
