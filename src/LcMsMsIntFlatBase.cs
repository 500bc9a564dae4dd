using System;
using System.Diagnostics;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// LcMsMsIntFlat is the MS/MS integrator using a scaled baseline, default
    /// peak filter and the V2 algorithm.
    /// </summary>
    public sealed class LcMsMsIntFlatBase : MsMsIntBase
    {
        protected override string VAlgorithmVariationName
        {
            get { return "LcMsMsIntFlatBase"; }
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
            // Only the algorithm entry point differs from the other variants; inputs and outputs
            // are handled the same way.
            MsMsIntSpike[] spikeArray = null;
            MsMsIntSummary infoSummary = new MsMsIntSummary();

            FindPeaksMsMsChromError retC = FindPeaksMsMsChromError.NoError;
            errorMessage = String.Empty;

            try
            {
                SordidError err = SordidError.NoError;

                // Pull the hefty lifting of QQBacon
                MsMsIntQqQuantitation qmi = new MsMsIntQqQuantitation();
                // On return, inputData[0,0] must still hold the point count for the error message.
                qmi.MsMsInt(ref inputData, ref pkArray, ref infoSummary,
                    ref filePath, ref spikeArray, ref err);

                InnerPkArray = pkArray;
                InnerSpikeArray = spikeArray;
                InnerSummary = infoSummary;

                retC = TranslateErrorMessage(err, infoSummary.messages,
                    (int)inputData[0, 0], out errorMessage);
            }
            catch (ApplicationException ex)
            {
                // Only ApplicationException is caught; other exceptions are passed up to the
                // caller.
                Trace.WriteLineIf(ts.TraceVerbose, "MsMsIntQqQuantitation.MsMsInt exception: " + ex.Message);
                errorMessage = ex.Message;
                retC = FindPeaksMsMsChromError.UnknownError;
            }

            return retC;
        }
    }
}
