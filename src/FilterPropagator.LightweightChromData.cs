/*
 * Builds a spectrum request from lightweight chromatogram data by copying its scan type, m/z
 * ranges, polarity, ionization mode, fragmentor voltage, collision energy and cycle summing. An
 * unset scan type widens to All and an unset polarity to Either. The m/z ranges are collapsed
 * before being copied into an array.
 */
using System;

namespace Agilent.MassSpectrometry.DataAnalysis
{
   public partial class FilterPropagator
   {
      /// <summary>
      /// Copies the filters of lightweight MS chromatogram data into a new spectrum request, as the
      /// IMSChromatogram overload does for a chromatogram object.
      /// </summary>
      private static IBDASpecFilter CreateMSSpecRequestFromMSChromatogram(IBDAChromData chromData)
      {
         IBDASpecFilter specRequest = new BDASpecFilter();

         specRequest.MSScanTypeFilter = chromData.MSScanType;
         if (MSScanType.NotSpecified == specRequest.MSScanTypeFilter)
            specRequest.MSScanTypeFilter = MSScanType.All;
         // The MS level comes from the already widened scan type, so this must follow the fallback
         // above.
         specRequest.MSLevelFilter = BaseUtilities.MapScanTypeToMSLevel(specRequest.MSScanTypeFilter);

         // Cloned through a collection, so collapsing cannot change the chromatogram's own ranges.
         RangeCollection mzOfInterest = RangeCollectionFromMzRanges(chromData.MzOfInterest);
         mzOfInterest = ChangeRangeCollectionToSingleRangeCollection(mzOfInterest);
         // The array is sized from the collapsed collection, so it is built only after that call.
         specRequest.MzOfInterestFilter = new IRange[mzOfInterest.Count];
         for (int i = 0; i < mzOfInterest.Count; i++)
            specRequest.MzOfInterestFilter[i] = mzOfInterest[i];

         specRequest.IonPolarityFilter = chromData.IonPolarity;
         if (IonPolarity.Unspecified == specRequest.IonPolarityFilter)
            specRequest.IonPolarityFilter = IonPolarity.Either;
         specRequest.IonizationMode = chromData.IonizationMode;

         IMinMaxRange fragmentorVoltage = new MinMaxRange();
         // Only a positive voltage becomes a one-point range; zero or less leaves a default range.
         if (chromData.FragmentorVoltage > 0)
         {
            fragmentorVoltage.Min = chromData.FragmentorVoltage;
            fragmentorVoltage.Max = chromData.FragmentorVoltage;
         }
         specRequest.FragmentorVoltage = fragmentorVoltage;
         IMinMaxRange collisionEnergy = new MinMaxRange();
         // Unlike the voltage, zero still sets a range: 0 gives Min = Max = 0, and only negatives
         // are skipped.
         if (chromData.CollisionEnergy >= 0)
         {
            collisionEnergy.Min = chromData.CollisionEnergy;
            collisionEnergy.Max = chromData.CollisionEnergy;
         }
         specRequest.CollisionEnergy = collisionEnergy;

         specRequest.ExtractByCycle = chromData.IsCycleSummed;
         return specRequest;
      }
   }
}
