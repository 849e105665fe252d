/*
 * Scores each precursor's transitions and uses those scores to build assay plans. For DDA only the
 * precursor transitions are scored; otherwise each transition's windowed MS/MS chromatogram is
 * scored. The results are stored in the precursor's TransitionMetrics. A precursor's score is the
 * mean of its transition scores. That score picks the best copy or charge, ranks precursors within
 * a protein and caps peptides per protein. The assay builders turn the chosen precursors into
 * Acquisitions and track instrument time with an InstTimeHelper. They either spread the
 * acquisitions round-robin over as many assays as the cycle time needs, or fill one assay protein
 * by protein until the cycle time is used up.
 */
using Accord.Math;
using System;
using System.Collections.Generic;
using System.Linq;
using Brimerel.QUASANIX.Common.SignalProcessing;

namespace Brimerel.QUASANIX.PRMBuilder.AssayRefinement
{
    public static class Metrics
    {
        /// <summary>
        /// Scales the LC peak width into the half-width of the extraction window, so at 1 the
        /// window reaches one full peak width on each side of the centre time.
        /// </summary>
        public const double TIME_WINDOW_MULTIPLIER = 1;
        /// <summary>
        /// Floor for backgrounds, areas and the window maximum, so no ratio in this class divides
        /// by less than 1; a background of 0.2 is treated as 1.
        /// </summary>
        private const double DEFAULT_BACKGROUND = 1;
        /// <summary>
        /// Step of the retention time axis in minutes: 5/60 min is 5 seconds.
        /// </summary>
        private const double TIME_STEP_MIN = 5 / 60.0;
        /// <summary>
        /// For a Gaussian peak FWHM = 2·sqrt(2·ln 2)·σ ≈ 2.355σ, so this factor is 6σ/FWHM ≈ 2.548
        /// and converts FWHM to a ±3σ base width; a 10 s FWHM gives about 25.5 s.
        /// </summary>
        private static double FWHMToBaseWidth = 6.0 * Math.Sqrt(-1.0 / (8.0 * Math.Log(0.5)));
        /// <summary>
        /// Scales every row (one transition) to a peak of 1, then takes the median across rows at
        /// each time column, giving a consensus peak shape between 0 and 1.
        /// </summary>
        private static double[] ComputeNormalizedMedian(double[,] mz_time_mat)
        {
            double[,] normalized = Matrix.Create(Matrix.Rows(mz_time_mat), Matrix.Columns(mz_time_mat), 0.0);
            for (int q_mz = 0; q_mz < Matrix.Rows(mz_time_mat); q_mz++)
            {
                var row = Matrix.GetRow(mz_time_mat, q_mz);
                var row_max = Matrix.Max(row);
                // A row whose maximum is not positive is left as zeros in the normalized matrix,
                // which avoids dividing by zero; such rows still take part in the median.
                if (row_max > 0)
                {
                    for (int i = 0; i < row.Length; i++)
                    {
                        row[i] = row[i] / row_max;
                    }
                    Matrix.SetRow(normalized, q_mz, row);
                }
            }
            var median = Vector.Create(Matrix.Columns(mz_time_mat), 0.0);
            for (int q_time = 0; q_time < Matrix.Columns(normalized); q_time++)
            {
                // The median across transitions at one time point, so a single transition with a
                // spike cannot pull the consensus shape the way a mean would.
                var median_q_time = Accord.Statistics.Measures.Median(Matrix.GetColumn(normalized, q_time), false);
                median[q_time] = median_q_time;

            }
            return median;
        }
        /// <summary>
        /// Accord's StandardDeviation here is the sample (n − 1) form, which matches the n − 1
        /// divisor in Correlation.
        /// </summary>
        private static void GetMeanAndStd(double[] vec, out double mean, out double std)
        {
            mean = Accord.Statistics.Measures.Mean(vec);
            std = Accord.Statistics.Measures.StandardDeviation(vec);
        }

