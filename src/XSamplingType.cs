using System;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// How the X values of XY data are spaced.
    /// </summary>
    [Flags]
    public enum XSamplingType
    {
        // The order of the spellings of one value decides which of them ToString gives.
        Undefined = 0,
        Unspecified = Undefined,
        UnknownXSampling = Undefined,
        Continuum = 1,
        LinearArray = Stepped,
        Stepped = 2,
        UniformTime = 4,
        Unevenly = NonUniform,
        Irregular = NonUniform,
        NonUniform = 8,
        Peaks = Discrete,
        kSparse = Discrete,
        Discrete = NonUniform | 16,
        Multipoint = NonUniform | 32
    }
}
