using System;
using System.Runtime.Serialization;
using Brimerel.QUASANIX.Common.Config;
using Brimerel.QUASANIX.Common.Utils;

namespace Brimerel.QUASANIX.Common.CmdData
{
    /// <summary>
    /// Every nullable member means "leave unchanged" when null, so only the members that are set
    /// get applied. A plain bool would not allow this distinction.
    /// </summary>
    [Serializable]
    [DataContract]
    public class ConfigPropertiesCmdData : QUASANIXCommandData
    {
        /// <summary>
        /// InstrumentName is a string, so null is the "not set" value here.
        /// </summary>
        [DataMember]
        public string InstrumentName { get; set; }

        /// <summary>
        /// Gets or sets the divert valve count.
        /// </summary>
        /// <value>
        /// The divert valve count.
        /// </value>
        [DataMember]
        public int? DivertValveCount { get; set; }

        /// <summary>
        /// Gets or sets the syringe pump configured.
        /// </summary>
        /// <value>
        /// The syringe pump configured.
        /// </value>
        [DataMember]
        public bool? SyringePumpConfigured { get; set; }

        /// <summary>
        /// Gets or sets the contact closure.
        /// </summary>
        /// <value>
        /// The contact closure.
        /// </value>
        [DataMember]
        public ContactClosureTrigger? ContactClosure { get; set; }

        /// <summary>
        /// Gets or sets the CID gas type.
        /// </summary>
        /// <value>
        /// The CID gas type.
        /// </value>
        [DataMember]
        public CIDGasTypes? CIDGasType { get; set; }

        /// <summary>
        /// Gets or sets the gas flow stabilize.
        /// </summary>
        /// <value>
        /// The gas flow stabilize.
        /// </value>
        [DataMember]
        public bool? GasFlowStabilize { get; set; }

        /// <summary>
        /// Gets or sets the temp stabilize.
        /// </summary>
        /// <value>
        /// The temp stabilize.
        /// </value>
        [DataMember]
        public bool? TempStabilize { get; set; }

