// Stand-in for Accord.Math (Accord.NET, not served for .NET 10): the in-place complex FFT that the
// suite calls, handed on to MathNet.Numerics (unscaled forward transform, 1/n on the way back).
using System.Numerics;
using MathNet.Numerics.IntegralTransforms;

namespace Accord.Math
{
    public static class FourierTransform
    {
        public enum Direction { Forward = 1, Backward = -1 }
    }
}

namespace Accord.Math.Transforms
{
    public static class FourierTransform2
    {
        public static void FFT(Complex[] data, FourierTransform.Direction direction)
        {
            if (direction == FourierTransform.Direction.Forward)
                Fourier.Forward(data, FourierOptions.Matlab);
            else
                Fourier.Inverse(data, FourierOptions.Matlab);
        }
    }
}
