using System;
using System.Diagnostics;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// This version of DoFindPeaks is based on a new Community (MassHunter)
    /// version of FindPeaksMsMs.
    /// </summary>
    /// <remarks>
    /// This version uses standard units of measure for both internal calculations
    /// and for output.
    /// </remarks>
    public sealed class LcMsMsIntCurvedBase : MsMsIntBase
    {
        protected override string VAlgorithmVariationName
        {
            get { return "LcMsMsIntCurvedBase"; }
        }
        protected override FindPeaksMsMsChromError VCallInnerAlgorithm(double[,] inputData,
            string filePath, double solventVentStart, double solventVentEnd, bool isScan, out string errorMessage)
        {
            // Do not modify any members!
            // Doing so will cause serialization problems for the
            // Results Object. Send local variables as parameters
            // into the method and return any generated values through 
            // OUT parameters.

            MsMsIntPeak[] pkArray = null;
            // The flow matches the other variants; only the MsMsBase entry point and the variation
            // name differ.
            MsMsIntSpike[] spikeArray = null;
            MsMsIntSummary infoSummary = new MsMsIntSummary();

            FindPeaksMsMsChromError retC = FindPeaksMsMsChromError.NoError;
            errorMessage = String.Empty;

            try
            {
                SordidError err = SordidError.NoError;

                // Pull the hefty lifting of QQBacon
                MsMsIntQqQuantitation qmi = new MsMsIntQqQuantitation();
                // filePath is passed by ref but never read afterwards; the outputs are taken
                // through the ref arrays and summary.
                qmi.MsMsBase(ref inputData, ref pkArray, ref infoSummary,
                    ref filePath, ref spikeArray, ref err);

                InnerPkArray = pkArray;
                InnerSpikeArray = spikeArray;
                InnerSummary = infoSummary;

                retC = TranslateErrorMessage(err, infoSummary.messages,
                    (int)inputData[0, 0], out errorMessage);
            }
            catch (ApplicationException ex)
            {
                // An ApplicationException is turned into UnknownError with its message, so the
                // caller records a failed run.
                Trace.WriteLineIf(ts.TraceVerbose, "MsMsIntQqQuantitation.MsMsBase exception: " + ex.Message);
                errorMessage = ex.Message;
                retC = FindPeaksMsMsChromError.UnknownError;
            }

            return retC;
        }
    }
}
