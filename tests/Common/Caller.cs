/*
 * Writes the caller's configuration files into the directory that QUASANIXDirectory reports,
 * copies the configuration into a temp folder of its own and loads SysInfo from that copy. It then
 * writes a mapped App.config that names CallerDirectory and initialises QUASANIXDirectory from it.
 * All of this happens in the static constructor, so the files, the loaded SysInfo and the
 * directory setup are shared by every test in the run. Tests call the empty Ready method only to
 * make that constructor run before they read any of this state.
 */
using System.Configuration;
using System.IO;
using Brimerel.QUASANIX.Common.Config;
using Brimerel.QUASANIX.Common.Utils;

namespace QUASANIX.Tests.Common
{
    /// <summary>The caller's QUASANIXDirectoryBase subclass, named in its App.config.</summary>
    public class CallerDirectory : QUASANIXDirectoryBase { }

    /// <summary>
    /// A caller of the Common library, set up once for the test run as its program sets up: its files in
    /// msi/ above the program, SysInfo loaded from a copy of its configuration in a folder of its own, and
    /// QUASANIXDirectory initialised from its App.config.
    /// </summary>
    internal static class Caller
    {
        /// <summary>
        /// Static field initialisers run before the static constructor body, so Msi is read from
        /// QUASANIXDirectory before Initialize is called below, and every Write lands in that
        /// directory.
        /// </summary>
        public static readonly string Msi = QUASANIXDirectory.GetConfigurationDirectory();
        /// <summary>
        /// The copy is kept apart from Msi, so a save through SysInfo can be checked against this
        /// file alone.
        /// </summary>
        public static readonly string ConfigFile = Path.Combine(Path.GetTempPath(), "QUASANIX.Tests.SysInfo", "QUASANIXConfig.xml");

