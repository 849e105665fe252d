using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Brimerel.DDI.Data
{
    /// <summary>
    /// Represents barcode data
    /// Image can be used for custom barcode images as long as the Text property exists to be encoded.
    /// For example a manual barcode placed on a container/tray
    /// </summary>
    public class BarcodeData
    {
        /// <summary>
        /// Known values for Type; CustomBarcode goes with a custom Image.
        /// </summary>
        public const string TrayBarcode = "TrayBarcode";
        public const string VialBarcode = "VialBarcode";
        public const string CustomBarcode = "CustomBarcode";

        [DataMember]
        [Required]
        public string Type { get; set; }
        /// <summary>
        /// The text to encode; it is needed even when a custom Image is given.
        /// </summary>
        [DataMember]
        public string Text { get; set; }
#pragma warning disable CA2227
        [DataMember]
        public byte[] Image { get; set; }
#pragma warning restore CA2227
    }
}