        /// <summary>
        /// Pearson correlation as the averaged product of z-scores, with X's mean and std passed
        /// in; Y must have at least X.Length elements. Example: X = [1,2,3], Y = [2,4,6] give
        /// z-scores −1, 0, 1 for both, a dot product of 2, divided by 2, which is 1.
        /// </summary>
        private static double Correlation(double[] X, double[] Y, double Ex, double stdX)
        {
            double Ey;
            double stdY;
            GetMeanAndStd(Y, out Ey, out stdY);
            double dotp = 0.0;
            for (int i = 0; i < X.Length; i++)
            {
                var xi = ((double)X[i] - Ex) / stdX;
                var yi = ((double)Y[i] - Ey) / stdY;
                dotp += xi * yi;

            }
            // Math.Max(1, …) keeps a one-element input from dividing by zero.
            double n = Math.Max(1.0, X.Length - 1);
            return dotp / n;
        }
        public static double Correlation(double[] X, double[] Y)
        {
            double Ex;
            double stdX;
            GetMeanAndStd(X, out Ex, out stdX);
            return Correlation(X, Y, Ex, stdX);
        }

        /// <summary>
        /// Returns the index range of times_min that lies within ±LCPeakWidthSec around the centre.
        /// Example: a 30 s width gives ±0.5 min, so a centre of 10 min spans 9.5 to 10.5 min.
        /// </summary>
        private static ExtentInt GetStartStopIndices(double[] times_min, double center_time_min, RefinementParams refinement_params)
        {
            var time_window_min = refinement_params.LCPeakWidthSec.Value / 60.0 * TIME_WINDOW_MULTIPLIER;
            // The start is clamped at 0 so the index can never be negative.
            var start_index = Math.Max(0, Utilities.BinarySearch(center_time_min - time_window_min, times_min));
            // The stop is kept at least one past the start, so the window holds at least two
            // samples, and it is capped at the last index.
            var stop = Math.Min(times_min.Length - 1, Math.Max(start_index + 1, Utilities.BinarySearch(center_time_min + time_window_min, times_min)));
            return new ExtentInt(start_index, stop);
        }

        /// <summary>
        /// The DDA path scores only transitions flagged as precursor transitions and fixes their
        /// correlation and relative area at 1.0. Example: Height 500 over Background 0.2 uses the
        /// floor of 1 for background and gives S/B 500.
        /// </summary>
        private static List<TransitionMetric> ComputePrecursorTransitionMetrics(Precursor precursor)
        {
            var transition_metrics = new List<TransitionMetric>();
            foreach (var transition in precursor.Transitions)
            {
                if (transition.IsPrecursorTransition)
                {
                    var background = Math.Max(DEFAULT_BACKGROUND, transition.Background);
                    var snb = transition.Height / background;
                    transition_metrics.Add(new TransitionMetric(
                        transition,
                        1.0, /* corr to median is always 1.0 */
                        transition.Area,
                        snb,
                        1.0, // 100% for the precursor transition
                        transition.FWHMSec * FWHMToBaseWidth,
                        transition.RetentionTimeMin
                        ));
                }
            }
            return transition_metrics;
        }

