/*
 * Command payload carrying the method file name to validate.
 */
using System;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.CmdData
{
    [Serializable]
    [DataContract]
    public class ValidateMethodCmdData : QUASANIXCommandData
    {
        [DataMember]
        public string MethodFileName { get; set; }
    }
}
