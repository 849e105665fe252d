/*
 * Builds localized exception messages and message data through DDI resource readers, one reader
 * per ResourceFileNames value. Readers are created on first use and cached in a concurrent map
 * shared by all callers. Each public method resolves the reader for the requested file and lets it
 * produce the message. It then adjusts the result, either setting severity and recovery state or
 * appending a context string to every translation. GetMessageParams separately wraps plain strings
 * as typed message parameters.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using System.Resources;
using Brimerel.DDI.Data;
using Brimerel.DDI.Exceptions;
using Brimerel.DDI.Resources;

namespace Brimerel.QUASANIX.Common.ResourceAccess
{
    public static class ResourceConverter
    {   
        public  const string Culture_enUS = "en-US";

        /// <summary>
        /// Keyed by the enum member's name. Entries are never removed, so a reader lives for the
        /// rest of the process.
        /// </summary>
        static readonly ConcurrentDictionary<string, Brimerel.DDI.Resources.ResourceReader> ResourceReaderMap = new ConcurrentDictionary<string, Brimerel.DDI.Resources.ResourceReader>();
        private static Brimerel.DDI.Resources.ResourceReader GetResourceReader(ResourceFileNames resourceFileName)
        {
            string resourceFilename = resourceFileName.ToString();
            
            Brimerel.DDI.Resources.ResourceReader resourceReader;
            if (!ResourceReaderMap.TryGetValue(resourceFilename,out resourceReader))
            {
                // The base name is the ResourceReader type's namespace plus the member name, in
                // that type's assembly; for example, Diagnostics gives
                // Brimerel.QUASANIX.Common.ResourceAccess.Diagnostics. If another thread adds
                // first, TryAdd fails and the indexer below returns that thread's reader, so
                // callers share one instance.
                ResourceReaderMap.TryAdd(resourceFilename, new Brimerel.DDI.Resources.ResourceReader(new ResourceManager(typeof(ResourceReader).Namespace + "." + resourceFilename, typeof(ResourceReader).Assembly), new System.Globalization.CultureInfo(Culture_enUS)));
                return ResourceReaderMap[resourceFilename];
            }

            return resourceReader;
        }

        public static ExceptionMessage GetExceptionMessage(ResourceFileNames resourceFileName, string messageID, string resourceID, string fallback, params object[] args)
        {
            var resourceReader = GetResourceReader(resourceFileName);

            var ex = resourceReader.GetExceptionMessage(messageID, resourceID, fallback, args);

            return ex;
        }

        public static MessageData GetMessageData(ResourceFileNames resourceFileName, string messageID, string resourceID, string fallback, EventSeverity severity,bool isRecovered, params object[] args)
        {
            var resourceReader = GetResourceReader(resourceFileName);

            var messageData = resourceReader.GetMessageData(messageID, resourceID, fallback, args);

            // These are set after the lookup, so the caller's values replace whatever the reader
            // put in the result.
            messageData.Severity = severity;
            messageData.IsRecovered = isRecovered;

            return messageData;
        }

        /// <summary>
        /// A lone string argument after isRecovered binds to this overload as the context rather
        /// than as a format argument. A null context still appends one trailing space.
        /// </summary>
        public static MessageData GetMessageData(ResourceFileNames resourceFileName, string messageID, string resourceID, string fallback, EventSeverity severity,bool isRecovered, string context, params object[] args1)
        {
            var messageData = GetMessageData(resourceFileName, messageID, resourceID, fallback, severity, isRecovered, args1);

            // append the context to all the message translations.
            if (messageData.MessageTranslations != null)
            {
                foreach(var messageTranslation in messageData.MessageTranslations)
                {
                    messageTranslation.Message += " " + context;
                }
            }

            return messageData;
        }

        public static List<MessageParam> GetMessageParams(List<string> parameters)
        {
            // A null or empty input returns null, not an empty list.
            List<MessageParam> messageParams = null;
            if (parameters != null && parameters.Count > 0)
            {
                messageParams = new List<MessageParam>();
                foreach (var parameter in parameters)
                {
                    messageParams.Add(new MessageParam<string> { Type = MessageParamDataType.String, Value = parameter });
                }
            }

            return messageParams;
        }
    }
}
