using System;
using System.Diagnostics;
using Agilent.MassSpectrometry.DataAnalysis;


namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// Interface wrapper of MsMsIntQqQuantitation.GcMsInt
    public sealed class GcMsIntFlatBase : MsMsIntBase
    {
        /// <summary>Get algorithm variation name</summary>
        protected override string VAlgorithmVariationName

        {
            // The variation name identifies this wrapper to the shared base class, so each wrapper
            // returns its own distinct string.
            get { return "GcMsIntFlatBase"; }
        }
        /// <summary>Call inner algorithm</summary>
        protected override FindPeaksMsMsChromError VCallInnerAlgorithm(
            double[,] inputData, string filePath, double solventVentStart, 
            double solventVentEnd, bool isScan, out string errorMessage)
        {
            // The peak and spike arrays start null and are filled only by the inner routine
            // through its ref parameters.
            MsMsIntPeak[] pkArray = null;
            MsMsIntSpike[] outputSpikes = null;
            // The summary is created up front so that its messages can be read after the call even
            // when the routine reports a problem.
            MsMsIntSummary integrationSummary = new MsMsIntSummary();
            FindPeaksMsMsChromError retVal = FindPeaksMsMsChromError.NoError;
            errorMessage = string.Empty;

            /* This is a bit confusing: default for GcMs is FALSE (isGCorLC = false)
             * for LcMs is TRUE (isGCorLC = true) - while default for parameter
             * AnalyzeScan is FALSE :-) which means do a Peak find first
             * */
            bool isGCorLC = !isScan;
            // Only ApplicationException is caught here; any other exception type from the inner
            // routine passes up to the caller.
            try
            {
                SordidError problemInData = SordidError.NoError;
                MsMsIntQqQuantitation algorithm = new MsMsIntQqQuantitation();
                // Every argument goes by ref, so the routine may replace inputData or filePath as
                // well as fill the outputs.
                algorithm.GcMsInt(
                        ref inputData, 	/*(A) Input data*/
                        ref pkArray, 	/*(A) resulting array of peaks*/
                        ref integrationSummary, 	/*(A) Integration result struct*/
                        ref filePath, 	/*(A) data file? */
                        ref outputSpikes, 	/*(A) spike information*/
                        ref solventVentStart,
                        ref solventVentEnd,
                        ref isGCorLC, ref isScan, ref problemInData);
                //array BACKWARD compat
                this.InnerPkArray = pkArray;	// store in parent IMsMsIntBase
                // Results are stored even when the routine returned no peaks, so the base class
                // may be handed a null or empty array here.
                this.InnerSpikeArray = outputSpikes; // store in parent IMsMsIntBase
                this.InnerSummary = integrationSummary; // store in parent IMsMsIntBase

                //Can generate only warnings!
                retVal = TranslateErrorMessage(problemInData, integrationSummary.messages, (int)inputData[0,0],out errorMessage);
            }
             // Handle "internal data errors" = incomformity of peakage???
            catch (ApplicationException ex)
            {
                // The exception is only traced and its message returned, so the caller sees
                // UnknownError instead of an exception.
                Trace.WriteLineIf(MsMsIntBase.ts.TraceVerbose, "MsMsIntQqQuantitation.GcMsInt exception: " +ex.Message);
                errorMessage = ex.Message;
                retVal = FindPeaksMsMsChromError.UnknownError;
            }

            return retVal;
        }
    }

    /// Interface wrapper of MsMsIntQqQuantitation.GCMsBase
    public sealed class GcMsIntCurvedBase : MsMsIntBase
    {
        /// <summary>Get algorithm variation name</summary>
        protected override string VAlgorithmVariationName

        {
            get { return "GcMsIntCurvedBase"; }
        }
        /// <summary>Call inner algorithm</summary>
        protected override FindPeaksMsMsChromError VCallInnerAlgorithm(
            double[,] inputData, string filePath, double solventVentStart, 
            double solventVentEnd, bool isScan, out string errorMessage)
        {
            // The same setup as the flat wrapper; only the inner routine called and the handling
            // of an empty result differ.
            MsMsIntPeak[] pkArray = null;
            MsMsIntSpike[] outputSpikes = null;
            MsMsIntSummary integrationSummary = new MsMsIntSummary();
            FindPeaksMsMsChromError retVal = FindPeaksMsMsChromError.NoError;
            errorMessage = string.Empty;

            /* This is a bit confusing: default for GcMs is FALSE (isGCorLC = false)
             * for LcMs is TRUE (isGCorLC = true) - while default for parameter
             * AnalyzeScan is FALSE :-) which means do a Peak find first
             * */
            bool isGCorLC = !isScan;

            try
            {
                SordidError problemInData = SordidError.NoError;
                MsMsIntQqQuantitation algorithm = new MsMsIntQqQuantitation();
                algorithm.GCMsBase(
                        ref inputData, 	/*(A) Input data*/
                        ref pkArray, 	/*(A) resulting array of peaks*/
                        ref integrationSummary, 	/*(A) Integration result struct*/
                        ref filePath, 	/*(A) data file? */
                        ref outputSpikes, 	/*(A) spike information*/
                        ref solventVentStart,
                        ref solventVentEnd,
                        ref isGCorLC, ref isScan, ref problemInData);
                // Unlike the other two wrappers, an empty peak result clears the spike and summary
                // fields as well, leaving no partial state in the base class.
                if (pkArray != null && pkArray.Length > 0)
                {
                    //array BACKWARD compat
                    this.InnerPkArray = pkArray;	// store in parent IMsMsIntBase
                    this.InnerSpikeArray = outputSpikes; // store in parent IMsMsIntBase
                    this.InnerSummary = integrationSummary; // store in parent IMsMsIntBase
                } 
                else
                {
                    //array BACKWARD compat
                    this.InnerPkArray = null;	        // store in parent IMsMsIntBase
                    this.InnerSpikeArray = null;      // store in parent IMsMsIntBase
                    // The summary is cleared here, but the local integrationSummary below still
                    // holds the messages that are translated.
                    this.InnerSummary = null;         // store in parent IMsMsIntBase
                }
                //Can generate only warnings!
                retVal = TranslateErrorMessage(problemInData, integrationSummary.messages, (int)inputData[0,0],out errorMessage);
            }
             // Handle "internal data errors" = incomformity of peakage???
            catch (ApplicationException ex)
            {
                Trace.WriteLineIf(MsMsIntBase.ts.TraceVerbose, "MsMsIntQqQuantitation.GCMsBase exception: " +ex.Message);
                errorMessage = ex.Message;
                retVal = FindPeaksMsMsChromError.UnknownError;
            }

            return retVal;
        }
    }
    
    /// Interface wrapper of MsMsIntQqQuantitation.Playland
    public sealed class MsMsIntPlayground : MsMsIntBase
    {

        /// <summary>Get algorithm variation name</summary>
        protected override string VAlgorithmVariationName

        {
            get { return "MsMsIntPlayground"; }
        }
        /// <summary>Call inner algorithm</summary>
        protected override FindPeaksMsMsChromError VCallInnerAlgorithm(
            double[,] inputData, string filePath, double solventVentStart, 
            double solventVentEnd, bool isScan, out string errorMessage)
        {
            MsMsIntPeak[] pkArray = null;
            MsMsIntSpike[] outputSpikes = null;
            MsMsIntSummary integrationSummary = new MsMsIntSummary();
            FindPeaksMsMsChromError retVal = FindPeaksMsMsChromError.NoError;
            errorMessage = string.Empty;

            try
            {
                SordidError problemInData = SordidError.NoError;
                MsMsIntQqQuantitation algorithm = new MsMsIntQqQuantitation();
                // Playland takes no problemInData argument, so problemInData stays NoError and
                // only the summary messages can produce a warning or an error.
                bool isGCorLC = !isScan;
                algorithm.Playland(
                        ref inputData, 	/*(A) Input data*/
                        ref pkArray, 	/*(A) resulting array of peaks*/
                        ref integrationSummary, 	/*(A) Integration result struct*/
                        ref filePath, 	/*(A) data file? */
                        ref outputSpikes, 	/*(A) spike information*/
                        ref solventVentStart,
                        ref solventVentEnd,
                        ref isGCorLC, ref isScan);
                //array BACKWARD compat
                this.InnerPkArray = pkArray;	// store in parent IMsMsIntBase
                this.InnerSpikeArray = outputSpikes; // store in parent IMsMsIntBase
                this.InnerSummary = integrationSummary; // store in parent IMsMsIntBase

                // The same translation as the other wrappers, with the first input cell passed
                // through as an integer.
                retVal = TranslateErrorMessage(problemInData, integrationSummary.messages, (int)inputData[0,0],out errorMessage);
            }
             // Handle "internal data errors" = incomformity of peakage???
            catch (ApplicationException ex)
            {
                Trace.WriteLineIf(MsMsIntBase.ts.TraceVerbose, "MsMsIntQqQuantitation.Playland exception: " +ex.Message);
                errorMessage = ex.Message;
                retVal = FindPeaksMsMsChromError.UnknownError;
            }

            return retVal;
        }

    }
}
