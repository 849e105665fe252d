using System;

using Brimerel.QUASANIX.Common.SignalProcessing;

namespace RetentionTimeAlignment
{
    /// <summary>
    /// Counts consecutive good updates; after counts_for_large_step of them the step is multiplied,
    /// and any bad update resets the count to zero.
    /// </summary>
    public class ValidationAgentTimeStep
    {

        private float _time_step_multiplier;
        private int _counts_for_large_step;
        private int _good_count;

        public ValidationAgentTimeStep(float time_step_multiplier, int counts_for_large_step)
        {
            _time_step_multiplier = time_step_multiplier;
            _counts_for_large_step = counts_for_large_step;
            _good_count = 0;
        }

        private void UpdateStatus(bool is_good)
        {
            if (is_good)
            {
                ++_good_count;
            }
            else
            {
                _good_count = 0;
            }
        }

        public float GetTimeStep(bool is_good, float small_time_step)
        {
            UpdateStatus(is_good);

            // With the defaults 10 and 10, step 0.5 s stays 0.5 s for the first nine good updates
            // and becomes 5 s from the tenth on.
            return (_good_count < _counts_for_large_step) ? small_time_step : small_time_step * _time_step_multiplier;
        }
    }

    /// <summary>
    /// Smooths accepted shift estimates by moving the current estimates toward each valid raw
    /// estimate by at most one step.
    /// </summary>
    public class ValidationAgent
    {
        private const float DEFAULT_INITIAL_SHIFT_ESTIMATE_SEC = 0.0f;
        private const float DEFAULT_LARGE_STEP_SIZE_MULTIPLIER = 10f;
        private const int DEFAULT_STEPS_TO_USE_LARGE_STEP = 10;
        private float _current_time_shift_estimate_sec;
        private float _current_left_shift_estimate_sec;
        private float _current_right_shift_estimate_sec;
        private EstimationValidation.Validator _validator;
        private ValidationAgentTimeStep _agent_time_step = new ValidationAgentTimeStep(DEFAULT_LARGE_STEP_SIZE_MULTIPLIER, DEFAULT_STEPS_TO_USE_LARGE_STEP);
        public bool IsValid { get; set; }

        public ValidationAgent(ValidationParams validation_params, RealTimeParams real_time_params,
                                float initial_shift_estimate_sec = DEFAULT_INITIAL_SHIFT_ESTIMATE_SEC)
        {
            _validator = new EstimationValidation.Validator(validation_params, real_time_params);
            _current_time_shift_estimate_sec = initial_shift_estimate_sec;
            _current_left_shift_estimate_sec = initial_shift_estimate_sec;
            _current_right_shift_estimate_sec = initial_shift_estimate_sec;
        }

        public ValidationAgent()
        {
            _validator = new EstimationValidation.Validator();
            _current_time_shift_estimate_sec = 0;
            _current_left_shift_estimate_sec = 0;
            _current_right_shift_estimate_sec = 0;
        }

        /// <summary>
        /// This is the code that does the steps toward the raw estimates, if they are close enough.
        /// Note that unless we are using the large step, this code will always step toward the new
        /// value in small steps, so it will take a while to catch up (i.e. it will be slow to converge).
        /// </summary>
        /// <param name="raw_estimate"></param>
        /// <param name="current_estimate"></param>
        /// <param name="characteristic_step_sec"></param>
        /// <returns></returns>
        private float UpdateAnEstimate(float raw_estimate, float current_estimate, float characteristic_step_sec)
        {
            float delta = raw_estimate - current_estimate;
            float sign_delta = (delta < 0) ? -1 : 1;

            // Never oversteps: with delta 0.3 and step 1, the move is 0.3, landing exactly on the
            // raw value.
            float min_step = Math.Min(characteristic_step_sec, Math.Abs(delta));
            current_estimate += sign_delta * min_step;

            return current_estimate;
        }

        /// <summary>
        /// Update estimate given the raw metrics.
        /// Return the current metrics estimate.
        /// It also sets the estimates of the metrics to the current estimates.
        /// The internal raw estimates will be used to update the real value.
        /// </summary>
        /// <param name="metrics"></param>
        /// <returns></returns>
        public AlignmentMetrics UpdateEstimate(AlignmentMetrics metrics, float stepsize_sec)
        {
            var validation_result = _validator.IsValid(metrics);

            // Compared against ShiftEstimateSec on the incoming metrics, while the update below
            // moves toward RawEstimateSec.
            float time_estimate_diff = Math.Abs(metrics.ShiftEstimateSec - _current_time_shift_estimate_sec);

            // If the new estimate is close to the current one, then increase the step size to handle
            // sudden changes in drift rate. The wider the width of the apex, the more quickly
            // the algorithm seems to converge.
            float coherence_time_sec = _validator.RealTimeParams.TestChunkSize * stepsize_sec; // Needs to be close to old estimate
            // Only "good" updates grow the large-step streak; an estimate that passes validation
            // but lies far away still moves the estimate, by a small step only.
            bool is_good = validation_result.IsGood && time_estimate_diff < coherence_time_sec;

            // When things are good for awhile, a large step is used to converge more quickly
            // when there is a sudden change in drift rate.  It also allows us to recover more quickly from bad updates.
            var time_step = _agent_time_step.GetTimeStep(is_good, stepsize_sec);

            if (validation_result.IsGood)
            {
                _current_time_shift_estimate_sec = UpdateAnEstimate(metrics.RawEstimateSec, _current_time_shift_estimate_sec, time_step);
                _current_left_shift_estimate_sec = UpdateAnEstimate(metrics.ShiftEstimateLeftSec, _current_left_shift_estimate_sec, time_step);
                _current_right_shift_estimate_sec = UpdateAnEstimate(metrics.ShiftEstimateRightSec, _current_right_shift_estimate_sec, time_step);

                metrics.IsWellFormed = true;
                IsValid = true;
            }

            // Update the back the estimate to the current estimate.
            metrics.ShiftEstimateSec = _current_time_shift_estimate_sec;
            metrics.ShiftEstimateLeftSec = _current_left_shift_estimate_sec;
            metrics.ShiftEstimateRightSec = _current_right_shift_estimate_sec;

            return metrics;
        }
    }

    public enum ExtractionType
    {
        MS1Only,
        DIA,
        SelectedScans,
        AllScans
    };

    /// <summary>
    /// Used for parsing the csv statistics file after a simulation.
    /// </summary>
    enum MetricsColumn
    {
        RTSec = 0,
        NominalCenterSec,
        RawEstimateSec,
        ShiftEstimateSec,
        WidthSec,
        ShiftEstimateLeftSec,
        ShiftEstimateRightSec,
        IsWellFormed,
        ElapsedTimeMSec,
        ApexHeight
    }
}
