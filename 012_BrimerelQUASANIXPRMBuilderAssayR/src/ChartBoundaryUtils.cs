using System;
using System.Collections.Generic;
using System.Linq;
using Accord.Math;

namespace Brimerel.QUASANIX.PRMBuilder.AssayRefinement
{
    /// <summary>
    /// Estimates chart bounds for peak widths from a histogram of transition full widths.
    /// </summary>
    public static class ChartBoundaryUtils
    {
        // These parameters are used by peak width estimation
        // Calculate a percentage of the maximum count
        // and expand by a ratio
        // for mid-point boundaries
        private const double DEFAULT_BOUNDS_MULTIPLIER = 1.0;
        /// <summary>
        /// Bins whose count exceeds 2.5% of the peak bin count are treated as part of the peak.
        /// </summary>
        private const double THRESHOLD_MAX_MULTIPLIER = 0.025;
        private const double WIDTH_MULTIPLIER_HIGH = 2.0;
        private const double WIDTH_MULTIPLIER_LOW = 2.5;

        /// <summary>
        /// Min and Max are the chart range; Center is the count-weighted mean width.
        /// </summary>
        public class Bounds
        {
            public double Min { get; }

            public double Max { get; }

            public double Center { get; }

            public Bounds(double min, double center, double max)
            {
                Min = min;
                Center = center;
                Max = max;
            }
        }

        /// <summary>
        ///     Calculates chart boundaries for a list of precursors using the mean of the Histogram counts value
        /// </summary>
        /// <param name="precursors"></param>
        /// <param name="std_multiplier"></param>
        /// <returns></returns>
        public static Bounds GetPeakWidthBounds(List<Precursor> precursors, double std_multiplier = DEFAULT_BOUNDS_MULTIPLIER)
        {
            // Estimate a good range for the chart
            // we have precursors
            //   they have a max width (which measures the whole width of the peak from p1 to p2)
            List<double> times = new List<double>();
            foreach (Precursor p in precursors)
            {
                foreach (TransitionMetric tm in p.TransitionMetrics)
                {
                    times.Add(tm.FullWidthSec);
                }
            }

            // Percentage of the full range to go,
            // compared to the max count of the Histogram
            // Bins are 2 seconds wide
            double width = times.Max();
            // Bins are about 2 s wide over 0 to the maximum width, e.g. a 30 s maximum gives 15
            // bins. times.Max throws when there are no transitions. A maximum of 0 gives zero
            // bins.
            HistogramLinear mhist = new HistogramLinear((int)Math.Ceiling(times.Max() / 2.0), 0, width);
            mhist.AddData(times);

            // set center as the maximum
            int maxIndex = mhist.Counts.ArgMax();
            double hist_mean = mhist.XAxis[maxIndex];

            double thresholdMinMax = mhist.Counts[maxIndex] * THRESHOLD_MAX_MULTIPLIER;

            int lidx = maxIndex;
            // Walks outward from the tallest bin until counts reach the threshold or the histogram
            // edge. The edge bin is included even if it is below the threshold.
            while (lidx > 0 && mhist.Counts[lidx] > thresholdMinMax)
            {
                lidx--;
            }

            int ridx = maxIndex;
            while (ridx < mhist.Counts.Length - 1 && mhist.Counts[ridx] > thresholdMinMax)
            {
                ridx++;
            }

            // final calculation statistics
            double lBound = mhist.XAxis[lidx];
            double maxBound = mhist.XAxis[ridx];
            int estWidth = Math.Max(1, ridx - lidx + 1);
            double[] x_axis = Vector.Create(estWidth, 0.0);
            double[] histC = Vector.Create(estWidth, 0.0);
            double histC_sum = 0;
            for (int i = lidx; i <= ridx; i++)
            {
                x_axis[i - lidx] = mhist.XAxis[i];
                histC[i - lidx] = mhist.Counts[i];
                histC_sum += histC[i - lidx];
            }

            // The center is recomputed as the count-weighted mean of bin positions inside the
            // bounds.
            if (histC_sum > 0)
            {
                histC = histC.Divide(histC_sum);
                hist_mean = histC.Dot(x_axis);
            }

            double[] widths = times.ToArray();

            // The range is clamped to the walked bounds and to a band around the mean. For
            // example, a mean of 20 s limits it to 8 to 40 s, never below 0 and never above the
            // largest width.
            double width_ldx_est = Math.Max(0, Math.Max(lBound, hist_mean / WIDTH_MULTIPLIER_LOW));
            double width_rdx_est = Math.Min(widths.Max(), Math.Min(maxBound, hist_mean * WIDTH_MULTIPLIER_HIGH));

            return new Bounds(width_ldx_est, hist_mean, width_rdx_est);
        }
    }
}
