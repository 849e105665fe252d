using System.Xml.Serialization;

namespace Brimerel.QUASANIX.Common.Config
{
    /// <summary>
    /// Class to contain data about instrument custom settings.
    /// </summary>
    public class InstrumentSetting
    {
        /// <summary>
        /// Gets or sets the name of the data system.
        /// </summary>
        /// <value>The name of the data system.</value>
        [XmlElement("DataSystemName")]
        public string DataSystemName { get; set; }

        /// <summary>
        /// Gets or sets the instrument firmware.
        /// </summary>
        /// <value>The instrument firmware.</value>
        [XmlElement("InstrumentFirmware")]
        public string InstrumentFirmware { get; set; }

        /// <summary>
        /// Gets or sets the name of the instrument.
        /// </summary>
        /// <value>The name of the instrument.</value>
        [XmlElement("InstrumentName")]
        public string InstrumentName { get; set; }

        /// <summary>
        /// Gets or sets the name of the ft instrument.
        /// </summary>
        /// <value>The name of the ft instrument.</value>
        [XmlElement("FTInstrumentName")]
        public string FTInstrumentName { get; set; }

        /// <summary>
        /// Gets or sets the name of the FT2 instrument.
        /// </summary>
        /// <value>
        /// The name of the FT2 instrument.
        /// </value>
        [XmlElement("FT2InstrumentName")]
        public string FT2InstrumentName { get; set; }

        /// <summary>
        /// Gets or sets the name of the faims instrument.
        /// </summary>
        /// <value>The name of the faims instrument.</value>
        [XmlElement("FAIMSInstrumentName")]
        public string FAIMSInstrumentName { get; set; }

        /// <summary>
        /// Gets or sets the faims firmware.
        /// </summary>
        /// <value>The faims firmware.</value>
        [XmlElement("FAIMSFirmware")]
        public string FAIMSFirmware { get; set; }

        /// <summary>
        /// Gets or sets the name of the ursa instrument.
        /// </summary>
        /// <value>
        /// The name of the ursa instrument.
        /// </value>
        [XmlElement("URSAInstrumentName")]
        public string URSAInstrumentName { get; set; }

        /// <summary>
        /// Gets or sets the name of the gateshead instrument.
        /// </summary>
        [XmlElement("GatesheadInstrumentName")]
        public string GatesheadInstrumentName { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="InstrumentSetting" /> class.
        /// </summary>
        internal InstrumentSetting()
        {
            // These are default network host names for the data system and each part of the
            // instrument. Each part needs its own name so each can be addressed separately.
            DataSystemName = "brimerel-quasanix-host0";
            // These are default firmware file names for the main instrument and the FAIMS part.
            // They are matched as written, so their case and extension must stay as they are.
            InstrumentFirmware = "QUASANIX.vmlinux.gz";
            InstrumentName = "brimerel-quasanix-inst0";
            FTInstrumentName = "brimerel-quasanix-inst1";
            FAIMSInstrumentName = "brimerel-quasanix-faims";
            FAIMSFirmware = "FAIMS_M3.HEX";
            FT2InstrumentName = "brimerel-quasanix-inst2";
            URSAInstrumentName = "brimerel-quasanix-ursa";
            GatesheadInstrumentName = "brimerel-quasanix-gateshead";
        }

    }
}
