/*
 * Turns a peak-picked mass spectrum into a deconvoluted spectrum of neutral masses, and supplies
 * default values for the parameter sets this deconvolution uses. RiDeconvolute takes each peak's
 * m/z and charge state and removes the charge carrier's mass. It then sorts the results, merges
 * neighbours closer than a mass-dependent tolerance, and writes the merged list back into the same
 * data object as both its XY store and a new peak list. The tolerance divisor depends on the
 * acquisition device's model number and the sampling period. The spectrum's description is cloned,
 * marked as deconvoluted and passed to XYProcessingHistory.
 */
using System;
using System.Collections.Generic;
using Biochemistry;
using System.Data;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Provides MS specific mathematical processing of mass spectra and chromatograms.
    /// </summary>
    public class MsMath2D: IMsMath2D
    {
        /// <summary>
        /// Sets parameters to their default values, as defined by the algorithm.
        /// </summary>
        /// <param name="pset"></param>
        /// <param name="msLevel"></param>
        public static void SetToRiDeconvolutionDefaults(IParameterSet pset, MSLevel msLevel)
        {
            // Only the first matching parameter-set type is changed; a set of any other type is
            // left as it is, and msLevel is never read.
            IPSetChargeStateAssignment psetCsa = pset as IPSetChargeStateAssignment;
            if (psetCsa != null)
            {
                psetCsa.IsotopeModel = IsotopeModelType.Metabolim;
                psetCsa.TreatUnknownAsSinglyCharged = true;
                return;
            }

            IPSetPeakFilter psetFilter = pset as IPSetPeakFilter;
            if (psetFilter != null)
            {
                // The two application modes get different thresholds, and only the IsQual branch
                // also caps the result at 250 peaks.
                if (AppFeatureConfig.IsQual())
                {
                    psetFilter.PeakHeightAbsThreshold = 10d;
                    psetFilter.PeakHeightPctThreshold = 1d;
                    psetFilter.MaximumPeakCount = 250;
                    psetFilter.PeakFilter = PeakFilterType.HeightAbsolutePercentAndCount;
                }
                else
                {
                    psetFilter.PeakHeightAbsThreshold = 100d;
                    psetFilter.PeakHeightPctThreshold = 0.10d;
                    psetFilter.PeakFilter = PeakFilterType.HeightAbsoluteAndPercent;
                }
                return;
            }
        }


        /// <summary>
        /// Perform intensity deconvolution.
        /// </summary>
        /// <param name="operand1">The structure into which the MS file data are loaded. It will be modified to contain the processed data.</param>
        /// <param name="pset">Parameters to adjust the operation of the algorithm.</param>
        /// <param name="fileInfo">File information required by the algorithm.</param>
        void IMsMath2D.RiDeconvolute(IFXData operand1, IPSetRiDeconvolution pset, IBDAFileInformation fileInfo)
        {
            // Missing, empty or non-spectrum input returns with no change before pset is checked,
            // so a null pset with such input does not throw.
            if ((operand1 == null) || (operand1.Limits.Count < 1) || !(operand1 is IMassSpectrum))
            { //Cannot do anything without data, or incorrect data type
                return;
            }
            if(pset == null)
            {
                throw new ArgumentNullException("pset", "An IPSetRIDeconvolution parameter is required");
            }

            // The sampling period later helps choose the merge tolerance.
            double interval = operand1.SamplingPeriod;

           IMassSpectrum ms = operand1 as IMassSpectrum;
            if(ms == null )
            {
                throw new ArgumentException("Operand is not of expected type (IMassSpectrum)");
            }

            IonPolarity ion = ms.Description.MSDetails.IonPolarity;

            string negativeCarrier = pset.NegativeChargeCarrier;
            string positiveCarrier = pset.PositiveChargeCarrier;

            // Mass removed per charge; it stays 0 for unrecognised carrier strings and for
            // polarities other than positive and negative.
            double ionCorrection = 0;

            if (ion == IonPolarity.Positive)
            {
                switch (positiveCarrier)
                {
                    case "+H":
                        ionCorrection = Constants.ProtonMass;
                        break;
                    case "+Na":
                        ionCorrection = Constants.NaIonMass;
                        break;
                    case "+K":
                        ionCorrection = Constants.KIonMass;
                        break;
                    case "electron":
                        // For "electron" the sign is the reverse of the other carriers: positive
                        // ions get one electron mass per charge added back, while negative ions
                        // have one removed.
                        ionCorrection = -1.0 * Constants.ElectronMass;
                        break;
                }
            }
            if (ion == IonPolarity.Negative)
            {
                switch (negativeCarrier)
                {
                    case "-H":
                        ionCorrection = -1.0 * Constants.ProtonMass;
                        break;
                    case "electron":
                        ionCorrection = Constants.ElectronMass;
                        break;
                }
            }

            List<float> relAbund = new List<float>();
            List<double> mzVal = new List<double>();

            int cs = 0; // assume singly charged
            IMsPeakList peakList = (operand1 as IFXData).PeakList as IMsPeakList;
            IPSetChargeStateAssignment csPset = pset as IPSetChargeStateAssignment;
            foreach (IMsPeak deconvolutedPeak in peakList)
            {
                // Peaks without a charge-state attribute are treated as singly charged; an
                // assigned charge of 0 or less drops the peak.
                if (deconvolutedPeak.HasValue(ResultAttribute.ChargeState))
                {
                    cs = deconvolutedPeak.ChargeState;
                }
                else
                {
                    cs = 1;
                }

                if (cs <= 0)
                {
                    continue; // if didn't assign a charge state, skip this peak        
                }

                // Neutral mass = m/z times charge, minus charge times carrier mass. For example,
                // m/z 500.5 at charge 2 with "+H" gives 1001.0 minus two proton masses.
                double cvtMass = deconvolutedPeak.CenterX * (cs);
                cvtMass -= (cs * ionCorrection);

                mzVal.Add(cvtMass);
                // The peak height becomes the abundance paired with this mass.
                relAbund.Add((float)deconvolutedPeak.Height);
            }
            // we now have an array of abundances, and an array of masses

            float[] relAb = relAbund.ToArray();
            // Array.Sort with a keys array and an items array reorders the abundances along with
            // the masses, keeping each pair aligned.
            double[] mz = mzVal.ToArray();

            // sort by "mz";  relAb will be kept in same order
            Array.Sort(mz, relAb);

            // Combine very close peaks

            double delX12000 = 12000.0; // All other instruments
            // The model number is read only when the device table has exactly one row; otherwise
            // id stays empty and no model check runs.
            string id = "";
            DataTable dt = fileInfo.GetDeviceTable(StoredDataType.AcquisitionDevice);
            if (dt.Rows.Count == 1)
            {
                id = (string)dt.Rows[0]["ModelNumber"];
            }

            // check for specific instrument models
            bool isMLAT = false;
            if (id != "")
            {
                // Uppercasing makes the model comparison ignore case.
                id = id.ToUpper();
                // Hard-coded model numbers
                if (id == "G6540A" || id == "G6538A" || id == "G6550A")
                {
                    isMLAT = true;
                }
            }
            
            // The divisor sets the relative merge tolerance. It is 12000 by default, 40000 for the
            // listed models, and 24000 when the sampling period is exactly 0.25 and no listed
            // model matched.
            if (isMLAT)
            {
                delX12000 = 40000.0;
            }
            else if (interval == 0.25) // IMS
            {
                delX12000 = 24000.0;
            }

            // Each step compares neighbouring masses using a tolerance of mz1 / divisor, so at
            // mass 1200 with divisor 12000, masses within 0.1 of each other merge.
            for (int i = 0; i < mz.Length - 1; i++)
            {
                double mz1 = mz[i];
                double mz2 = mz[i + 1];

                double delX = mz1 / delX12000; // How much the mass needs to differ in mz to be be ignored

                if ((mz2 - mz1) < delX)
                { // They are too close, combine them
                    float relAb1 = relAb[i];
                    float relAb2 = relAb[i + 1];
                    // Abundance-weighted mean: 1200.00 with abundance 300 and 1200.05 with 100
                    // give 1200.0125 with 400. The merged value moves to slot i + 1 so it can
                    // merge again with the next mass, letting a run of close masses collapse into
                    // one entry.
                    double mzbar = (mz1 * relAb1 + mz2 * relAb2) / (relAb1 + relAb2);

                    mz[i + 1] = mzbar;
                    relAb[i + 1] = relAb1 + relAb2;

                    // The emptied slot is zeroed so the next sort moves it to the front and the
                    // positive-mass filter drops it.
                    mz[i] = 0.0;
                    relAb[i] = 0.0f;
                }
            }

            // Sort in "mz"
            Array.Sort(mz, relAb);

            // Keep if mz is positive
            List<float> l_relAb = new List<float>();
            List<double> l_mz = new List<double>();
            // This also drops any masses that came out zero or negative after the carrier
            // correction.
            for (int i = 0; i < mz.Length; i++)
            {
                if (mz[i] <= 0.0)
                {
                    continue;
                }

                l_mz.Add(mz[i]);
                l_relAb.Add(relAb[i]);
            }

            relAb = l_relAb.ToArray();
            mz = l_mz.ToArray();

            IFXArrayStore arrayStore1 = operand1.XYStore as FXArrayStore;
            IRange range = arrayStore1.MeasuredRange;
            double xMin = 0.0;
            double xMax = 0.0;
            // The new range spans the deconvoluted masses, widened to include the store's previous
            // measured start and end; with no masses left it is 0 to 0.
            if (mz.Length != 0)
            {
                xMin = mz[0];
                xMax = mz[mz.Length - 1];

                if (range.Start < xMin)
                {
                    xMin = range.Start;
                }
                if (range.End > xMax)
                {
                    xMax = range.End;
                }
            }
            range = new MinMaxRange(xMin, xMax);

            // Replaces the store contents with the merged masses and their summed abundances.
            arrayStore1.SetData(mz, relAb, null, -1, range);

            // Redo as deconvoluted;  X range is some estimate of real X range
            IXYStore iStore = arrayStore1 as IXYStore;
            IDataUnits xyUnits = iStore.DataUnits;
            // The x axis is relabelled from m/z to mass and marked as irregularly sampled, since
            // merged masses are not evenly spaced.
            xyUnits.XValueType = DataValueType.AtomOrMolecularMass;
            xyUnits.XUnit = DataUnit.RelativeAtomicOrIsotopicMass;
            IFXStore iStore1 = arrayStore1 as IFXStore;
            iStore1.XSamplingType = XSamplingType.Irregular;

            operand1.XYStore = iStore1;

            // Old results are cleared, and the old peak list is replaced by one holding a peak for
            // each surviving mass.
            operand1.ResultList.Clear();

            IUnitsAndPrecision uap = new DvTypeAndUnits(DataValueType.AtomOrMolecularMass, DataUnit.RelativeAtomicOrIsotopicMass);
            List <IUnitsAndPrecision> uaps = new List<IUnitsAndPrecision>();
            uaps.Add(uap);
            IPeakList deconPeaks = new MsPeakList <DeconvolutedMsPeak> (uaps);
            operand1.PeakList = deconPeaks;

            // Store deconvoluted masses
            for (int i = 0; i < mz.Length; i++)
            {
                IDeconvolutedMsPeak deconvolutedPeak = new DeconvolutedMsPeak(uaps);
                // Height and MaxY both take the summed abundance of the merged mass.
                deconvolutedPeak.CenterX = mz[i];
                deconvolutedPeak.MaxY = relAb[i];
                deconvolutedPeak.Height = relAb[i];
                deconvolutedPeak.ChargeState = 0; // This marks it as a deconvoluted peak

                deconPeaks.Add(deconvolutedPeak);
            }

            //
            // Processing History
            //
            ISpecDescription desc = operand1.Description.Clone() as ISpecDescription;
            // The description is cloned before SpecType is set, then used with the algorithm info
            // to build the processing history attached to operand1.
            desc.SpecType = SpecType.Deconvoluted;

            List<IParameterSet> parameterSets = new List<IParameterSet>();

            string algorithmFamilyName = "Deconvolution";
            string algorithmName = "Resolved Isotope";
            string algorithmVersionString = "1.0";
            string receivedFrom = "Agilent Technologies, Inc.";
            // The algorithm info gets an empty parameter-set list, so pset's values are not passed
            // into the history.
            IAlgorithmInfo algorithmInfo = new AlgorithmInfo(algorithmFamilyName, algorithmName, algorithmVersionString, receivedFrom, parameterSets);

            List<IFXData> dataSet = new List<IFXData>();
            dataSet.Add(operand1);

            XYProcessingHistory.CreateAndFillProcessingHistory(algorithmInfo, desc as IDescription, dataSet, operand1);
        }
    }
}
