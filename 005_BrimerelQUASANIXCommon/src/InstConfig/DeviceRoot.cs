using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Brimerel.QUASANIX.Common.Config;
using Brimerel.QUASANIX.Common.Devices;

namespace Brimerel.QUASANIX.Common.InstConfig
{
    /// <summary>
    /// The device file: the board types with their hardware readbacks and outputs.
    /// </summary>
    [XmlRoot("DeviceRoot")]
    public class DeviceRoot : QUASANIXConfigBase<DeviceRoot>
    {
        /// <summary>
        /// Must equal the root "version" attribute of the device file.
        /// </summary>
        public static int CURRENT_VERSION = 1;

        [XmlAttribute("version")]
        public int Version { get; set; } = CURRENT_VERSION;

        [XmlElement("BOARD_TYPE")]
        public List<BoardType> BoardTypes { get; set; } = new List<BoardType>();

        [XmlIgnore]
        public Dictionary<string, BoardType> BoardTypeDictionary { get; private set; } = new Dictionary<string, BoardType>();

        public override void OnPostDeserialization()
        {
            BoardTypeDictionary = BoardTypes.ToDictionary(b => b.Name, b => b);
        }
    }

    /// <summary>
    /// A DAQ board type and the readbacks and outputs it carries, found by name.
    /// </summary>
    public class BoardType
    {
        [XmlElement("NAME")]
        public string Name { get; set; }

        [XmlElement("READBACK")]
        public List<Readback> Readbacks { get; set; } = new List<Readback>();

        [XmlElement("OUTPUT")]
        public List<Output> Outputs { get; set; } = new List<Output>();

        [XmlIgnore]
        public Dictionary<string, Readback> ReadbackDictionary { get { return Readbacks.ToDictionary(r => r.Name, r => r); } }

        [XmlIgnore]
        public Dictionary<string, Output> OutputDictionary { get { return Outputs.ToDictionary(o => o.Name, o => o); } }

        /// <summary>
        /// PPC command address of a readback or output on a board of this type; the layout of
        /// Readback.GetPPCAddress and Output.GetPPCAddress.
        /// </summary>
        public string GetPPCAddress(uint boardAddress, uint address, uint type)
        {
            uint ppcAddress = 0xF7000000;
            ppcAddress |= boardAddress << 16;
            ppcAddress |= address << 2;
            ppcAddress |= (type & 0xFF) << 8;

            return string.Format("0x{0}", ppcAddress.ToString("X8"));
        }
    }

    /// <summary>
    /// The script folders (CAL, ICL, ...) of an instrument or component.
    /// </summary>
    [XmlRoot("ScriptConfig")]
    public class ScriptConfig : QUASANIXConfigBase<ScriptConfig>
    {
        [XmlElement("ScriptFolder")]
        public List<string> ScriptFolders { get; set; } = new List<string>();
    }
}
