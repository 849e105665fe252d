/*
 * Runs the Common library's jobs end to end. Tests that need the caller's files call Caller.Ready
 * first, and the others work in fresh temp folders from NewFolder. The first class covers logging
 * through the caller's NLog.config, Lua text built from the instrument files, system data, disk
 * cleaning, packet file IO, the watchdog and base64 conversion. The second class joins the
 * framework server collection, registers a fake command processor and an event listener on shared
 * singletons, and removes both in a finally block so later tests do not see them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Brimerel.QUASANIX.Common.Commands;
using Brimerel.QUASANIX.Common.Config;
using Brimerel.QUASANIX.Common.EvtData;
using Brimerel.QUASANIX.Common.InstConfig;
using Brimerel.QUASANIX.Common.Log;
using Brimerel.QUASANIX.Common.Log.DiskCleanerUtil;
using Brimerel.QUASANIX.Common.Log.LoggerFacade;
using Brimerel.QUASANIX.Common.Log.LogRender;
using Brimerel.QUASANIX.Common.SystemData;
using Brimerel.QUASANIX.Common.Utils;
using Brimerel.QUASANIX.Framework;
using Brimerel.QUASANIX.Framework.Common;
using Brimerel.QUASANIX.Framework.EventService;
using QUASANIX.Tests.Framework;
using Xunit;

namespace QUASANIX.Tests.Common
{
    /// <summary>The library's jobs, each run as the caller runs it, with the caller's files.</summary>
    public class CommonJobsTests
    {
        /// <summary>
        /// A folder left by an earlier run is deleted with its contents, so each test starts empty.
        /// Names share a fixed prefix under the temp path, so two tests passing the same name would
        /// share one folder.
        /// </summary>
        private static string NewFolder(string name)
        {
            string dir = Path.Combine(Path.GetTempPath(), "QUASANIX.Tests." + name);
            if (Directory.Exists(dir))
                Directory.Delete(dir, true);
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact]
        public void LoggingWritesToTheFileOfTheCallersNLogConfig()
        {
            Caller.Ready();
            // Reloading after Ready makes the logger pick up the NLog.config that Caller wrote.
            Logger.ReloadConfiguration();
            // The GUID keeps the search to this run's lines, because the log file persists between
            // runs.
            string message = "caller " + Guid.NewGuid();
            Logger.LogInfo(message);
            // This text also contains message, so the Assert.Single below fails if a Debug line
            // slips past the Info minimum.
            Logger.LogDebug("below the level " + message);
            // A module's plain message with braces is written as it is, with the error's exception.
            string braced = "{pump} " + Guid.NewGuid();
            new ModuleLogger("Pump", LoggerProcessCategeory.DataSystem).LogError(null, new InvalidOperationException("jammed"), braced);
            // Trace is below the minimum too, so the single line found for braced must be the
            // error.
            Microsoft.Extensions.Logging.LoggerExtensions.LogTrace(LoggerFactory.Instance.CreateLogger("Pump"), braced);

            // The share flags allow opening the file while the logger still holds it open for
            // writing.
            using (var reader = new StreamReader(new FileStream(Path.Combine(QUASANIXDirectory.GetLogDirectory(), "QUASANIX.log"),
                FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete)))
            {
                // Splitting on '\n' and trimming '\r' works with either line ending.
                string[] text = reader.ReadToEnd().Split('\n');
                var lines = text.Where(l => l.Contains(message)).ToList();
                Assert.Equal("DataSystem Info " + message, Assert.Single(lines).TrimEnd('\r'));
                // " jammed" is the exception message that the layout's onexception part appends.
                Assert.Equal("DataSystem Error " + braced + " jammed", Assert.Single(text, l => l.Contains(braced)).TrimEnd('\r'));
            }
        }

        [Fact]
        public void InstrumentConfigurationBecomesLuaText()
        {
            Caller.Ready();
            List<string> lua = InstSystem.Instance.ProduceLuaDeviceChunk();

            // The base address 0x1 from INST_CONF is printed as eight hex digits.
            Assert.Contains("Instrument.AddBoard(\"CTR1\",0x00000001,\"Main\");", lua);
            // The readback's address on the board, 0xF7000000 | board << 16 | type << 8 | address << 2.
            Assert.Contains("Spray = READBACK.New(\"V\", \"Spray\", \"T\", " + QUASANIXSystemData.StatusValueEnumToInt32("eTQ_SPRAY_V_R") +
                ", {GAIN=2},{ \"HV_R\", 0xF701100C, 1.5, 0, 0x00000010, 0x00000002});", lua);
            // Soft has no hardware entry yet is still registered in CTR under its Readback name.
            Assert.Contains("rawset(CTR, \"CALC_R\", Soft)", lua);
            // This line is expected even though the caller's files declare no such device.
            Assert.Contains("Turbo1=USB_Device.New(\"TurboPump\")", lua);
            // Only the model and detector lines are picked, and the model line comes first.
            Assert.Equal(new[] { "Instrument.INSTMODEL=\"Exploris_480\";", "Instrument.DETECTOR=\"Orbitrap\";" },
                InstSystem.Instance.GetInstrumentSettings().Where(l => l.Contains("INSTMODEL") || l.Contains("DETECTOR")));
        }

        [Fact]
        public void SystemDataListsTheModelsAndItsComponentsItems()
        {
            Caller.Ready();
            var items = QUASANIXSystemData.LoadStatusList(SysInfo.Instance.InstModel, SysInfo.Instance.ConfiguredComponents);
            // The model's item comes before the configured component's item.
            Assert.Equal(new[] { "eTQ_SPRAY_V_R", "eETD_R" }, items.Select(i => i.IDName));
            // format="E" sets ScientificNotation. No data type is given in the file, yet "float"
            // is expected.
            Assert.True(items[0].ScientificNotation);
            Assert.Equal("float", items[0].DataType);

            // Each Single checks there is exactly one parameter, one Ranges and one Range.
            var range = QUASANIXSystemData.LoadSysParamAttributs(SysInfo.Instance).Single().Ranges.Single().ParamRange.Single();
            Assert.Equal(5000, range.Max);
        }

        [Fact]
        public void DiskCleanerDeletesTheOldestMatchingFilesDownToTheLimit()
        {
            string dir = NewFolder("DiskCleaner");
            foreach (string name in new[] { "a.log", "b.log", "c.log", "keep.txt" })
            {
                File.WriteAllBytes(Path.Combine(dir, name), new byte[600]);
                // The pause gives the files distinct times, oldest first a, then b, then c.
                Thread.Sleep(20);
            }
            var cleaner = new DiskCleaner();
            cleaner.AddFileSearchPattern("*.log", dir);
            cleaner.SetMaxUsageSize(dir, 1000);
            // Only files matching *.log count: 3 × 600 = 1800. keep.txt is ignored.
            Assert.Equal(1800, cleaner.GetDiskUsage());

            // Oldest first: deleting a leaves 1200, which is still over 1000, and deleting b
            // leaves 600, so the cleaner stops there and c stays.
            cleaner.CleanDisk();
            Assert.Equal(new[] { "c.log", "keep.txt" }, Directory.GetFiles(dir).Select(Path.GetFileName).OrderBy(n => n));
            Assert.Equal(600, cleaner.GetDiskUsage(dir));
        }

        /// <summary>
        /// The struct is passed by ref, so what Read stores through Data is visible to the caller
        /// afterwards.
        /// </summary>
        private struct Packet : ITNGDataPacket
        {
            public byte[] Bytes;
            public byte[] Data { set { Bytes = value; } }
            public void Copy(byte[] destination) => Bytes.CopyTo(destination, 0);
        }

        [Fact]
        public void DataPacketFileIOReadsBackTheBlocksItWrote()
        {
            using (var io = new DataPacketFileIO<Packet>(NewFolder("Packets") + Path.DirectorySeparatorChar, 4))
            {
                Assert.True(io.Create("run.bin"));
                var packet = new Packet { Bytes = new byte[] { 1, 2, 3, 4 } };
                // Write returns the count it stored, and the second call stores only the first 3
                // of the 4 bytes.
                Assert.Equal(4, io.Write(ref packet, 4));
                packet.Bytes = new byte[] { 5, 6, 7, 8 };
                Assert.Equal(3, io.Write(ref packet, 3));

                Assert.True(io.Open("run.bin"));
                // 7 = 4 + 3, so only the counted bytes reached the file.
                Assert.Equal(7, io.FileSize);
                Assert.Equal(4, io.Read(ref packet));
                Assert.Equal(new byte[] { 1, 2, 3, 4 }, packet.Bytes);
                Assert.Equal(3, io.Read(ref packet));
                // After a short read only the first three bytes are compared.
                Assert.Equal(new byte[] { 5, 6, 7 }, packet.Bytes.Take(3));
                // End of file gives 0, and a missing file makes Open return false rather than
                // throw.
                Assert.Equal(0, io.Read(ref packet));
                Assert.False(io.Open("missing.bin"));
            }
        }

        [Fact]
        public void AWatchDogKickedWaitsItsStartingTimeout()
        {
            var watchDog = new WatchDog(10000);
            bool expired = false;
            watchDog.Expired += (sender, e) => expired = true;
            watchDog.Kick();
            // The 300 ms sleep is far shorter than the 10000 given to the constructor, so a single
            // Kick should not let the watchdog expire.
            Thread.Sleep(300);
            // Stopping before the check means no late expiry runs into other tests.
            watchDog.Stop();
            Assert.False(expired);
        }

        [Fact]
        public void StringConverterRoundTripsASerializableObject()
        {
            string text = StringConverter.ToBase64String(new Dictionary<string, double> { { "spray", 3.5 } });
            // A null here would mean the dictionary could not be serialised.
            Assert.NotNull(text);
            Assert.Equal(3.5, StringConverter.FromBase64String<Dictionary<string, double>>(text)["spray"]);
        }
    }

    /// <summary>
    /// Tests in this collection share FrameworkServer.Server and do not run in parallel with one
    /// another.
    /// </summary>
    [Collection(FrameworkServerCollection.Name)]
    public class CommonCommandBatchTests
    {
        private sealed class Processor : ICommandProcessor
        {
            public CommandDestination Dest => CommandDestination.MS;
            public event Action<CmdItem, CommandStatus, List<CommandReturnValue>, string> CommandComplete;
            /// <summary>
            /// Completion is raised synchronously with Success, so the batch can move on to its
            /// next command before ProcessCommand returns.
            /// </summary>
            public void ProcessCommand(CmdItem cmdItem, List<CmdItemParam> param, CmdData curData) =>
                CommandComplete(cmdItem, CommandStatus.Success, new List<CommandReturnValue>(), "done");
            public void ProcessCommandWithoutWait(CmdItem cmdItem, List<CmdItemParam> param) { }
            public void Cancel(CmdItem cmdItem, List<CmdItemParam> param) { }
        }

        private sealed class Listener : IEventListener
        {
            public readonly List<EventData> Events = new List<EventData>();
            public void OnEvent(EventData eventData) => Events.Add(eventData);
        }

        [Fact]
        public void ABatchRunsItsCommandsInTurnAndADevOnlyCommandFails()
        {
            Caller.Ready();
            var server = FrameworkServer.Server;
            var processor = new Processor();
            var listener = new Listener();
            // The registration and subscription are undone in finally, so a failed assertion does
            // not leave them on the singletons.
            CommandProcessor.Instance.Register(processor);
            server.EventService.Subscribe(listener, typeof(BatchCommandsEventData));
            try
            {
                var batch = Guid.NewGuid();
                // Both commands go to MS, where this processor answers. Purge requires dev mode,
                // so it is expected to fail.
                CommandProcessor.Instance.ProcessCommand(batch, Guid.Empty, new List<CmdData>
                {
                    new CmdData { CmdDataID = Guid.NewGuid(), ID = "Bake" },
                    new CmdData { CmdDataID = Guid.NewGuid(), ID = "Purge" }
                }, CommandType.General);

                // Reading the last event straight after the call relies on the batch having
                // finished by then, which the synchronous processor allows.
                var last = (BatchCommandsEventData)listener.Events.Last();
                Assert.Equal(batch, last.BatchInstanceID);
                Assert.Equal(CommandStatus.BatchComplete, last.Status);
                // The statuses are compared in the order the commands were given.
                Assert.Equal(new CommandStatus?[] { CommandStatus.Success, CommandStatus.Failed }, last.Commands.Select(c => c.Status));
            }
            finally
            {
                server.EventService.Unsubscribe(listener, typeof(BatchCommandsEventData));
                CommandProcessor.Instance.Unregister(processor);
            }
        }
    }
}
