/*
 * Derives a peak-width acceptance threshold from simulated alignment metrics and checks live
 * metrics against stored thresholds. ComputeThresholds sorts the widths and uses golden-section
 * search to find the split that best divides them into a narrow front group and a wide back group.
 * It sets the threshold to four times the front group's median. Validator then accepts a metric
 * whose width is under that threshold and whose apex height reaches the apex threshold. When a
 * user minimum time is set, the retention time must also exceed it.
 */
using Accord.Math;
using Accord.Statistics;
using RTSerialization;
using System;
using System.Collections.Generic;
using System.Linq;
using Brimerel.QUASANIX.Common.SignalProcessing;

namespace RetentionTimeAlignment
{
    public static class EstimationValidation
    {
        private const double WIDTH_MULTIPLIER_SEC = 4.0;

        public class ValidationResult
        {

            public bool IsGood { get; set; }



        }
        public class Validator
        {
            public ValidationParams ValidationParams { get; set; }
            public RealTimeParams RealTimeParams { get; }
            private bool _is_armed = false;

            public ValidationResult IsValid(AlignmentMetrics metric)
            {
                // Both threshold tests must pass: width strictly below its threshold, and apex
                // height at or above its own.
                _validation_result.IsGood = (metric.WidthSec < ValidationParams.WidthThresholdSec &&
                                         metric.ApexHeight >= ValidationParams.ApexHeightThreshold);
                    // Perform the minimum time check
                    if (RealTimeParams.UserMinimumTimeSec > 0.0f)
                    {
                        // Check that time is greater than equal to minimum time 
                        if (metric.RTSec <= RealTimeParams.UserMinimumTimeSec)
                     {
                            // With a positive user minimum, a retention time equal to or below it
                            // fails even when the thresholds pass.
                            _validation_result.IsGood = false;
                            return _validation_result;
                        }
                    }
                return _validation_result; 
            }
            /// <summary>
            /// One result instance is reused and returned by every IsValid call, so each call
            /// overwrites the object handed out earlier.
            /// </summary>
            private ValidationResult _validation_result = new ValidationResult();

            public Validator(ValidationParams validation_params, RealTimeParams real_time_params)
            {
                ValidationParams = validation_params;
                RealTimeParams = real_time_params;
            }

            /// <summary>
            /// Uses default-constructed thresholds and real-time settings.
            /// </summary>
            public Validator()
            {
                ValidationParams = new ValidationParams();
                RealTimeParams = new RealTimeParams();
            }

        }

        private static double GetSortedWidthThreshold(float[] widths)
        {

            var improved_width = Accord.Math.Vector.Sorted(widths);
            double[] matrix = Accord.Math.Matrix.ToDouble(improved_width);
            var width_eval = new WidthEval(matrix);
            // The search range ends at length minus 2, matching the clamp in GetMeans, and the
            // returned index is where the sorted widths are split.
            var min_idx = GoldenSectionSearch.Search(0, matrix.Length - 2, width_eval.Eval, 0.01);
            var means = width_eval.GetMeans(min_idx);
            // Example: a front median of 2.5 s gives a threshold of 10 s.
            var front_mean = means.Item1;
            // Multiplier for good values
            var return_val = front_mean * WIDTH_MULTIPLIER_SEC;
            return return_val;
        }

        private class WidthEval
        {
            public WidthEval(double[] widths)
            {
                _widths = widths;
                MaxIndex = _widths.Length - 2;
            }
            private int MaxIndex { get; }
            private double ErrorFunc(double[] array, double mean)
            {
                var error_mat = Elementwise.Subtract(array, mean);
                return Norm.SquareEuclidean(error_mat);
            }
            public Tuple<double,double> GetMeans(int index)
            {
                // Out-of-range indices from the search are clamped to the range 0 through
                // MaxIndex.
                index = Math.Max(0, Math.Min(MaxIndex, index));
                _front_values = _widths.Get<double>(0, index);
                _back_values = _widths.Get<double>(index, _widths.Length);
                // Both returned values are medians, one of the front part and one of the back
                // part.
                return new Tuple<double,double>(Accord.Statistics.Measures.Median(_front_values), Accord.Statistics.Measures.Median(_back_values));
            }
            /// <summary>
            /// The cost is the summed squared distance of each part from its median. It relies on
            /// GetMeans having just refreshed the stored parts.
            /// </summary>
            public double Eval(int index)
            {
                var means = GetMeans(index);
                var front_val = ErrorFunc(_front_values, means.Item1);
                var back_val = ErrorFunc(_back_values, means.Item2);
                return front_val + back_val;
            }
            private double[] _widths;
            private double[] _front_values;
            private double[] _back_values;
        }

        public static readonly Dictionary<FBThresholdStatus, string> ThresholdStatusStrings = new Dictionary<FBThresholdStatus, string>()
        {
            { FBThresholdStatus.Ok,"Ok" },
            { FBThresholdStatus.LargeWidthInMiddle, "Width is Larger in Middle Than Start" },
            { FBThresholdStatus.NoisyWidthInMiddle, "Width is Noisy in Middle"},
        };

        // Computes the width threshold from the metrics
        public static ValidationParams ComputeThresholds(List<AlignmentMetrics> metrics)
        {
            // Empty input throws rather than producing a threshold.
            if (metrics.Count == 0)
                throw new ArgumentException("The metrics list has no items");
            var width = metrics.Select(x => x.WidthSec).ToArray();
            var status = FBThresholdStatus.Ok;
            var coarse_width = GetSortedWidthThreshold(width);
            // The predicted time and the other stored value stay zero and the status is always Ok;
            // only the width threshold is computed.
            float predicted_time = 0, sigma_di_sq = 0;
            Console.WriteLine(String.Format("Threshold Results\n\tWidth Threshold {0:F4} sec", coarse_width));
            return new ValidationParams(predicted_time, sigma_di_sq, (float)coarse_width, status);
        }

    }
}
