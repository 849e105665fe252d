/*
 * Keeps a running total of instrument time, in milliseconds, for each slot of a retention-time
 * axis, so the peak load of adding another acquisition can be read off. Each acquisition costs one
 * period from the analyzer's speed function. That cost is spread over every axis slot its window
 * touches, and on Orbitrap the window is first padded by half the LC peak width. UpdateInstTime,
 * AddAcquisitionList and the widened-window update add to the totals, while the prospective
 * methods only read them. The widened-window methods expect the current window to be booked
 * already.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Accord.Math;

using Brimerel.QUASANIX.Common.SignalProcessing;
using static Brimerel.QUASANIX.Common.SignalProcessing.InstTimeUtils;
using static Brimerel.QUASANIX.Common.SignalProcessing.Utilities;

namespace Brimerel.QUASANIX.PRMBuilder.AssayRefinement
{
    public class InstTimeHelper
    {
        /// <summary>
        /// Padding in minutes added to both sides of each window; for example, a 30 s peak width
        /// gives 30 × 0.5 / 60 = 0.25 min. It is set only for Orbitrap and stays 0 otherwise, so
        /// other analyzers book exactly the window extent.
        /// </summary>
        private double _half_lc_peak_width_min;

        /// <summary>
        /// Chosen once from the analyzer type; it maps scan settings to the time one precursor
        /// takes, in milliseconds.
        /// </summary>
        private Func<SpeedArgs, double> _precursor_to_period_msec;

        public double[] RetentionTimesMin { get; }

        /// <summary>
        /// Slot i holds the summed periods of every booked acquisition whose padded window covers
        /// RetentionTimesMin[i]; ConvertTimeToIndex clamps against this array's length.
        /// </summary>
        public double[] InstrumentTimeMSec { get; set; }

        public InstTimeHelper(List<Acquisition> acquisitions, RefinementParams refinement_params) :
            this(acquisitions.SelectMany(x => x.Precursors).ToList(),  refinement_params)
        {

        }
        public InstTimeHelper(List<Precursor> precursors, RefinementParams refinement_params)
        {
            RetentionTimesMin = Metrics.GetRetentionTimeAxis(precursors, refinement_params);

            // All slots start at zero, so the totals reflect only acquisitions booked through this
            // instance.
            InstrumentTimeMSec = Vector.Create(RetentionTimesMin.Length, 0.0);

            if (refinement_params.GetAnalyzerType() == AnalyzerType.Orbitrap)
                _half_lc_peak_width_min = refinement_params.LCPeakWidthSec.Value * 0.5 / 60.0;

            _precursor_to_period_msec = GetSpeedFuncMSecForAnalyzer(refinement_params.GetAnalyzerType());
        }
        /// <summary>
        /// Gives the padded window as an inclusive index range; for example, a 10–12 min window
        /// with 0.25 min padding looks up 9.75 and 12.25.
        /// </summary>
        private ExtentInt GetAcqisitionStartAndStopIndex(Acquisition acquisition)
        {
            var lc_window_extent = acquisition.AcquisitionWindowExtent;

            return ConvertTimeToIndex(lc_window_extent.Min - _half_lc_peak_width_min,
                                      lc_window_extent.Max + _half_lc_peak_width_min);
        }
        private ExtentInt ConvertTimeToIndex(double start_time, double stop_time)
        {
            // Both ends are clamped into the array, so windows reaching past either end of the
            // axis book the edge slots instead of indexing out of range.
            var start_index = Math.Max(0, BinarySearch(start_time, RetentionTimesMin));
            var stop_index = Math.Min(InstrumentTimeMSec.Length - 1, BinarySearch(stop_time, RetentionTimesMin));

            return new ExtentInt(start_index, stop_index);
        }
        /// <summary>
        /// Same as the padded window but widened by the trial increment on each side, so for a
        /// non-negative increment it contains the padded range.
        /// </summary>
        private ExtentInt GetExpandedWidthStartStopIndices(Acquisition acquisition, double trial_acq_width_increment)
        {
            var lc_window_extent = acquisition.AcquisitionWindowExtent;

            double start = lc_window_extent.Min - _half_lc_peak_width_min - trial_acq_width_increment;
            double stop = lc_window_extent.Max + _half_lc_peak_width_min + trial_acq_width_increment;

            return ConvertTimeToIndex(start, stop);
        }
        /// <summary>
        /// Returns the cost in milliseconds of one pass over this acquisition. NumTransitions comes
        /// from the first precursor only, so Precursors must be non-empty (First throws otherwise),
        /// and that count stands for the whole acquisition.
        /// </summary>
        public double GetPrecursorAcqTime(Acquisition acquisition, RefinementParams refinement_params)
        {
            var scan_range_extent = refinement_params.ScanRange.Extent;

            // With the optimized scan range, the span is the acquisition's own transition m/z
            // extent; otherwise the span from the parameters is used for every acquisition.
            var scan_range_min = !refinement_params.IsOptimizedScanRange.Value ? scan_range_extent.Min : acquisition.TransitionMzExtent.Min;
            var scan_range_max = !refinement_params.IsOptimizedScanRange.Value ? scan_range_extent.Max : acquisition.TransitionMzExtent.Max;

            var activation_type = refinement_params.IsMS3 ? ActivationType.HCDHCD : ActivationType.HCD;

            var args = new SpeedArgs()
            {
                ScanRate = (ScanRate)refinement_params.ScanRate.Value,
                Resolution = (Resolution)refinement_params.Resolution.Value,
                ScanRangeDa = scan_range_max - scan_range_min,
                NumTransitions = acquisition.Precursors.First().Transitions.Count,
                MinDwellMSec = refinement_params.MinDwellTimeMsec.Value,
                ActivationType = activation_type
            };
            // For absolute quantitation the period is doubled; for example, 40 ms becomes 80 ms.
            var period = _precursor_to_period_msec(args);

            if (refinement_params.IsAbsoluteQuan.Value)
                period *= 2.0;

            return period;
        }
        /// <summary>
        /// Books the cost on every slot of the padded window, both ends included; calling it twice
        /// for the same acquisition books it twice.
        /// </summary>
        public void UpdateInstTime(Acquisition acquisition, RefinementParams refinement_params)
        {
            var start_and_stop_index = GetAcqisitionStartAndStopIndex(acquisition);

            var precursor_acq_time = GetPrecursorAcqTime(acquisition, refinement_params);

            for (int i = start_and_stop_index.Min; i <= start_and_stop_index.Max; ++i)
                InstrumentTimeMSec[i] = InstrumentTimeMSec[i] + precursor_acq_time;
        }
        /// <summary>
        /// Commits the widened window's cost on the slots the current (narrower) window doesn't
        /// cover, since UpdateInstTime already booked those it does.
        /// </summary>
        public void UpdateInstTimeForIncrementedAcqWidth(Acquisition acquisition, RefinementParams refinement_params, double trial_acq_width_increment)
        {
            var start_and_stop_index = GetExpandedWidthStartStopIndices(acquisition, trial_acq_width_increment);
            // booked is recomputed from the acquisition's current window, so that window must
            // still be the one passed to UpdateInstTime, or slots are skipped or double-counted.
            var booked = GetAcqisitionStartAndStopIndex(acquisition);

            var precursor_acq_time = GetPrecursorAcqTime(acquisition, refinement_params);

            for (int i = start_and_stop_index.Min; i <= start_and_stop_index.Max; ++i)
                if (i < booked.Min || i > booked.Max)
                    InstrumentTimeMSec[i] = InstrumentTimeMSec[i] + precursor_acq_time;
        }
        /// <summary>
        /// Books each acquisition independently, so list order does not change the totals.
        /// </summary>
        public void AddAcquisitionList(List<Acquisition> acquisitions, RefinementParams refinement_params)
        {
            foreach (var acquisition in acquisitions)
                UpdateInstTime(acquisition, refinement_params);
        }
        /// <summary>
        /// Finds the busiest slot in the padded window and adds this acquisition's cost without
        /// booking it; for example, slots of 10, 25 and 18 ms with a 4 ms period give 29. If the
        /// index range is empty, the result is just the period.
        /// </summary>
        public double GetProspectiveInstTimeMSec(Acquisition acquisition, RefinementParams refinement_params)
        {
            var start_and_stop_index = GetAcqisitionStartAndStopIndex(acquisition);

            var precursor_acq_time = GetPrecursorAcqTime(acquisition, refinement_params);

            var max_time = 0.0;
            for (int i = start_and_stop_index.Min; i <= start_and_stop_index.Max; ++i)
            {
                max_time = Math.Max(max_time, InstrumentTimeMSec[i]);
            }

            return max_time + precursor_acq_time;
        }
        /// <summary>
        /// The busiest slot of the widened window once this acquisition's cost is on it; slots of
        /// the current window already hold that cost. The array is left unchanged.
        /// </summary>
        public double GetProspectiveInstTimeMSecExpandedAcqWidth(Acquisition acquisition, RefinementParams refinement_params, double trial_acq_width_increment)
        {
            var start_and_stop_index = GetExpandedWidthStartStopIndices(acquisition, trial_acq_width_increment);
            var booked = GetAcqisitionStartAndStopIndex(acquisition);

            var precursor_acq_time = GetPrecursorAcqTime(acquisition, refinement_params);

            // Starting the maximum at 0 means an empty index range returns 0, whereas
            // GetProspectiveInstTimeMSec returns the period in that case.
            var max_time = 0.0;
            for (int i = start_and_stop_index.Min; i <= start_and_stop_index.Max; ++i)
            {
                var own_time = (i < booked.Min || i > booked.Max) ? precursor_acq_time : 0.0;
                max_time = Math.Max(max_time, InstrumentTimeMSec[i] + own_time);
            }

            return max_time;
        }
    }
}