        /// <summary>
        /// The MS/MS path cuts every transition's chromatogram to the window around the precursor's
        /// median RT. It builds a median trace from the transitions that pass three quality checks.
        /// Then it scores every transition against the largest intensity in the window.
        /// </summary>
        private static List<TransitionMetric> ComputeMSMSTransitionMetrics(Precursor precursor, RefinementParams refinement_params)
        {
            // The time axis comes from the first transition, so every chromatogram row is assumed
            // to share it; a precursor with no transitions makes First throw.
            var times_min = precursor.Transitions.First().RawTimesMin;
            var start_stop_indices = GetStartStopIndices(times_min, precursor.MedianRTMin, refinement_params);
            var chromatograms = precursor.GetChromatograms();
            var chromatograms_all_windows_and_times_areas = Matrix.Get(chromatograms, 0, Matrix.Rows(chromatograms), start_stop_indices.Min, start_stop_indices.Max);
            // The largest intensity over all transitions and window times, floored at 1; it is the
            // common denominator for relative heights.
            var max_value = Math.Max(DEFAULT_BACKGROUND, Matrix.Max(chromatograms_all_windows_and_times_areas));
            var peak_width_range = refinement_params.RangeLCPeakWidthSec.Extent;
            List<int> kept_transitions = new List<int>();
            for (int transition = 0; transition < Matrix.Rows(chromatograms_all_windows_and_times_areas); transition++)
            {
                var current_transition = Enumerable.ElementAt(precursor.Transitions, transition);
                // Criterion 1: this row's peak in the window, relative to the window maximum, must
                // exceed MinRelativeArea (strictly greater).
                bool peak_qual_crit1 = (Matrix.Max(Matrix.GetRow(chromatograms_all_windows_and_times_areas, transition)) / max_value) > refinement_params.MinRelativeArea.Value;
                // Criterion 2: Area over Background, both floored at 1, must reach
                // MinSignalToBackground.
                bool peak_qual_crit2 = Math.Max(DEFAULT_BACKGROUND, current_transition.Area) / Math.Max(DEFAULT_BACKGROUND, current_transition.Background) >= refinement_params.MinSignalToBackground.Value;
                double fWidthBase = current_transition.FWHMSec * FWHMToBaseWidth;
                // Criterion 3: the base width from FWHM must lie within the inclusive
                // RangeLCPeakWidthSec bounds.
                bool peak_qual_crit3 = fWidthBase >= peak_width_range.Min && fWidthBase <= peak_width_range.Max;
                if (peak_qual_crit1 && peak_qual_crit2 && peak_qual_crit3)
                {
                    kept_transitions.Add(transition);
                }
            }
            double[,] subset_data;
            // If no transition passes all three checks, the median is taken over all rows instead,
            // so a median trace is still produced.
            if (kept_transitions.Count > 0)
            {
                subset_data = Matrix.Create(kept_transitions.Count, Matrix.Columns(chromatograms_all_windows_and_times_areas), 0.0);
                for (int hh = 0; hh < kept_transitions.Count; hh++)
                {
                    Matrix.SetRow(subset_data, hh, Matrix.GetRow(chromatograms_all_windows_and_times_areas, kept_transitions[hh]));
                }
            }
            else
            {
                subset_data = chromatograms_all_windows_and_times_areas;
            }
            var normalized_median = ComputeNormalizedMedian(subset_data);
            // The median trace is stored only when there are rows and time columns; otherwise
            // MedianTrace is left as it was.
            if (Matrix.Rows(subset_data) > 0 && normalized_median.Length > 0)
            {
                precursor.MedianTrace = Matrix.Create(normalized_median.Length, 2, 0.0);
                // Column 0 holds the times of the same index range used for the chromatogram
                // slice, so each time lines up with its median value.
                Matrix.SetColumn(precursor.MedianTrace, 0, Matrix.Get(times_min, start_stop_indices.Min, start_stop_indices.Max));
                // Column 1 scales the 0–1 median back to intensity using the window maximum.
                Matrix.SetColumn(precursor.MedianTrace, 1, Elementwise.Multiply(normalized_median, max_value));
            }

            var transition_metrics = new List<TransitionMetric>();
            // Every transition gets a metric, including those left out of the median by the three
            // checks.
            for (int transition = 0; transition < Matrix.Rows(chromatograms_all_windows_and_times_areas); transition++)
            {
                var chromatograms_one_window = Matrix.GetRow(chromatograms_all_windows_and_times_areas, transition);
                // Row i is paired with the i-th transition, so GetChromatograms rows must follow
                // the order of Transitions.
                var transition_info = Enumerable.ElementAt(precursor.Transitions, transition);
                var background = Math.Max(DEFAULT_BACKGROUND, transition_info.Background);
                var snb = transition_info.Height / background;
                // This is the row's peak height in the window divided by the window maximum, not
                // an integrated area. Example: 500 / 2000 gives 0.25.
                var relative_area = Matrix.Max(chromatograms_one_window) / max_value;
                transition_metrics.Add(new TransitionMetric(
                    transition_info,
                    transition_info.ShapeCorr,
                    transition_info.Area,
                    snb,
                    relative_area,
                    transition_info.FWHMSec * FWHMToBaseWidth,
                    transition_info.RetentionTimeMin
                    ));
            }
            return transition_metrics;
        }

        private static List<TransitionMetric> ComputeTransitionMetrics(Precursor precursor, RefinementParams refinement_params)
        {
            // IsDDA selects which path scores the precursor.
            if (refinement_params.IsDDA.Value) return ComputePrecursorTransitionMetrics(precursor);
            else return ComputeMSMSTransitionMetrics(precursor, refinement_params);
        }

