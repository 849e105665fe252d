/*
 * Chooses which scans of a control data set to keep by measuring how much each one contributes to
 * alignment. Optimize splits each scan's time columns into two interleaved halves, A and B, and
 * caches them as partition files. It then runs an alignment simulation between the halves in both
 * directions, first with all scans and then with each scan removed in turn. The relative change in
 * total absolute shift estimate becomes that scan's importance and is written to an importance
 * file. Scans with positive importance are ranked and kept until their cumulative share reaches
 * the threshold, and the kept scans are saved as the selected control file.
 */
using Accord.Math;
using System;
using System.Collections.Generic;
using System.Linq;
using Brimerel.QUASANIX.Common.SignalProcessing;

namespace RetentionTimeAlignment
{
    public static class OptimizeControlData
    {
        private const int PARTITION_DIVISOR = 1;

        /// <summary>
        /// For each scan, even-indexed time columns go to A and odd-indexed ones to B. Each half is
        /// then spread back to twice its width, with its own columns in their original slots and
        /// the other slots filled by interpolation. E.g. 7 columns give 3 columns per half, column
        /// 6 is dropped, and the outputs have 6 columns: A holds real columns 0, 2 and 4 and
        /// interpolated 1, 3 and 5.
        /// </summary>
        public static void PartitionData(ControlDataAndParams input,
            out ControlDataAndParams output_a, out ControlDataAndParams output_b)
        {
            List<ControlData> output_data_a = new List<ControlData>();
            List<ControlData> output_data_b = new List<ControlData>();

            foreach (var datum in input.Data)
            {
                int num_input_cols = datum.NumTimeCols;
                // Integer division drops a trailing odd column.
                int num_output_cols = num_input_cols / 2;
                int num_mz = datum.NumMZRows;
                
                var partition_a_data = Matrix.Create(num_mz, num_output_cols, 0.0f);
                var partition_b_data = Matrix.Create(num_mz, num_output_cols, 0.0f);
                var partition_a_tx = Vector.Create(num_output_cols, 0.0f);
                var partition_b_tx = Vector.Create(num_output_cols, 0.0f);

                // make the partitions
                int index = 0;
                for (int k = 0; k < num_output_cols; k++)
                {
                    var first = index;
                    var second = first + 1;
                    partition_a_data.SetColumn(k, datum.Intensities.GetColumn(first));
                    partition_a_tx[k] = datum.TimeAxisSec[first];
                    partition_b_data.SetColumn(k, datum.Intensities.GetColumn(second));
                    partition_b_tx[k] = datum.TimeAxisSec[second];
                    index += 2;
                }

                // interpolate the output IntensitiesAndTime
                var interp_intensities_a = Matrix.Create(num_mz, num_output_cols * 2, 0.0f);
                var interp_intensities_b = Matrix.Create(num_mz, num_output_cols * 2, 0.0f);
                for (int k = 0; k < num_output_cols; k++)
                {
                    var first = k * 2;
                    var second = first + 1;

                    interp_intensities_a.SetColumn(first, partition_a_data.GetColumn(k));
                    interp_intensities_b.SetColumn(second, partition_b_data.GetColumn(k));

                    // Each partition's missing columns are filled by interpolating it at the other
                    // partition's times, so both outputs keep the full partitioned width.
                    var interp = new Interpolate1D(partition_a_tx, partition_b_tx[k]);
                    var interp_other = new Interpolate1D(partition_b_tx, partition_a_tx[k]);

                    for (int p = 0; p < num_mz; p++)
                    {
                        // Row p of A is evaluated at B's k-th time to fill A's odd slot, and row p
                        // of B is evaluated at A's k-th time to fill B's even slot.
                        interp_intensities_a[p, second] = interp.ProcessPoint(partition_a_data.GetRow(p));
                        interp_intensities_b[p, first] = interp_other.ProcessPoint(partition_b_data.GetRow(p));
                    }
                }

                // Both outputs reuse the input's time axis up to the partitioned width, which
                // matches the interleaved layout built above.
                var output_tx = datum.TimeAxisSec.Take(num_output_cols * 2).ToArray();
                // Both outputs keep the input's m/z axis and scan definition, and the scan count
                // is unchanged, so scan positions match the input for later removal by index.
                output_data_a.Add(new ControlData(datum.MZAxis, output_tx, interp_intensities_a, datum.ScanDef));
                output_data_b.Add(new ControlData(datum.MZAxis, output_tx, interp_intensities_b, datum.ScanDef));
            }

            output_a = new ControlDataAndParams(input.Params, output_data_a);
            output_b = new ControlDataAndParams(input.Params, output_data_b);
        }

