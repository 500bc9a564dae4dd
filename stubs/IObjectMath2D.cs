// Stands in for part of outside noise and clipping maths.
namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Noise and clipping maths on 2D data.
    /// </summary>
    public interface IObjectMath2D
    {
        void Clip(ref IFXData data, RangeCollection ranges);
        void Noise(IFXData data, RangeCollection regions, NoiseType noiseType, double multiplier, double minimumNoise);
        IFXData Subtract(IFXData minuend, IFXData subtrahend);
    }
}