        /// <summary>
        /// Replaces TransitionMetrics on every precursor of every name and file entry; the scoring
        /// methods below read these values.
        /// </summary>
        public static void ComputePrecursorMetrics(Dictionary<string, Dictionary<string, Precursor>> name_file_prec_dict, RefinementParams refinement_params)
        {
            foreach (var nfpi in name_file_prec_dict)
            {
                foreach (var me in nfpi.Value)
                {
                    Precursor raw_precursor = me.Value;
                    raw_precursor.TransitionMetrics = ComputeTransitionMetrics(raw_precursor, refinement_params);
                }
            }
        }

        public static double GetPrecursorScore(Precursor precursor)
        {
            var metrics = precursor.TransitionMetrics;
            // A precursor with no computed metrics scores 0, which puts it last in the descending
            // sorts.
            if (metrics == null) return 0;
            // The score is the mean of the transition Score values, so a precursor gains nothing
            // from having more transitions.
            return Accord.Statistics.Measures.Mean(metrics.Select(x => x.Score).ToArray());
        }

        /// <summary>
        /// Computes metrics for all entries, then keeps one precursor per UniqueName across files:
        /// the one with the highest mean score. OrderByDescending is stable, so ties keep the one
        /// collected first.
        /// </summary>
        public static List<Precursor> ReducePrecursorsToBestPerPrecCharge(Dictionary<string, Dictionary<string, Precursor>> name_file_prec_dict, RefinementParams refinement_params)
        {
            ComputePrecursorMetrics(name_file_prec_dict, refinement_params);
            var name_to_precursor = new Dictionary<string, List<Precursor>>();
            foreach (var nfpi in name_file_prec_dict)
            {
                foreach (var me in nfpi.Value)
                {
                    Precursor raw_precursor = me.Value;
                    if (!name_to_precursor.ContainsKey(raw_precursor.UniqueName)) name_to_precursor.Add(raw_precursor.UniqueName, new List<Precursor>());
                    name_to_precursor[raw_precursor.UniqueName].Add(raw_precursor);
                }
            }
            var result = new List<Precursor>();
            foreach (var prec_charge in name_to_precursor.Values)
            {
                var sorted = prec_charge.OrderByDescending(x => GetPrecursorScore(x));
                result.Add(sorted.First());
            }
            return result;
        }

        /// <summary>
        /// Sets IsGood on each metric object in place and returns all metrics, good and bad, in
        /// their original order.
        /// </summary>
        public static List<TransitionMetric> GetTransitionIsGoodEvaluations(Precursor precursor, RefinementParams refinement_params)
        {
            var transitions = new List<TransitionMetric>();
            var bad_transitions = new List<TransitionMetric>();
            int num_good = 0;
            foreach (var transition in precursor.TransitionMetrics)
            {
                if (refinement_params.IsGoodTransition(transition))
                {
                    transition.IsGood = true;
                    num_good++;
                }
                else
                {
                    transition.IsGood = false;
                    bad_transitions.Add(transition);
                }
                transitions.Add(transition);
            }
            // When every precursor must be accepted but too few transitions pass, bad transitions
            // are promoted in descending order of median correlation. The loop runs from num_good
            // up to MinGoodTransitions inclusive. Example: minimum 3 and 1 good gives i1 = 1, 2,
            // 3, which promotes three transitions (fewer if fewer are bad).
            if (refinement_params.IsAcceptAllPrecursors.Value && num_good < refinement_params.MinGoodTransitions.Value)
            {
                // set the next best transitions to good
                var bad_sorted = bad_transitions.OrderByDescending(x => x.CorrToMedian).ToList();
                for (int i1 = num_good, i2 = 0; i1 <= refinement_params.MinGoodTransitions.Value && i2 < bad_sorted.Count; i1++, i2++)
                {
                    bad_sorted[i2].IsGood = true;
                }
            }
            return transitions;
        }

        public static List<TransitionMetric> GetGoodPrecursorTransitions(Precursor precursor, RefinementParams refinement_params)
        {
            return GetTransitionIsGoodEvaluations(precursor, refinement_params).Where(x => x.IsGood).ToList();
        }

