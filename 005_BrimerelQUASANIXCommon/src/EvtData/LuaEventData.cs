namespace Brimerel.QUASANIX.Common.EvtData
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    using Brimerel.QUASANIX.Framework.Common;

    /// <summary>The lua value.</summary>
    [Serializable]
    [DataContract]
    public class LuaValue
    {
        /// <summary>Initializes a new instance of the <see cref="LuaValue" /> class.</summary>
        public LuaValue()
        {
        }

        /// <summary>Initializes a new instance of the <see cref="LuaValue" /> class.</summary>
        /// <param name="val">The command return value.</param>
        public LuaValue(CommandReturnValue val)
        {
            // Copies the three scalar members. Children is left null. Throws if val is null.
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

        /// <summary>Gets or sets the children.</summary>
        [DataMember]
        public List<LuaValue> Children;
    }

    /// <summary>The func return event data.</summary>
    [Serializable]
    [DataContract]
    public class FuncReturnEventData : QUASANIXEventData
    {
        /// <summary>Initializes a new instance of the <see cref="FuncReturnEventData" /> class.</summary>
        public FuncReturnEventData()
        {
            // Starts with an empty list. The other constructor keeps the caller's list as it is,
            // including null.
            this.Values = new List<LuaValue>();
        }

        /// <summary>Initializes a new instance of the <see cref="FuncReturnEventData" /> class.</summary>
        /// <param name="vals">The values.</param>
        public FuncReturnEventData(List<LuaValue> vals)
        {
            this.Values = vals;
        }

        /// <summary>Gets or sets the name of the function.</summary>
        [DataMember]
        public string FuncName { get; set; }

        /// <summary>Gets or sets the raw value.</summary>
        [DataMember]
        public string RawValue { get; set; }

        /// <summary>Gets or sets the result values.</summary>
        [DataMember]
        public List<LuaValue> Values { get; set; }
    }
}
