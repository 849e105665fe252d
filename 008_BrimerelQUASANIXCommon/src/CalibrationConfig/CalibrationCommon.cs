/*
 * Translates a numeric calibration group ID into the matching flag of CalibrationProcedures. The
 * ID is compared against each CalibrationGroups constant in turn, and the flag with the same name
 * is returned. The two tables must therefore be kept in step: a new group needs a constant in each
 * and one more line here.
 */
namespace Brimerel.QUASANIX.Common.CalibrationConfig
{
    public static class CalibrationCommon
    {
        /// <summary>
        /// Maps a calibration group ID to its calibration procedure flag
        /// </summary>
        /// <param name="groupID">The calibration group ID</param>
        /// <returns>The matching procedure, or NONE if the group is unknown</returns>
        public static CalibrationProcedures GetProcedureFromGroupID(double groupID)
        {
            // The int constants convert exactly to double, so only whole values can match. For
            // example, 104.0 matches GRP_QUAD_MASS and returns flag 32, while 104.5 matches
            // nothing. Group numbers and flag values are unrelated: group 200 maps to flag 1.
            if (groupID == CalibrationGroups.GRP_TQ_ALL) return CalibrationProcedures.GRP_TQ_ALL;
            if (groupID == CalibrationGroups.GRP_SRC_MP_FREQ) return CalibrationProcedures.GRP_SRC_MP_FREQ;
            if (groupID == CalibrationGroups.GRP_SRC_OFFSETS) return CalibrationProcedures.GRP_SRC_OFFSETS;
            if (groupID == CalibrationGroups.GRP_QUAD_MP_FREQ) return CalibrationProcedures.GRP_QUAD_MP_FREQ;
            if (groupID == CalibrationGroups.GRP_QUAD_OFFSETS) return CalibrationProcedures.GRP_QUAD_OFFSETS;
            if (groupID == CalibrationGroups.GRP_QUAD_MASS) return CalibrationProcedures.GRP_QUAD_MASS;
            if (groupID == CalibrationGroups.GRP_QUAD_RES) return CalibrationProcedures.GRP_QUAD_RES;
            if (groupID == CalibrationGroups.GRP_QUAD_MASS_AND_RES) return CalibrationProcedures.GRP_QUAD_MASS_AND_RES;
            if (groupID == CalibrationGroups.GRP_OT_MP_FREQ) return CalibrationProcedures.GRP_OT_MP_FREQ;
            if (groupID == CalibrationGroups.GRP_OT_CT_TRANSFER) return CalibrationProcedures.GRP_OT_CT_TRANSFER;
            if (groupID == CalibrationGroups.GRP_OT_TRANSFER) return CalibrationProcedures.GRP_OT_TRANSFER;
            if (groupID == CalibrationGroups.GRP_OT_MASS) return CalibrationProcedures.GRP_OT_MASS;
            if (groupID == CalibrationGroups.GRP_OT_HCD_ACTIVATION) return CalibrationProcedures.GRP_OT_HCD_ACTIVATION;
            if (groupID == CalibrationGroups.GRP_IT_MP_FREQ) return CalibrationProcedures.GRP_IT_MP_FREQ;
            if (groupID == CalibrationGroups.GRP_IT_HP_TRANSFER) return CalibrationProcedures.GRP_IT_HP_TRANSFER;
            if (groupID == CalibrationGroups.GRP_IT_LP_TRANSFER) return CalibrationProcedures.GRP_IT_LP_TRANSFER;
            if (groupID == CalibrationGroups.GRP_IT_ION_ACTIVATION) return CalibrationProcedures.GRP_IT_ION_ACTIVATION;
            if (groupID == CalibrationGroups.GRP_IT_ION_ISOLATION) return CalibrationProcedures.GRP_IT_ION_ISOLATION;
            if (groupID == CalibrationGroups.GRP_IT_MASS) return CalibrationProcedures.GRP_IT_MASS;
            if (groupID == CalibrationGroups.GRP_IT_RES) return CalibrationProcedures.GRP_IT_RES;
            if (groupID == CalibrationGroups.GRP_IT_MASS_AND_RES) return CalibrationProcedures.GRP_IT_MASS_AND_RES;
            if (groupID == CalibrationGroups.GRP_IT_EMULT_GAIN) return CalibrationProcedures.GRP_IT_EMULT_GAIN;

            // Each check returns a single flag, so the result is never a combination of flags. Any
            // ID other than 100 to 120 or 200, including NaN, ends here.
            return CalibrationProcedures.NONE;
        }
    }
}
