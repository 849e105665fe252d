/*
 * Lists system states as a byte-backed enum, so every value must fit 0 to 255. DataContract and
 * EnumMember let the data contract serializer carry each state by its member name. Description
 * attributes give display text only to the members that have one.
 */
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.Ursa
{
    [DataContract]
    public enum UrsaSystemState : byte
    {
        [EnumMember] [Description("Unknown")] UNKNOWN = 0,
        [EnumMember] [Description("Startup")] STARTUP = 1,
        /// <summary>
        /// PREPARING, like several later members, has no Description attribute, so any lookup of
        /// that attribute finds none here.
        /// </summary>
        [EnumMember] PREPARING = 2,
        [EnumMember] [Description("Waiting for initialization")] WAIT_FOR_INITIALIZATION = 3,
        [EnumMember] [Description("Initializing")] INITIALIZING = 4,
        [EnumMember] [Description("Idle")] IDLE = 5,
        [EnumMember] [Description("Priming")] PRIMING = 6,
        [EnumMember] READY_FOR_DOWNLOAD = 7,
        [EnumMember] DOWNLOADING = 8,
        [EnumMember] DOWNLOAD_COMPLETE = 9,
        [EnumMember] PREPARING_FOR_RUN = 10,
        [EnumMember] USER_REPLACING_CASSETTE = 11,
        [EnumMember] USER_PLACING_CASSETTE = 12,
        [EnumMember] USER_ROTATING_CASSETTE = 13,
        [EnumMember] READY_FOR_RUN = 14,
        [EnumMember] RUNNING = 15,
        [EnumMember] WAITING_FOR_CONTACT_CLOSURE = 16,
        [EnumMember] CONTACT_CLOSURE = 17,
        [EnumMember] DEMO = 18,
        [EnumMember] [Description("Load")] LOAD = 19,
        [EnumMember] [Description("Unload")] UNLOAD = 20,
        [EnumMember] [Description("Read Barcode")] READ_BARCODES = 21,
        [EnumMember] [Description("Diagnostics")] DIAGNOSTICS = 22,
        [EnumMember] [Description("Calibration")] CALIBRATION = 23,
        [EnumMember] [Description("Reboot needed for calibration")] CALIBRATION_REBOOT_NEEDED = 24,
        [EnumMember] [Description("Autodetect")] AUTODETECT = 25,
        [EnumMember] [Description("Interlock open")] INTERLOCK_HALT = 26,
        [EnumMember] [Description("Error")] ERROR = 27,
        /// <summary>
        /// Its value of 28 equals the count of states 0 through 27 above it, so keeping it a count
        /// means raising it whenever a state is added before it.
        /// </summary>
        [EnumMember] NUM_MASTER_STATES = 28,
    }
}