        /// <summary>
        /// Returns the input unchanged when the list is empty or starts with -1, the default from
        /// ComputeImportance. Otherwise it builds a new set with the same Params that holds every
        /// scan whose position is not listed; listed indices beyond the data have no effect.
        /// </summary>
        public static ControlDataAndParams RemoveScanFromData(ControlDataAndParams control_data, List<int> indices_to_remove)
        {
            // we expect the index to be -1 and just return in that case
            if (indices_to_remove.Count == 0 || indices_to_remove[0] == -1)
            {
                return control_data;
            }
            
            var new_data = new List<ControlData>();
            for (int i = 0; i < control_data.Data.Count; i++)
            {
                if (!indices_to_remove.Contains(i))
                {
                    new_data.Add(control_data.Data[i]);
                }
            }

            return new ControlDataAndParams(control_data.Params, new_data);
        }

        public static ControlDataAndParams RemoveScanFromData(ControlDataAndParams control_data, int index_to_remove)
        {
            return RemoveScanFromData(control_data, new List<int>{index_to_remove});
        }

        /// <summary>
        /// The result file name carries "_all" or "_removeN", and the simulation runs only when
        /// that file is absent, so repeated runs reuse cached metrics. The importance is the sum of
        /// absolute ShiftEstimateSec over all loaded metrics.
        /// </summary>
        public static float ComputeImportance(string control_file, string experiment_file,
            ControlDataAndParams control_data, ControlDataAndParams experiment_data, int index_to_remove = -1)
        {
            var result_name_sub_string = index_to_remove < 0
                ? "_all"
                : String.Format("_remove{0}", index_to_remove);

            OutputNames paths = new OutputNames(control_file, experiment_file, result_name_sub_string);
            
            RealTimeParams simulation_params =
                new RealTimeParams(17, 0, 0, -1.0f, -1.0f, 0.75f, -1.0f, "");
                
            if (!System.IO.File.Exists(paths.SimulationResultFile))
            {
                var pruned_control_data = RemoveScanFromData(control_data, index_to_remove);
                var pruned_experiment_data = RemoveScanFromData(experiment_data, index_to_remove);
                Simulation.DetermineThresholdsAndRunSimulation(paths, pruned_control_data, pruned_experiment_data,
                    simulation_params);
            }

            var metrics = MetricUtilities.Load(paths.SimulationResultFile);

            float result = 0.0f;
            foreach (var metric in metrics)
            {
                result += Math.Abs(metric.ShiftEstimateSec);
            }

            return result;
        }

        /// <summary>
        /// Adds the score with each file acting first as control and then as experiment, so the
        /// measure does not depend on which half leads.
        /// </summary>
        public static float ComputeImportanceBothWays(
            string file1, string file2,
            ControlDataAndParams data1, ControlDataAndParams data2, int index_to_remove = -1)
        {
            var result_1_2 = ComputeImportance(file1, file2, data1, data2, index_to_remove);
            var result_2_1 = ComputeImportance(file2, file1, data2, data1, index_to_remove);
            return result_1_2 + result_2_1;
        }

        /// <summary>
        /// Writes a tab-separated header and then one line per importance, pairing importances[i]
        /// with the precursor m/z of control_data.Data[i]. Values use four-decimal scientific
        /// format, e.g. 1.2345E+002.
        /// </summary>
        public static void SaveImportancesToFile(string file_name, ControlDataAndParams control_data, List<float> importances)
        {
            using (System.IO.FileStream fs = new System.IO.FileStream(file_name, System.IO.FileMode.Create))
            {
                using (System.IO.StreamWriter writer = new System.IO.StreamWriter(fs))
                {
                    writer.WriteLine("Precursor\tImportance");
                    for (int i = 0; i < importances.Count; i++)
                    {
                        writer.WriteLine(string.Format("{0}\t{1:E4}", control_data.Data[i].ScanDef.PrecursorMz, importances[i]));
                    }
                }
            }

        }
        
