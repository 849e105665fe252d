namespace Brimerel.QUASANIX.Common.EvtData
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    using Brimerel.QUASANIX.Common.Commands;
    using Brimerel.QUASANIX.Framework.Common;

    /// <summary>The command return value.</summary>
    [Serializable]
    [DataContract]
    public class CommandReturnValue
    {
        /// <summary>Initializes a new instance of the <see cref="CommandReturnValue" /> class.</summary>
        public CommandReturnValue()
        {
        }

        /// <summary>Initializes a new instance of the <see cref="CommandReturnValue" /> class.</summary>
        /// <param name="val">The lua value.</param>
        public CommandReturnValue(LuaValue val)
        {
            this.Name = val.Name;
            this.Value = val.Value;
            this.StringValue = val.StringValue;
        }

        /// <summary>Gets or sets the name.</summary>
        [DataMember]
        public string Name;

        /// <summary>Gets or sets the value.</summary>
        [DataMember]
        public double Value;

        /// <summary>Gets or sets the string value.</summary>
        [DataMember]
        public string StringValue;
    }

    /// <summary>The command event data.</summary>
    [Serializable]
    [DataContract]
    public class CommandEventData : QUASANIXEventData
    {
        /// <summary>
        /// Field, not property. It is serialized like the properties below.
        /// </summary>
        [DataMember]
        public ClientIdentifier ClientID;

        /// <summary>Gets or sets the type.</summary>
        [DataMember]
        public CommandType CmdType { get; set; }

        /// <summary>Gets or sets the command item.</summary>
        [DataMember]
        public CmdItem CmdItem { get; set; }

        /// <summary>Gets or sets the status.</summary>
        [DataMember]
        public CommandStatus Status { get; set; }

        /// <summary>Gets or sets the batch item ID.</summary>
        [DataMember]
        public Guid BatchInstanceID { get; set; } = Guid.Empty;

        /// <summary>Gets or sets the cmd data ID</summary>
        [DataMember]
        public Guid CmdDataID{ get; set; } = Guid.Empty;
    }

    /// <summary>The command param event data.</summary>
    [Serializable]
    [DataContract]
    public class CommandParamEventData : CommandEventData
    {
        /// <summary>Initializes a new instance of the <see cref="CommandParamEventData" /> class.</summary>
        public CommandParamEventData()
        {
            // Starts with an empty list so callers can add parameters without a null check.
            this.Param = new List<CmdItemParam>();
        }

        /// <summary>Gets or sets the param.</summary>
        [DataMember]
        public List<CmdItemParam> Param { get; set; }
    }

    /// <summary>The command complete event data.</summary>
    [Serializable]
    [DataContract]
    public class CommandCompleteEventData : CommandEventData
    {
        /// <summary>Initializes a new instance of the <see cref="CommandCompleteEventData" /> class.</summary>
        public CommandCompleteEventData()
        {
            // Starts with an empty list, so a result with no values has zero entries rather than
            // null.
            this.Values = new List<CommandReturnValue>();
        }

        /// <summary>Gets or sets the result values.</summary>
        [DataMember]
        public List<CommandReturnValue> Values { get; set; }

        /// <summary>Gets or sets the raw value.</summary>
        [DataMember]
        public string RawValue { get; set; }
    }

    /// <summary>The command items event data.</summary>
    [Serializable]
    [DataContract]
    public class CommandItemsEventData : QUASANIXEventData
    {
        /// <summary>Initializes a new instance of the <see cref="CommandItemsEventData" /> class.</summary>
        public CommandItemsEventData()
        {
            // Starts empty. The derived request type inherits this.
            this.CommandItems = new List<CmdItemsInfo>();
        }

        /// <summary>Gets or sets the command items.</summary>
        [DataMember]
        public List<CmdItemsInfo> CommandItems;
    }

    /// <summary>The command items request event data.</summary>
    [Serializable]
    [DataContract]
    public class GetCommandItemsEventData : CommandItemsEventData
    {
    }
}