        public static double[] GetRetentionTimeAxis(List<Precursor> precursors, RefinementParams refinement_params)
        {
            // The axis runs from 0 past the latest median RT by one acquisition window; an empty
            // precursor list makes LINQ Max throw.
            double max_time_min = precursors.Max(x => x.MedianRTMin) + refinement_params.AcquisitionWindowMin.Value;
            return Vector.Range(0, max_time_min, TIME_STEP_MIN);
        }
        /// <summary>
        /// Recomputes metrics for each raw precursor and wraps them in a new Precursor. It keeps
        /// only the good transitions of precursors that IsGoodPrecursor accepts. Optionally it then
        /// keeps one charge state per compound.
        /// </summary>
        public static List<Precursor> RefinePrecursorsByUserParams(List<Precursor> raw_precursors, RefinementParams refinement_params)
        {
            List<Precursor> refined_precursors = new List<Precursor>();
            bool is_MS3 = refinement_params.IsMS3;
            foreach (Precursor current_prec in raw_precursors)
            {
                // Get curve correlations to best batch median
                List<TransitionMetric> transition_useful_metrics = ComputeTransitionMetrics(current_prec, refinement_params);
                // Grab prec quality metrics
                var current_new = new Precursor(current_prec, transition_useful_metrics);
                var transition_quality_metrics = GetGoodPrecursorTransitions(current_new, refinement_params);
                if (refinement_params.IsGoodPrecursor(transition_quality_metrics))
                {
                    // Triple-quad or MS3 assays are capped at MaxNumberTransitions. The surplus is
                    // cut from the end of the list, which keeps the original transition order and
                    // is not sorted by quality. Example: 8 good with a cap of 5 removes 3 from
                    // index 5.
                    if (refinement_params.GetAnalyzerType() == InstTimeUtils.AnalyzerType.Triple || is_MS3)
                    {
                        var to_remove = transition_quality_metrics.Count - refinement_params.MaxNumberTransitions.Value;
                        if(to_remove > 0)
                        {
                            transition_quality_metrics.RemoveRange(refinement_params.MaxNumberTransitions.Value, to_remove);
                        }
                    }
                    refined_precursors.Add(new Precursor(current_new, transition_quality_metrics));
                }
            }
            if (refinement_params.IsSingleChargePerPeptide.Value)
            {
                // get the best precursor charge per peptide

                var peptide_to_precs = new Dictionary<string, List<Precursor>>();
                foreach (var p in refined_precursors)
                {
                    // Grouping is by CompoundName, so the different charge states of a peptide
                    // compete and only the highest mean score survives.
                    if (!peptide_to_precs.ContainsKey(p.CompoundName)) peptide_to_precs.Add(p.CompoundName, new List<Precursor>());
                    peptide_to_precs[p.CompoundName].Add(p);
                }
                refined_precursors = new List<Precursor>();
                foreach (var prec_charge in peptide_to_precs.Values)
                {
                    var sorted = prec_charge.ToList().OrderByDescending(x => GetPrecursorScore(x));
                    refined_precursors.Add(sorted.First());
                }
            }
            return refined_precursors;
        }

        /// <summary>
        /// Counts, over all transitions of all precursors, how many pass each criterion on its own;
        /// one transition can count under several criteria. Every precursor must already have
        /// TransitionMetrics, since a null list throws in the foreach.
        /// </summary>
        public static void CountGoodPrecursors(List<Precursor> raw_precursors, RefinementParams refinement_params, ChartTitles chart_titles)
        {
            int num_good_abs_area = 0;
            int num_good_signal_to_background = 0;
            int num_good_rel_area = 0;
            int num_good_corr = 0;
            int num_good_rt = 0;
            int num_good_lc_peak_width = 0;
            int num_tot_trans = 0;
            foreach (var current_prec in raw_precursors)
            {
                foreach (var trans in current_prec.TransitionMetrics)
                {
                    num_tot_trans += 1;
                    if (refinement_params.IsGoodAbsArea(trans)) num_good_abs_area += 1;
                    if (refinement_params.IsGoodSignalToBackground(trans)) num_good_signal_to_background += 1;
                    if (refinement_params.IsGoodRelArea(trans)) num_good_rel_area++;
                    if (refinement_params.IsGoodCorr(trans)) num_good_corr += 1;
                    if (refinement_params.IsGoodRetentionTime(trans)) num_good_rt += 1;
                    if (refinement_params.IsGoodLCPeakWidth(trans)) num_good_lc_peak_width += 1;
                }
            }
            chart_titles.SetMetricTitles(num_tot_trans, num_good_abs_area, num_good_signal_to_background, num_good_rel_area, num_good_corr,
                num_good_rt, num_good_lc_peak_width);
        }

