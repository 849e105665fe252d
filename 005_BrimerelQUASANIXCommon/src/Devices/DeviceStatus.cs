using System;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.Devices
{
    /// <summary>
    /// Details all parameter's status of a device.
    /// </summary>
    [Serializable]
    [DataContract]
    public struct DeviceStatus
    {
        /// <summary>
        /// Name of the parameter.
        /// </summary>
        [DataMember]
        public string Name;

        /// <summary>
        /// Value String of the parameter.
        /// </summary>
        [DataMember]
        public string ValueString;

        /// <summary>
        /// index of the parameter in the values list.
        /// </summary>
        [DataMember]
        public int Index;

        /// <summary>
        /// status of the parameter.
        /// </summary>
        [DataMember]
        public DeviceStatusType Status;
    }

    /// <summary>
    /// Enumerates all possible statuses parameter.
    /// </summary>
    [Serializable]
    [DataContract(Name = "DeviceStatusType")]
    public enum DeviceStatusType
    {
        /// <summary>
        /// Not yet tested.
        /// </summary>
        [EnumMember]
        Not_Tested = -1,

        /// <summary>
        /// In range.
        /// </summary>
        [EnumMember]
        In_Range,

        /// <summary>
        /// Stabilizing.
        /// </summary>
        [EnumMember]
        Stabilizing,

        /// <summary>
        /// Out of range.
        /// </summary>
        [EnumMember]
        Out_Of_Range,

        /// <summary>
        /// Device does not exist (is not installed in instrument).
        /// </summary>
        [EnumMember]
        Non_Existing_Device,
    }

    /// <summary>
    /// Enumerates instrument states by analysis states of a device.
    /// </summary>
    [DataContract]
    public enum InstrumentAnalysisState
    {
        /// <summary>
        /// Unknown, for example no response received.
        /// </summary>
        [EnumMember]
        Unknown = -1,
        /// <summary>
        /// Idling.
        /// </summary>
        [EnumMember]
        Idling,
        /// <summary>
        /// Waiting for contact closure.
        /// </summary>
        [EnumMember]
        Waiting_For_Contact_Closure,
        /// <summary>
        /// Acquiring.
        /// </summary>
        [EnumMember]
        Acquiring,
        /// <summary>
        /// Stop pending.
        /// </summary>
        [EnumMember]
        Stop_Pending,
        /// <summary>
        /// Pending.
        /// </summary>
        [EnumMember]
        Pending,
        /// <summary>
        /// Paused.
        /// </summary>
        [EnumMember]
        Paused,
        /// <summary>
        /// Waiting for inlet unit.
        /// </summary>
        [EnumMember]
        Waiting_For_Inlet,
        /// <summary>
        /// Downloading experiment.
        /// </summary>
        [EnumMember]
        Downloading,
        /// <summary>
        /// Number of states.
        /// </summary>
        [EnumMember]
        Num_Analysis_States,
    }

    /// <summary>
    /// Defines states of a system.
    /// </summary>
    [DataContract]
    public enum SystemState
    {
        /// <summary>
        /// Status is currently unknown, indeterminate.
        /// </summary>
        [EnumMember]
        Unknown = -1,
        /// <summary>
        /// System is Off.
        /// </summary>
        [EnumMember]
        Off,
        /// <summary>
        /// System is On.
        /// </summary>
        [EnumMember]
        On,
        /// <summary>
        /// System is in standby.
        /// </summary>
        [EnumMember]
        Standby = 3,
        /// <summary>
        /// System is forced off.
        /// </summary>
        [EnumMember]
        ForceOff = 10,
        /// <summary>
        /// System is forced Standby.
        /// </summary>
        [EnumMember]
        ForceStandby,
    }
}
