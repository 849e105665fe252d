// Stand-in for Accord.Statistics (Accord.NET, not served for .NET 10): the Measures members that
// the suite calls, handed on to MathNet.Numerics.
using MathNet.Numerics.Statistics;
using Stats = MathNet.Numerics.Statistics.Statistics;

namespace Accord.Statistics
{
    public static class Measures
    {
        public static double Mean(this double[] values) { return Stats.Mean(values); }

        /// <summary>Sample (n - 1) standard deviation by default.</summary>
        public static double StandardDeviation(this double[] values, bool unbiased = true)
        {
            return unbiased ? Stats.StandardDeviation(values) : Stats.PopulationStandardDeviation(values);
        }

        public static double StandardDeviation(this float[] values, bool unbiased = true)
        {
            return StandardDeviation(System.Array.ConvertAll(values, x => (double)x), unbiased);
        }

        /// <summary>Middle value, or the mean of the two middle values; the input is left as it is.</summary>
        public static double Median(this double[] values, bool alreadySorted = false, bool inPlace = false)
        {
            return alreadySorted ? SortedArrayStatistics.Median(values) : Stats.Median(values);
        }
    }
}
