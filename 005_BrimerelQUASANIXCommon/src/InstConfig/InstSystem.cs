/*
 * Loads the instrument's configuration once, through a static constructor, into a single shared
 * instance, and exposes the result to other processes over .NET Remoting. Loading runs in a fixed
 * order: the encrypted main config file, then the instrument config file, then the device
 * settings, whose versions are checked. The instrument entries and the entries of components
 * marked in use are then merged into one key/value map. From this state the class emits Lua lines
 * that create devices and set Instrument fields. Setters persist a few flags through SysInfo,
 * saving only when a value changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Brimerel.QUASANIX.Common.Config;
using Brimerel.QUASANIX.Common.Encryption;
using Brimerel.QUASANIX.Common.Log;
using Brimerel.QUASANIX.Common.Utils;
using Brimerel.QUASANIX.Common.Devices;

namespace Brimerel.QUASANIX.Common.InstConfig
{
    public class InstSystem : MarshalByRefObject
    {
        /// <summary>
        /// This object will never timeout - used for .Net Remoting lifetime configuration.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }


        /// <summary>
        /// Version the instrument config file must carry; a file with no version attribute counts
        /// as version 1.
        /// </summary>
        public static int CURRENT_VERSION = 1;

        public static InstSystem Instance { get; private set; }

        /// <summary>
        /// Any exception thrown while loading here surfaces as a TypeInitializationException on
        /// first use of the class, and the class stays unusable for the rest of the process.
        /// </summary>
        static InstSystem()
        {
            Instance = new InstSystem();
            Instance.LoadInstrumentConfig();
        }

        /// <summary>
        /// Reassigned in loadCurConfig, so a reload picks up SysInfo.Instance again.
        /// </summary>
        SysInfo _sysInfo = SysInfo.Instance;

        DeviceRoot _devices = null;

        Instrument _instrument = null;

        List<InstComponent> _instComponents = null;

        private QUASANIXSetting _curInstSettings;

        XDocument _xConfigDoc = null;

        XElement _xConfigElement = null;

        public string InstModel { get; set; }

        public bool XTPConfig { get; set; }

        /// <summary>
        /// Rebuilt from empty on every load, so a reload does not add keys twice.
        /// </summary>
        Dictionary<string, string> _currentConfigs = null;
        
        public SysInfo SystemInfo { get { return _sysInfo; } }

        /// <summary>
        /// All the ConfigurationItems from Instrument and all the InUse configurable components.
        /// </summary>
        public Dictionary<string, string> CurrentCongfiguration { get { return _currentConfigs; } }

        /// <summary>
        /// List of strings of device text.
        /// </summary>
        public List<string> DeviceText { get { return _instrument.DeviceTextLuaChunk; } }

        public short NumTurbopumpsConfigured
        {
            get {
                return _instrument.m_TotalTurbos;
                }
        }

        /// <summary>
        /// The Instrument object and all the data that comes with it.
        /// </summary>
        public Instrument TheInstrument { get { return _instrument; } }

        public QUASANIXSetting InstSettings { get { return _curInstSettings; } }

        public List<TrailerExtraHeader> TrailerExtraHeaders { get { return _instrument.m_TrailerExtraHeaders; } }

        /// <summary>
        /// Private, so the static Instance is the only object, and it is filled by
        /// LoadInstrumentConfig right after construction.
        /// </summary>
        private InstSystem()
        {
            XTPConfig = false;
            _currentConfigs = new Dictionary<string, string>();
        }

        //Read all the *.config files
        private bool LoadInstrumentConfig()
        {
            // Order matters: loadCurConfig sets InstModel, _instComponents and _curInstSettings,
            // and loadInstConfig reads or writes all three.
            loadCurConfig();
            loadInstConfig();
            _devices = QUASANIXConfig.LoadDeviceSetting();
            if (_devices.Version != DeviceRoot.CURRENT_VERSION)
            {
                string strErr = string.Format("Device file version is {0}, does not match current version {1}",
                            _devices.Version, DeviceRoot.CURRENT_VERSION);
                Logger.LogError(strErr);
                throw new Exception (strErr);
            }

            // Runs only after the version check passes, so the instrument never processes a device
            // file of the wrong version.
            _instrument.ProcessConfigInfo(_devices);

            foreach (KeyValuePair<string,string> pair in _instrument.ConfigurationItems)
            {
                // Dictionary.Add throws ArgumentException if a key appears twice, whether within
                // the instrument items or across the entries added earlier in loadCurConfig.
                _currentConfigs.Add(pair.Key, pair.Value);
            }

            foreach (InstComponent component in _instComponents)
            {
                // Components not in use contribute no keys, though they were still passed to the
                // instrument in loadInstConfig.
                if (component.IsInUse)
                {
                    foreach (KeyValuePair<string, string> pair in component.ConfigurationItems)
                    {
                        _currentConfigs.Add(pair.Key, pair.Value);
                    }
                }
            }
    
            return true;
        }

        public void ReloadInstConifg()
        {
            Logger.LogInfo("Reload instrument configuration.");
            // Safe to repeat because loadCurConfig recreates the map and loadInstConfig replaces
            // the Instrument object; a version mismatch throws and leaves partly reloaded state.
            LoadInstrumentConfig();
        }

        /// <summary>
        /// Instrument device lines come first, then the peripheral lines with the turbo pumps and
        /// divert valves.
        /// </summary>
        public List<string> ProduceLuaDeviceChunk()
        {
            List<string> luaChunk = _instrument.ProduceLuaDeviceChunk();

            // produce the peripheral executive device
            luaChunk.AddRange(ProducePeripheralDeviceLuaChunk());

            return luaChunk;
        }

        public List<string> GetInstrumentSettings()
        {
            List<string> outputStrings = new List<string>();
            foreach (KeyValuePair<string, string> pair in _currentConfigs)
            {
                // Each entry becomes one Lua assignment, for example INSTMODEL with value X gives
                // Instrument.INSTMODEL="X"; values are inserted without escaping.
                string command = string.Format("Instrument.{0}=\"{1}\";", pair.Key, pair.Value);
                outputStrings.Add(command);
            }
            
            return outputStrings;
        }

        /// <summary>
        /// Update the using fast slew rate status.
        /// </summary>
        /// <param name="bUseFastSlewRate"> if ture, the system will set the source CDEM +-40V/ms, otherwise use the 
        /// slew rate from the config file.
        /// </param>
        public void UpdateUseFastSlewRate(bool bUseFastSlewRate)
        {
            // Saves only on a real change, so repeated calls with the same value do not rewrite
            // the file.
            bool updated = (bUseFastSlewRate != _sysInfo.Data.Configuration.Settings.UseFastSlewRate);
            if (updated)
            {
                _sysInfo.Data.Configuration.Settings.UseFastSlewRate = bUseFastSlewRate;
                _sysInfo.Save();
            }
        }


        /// <summary>
        /// Update Source Type information with the settings from datasystem
        /// </summary>
        public void UpdateSourceType(eInstalledSourceType installedSrcType, eSourceType activeSrcType, eSubSourceType eSubSourceType = eSubSourceType.eSubSourceType_Any)
        {
            // Only the installed and active types are checked; a sub-source of Any, the default,
            // is passed on unchanged.
            if (installedSrcType == eInstalledSourceType.eInstalledSourceType_Any ||
                activeSrcType == eSourceType.eSourceType_Any)
            {
                Logger.LogError("Invalid Source type: eSourceType_Any, can't update the source type.");
            }
            else
                _sysInfo.UpdateSourceType(installedSrcType, activeSrcType, eSubSourceType);
        }

        /// <summary>
        /// Update Subsource Type information with the settings from datasystem
        /// </summary>
        public void UpdateSubSourceType(eSubSourceType subSourceType)
        {
            if (subSourceType == eSubSourceType.eSubSourceType_Any)
            {
                Logger.LogError("Invalid Sub-Source type: eSubSourceType_Any, can't update the sub-source type.");
            }
            else
                _sysInfo.UpdateCurrentSubSourceType(subSourceType);
        }

        /// <summary>
        /// Update the disable cold hot cathode fault status flag.
        /// </summary>
        /// <param name="bDisable"> if true, the system will disable the differentiating cold hot cat fault status.
        /// </param>
        public void UpdateDisableIGFaultStatus(bool bDisable)
        {
            // Same compare-then-save pattern as the other Update methods.
            bool isUpdated = (bDisable != _sysInfo.Data.Configuration.DisableIGFaultStatus);
            if (isUpdated)
            {
                _sysInfo.Data.Configuration.DisableIGFaultStatus = bDisable;
                _sysInfo.Save();
            }
        }

        /// <summary>
        /// Stores the dynode count in the persisted settings and saves only when it differs from
        /// the stored value.
        /// </summary>
        public void UpdateNumberOfDynodes(short nNumOfDynodes)
        {
            bool updated = (nNumOfDynodes != _sysInfo.Data.Configuration.Settings.NumberOfDynodes);
            if (updated)
            {
                _sysInfo.Data.Configuration.Settings.NumberOfDynodes = nNumOfDynodes;
                _sysInfo.Save();
            }
        }

        /// <summary>
        /// Load All The Device Name Config File.
        /// </summary>
        private void loadCurConfig()
        {
            _currentConfigs = new Dictionary<string, string>();

            _xConfigDoc = QUASANIXEncryption.ReadFileToXDocument(QUASANIXConfig.GetQUASANIXConfigFileName());
            _sysInfo = SysInfo.Instance;

            // Root must contain a Configuration element; the values and components below are all
            // read from it.
            _xConfigElement = _xConfigDoc.Root.Element("Configuration");

            InstModel = _sysInfo.InstModel;
            _currentConfigs.Add("INSTMODEL", InstModel);

            _currentConfigs.Add("SOURCETYPE", _sysInfo.ActiveSourceType.ToString());

            // The explicit bool conversion throws if XTPCONFIG is missing or not a valid boolean,
            // while the string copy below keeps the raw text.
            XTPConfig = (bool)_xConfigElement.Element("XTPCONFIG");
            _currentConfigs.Add("XTPCONFIG", (string)_xConfigElement.Element("XTPCONFIG"));
           
            _currentConfigs.Add("TotalDivertValves", _sysInfo.NumDivertValves.ToString());      

            IEnumerable<InstComponent> components = from xElem in _xConfigElement.Descendants("CONFIGURABLE_COMPONENT")
                                                    select new InstComponent
                                                    {
                                                        // Name and InUse attributes are required, as a
                                                        // missing one throws; InUse matches YES in any
                                                        // letter case.
                                                        Name = xElem.Attribute("Name").Value.Trim(),
                                                        IsInUse = xElem.Attribute("InUse").Value.Trim().ToUpper() == "YES",
                                                        ConfigurationItems = xElem.Elements().ToDictionary(elem => elem.Name.LocalName,
                                                                               elem => elem.Value.Trim())
                                                    };

            _instComponents = components.ToList();

            // The whole root is parsed again into the typed settings object, which loadInstConfig
            // then fills with the instrument names.
            _curInstSettings = QUASANIXConfigBase<QUASANIXSetting>.LoadConfigFromXMLString(_xConfigDoc.Root.ToString(), true);
        }

        private void loadInstConfig()
        {
            XDocument _xInstConfigDoc = QUASANIXEncryption.ReadFileToXDocument(QUASANIXConfig.GetInstConfigFileName());

            XAttribute version = _xInstConfigDoc.Root.Attribute("version");
            // A missing attribute defaults to "1"; a value that is not an integer makes int.Parse
            // throw FormatException.
            string strVersion = (version == null) ? "1" : (string)version;
            if (int.Parse(strVersion) != InstSystem.CURRENT_VERSION)
            {
                string strErr = string.Format("InstConifg file version is {0}, does not match current version {1}",
                            strVersion, CURRENT_VERSION);
                Logger.LogError(strErr);
                throw new Exception(strErr);
            }

            //Read Instrument Settings
            XElement settingElement = _xInstConfigDoc.Root.Element("Settings");
            // The string conversions give null when an element is absent, so missing names are
            // stored as null instead of throwing.
            _curInstSettings.Instrument.DataSystemName = (string)settingElement.Element("DataSystemName");
            _curInstSettings.Instrument.InstrumentName = (string)settingElement.Element("InstrumentName");
            _curInstSettings.Instrument.FTInstrumentName = (string)settingElement.Element("FTInstrumentName");
            _curInstSettings.Instrument.InstrumentFirmware = (string)settingElement.Element("InstrumentFirmware");

            _instrument = new Instrument();
            _instrument.InstModel = InstModel;
            _instrument.LoadInstConfig(_xInstConfigDoc, _instComponents);
        }

        private List<string> ProducePeripheralDeviceLuaChunk()
        {
            List<string> luaStrings = new List<string>();

            string writeBuffer;
            writeBuffer = "";
            luaStrings.Add(writeBuffer);
            Logger.LogInfo("---Create Peripheral Divices");
            writeBuffer = "---Create Peripheral Divices";
            luaStrings.Add(writeBuffer);

            // With more than one pump, the highest number is the flow turbo and is skipped here;
            // for example 3 pumps give Turbo1 and Turbo2 here and Turbo3 below, 1 pump gives only
            // Turbo1, and 0 gives none.
            for (int i = 1; i <= NumTurbopumpsConfigured; i++)
            {
                if (NumTurbopumpsConfigured > 1 && i == NumTurbopumpsConfigured)    // flow turbo
                    continue;

                writeBuffer = string.Format("Turbo{0}=USB_Device.New(\"TurboPump\")", i);
                Logger.LogInfo(writeBuffer);
                luaStrings.Add(writeBuffer);
            }

            if (NumTurbopumpsConfigured > 1)        // flow turbo
            {
                if (SysInfo.Instance.IsTitanium)
                {
                    // The braces are passed as format arguments, so the numbers come out as a Lua
                    // table literal such as {594,...,600} without escaping braces in the format
                    // string; the other branch only uses different numbers.
                    writeBuffer = string.Format("Turbo{0}=USB_Device.New(\"FtTurboPump\",{1}{2},{3},{4},{5},{6},{7},{8}{9})", NumTurbopumpsConfigured,
                        '{', 594, 595, 596, 
                        597, 598, 599, 
                        600, '}');
                }
                else
                {
                    writeBuffer = string.Format("Turbo{0}=USB_Device.New(\"FtTurboPump\",{1}{2},{3},{4},{5},{6},{7},{8}{9})", NumTurbopumpsConfigured,
                        '{', 342, 343, 341, 
                        348, 386, 346, 
                        345, '}');
                }
                Logger.LogInfo(writeBuffer);
                luaStrings.Add(writeBuffer);
            }

            //DIVERT valve
            writeBuffer = "DivertValveA = USB_Device.New(\"DivertValve\")";
            luaStrings.Add(writeBuffer);

            writeBuffer = "DivertValveB = USB_Device.New(\"DivertValve\")";
            luaStrings.Add(writeBuffer);

            //extra space
            luaStrings.Add("");

            return luaStrings;
        }

        /// <summary>
        /// Produces formatted config text from the table values of each Lua chunk line, stored in a list.
        /// </summary>
        /// <param name="luaChunk">Lua lines to format.</param>
        /// <param name="spaces">Column widths; columns without a width use 12.</param>
        /// <returns>The formatted config text lines.</returns>
        public static List<string> ProduceLuaDeviceConfigText(List<string> luaChunk, params int[] spaces)
        {
            List<string> configText = new List<string>();

            for (int i = 0; i < luaChunk.Count; i++)
            {
                if (luaChunk[i].Length == 0)
                {
                    configText.Add("");
                    continue;
                }

                // Lines with no braces, such as plain constructors and comments, are dropped,
                // while empty lines are kept as blank output lines.
                int openIndex = luaChunk[i].IndexOf('{');
                if (openIndex < 0)
                    continue;

                int closeIndex = luaChunk[i].LastIndexOf('}');
                if (closeIndex < 0)
                    continue;

                // Takes the text between the first '{' and the last '}'; for {342, 343} with
                // spaces {8} this gives "342" padded to 8 and "343" padded to the default 12.
                string str = luaChunk[i].Substring(openIndex + 1, (closeIndex - openIndex - 1));
                string[] subStrings = str.Split(new char[] { ',' });

                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                for (int j = 0; j < subStrings.Length; j++)
                {
                    int width = (j < spaces.Length) ? spaces[j] : 12;
                    // Quotes and spaces are trimmed from both ends of each field before padding; a
                    // field longer than its width is not cut.
                    sb.Append(subStrings[j].Trim(new char[] { '\"', ' ' }).PadRight(width));
                }

                configText.Add(sb.ToString());
            }

            return configText;
        }
    }
}
