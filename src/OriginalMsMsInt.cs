using System;
using System.Diagnostics;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// OriginalMsMsInt is the MS/MS integrator using a scaled baseline, 
    /// simple Curved Baseline tracker, and the V1 algorithm. 
    /// </summary>
    public sealed class OriginalMsMsInt : MsMsIntBase
    {
        protected override string VAlgorithmVariationName
        {
            get { return "OriginalMsMsInt"; }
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
            // Local variables collect the outputs; the only state changed is the three Inner
            // properties.
            MsMsIntSpike[] spikeArray = null;
            MsMsIntSummary infoSummary = new MsMsIntSummary();

            FindPeaksMsMsChromError retC = FindPeaksMsMsChromError.NoError;
            errorMessage = String.Empty;

            try
            {
                SordidError err = SordidError.NoError;

                // Pull the hefty lifting of QQBacon
                MsMsIntQqQuantitation qmi = new MsMsIntQqQuantitation();
                // Every ref argument may be replaced; inputData[0,0] is then read as the point
                // count.
                qmi.DiscreditedVestigialInt(ref inputData, ref pkArray, ref infoSummary,
                    ref filePath, ref spikeArray, ref err);

                InnerPkArray = pkArray;
                InnerSpikeArray = spikeArray;
                InnerSummary = infoSummary;

                // The error is translated after the Inner properties are stored, so they always
                // hold this run's output.
                retC = TranslateErrorMessage(err, infoSummary.messages,
                    (int)inputData[0, 0], out errorMessage);
            }
            catch (ApplicationException ex)
            {
                // Only ApplicationException becomes UnknownError; any other exception reaches
                // FindPeaks and is rethrown there.
                Trace.WriteLineIf(ts.TraceVerbose, "MsMsIntQqQuantitation.OriginalMsMsInt exception: " + ex.Message);
                errorMessage = ex.Message;
                retC = FindPeaksMsMsChromError.UnknownError;
            }

            return retC;
        }
    }
}