        public static List<List<Acquisition>> SplitPrecursorsIntoAssays(List<Precursor> refined_precursors, List<Precursor> all_precursors, RefinementParams refinement_params)
        {
            List<List<Acquisition>> refined_acquisitions = new List<List<Acquisition>>();
            // No refined precursors still yields one empty assay, so callers always receive at
            // least one list.
            if (refined_precursors.Count == 0)
            {
                refined_acquisitions.Add(new List<Acquisition>());
                return refined_acquisitions;
            }

            PriorityResult res = NonUniqueAcquisitions.FindPriority(refined_precursors, all_precursors, refinement_params);
            // Non-priority precursors are grouped by protein, ranked by score and capped per
            // protein, then ordered by median RT before becoming acquisitions. Precursors with an
            // empty Protein are dropped by the grouping.
            var good_precursors_acq = FilterToMaxPeptidesPerProtein(SortProteinGroups(GroupPrecursorsByProtein(res.NonPriorityPrecursors)), refinement_params).OrderBy(x => x.MedianRTMin).ToList().
                Select(x => new Acquisition(x, refinement_params)).ToList();
                   
            var priority_prec_acq = res.PriorityPrecursors.Select(x => x.Select(y => new Acquisition(y, refinement_params)).ToList()).ToList();
            // We want to keep priority precursors at the front, non-priority sorted by rt
            var inst_time_helper = new InstTimeHelper(all_precursors, refinement_params);
            inst_time_helper.AddAcquisitionList(good_precursors_acq, refinement_params);
            foreach (var p in priority_prec_acq) inst_time_helper.AddAcquisitionList(p, refinement_params);
            // The largest instrument time reached anywhere after all acquisitions are added sets
            // how many assays are needed.
            double max_time_msec = Matrix.Max(inst_time_helper.InstrumentTimeMSec);
            var cycle_time_msec = refinement_params.CycleTimeSec.Value * 1000.0;
            // The number of assays is the total time over the cycle time, rounded up, with a
            // minimum of 1. Example: 2500 ms over a 1 s cycle gives ceil(2.5) = 3 assays.
            var number_of_assays = (int)Math.Max(1.0, Math.Ceiling(max_time_msec / cycle_time_msec));
            for (int i = 0; i < number_of_assays; i++)
            {
                List<Acquisition> assay = new List<Acquisition>();
                // Every assay gets a copy of all priority acquisitions, so priority precursors are
                // measured in each assay.
                if (priority_prec_acq.Count > 0) foreach (var p in priority_prec_acq) assay.AddRange(p);
                refined_acquisitions.Add(assay);
            }
            var unique_non_unique = NonUniqueAcquisitions.FindNonUnique(good_precursors_acq);
            var unique = unique_non_unique.UniqueAcquisitions;
            for (int i = 0; i < unique.Count; i++)
            {
                // Unique acquisitions are dealt round-robin in RT order: with 3 assays, items 0,
                // 3, 6… go to assay 0.
                var ind = i % number_of_assays;
                refined_acquisitions[ind].Add(unique[i]);
            }
            var non_unique = unique_non_unique.NonUniqueAcquisitions;
            for (int i = 0; i < non_unique.Count; i++)
            {
                // Each non-unique group stays together in one assay; the groups are dealt
                // round-robin starting again from assay 0.
                var ind = i % number_of_assays;
                refined_acquisitions[ind].AddRange(non_unique[i]);
            }
            return refined_acquisitions;
        }

        /// <summary>
        /// Precursors with an empty Protein are skipped; within a group the input order is kept.
        /// </summary>
        public static Dictionary<string, List<Precursor>> GroupPrecursorsByProtein(List<Precursor> precursors)
        {
            var precursors_by_protein = new Dictionary<string, List<Precursor>>();
            foreach (var p in precursors)
            {
                if (p.Protein != string.Empty)
                {
                    if (!precursors_by_protein.ContainsKey(p.Protein)) precursors_by_protein.Add(p.Protein, new List<Precursor>());
                    precursors_by_protein[p.Protein].Add(p);
                }
            }
            return precursors_by_protein;
        }
        /// <summary>
        /// Returns a new dictionary whose lists are sorted by descending precursor score; the input
        /// lists are not reordered.
        /// </summary>
        public static Dictionary<string, List<Precursor>> SortProteinGroups(Dictionary<string, List<Precursor>> precursors_by_protein)
        {
            var sortedProtGroups = new Dictionary<string, List<Precursor>>();
            foreach (var entry in precursors_by_protein)
            {
                sortedProtGroups[entry.Key] = entry.Value.OrderByDescending(x => GetPrecursorScore(x)).ToList();
            }
            return sortedProtGroups;
        }

