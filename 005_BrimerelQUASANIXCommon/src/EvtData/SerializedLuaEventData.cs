namespace Brimerel.QUASANIX.Common.EvtData
{
    using System;

    using System.Runtime.Serialization;

    using Brimerel.QUASANIX.Framework.Common;

    /// <summary>
    /// Class to store a lua function name together with its serialized data.
    /// </summary>
    [Serializable]
    [DataContract]
    public class SerializedLuaEventData : QUASANIXEventData
    {
        /// <summary>
        /// Gets or sets the serialized lua data object
        /// </summary>
        [DataMember]
        public string SerializedLuaData { get; set; }

        /// <summary>
        /// Gets or sets the function name
        /// </summary>
        [DataMember]
        public string FunctionName { get; set; }

        /// <summary>
        /// Both values are stored as given, with no check for null or empty.
        /// </summary>
        public SerializedLuaEventData(string functionName, string data)
        {
            this.FunctionName = functionName;
            this.SerializedLuaData = data;
        }
    }
}
