/*
 * Names the endpoint strings for discover, configure, monitor, control, run and webhooks; none of
 * them is required.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Brimerel.DDI.Data
{
    [System.Serializable]
	[DataContract]
    public class EndpointData
	{
		[DataMember]
        public string Discover { get; set; }

		[DataMember]
        public string Configure { get; set; }

		[DataMember]
        public string Monitor { get; set; }
        
		[DataMember]
        public string Control { get; set; }

		[DataMember]
        public string Run { get; set; }

		[DataMember]
        public string Webhooks { get; set; }
        
        /// <summary>
        /// Further endpoints, keyed by name; this stays null unless a caller assigns it.
        /// </summary>
        [DataMember]
        public Dictionary<string, string> AdditionalEndpoints { get; set; }
	}
}
