using System.Collections.Generic;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Algorithm utilized for clipping FXData.  FXData has a range of validity and
    /// this class clips the original FXData down to a subset of that range
    /// </summary>
    public static class ClipFXDataAlgorithm
    {
        /// <summary>
        /// This definition of 'AlgorithmName' has been manually defined.
        /// Some tools depend on the hard-code to quickly look-up IAlgorithmInfo.AlgorithmName
        /// without instantiating the object for calculation.
        /// Be sure to make proper modification to other tools if
        /// you change the hard-code.
        /// </summary>
        public static readonly string AlgorithmName = "ClipFXDataAlgorithm";

        /// <summary>
        /// Describes this algorithm by name, version and provider.
        /// </summary>
        public static IAlgorithmInfo AlgorithmInfo
        {
            get
            {
                // The name must stay equal to AlgorithmName, which tools read without creating an
                // instance.
                IAlgorithmInfo alginfo = new AlgorithmInfo(AlgorithmName, "ClipFXData", "1.0.0.0", "Agilent Technologies, Inc.", (List<IParameterSet>)null);
                return alginfo;
            }
        }

        /// <summary>
        /// <para>Clips IFXData to match a target subrange of settings.  Every parameter of
        /// RangeCollectionParameter type in pSet is applied as a clipping range; if pSet contains
        /// no such parameter, the IFXData characteristic range is left unaltered.</para>
        /// </summary>
        /// <param name="iFXData"> existing instance whose characteristic range is constrained
        /// to a subrange of its original range domain.</param>
        /// <param name="pSet"> subrange requested.</param>
        public static void ClipFXData(IFXData iFXData, IParameterSet pSet)
        {
            // This is a source of all of our parameters of interest.  Currently, we are
            // expecting all parameters to be of type RangeCollectionParameter.
            foreach (IParameter iParam in pSet)
            {
                // Parameters of other types are ignored. Several range parameters are applied one
                // after another, so the result is their successive clip.
                if (iParam is RangeCollectionParameter)
                {
                    RangeCollection rCollect = (iParam as RangeCollectionParameter).Value;
                    IObjectMath2D iObjMath = new ObjMath2D();
                    // Clip may replace the instance, which is why it is passed by ref. The
                    // replacement is not returned to the caller of ClipFXData.
                    iObjMath.Clip(ref iFXData, rCollect);
                }
            }
        }
    }
}
