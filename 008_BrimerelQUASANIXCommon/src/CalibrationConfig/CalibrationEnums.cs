/*
 * Defines the calibration group IDs as plain int constants and the CalibrationProcedures flags
 * that CalibrationCommon maps them to. It also holds small enums for instrument type, operation
 * and polarity.
 */
using System;

namespace Brimerel.QUASANIX.Common.CalibrationConfig
{
    /// <summary>
    /// Calibration group IDs
    /// </summary>
    public static class CalibrationGroups
    {
        /// <summary>
        /// IDs run from 100 to 120 in order, with the all-groups ID set apart at 200.
        /// </summary>
        public const int GRP_TQ_ALL = 200;
        public const int GRP_SRC_MP_FREQ = 100;
        public const int GRP_SRC_OFFSETS = 101;
        public const int GRP_QUAD_MP_FREQ = 102;
        public const int GRP_QUAD_OFFSETS = 103;
        public const int GRP_QUAD_MASS = 104;
        public const int GRP_QUAD_RES = 105;
        public const int GRP_QUAD_MASS_AND_RES = 106;
        public const int GRP_OT_MP_FREQ = 107;
        public const int GRP_OT_CT_TRANSFER = 108;
        public const int GRP_OT_TRANSFER = 109;
        public const int GRP_OT_MASS = 110;
        public const int GRP_OT_HCD_ACTIVATION = 111;
        public const int GRP_IT_MP_FREQ = 112;
        public const int GRP_IT_HP_TRANSFER = 113;
        public const int GRP_IT_LP_TRANSFER = 114;
        public const int GRP_IT_ION_ACTIVATION = 115;
        public const int GRP_IT_ION_ISOLATION = 116;
        public const int GRP_IT_MASS = 117;
        public const int GRP_IT_RES = 118;
        public const int GRP_IT_MASS_AND_RES = 119;
        public const int GRP_IT_EMULT_GAIN = 120;
    }

    public enum CalibrationInstrumentType
    {
        Hyperion = 0,
        Calcium = 1,
    }

    public enum CalibrationOperation
    {
        Calibrate = 0,
        CheckCalibration = 1,
    }

    public enum CalibrationPolarity
    {
        Positive = 0,
        Negative = 1,
    }

    /// <summary>
    /// Every member except NONE is a distinct power of two, so procedures can be combined with |.
    /// For example, GRP_QUAD_MASS | GRP_QUAD_RES is 96, and ToString renders it as "GRP_QUAD_MASS,
    /// GRP_QUAD_RES".
    /// </summary>
    [Flags]
    public enum CalibrationProcedures
    {
        /// <summary>
        /// Because it is zero, NONE is contained in every value: x.HasFlag(NONE) is always true, so
        /// test for it with equality.
        /// </summary>
        NONE = 0,
        GRP_TQ_ALL = 1,
        GRP_SRC_MP_FREQ = 2,
        GRP_SRC_OFFSETS = 4,
        GRP_QUAD_MP_FREQ = 8,
        GRP_QUAD_OFFSETS = 16,
        GRP_QUAD_MASS = 32,
        GRP_QUAD_RES = 64,
        GRP_QUAD_MASS_AND_RES = 128,
        GRP_OT_MP_FREQ = 256,
        GRP_OT_CT_TRANSFER = 512,
        GRP_OT_TRANSFER = 1024,
        GRP_OT_MASS = 2048,
        GRP_OT_HCD_ACTIVATION = 4096,
        GRP_IT_MP_FREQ = 8192,
        GRP_IT_HP_TRANSFER = 16384,
        GRP_IT_LP_TRANSFER = 32768,
        GRP_IT_ION_ACTIVATION = 65536,
        GRP_IT_ION_ISOLATION = 131072,
        GRP_IT_MASS = 262144,
        GRP_IT_RES = 524288,
        GRP_IT_MASS_AND_RES = 1048576,
        GRP_IT_EMULT_GAIN = 2097152,
    }
}
