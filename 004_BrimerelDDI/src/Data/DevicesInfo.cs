/*
 * Describes devices for exchange: identity and version details per device, a variant that also
 * carries a connection token, and state snapshots ranging from a full detail view down to
 * status-only and state-only forms. DetailStateData gathers device status and state with the
 * active calibrations, diagnostics, commands and run queue, plus notification and busy-reason
 * messages.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Brimerel.DDI.Data
{
    /// <summary>
    /// Container for devices information
    /// </summary>
    [Serializable]
    [DataContract]
    public class DevicesInfo
    {
        [DataMember]
        [Required]
#pragma warning disable CA2227
        public List<DeviceInfo> Devices { get; set; }
#pragma warning restore CA2227
    }

    /// <summary>
    /// Represents device information
    /// </summary>
    [Serializable]
    [DataContract]
    public class DeviceInfo
    {
        [DataMember]
        [Required]
        public string DeviceKey { get; set; }
        [DataMember]
        [Required]
        public string SerialNumber { get; set; }
        [DataMember]
        [Required]
        public string Model { get; set; }
        [DataMember]
        public string ModelDisplayName { get; set; }
        [DataMember]
        [Required]
        public string Family { get; set; }
        [DataMember]
        [Required]
        public string Manufacturer { get; set; }
        [DataMember]
        [Required]
        public string DeviceType { get; set; }
        [DataMember]
        public string DeviceClass { get; set; }
        [DataMember]
        [Required]
        public string DDIOriginId { get; set; }
        [DataMember]
        public string ComputerName { get; set; }
        [DataMember]
        [Required]
        public DeviceVersions Versions { get; set; }
    }

    /// <summary>
    /// Represents device information with token for MQTT connection
    /// DDI 4.1 and later devices/services should either not use this class, or serialize/deserialize it using
    /// the DDI 4.1 device/service serializer
    /// </summary>
    [Serializable]
    [DataContract]
    public class DeviceInfoWithToken : DeviceInfo
    {
        [DataMember]
        public string Token { get; set; }

        /// <summary>
        /// Declaring the copying constructor below removes the implicit parameterless one, so it is
        /// written out here for code that builds the object empty and sets properties afterwards.
        /// </summary>
        public DeviceInfoWithToken()
        {

        }

        /// <summary>
        /// Builds the token variant from an existing DeviceInfo by assigning its properties one by
        /// one; any property added to DeviceInfo must also be added here, or it is left at its
        /// default.
        /// </summary>
        public DeviceInfoWithToken(DeviceInfo deviceInfo, string token)
        {
            if (deviceInfo == null)
            {
                // A null source fails here, before any property is read.
                throw new ArgumentNullException(nameof(deviceInfo));
            }

            DeviceKey = deviceInfo.DeviceKey;
            SerialNumber = deviceInfo.SerialNumber;
            Model = deviceInfo.Model;
            ModelDisplayName = deviceInfo.ModelDisplayName;
            Family = deviceInfo.Family;
            Manufacturer = deviceInfo.Manufacturer;
            DeviceType = deviceInfo.DeviceType;
            DeviceClass = deviceInfo.DeviceClass;
            DDIOriginId = deviceInfo.DDIOriginId;
            ComputerName = deviceInfo.ComputerName;
            Versions = deviceInfo.Versions;
            // The token is stored as given, with no null or empty check, unlike deviceInfo.
            Token = token;
        }
    }

    /// <summary>
    /// Represents detail device state
    /// </summary>
    [Serializable]
    [DataContract]
    public class DetailStateData
    {
        /// <summary>
        /// Status and DeviceState are nullable enums, so a payload omitting either fails [Required]
        /// validation rather than taking the enum's zero value.
        /// </summary>
        [DataMember]
        [Required]
        public DeviceStatus? Status { get; set; }
        [DataMember]
        [Required]
        public DeviceState? DeviceState { get; set; }
        /// <summary>
        /// Calibrations and diagnostics reuse the batch state shape, while commands use a list of
        /// individual action states.
        /// </summary>
        [DataMember]
        public BatchActionStateData ActiveCalibrations { get; set; }
        [DataMember]
        public BatchActionStateData ActiveDiagnostics { get; set; }
        [DataMember]
        public ActiveActionsStateData ActiveCommands { get; set; }
        [DataMember]
        public RunQueueStatus ActiveRunQueueStatus { get; set; }
        [DataMember]
#pragma warning disable CA2227
        public List<MessageData> Notifications { get; set; }
        [DataMember]
        public List<MessageData> BusyReasonMessages { get; set; }
#pragma warning restore CA2227
    }

    /// <summary>
    /// Pairs whether the run queue is active with a ListOfSampleStates for its active samples.
    /// </summary>
    [Serializable]
    [DataContract]
    public class RunQueueStatus
    {
        [DataMember]
        public bool IsQueueActive { get; set; }
        [DataMember]
        public ListOfSampleStates ActiveSampleStates { get; set; }
    }
    /// <summary>
    /// Represents minimal device status data
    /// </summary>
    [Serializable]
    [DataContract]
    public class DeviceStatusData
    {
        /// <summary>
        /// Carries only the status and its notifications, a lighter form than DetailStateData when
        /// state and active work are not needed.
        /// </summary>
        [DataMember]
        [Required]
        public DeviceStatus? Status { get; set; }
        [DataMember]
        public List<MessageData> Notifications { get; set; }
    }

    /// <summary>
    /// Represents minimal device state data
    /// </summary>
    [Serializable]
    [DataContract]
    public class DeviceStateData
    {
        [DataMember]
        [Required]
        public DeviceState? DeviceState { get; set; }
    }
}
