using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Brimerel.DDI.Data
{
    /// <summary>
    /// Represents a list of sample barcodes.
    /// </summary>
    [Serializable]
    [DataContract]
    public class SampleBarcodeDataList
    {
        /// <summary>
        /// A Universally Unique IDentifier.
        /// This ID may be shared among the types of state persistence below
        /// <see cref="Instance"/> <see cref="ProtocolConstruction"/>
        /// <see cref="Library.Core.ProtocolCompleted"/>
        /// </summary>
        [DataMember]
        [Required]
        public string SampleId { get; set; }

        /// <summary>
        /// The barcodes.
        /// </summary>
        [DataMember]
        public List<BarcodeData> BarcodeData { get; set; }
    }
}
