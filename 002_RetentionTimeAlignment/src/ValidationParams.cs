/*
 * Holds the thresholds an alignment estimate is validated against: a start-time window, a width
 * threshold and a status, plus a fixed apex height threshold. Instances come from explicit values,
 * a copy, or a FlatBuffers table, and go back out through GetFlatBuffer. Equality compares the
 * four settable values with a small tolerance.
 */
using System;

using Brimerel.QUASANIX.Common.SignalProcessing;

namespace RetentionTimeAlignment
{
    public class ValidationParams
    {
        private const float DEFAULT_APEX_HEIGHT_THRESHOLD = 0.8f;
        private const float DEFAULT_WIDTH_THRESHOLD = 1e6f; // Overridden by estimation

        // Overridden by estimation
        public ValidationParams()
        {
        }

        public float MinStartTimeSec { get; set; }
        public float MaxStartTimeSec { get; set; }
        public float WidthThresholdSec { get; set; } = DEFAULT_WIDTH_THRESHOLD;
        /// <summary>
        /// Get-only and fixed at 0.8; copies, FlatBuffers and equality all leave it out.
        /// </summary>
        public float ApexHeightThreshold { get; } = DEFAULT_APEX_HEIGHT_THRESHOLD;
        /// <summary>
        /// Defaults to Ok, the enum's 0 value.
        /// </summary>
        public RTSerialization.FBThresholdStatus ThresholdStatus { get; set; }

        public ValidationParams(float min_start_time_sec, float max_start_time_sec, float width_threshold_sec, RTSerialization.FBThresholdStatus threshold_status)
        {
            MinStartTimeSec = min_start_time_sec;
            MaxStartTimeSec = max_start_time_sec;
            WidthThresholdSec = width_threshold_sec;
            ThresholdStatus = threshold_status;
        }

        public ValidationParams(ValidationParams rhs)
        {
            MinStartTimeSec = rhs.MinStartTimeSec;
            MaxStartTimeSec = rhs.MaxStartTimeSec;
            WidthThresholdSec = rhs.WidthThresholdSec;
            ThresholdStatus = rhs.ThresholdStatus;
        }

        /// <summary>
        /// Reads the same four fields GetFlatBuffer writes, so a round trip keeps them.
        /// </summary>
        public ValidationParams(RTSerialization.FBValidationParams fb_params)
        {
            MinStartTimeSec = fb_params.MinStartTimeSec;
            MaxStartTimeSec = fb_params.MaxStartTimeSec;
            WidthThresholdSec = fb_params.WidthThresholdSec;
            ThresholdStatus = fb_params.ThresholdStatus;
        }

        public Google.FlatBuffers.Offset<RTSerialization.FBValidationParams> GetFlatBuffer(Google.FlatBuffers.FlatBufferBuilder builder)
        {
            return RTSerialization.FBValidationParams.CreateFBValidationParams(builder, MinStartTimeSec, MaxStartTimeSec,
                                                                                WidthThresholdSec, ThresholdStatus);
        }

        public static bool operator ==(ValidationParams a1, ValidationParams a2)
        {
            // Casts to object so the null tests use reference equality instead of recursing into
            // this operator; two nulls are equal.
            if ((object)a1 == null)
            {
                return (object)a2 == null;
            }

            return a1.Equals(a2);
        }

        public static bool operator !=(ValidationParams a1, ValidationParams a2)
        {
            return !(a1 == a2);
        }

        public override bool Equals(object obj)
        {
            // Requires the exact same runtime type, so a subclass instance never equals a base
            // instance.
            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }

            ValidationParams p = (ValidationParams)obj;

            // Each time and width must agree within 0.0001 as Utilities.NearlyEqual judges it, and
            // the status must match exactly.
            return (Utilities.NearlyEqual(this.MinStartTimeSec, p.MinStartTimeSec, 0.0001f)
                        && Utilities.NearlyEqual(this.MaxStartTimeSec, p.MaxStartTimeSec, 0.0001f)
                        && Utilities.NearlyEqual(this.WidthThresholdSec, p.WidthThresholdSec, 0.0001f)
                        && this.ThresholdStatus == p.ThresholdStatus);
        }

        public override int GetHashCode()
        {
            // XORs the hashes of the four fields that Equals compares.
            return MinStartTimeSec.GetHashCode() ^ MaxStartTimeSec.GetHashCode() ^ WidthThresholdSec.GetHashCode() ^ ThresholdStatus.GetHashCode();
        }
    }
}
