using System;
using System.Runtime.Serialization;
using Brimerel.QUASANIX.Common.Config;
using Brimerel.QUASANIX.Common.Utils;

namespace Brimerel.QUASANIX.Common.CmdData
{
    /// <summary>
    /// Command Data specific to the InstrumentConfigCommand
    /// </summary>
    /// <seealso cref="QUASANIXCommandData" />
    [Serializable]
    [DataContract]
    public class InstrumentConfigCmdData : QUASANIXCommandData
    {
        /// <summary>
        /// Gets or sets the system information configuration.
        /// </summary>
        /// <value>
        /// The system information configuration.
        /// </value>
        [DataMember]
        public SysInfoConfiguration SysInfoConfiguration { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="InstrumentConfigCmdData"/> class.
        /// </summary>
        /// <param name="sysInfoConfiguration">The system information configuration.</param>
        public InstrumentConfigCmdData(SysInfoConfiguration sysInfoConfiguration)
        {
            // There is no parameterless constructor, so a serializer that needs one cannot create
            // this type that way; the configuration must be given at construction.
            this.SysInfoConfiguration = sysInfoConfiguration;
        }
    }
}
