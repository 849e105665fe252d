/*
 * Parses one instrument's section of an XML configuration into lists of boards, soft readbacks,
 * outputs, PID controllers and virtual devices, then links them to hardware definitions and turns
 * them into Lua setup code. LoadInstConfig selects the INSTRUMENT whose Model equals InstModel and
 * reads that element's own devices and settings. It then merges in each configurable component
 * that is both listed for the instrument and marked in use, with loadInstComponent appending to
 * the same lists. ProcessConfigInfo must run next: it uses a DeviceRoot to resolve board types,
 * hardware addresses and name references across those lists. ProduceLuaDeviceChunk runs last,
 * emits the Lua lines in a fixed section order and refills DeviceTextLuaChunk.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Text.RegularExpressions;
using System.Linq;
using Brimerel.QUASANIX.Common.Config;
using Brimerel.QUASANIX.Common.DataStructs;
using Brimerel.QUASANIX.Common.Devices;
using Brimerel.QUASANIX.Common.Log;
using System.Globalization;
using System.Configuration;

namespace Brimerel.QUASANIX.Common.InstConfig
{
    /// <summary>
    /// Holds one instrument's configuration. InstModel must be set before LoadInstConfig, because
    /// that string selects the XML element to load. The device lists stay null until LoadInstConfig
    /// assigns them, so ProcessConfigInfo, loadInstComponent and the Lua producers all depend on
    /// that call having run.
    /// </summary>
    public class Instrument
    {
        /// <summary>
        /// Names registered by loadInstComponent, including those reached through BASE_COMPONENT
        /// links. Nothing in this class clears it, so on the same instance a component loaded once
        /// is refused on every later call, even across repeated LoadInstConfig calls.
        /// </summary>
        private List<string> _loadedComponents        = new List<string>();

        public Dictionary<string, string>     ConfigurationItems;        // instrument-specific configuration items
        public ScriptConfig     InstScriptConfig;           // for CAL, ICL..any script files sorted by purpose
        /// <summary>
        /// LoadInstConfig replaces this list at its end with the readbacks whose status id is above
        /// zero. The list therefore includes readbacks contributed by components, and is empty when
        /// no readback has a positive id.
        /// </summary>
        public List<SReadback>  StatusDeviceList    = new List<SReadback>();
        
        private string         _sInstType;                    // Instrument type as the XML loaded
        private string         _sInstSubType;                 // Instrument subtype as the XML loaded
        private string         _sInstModel;                   // Instrument model as the XML loaded

        /// <summary>
        /// These enum fields start as the value -1 and keep it until a string setter below parses a
        /// name. A failed parse leaves whatever value was there before.
        /// </summary>
        Common.Config.eInstType     _instType       = unchecked((eInstType)(-1));
        Common.Config.eInstSubType  _instSubType    = unchecked((eInstSubType)(-1));
        Common.Config.eInstModel    _instModel      = unchecked((eInstModel)(-1));

        List<Board>             _boards;                    // list of boards
        List<SReadback>         _readbackDevices;           // list of accessable readbacks
        List<SOutput>           _outputDevices;             // list of settable outputs
        List<SController>       _controllers;               // list of controllers
        List<SVirReadback>      _virRdbkDevices;            // list of virtual read backs
        List<SVirOutput>        _virOutputDevices;          // list of virtual outputs

        List<string>            _instComponents;           // list of all configurable components
        List<string>            _configuredComponentsInUse;// components being used for the configuration

        /// <summary>
        /// The constructor sets this to 1. LoadInstConfig overwrites it only when a TurboPump
        /// peripheral is configured, and rejects counts above 5.
        /// </summary>
        internal short m_TotalTurbos;
        /// <summary>
        /// This stays null until an instrument or component TrailerExtraHeaderDef is loaded.
        /// loadInstComponent reads its Count to continue the header numbering.
        /// </summary>
        internal List<TrailerExtraHeader> m_TrailerExtraHeaders = null;
        private AcquisitionConfig _AcquisitionConfig = new AcquisitionConfig();

        /// <summary>
        /// The raw string is always stored, even when it fails to parse. Enum.TryParse in this form
        /// is case-sensitive and also accepts numeric strings, so "3" yields the value 3 whether or
        /// not that value is a named member. On failure the change is only logged, and
        /// InstrumentModel keeps its previous value.
        /// </summary>
        public String InstModel
        {
            get { return _sInstModel; }
            set { 
                _sInstModel = value;
                eInstModel qq;
                if (Enum.TryParse<eInstModel>(_sInstModel, out qq))
                    _instModel = qq;
                else
                    Logger.LogInfo("Invalid instrument model: {0}", _sInstModel);
            }
        }

        /// <summary>
        /// This setter follows the same rules as InstModel. LoadInstConfig also calls it when the
        /// Configuration section has an INSTTYPE item.
        /// </summary>
        public String InstType
        {
            get { return _sInstType; }
            set { 
                _sInstType = value;
                eInstType qq;
                if (Enum.TryParse<eInstType>(_sInstType, out qq))
                    _instType = qq;
                else
                    Logger.LogInfo("Invalid instrument type: {0}", _sInstType);
            }
        }

        /// <summary>
        /// This setter follows the same rules as InstModel. LoadInstConfig also calls it when the
        /// Configuration section has an INSTSUBTYPE item.
        /// </summary>
        public String InstSubType
        {
            get { return _sInstSubType; }
            set { 
                _sInstSubType = value;
                eInstSubType qq;
                if (Enum.TryParse<eInstSubType>(_sInstSubType, out qq))
                    _instSubType = qq;
                else
                    Logger.LogInfo("Invalid instrument sub-type: {0}", _sInstSubType);
            }
        }

        public eInstType InstrumentType
        {
            get { return _instType; }
        }

        public eInstSubType InstrumentSubType
        {
            get { return _instSubType; }
        }

        public eInstModel InstrumentModel
        {
            get { return _instModel; }
        }

        /// <summary>
        /// Returns the live list, which LoadInstConfig clears and refills on each call.
        /// </summary>
        public List<string> ConfiguredComponentsInUse
        {
            get { return _configuredComponentsInUse; }
        }

        /// <summary>
        /// ProduceLuaDeviceChunk clears and refills this list on each call. It holds only the
        /// readback and output sections.
        /// </summary>
        List<string>            _deviceTextLuaChunk;        // converted from Devices

        public List<string> DeviceTextLuaChunk
        {
            get { return _deviceTextLuaChunk; }
        }

        public AcquisitionConfig AcquisitionConfig
        {
            get { return _AcquisitionConfig; }
        }

        /// <summary>
        /// InstType and InstSubType are set through their setters, so "Unknown" is logged as
        /// invalid if it is not an enum name. InstModel is left null, and LoadInstConfig would then
        /// match an INSTRUMENT element that has no Model attribute, since casting a missing
        /// attribute to string gives null.
        /// </summary>
        public Instrument()
        {
            _deviceTextLuaChunk         = new List<string>();
            _instComponents             = new List<string>();
            _configuredComponentsInUse  = new List<string>();
            m_TotalTurbos               = 1;
            InstType                    = "Unknown";
            InstSubType                 = "Unknown";
        }

        /// <summary>
        /// LoadInstConfig - Load the contents of an XDocument into a local memory
        /// </summary>
        /// <param name="xDoc">an object that holds the INST_CONF.XML file.</param>
        /// <param name="configuredComponents"></param>
        public void LoadInstConfig(XDocument xDoc, List<InstComponent> configuredComponents)
        {
            // Descendants searches the whole document at any depth. First throws
            // InvalidOperationException when no INSTRUMENT has a Model attribute equal to
            // InstModel; the comparison is case-sensitive.
            var xInstrument = xDoc.Descendants("INSTRUMENT")
                .Where(x => (string)x.Attribute("Model") == InstModel).First();

            // The Configuration element is required; without it the Elements call fails on null.
            // Each child becomes one entry keyed by its local name, with its value trimmed. A
            // repeated child name makes ToDictionary throw ArgumentException.
            ConfigurationItems = xInstrument.Element("Configuration").Elements()
                .ToDictionary(elem => elem.Name.LocalName, elem => elem.Value.Trim());

            // INST_CONF.xml can leave InstModel undefined, so in this case the instrument configuration can override that with specific
            // INST_TYPE and INST_SUB_TYPE choices needed for the COM interface to support.
            string sType;
            // Keys are matched case-sensitively. A value that does not parse is logged by the
            // setter, and the earlier enum value is kept.
            if (ConfigurationItems.TryGetValue("INSTTYPE", out sType))
            {
                InstType = sType;
            }
            if (ConfigurationItems.TryGetValue("INSTSUBTYPE", out sType))
            {
                InstSubType = sType;
            }

            // read instrument DAQ boards
            _boards = LoadBoards(xInstrument);

            // read readback devices 
            _readbackDevices = LoadReadbacs(xInstrument);

            // read output devices 
            _outputDevices = LoadOutputs(xInstrument);
          
            // read controllers 
            _controllers = LoadControllers(xInstrument);

            // read virtual read back devices 
            _virRdbkDevices = LoadVirReadbacks(xInstrument);

            // read virtual output devices 
            _virOutputDevices = LoadVirOutputs(xInstrument);

            // read all configurable components named in this XML
            XElement configurableComponentsElem = xInstrument.Element("CONFIGURABLE_COMPONENTS");
            // The instrument's own device lists above are assigned before any component is merged,
            // because loadInstComponent appends to them with AddRange. Without this element,
            // _instComponents keeps its earlier contents (empty after construction), and no
            // configured component passes the check in the loop below.
            if (configurableComponentsElem != null)
                _instComponents = configurableComponentsElem.Elements().Select(x => (string)x).ToList();

            // Script Config
            XElement scriptConfigElem = xInstrument.Element("ScriptConfig");
            // The ScriptConfig element is required: calling ToString on a null element throws. It
            // must be loaded before the component loop, because loadInstComponent appends its
            // script folders to InstScriptConfig.
            InstScriptConfig = QUASANIXConfigBase<ScriptConfig>.LoadConfigFromXMLString(scriptConfigElem.ToString(), false);


            // Load Trailer Extra Header Definitions. either from a config file or from an instrument specific INST_CONF.xml
            XElement trailerHeaderElem = xInstrument.Element("TrailerExtraHeaderDef");
            // The header list stays null when this element is absent. loadInstComponent then numbers
            // component headers from 0.
            if (trailerHeaderElem != null)
            {
                // Instrument headers are numbered from 0. Each component loaded later continues
                // from the current Count.
                m_TrailerExtraHeaders = TrailerExtraDef.LoadTrailerExtraHeaders(trailerHeaderElem, 0);
            }

            // Load Turbo Pump configuration
            var turboElem = xInstrument.Descendants("PeripheralDevice")
                                        .Where(c => (string)c.Attribute("name") == "TurboPump")
                                        .FirstOrDefault();
            // Only the first PeripheralDevice named TurboPump is used. A missing Total element
            // makes the int cast throw. The int is then narrowed to short, which wraps in the
            // default unchecked context; 70000, for example, becomes 4464.
            if (turboElem != null)
            {
                //Set Total number of turboes
                m_TotalTurbos = (short)(int)turboElem.Element("Total");
                // Only counts above 5 are rejected. Zero and negative counts pass this check. The
                // message is logged before the exception is thrown.
                if (m_TotalTurbos > 5)
                {
                    string msg = String.Format("Number of turbos configured - {0} is over the max allowed {1}",
                                                m_TotalTurbos, 5);
                    Logger.LogInfo(msg);
                    throw new Exception(msg);
                }
            }    
            
            // Settings that are absent keep the defaults of the AcquisitionConfig created with
            // this instance.
            LoadAcquisitionConfig(xInstrument);

            // The configuration has custom configured components. For each component found, load it into the instrument.
            _configuredComponentsInUse.Clear();
            // The loop follows the order of the caller's list. loadInstComponent's return value is
            // ignored, so a component that was already loaded is still recorded as in use.
            foreach (var item in configuredComponents)
            {
                // Both tests are required: the name must appear, with exact ordinal spelling, in
                // the instrument's CONFIGURABLE_COMPONENTS, and IsInUse must be true.
                if (_instComponents.Contains(item.Name) && item.IsInUse )
                {
                    //	Component found - add it to the list of components that are used. Afterwards we load it.
                    _configuredComponentsInUse.Add(item.Name);
                    loadInstComponent(xDoc, item.Name);
                }
            }

            // This list is built after the component loop, so readbacks contributed by components
            // are included. Readbacks whose StatusId is 0 or negative are left out.
            var tmp = _readbackDevices.Where(srd => srd.Status.StatusId > 0);
            StatusDeviceList = tmp.ToList();
           
            return;
        }

        /// <summary>
        /// Copies each optional child of AcquisitionConfig onto the matching property; absent
        /// children leave the property unchanged. The explicit XElement casts parse with
        /// XmlConvert, which ignores culture: "1.5" reads as 1.5, while "1,5" throws
        /// FormatException.
        /// </summary>
        void LoadAcquisitionConfig(XElement xInstrument)
        {
            var acquisitionConfig = xInstrument.Element("AcquisitionConfig");
            // When the whole element is missing, every acquisition setting keeps its default.
            if (acquisitionConfig != null)
            {
                XElement xValue = null;
                xValue = acquisitionConfig.Element("InterScanEventOverheadInMilliseconds");
                if (xValue != null)
                    _AcquisitionConfig.InterScanEventOverheadInMilliseconds = (double)xValue;
                xValue = acquisitionConfig.Element("SettlingTimeInMillisecondsTypeA");
                if (xValue != null)
                    _AcquisitionConfig.SettlingTimeInMillisecondsTypeA = (double)xValue;
                xValue = acquisitionConfig.Element("PostScanTimeInMillisecondsTypeA");
                if (xValue != null)
                    _AcquisitionConfig.PostScanTimeInMillisecondsTypeA = (double)xValue;
                xValue = acquisitionConfig.Element("SettlingTimeInMillisecondsTypeB");
                if (xValue != null)
                    _AcquisitionConfig.SettlingTimeInMillisecondsTypeB = (double)xValue;
                xValue = acquisitionConfig.Element("PostScanTimeInMillisecondsTypeB");
                if (xValue != null)
                    _AcquisitionConfig.PostScanTimeInMillisecondsTypeB = (double)xValue;
                xValue = acquisitionConfig.Element("MinimumDwellTimeInMilliseconds");
                if (xValue != null)
                    _AcquisitionConfig.MinimumDwellTimeInMilliseconds = (double)xValue;
                xValue = acquisitionConfig.Element("PrecursorDecimalPrecision");
                // The int cast rejects fractional text: "3.0" throws FormatException rather than
                // truncating.
                if (xValue != null)
                    _AcquisitionConfig.PrecursorDecimalPrecision = (int)xValue;

                xValue = acquisitionConfig.Element("NonScanCycleTime");
                if (xValue != null)
                    _AcquisitionConfig.NonScanCycleTime = (double)xValue;
                xValue = acquisitionConfig.Element("DwellTimeValidationJitter");
                if (xValue != null)
                    _AcquisitionConfig.DwellTimeValidationJitter = (double)xValue;
                xValue = acquisitionConfig.Element("DragOrPulse");
                if (xValue != null)
                    _AcquisitionConfig.DragOrPulse = (AcquisitionConfig.eDragOrPulse)(int)xValue;

                // The settling times come as eight slope and intercept pairs, covering up and down
                // for Q1 and Q3 under type A and then under type B. Each one is read
                // independently, so a slope may be set without its intercept.
                xValue = acquisitionConfig.Element("Q1UpSlopeSettlingTimeTypeA");
                if (xValue != null)
                    _AcquisitionConfig.Q1UpSlopeSettlingTimeTypeA = (double)xValue;
                xValue = acquisitionConfig.Element("Q1UpInterceptSettlingTimeTypeA");
                if (xValue != null)
                    _AcquisitionConfig.Q1UpInterceptSettlingTimeTypeA = (double)xValue;
                xValue = acquisitionConfig.Element("Q1DownSlopeSettlingTimeTypeA");
                if (xValue != null)
                    _AcquisitionConfig.Q1DownSlopeSettlingTimeTypeA = (double)xValue;
                xValue = acquisitionConfig.Element("Q1DownInterceptSettlingTimeTypeA");
                if (xValue != null)
                    _AcquisitionConfig.Q1DownInterceptSettlingTimeTypeA = (double)xValue;
                xValue = acquisitionConfig.Element("Q3UpSlopeSettlingTimeTypeA");
                if (xValue != null)
                    _AcquisitionConfig.Q3UpSlopeSettlingTimeTypeA = (double)xValue;
                xValue = acquisitionConfig.Element("Q3UpInterceptSettlingTimeTypeA");
                if (xValue != null)
                    _AcquisitionConfig.Q3UpInterceptSettlingTimeTypeA = (double)xValue;
                xValue = acquisitionConfig.Element("Q3DownSlopeSettlingTimeTypeA");
                if (xValue != null)
                    _AcquisitionConfig.Q3DownSlopeSettlingTimeTypeA = (double)xValue;
                xValue = acquisitionConfig.Element("Q3DownInterceptSettlingTimeTypeA");
                if (xValue != null)
                    _AcquisitionConfig.Q3DownInterceptSettlingTimeTypeA = (double)xValue;

                xValue = acquisitionConfig.Element("Q1UpSlopeSettlingTimeTypeB");
                if (xValue != null)
                    _AcquisitionConfig.Q1UpSlopeSettlingTimeTypeB = (double)xValue;
                xValue = acquisitionConfig.Element("Q1UpInterceptSettlingTimeTypeB");
                if (xValue != null)
                    _AcquisitionConfig.Q1UpInterceptSettlingTimeTypeB = (double)xValue;
                xValue = acquisitionConfig.Element("Q1DownSlopeSettlingTimeTypeB");
                if (xValue != null)
                    _AcquisitionConfig.Q1DownSlopeSettlingTimeTypeB = (double)xValue;
                xValue = acquisitionConfig.Element("Q1DownInterceptSettlingTimeTypeB");
                if (xValue != null)
                    _AcquisitionConfig.Q1DownInterceptSettlingTimeTypeB = (double)xValue;
                xValue = acquisitionConfig.Element("Q3UpSlopeSettlingTimeTypeB");
                if (xValue != null)
                    _AcquisitionConfig.Q3UpSlopeSettlingTimeTypeB = (double)xValue;
                xValue = acquisitionConfig.Element("Q3UpInterceptSettlingTimeTypeB");
                if (xValue != null)
                    _AcquisitionConfig.Q3UpInterceptSettlingTimeTypeB = (double)xValue;
                xValue = acquisitionConfig.Element("Q3DownSlopeSettlingTimeTypeB");
                if (xValue != null)
                    _AcquisitionConfig.Q3DownSlopeSettlingTimeTypeB = (double)xValue;
                xValue = acquisitionConfig.Element("Q3DownInterceptSettlingTimeTypeB");
                if (xValue != null)
                    _AcquisitionConfig.Q3DownInterceptSettlingTimeTypeB = (double)xValue;

                xValue = acquisitionConfig.Element("Q2SettlingTime");
                if (xValue != null)
                    _AcquisitionConfig.Q2SettlingTime = (double)xValue;

                xValue = acquisitionConfig.Element("SRIGRFSettlingTimeHighMassCutoff");
                // The high-mass cutoff, mass cutoff and settling time are separate optional
                // elements, and one may be present without the others.
                if (xValue != null)
                    _AcquisitionConfig.SRIGRFSettlingTimeHighMassCutoff = (double)xValue;
                xValue = acquisitionConfig.Element("SRIGRFSettlingTimeMassCutoff");
                if (xValue != null)
                    _AcquisitionConfig.SRIGRFSettlingTimeMassCutoff = (double)xValue;
                xValue = acquisitionConfig.Element("SRIGRFSettlingTime");
                if (xValue != null)
                    _AcquisitionConfig.SRIGRFSettlingTime = (double)xValue;

                // Exactly ten fixed element names, _01 to _10, are read. Any other suffix is
                // ignored.
                xValue = acquisitionConfig.Element("SRMMatrixLoadTime_01");
                if (xValue != null)
                    _AcquisitionConfig.SRMMatrixLoadTime_01 = (double)xValue;
                xValue = acquisitionConfig.Element("SRMMatrixLoadTime_02");
                if (xValue != null)
                    _AcquisitionConfig.SRMMatrixLoadTime_02 = (double)xValue;
                xValue = acquisitionConfig.Element("SRMMatrixLoadTime_03");
                if (xValue != null)
                    _AcquisitionConfig.SRMMatrixLoadTime_03 = (double)xValue;
                xValue = acquisitionConfig.Element("SRMMatrixLoadTime_04");
                if (xValue != null)
                    _AcquisitionConfig.SRMMatrixLoadTime_04 = (double)xValue;
                xValue = acquisitionConfig.Element("SRMMatrixLoadTime_05");
                if (xValue != null)
                    _AcquisitionConfig.SRMMatrixLoadTime_05 = (double)xValue;
                xValue = acquisitionConfig.Element("SRMMatrixLoadTime_06");
                if (xValue != null)
                    _AcquisitionConfig.SRMMatrixLoadTime_06 = (double)xValue;
                xValue = acquisitionConfig.Element("SRMMatrixLoadTime_07");
                if (xValue != null)
                    _AcquisitionConfig.SRMMatrixLoadTime_07 = (double)xValue;
                xValue = acquisitionConfig.Element("SRMMatrixLoadTime_08");
                if (xValue != null)
                    _AcquisitionConfig.SRMMatrixLoadTime_08 = (double)xValue;
                xValue = acquisitionConfig.Element("SRMMatrixLoadTime_09");
                if (xValue != null)
                    _AcquisitionConfig.SRMMatrixLoadTime_09 = (double)xValue;
                xValue = acquisitionConfig.Element("SRMMatrixLoadTime_10");
                if (xValue != null)
                    _AcquisitionConfig.SRMMatrixLoadTime_10 = (double)xValue;

                xValue = acquisitionConfig.Element("LinkTableMinMass");
                if (xValue != null)
                    _AcquisitionConfig.LinkTableMinMass = (double)xValue;
                xValue = acquisitionConfig.Element("LinkTableMaxMass");
                if (xValue != null)
                    _AcquisitionConfig.LinkTableMaxMass = (double)xValue;

                xValue = acquisitionConfig.Element("CyclesPerPeakWidth");
                if (xValue != null)
                    _AcquisitionConfig.CyclesPerPeakWidth = (int)xValue;

                xValue = acquisitionConfig.Element("ProdMatrixLoadTime");
                if (xValue != null)
                    _AcquisitionConfig.ProdMatrixLoadTime = (double)xValue;

                xValue = acquisitionConfig.Element("SystemLowestMass");
                if (xValue != null)
                    _AcquisitionConfig.SystemLowestMass = (double)xValue;
                xValue = acquisitionConfig.Element("SystemHighestMass");
                if (xValue != null)
                    _AcquisitionConfig.SystemHighestMass = (double)xValue;


                xValue = acquisitionConfig.Element("FAIMS_CV_SettlingTime");
                // Here the XML element names use underscores while the property names do not, so
                // the two cannot be renamed independently.
                if (xValue != null)
                    _AcquisitionConfig.FAIMSCVSettlingTime = (double)xValue;
                xValue = acquisitionConfig.Element("FAIMS_CV_MinSwitchSize");
                if (xValue != null)
                    _AcquisitionConfig.FAIMSCVMinSwitchSize = (double)xValue;
            }
        }

        /// <summary>
        /// Must run after LoadInstConfig. It fills in board types, then the hardware readback and
        /// output details with their computed addresses, and then links output readbacks and
        /// virtual device members by name. It appends to the virtual devices' SDevices lists, so
        /// running it twice adds each member twice.
        /// </summary>
        public void ProcessConfigInfo(DeviceRoot devices)
        {
            // Put CTR board's DAQ board type into instrument board items
            foreach (Board item in _boards)
            {
                BoardType tmpBoardType;
                // A board whose type name is not in the DeviceRoot keeps its existing BoardType.
                // The readback and output loops below then dereference that BoardType for any
                // device on the board.
                if (devices.BoardTypeDictionary.TryGetValue(item.BoardTypeName, out tmpBoardType))
                    item.BoardType = tmpBoardType;
            }

            Dictionary<string, Board> tmpBoardDictionary;           
            try
            {
                // Board names must be unique and not null. A duplicate throws ArgumentException,
                // which is handled below; a null name throws ArgumentNullException, which is not.
                tmpBoardDictionary = _boards.ToDictionary(item => item.Name, item => item);
            }
            catch (ArgumentException e)
            {
                // Every duplicated name is logged before the wrapped exception is thrown, so a
                // single run reports all duplicates.
                var duplicates = _boards.GroupBy(k => k.Name).Where(g => g.Count() > 1).Select(g => g.Key);

                foreach (var item in duplicates)
                {
                    Logger.LogInfo("Duplicate board name in configuration file: {0}", item);                  
                }

                throw new System.Exception("Duplicate board name in configuration file.",  e);
            }

            // Put CTR board's DAQ board readback and output device details into instrument readback and output device items
            foreach (SReadback item in _readbackDevices)
            {
                Board tmpBoard;
                // BoardName must not be null, because TryGetValue throws on a null key. A readback
                // whose board name is unknown is skipped silently and gets no hardware details.
                if (tmpBoardDictionary.TryGetValue(item.BoardName, out tmpBoard))
                {
                    //
                    //    look up the hardware readback based on the name of the SReadback we want to create
                    //
                    Readback tmpReadback;
                    // The PPC address is derived from three values: the board base address, the
                    // device address within the board type, and the device type.
                    if (tmpBoard.BoardType.ReadbackDictionary.TryGetValue(item.ReadbackName, out tmpReadback))
                    {
                        item.ReadbackDevice = tmpReadback;
                        item.PPCAddress = tmpBoard.BoardType.GetPPCAddress(
                            tmpBoard.BaseAddress.UIntValue, tmpReadback.Address.UIntValue, tmpReadback.Type.UIntValue);
                    }
                    //
                    //  Handle soft readbacks
                    //
                    else
                    {
                        // A missing hardware readback on a known board is tolerated only when
                        // SysInfo reports IsMerkur. Otherwise loading stops with the device names
                        // in the message.
                        if (!SysInfo.Instance.IsMerkur())
                        {
                            Logger.LogInfo("Hardware device {0} is not found for softdevice: {1}", item.ReadbackName, item.Name);
                            throw new System.Exception(string.Format("Hardware device {0} is not found for softdevice: {1}", item.ReadbackName, item.Name));
                        }
                    }
                }
            }

            // Put CTR board's DAQ board readback and output device details into instrument readback and output device items
            foreach (SOutput item in _outputDevices)
            {
                Board tmpBoard;
                // Unlike readbacks, an output whose hardware output name is not found on its board
                // is skipped without error.
                if (tmpBoardDictionary.TryGetValue(item.BoardName, out tmpBoard))
                {
                    Output tmpOutput;
                    if (tmpBoard.BoardType.OutputDictionary.TryGetValue(item.OutputName, out tmpOutput))
                    {
                        item.OutputDevice = tmpOutput;
                        item.PPCAddress = tmpBoard.BoardType.GetPPCAddress(
                            tmpBoard.BaseAddress.UIntValue, tmpOutput.Address.UIntValue, tmpOutput.Type.UIntValue);
                        // Only outputs receive a DSP address, and it is derived from the board
                        // base address alone.
                        item.DspAddress = tmpOutput.GetDspAddress(tmpBoard.BaseAddress.UIntValue);
                    }
                }
            }

            // Output readback names and virtual member names are resolved against this single
            // namespace. It covers readbacks, outputs and virtual readbacks, but not controllers
            // or virtual outputs, so names must be unique across those three kinds.
            List<SDevice> sDevices = new List<SDevice>();
            sDevices.AddRange(_readbackDevices);
            sDevices.AddRange(_outputDevices);
            sDevices.AddRange(_virRdbkDevices);

            Dictionary<string, SDevice> tmpSDeviceDictionary;
            try
            {
                // As with the boards, a duplicate name is logged and rethrown, and a null name
                // throws ArgumentNullException uncaught.
                tmpSDeviceDictionary = sDevices.ToDictionary(item => item.Name, item => item);
            }
            catch (ArgumentException e)
            {
                var duplicates = sDevices.GroupBy(k => k.Name).Where(g => g.Count() > 1).Select(g => g.Key);

                foreach (var item in duplicates)
                {
                    Logger.LogInfo("Duplicate Soft Device name in configuration file: {0}", item);                    
                }

                throw new System.Exception("Duplicate Soft Device name in configuration file.", e);                
            }

            // Put CTR board's DAQ board readback and output device details into instrument readback and output device items
            foreach (SOutput item in _outputDevices)
            {
                // A null value means the SOUTPUT element had no SREADBACK child. An empty value,
                // checked next, means the child exists but holds no text; that case is skipped
                // without logging.
                if (item.ReadbackName == null)
                {
                    // this is optional - not all output devices have a readback

                    Logger.LogDebug("Output {0} does NOT have SREADBACK element", item.Name);
                    continue;
                }
                if (item.ReadbackName.Length == 0)
                {
                    continue;
                }

                SDevice tmpSDevice;
                if (tmpSDeviceDictionary.TryGetValue(item.ReadbackName, out tmpSDevice))
                {
                    // The as cast gives null when the name resolves to a device that is not an
                    // SReadback, such as an SOutput. An unknown name leaves ReadbackDevice
                    // unchanged.
                    item.ReadbackDevice = tmpSDevice as SReadback;
                }

            }

            // Put CTR board's DAQ board readback and output device details into instrument readback and output device items
            foreach (SVirReadback item in _virRdbkDevices)
            {
                // Members are added in Id order; Ids need not be consecutive. Names that do not
                // resolve are left out without error.
                foreach (string sName in item.SDeviceNames.OrderBy(p => p.Key).Select(p => p.Value))
                {
                    SDevice tmpSDevice;
                    if (tmpSDeviceDictionary.TryGetValue(sName, out tmpSDevice))
                    {
                        // The SDevice instance itself is added, so changes made later to that
                        // device are visible through the virtual readback.
                        item.SDevices.Add(tmpSDevice);
                    }
                }
            }

            // Put CTR board's DAQ board readback and output device details into instrument readback and output device items
            foreach (SVirOutput item in _virOutputDevices)
            {
                // Members are ordered by Id in the same way as virtual readbacks. They may be
                // readbacks, outputs or virtual readbacks, but never another virtual output, since
                // virtual outputs are not in the dictionary.
                foreach (string sName in item.SDeviceNames.OrderBy(p => p.Key).Select(p => p.Value))
                {
                    SDevice tmpSDevice;
                    if (tmpSDeviceDictionary.TryGetValue(sName, out tmpSDevice))
                    {
                        item.SDevices.Add(tmpSDevice);
                    }
                }

                SDevice tmpVirReadbackDevice;
                // LoadVirOutputs sets the name to an empty string rather than null when no
                // SVIRREADBACK child exists, so this lookup simply misses instead of throwing.
                if (tmpSDeviceDictionary.TryGetValue(item.VirReadbackName, out tmpVirReadbackDevice))
                {
                    item.VirReadbackDevice = tmpVirReadbackDevice;
                }
            }
            return;
        }

        /// <summary>
        /// Convert Current Instrument Object To Lua code 
        /// </summary>
        /// <returns></returns>
        public List<string> ProduceLuaDeviceChunk()
        {
            // The script is assembled in a fixed order: the OS time setup, module requires, board
            // tables, AddBoard calls, and then readbacks, outputs, controllers, virtual readbacks
            // and virtual outputs. The signature comments emitted with each section show outputs
            // taking a readback, controllers taking both, and virtual outputs taking a virtual
            // readback, so this order declares each referenced kind before its users.
            List<string> xLuaChunk = new List<string>();
            List<string> xLines = new List<string>();
            // DeviceTextLuaChunk is rebuilt from scratch on every call, so repeated calls do not
            // accumulate text.
            _deviceTextLuaChunk.Clear();

            Logger.LogInfo("Entering ProduceLuaDeviceChunk");

            xLuaChunk.Add("local osUtils = require('osUtils')");

            TimeZone localZone = TimeZone.CurrentTimeZone;
            string strSTDName = GetTimezoneCode(localZone);

            // The code is concatenated into the format string. It holds only letters, digits, a
            // sign and a colon, so string.Format leaves it unchanged.
            xLuaChunk.Add(string.Format("osUtils.SetTimeZone('" + strSTDName + "')"));

            DateTime dateTime = DateTime.Now;
            // The en-US culture fixes the digits and separators of the timestamp. The value is
            // local time captured when the chunk is produced, not UTC.
            xLuaChunk.Add(string.Format("osUtils.SetDateAndTime('{0}')",
                        dateTime.ToString("yyyy-MM-dd HH:mm:ss", new System.Globalization.CultureInfo("en-US"))));


            xLuaChunk.Add("local Board = require('Board')");
            xLuaChunk.Add("local DEVICE = require('DEVICE')");
            xLuaChunk.Add("local READBACK = require('READBACK')");
            xLuaChunk.Add("local CONTROLLER = require('CONTROLLER')");
            xLuaChunk.Add("local USB_Device = require('USB_Device')");
            Logger.LogInfo("---Create board tables");
            xLuaChunk.Add("-- create board tables");
            // The CTR and VIR tables are created before any later line stores devices into them.
            xLuaChunk.AddRange(ProduceLuaBoardTables());

            Logger.LogInfo("---Add Board");
            xLuaChunk.Add("");
            xLuaChunk.Add("-- Instrument.AddBoard(NAME, ADDRESS, DISPNAME)");
            xLuaChunk.AddRange(ProduceLuaBoardCommands());

            Logger.LogInfo("---Create SREADBACK");
            xLines.Add("");
            xLines.Add("-- SREADBACK = READBACK.New(CLASS, NAME, STATUS_TYPE, STATUS_VALUE_ID, {PARAMS ...},{ HW_DEVICENAME, PPCADDR, SLOPE, INTERCEPT, TYPE, COMMANDTYPE})");
            xLines.Add("-- rawset(BOARDNAME, HW_DEVICENAME, SREADBACK)");
            xLines.AddRange(ProduceLuaDeviceCommands(_readbackDevices));
            xLuaChunk.AddRange(xLines);
            // xLines is kept separate from xLuaChunk so that only the readback and output
            // sections, including their blank and comment lines, also pass through
            // InstSystem.ProduceLuaDeviceConfigText. Each section uses its own number array.
            _deviceTextLuaChunk.AddRange(InstSystem.ProduceLuaDeviceConfigText(xLines, new[] {30, 12, 20, 20}));

            Logger.LogInfo("---Create SOUTPUT");
            // xLines is cleared so the output text does not repeat the readback lines.
            xLines.Clear();
            xLines.Add("");
            xLines.Add("-- SOUTPUT = DEVICE.New(CLASS, NAME, SREADBACK, { HW_DEVICENAME, PPCADDR, DSPADDR, MIN, MAX, SLOPE, INTERCEPT, TYPE, COMMANDTYPE, INITVALUE} )");
            xLines.Add("-- rawset(BOARDNAME, HW_DEVICENAME, SOUTPUT)");
            xLines.AddRange(ProduceLuaDeviceCommands(_outputDevices));
            xLuaChunk.AddRange(xLines);
            _deviceTextLuaChunk.AddRange(InstSystem.ProduceLuaDeviceConfigText(xLines, new[] { 25, 12, 12, 8, 8, 15, 15 }));

            Logger.LogInfo("---Create SCONTROLLER");
            xLuaChunk.Add("");
            xLuaChunk.Add("-- SCONTROLLER = CONTROLLER.New(NAME, SOUTPUT, SREADBACK, MIN, MAX, TYPE)");
            xLuaChunk.Add("-- rawset(BOARDNAME, HW_DEVICENAME, SCONTROLLER)");
            // Controller, virtual readback and virtual output lines go into the Lua chunk only,
            // never into DeviceTextLuaChunk.
            xLuaChunk.AddRange(ProduceLuaDeviceCommands(_controllers));

            Logger.LogInfo("---Create SVIREADBACK");
            xLuaChunk.Add("");
            xLuaChunk.Add("-- SVIRREADBACK = READBACK.New(CLASS, NAME, STATUS_TYPE, STATUS_VALUE_ID, { PARAMS...},{ SREADBACK1, SREADBACK2} )");
            xLuaChunk.Add("-- rawset(VIRTUALDEVICE, SVIROUTPUT_NAME, SVIRREADBACK)");
            xLuaChunk.AddRange(ProduceLuaDeviceCommands(_virRdbkDevices));

            Logger.LogInfo("---Create SVIROUTPUT");
            xLuaChunk.Add("");
            xLuaChunk.Add("-- SVIROUTPUT = DEVICE.New(CLASS, NAME, SVIRREADBACK, {SOUTUT1, SOUTPUT2 } )");
            xLuaChunk.Add("-- rawset(VIRTUALDEVICE, SVIROUTPUT_NAME, SVIROUTPUT)");
            xLuaChunk.AddRange(ProduceLuaDeviceCommands(_virOutputDevices));

            return xLuaChunk;
        }


        /// <summary>
        /// Get time zone code in Lua format.
        /// </summary>
        /// <param name="timeZone"></param>
        /// <returns></returns>
        private static string GetTimezoneCode(TimeZone timeZone)
        {
            // Create a code from the first letter of each word in the standard name
            string tzstd = new Regex(@"^[A-Z]+").Match(String.Join("", timeZone.StandardName.Split(' ').Select(ch => ch[0].ToString()))).Value;
            // The code takes the first character of each space-separated word in the standard name
            // and keeps the leading run of capitals. "Pacific Standard Time" gives "PST", and a
            // one-word name such as "UTC" gives "U", padded here to "UXX". Codes of 4 or 5 letters
            // are kept, and longer ones are cut to 3. Two adjacent spaces produce an empty word,
            // and ch[0] then throws.
            if (tzstd.Length < 3)
            {
                while (tzstd.Length < 3)
                    tzstd += "X";
            }
            else if (tzstd.Length > 5)
            {
                tzstd = tzstd.Substring(0, 3);
            }

            // The offset is taken for the current moment, so daylight time changes the digits but
            // not the letters. Negating it puts "+" on zones west of UTC: a UTC-8 offset gives
            // "PST+08:00", and India's +05:30 gives "-05:30".
            var offset = timeZone.GetUtcOffset(DateTime.Now).Negate();
            tzstd +=
                (offset.Hours < 0 ? "-" : "+") +
                Math.Abs(offset.Hours).ToString("00") +
                ":" +
                Math.Abs(offset.Minutes).ToString("00");
            return tzstd;
        }

        /// <summary>
        /// Configure a CTR component
        /// </summary>
        /// <param name="xDoc"></param>
        /// <param name="sCompName"></param>
        /// <returns></returns>
        public bool loadInstComponent(XDocument xDoc, string sCompName)
        {
            // Requires LoadInstConfig to have assigned the device lists and InstScriptConfig,
            // since this method appends to them. Asking for a component that is already registered
            // logs an error and returns false without changing anything.
            if (_loadedComponents.Find((item) => item == sCompName) != null)
            {
                Logger.LogError("Component {0} is already loaded", sCompName);
                return false;
            }

            // The name is registered before the base is followed, so a BASE_COMPONENT cycle ends:
            // if A names B and B names A, loading B finds A registered and returns. The definition
            // is then looked up under the document root, and First throws when no
            // CONFIGURABLE_COMPONENT has that Name.
            _loadedComponents.Add(sCompName);     // register the component so we don't load twice;

             // grab the XML for this named component
            var xcc = xDoc.Root
                .Element("CONFIGURABLE_COMPONENTS").Elements("CONFIGURABLE_COMPONENT")
                .Where(x => (string)x.Attribute("Name") == sCompName).First();

            // Handle base components now ...
            var baseComponentElem = xcc.Element("BASE_COMPONENT");
            // The base component is loaded before this one's own contents, so its boards, devices
            // and trailer headers come first in every list. The Name attribute is required here,
            // and the recursive call's result is ignored.
            if (baseComponentElem != null)
            {
                var componentName = baseComponentElem.Attribute("Name");
                loadInstComponent(xDoc,componentName.Value);
            }

            // Board configuration
            _boards.AddRange(LoadBoards(xcc));

            // the Read backs for this component
            _readbackDevices.AddRange(LoadReadbacs(xcc));

            // the outputs for this component; 
            _outputDevices.AddRange(LoadOutputs(xcc)); 

            // PID controllers for this component;
            _controllers.AddRange(LoadControllers(xcc));

            // Virtual read backs for this component
             _virRdbkDevices.AddRange(LoadVirReadbacks(xcc));

            // Virtual outputs for this component
             _virOutputDevices.AddRange(LoadVirOutputs(xcc));


            // load the script configuration
            var scriptConfigElem = xcc.Element("ScriptConfig");
            // Only the script folders are merged into the instrument's ScriptConfig. Other
            // settings in a component's ScriptConfig are not copied.
            if (scriptConfigElem != null)
            {
                ScriptConfig scriptConfig = QUASANIXConfigBase<ScriptConfig>.LoadConfigFromXMLString(scriptConfigElem.ToString(), false);
                InstScriptConfig.ScriptFolders.AddRange(scriptConfig.ScriptFolders);

            }

            // Load Trailer Extra Header Definitions. either from a config file or from an instrument specific INST_CONF.xml

            var trailerHeaderElem = xcc.Element("TrailerExtraHeaderDef");
            // Numbering continues from the headers already loaded. With 4 instrument headers and a
            // base component that added 2, this component's headers start at index 6.
            int index = (m_TrailerExtraHeaders == null) ? 0 : m_TrailerExtraHeaders.Count;

            if (trailerHeaderElem != null)
            {
                List<TrailerExtraHeader> newTEHeaders = TrailerExtraDef.LoadTrailerExtraHeaders(trailerHeaderElem, index);
                // The first header list loaded is adopted as is, and later ones are appended to
                // it.
                if (m_TrailerExtraHeaders == null)
                    m_TrailerExtraHeaders = newTEHeaders;
                else
                    m_TrailerExtraHeaders.AddRange(newTEHeaders);
            }


            // Returns true whenever the component was newly registered, even if its definition
            // contributed nothing.
            return true;
        }

        #region load instrument xml
        /// <summary>
        /// Unlike the device loaders, this collects BOARD elements at any depth, with no check on
        /// the parent element. dispName defaults to name, and a missing BASE_ADDRESS passes null to
        /// HexValue.
        /// </summary>
        List<Board> LoadBoards(XElement xInstrument)
        {
            var boards = xInstrument.Descendants("BOARD")
                .Select(x => new Board
                {
                    Name            = (string)x.Attribute("name"),
                    DispName        = (x.Attribute("dispName") == null) ? (string)x.Attribute("name") : (string)x.Attribute("dispName"),
                    BoardTypeName   = (string)x.Element("BOARD_TYPE_NAME"),
                    BaseAddress     = new HexValue((string)x.Element("BASE_ADDRESS"))
                });

            return boards.ToList();
        }

        /// <summary>
        /// load the SReadback elements from the XML configuration
        /// </summary>
        /// <param name="xInstrument"></param>
        /// <returns></returns>
        List<SReadback> LoadReadbacs(XElement xInstrument)
        {
            // The parent check keeps SREADBACK elements used only as references, such as children
            // of SOUTPUT or SVIRREADBACK, from becoming devices. A missing STATUS or CLASS element
            // is passed to the constructors as null.
            var readbacks = xInstrument.Descendants("SREADBACK")
                .Where(x => x.Parent.Name.LocalName == "SREADBACKS")    // only configure readbacks for insturment components
                .Select(x => new SReadback
                {
                    Name            = (string)x.Attribute("name"),
                    ReadbackName    = (string)x.Attribute("Readback"),
                    BoardName       = (string)x.Attribute("Board"),
                    Class           = new SDeviceClass(x.Element("CLASS")),
                    Status          = new SReadbackStatus(x.Element("STATUS"))
                });
            return readbacks.ToList();
        }



        List<SOutput> LoadOutputs(XElement xInstrument)
        {
            // The parent check likewise excludes SOUTPUT references inside SVIROUTPUT.
            // ReadbackName is null when there is no SREADBACK child and empty when that child is
            // empty, which matches the two checks in ProcessConfigInfo.
            var outputs = xInstrument.Descendants("SOUTPUT")
                .Where(x => x.Parent.Name.LocalName == "SOUTPUTS")    // only configure readbacks for insturment components
                .Select(x => new { x, OUTPUT = x.Element("OUTPUT") })   // ouch; special version of LINQ notation to pair up x's and OUTPUT elements
                .Select(a => new SOutput
                {
                    Name = (string)a.x.Attribute("name"),
                    OutputName = (string)a.x.Attribute("Output"),
                    BoardName = (string)a.x.Attribute("Board"),
                    Class = new SDeviceClass(a.x.Element("CLASS")),
                    ReadbackName = (string)a.x.Element("SREADBACK"),
                }
                    );

            return outputs.ToList();
        }

        /// <summary>
        /// load the PID controllers from the XML configuration
        /// </summary>
        /// <param name="xInstrument"></param>
        /// <returns></returns>
        List<SController> LoadControllers(XElement xInstrument)
        {
            // MIN and MAX are required, because the double cast throws on a missing element. The
            // output and readback names are stored only as text; ProcessConfigInfo does not
            // resolve them.
            var controllers = xInstrument.Descendants("SCONTROLLER")
                .Where(x => x.Parent.Name.LocalName == "SCONTROLLERS")    // only configure readbacks for insturment components
                .Select(x => new SController
                {
                    Name            = (string)x.Attribute("name"),
                    Class           = new SDeviceClass(x.Element("CLASS")),
                    OutputName      = (string)x.Element("SOUTPUT"),
                    ReadBackName    = (string)x.Element("SREADBACK"),
                    Min             = new DoubleValue((double)x.Element("MIN")),
                    Max             = new DoubleValue((double)x.Element("MAX")),
                    Type            = new HexValue((string)x.Element("TYPE"))
                });
            return controllers.ToList();
        }

        /// <summary>
        /// Each SREADBACK child becomes one member name keyed by its Id attribute, which is read as
        /// an int and narrowed to short. A missing Id throws, and a repeated Id makes ToDictionary
        /// throw ArgumentException.
        /// </summary>
        List<SVirReadback> LoadVirReadbacks(XElement xInstrument)
        {
            //  Instance the SVirReadbacks
            var tmpDevs = xInstrument.Descendants("SVIRREADBACK")
                .Where(x => x.Parent.Name.LocalName == "SVIRDEVICES")    // only configure readbacks for insturment components
                .Select(x => new SVirReadback
                {
                    Name = (string)x.Attribute("name"),
                    Class = new SDeviceClass(x.Element("CLASS")),
                    Status = new SReadbackStatus(x.Element("STATUS")),
                    SDeviceNames = x.Elements("SREADBACK").ToDictionary(
                        elem => (short)((int)elem.Attribute("Id")),
                        elem => (string)elem),
                }
            );

            return tmpDevs.ToList();
        }

        /// <summary>
        /// The same Id keying applies to the SOUTPUT children. The name of the single SVIRREADBACK
        /// child becomes VirReadbackName, or an empty string when that child is absent.
        /// </summary>
        List<SVirOutput> LoadVirOutputs(XElement xInstrument)
        {

            var tmpDevs = xInstrument.Descendants("SVIROUTPUT")
                .Where(x => x.Parent.Name.LocalName == "SVIRDEVICES")    // only configure readbacks for insturment components
                .Select(x => new { x, Vr = x.Element("SVIRREADBACK") })   // ouch; special version of LINQ notation to pair up x's and OUTPUT elements
                .Select(a => new SVirOutput
                {
                    Name = (string)a.x.Attribute("name"),
                    Class = new SDeviceClass(a.x.Element("CLASS")),
                    VirReadbackName = (a.Vr == null) ? "" : (string)a.Vr,
                    SDeviceNames = a.x.Elements("SOUTPUT").ToDictionary(
                        elem => (short)((int)elem.Attribute("Id")),
                        elem => (string)elem),
                }
                );

            return tmpDevs.ToList();
        }
        #endregion


        #region Lua Generation Methodsmm
        //
        // Generate Boardtable Definitions
        //
        List<string> ProduceLuaBoardTables()
        {
            // Exactly two tables, CTR and VIR, are always created, whatever boards are configured.
            List<string> lines = new List<string>();

            lines.Add(string.Format("{0} = Board:New();", "CTR"));
            lines.Add(string.Format("{0} = Board:New();", "VIR"));
            return lines;
        }
        /// <summary>
        /// Device lines are concatenated in list order. The first device that fails to produce its
        /// lines has its name logged, and the exception is rethrown, which aborts the whole chunk.
        /// </summary>
        List<string> ProduceLuaDeviceCommands<T>(List<T> deviceList) where T : SDevice
        {
            List<string> lines = new List<string>();
            foreach (T item in deviceList)
            {
                try
                {
                    lines.AddRange(item.ProduceLuaCommands());
                }
                catch (Exception ex)
                {
                    Logger.LogError(ex, "    Error ProduceLuaDeviceCommands for {0} - {1}", item.Name, ex.Message);
                    throw ex;
                }
            }
            return lines;
        }
        List<string> ProduceLuaBoardCommands()
        {
            List<string> lines = new List<string>();
            // One AddBoard line is produced per board in _boards order, base components first,
            // with name and display name quoted and the address unquoted. A board named B1 with no
            // dispName yields Instrument.AddBoard("B1",<address>,"B1");.
            foreach (Board item in _boards)
            {
                lines.Add(string.Format("Instrument.AddBoard(\"{0}\",{1},\"{2}\");",
                    item.Name, item.BaseAddress.Value, item.DispName));
            }
            return lines;
        }
        #endregion
    }
}
