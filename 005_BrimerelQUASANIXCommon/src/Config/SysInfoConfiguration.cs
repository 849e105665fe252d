#region Using Directives

using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using JetBrains.Annotations;

#endregion Using Directives

namespace Brimerel.QUASANIX.Common.Config
{
    /// <summary>
    /// System Info configuration data
    /// </summary>
    /// 
    [Serializable]
    public class SysInfoConfiguration
    {
        #region Properties

        /// <summary>
        /// Gets or sets the instrument model.
        /// </summary>
        /// <value>
        /// The instrument model.
        /// </value>
        [XmlElement("INSTMODEL")]
        public eInstModel InstrumentModel { get; set; }

        /// <summary>
        /// Gets or sets the serial number.
        /// </summary>
        /// <value>
        /// The serial number.
        /// </value>
        [XmlElement]
        public string SerialNumber { get; set; }

        /// <summary>
        /// Gets or sets the part number.
        /// </summary>
        /// <value>
        /// The part number.
        /// </value>
        [XmlElement]
        public string PartNumber { get; set; }

        /// <summary>
        /// Gets or sets the material ID.
        /// </summary>
        /// <value>
        /// The material ID.
        /// </value>
        [XmlElement]
        public string MaterialID { get; set; }

        /// <summary>
        /// Gets or sets the system data is set.
        /// </summary>
        /// <value>
        /// The system data is set.
        /// </value>
        [XmlElement]
        public bool SystemDataIsSet { get; set; }

        /// <summary>
        /// Gets or sets the name of the instrument.
        /// </summary>
        /// <value>
        /// The name of the instrument.
        /// </value>
        [XmlElement]
        public string InstrumentName { get; set; }

        /// <summary>
        /// Gets or sets the PBC for MAC.
        /// </summary>
        /// <value>The PBC MAC.</value>
        [XmlElement]
        public string PPC_MAC { get; set; }

        /// <summary>
        /// Gets or sets the Divert Selection Device MAC address.
        /// </summary>
        /// <value>The DS MAC.</value>
        [XmlElement]
        public string DS_MAC { get; set; }

        /// <summary>
        /// Gets or sets the FTPC MAC.
        /// </summary>
        /// <value>FTPC MAC.</value>
        [XmlElement]
        public string FTPC_MAC { get; set; }

        /// <summary>
        /// Gets or sets the FTPC info.
        /// </summary>
        /// <value>The FTPC info list.</value>
        [XmlElement]
        public List<FTPCInfo> FTPC { get; set; }

        /// <summary>
        /// Gets or sets the supplemental gas source.
        /// </summary>
        /// <value>SGS.</value>
        [XmlElement]
        public double SupplementalSourceGas { get; set; }

        /// <summary>
        /// Gets or sets the supplemental gas source letterbox value.
        /// </summary>
        [XmlElement]
        public double SupplementalSourceGasLetterbox { get; set; }

