/*
 * Computes one-dimensional convolution and correlation of double arrays, either trimmed to the
 * signal's length or at the full length signal+filter−1. Each operation is obtained from the other
 * by reversing the filter with Accord's Matrix.Reversed. The full-length correlation loop takes a
 * pairwise function, so the same index walk yields either a sum of products or a sum of squared
 * differences.
 */
using Accord.Math;
using System;

namespace Brimerel.QUASANIX.Common.SignalProcessing
{
    public static class Convolution
    {
        public static double[] MinimalSizeConv(double[] signal, double[] filter)
        {
            int signalLength = signal.Length;
            int filterLength = filter.Length;

            double[] convArray = Vector.Create<double>(signalLength, 0);

            // This is the centre offset into the full convolution. For a 5-sample signal and a
            // 3-tap filter it is 1, so output i is full-convolution sample i+1 and the result
            // keeps the signal's length.
            int signalMiddle = filterLength / 2;

            for (int i = 0; i < signalLength; i++)
            {
                convArray[i] = 0;
            }
            for (int i = 0; i < signalLength; i++)
            {
                int n = i + signalMiddle;
                // kmin and kmax keep both signal[k] and filter[n−k] in bounds, which treats
                // samples beyond either end as zero. In the example above, i=0 gives n=1 and sums
                // s0·f1 + s1·f0.
                int kmin = Math.Max(0, n - (filterLength - 1));
                int kmax = Math.Min(n, signalLength - 1);

                for (int k = kmin; k <= kmax; k++)
                {
                    convArray[i] = convArray[i] + signal[k] * filter[n - k];
                }
            }

            return convArray;
        }
        public static double[] MinimalSizeCorr(double[] signal, double[] filter)
        {
            var reversedFilter = Matrix.Reversed(filter);

            return MinimalSizeConv(signal, reversedFilter);
        }

        private static double EvalFuncProduct(double[] x, double[] y, int xidx, int yidx) => x[xidx] * y[yidx];
        public static double[] FullSizeCorrBase(double[] signal, double[] filter, Func<double[], double[], int, int, double> eval_func)
        {
            int signalLength = signal.Length;
            int filterLength = filter.Length;

            // According to MATLAB's documentation the length of the convolved array
            // should be length(u) + length(v) - 1
            int resultingLength = signalLength + filterLength - 1;

            double[] corrArray = Vector.Create<double>(resultingLength, 0);

            for (int corrIdx = 0; corrIdx < resultingLength; corrIdx++)
            {
                int signIterStart = Math.Max(0, corrIdx - filterLength + 1);
                int signIterStop = Math.Min(signalLength - 1, corrIdx);

                int filterIdxStart = corrIdx - filterLength;

                double corrPos = 0;
                for (int rsignal_idx = signIterStart; rsignal_idx <= signIterStop; rsignal_idx++)
                {
                    // The filter index works out to rsignal_idx − corrIdx + filterLength − 1,
                    // which spans 0..filterLength−1 over the loop. At corrIdx 0 only signal[0]
                    // meets the filter's last element, so output 0 is the overlap with the filter
                    // shifted fully left.
                    corrPos += eval_func(signal, filter, rsignal_idx, rsignal_idx - filterIdxStart - 1);
                }
                corrArray[corrIdx] = corrPos;
            }

            return corrArray;
        }

        public static double[] FullSizeCorr(double[] signal, double[] filter)
        {
            return FullSizeCorrBase(signal, filter, EvalFuncProduct);
        }
        public static double[] FullSizeConv(double[] signal, double[] filter)
        {
            var reversedFilter = Matrix.Reversed(filter);

            return FullSizeCorr(signal, reversedFilter);
        }
        private static double EvalFuncSquaredDiff(double[] x, double[] y, int xidx, int yidx) { double diff = x[xidx] - y[yidx]; return diff * diff; }
        public static double[] SquaredDiff(double[] signal, double[] filter)
        {
            return FullSizeCorrBase(signal, filter, EvalFuncSquaredDiff);
        }
    }
}
