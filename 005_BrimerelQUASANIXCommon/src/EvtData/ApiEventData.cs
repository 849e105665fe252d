/*
 * Event payload pairing an API event code with an optional raw byte buffer; the buffer defaults to
 * null and is set only at construction.
 */
using System;
using System.Runtime.Serialization;

using Brimerel.QUASANIX.Common.CmdData;

namespace Brimerel.QUASANIX.Common.EvtData
{
    [DataContract]
    [Serializable]
    public class ApiEventData : QUASANIXEventData
    {
        [DataMember]
        public eApiEvent Command { get; set; }

        [DataMember]
        public byte[] Data { get; private set; }

        public ApiEventData(eApiEvent command, byte[] data = null)
        {
            Command = command;
            Data = data;
        }
    }
}