        /// <summary>
        /// The runtime runs this once per process, the first time Caller is touched, so every test
        /// that calls Ready sees the same files and the same loaded SysInfo.
        /// </summary>
        static Caller()
        {
            // The configuration is held in a variable because it is written twice, into Msi and
            // into ConfigFile. The model, the single licence and the component in use are what the
            // command, system-data and family tests rely on.
            string config = "<QUASANIXSetting Version=\"1\"><Configuration><INSTMODEL>Exploris_480</INSTMODEL><XTPCONFIG>false</XTPCONFIG>" +
                "<IonSource /><Inlets><DivertValve InUseCount=\"0\" /></Inlets><Licenses><License>TuneLicence</License></Licenses>" +
                "<CONFIGURABLE_COMPONENT Name=\"ETD\" InUse=\"Yes\" /><Settings /></Configuration><Version /></QUASANIXSetting>";
            Write("QUASANIXConfig.xml", config);
            // Lock's licence is the one the configuration holds and Boost's is not, so the licence
            // filter should keep Lock and drop Boost.
            Write("CommandsCommon.xml", "<Commands><CmdGroup Name=\"Tune\"><CmdItem ID=\"Bake\" Name=\"Common bake\" Type=\"General\" />" +
                "<CmdItem ID=\"Vent\" Type=\"General\" /><CmdItem ID=\"Lock\" Type=\"General\" License=\"TuneLicence\" />" +
                "<CmdItem ID=\"Boost\" Type=\"General\" License=\"BoostLicence\" /></CmdGroup></Commands>");
            // Bake is defined again here under another Name. Purge requires dev mode and carries
            // two types separated by a space.
            Write("Commands.xml", "<Commands><CmdGroup Name=\"Tune\"><CmdItem ID=\"Bake\" Name=\"Instrument bake\" Type=\"General\" Dest=\"MS\" /></CmdGroup>" +
                "<CmdGroup Name=\"Service\"><CmdItem ID=\"Purge\" Type=\"Diagnostic Calibration\" Dest=\"MS\" DevModeReqd=\"true\" /></CmdGroup></Commands>");
            // One board at base address 0x1. The Spray readback links to HV_R in Devices.xml and
            // to a status ID, while Soft's CALC_R has no entry in Devices.xml.
            Write("INST_CONF.xml", "<INST_CONF><Settings><InstrumentName>Caller</InstrumentName></Settings><INSTRUMENT Model=\"Exploris_480\">" +
                "<Configuration><DETECTOR>Orbitrap</DETECTOR></Configuration><ScriptConfig><ScriptFolder>CAL</ScriptFolder></ScriptConfig>" +
                "<BOARD name=\"CTR1\" dispName=\"Main\"><BOARD_TYPE_NAME>SIO</BOARD_TYPE_NAME><BASE_ADDRESS>0x1</BASE_ADDRESS></BOARD><SREADBACKS>" +
                "<SREADBACK name=\"Spray\" Readback=\"HV_R\" Board=\"CTR1\"><CLASS name=\"V\"><GAIN>2</GAIN></CLASS><STATUS type=\"T\">eTQ_SPRAY_V_R</STATUS></SREADBACK>" +
                "<SREADBACK name=\"Soft\" Readback=\"CALC_R\" Board=\"CTR1\"><CLASS name=\"V\" /><STATUS type=\"T\" /></SREADBACK>" +
                "</SREADBACKS></INSTRUMENT></INST_CONF>");
            // These are the command type, address, slope, intercept and type values that the Lua
            // test expects in HV_R's output line.
            Write("Devices.xml", "<DeviceRoot version=\"1\"><BOARD_TYPE><NAME>SIO</NAME><READBACK><NAME>HV_R</NAME><CMD_TYPE>0x2</CMD_TYPE>" +
                "<ADDRESS>0x3</ADDRESS><SLOPE>1.5</SLOPE><INTERCEPT>0</INTERCEPT><TYPE>0x10</TYPE></READBACK></BOARD_TYPE></DeviceRoot>");
            // One status item belongs to the model and one to the component named in the
            // configuration, and the Spray parameter has a single positive range from 0 to 5000.
            Write("QUASANIXSystemData.xml", "<SystemData><StatusItems InstModel=\"Exploris_480\"><StatusItem><ID>eTQ_SPRAY_V_R</ID>" +
                "<Display><Name>Spray voltage</Name><Unit>V</Unit><Precision format=\"E\">2</Precision></Display></StatusItem></StatusItems>" +
                "<StatusItems CONFIGURABLE_COMPONENT=\"ETD\"><StatusItem><ID>eETD_R</ID><Display><Name>ETD</Name><Precision>1</Precision></Display></StatusItem></StatusItems>" +
                "<SystemParams InstModel=\"Exploris_480\"><SysParam id=\"Spray\"><Display><Name>Spray</Name><Unit>V</Unit><Precision>0</Precision></Display>" +
                "<Ranges id=\"Spray\"><Range polarity=\"pos\"><Min>0</Min><Max>5000</Max></Range></Ranges></SysParam></SystemParams></SystemData>");
            // One unsupported feature is listed under the family and one under the model, so both
            // lookups are exercised.
            Write("QUASANIXFeatureSupport.xml", "<FeatureSupport><Merkur><NoSupport><PaperSpray /></NoSupport>" +
                "<Exploris_480><NoSupport><UVPD /></NoSupport></Exploris_480></Merkur></FeatureSupport>");
            // Info is the minimum level, so Debug and Trace lines are dropped. The layout is
            // category, level, message, then the inner exception's message, and the logging test
            // compares whole lines against it.
            Write("NLog.config", "<nlog xmlns=\"http://www.nlog-project.org/schemas/NLog.xsd\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\">" +
                "<targets><target name=\"logfile\" xsi:type=\"File\" fileName=\"QUASANIX.log\" layout=\"${proc-category} ${level} ${message}${onexception:inner= ${exception:format=message}}\" /></targets>" +
                "<rules><logger name=\"*\" minlevel=\"Info\" writeTo=\"logfile\" /></rules></nlog>");

            Directory.CreateDirectory(Path.GetDirectoryName(ConfigFile));
            File.WriteAllText(ConfigFile, config);
            // File.Delete does not throw for an absent file. Clearing the backup here means a
            // later backup can only come from a save made during the run.
            File.Delete(Path.Combine(Path.GetDirectoryName(ConfigFile), "Prev_QUASANIXConfig.xml"));
            SysInfo.LoadSysInfo(ConfigFile);

            string appConfig = Path.Combine(Path.GetTempPath(), "QUASANIX.Tests.Caller.config");
            File.WriteAllText(appConfig, "<configuration><appSettings><add key=\"QUASANIXDirectory\" value=\"" +
                typeof(CallerDirectory).AssemblyQualifiedName + "\" /></appSettings></configuration>");
            // OpenMappedExeConfiguration reads the temp file rather than the test host's own
            // config, so the appSettings key names CallerDirectory by its assembly-qualified name.
            QUASANIXDirectory.Initialize(ConfigurationManager.OpenMappedExeConfiguration(
                new ExeConfigurationFileMap { ExeConfigFilename = appConfig }, ConfigurationUserLevel.None));
        }

        /// <summary>
        /// Overwrites any file of the same name left by an earlier run.
        /// </summary>
        private static void Write(string name, string text) => File.WriteAllText(Path.Combine(Msi, name), text);

        /// <summary>Sets the caller up, once.</summary>
        public static void Ready() { }
    }
}
