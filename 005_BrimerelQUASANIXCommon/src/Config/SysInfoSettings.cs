#region Using Directives

using System;
using System.Xml.Serialization;

#endregion

namespace Brimerel.QUASANIX.Common.Config
{
    /// <summary>
    /// SysInfo General Settings option configurations.
    /// </summary>
    [Serializable]
    public class SysInfoSettings
    {
        /// <summary>
        /// Gets or sets a value indicating whether the auto calibration GUI is used for GC.
        /// </summary>
        /// <value><c>true</c> if the auto calibration GUI is used for GC; otherwise, <c>false</c>.</value>
        [XmlElement]
        public bool UseAutoCalibrationGUIForGC { get; set; } = false;

        /// <summary>
        /// Initializes a new instance of the <see cref="SysInfoSettings"/> class.
        /// </summary>
        public SysInfoSettings()
        {
            // Values set in this constructor act as defaults. The serializer creates the object
            // first and then overwrites only the elements present in the file, so any setting
            // missing from an older file takes the value given here.
            KeepLastMethodSettings = true;
            SOTConfigured = false;
            AdvancedPeakAnnotation = false;
            // NumberOfDynodes defaults to 0, and it is a short in the XML, so values outside
            // -32768..32767 fail deserialization.
            NumberOfDynodes = 0;
            // EnableMinGasReqHESI and AcquireXSupport are the settings here that default to true,
            // together with KeepLastMethodSettings; omitting them from the file leaves them on.
            EnableMinGasReqHESI = true;
            ForelinePumpConfigured = false;
            AcquireXSupport = true;
            // The CID gas defaults to Nitrogen. FAIMSType has no default here, so it takes the
            // enum's zero value.
            CIDGasType = CIDGasTypes.Nitrogen;
            CreateDDITempRawFile = false;
            EnableVacuumCheck = false;
            // Settings not listed here, such as WaitForGasFlowsToStabilize and the warning flags,
            // default to false.
            EnableTurboCheck = false;
        }

        /// <summary>
        /// Gets or sets the type of the FAIMS.
        /// </summary>
        /// <value>The type of the FAIMS.</value>
        [XmlElement]
        public FAIMSTypes FAIMSType { get; set; }

