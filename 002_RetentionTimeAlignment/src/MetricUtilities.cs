/*
 * Turns per-retention-time alignment results (AlignmentMetrics) into a float matrix, and rebuilds
 * them from a FlatBuffers FBSimulationResult file. GetSimpleMetrics derives one AlignmentMetrics
 * from a cross-correlation curve: the apex index gives the shift, and threshold crossings around
 * the apex give the width and the left and right bounds. Index positions become shifts in seconds
 * through ConvertIndexToShift, using a nominal center index and a sample spacing. The matrix and
 * the loaded list share one column layout, with one row per metrics entry.
 */
using Accord.Math;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using static Brimerel.QUASANIX.Common.SignalProcessing.Utilities;

namespace RetentionTimeAlignment
{
    public static class MetricUtilities
    {
        #region Private Members

        /// <summary>
        /// Fraction of the apex height at which GetSimpleMetrics measures WidthSec. With an apex of
        /// 10, the crossing level is 1.
        /// </summary>
        private const float FWHM_FRAC = 0.1f;

        #endregion

        #region Public Methods

        public static void Save(string file_name, List<AlignmentMetrics> metrics)
        {
            // There is one column per MetricsColumn name, and each enum value, cast to int, is
            // used as a column index. The enum values must therefore run from 0 to the name count
            // minus one, or the indexing throws. An empty list gives a matrix with zero rows.
            float[,] matrix = Matrix.Create<float>(metrics.Count, Enum.GetNames(typeof(MetricsColumn)).Length);
            
            for (int i = 0; i < metrics.Count; i++)
            {
                matrix[i, (int)MetricsColumn.RTSec] = metrics[i].RTSec;
                matrix[i, (int)MetricsColumn.NominalCenterSec] = metrics[i].NominalCenterSec;
                matrix[i, (int)MetricsColumn.RawEstimateSec] = metrics[i].RawEstimateSec;
                matrix[i, (int)MetricsColumn.ShiftEstimateSec] = metrics[i].ShiftEstimateSec;
                matrix[i, (int)MetricsColumn.WidthSec] = metrics[i].WidthSec;
                matrix[i, (int)MetricsColumn.ShiftEstimateLeftSec] = metrics[i].ShiftEstimateLeftSec;
                matrix[i, (int)MetricsColumn.ShiftEstimateRightSec] = metrics[i].ShiftEstimateRightSec;
                // The boolean is stored as 1 or 0. Load turns any positive value back into true.
                matrix[i, (int)MetricsColumn.IsWellFormed] = metrics[i].IsWellFormed ? 1.0f : 0.0f;
                matrix[i, (int)MetricsColumn.ElapsedTimeMSec] = metrics[i].ElapsedTimeMSec;
                matrix[i, (int)MetricsColumn.ApexHeight] = metrics[i].ApexHeight;
            }

            // Writing is left to SaveMatrixToFile from the statically imported signal-processing
            // utilities, so the file format is set there.
            SaveMatrixToFile(file_name, matrix);
        }

        public static float[,] ConvertToMatrix(List<AlignmentMetrics> metrics)
        {
            // Same row and column layout as Save, but the matrix is returned instead of written to
            // a file.
            float[,] matrix = Matrix.Create<float>(metrics.Count, Enum.GetNames(typeof(MetricsColumn)).Length);

            for (int i = 0; i < metrics.Count; i++)
            {
                matrix[i, (int)MetricsColumn.RTSec] = metrics[i].RTSec;
                matrix[i, (int)MetricsColumn.NominalCenterSec] = metrics[i].NominalCenterSec;
                matrix[i, (int)MetricsColumn.RawEstimateSec] = metrics[i].RawEstimateSec;
                matrix[i, (int)MetricsColumn.ShiftEstimateSec] = metrics[i].ShiftEstimateSec;
                matrix[i, (int)MetricsColumn.WidthSec] = metrics[i].WidthSec;
                matrix[i, (int)MetricsColumn.ShiftEstimateLeftSec] = metrics[i].ShiftEstimateLeftSec;
                matrix[i, (int)MetricsColumn.ShiftEstimateRightSec] = metrics[i].ShiftEstimateRightSec;
                matrix[i, (int)MetricsColumn.IsWellFormed] = metrics[i].IsWellFormed ? 1.0f : 0.0f;
                matrix[i, (int)MetricsColumn.ElapsedTimeMSec] = metrics[i].ElapsedTimeMSec;
                matrix[i, (int)MetricsColumn.ApexHeight] = metrics[i].ApexHeight;
            }

            return matrix;
        }

