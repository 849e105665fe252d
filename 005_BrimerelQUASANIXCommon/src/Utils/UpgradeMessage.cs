namespace Brimerel.QUASANIX.Common.Utils
{
    /// <summary>
    /// UpgradeMessage
    /// </summary>
    public class UpgradeMessage
    {
        /// <summary>
        /// Message
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// UpgradeMessage Type
        /// </summary>
        public UpgradeMessageType Type { get; set; }

        /// <summary>
        /// UpgradeMessage
        /// </summary>
        public UpgradeMessage()
        {
            // A new message is a warning unless the caller sets Type.
            Type = UpgradeMessageType.Warning;
        }
    }
}