        /// <summary>
        /// Per protein, takes the first MaxPeptidesPerProtein precursors, then adds any later
        /// precursors that share a CompoundName with one already taken, such as other charge
        /// states. Example: a cap of 2 on [A2+, B2+, A3+, C2+] keeps A2+, B2+ and A3+.
        /// </summary>
        public static List<Precursor> FilterToMaxPeptidesPerProtein( Dictionary<string, List<Precursor>> prot_to_prec_list, RefinementParams refinement_params)
        {
            var refined_out = new List<Precursor>();
            int max_peptides_per_protein = refinement_params.MaxPeptidesPerProtein.Value;
            foreach (var v in prot_to_prec_list.Values)
            {
                var peptide_displayed = new HashSet<string>();
                int i = 0;
                for (; i < v.Count && i < max_peptides_per_protein; i++)
                {
                    refined_out.Add(v[i]);
                    peptide_displayed.Add(v[i].CompoundName);
                }
                for (; i < v.Count; i++)
                {
                    if (peptide_displayed.Contains(v[i].CompoundName)) refined_out.Add(v[i]);
                }
            }
            return refined_out;
        }

        /// <summary>
        /// Puts precursors of prioritized proteins into the first assay before ranked filling
        /// starts. It works in priority-file order and adds a precursor only if its UniqueName is
        /// new and it fits in the remaining cycle time. The returned name set is passed on so later
        /// steps skip these precursors. refined_acquisitions must already hold at least one list.
        /// </summary>
        public static HashSet<string> AddPrioritizedProteins(RefinementParams refinement_params, InstTimeHelper inst_time_helper, Dictionary<string, List<Precursor>> precursors_by_protein,
            double cycle_time_msec, ref List<List<Acquisition>> refined_acquisitions)
        {
            // We add the proteins here, since we need to remove them first when setting order based on protein
            // We also do not filter precursors by number needed here (no protein boost if priority)
            HashSet<string> assay_unique_names = new HashSet<string>();
            HashSet<string> assay_proteins = new HashSet<string>();
            var prioritized_proteins = refinement_params.ProteinPriorityFile.GetPrioritizedProteins();
            if(prioritized_proteins.Count > 0)
            {
                foreach (var p in prioritized_proteins)
                {
                    if (precursors_by_protein.ContainsKey(p))
                    {
                        foreach (var v in precursors_by_protein[p])
                        {
                            var acq = new Acquisition(v, refinement_params);
                            string unique_name = v.UniqueName;
                            // A precursor that would push the instrument time to or past the cycle
                            // time is skipped, but later, shorter ones can still be added.
                            if (!assay_unique_names.Contains(unique_name) && inst_time_helper.GetProspectiveInstTimeMSec(acq,refinement_params) < cycle_time_msec)
                            {
                                assay_unique_names.Add(unique_name);
                                assay_proteins.Add(p);
                                inst_time_helper.UpdateInstTime(acq,refinement_params);
                                refined_acquisitions.First().Add(acq);
                            }
                        }
                    }
                }
                
                // The UI gets the number of proteins with at least one added precursor, the number
                // of prioritized proteins and the number of precursors added.
                refinement_params.UpdatePrioritizedProteinsUI(assay_proteins.Count, prioritized_proteins.Count, assay_unique_names.Count);
            }
            else
            {
                refinement_params.ClearPrioritizedProteins();
            }
            return assay_unique_names;
        }
        
