using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Brimerel.QUASANIX.Common.Devices;
using Brimerel.QUASANIX.Common.SystemData;

namespace Brimerel.QUASANIX.Common.InstConfig
{
    /// <summary>
    /// A soft device of the instrument configuration; each kind writes the Lua lines that create it.
    /// </summary>
    public abstract class SDevice
    {
        public string Name { get; set; }

        public SDeviceClass Class { get; set; }

        public abstract List<string> ProduceLuaCommands();
    }

    /// <summary>
    /// The CLASS element of a soft device: &lt;CLASS name="..."&gt; with one child element per parameter.
    /// </summary>
    public class SDeviceClass
    {
        public SDeviceClass(XElement element)
        {
            Name = (string)element?.Attribute("name") ?? "";
            Params = element == null ? new List<KeyValuePair<string, string>>()
                : element.Elements().Select(e => new KeyValuePair<string, string>(e.Name.LocalName, e.Value.Trim())).ToList();
        }

        public string Name { get; set; }

        public List<KeyValuePair<string, string>> Params { get; set; }

        /// <summary>
        /// The parameters as a Lua table, e.g. {GAIN=2,OFFSET=0}.
        /// </summary>
        public string ParamsTable()
        {
            return "{" + string.Join(",", Params.Select(p => p.Key + "=" + p.Value)) + "}";
        }
    }

    /// <summary>
    /// The STATUS element of a readback: &lt;STATUS type="..."&gt;readback parameter ID name&lt;/STATUS&gt;.
    /// </summary>
    public class SReadbackStatus
    {
        public SReadbackStatus(XElement element)
        {
            StatusType = (string)element?.Attribute("type") ?? "";
            StatusIdName = element?.Value.Trim() ?? "";
            StatusId = QUASANIXSystemData.StatusValueEnumToInt32(StatusIdName);
        }

        public string StatusType { get; set; }

        public string StatusIdName { get; set; }

        /// <summary>
        /// The eRdbkParamId value of the status, -1 when the name is not known.
        /// </summary>
        public int StatusId { get; set; }
    }

    /// <summary>
    /// A readback on a board, linked to the board type's hardware readback.
    /// </summary>
    public class SReadback : SDevice
    {
        public string ReadbackName { get; set; }

        public string BoardName { get; set; }

        public SReadbackStatus Status { get; set; }

        public Readback ReadbackDevice { get; set; }

        public string PPCAddress { get; set; }

        public override List<string> ProduceLuaCommands()
        {
            Readback hw = ReadbackDevice ?? new Readback();
            return new List<string>
            {
                string.Format("{0} = READBACK.New(\"{1}\", \"{2}\", \"{3}\", {4}, {5},{{ \"{6}\", {7}, {8}, {9}, {10}, {11}}});",
                    Name, Class.Name, Name, Status.StatusType, Status.StatusId, Class.ParamsTable(),
                    ReadbackName, PPCAddress ?? "0", hw.Slope, hw.Intercept, hw.Type.Value, hw.CommandType.Value),
                string.Format("rawset({0}, \"{1}\", {2})", "CTR", ReadbackName, Name)
            };
        }
    }

    /// <summary>
    /// A settable output on a board, linked to the board type's hardware output and to its readback.
    /// </summary>
    public class SOutput : SDevice
    {
        public string OutputName { get; set; }

        public string BoardName { get; set; }

        public string ReadbackName { get; set; }

        public Output OutputDevice { get; set; }

        public SReadback ReadbackDevice { get; set; }

        public string PPCAddress { get; set; }

        public string DspAddress { get; set; }

        public override List<string> ProduceLuaCommands()
        {
            Output hw = OutputDevice ?? new Output();
            return new List<string>
            {
                string.Format("{0} = DEVICE.New(\"{1}\", \"{2}\", {3}, {{ \"{4}\", {5}, {6}, {7}, {8}, {9}, {10}, {11}, {12}, {13}}});",
                    Name, Class.Name, Name, ReadbackDevice == null ? "nil" : ReadbackDevice.Name,
                    OutputName, PPCAddress ?? "0", DspAddress ?? "0", hw.Min, hw.Max, hw.Slope, hw.Intercept,
                    hw.Type.Value, hw.CommandType.Value, hw.InitValue),
                string.Format("rawset({0}, \"{1}\", {2})", "CTR", OutputName, Name)
            };
        }
    }

    /// <summary>
    /// A virtual readback built from other soft devices, listed by Id.
    /// </summary>
    public class SVirReadback : SDevice
    {
        public SReadbackStatus Status { get; set; }

        public Dictionary<short, string> SDeviceNames { get; set; } = new Dictionary<short, string>();

        public List<SDevice> SDevices { get; set; } = new List<SDevice>();

        public override List<string> ProduceLuaCommands()
        {
            return new List<string>
            {
                string.Format("{0} = READBACK.New(\"{1}\", \"{2}\", \"{3}\", {4}, {5},{{ {6}}});",
                    Name, Class.Name, Name, Status.StatusType, Status.StatusId, Class.ParamsTable(),
                    string.Join(", ", SDevices.Select(d => d.Name))),
                string.Format("rawset({0}, \"{1}\", {2})", "VIR", Name, Name)
            };
        }
    }

    /// <summary>
    /// A virtual output that sets other soft devices, listed by Id.
    /// </summary>
    public class SVirOutput : SDevice
    {
        public string VirReadbackName { get; set; }

        public SDevice VirReadbackDevice { get; set; }

        public Dictionary<short, string> SDeviceNames { get; set; } = new Dictionary<short, string>();

        public List<SDevice> SDevices { get; set; } = new List<SDevice>();

        public override List<string> ProduceLuaCommands()
        {
            return new List<string>
            {
                string.Format("{0} = DEVICE.New(\"{1}\", \"{2}\", {3}, {{ {4}}});",
                    Name, Class.Name, Name, VirReadbackDevice == null ? "nil" : VirReadbackDevice.Name,
                    string.Join(", ", SDevices.Select(d => d.Name))),
                string.Format("rawset({0}, \"{1}\", {2})", "VIR", Name, Name)
            };
        }
    }
}
