/*
 * Derives percentiles and plot points from a histogram's bin counts, and adds a subclass whose bin
 * edges grow by a fixed ratio. ComputeMetrics fills the percentile properties from cumulative
 * counts, and GetChartPoints combines XAxis with the values from MeanCountHeights.
 * HistogramGeometric.Initialize sets XAxis and LogConstant, which AddDatum then uses to find a
 * value's bin by logarithm.
 */
using Accord.Math;
using Accord.Statistics;
using LiveCharts;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Brimerel.QUASANIX.PRMBuilder.AssayRefinement
{
    /// <summary>
    /// What this part adds to Histogram (Histogram.cs): percentiles and chart points read from the
    /// bins. Counts stays null until Initialize runs, which ComputeMetrics checks for.
    /// </summary>
    public abstract partial class Histogram
    {
        /// <summary>
        /// Both values stay NaN until ComputeMetrics runs.
        /// </summary>
        public double Percentile95 { get; protected set; } = double.NaN;
        public double Percentlie99 { get; protected set; } = double.NaN;

        public virtual void ComputeMetrics()
        {
            if (Counts == null)
            {
                throw new System.Exception("Histogram must be initialized before computing metrics");
            }

            Percentile95 = ComputePercentile(Counts, XAxis, 0.95);
            Percentlie99 = ComputePercentile(Counts, XAxis, 0.99);
        }

        /// <summary>
        /// For each step it adds a point at the edge carrying the previous gap's height. Except on
        /// the last step, it then adds a point half way to the next edge carrying this gap's
        /// height. XAxis [1, 2, 4] with heights [a, b] gives (1, 0), (1.5, a), (2, a), (3, b), (4,
        /// b).
        /// </summary>
        public List<ChartPoint> GetChartPoints()
        {
            var chart_data = new List<ChartPoint>();
            var counts = ArrayExtensions.ConvertToDoubleArray(Counts);
            var heights = MeanCountHeights(counts, XAxis);
            for (int i = 0; i < NumSteps; i++)
            {
                double limit = 0d;
                double height = 0d;
                if (i != NumSteps - 1)
                {
                    limit = (XAxis[i + 1] - XAxis[i]) / 2d;
                }

                if (i != 0)
                {
                    height = heights[i - 1];
                }

                chart_data.Add(new ChartPoint(XAxis[i], height, limit));

                if (limit != 0)
                {
                    chart_data.Add(new ChartPoint(XAxis[i] + limit, heights[i], limit));
                }
            }
            return chart_data;
        }

        #region Statistical Computations

        /// <summary>
        /// Returns the first X whose cumulative share of the total reaches percentile. Counts [1,
        /// 1, 2] give shares 0.25, 0.5 and 1.0, so 0.95 returns X[2]. A zero total makes every
        /// share NaN, no comparison succeeds, and the last X is returned.
        /// </summary>
        protected double ComputePercentile(double[] counts, double[] X, double percentile)
        {
            if (counts.Length != X.Length)
            {
                throw new System.ArgumentException("Counts and X values have different lengths");
            }

            double total_sum = counts.Sum();

            double sum = 0d;
            double fraction = 0d;

            for (int i = 0; i < counts.Length; i++)
            {
                sum += counts[i];
                fraction = sum / total_sum;
                if (fraction >= percentile)
                {
                    return X[i];
                }
            }
            return X[X.Length - 1];
        }

        /// <summary>
        /// Produces one value per neighbouring pair of bins, so the result is one shorter than
        /// counts. Each value is counts[i] plus the count change divided by the X gap: counts 2 and
        /// 6 at X 1 and 3 give 2 + 4 / 2 = 4.
        /// </summary>
        private double[] MeanCountHeights(double[] counts, double[] X)
        {
            double[] heights = new double[counts.Length - 1];

            for (int i = 0; i < counts.Length - 1; i++)
            {
                heights[i] = counts[i] + (counts[i + 1] - counts[i]) / (X[i + 1] - X[i]);
            }
            return heights;
        }
        #endregion
    }

    /// <summary>
    /// Note min_value > 0
    /// </summary>
    public class HistogramGeometric : Histogram
    {
        private double LogConstant = 0d;   // ratio = e^LogConstant

        public HistogramGeometric(bool clamps) : base(clamps) { }

        public HistogramGeometric(int numSteps, double minValue, double maxValue, bool clamps = false) : base(clamps)
        {
            Initialize(numSteps, minValue, maxValue);
        }

        /// <summary>
        /// Generate an X axis of geometrically increasing values between minValue and maxValue
        /// E.g. (5, 1, 16) -> [1, 2, 4, 8, 16]
        /// </summary>
        public override void Initialize(int numSteps, double minValue, double maxValue)
        {
            if (numSteps <= 1)
            {
                throw new ArgumentException("number of steps should be > 1");
            }
            if (minValue <= 0.0)
            {
                throw new ArgumentException("Min value should be > 0");
            }

            // The edge ratio is the (numSteps - 1)th root of maxValue / minValue; for (5, 1, 16)
            // it is 16^(1/4) = 2.
            double ratio = Math.Exp(Math.Log(maxValue / minValue) / (numSteps - 1));
            XAxis = new double[numSteps];
            LogConstant = Math.Log(ratio);
            for (int i = 0; i < numSteps; i++)
            {
                XAxis[i] = minValue * Math.Pow(ratio, i);
            }

            base.Initialize(numSteps, minValue, maxValue);  
        }

        public override void AddDatum(double value)
        {
            if (Counts == null)
            {
                throw new System.Exception("Histogram hasn't been initialized yet");
            }

            // After clamping, the bin is floor(log(value / MinValue) / LogConstant). With MinValue
            // 1 and ratio 2, a value of 5 gives floor(2.32) = 2, the bin starting at 4, and 16
            // gives 4, the last one.
            value = Math.Min(MaxValue, Math.Max(MinValue, value));
            int index = (int)Math.Floor((Math.Log(value / MinValue) / LogConstant));
            // Without Clamps, an out-of-range index is left uncounted by the check below rather
            // than forced into an end bin.
            index = Clamps ? Math.Max(0, Math.Min(NumSteps - 1, index)) : index;
            if (index >= 0 && index < NumSteps)
            {
                Counts[index] += 1;
            }
        }
    }
}