        public static void LoadTimeShiftFromSimulationResults(string file_name, out float[] time_sec, out float[] shift_sec)
        {
            // The whole file is read into memory and wrapped in a FlatBuffers ByteBuffer, and its
            // root table is read as an FBSimulationResult.
            byte[] byte_array = File.ReadAllBytes(file_name);

            Google.FlatBuffers.ByteBuffer fb = new Google.FlatBuffers.ByteBuffer(byte_array);

            RTSerialization.FBSimulationResult sim_result = RTSerialization.FBSimulationResult.GetRootAsFBSimulationResult(fb);

            // Only the retention-time and final shift-estimate vectors are pulled out. The other
            // stored vectors are ignored here.
            time_sec = sim_result.GetRtSecArray();
            shift_sec = sim_result.GetShiftEstimateSecArray();
        }

        public static List<AlignmentMetrics> Load(string file_name)
        {
            // Read the byte array
            byte[] byte_array = File.ReadAllBytes(file_name);

            Google.FlatBuffers.ByteBuffer fb = new Google.FlatBuffers.ByteBuffer(byte_array);

            RTSerialization.FBSimulationResult sim_result = RTSerialization.FBSimulationResult.GetRootAsFBSimulationResult(fb);

            // Parsing the table is handed to the overload that takes an FBSimulationResult, so
            // both load paths build their rows the same way.
            List<AlignmentMetrics> metrics = Load(sim_result);

            return metrics;
        }

        public static List<AlignmentMetrics> Load(RTSerialization.FBSimulationResult sim_result)
        {
            float[] rt_time_sec = sim_result.GetRtSecArray();
            float[] nominal_center_time_sec = sim_result.GetNominalCenterSecArray();
            float[] raw_estimate_shift_sec = sim_result.GetRawEstimateSecArray();
            float[] shift_estimate_sec = sim_result.GetShiftEstimateSecArray();
            float[] width_sec = sim_result.GetWidthSecArray();
            float[] shift_estimate_left_sec = sim_result.GetShiftEstimateLeftSecArray();
            float[] shift_estimate_right_sec = sim_result.GetShiftEstimateRightSecArray();
            int[] is_well_formed = sim_result.GetIsWellFormedArray();
            float[] elapsed_time_msec = sim_result.GetElapsedTimeMsecArray();
            float[] apex_height = sim_result.GetApexHeightArray();

            List<AlignmentMetrics> metrics = new List<AlignmentMetrics>();
            // The row count comes from the retention-time vector alone. Every other vector is read
            // at the same index, so each must be at least as long, or an IndexOutOfRangeException
            // is thrown.
            for (int i = 0; i < rt_time_sec.Length; ++i)
            {
                AlignmentMetrics metric = new AlignmentMetrics();

                metric.RTSec = rt_time_sec[i];
                metric.NominalCenterSec = nominal_center_time_sec[i];
                metric.RawEstimateSec = raw_estimate_shift_sec[i];
                metric.ShiftEstimateSec = shift_estimate_sec[i];
                metric.WidthSec = width_sec[i];
                metric.ShiftEstimateLeftSec = shift_estimate_left_sec[i];
                metric.ShiftEstimateRightSec = shift_estimate_right_sec[i];
                metric.IsWellFormed = is_well_formed[i] > 0;
                metric.ElapsedTimeMSec = elapsed_time_msec[i];
                metric.ApexHeight = apex_height[i];

                metrics.Add(metric);
            }

            return metrics;
        }

        #endregion

        #region Private Methods

        private static float ConvertIndexToShift(float index, float center, float delta_time_sec)
        {
            // Turns a sample index into a signed time offset from the nominal center. For index
            // 12, center 10 and spacing 0.5 s, the result is (12 − 10) × 0.5 = 1.0 s.
            return (index - center) * delta_time_sec;
        }

