// Stands in for the peak record of the outside native profile peak finder.

namespace Agilent.MassSpectrometry
{
    /// <summary>
    /// One peak found by the profile peak finder.
    /// </summary>
    public class PeakInfoWrapper
    {
        /// <summary>Center, in X units.</summary>
        public double Center;

        /// <summary>Full width at half height, in X units (in points when a sampling period is given).</summary>
        public double Width;

        /// <summary>Area above the baseline, in height times points.</summary>
        public double Area;

        /// <summary>Height above the baseline.</summary>
        public double Height;

        /// <summary>Y at the apex point.</summary>
        public double ApexY;

        /// <summary>Index of the first point.</summary>
        public int StartIdx;

        /// <summary>Index of the last point.</summary>
        public int EndIdx;

        /// <summary>1 when the apex is saturated, else 0.</summary>
        public int Suspect;
    }
}