        /// <summary>
        /// Packs a single assay. Prioritized proteins go in first. Then the rest are taken by rank,
        /// round-robin across proteins, so every protein's best precursor is tried before any
        /// protein's second. This stops when the cycle time is full. Optionally the acquisition
        /// widths are widened at the end.
        /// </summary>
        public static List<List<Acquisition>> RefinePrecursorsByBestPerProtein(List<Precursor> refined_precursors, List<Precursor> all_precursors, RefinementParams refinement_params)
        {
            List<List<Acquisition>> refined_acquisitions = new List<List<Acquisition>>();
            refined_acquisitions.Add(new List<Acquisition>());
            if (refined_acquisitions.Count == 0) return refined_acquisitions;
            // precursors are reordered from best to worst per protein & only include qualified precursors
            var precursors_by_protein = GroupPrecursorsByProtein(refined_precursors);
            var sortedProtGroups = SortProteinGroups(precursors_by_protein);

            // Initilize counters and find the max number of precursors for any given protein
            var counts = new Dictionary<string, int>();
            int max_count = 0;
            // counts tracks how many distinct peptides each protein has contributed; max_count
            // bounds the rank loop by the longest protein list.
            foreach (var kvp in sortedProtGroups)
            {
                counts.Add(kvp.Key, 0);
                max_count = Math.Max(max_count, kvp.Value.Count);
            }
            // instrument time tracking
            var inst_time_helper = new InstTimeHelper(all_precursors, refinement_params);
            double cycle_time_msec = refinement_params.CycleTimeSec.Value * 1000.0;
            int max_peptides_per_protein = refinement_params.MaxPeptidesPerProtein.Value;

            // Priority precursors are drawn from all precursors, not only refined ones. They are
            // not added to counts or peptides_added, so they do not use up any protein's peptide
            // cap.
            var good_precursors_added = AddPrioritizedProteins(refinement_params, inst_time_helper, GroupPrecursorsByProtein(all_precursors), cycle_time_msec, ref refined_acquisitions);

            AcquisitionAppender appender = null;
            if (refinement_params.IsTDIA)
            {
                // For TDIA the appender gets half the acquisition window; it may add nearby
                // precursors to an acquisition and records them in good_precursors_added by
                // reference.
                appender = new AcquisitionAppender(refined_precursors, refinement_params.AcquisitionWindowMin.Value / 2.0);
            }

            // Go through the proteins rank by rank
            HashSet<string> peptides_added = new HashSet<string>();
            for (int i = 0; i < max_count; i++)
            {
                foreach (var kvp in sortedProtGroups)
                {
                    string prot = kvp.Key;
                    List<Precursor> list = kvp.Value;
                    if (i < list.Count)
                    {
                        // A precursor passes the cap if its protein is under
                        // MaxPeptidesPerProtein, or if its compound is already in the assay;
                        // peptides_added spans all proteins, so a peptide added under one protein
                        // also passes under another.
                        if (counts[prot] < max_peptides_per_protein || peptides_added.Contains(list[i].CompoundName))
                        {
                            Precursor v = list[i];
                            // Skip precursors already added, e.g. from priority proteins
                            if (!good_precursors_added.Contains(v.UniqueName)) 
                            {
                                Acquisition acq = new Acquisition(v, refinement_params);
                                // Checks cycle time constraint
                                if (inst_time_helper.GetProspectiveInstTimeMSec(acq, refinement_params) < cycle_time_msec)
                                {
                                    // Add prec
                                    if (!peptides_added.Contains(v.CompoundName))
                                    {
                                        // Only a new compound raises the protein's count, so extra
                                        // charge states of a kept peptide are free.
                                        counts[prot] += 1;
                                    }
                                    good_precursors_added.Add(v.UniqueName);
                                    // Commits this acquisition's time so the next prospective
                                    // check includes it.
                                    inst_time_helper.UpdateInstTime(acq, refinement_params);

                                    if(appender != null) appender.AddPrecursorsToAcquisition(acq, ref good_precursors_added);
                                    refined_acquisitions.First().Add(acq);
                                    peptides_added.Add(v.CompoundName);
                                }
                            }
                        }
                    }
                }
            }
            if (refinement_params.IsOptimizeAcquisitionWidths.Value)
            {
                // Expansion runs only when the first assay has acquisitions.
                if (refined_acquisitions.Count > 0 && refined_acquisitions.First().Count > 0)
                {
                    refined_acquisitions = AcquisitionExpander.Expand(refined_acquisitions, refinement_params);
                }
            }
            return refined_acquisitions;
        }
    }
}
