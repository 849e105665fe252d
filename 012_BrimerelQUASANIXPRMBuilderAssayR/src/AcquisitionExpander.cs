/*
 * Widens acquisition windows step by step while the instrument time the helper reports stays under
 * the cycle time. Each inner list is handled on its own: a helper is built from its acquisitions,
 * the windows are sorted by center, and they are grown in repeated passes. The results are then
 * put back in their input order. The Acquisition objects are shared with the input lists, so their
 * windows change in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brimerel.QUASANIX.Common.SignalProcessing;

namespace Brimerel.QUASANIX.PRMBuilder.AssayRefinement
{
    public static class AcquisitionExpander {
        private const int MAX_ITERATIONS = 10;
        private const double INITIAL_WIDTH_DIVISOR = 8;
        private const double MAX_WIDTH_MULT = 10;

        public static List<List<Acquisition>> Expand(List<List<Acquisition>> acquisitions_lists, RefinementParams refinement_params) {
            var expanded_windows = new List<List<Acquisition>>();
            double base_width = refinement_params.AcquisitionWindowMin.Value;
            double max_acq_width_min = base_width * MAX_WIDTH_MULT;
            foreach (List<Acquisition> acquisitions in acquisitions_lists) {
                InstTimeHelper inst_time_helper = new InstTimeHelper(
                    acquisitions.Select((x) => x.Precursors.First()).ToList(),
                    refinement_params
                );
                foreach (var acq in acquisitions) {
                    inst_time_helper.UpdateInstTime(acq, refinement_params);
                }

                double cycle_time_msec = refinement_params.CycleTimeSec.Value * 1000;
                var precursor_to_original_index_dict = new Dictionary<string, int>();
                int orig_index = 0;
                foreach (Acquisition acquisition in acquisitions) {
                    // Dictionary.Add throws on a repeated key, so within a list the first
                    // precursors' unique names must all differ. These names are used to restore
                    // the input order at the end.
                    precursor_to_original_index_dict.Add(acquisition.Precursors.First().UniqueName, orig_index++);
                }
                var acquisitions_clone = acquisitions.OrderBy((x) => x.AcquisitionWindowExtent.Center).ToList();
                // The trial step starts at an eighth of the base width; a base of 2 min gives 0.25
                // min.
                var trial_width_increment = base_width / INITIAL_WIDTH_DIVISOR;
                int i = 0;
                // The counter advances only after a pass in which no window grew, and each such
                // pass halves the step. The loop therefore ends after ten passes with no growth,
                // which is bounded because windows stop at the width cap and the run end.
                while (i < MAX_ITERATIONS) {
                    var any_width_changed = GetUpdatedWidthAcquisitions(
                        ref acquisitions_clone,
                        refinement_params,
                        inst_time_helper,
                        cycle_time_msec,
                        max_acq_width_min,
                        trial_width_increment
                    );
                    if (!any_width_changed) {
                        i++;
                        trial_width_increment /= 2;
                    }
                }
                var sorted_acquisitions = new Acquisition[acquisitions_clone.Count];
                foreach (var acq in acquisitions_clone) {
                    int sorted_index = precursor_to_original_index_dict[acq.Precursors.First().UniqueName];
                    sorted_acquisitions[sorted_index] = acq;
                }
                expanded_windows.Add(sorted_acquisitions.ToList());
            }
            return expanded_windows;
        }

        /// <summary>
        /// Tries to grow every window by the trial step on both sides. Growth is skipped if the
        /// current range plus one step would reach the cap. For a 9..13 window, a step of 0.25 and
        /// an end time of 60, the candidate is 8.75..13.25. It is kept only if the projected
        /// instrument time stays below the cycle time.
        /// </summary>
        private static bool GetUpdatedWidthAcquisitions(
            ref List<Acquisition> acquisitions,
            RefinementParams refinement_params,
            InstTimeHelper inst_time_helper,
            double cycle_time_msec,
            double max_acq_width_min,
            double trial_width_increment_min
        ) {
            var any_width_changed = false;
            int acq_count = acquisitions.Count;
            for (int i = 0; i < acq_count; i++) {
                Acquisition acquisition = acquisitions[i];
                if (acquisition.AcquisitionWindowExtent.Range + trial_width_increment_min < max_acq_width_min) {
                    double new_inst_time_msec = inst_time_helper.GetProspectiveInstTimeMSecExpandedAcqWidth(acquisition, refinement_params, trial_width_increment_min);
                    var min_rt = Math.Max(0, acquisition.AcquisitionWindowExtent.Min - trial_width_increment_min);
                    var max_rt = Math.Min(refinement_params.EndTimeMin, acquisition.AcquisitionWindowExtent.Max + trial_width_increment_min);
                    // A window clamped at both ends can't grow, and counts as unchanged.
                    if (new_inst_time_msec < cycle_time_msec && max_rt - min_rt > acquisition.AcquisitionWindowExtent.Range) {
                        any_width_changed = true;
                        // The helper is updated while the acquisition still holds its old window,
                        // and the new extent is assigned afterwards.
                        inst_time_helper.UpdateInstTimeForIncrementedAcqWidth(acquisition, refinement_params, trial_width_increment_min);
                        acquisition.AcquisitionWindowExtent = new Extent(min_rt, max_rt);
                    }
                }
            }
            return any_width_changed;
        }
    }
}
