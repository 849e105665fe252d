namespace Brimerel.QUASANIX.Common.EvtData
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    using Brimerel.QUASANIX.Framework.Common;

    /// <summary>The license event data.</summary>
    [Serializable]
    [DataContract]
    public class LicenseEventData : QUASANIXEventData
    {
        /// <summary>Initializes a new instance of the <see cref="LicenseEventData" /> class.</summary>
        public LicenseEventData()
        {
            // The parameterless constructor leaves ClearLicense and LicenseExpired false and
            // RemovedList null. A data contract serializer skips constructors, so a deserialized
            // instance keeps whatever the sender set.
            this.LicenseText = string.Empty;
        }

        /// <summary>Initializes a new instance of the <see cref="LicenseEventData"/> class.</summary>
        /// <param name="licenseText">License string data to be accepted.</param>
        /// <param name="clear">To clear license or add it. True to clear</param>
        public LicenseEventData(string licenseText, bool clear = false)
        {
            // The text is stored as given, so a null argument stays null. It is not replaced with
            // an empty string the way the parameterless constructor does.
            this.LicenseText = licenseText;
            this.ClearLicense = clear;
            this.LicenseExpired = false;
        }

        /// <summary>Gets or sets the license text.</summary>
        [DataMember]
        public string LicenseText { get; set; }

        /// <summary>Gets or sets a value indicating whether clear license.</summary>
        [DataMember]
        public bool ClearLicense { get; set; }

        /// <summary>Gets or sets a value indicating whether license expired.</summary>
        [DataMember]
        public bool LicenseExpired { get; set; }

        /// <summary>Gets or sets the removed list.</summary>
        [DataMember]
        public List<string> RemovedList { get; set; }

        /// <summary>
        /// Serialized together with the other members, so both sides must agree on its meaning.
        /// </summary>
        [DataMember]
        public bool IsLicenseUpdated { get; set; }
    }
}
