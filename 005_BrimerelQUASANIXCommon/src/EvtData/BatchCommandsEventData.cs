/*
 * Carries a batch of commands as serializable event data. One BatchCommandsEventData holds the
 * batch-level IDs, command type and status. Its Commands list holds BatchCommandData entries, and
 * each entry has its own target ID, command item, optional status and return values.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Brimerel.QUASANIX.Common.Commands;
using Brimerel.QUASANIX.Framework.Common;

namespace Brimerel.QUASANIX.Common.EvtData
{
    [Serializable, DataContract]
    public class BatchCommandsEventData : DataStoreEventData
    {
        /// <summary>
        /// Starts as an empty list, so a newly constructed instance has no commands rather than
        /// null.
        /// </summary>
        [DataMember]
        public List<BatchCommandData> Commands { get; set; } = new List<BatchCommandData>();

        [DataMember]
        public Guid BatchInstanceID { get; set; }

        [DataMember]
        public Guid ReportID { get; set; }

        [DataMember]
        public CommandType CommandType { get; set; }

        [DataMember]
        public CommandStatus Status { get; set; }

        /// <summary>
        /// Returns false for every argument, including this same instance.
        /// </summary>
        public override bool IsDataEqual(EventData data)
        {
            return false;
        }
    }

    [Serializable]
    [DataContract]
    public class BatchCommandData
    {
        [DataMember]
        public string DDIFullyQualifiedID { get; set; }

        [DataMember]
        public CmdItem CmdItem { get; set; }

        [DataMember]
        public Guid CmdDataID { get; set; } = Guid.Empty;

        /// <summary>
        /// Nullable, so an entry can carry no status of its own, apart from the batch-level Status.
        /// </summary>
        [DataMember]
        public CommandStatus? Status { get; set; }

        [DataMember]
        public List<CommandReturnValue> ReturnValues { get; set; }
    }
}