        /// <summary>
        /// Gets or sets the type of the CID gas.
        /// </summary>
        /// <value>The type of the CID gas.</value>
        [XmlElement]
        public CIDGasTypes CIDGasType { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [wait for gas flows to stabilize].
        /// </summary>
        /// <value><c>true</c> if [wait for gas flows to stabilize]; otherwise, <c>false</c>.</value>
        [XmlElement]
        public bool WaitForGasFlowsToStabilize { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [wait for temperatures to stabilize].
        /// </summary>
        /// <value><c>true</c> if [wait for temperatures to stabilize]; otherwise, <c>false</c>.</value>
        [XmlElement]
        public bool WaitForTemperaturesToStabilize { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [enable sweep gas while in standby].
        /// </summary>
        /// <value><c>true</c> if [enable sweep gas while in standby]; otherwise, <c>false</c>.</value>
        [XmlElement]
        public bool EnableSweepGasWhileInStandby { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [enable sweep gas for NSI source].
        /// </summary>
        /// <value><c>true</c> if [enable sweep gas for NSI source]; otherwise, <c>false</c>.</value>
        [XmlElement]
        public bool EnableSweepGasForNsiSource { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [enable min gas required when running in HESI].
        /// </summary>
        /// <value>
        /// <c>true</c> if [enable minimum gas required while running HESI]; otherwise, <c>false</c>.
        /// </value>
        [XmlElement]
        public bool EnableMinGasReqHESI { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [enable ion gauge check].
        /// </summary>
        /// <value><c>true</c> if [enable ion gauge check]; otherwise, <c>false</c>.</value>
        [XmlElement]
        public bool EnableIonGaugeCheck { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [enable vacuum check].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [enable vacuum check]; otherwise, <c>false</c>.
        /// </value>
        [XmlElement]
        public bool EnableVacuumCheck { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [enable turbo check].
        /// </summary>
        /// <value>
        /// <c>true</c> if [enable turbo check]; otherwise, <c>false</c>.
        /// </value>
        [XmlElement]
        public bool EnableTurboCheck { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [enable board identification check].
        /// </summary>
        /// <value><c>true</c> if [enable board identification check]; otherwise, <c>false</c>.</value>
        [XmlElement]
        public bool EnableBoardIdentificationCheck { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [enable ion source identification check].
        /// </summary>
        /// <value><c>true</c> if [enable ion source identification check]; otherwise, <c>false</c>.</value>
        [XmlElement]
        public bool EnableIonSourceIdentificationCheck { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [low convectron gauge pressure warning].
        /// </summary>
        /// <value><c>true</c> if [low convectron gauge pressure warning]; otherwise, <c>false</c>.</value>
        [XmlElement]
        public bool LowConvectronGaugePressureWarning { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [low sheath gas flow warning].
        /// </summary>
        /// <value><c>true</c> if [low sheath gas flow warning]; otherwise, <c>false</c>.</value>
        [XmlElement]
        public bool LowSheathGasFlowWarning { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [low aux gas flow warning].
        /// </summary>
        /// <value><c>true</c> if [low aux gas flow warning]; otherwise, <c>false</c>.</value>
        [XmlElement]
        public bool LowAuxGasFlowWarning { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [low sweep gas flow warning].
        /// </summary>
        /// <value><c>true</c> if [low sweep gas flow warning]; otherwise, <c>false</c>.</value>
        [XmlElement]
        public bool LowSweepGasFlowWarning { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [low collision gas flow warning].
        /// </summary>
        /// <value><c>true</c> if [low collision gas flow warning]; otherwise, <c>false</c>.</value>
        [XmlElement]
        public bool LowCollisionGasFlowWarning { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [use fast slew rate].
        /// </summary>
        /// <value><c>true</c> if [use fast slew rate]; otherwise, <c>false</c>.</value>
        [XmlElement]
        public bool UseFastSlewRate { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [disable run check].
        /// </summary>
        /// <value><c>true</c> if [disable run check]; otherwise, <c>false</c>.</value>
        [XmlElement]
        public bool DisableRunCheck { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [FAIMS is configured].
        /// </summary>
        /// <value><c>true</c> if [FAIMS is configured]; otherwise, <c>false</c>.</value>
        [XmlElement]
        public bool FAIMSConfigured { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [PTR is configured].
        /// </summary>
        /// <value><c>true</c> if [PTR is configured]; otherwise, <c>false</c>.</value>
        [XmlElement]
        public bool PTRConfigured { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [o t transient].
        /// </summary>
        /// <value><c>true</c> if [o t transient] otherwise, <c>false</c>.</value>
        [XmlElement]
        public bool OTTransient { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [enable extended mass range 8k].
        /// </summary>
        /// <value><c>true</c> if [enable extended mass range 8k]; otherwise, <c>false</c>.</value>
        [XmlElement]
        public bool EnableExtendedMassRange8k { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether acquire X license is enabled.
        /// </summary>
        /// <value><c>true</c> if enabled; otherwise, <c>false</c>.</value>
        [XmlElement]
        public bool EnableAcquireXLicense { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether acquire X is supported.
        /// </summary>
        /// <value><c>true</c> if supported; otherwise, <c>false</c>.</value>
        [XmlElement]
        public bool AcquireXSupport { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether FAIMS is allowed for all sources or to limit only to NSI.
        /// </summary>
        /// <value><c>true</c> if Faims can be enabled for all sources.</value>
        [XmlElement]
        public bool AllowFAIMSForAllSources { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [SOT is configured].
        /// </summary>
        /// <value><c>true</c> if [SOT is configured]; otherwise, <c>false</c>.</value>
        [XmlElement]
        public bool SOTConfigured { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [advanced peak annotation].
        /// </summary>
        /// <value><c>true</c> if [advanced peak annotation] otherwise, <c>false</c>.</value>
        [XmlElement]
        public bool AdvancedPeakAnnotation { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [is API license enabled].
        /// </summary>
        /// <value><c>true</c> if [is API license enabled]; otherwise, <c>false</c>.</value>
        [XmlElement]
        public bool IsAPILicenseEnabled { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is phi SDM configured.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is phi SDM configured; otherwise, <c>false</c>.
        /// </value>
        [XmlElement]
        public bool IsPhiSDMConfigured { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether foreline pump is configured.
        /// </summary>
        /// <value>
        /// <c>true</c> if foreline pump is configured; otherwise, <c>false</c>.
        /// </value>
        [XmlElement]
        public bool ForelinePumpConfigured { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [keep last method settings].
        /// </summary>
        /// <value><c>true</c> if [keep last method settings]; otherwise, <c>false</c>.</value>
        [XmlElement]
        public bool KeepLastMethodSettings { get; set; }

        /// <summary>
        /// Gets or sets the number of dynodes (onboard Galileo).
        /// </summary>
        /// <value>
        /// The number of dynodes.
        /// </value>
        [XmlElement]
        public short NumberOfDynodes { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether high quad is enabled.
        /// </summary>
        /// <value><c>true</c> if [enable high quad]; otherwise, <c>false</c>.</value>
        [XmlElement]
        public bool EnableHighQuad { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to create DDI temperature raw file.
        /// </summary>
        /// <value><c>true</c> if [DDI temp raw file creation is enabled]; otherwise, <c>false</c>.</value>
        [XmlElement]
        public bool CreateDDITempRawFile { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [enable extended mass range 16k].
        /// </summary>
        /// <value><c>true</c> if [enable extended mass range 16k]; otherwise, <c>false</c>.</value>
        [XmlElement]
        public bool EnableExtendedMassRange16k { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether Negative as a source for Positive is enabled.
        /// </summary>
        /// <value><c>true</c> if [Negative as a source for Positive is enabled]; otherwise, <c>false</c>.</value>
        [XmlElement]
        public bool EnableNegativeIonIon { get; set; }
    }
}
