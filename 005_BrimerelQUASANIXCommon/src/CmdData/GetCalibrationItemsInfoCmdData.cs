/*
 * Adds a single polarity field to the base command data.
 */
using System;
using System.Runtime.Serialization;
using Brimerel.QUASANIX.Common.Config;
using Brimerel.QUASANIX.Common.Utils;

namespace Brimerel.QUASANIX.Common.CmdData
{
    /// <summary>
    /// DataMember on the public field includes the polarity in data-contract serialization.
    /// </summary>
    [Serializable]
    [DataContract]
    public class GetCalibrationItemsInfoCmdData : QUASANIXCommandData
    {
        /// <summary>
        /// The polarity.
        /// </summary>
        [DataMember]
        public ePolarity Polarity;
    }
}
