/*
 * Carries a list of command items on top of the base command data.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Brimerel.QUASANIX.Common.Commands;

namespace Brimerel.QUASANIX.Common.CmdData
{
    /// <summary>
    /// CommandItems starts null, since nothing here creates the list.
    /// </summary>
    [Serializable]
    [DataContract]
    public class GetCommandItemsCmdData : QUASANIXCommandData
    {
        /// <summary>
        /// The command items.
        /// </summary>
        [DataMember]
        public List<CmdItem> CommandItems;
    }
}
