/*
 * Checks that command and event data survive a DataContractSerializer round trip when written and
 * read through their base type. It also checks that the data store built over an event service
 * raises its change event only when a published value differs from the stored one. RoundTrip
 * serializes to memory and reads the result back. FrameworkConfig writes a temporary configuration
 * file that MEFFactory.Initialize takes before the message processor and event service are built.
 */
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Runtime.Serialization;
using Brimerel.QUASANIX.Common.CmdData;
using Brimerel.QUASANIX.Common.Config;
using Brimerel.QUASANIX.Common.EvtData;
using Brimerel.QUASANIX.Common.Gateshead;
using Brimerel.QUASANIX.Common.Ursa;
using Brimerel.QUASANIX.Framework.Common;
using Brimerel.QUASANIX.Framework.DataStore;
using Brimerel.QUASANIX.Framework.MEF;
using Brimerel.QUASANIX.Framework.MessageHandlers;
using Brimerel.QUASANIX.Framework.MessageQueue;
using Xunit;

namespace QUASANIX.Tests.Common
{
    public class CommonTests
    {
        /// <summary>
        /// Uses the serializer for the declared type T, so when T is a base type the runtime type
        /// must be among its known types; otherwise WriteObject throws and the test fails before
        /// any assertion.
        /// </summary>
        private static T RoundTrip<T>(T data)
        {
            var serializer = new DataContractSerializer(typeof(T));
            using (var stream = new MemoryStream())
            {
                serializer.WriteObject(stream, data);
                // Writing leaves the stream at its end; without rewinding, ReadObject would find
                // no data to read.
                stream.Position = 0;
                return (T)serializer.ReadObject(stream);
            }
        }

        private static Configuration FrameworkConfig()
        {
            // The file has a fixed name in the temp folder and is overwritten on every call.
            string file = Path.Combine(Path.GetTempPath(), "QUASANIX.Tests.Common.config");
            File.WriteAllText(file,
                "<configuration><configSections><section name=\"FrameworkSettings\" type=\"Brimerel.QUASANIX.Framework.Configuration.FrameworkConfigurationSection, Brimerel.QUASANIX.Framework\" /></configSections>" +
                "<FrameworkSettings><messageHandlers isEnabled=\"true\"><add assemblyName=\"Brimerel.QUASANIX.Framework.dll\" /></messageHandlers></FrameworkSettings></configuration>");
            // Maps this file as the executable's configuration, so the FrameworkSettings section,
            // with message handlers enabled and the one named assembly, is read from it and not
            // from the test host's own configuration.
            return ConfigurationManager.OpenMappedExeConfiguration(new ExeConfigurationFileMap { ExeConfigFilename = file }, ConfigurationUserLevel.None);
        }

        [Fact]
        public void CommandAndEventSurviveDataContractRoundTripAsTheirBase()
        {
            // DataTypeCmdData is built from its two parts: DataMode (.cs) and SourceType (.SourceType.cs).
            QUASANIXCommandData cmd = new DataTypeCmdData { DataMode = eDataMode.Profile, SourceType = eSourceType.eSourceType_APCI };
            // Assert.IsType demands the exact derived type and hands it back typed, so its own
            // properties can be compared.
            var cmdBack = Assert.IsType<DataTypeCmdData>(RoundTrip(cmd));
            Assert.Equal(cmd.CommandID, cmdBack.CommandID);
            Assert.Equal(eDataMode.Profile, cmdBack.DataMode);
            Assert.Equal(eSourceType.eSourceType_APCI, cmdBack.SourceType);

            QUASANIXEventData evt = new GHCartridgeTempEvtData { Temperature = 42.5, Location = GatesheadCardLocation.Right };
            var evtBack = Assert.IsType<GHCartridgeTempEvtData>(RoundTrip(evt));
            Assert.Equal(42.5, evtBack.Temperature);
            Assert.Equal(GatesheadCardLocation.Right, evtBack.Location);
        }

        [Fact]
        public void ComponentListAndRelaySignalsSurviveDataContractRoundTrip()
        {
            QUASANIXEventData components = new ConfigurableComponentsUpdatedData { Components = new List<ComponentInfo> { new ComponentInfo { ComponentName = "FAIMS" } } };
            Assert.Equal("FAIMS", Assert.Single(((ConfigurableComponentsUpdatedData)RoundTrip(components)).Components).ComponentName);

            QUASANIXEventData relays = new GHLCRelaySignalsEvtData { Signals = new GatesheadLCRelaySignals(true, true, true) };
            Assert.True(((GHLCRelaySignalsEvtData)RoundTrip(relays)).Signals.IsEqual(new GatesheadLCRelaySignals(true, true, true)));
        }

        [Fact]
        public void DataStoreReportsChangeOnlyWhenIsDataEqualSaysSo()
        {
            // Joined as QUASANIXServer.Initialize joins them when no service is handed in; the
            // configuration names the message-handler assembly instead of scanning the folder.
            MEFFactory.Initialize("Test", FrameworkConfig());
            var eventService = new Brimerel.QUASANIX.Framework.EventService.EventService(
                new MessageProcessor<EventData>(new MessageHandlerAccess<EventData>()));
            var dataStore = new DataStore(eventService);
            var changes = new List<EventData>();
            // Only the new value of each change is recorded; the number of recorded entries is
            // what the test checks.
            dataStore.DataStoreChanged += (store, type, oldData, newData) => changes.Add(newData);

            eventService.Publish(new UrsaSystemStateEventData { IsConnected = true });
            // The second publish carries an equal value, so a single entry shows the store
            // compared it with the stored one and raised nothing.
            eventService.Publish(new UrsaSystemStateEventData { IsConnected = true });
            Assert.Single(changes);

            var disconnected = new UrsaSystemStateEventData { IsConnected = false };
            eventService.Publish(disconnected);
            Assert.Equal(2, changes.Count);
            // Assert.Same checks identity: the store hands back the very instance that was
            // published last.
            Assert.Same(disconnected, dataStore.GetData<UrsaSystemStateEventData>());
        }
    }
}
