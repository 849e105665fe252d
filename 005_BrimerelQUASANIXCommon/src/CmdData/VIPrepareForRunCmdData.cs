/*
 * Payload describing a run to prepare. It holds the raw, method and sample-list file names, the
 * sample-list row, a start mode, the vial, the injection volume and flags. FromDDI is initialized
 * to false, and the other members keep their type defaults until set.
 */
using Newtonsoft.Json;
using System;
using System.Runtime.Serialization;
using Brimerel.DDI.Data;

namespace Brimerel.QUASANIX.Common.CmdData
{
    [Serializable]
    [DataContract]
    public class VIPrepareForRunCmdData : QUASANIXCommandData
    {
        [DataMember]
        public bool FromDDI { get; set; } = false;

        [DataMember]
        public string RawFilename { get; set; }

        [DataMember]
        public string MethFilename { get; set; }

        [DataMember]
        public string SampleListFilename { get; set; }

        [DataMember]
        public Int32 SampleListRowIdx { get; set; }
        [DataMember]
        public int StartMode { get; set; }

        [DataMember]
        public string Vial { get; set; }
        [DataMember]
        public Double InjVolume { get; set; }
        [DataMember]
        public int Flags { get; set; }

        /// <summary>
        /// SampleData is left out of the contract, so only the SampleDataJson string crosses the
        /// wire. The object has to be turned into that string before sending and rebuilt from it
        /// after receipt.
        /// </summary>
        [IgnoreDataMember]
        public SampleData SampleData { get; set; }

        [DataMember]
        public string SampleDataJson { get; set; }
    }
}
