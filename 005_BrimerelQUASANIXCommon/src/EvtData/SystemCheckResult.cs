using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.EvtData
{
    /// <summary>
    /// Enumerates the results of a SystemCheck action.
    /// </summary>
    [DataContract]
    public enum SystemCheckResult
    {
        /// <summary>
        /// SystemCheck did not finish or terminated due to fatal error.
        /// </summary>
        [EnumMember]
        Abort = -1,

        /// <summary>
        /// SystemCheck run failed but instrument can run in degraded mode.
        /// </summary>
        [EnumMember]
        Failed = 0,

        /// <summary>
        /// SystemCheck passed successfully.
        /// </summary>
        [EnumMember]
        Passed = 1,

        /// <summary>
        /// SystemCheck failed but was corrected from within the service toolbox.
        /// </summary>
        [EnumMember]
        Corrected = 2
    }

    /// <summary>
    /// Enumerates the results of the system cooldown
    /// </summary>
    [DataContract]
    public enum SystemCooldownResult
    {
        // Center these enumerators
#pragma warning disable SA1201
        /// <summary>
        /// No problems
        /// </summary>
        [EnumMember]
        Passed = 0,

        /// <summary>
        /// Some problems, but cooldown was successful. The temperatures could not be matched, but came close enough.
        /// </summary>
        [EnumMember]
        Failed = 1,

        /// <summary>
        /// Cooldown failed. The temperatures are too far off their targets.
        /// </summary>
        [EnumMember]
        Abort,
#pragma warning restore SA1201
    }
}