        private static Tuple<float, float> ComputeWidthFromOutside(float[] cross_correlation, int max_idx, float apex_width_threshold,
                                                                    float nominal_center_index, float delta_time_sec)
        {
            // Works inward from both ends of the curve toward the apex. For [0,2,6,10,7,3,1] with
            // apex index 3 and fraction 0.5, the threshold is 5. The left scan stops at index 2
            // (value 6) and the right scan at index 4 (value 7).
            float threshold_val = cross_correlation[max_idx] * apex_width_threshold;
            
            int left_idx = max_idx;
            int right_idx = cross_correlation.Rows() - 1;
            // If nothing before the apex reaches the threshold, left_idx stays at max_idx. When
            // max_idx is 0, the loop never runs.
            for (int j = 0; j < max_idx; ++j)
            {
                if ((j >= right_idx) || (cross_correlation[j] >= threshold_val))
                {
                    left_idx = j;
                    break;
                }
            }

            for (int j = right_idx; j >= 0; --j)
            {
                // The scan never goes past the apex, so right_idx is at least max_idx.
                if ((j <= max_idx) || (cross_correlation[j] >= threshold_val))
                {
                    right_idx = j;
                    break;
                }
            }

            float left_val = ConvertIndexToShift(left_idx, nominal_center_index, delta_time_sec);
            float right_val = ConvertIndexToShift(right_idx, nominal_center_index, delta_time_sec);

            return new Tuple<float, float>(left_val, right_val);
        }

        private static Tuple<float, float> ComputeWidthFromApex(float[] cross_correlation, int max_idx, float apex_width_threshold,
                                                                float nominal_center_index, float delta_time_sec)
        {
            // Works outward from the apex to the first sample at or below the threshold. For
            // [0,2,6,10,7,3,1] with apex index 3 and fraction 0.5, the threshold is 5. The left
            // crossing is index 1 (value 2) and the right crossing is index 5 (value 3).
            float threshold_val = cross_correlation[max_idx] * apex_width_threshold;

            int left_idx = 0;
            // Index 0 is never tested. If no crossing is found, left_idx falls back to 0, the
            // first sample.
            for (int j = max_idx; j > 0; --j)
            {
                if (cross_correlation[j] <= threshold_val)
                {
                    left_idx = j;
                    break;
                }
            }

            int right_idx = cross_correlation.Rows() - 1;
            // The last index is never tested. If no crossing is found, right_idx stays at the last
            // index, so the width is clipped to the curve's ends.
            for (int j = max_idx; j < right_idx;  ++j)
            {
                if (cross_correlation[j] <= threshold_val)
                {
                    right_idx = j;
                    break;
                }
            }

            // The crossing indices become shifts from the nominal center. In the example above,
            // with center 3 and spacing 0.5 s, the result is (−1.0 s, +1.0 s).
            float left_val = ConvertIndexToShift(left_idx, nominal_center_index, delta_time_sec);
            float right_val = ConvertIndexToShift(right_idx, nominal_center_index, delta_time_sec);

            return new Tuple<float, float>(left_val, right_val);
        }

        #endregion

        #region Public Methods

        public static AlignmentMetrics GetSimpleMetrics(float rt_sec, float[] cross_correlation, float nominal_center_index, 
                                                        float delta_time_sec, float apex_width_threshold)
        {
            AlignmentMetrics metrics = new AlignmentMetrics();

            // The index of the highest correlation value is taken as the best alignment.
            // Everything below is measured relative to it.
            int max_idx = cross_correlation.ArgMax();

            // Crossing points at FWHM_FRAC of the apex height. Only their difference is kept, as
            // WidthSec.
            Tuple<float, float> full_width_half_max = ComputeWidthFromApex(cross_correlation, max_idx, FWHM_FRAC,
                                                                    nominal_center_index, delta_time_sec); 

            // Crossing points at the caller's fraction of the apex height. These become the left
            // and right shift bounds.
            Tuple<float, float> width_ten_percent_extremes = ComputeWidthFromApex(cross_correlation, max_idx, apex_width_threshold,
                                                                    nominal_center_index, delta_time_sec);

            metrics.RTSec = rt_sec;            
            // The nominal center is stored as an absolute time from index 0, not as a shift. For
            // index 10 and spacing 0.5 s, it is 5.0 s.
            metrics.NominalCenterSec = nominal_center_index * delta_time_sec;
            metrics.RawEstimateSec = ConvertIndexToShift(max_idx, nominal_center_index, delta_time_sec);
            // No refinement is done here, so the final shift equals the raw apex shift.
            metrics.ShiftEstimateSec = metrics.RawEstimateSec;

            metrics.ShiftEstimateLeftSec = width_ten_percent_extremes.Item1;
            metrics.ShiftEstimateRightSec = width_ten_percent_extremes.Item2;
            // Width in seconds between the two 0.1-level crossings. For crossings at −1.0 s and
            // +1.0 s, it is 2.0 s.
            metrics.WidthSec = full_width_half_max.Item2 - full_width_half_max.Item1;
            metrics.ApexHeight = cross_correlation[max_idx];

            return metrics;
        }
        #endregion
    }
}
