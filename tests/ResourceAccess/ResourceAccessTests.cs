/*
 * Tests string lookup from the shipped resource files: by id with format parameters, through the
 * common resource and a fallback, and as message data with id, locale and severity. It also covers
 * a cache that renders a recorded string again by id, and the error for a missing resource.
 */
using System;
using System.Globalization;
using System.Resources;
using Brimerel.DDI.Data;
using Brimerel.QUASANIX.Common.ResourceAccess;
using Xunit;
using ResourceReader = Brimerel.QUASANIX.Common.ResourceAccess.ResourceReader;

namespace QUASANIX.Tests.ResourceAccess
{
    public class ResourceAccessTests
    {
        [Fact]
        public void ResourceReader_ReadsShippedStringsAndFallsBackThroughTheCommonResource()
        {
            // The parameter fills the placeholder of the shipped string, putting Left into the
            // text.
            Assert.Equal("For Left Cartridge Removal:\n", ResourceReader.GetString("GHCartridgeRemoval", "fallback", "Left "));
            // A file without the id hands on to the common resource, then to the fallback.
            Assert.Equal("Ejecting Cartridge...\n", ResourceReader.GetString(ResourceFileNames.Gateshead, "GHEjectingCard", "fallback", ""));
            // The id is in neither file, so the fallback format takes the parameter: Pump {0} with
            // 2 gives Pump 2.
            Assert.Equal("Pump 2", ResourceReader.GetStringEn(ResourceFileNames.ConsoleMessages, "unknown.id", "Pump {0}", 2));
        }

        [Fact]
        public void MessageData_IsBuiltFromTheResourceOrTheFallbackWithItsParameters()
        {
            var common = new ResourceManager("Brimerel.QUASANIX.Common.ResourceAccess.CommonResource", typeof(ResourceReader).Assembly);
            var reader = new Brimerel.DDI.Resources.ResourceReader(common, new CultureInfo("en-US"));
            // The @CommonResource suffix is dropped from the MessageId, and the locale comes out
            // in lower case.
            var fromResource = reader.GetMessageDataEx("GHCartridgeSide@CommonResource", "fallback", "Right ");
            Assert.Equal(("GHCartridgeSide", "Right Cartridge:\n", "en-us"),
                (fromResource.MessageId, fromResource.GetMessage(), fromResource.MessageTranslations[0].Locale));

            // With pump.failed not in the file, the fallback is formatted with 2 and the suffix
            // follows after a space: Pump 2 failed (startup).
            var fromFallback = ResourceConverter.GetMessageData(ResourceFileNames.Gateshead, "pump.failed", null, "Pump {0} failed", EventSeverity.Error, true, "(startup)", 2);
            Assert.Equal(("pump.failed", "Pump 2 failed (startup)", EventSeverity.Error), (fromFallback.MessageId, fromFallback.GetMessage(), fromFallback.Severity));
        }

        [Fact]
        public void ResourceReaderCache_RendersARecordedStringAgainByItsId()
        {
            // The out id names this rendering; GetString with it returns the same English text,
            // and an unknown id returns an empty string.
            string english = ResourceReaderCache.GetStringEn(ResourceFileNames.Gateshead, "GHCardCancelEjectionTooltip", "fallback", out string id, "Left ");

            Assert.Equal("Cancel Left card ejection", english);
            Assert.Equal(english, ResourceReaderCache.GetString(null, id));
            Assert.Equal(string.Empty, ResourceReaderCache.GetString(null, Guid.NewGuid().ToString()));
        }

        [Fact]
        public void LoadResource_NamesTheResourcesItHasWhenOneIsMissing()
        {
            // The error lists, in quotes, the names of the resources the assembly does have.
            var error = Assert.Throws<ApplicationException>(() => ResourceLoadingHelper.LoadResource("Missing.resources", typeof(ResourceReader).Assembly));
            Assert.Contains("\"Brimerel.QUASANIX.Common.ResourceAccess.CommonResource.resources\"", error.Message);
        }
    }
}
