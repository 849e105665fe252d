/*
 * Data members for the Ursa command payloads. Most classes are partial, and the load-plate and
 * read-barcodes payloads add no members here.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Brimerel.QUASANIX.Common.CmdData;

namespace Brimerel.QUASANIX.Common.Ursa
{
    public partial class UrsaSettingsForMethodRecordCmdData : QUASANIXCommandData
    {
        /// <summary>
        /// ColumnPosition is nullable, so null stands apart from every position number.
        /// PumpSettings stays null until assigned.
        /// </summary>
        [DataMember]
        public int? ColumnPosition { get; set; }
        [DataMember]
        public List<PumpChannelData> PumpSettings { get; set; }
        [DataMember]
        public bool NeedToApplySettings { get; set; }
    }

    public partial class UrsaLoadPlateCmdData : QUASANIXCommandData
    {
    }

    public partial class UrsaReadBarcodesCmdData : QUASANIXCommandData
    {
    }

    /// <summary>
    /// The only non-partial class here, and the only one that carries [DataContract] in this block.
    /// </summary>
    [DataContract]
    public class UrsaUnloadPlateCmdData : QUASANIXCommandData
    {
    }

    public partial class UrsaPrimePumpsCmdData : QUASANIXCommandData
    {
        /// <summary>
        /// PrimeData has no initializer, so it is null until a sender assigns a list.
        /// </summary>
        [DataMember]
        public List<UrsaPumpPrimeData> PrimeData { get; set; }
    }
}
