namespace Brimerel.QUASANIX.Common.EvtData
{
    using Brimerel.QUASANIX.Common;
    using Brimerel.QUASANIX.Common.EvtData;
    using Brimerel.QUASANIX.Framework.Common;

    /// <summary>
    /// Data class related with SystemInformation and sent to the default case of RaiseEvent.
    /// </summary>
    public class SystemInformationBootEventData : QUASANIXEventData
    {
        /// <summary>
        /// Gets or sets the SerialNumber
        /// </summary>
        public string SerialNumber { get; set; }

        /// <summary>
        /// Gets or sets the IsSet
        /// </summary>
        public bool IsSet { get; set; }

        /// <summary>
        /// Gets or sets the PartNumber
        /// </summary>
        public string PartNumber { get; set; }
    }
}
