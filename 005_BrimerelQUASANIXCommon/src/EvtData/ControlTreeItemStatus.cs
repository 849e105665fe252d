using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.EvtData
{
    /// <summary>
    /// Control tree item status.
    /// </summary>
    [DataContract]
    public enum ControlTreeItemStatus
    {
        /// <summary>
        /// Usually followed by static error message like "ERROR;Calibration failed".
        /// </summary>
        [EnumMember]
        StatusUnknown = -1,

        /// <summary>
        /// Status is OK.
        /// </summary>
        [EnumMember]
        StatusOk = 0,

        /// <summary>
        /// is for example used to send warning messages to the user interface. Usually followed by a message like "INFO;Actual value is too high". The unit is already set to ready but an information message is shown. This would only be sent to the user if checkbox is enabled.
        /// </summary>
        [EnumMember]
        StatusInfo = 1,

        /// <summary>
        /// is for example used to send warning messages to the user interface. Usually followed by a message like "WARNING;Actual value is too high". The unit is already set to ready but a warning message is shown. This would only be sent to the user if checkbox is enabled.
        /// </summary>
        [EnumMember]
        StatusWarning = 2,

        /// <summary>
        /// is for example used to send error messages to the user interface.
        /// </summary>
        [EnumMember]
        StatusError = 3,

        /// <summary>
        /// is used, if the process is not able to recover from an error. It is for example used to send error messages to the user interface.
        /// </summary>
        [EnumMember]
        StatusFatal = 4,

        /// <summary>
        /// Masking out the upper bit.
        /// </summary>
        [EnumMember]
        Mask = 0x7fffffff,

        /// <summary>
        /// If activated on the Itemstatus or the Messagestatus level, this activates message-boxes as output option for messages.
        /// </summary>
        [EnumMember]
        ShowMessageBox = unchecked((int)0x80000000)
    }
}
