/*
 * Payload for validating a method against a sample-list row, with a flag for DDI origin.
 */
using Newtonsoft.Json;
using System;
using System.Runtime.Serialization;
using Brimerel.DDI.Data;
namespace Brimerel.QUASANIX.Common.CmdData
{
    [Serializable]
    [DataContract]
    public class VIValidateMethodCmdData : QUASANIXCommandData
    {
        [DataMember]
        public string MethFilename { get; set; }

        [DataMember]
        public string SampleListFilename { get; set; }

        [DataMember]
        public int SampleListRowIdx { get; set; }

        [DataMember]
        public bool FromDDI { get; set; }

        /// <summary>
        /// SampleData is not part of the contract. Only its JSON form in SampleDataJson is
        /// transferred, so each side converts between the two.
        /// </summary>
        [IgnoreDataMember]
        public SampleData SampleData { get; set; }

        [DataMember]
        public string SampleDataJson { get; set; }
    }
}
