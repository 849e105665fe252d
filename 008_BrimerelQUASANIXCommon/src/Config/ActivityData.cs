#region Using Directives

using System.ComponentModel;
using System.Runtime.Serialization;

#endregion

namespace Brimerel.QUASANIX.Common.Config
{
    /// <summary>
    /// Enumeration for the result of the activity
    /// </summary>
    [DataContract]
    public enum ActivityResult
    {
        /// <summary>
        /// Activity is aborted due to some external trigger.
        /// </summary>
        [EnumMember]
        [Description("Aborted")]
        Aborted = -1,

        /// <summary>
        /// Activity has failed to perform significantly.
        /// </summary>
        [EnumMember]
        [Description("Failed")]
        Failed = 0,

        /// <summary>
        /// Activity has passed with flying colors.
        /// </summary>
        [EnumMember]
        [Description("Passed")]
        Passed = 1,

        /// <summary>
        /// Activity has failed with unknown result.
        /// </summary>
        [EnumMember]
        [Description("Unknown")]
        Unknown = 2,
    }

    /// <summary>
    /// Enumeration that determines additional status of activity result
    /// </summary>
    [DataContract]
    public enum ExtendedActivityResult
    {
        /// <summary>
        /// Activity is aborted due to some external trigger.
        /// </summary>
        [EnumMember]
        [Description("Aborted")]
        Abort = -1,

        /// <summary>
        /// Activity has failed to perform significantly.
        /// </summary>
        [EnumMember]
        [Description("Failed")]
        Fail = 0,

        /// <summary>
        /// Activity has passed with flying colors.
        /// </summary>
        [EnumMember]
        [Description("Passed")]
        Success = 1,

        /// <summary>
        /// Activity has failed with unknown result.
        /// </summary>
        [EnumMember]
        [Description("Unknown Error")]
        Error = 2,

        /// <summary>
        /// Activity has failed because of spray stability check
        /// </summary>
        [EnumMember]
        [Description("Spray Stability Failed")]
        SprayStabilityFailure = 3,

        /// <summary>
        /// Activity has failed because of calibration mix evaluation
        /// </summary>
        [EnumMember]
        [Description("Calmix Evaluation Failed")]
        CalMixEvalFailure = 4,

        /// <summary>
        /// Diagnostic Mass Calibration Failed
        /// </summary>
        [EnumMember]
        [Description("Diagnostic Failed")]
        DiagRunFail = 5,

        /// <summary>
        /// Diagnostic Mass Calibration Passed
        /// </summary>
        [EnumMember]
        [Description("Diagnostic Passed")]
        DiagRunPass = 6,

        /// <summary>
        /// Insufficient FlexMix CalMix dilution
        /// </summary>
        [EnumMember]
        [Description("Not enough flex mix to continue")]
        NotEnoughFlexMix = 7,

        /// <summary>
        /// Activity has failed because precondition check failed
        /// </summary>
        [EnumMember]
        [Description("Precondition Check Failed")]
        PreconditionFailure = 8
    }
}