        /// <summary>
        /// Gets or sets the flag to enable profile.
        /// </summary>
        /// <value>The flag value.</value>
        [XmlElement]
        public bool EnableProfile { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to enable debug.
        /// </summary>
        /// <value><c>true</c> if enable debug; otherwise, <c>false</c>.</value>
        [XmlElement]
        public bool EnableDebug { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is workstation.
        /// </summary>
        /// <value><c>true</c> if this instance is workstation; otherwise, <c>false</c>.</value>
        [XmlElement]
        public bool IsWorkstation { get; set; }

        /// <summary>
        /// Gets or sets the XTP configuration.
        /// </summary>
        /// <value>The XTP configuration.</value>
        [XmlElement]
        public string XTPCONFIG { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether igfaults status are disabled.
        /// This configuration is for testing only and should not enabled for production.
        /// </summary>
        [XmlElement]
        public bool DisableIGFaultStatus { get; set; }

        /// <summary>
        /// Gets or sets the ion source.
        /// </summary>
        /// <value>The ion source.</value>
        [XmlElement]
        public SysInfoIonSource IonSource { get; set; }

        /// <summary>
        /// Gets or sets the instrument label.
        /// </summary>
        /// <value>The instrument label.</value>
        [XmlElement]
        public eInstrumentLabel InstrumentLabel { get; set; } = eInstrumentLabel.Unknown;

        /// <summary>
        /// Gets or sets the calibration setting.
        /// </summary>
        /// <value>The calibration setting.</value>
        [XmlElement]
        [NotNull]
        public SysInfoCalibration Calibration { get; set; }

        /// <summary>
        /// Gets or sets system self check options.
        /// </summary>
        /// <value>The system SELF.</value>
        [XmlElement]
        [NotNull]
        public SysInfoSelfCheckOptions SystemSelfCheck { get; set; }

        /// <summary>
        /// Gets or sets scheduled self check enabled boolean.
        /// </summary>
        [XmlElement]
        public bool SelfCheckEnabled { get; set; } = false;

        /// <summary>
        /// Gets or sets the list of component configurations.
        /// </summary>
        /// <value>The configured component list.</value>
        [XmlElement]
        [CanBeNull]
        public List<SysInfoCONFIGURABLE_COMPONENT> CONFIGURABLE_COMPONENT { get; set; }

        /// <summary>
        /// Gets or sets the database configuration.
        /// </summary>
        /// <value>The database configuration.</value>
        [XmlElement]
        [NotNull]
        public SysInfoDatabase Database { get; set; }

        /// <summary>
        /// Gets or sets the inlets configuration.
        /// </summary>
        /// <value>The inlets configuration.</value>
        [XmlElement]
        [NotNull]
        public SysInfoInlets Inlets { get; set; }

        /// <summary>
        /// Gets or sets the analog inputs configuration.
        /// </summary>
        /// <value>The analog inputs configuration.</value>
        [XmlArrayItem("Channel", typeof(SysInfoAnalogInputsChannel), Form = XmlSchemaForm.Unqualified, IsNullable = false)]
        [CanBeNull]
        public List<SysInfoAnalogInputsChannel> AnalogInputs { get; set; }

        /// <summary>
        /// Gets or sets the QUASANIX licenses.
        /// </summary>
        /// <value>QUASANIX licenses.</value>
        [XmlElement]
        [NotNull]
        public QUASANIXLicense Licenses { get; set; }

        /// <summary>
        /// Gets or sets the paper spray settings.
        /// </summary>
        /// <value>The paper spray seetings.</value>
        [XmlElement]
        [NotNull]
        public SysInfoPaperSpray PaperSpray { get; set; }

        /// <summary>
        /// Gets or sets the Gateshead config.
        /// </summary>
        /// <value>The Gateshead config.</value>
        [XmlElement]
        [NotNull]
        public SysInfoGateshead Gateshead { get; set; }

        /// <summary>
        /// Gets or sets general settings.
        /// </summary>
        [XmlElement]
        [NotNull]
        public SysInfoSettings Settings { get; set; }

        /// <summary>
        /// Gets or sets the value to enable file cache integration.
        /// </summary>
        /// <value>
        /// The value of checkbox to enable file cache integration.
        /// </value>
        [XmlElement]
        public bool EnableFileCacheIntegration { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether the instrument is deployed in a pod.
        /// </summary>
        /// <value><c>true</c> if the instrument is deployed in a pod, false if the instrument is deployed on bench Top.</value>
        [XmlElement]
        public bool RunningInPod { get; set; } = false;

        /// <summary>
        /// Gets or sets a value indicating whether Concurrent Graph should be active.
        /// </summary>
        [XmlElement]
        public bool ConcurrentGraph { get; set; } = false;

        /// <summary>
        /// Gets or sets DDI Base address
        /// </summary>
        /// <value>
        /// DDIBaseAddress string
        /// </value>
        [XmlElement]
        public string DDIBaseAddress { get; set; } = "http://localhost:42010";

        /// <summary>
        /// Gets or sets Device Controller Port
        /// </summary>
        /// <value>
        /// DCPort string
        /// </value>
        [XmlElement]
        public string DCPort { get; set; } = "42014";

        /// <summary>
        /// Gets or sets Device Webapps Port
        /// </summary>
        /// <value>
        /// DeviceWebAppsPort string
        /// </value>
        [XmlElement]
        public string DeviceWebAppsPort { get; set; } = "42012";

        /// <summary>
        /// Gets or sets Device WebUi Port
        /// </summary>
        /// <value>
        /// DeviceWebUIPort string
        /// </value>
        [XmlElement]
        public string DeviceWebUIPort { get; set; } = "42008";

        /// <summary>
        /// Gets or sets Device WebUi Base address
        /// </summary>
        /// <value>
        /// DeviceWebUIBaseAddress string
        /// </value>
        [XmlElement]
        public string DeviceWebUIBaseAddress { get; set; } = "http://localhost";
        #endregion Properties

        /// <summary>
        /// Initializes a new instance of the <see cref="SysInfoConfiguration"/> class.
        /// </summary>
        public SysInfoConfiguration()
        {
            // SupplementalSourceGas defaults to 1 and its letterbox value to 2, so a file that
            // omits either element keeps these values, because the serializer sets only the
            // elements it finds.
            SupplementalSourceGas = 1;
            // Both are set here, not as property initializers, so every construction path,
            // including the serializer's, starts from the same pair.
            SupplementalSourceGasLetterbox = 2;
        }

        /// <summary>
        /// Determine if there are any optional ion sources.
        /// </summary>
        /// <returns>The optional ion source.</returns>
        public OptionalIonSource DetermineOptIonSource()
        {
            // None is the result for Hyperion and whenever neither ETD nor ETD_CAL is marked in
            // use.
            OptionalIonSource optIonSource = OptionalIonSource.None;

            // Hyperion native class doesn't require optional ion sources.
            // Just return None as there is only one ion source.
            if (SysInfo.Instance.IsHyperion())
                return optIonSource;

            // Names match case-insensitively and InUse is compared lower-cased, so "Yes", "YES"
            // and "yes" all count as in use; the list and every entry's Name and InUse must be
            // non-null here or the lookup throws.
            SysInfoCONFIGURABLE_COMPONENT config = CONFIGURABLE_COMPONENT.Find(x => x.Name.ToUpper() == "ETD");
            // ETD is checked before ETD_CAL, so when both are in use the result is ETD.
            if (config != null && config.InUse.ToLower() == "yes")
                return OptionalIonSource.ETD;

            // The same variable is reused for the second lookup; this branch runs only when ETD is
            // absent or not in use.
            config = CONFIGURABLE_COMPONENT.Find(x => x.Name.ToUpper() == "ETD_CAL");
            if (config != null && config.InUse.ToLower() == "yes")
                return OptionalIonSource.InternalCalibration;

            return optIonSource;
        }

        /// <summary>
        /// Sets a value indicating whether the LBP is configured.
        /// </summary>
        /// <param name="lbpBoard">Optional inSource LBP board type.</param>
        public void SetLBPConfigured(LBPBoards lbpBoard)
        {
            // Exactly one of LBPA and LBP ends up "Yes" and the other "No"; any other board value
            // marks both "No".
            SetConfigurableComponent("LBPA", lbpBoard == LBPBoards.LBPA);
            // Both entries are written on every call, so each is created if it was missing.
            SetConfigurableComponent("LBP", lbpBoard == LBPBoards.LBP);
        }

        /// <summary>
        /// Sets configurable component state.
        /// </summary>
        /// <param name="componentName">The name of the component.</param>
        /// <param name="isConfigured">The configuration state of the component.</param>
        public void SetConfigurableComponent(string componentName, bool isConfigured)
        {
            if (CONFIGURABLE_COMPONENT == null)
                CONFIGURABLE_COMPONENT = new List<SysInfoCONFIGURABLE_COMPONENT>();

            // Find matches the first entry whose name equals componentName ignoring case; if
            // duplicates exist, only the first one is updated.
            SysInfoCONFIGURABLE_COMPONENT component = CONFIGURABLE_COMPONENT.Find(x => x.Name.ToUpper() == componentName.ToUpper());

            // The stored values are "Yes" and "No", not the boolean's "True" or "False".
            string value = isConfigured ? "Yes" : "No";

            // A missing entry is appended with the caller's spelling of the name; later lookups
            // still find it because they ignore case.
            if (component == null)
            {
                this.CONFIGURABLE_COMPONENT.Add(new SysInfoCONFIGURABLE_COMPONENT {Name = componentName, InUse = value});
            }
            else
                component.InUse = value;
        }

        /// <summary>
        /// Determines whether an optional component(vacuum, ion, or uvpd) is configured.
        /// </summary>
        /// <param name="componentName">Name of the component.</param>
        /// <returns><c>true</c> if the component is configured, otherwise <c>false</c></returns>
        public bool IsComponentConfigured(string componentName)
        {
            // Both sides are upper-cased, so "uvpd" and "UVPD" name the same component; a null
            // componentName throws here.
            SysInfoCONFIGURABLE_COMPONENT component = CONFIGURABLE_COMPONENT.Find(x => x.Name.ToUpper() == componentName.ToUpper());
            // Any InUse value other than "yes" in some casing, such as "true" or "1", counts as
            // not configured.
            return component != null && component.InUse.ToLower() == "yes";
        }

        /// <summary>
        /// Determines whether the UV/PD board is configured.
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if the UV/PD board is configured, otherwise <c>false</c>.
        /// </returns>
        public bool IsUVPDConfigured()
        {
            return IsComponentConfigured("UVPD");
        }

        /// <summary>
        /// Determines whether Gateshead is configured.
        /// </summary>
        /// <returns><c>true</c> if Gateshead is configured, otherwise <c>false</c></returns>
        public bool IsGatesheadConfigured()
        {
            return IsComponentConfigured("Gateshead");
        }

        /// <summary>
        /// Sets the is UVPD configured to true or false.
        /// </summary>
        /// <param name="isConfigured">true if UVPD is configured otherwise false.</param>
        public void SetUVPDConfigured(bool isConfigured)
        {
            SetConfigurableComponent("UVPD", isConfigured);
        }

        /// <summary>
        /// Sets a value indicating whether the PTR is configured.
        /// </summary>
        /// <param name="isConfigured">if set to <c>true</c> [is configured].</param>
        public void SetPTRConfigured(bool isConfigured)
        {
            // This is the same logic as SetConfigurableComponent("PTR", isConfigured), written out
            // inline; it stores "Yes" or "No" in the same way.
            if (CONFIGURABLE_COMPONENT == null)
                CONFIGURABLE_COMPONENT = new List<SysInfoCONFIGURABLE_COMPONENT>();
            SysInfoCONFIGURABLE_COMPONENT config = CONFIGURABLE_COMPONENT.Find(x => x.Name.ToUpper() == "PTR");
            string value = isConfigured ? "Yes" : "No";

            if (config == null)
            {
                CONFIGURABLE_COMPONENT.Add(new SysInfoCONFIGURABLE_COMPONENT() {Name = "PTR", InUse = value});
            }
            else
                config.InUse = value;
        }

        /// <summary>
        /// Sets Gateshead to configured.
        /// </summary>
        public void SetGatesheadConfigured()
        {
            // There is no setter that clears Gateshead; SetConfigurableComponent("Gateshead",
            // false) is the way to turn it off.
            SetConfigurableComponent("Gateshead", true);
        }

        /// <summary>
        /// Sets the URSA configured.
        /// </summary>
        /// <param name="isConfigured">if set to <c>true</c> [is configured].</param>
        public void SetUrsaConfigured(bool isConfigured)
        {
            SetConfigurableComponent("URSA", isConfigured);
        }

        /// <summary>
        /// Sets the Calvin configured.
        /// </summary>
        /// <param name="isConfigured">if set to <c>true</c> [is configured].</param>
        public void SetCalvinConfigured(bool isConfigured)
        {
            SetConfigurableComponent("CALVIN", isConfigured);
        }

        /// <summary>
        /// Determines whether the Calvin board is configured.
        /// </summary>
        /// <returns><c>true</c> if the Calvin board is configured, otherwise <c>false</c></returns>
        public bool IsCalvinConfigured()
        {
            return IsComponentConfigured("CALVIN");
        }
    }
}
