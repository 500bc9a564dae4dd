// Stands in for the baseline settings of the outside native profile peak finder.

namespace Agilent.MassSpectrometry
{
    /// <summary>
    /// How the profile peak finder estimates the baseline.
    /// </summary>
    public class BaselineParamWrapper
    {
        /// <summary>Fewest points in one baseline chunk.</summary>
        public int ChunkSize = 4;

        /// <summary>Number of chunks the searched range is cut into, when it has the points.</summary>
        public int MinChunks = 10;

        /// <summary>Fraction of the lowest points of a chunk skipped before averaging.</summary>
        public double FracSkip = 0.02;

        /// <summary>Fraction of the points of a chunk averaged, after the skipped ones.</summary>
        public double FracUse = 0.05;

        /// <summary>True for one flat baseline over the whole range instead of one per chunk.</summary>
        public bool FastBaseline = true;

        /// <summary>Zero points allowed in a chunk (kept for the caller; the baseline here counts all points).</summary>
        public int NumZeroes;

        /// <summary>
        /// Default settings.
        /// </summary>
        public BaselineParamWrapper()
        {
        }

        /// <summary>
        /// Copies the settings.
        /// </summary>
        public BaselineParamWrapper(BaselineParamWrapper src)
        {
            ChunkSize = src.ChunkSize;
            MinChunks = src.MinChunks;
            FracSkip = src.FracSkip;
            FracUse = src.FracUse;
            FastBaseline = src.FastBaseline;
            NumZeroes = src.NumZeroes;
        }
    }
}
