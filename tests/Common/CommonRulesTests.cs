/*
 * Checks the rules of Common types one at a time, mostly on objects built in memory. The cases
 * cover older XML migrating to the current form, data-change and equality detection, range
 * parsing, serializer round trips, device linking and parser chains. Tests that touch commands,
 * SysInfo or families call Caller.Ready and depend on the files it wrote. Where no public member
 * shows a result, private fields are read by reflection, so renaming those fields breaks the
 * tests.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using System.Xml.Linq;
using System.Xml.Serialization;
using Brimerel.QUASANIX.Common;
using Brimerel.QUASANIX.Common.Commands;
using Brimerel.QUASANIX.Common.Config;
using Brimerel.QUASANIX.Common.DataStructs;
using Brimerel.QUASANIX.Common.Devices;
using Brimerel.QUASANIX.Common.EvtData;
using Brimerel.QUASANIX.Common.FeatureSupport;
using Brimerel.QUASANIX.Common.InstConfig;
using Brimerel.QUASANIX.Common.SystemData;
using Brimerel.QUASANIX.Common.Utils;
using Xunit;

namespace QUASANIX.Tests.Common
{
    public class CommonRulesTests
    {
        [Fact]
        public void LicenceTextOfAnOlderFileMovesIntoTheListOnLoad()
        {
            var serializer = new XmlSerializer(typeof(QUASANIXLicense));
            // The older form puts the licence as the element's own text, surrounded by spaces, and
            // the trimmed text is expected to be found.
            var old = (QUASANIXLicense)serializer.Deserialize(new StringReader("<QUASANIXLicense> OLD-LICENCE </QUASANIXLicense>"));
            Assert.True(old.HasLicenseFile("OLD-LICENCE"));

            var current = (QUASANIXLicense)serializer.Deserialize(new StringReader("<QUASANIXLicense><License>A</License><License>B</License></QUASANIXLicense>"));
            Assert.Equal(new[] { "A", "B" }, current.License);

            // Written back, the old text stands once, in the list.
            var written = new StringWriter();
            serializer.Serialize(written, old);
            var reread = (QUASANIXLicense)serializer.Deserialize(new StringReader(written.ToString()));
            Assert.Equal(new[] { "OLD-LICENCE" }, reread.License);
        }

        [Fact]
        public void EventChangeDetectionComparesEveryPart()
        {
            // Builds event data that differs only in the two valve positions.
            DivertValveSetValueEventData Valves(int positionA, int positionB) => new DivertValveSetValueEventData
            {
                DivertValveAStatus = new DivertValveStatus { Position = positionA },
                DivertValveBStatus = new DivertValveStatus { Position = positionB }
            };
            Assert.True(Valves(1, 2).IsDataEqual(Valves(1, 2)));
            Assert.False(Valves(1, 2).IsDataEqual(Valves(1, 1)));
            // Changing either valve alone makes the data unequal, so both valves are compared.
            Assert.False(Valves(1, 2).IsDataEqual(Valves(2, 2)));

            var status = new PeripheralDeviceStatus();
            // Two default statuses are unchanged, and each field set on its own counts as a
            // change.
            Assert.False(status.StatusChanged(new PeripheralDeviceStatus()));
            Assert.True(status.StatusChanged(new PeripheralDeviceStatus { SyringePumpStatus = eSyringePumpStatus.SP_RUNNING }));
            Assert.True(status.StatusChanged(new PeripheralDeviceStatus { DivertBStatus = eDivertValveStatus.DV_READY }));
            Assert.True(status.StatusChanged(new PeripheralDeviceStatus { CalibrantPumpStatus = eCalibrantPumpStatus.CP_READY }));

            // A repeated key does not stop the later values.
            var usage = new SystemUsagePropertiesEvtData(new List<LuaValue>
            {
                new LuaValue { Name = "numMethods", Value = 1 },
                new LuaValue { Name = "numMethods", Value = 2 },
                new LuaValue { Name = "timeInOff", Value = 3 }
            });
            // Values come back as doubles, and the later numMethods value, 2, replaces the earlier
            // one.
            Assert.Equal(2.0, usage.SystemUsageProperties["System_Usage_Number_Of_Methods_Executed"]);
            Assert.Equal(3.0, usage.SystemUsageProperties["System_Usage_Time_In_Off"]);
        }

        [Fact]
        public void NearlyEqualScanSettingsAndInstancesWithoutEnergiesCountAsOne()
        {
            MethodParamsForAlignmentParams Scan(float precursorMz) => new MethodParamsForAlignmentParams(2, 1, 1, 1, precursorMz, 30, 1.6f, 100, 1000, 0);
            // The settings differ only by 0.0001 in precursor m/z. A HashSet keeps one only if
            // Equals and GetHashCode both treat them as the same.
            Assert.Single(new HashSet<MethodParamsForAlignmentParams> { Scan(500.0001f), Scan(500.0002f) });

            // Two default instances are likewise expected to collapse into one.
            Assert.Single(new HashSet<GlutamateRTLSInstanceEventData> { new GlutamateRTLSInstanceEventData(), new GlutamateRTLSInstanceEventData() });
        }

        [Fact]
        public void RangesReadBackWhatTheyWriteAndCheckExactBounds()
        {
            // A range with equal ends formats to text that parses back to Low and High of 5.
            var single = HiLowDoubleRange.Parse(new HiLowDoubleRange(5, 5).ToString());
            Assert.Equal(5, single.Low);
            Assert.Equal(5, single.High);
            Assert.Equal(-2.5, HiLowDoubleRange.Parse("-2.5").High);
            // The leading minus belongs to the low bound, so "-5-3" parses to -5 through 3.
            var range = HiLowDoubleRange.Parse("-5-3");
            Assert.Equal(-5, range.Low);
            Assert.Equal(3, range.High);
            Assert.Throws<HiLowDoubleRangeException>(() => HiLowDoubleRange.Parse("abc"));
            // A low bound above the high bound is rejected, just like text that is not a number.
            Assert.Throws<HiLowDoubleRangeException>(() => HiLowDoubleRange.Parse("3-2"));

            var validator = new RangeValidator(1.5, 3.5);
            // With bounds 1.5 and 3.5, only 2 of the three values lies inside.
            Assert.False(validator.IsValid(1));
            Assert.True(validator.IsValid(2));
            Assert.False(validator.IsValid(4));
        }

        [Fact]
        public void EverySessionTypeSurvivesADataContractRoundTrip()
        {
            // The serializer is built for the base type. Reading back a derived type works only if
            // that type is known to the serializer, otherwise WriteObject throws.
            var serializer = new DataContractSerializer(typeof(QUASANIXSessionType));
            foreach (QUASANIXSessionType session in new QUASANIXSessionType[] { new SessionTypeAutomation(), new SessionTypeIonSourceAutoTune(), new SessionTypeAPI() })
            {
                using (var stream = new MemoryStream())
                {
                    serializer.WriteObject(stream, session);
                    stream.Position = 0;
                    Assert.IsType(session.GetType(), serializer.ReadObject(stream));
                }
            }
        }

        [Fact]
        public void VirtualDevicesLinkMembersWhoseIdsHaveGaps()
        {
            // The three readbacks have member IDs 0, 1 and 3, with a gap at 2, and the virtual
            // readback lists them out of order.
            var doc = XDocument.Parse(
                "<INST_CONF><INSTRUMENT Model=\"Test\"><Configuration /><ScriptConfig />" +
                "<SREADBACKS>" +
                "<SREADBACK name=\"R0\" Readback=\"HW0\" Board=\"None\"><CLASS name=\"V\" /><STATUS type=\"T\">eTQ_SPRAY_V_R</STATUS></SREADBACK>" +
                "<SREADBACK name=\"R1\" Readback=\"HW1\" Board=\"None\"><CLASS name=\"V\" /><STATUS type=\"T\" /></SREADBACK>" +
                "<SREADBACK name=\"R3\" Readback=\"HW3\" Board=\"None\"><CLASS name=\"V\" /><STATUS type=\"T\" /></SREADBACK>" +
                "</SREADBACKS>" +
                "<SVIRDEVICES><SVIRREADBACK name=\"VR\"><CLASS name=\"SUM\" /><STATUS type=\"T\" />" +
                "<SREADBACK Id=\"3\">R3</SREADBACK><SREADBACK Id=\"0\">R0</SREADBACK><SREADBACK Id=\"1\">R1</SREADBACK>" +
                "</SVIRREADBACK></SVIRDEVICES>" +
                "</INSTRUMENT></INST_CONF>");
            var instrument = new Instrument { InstModel = "Test" };
            instrument.LoadInstConfig(doc, new List<InstComponent>());
            // The config is loaded before ProcessConfigInfo, here with an empty DeviceRoot so no
            // board types are known.
            instrument.ProcessConfigInfo(new DeviceRoot());

            // Only the readback whose status names a readback parameter is a status device.
            Assert.Equal(new[] { "R0" }, instrument.StatusDeviceList.Select(d => d.Name));
            var virtualReadbacks = (List<SVirReadback>)typeof(Instrument)
                .GetField("_virRdbkDevices", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(instrument);
            // Members come out ordered by Id despite the gap and the listing order.
            Assert.Equal(new[] { "R0", "R1", "R3" }, virtualReadbacks.Single().SDevices.Select(d => d.Name));
        }

        [Fact]
        public void AComponentInUseLoadsItsTrailerHeadersWhenTheInstrumentHasNone()
        {
            // The instrument names the component but defines no trailer headers, and the
            // component's own definition outside the instrument holds one header.
            var doc = XDocument.Parse(
                "<INST_CONF><INSTRUMENT Model=\"Test\"><Configuration /><ScriptConfig />" +
                "<CONFIGURABLE_COMPONENTS><CONFIGURABLE_COMPONENT>ETD</CONFIGURABLE_COMPONENT></CONFIGURABLE_COMPONENTS></INSTRUMENT>" +
                "<CONFIGURABLE_COMPONENTS><CONFIGURABLE_COMPONENT Name=\"ETD\"><TrailerExtraHeaderDef><Header><VarName>etd</VarName>" +
                "<Label>ETD</Label><DataType>MBS_DataTypes_FLOAT</DataType><Precision>2</Precision></Header></TrailerExtraHeaderDef>" +
                "</CONFIGURABLE_COMPONENT></CONFIGURABLE_COMPONENTS></INST_CONF>");
            var instrument = new Instrument { InstModel = "Test" };
            // The component is passed as in use, which is what lets its headers load.
            instrument.LoadInstConfig(doc, new List<InstComponent> { new InstComponent { Name = "ETD", IsInUse = true } });

            var headers = (List<TrailerExtraHeader>)typeof(Instrument)
                .GetField("m_TrailerExtraHeaders", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(instrument);
            Assert.Equal("etd", Assert.Single(headers).VarName);
        }

        [Fact]
        public void ParserChainsRunTheChildOnceAndKeepTheParentsValues()
        {
            // RemoveFoundKeys is set, and the child always returns a fixed pair.
            var parser = new DelimitedKeyValueParser("=", ";") { RemoveFoundKeys = true };
            var child = new CountingParser();
            parser.ChildParser = child;
            var values = parser.Parse("a=1;b=2");
            // The child runs once. The parent's value for "a" wins, while "c" comes only from the
            // child.
            Assert.Equal(1, child.Calls);
            Assert.Equal("1", values["a"]);
            Assert.Equal("child", values["c"]);

            var regexParser = new RegexMatchParser("[0-9]+", "a") { ChildParser = new CountingParser() };
            // The regex match is kept under "a" even though the child also returns "a".
            Assert.Equal("42", regexParser.Parse("x 42")["a"]);

            // An entry that is no key/value pair stays for the child parser.
            var timed = new DelimitedKeyValueParser(@"\s*=\s*", @";\s*") { RemoveFoundKeys = true, ChildParser = new RegexMatchParser(@"\d+:\d+:\d+", "time") };
            // "scan at 12:34:56" has no "=", so it is left for the child. The delimiters are regex
            // patterns that allow spaces around them.
            values = timed.Parse("scan at 12:34:56; mode = FullMS");
            Assert.Equal("FullMS", values["mode"]);
            Assert.Equal("12:34:56", values["time"]);
        }

        private class CountingParser : KeyValueParser
        {
            public int Calls { get; private set; }

            /// <summary>
            /// Ignores the text and counts each call, so the test can see how often the chain ran
            /// it.
            /// </summary>
            public override IDictionary<string, object> Parse(string text)
            {
                Calls++;
                return new Dictionary<string, object> { { "a", "child" }, { "c", "child" } };
            }
        }

        [Fact]
        public void InstrumentCommandReplacesTheCommonOneInEveryListAndTheStoredLicencesFilterThem()
        {
            // CommandsAccessor loads both of the caller's command files from the configuration directory once.
            Caller.Ready();
            // Applies the licences held in the loaded configuration, which include only
            // TuneLicence.
            CommandsAccessor.ApplyLicenses(SysInfo.Instance.Data.Configuration.Licenses.License);

            Assert.Equal("Instrument bake", CommandsAccessor.GetCmdItem("Bake").Name);
            Assert.Null(CommandsAccessor.GetCmdItem("Boost"));
            // The replaced Bake now sits last, Lock stays because its licence is held, and Purge
            // is not a General command.
            Assert.Equal(new[] { "Vent", "Lock", "Bake" }, CommandsAccessor.GetCmdItems(CommandType.General).Select(c => c.ID));
            Assert.Equal(new[] { "Vent", "Lock", "Bake" }, CommandsAccessor.GetCmdItems("Tune").Select(c => c.ID));
            // A command of two types is listed under each of them.
            Assert.Equal(new[] { "Purge" }, CommandsAccessor.GetCmdItems(CommandType.Calibration).Select(c => c.ID));
        }

        [Fact]
        public void SysInfoListsTheAddedFaimsComponentAndSavesWhereItWasLoadedAndReloads()
        {
            // The caller loaded its configuration from a folder of its own.
            Caller.Ready();
            // The configuration file does not mention "FAIMS", yet it is listed after loading.
            Assert.Contains("FAIMS", SysInfo.Instance.ConfiguredComponents);

            SysInfo.Instance.Data.Configuration.InstrumentName = "Saved name";
            Assert.True(SysInfo.Instance.Save());
            SysInfo.Instance.Data.Configuration.InstrumentName = null;
            // The name was cleared before Reload, so the value that comes back must have been read
            // from the saved file.
            SysInfo.Instance.Reload();
            Assert.Equal("Saved name", SysInfo.Instance.Data.Configuration.InstrumentName);
            // Caller deleted this backup, so the save just made must have created it.
            Assert.True(File.Exists(Path.Combine(Path.GetDirectoryName(Caller.ConfigFile), "Prev_QUASANIXConfig.xml")));
            Assert.Contains("FAIMS", File.ReadAllText(Caller.ConfigFile));
            // The save went only to the loaded copy, not to this file.
            Assert.DoesNotContain("Saved name", File.ReadAllText(QUASANIXConfig.GetQUASANIXConfigFileName()));
        }

        [Fact]
        public void AModelNamedByItsProductNameBelongsToTheFamilyThatListsIt()
        {
            Caller.Ready();
            var families = new Dictionary<string, System.Func<string, bool>>
            {
                { "Calcium", SysInfo.IsCalcium }, { "Hyperion", SysInfo.IsHyperion }, { "Merkur", SysInfo.IsMerkur }, { "Thorium", SysInfo.IsThorium }
            };
            foreach (var family in families)
            {
                // Each model listed for a family satisfies that family's check and no other
                // family's check.
                Assert.All(SysInfo.GetAllInstModels(family.Key), model => Assert.Equal(new[] { family.Key },
                    families.Where(f => f.Value(model.ToString())).Select(f => f.Key)));
            }
            Assert.True(SysInfo.IsMerkur("Merkur_A") && SysInfo.IsHyperion("Hyperion_A") && SysInfo.IsCalcium("Calcium_H"));

            // The caller's Exploris 480: its folder, its models and its family's features.
            Assert.Equal("Merkur", SysInfo.Instance.InstrumentFamilyName);
            // The instrument subdirectory is the family's folder in Msi, ending with a separator.
            Assert.Equal(Path.Combine(Caller.Msi, "Merkur") + Path.DirectorySeparatorChar, QUASANIXDirectory.GetMsiInstSubDirectory());
            Assert.Contains(eInstModel.Astral, SysInfo.Instance.GetAllInstModels());
            // One feature is off through the family's list and the other through the model's list.
            Assert.False(QUASANIXFeatureSupport.IsFeatureSupported(QUASANIXFeature.PaperSpray));
            Assert.False(QUASANIXFeatureSupport.IsFeatureSupported(QUASANIXFeature.UVPD));
        }

        [Fact]
        public void Adler32StartsFromOne()
        {
            // The checksum is taken over the ASCII bytes. Empty input gives 1 because the sum
            // starts from one, and null gives the same result as empty.
            Assert.Equal(0x11E60398L, Adler32.Calculate(Encoding.ASCII.GetBytes("Wikipedia")));
            Assert.Equal(1L, Adler32.Calculate(new byte[0]));
            Assert.Equal(Adler32.Calculate(null), Adler32.Calculate(new byte[0]));
        }

        [Fact]
        public void HelpersFillAListToItsSizeAndRefuseAStructTheyCannotMarshal()
        {
            // EnsureRange pads the list up to the given size: an empty list grows to 3 and a
            // one-item list grows to 4.
            Assert.Equal(3, new List<LuaValue>().EnsureRange(3).Count);
            Assert.Equal(4, new List<LuaValue> { new LuaValue() }.EnsureRange(4).Count);

            var entry = new CalIndexLuaKeyMapEntry { cLuaKeyString = new byte[3], cLuaDeviceName = new byte[64] };
            // ThrowsAny accepts ArgumentException or any exception derived from it.
            Assert.ThrowsAny<System.ArgumentException>(() => QUASANIXMarshal.CreateByteStream(entry));
            // The output begins with an XML declaration, compared ordinally.
            Assert.StartsWith("<?xml", XmlConverter.SerializeToXml(new LuaValue { Name = "spray" }), System.StringComparison.Ordinal);
        }

        [Fact]
        public void CsvReaderSkipsBlankAndCommentLinesAndSplitsOnTheWholeDelimiter()
        {
            // Holds a header, a blank line, a comment, a record with a single ";" inside a field,
            // another blank line and a last record.
            var text = "h1;;h2\n\n# comment\na;;b;c\n\nd;;e\n";
            using (var reader = new CSVReader(new StreamReader(new MemoryStream(Encoding.UTF8.GetBytes(text))), true, ";;"))
            {
                Assert.Equal(new[] { "h1", "h2" }, reader.Headers);
                // Splitting only on the whole ";;" leaves "b;c" as one field.
                Assert.Equal("b;c", reader.ReadRecordUsingHeaders()["h2"]);
                Assert.Equal(new[] { "d", "e" }, reader.ReadRecord());
                // Once the records are used up, ReadRecord returns null.
                Assert.Null(reader.ReadRecord());
            }
        }
    }
}