        public static ControlDataAndParams Optimize(string control_data_file, float importance_threshold)
        {
            if (!System.IO.File.Exists(control_data_file))
            {
                throw new ApplicationException(String.Format("File {0} does not exist", control_data_file));
            }

            // The threshold must lie in (0, 1]; it is the cumulative share of importance at which
            // keeping stops.
            if (importance_threshold <= 0 || importance_threshold > 1.0f)
            {
                throw new ApplicationException(String.Format("Threshold {0} is outside the (0.0, 1.0] bounds", importance_threshold));
            }

            Console.WriteLine("Partition data into A and B Sets");

            var control_data = new ControlDataAndParams(control_data_file);
            var control_data_a = new ControlDataAndParams();
            var control_data_b = new ControlDataAndParams();
            
            var partition_tuple = FileNameConversions.ConvertFileToPartitionFiles(control_data_file);
            
            // The halves are recomputed only when either partition file is missing; otherwise the
            // existing pair is loaded and reused.
            if (!System.IO.File.Exists(partition_tuple.Item1) || !System.IO.File.Exists(partition_tuple.Item2))
            {
                PartitionData(control_data, out control_data_a, out control_data_b);
                control_data_a.SerializeToBinary(partition_tuple.Item1);
                control_data_b.SerializeToBinary(partition_tuple.Item2);
            }
            else
            {
                control_data_a.Deserialize(partition_tuple.Item1);
                control_data_b.Deserialize(partition_tuple.Item2);
            }

            Console.WriteLine("Compute Importance for All Scans");
            var base_importance = ComputeImportanceBothWays(partition_tuple.Item1, partition_tuple.Item2, control_data_a, control_data_b);
            Console.WriteLine("Compute Importance While Removing Each Scan");
            var importances = new List<float>();
            for (int idx = 0; idx < control_data.Data.Count; idx++)
            {
                Console.WriteLine(string.Format("Remove Scan {0}", idx));
                var importance_without_idx = ComputeImportanceBothWays(partition_tuple.Item1, partition_tuple.Item2, control_data_a, control_data_b, idx);
                // Relative change (without − base)/(without + base). E.g. base 10 and 14 without
                // the scan gives 4/24 ≈ 0.167, meaning the total shift rose when the scan was
                // removed; zero or below marks the scan for removal.
                var importance_delta = (importance_without_idx - base_importance) / (importance_without_idx + base_importance);
                importances.Add(importance_delta);
            }
            SaveImportancesToFile(FileNameConversions.ConvertFileToImportanceFile(control_data_file), control_data, importances);
            // optimization of keeping most important scans
            // first keep the empirical most important
            var rankings = new List<Tuple<float, int>>();
            var remove_indices = new HashSet<int>();
            var abs_diff_total = 0.0f;
            for (int i = 0; i < importances.Count; i++)
            {
                var importance_delta = importances[i];
                // Only positive deltas count toward the total and the ranking; every other scan
                // goes straight into the removal set.
                if (importance_delta > 0)
                {
                    abs_diff_total += importance_delta;
                    rankings.Add(new Tuple<float, int>(importances[i], i));
                }
                else
                {
                    remove_indices.Add(i);
                }
            }
            // Sorts in descending order of importance.
            rankings.Sort((a, b) => b.Item1.CompareTo(a.Item1));

            var keep_indices = new HashSet<int>();
            // determine those to keep
            var cum_importance_ratio = 0.0f;
            foreach (var tup in rankings)
            {
                var ratio = tup.Item1 / abs_diff_total;
                cum_importance_ratio += ratio;
                // Each scan's share of the positive total is accumulated, and scans are kept while
                // the running share is still below the threshold; the top scan is always kept.
                // E.g. shares 0.5, 0.3 and 0.2 with threshold 0.75: 0.5 is kept, then 0.8 is not
                // below 0.75, so the second and third scans are removed.
                if (cum_importance_ratio < importance_threshold || keep_indices.Count == 0)
                {
                    keep_indices.Add(tup.Item2);
                }
                else
                {
                    remove_indices.Add(tup.Item2);
                }
            }
            // clean up for those to remove
            remove_indices.ExceptWith(keep_indices);
            // keep_indices can only be empty when no scan had a positive delta.
            if (keep_indices.Count == 0)
            {
                throw new ApplicationException("There were no indices left to keep in the optimized set");
            }
            // Removes by position from the full control data, not from the partitions, and writes
            // the result beside the input as the _selected .rtbin file.
            var optimized_data = RemoveScanFromData(control_data, remove_indices.ToList());

            var optimized_file_name = FileNameConversions.ConvertFileToSelectedControlFile(control_data_file);
            optimized_data.SerializeToBinary(optimized_file_name);
            Console.WriteLine(String.Format("Optimized to {0} scans", optimized_data.Data.Count));
            return optimized_data;
        }
        
    }
}
