/*
 * String keys under which calibration scripts and extended data read and write Lua table fields.
 * Lua table keys are case-sensitive, so each value must match the script text exactly.
 */
using System;

namespace Brimerel.QUASANIX.Common.Lua
{
    public static class LuaKeys
    {
        #region Keys used in calibration Lua scripts

        public const string CalFileValues = "calFileValues";

        /// <summary>
        /// Capital "Result" here is a different key from EvalResult_Result's lowercase "result".
        /// </summary>
        public const string ExtendedResult = "Result";

        public const string CalibrationAction = "Action";

        public const string EvaluationResultTable = "evaluationResult";

        public const string ResultSummaryTable = "resultSummary";

        public const string EvalResult_GroupId = "groupID";

        public const string EvalResult_Name = "name";

        public const string EvalResult_ID = "id";

        public const string EvalResult_Result = "result";

        public const string EvalResult_Comment = "comment";

        public const string EvalResult_PrincipalValue = "principalValue";

        public const string EvalResult_PrincipalValueType = "principalValueType";

        public const string EvalResult_DataTable = "dataTable";

        public const string EvalResult_DataTable_Value = "value";

        public const string EvalResult_DataTable_Unit = "unit";

        #endregion

        #region Keys used for extended data

        public const string ExtdData_Tags = "tags";

        /// <summary>
        /// This has the same text, "value", as EvalResult_DataTable_Value, so the two constants
        /// name an identical key.
        /// </summary>
        public const string ExtdData_Value = "value";

        public const string ExtdData_Type = "type";

        public const string ExtdData_TableTitle = "tableTitle";

        #endregion
    }
}