        /// <summary>
        /// Gets or sets the keep last method settings.
        /// </summary>
        /// <value>
        /// The keep last method settings.
        /// </value>
        [DataMember]
        public bool? KeepLastMethodSettings { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the fore line pump will be configured.
        /// </summary>
        /// <value>
        /// The fore line pump status.
        /// </value>
        [DataMember]
        public bool? ForelinePumpConfigured { get; set; }

        /// <summary>
        /// Gets or sets the enable sweep gas nsi.
        /// </summary>
        /// <value>
        /// The enable sweep gas nsi.
        /// </value>
        [DataMember]
        public bool? EnableSweepGasNSI { get; set; }

        /// <summary>
        /// Gets or sets the enable minimum gas requirement HESI.
        /// </summary>
        /// <value>
        ///    Enable/Disable sheath gas requirement for HESI
        /// </value>
        [DataMember]
        public bool? EnableMinGasReqHESI { get; set; }

        /// <summary>
        /// Gets or sets the current cal mix.
        /// </summary>
        /// <value>
        /// The current cal mix.
        /// </value>
        [DataMember]
        public eCalMixType? CurrentCalMix { get; set; }

        /// <summary>
        /// Gets or sets the current cal source.
        /// </summary>
        /// <value>
        /// The current cal source.
        /// </value>
        [DataMember]
        public eCalSourceType? CurrentCalSource { get; set; }

        /// <summary>
        /// Gets or sets the ETD configured.
        /// </summary>
        /// <value>
        /// The ETD configured.
        /// </value>
        [DataMember]
        public bool? ETDConfigured { get; set; }

        /// <summary>
        /// Gets or sets the internal cal configured.
        /// </summary>
        /// <value>
        /// The internal cal configured.
        /// </value>
        [DataMember]
        public bool? InternalCalibrationConfigured { get; set; }

        /// <summary>
        /// Gets or sets the UVPD configured.
        /// </summary>
        /// <value>
        /// The UVPD configured.
        /// </value>
        [DataMember]
        public bool? UVPDConfigured { get; set; }

        /// <summary>
        /// Value to indicate if the Analog Channel 1 is in use. This flag is set by the
        /// configuration
        /// </summary>
        [DataMember]
        public bool? Channel1InUse { get; set; }

        /// <summary>
        /// Value of the analog channel 1 label. This string is set by the configuration
        /// </summary>
        [DataMember]
        public string Channel1Label { get; set; }

        /// <summary>
        /// Value to indicate if the Analog Channel 2 is in use. This flag is set by the
        /// configuration
        /// </summary>
        [DataMember]
        public bool? Channel2InUse { get; set; }

        /// <summary>
        /// Value of the analog channel 2 label. This string is set by the configuration
        /// </summary>
        [DataMember]
        public string Channel2Label { get; set; }

        /// <summary>
        /// Low Gas Pressure setting
        /// </summary>
        /// <value>
        /// Low Gas Pressure setting
        /// </value>
        [DataMember]
        public bool? LowConvectronGaugePressure { get; set; }

        /// <summary>
        /// Low Sheath Gas Flow setting
        /// </summary>
        /// <value>
        /// Low Sheath Gas Flow setting
        /// </value>
        [DataMember]
        public bool? LowSheathGasFlow { get; set; }

        /// <summary>
        /// Low Aux Gas Flow setting
        /// </summary>
        /// <value>
        /// Low Aux Gas Flow setting
        /// </value>
        [DataMember]
        public bool? LowAuxGasFlow { get; set; }

        /// <summary>
        /// Low Sweep Gas Flow setting
        /// </summary>
        /// <value>
        /// Low Sweep Gas Flow setting
        /// </value>
        [DataMember]
        public bool? LowSweepGasFlow { get; set; }

        /// <summary>
        /// Low Collision Gas Flow setting
        /// </summary>
        /// <value>
        /// Low Collision Gas Flow setting
        /// </value>
        [DataMember]
        public bool? LowCollisionGasFlow { get; set; }

        /// <summary>
        /// Data Retention Day
        /// </summary>
        /// <value>
        /// Data Retention Day
        /// </value>
        [DataMember]
        public WeekDay? DataRetentionDay { get; set; }

        /// <summary>
        /// Data Retention Time
        /// </summary>
        /// <value>
        /// Data Retention Time
        /// </value>
        [DataMember]
        public DayTime? DataRetentionTime { get; set; }

        /// <summary>
        /// Enables or Disables Ion Gauge Pressure Check
        /// </summary>
        /// <value>
        /// Ion Gauge Pressure Check
        /// </value>
        [DataMember]
        public bool? DisableIonGaugeCheck { get; set; }

        /// <summary>
        /// Enables or Disables Vacuum Check
        /// </summary>
        /// <value>
        /// Vacuum Check
        /// </value>
        [DataMember]
        public bool? DisableVacuumCheck { get; set; }

        /// <summary>
        /// Enables or Disables Turbo Check
        /// </summary>
        /// <value>
        /// Turbo Check
        /// </value>
        [DataMember]
        public bool? DisableTurboCheck { get; set; }

        /// <summary>
        /// Enables or Disables Board ID Check
        /// </summary>
        /// <value>
        /// Board ID Check
        /// </value>
        [DataMember]
        public bool? DisableBoardIDCheck { get; set; }

        /// <summary>
        /// Enables or Disables Ion Source ID Check
        /// </summary>
        /// <value>
        /// Ion Source ID Check
        /// </value>
        [DataMember]
        public bool? DisableIonSourceIDCheck { get; set; }

        /// <summary>
        /// Enables or Disables Current Method Check
        /// </summary>
        /// <value>
        /// Current Method Check
        /// </value>
        [DataMember]
        public bool? DisableRunCheck { get; set; }
    }
}
