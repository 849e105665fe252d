/*
 * Remembers the request behind each English lookup under a fresh GUID, so the caller can later
 * re-resolve the same text in another culture by that id. Entries live in a concurrent map. A
 * timer started in the static constructor fires every 300000 ms and drops entries older than that,
 * so an entry survives roughly five to ten minutes.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Timers;

namespace Brimerel.QUASANIX.Common.ResourceAccess
{

    public static class ResourceReaderCache
    {
        private static int cleanTime = 300000;  //millisecond
        private static Timer timer = new Timer(cleanTime);
        private static ConcurrentDictionary<string, ResourceInfo> resourceStrings = new ConcurrentDictionary<string, ResourceInfo>();
        static ResourceReaderCache()
        {
            timer.Elapsed += HandleTimer;
            timer.Start();
        }
 

        /// <summary>
        /// Runs on the timer's thread. Enumerating the ConcurrentDictionary while lookups add
        /// entries does not throw, and keys to remove are collected first and then removed in a
        /// second pass.
        /// </summary>
        private static void HandleTimer(object sender, ElapsedEventArgs e)
        {
            List<string> removeItems = new List<string>();
            foreach (KeyValuePair<string, ResourceInfo> item in resourceStrings)
            {
                DateTime timeStamp = DateTime.Now - TimeSpan.FromMilliseconds(cleanTime);
                var item_value = item.Value;
                if (item_value.Time < timeStamp)
                {
                    removeItems.Add(item.Key);
                }
            }
            foreach (var removeitem in removeItems)
            {
                ResourceInfo resourceInfo; 
                resourceStrings.TryRemove(removeitem, out resourceInfo);
            }
        }

        public static string GetStringEn(ResourceFileNames resourceFileName, string resourceID, string fallback, out string localizationID, params object[] args)
        {
            // A new id is made on each call, so identical requests still get separate entries.
            localizationID = Guid.NewGuid().ToString();
            string result = ResourceReader.GetStringEn(resourceFileName, resourceID, fallback, args);
            resourceStrings.TryAdd(localizationID, new ResourceInfo()
            {
                ResourceID = resourceID,
                Fallback = fallback,
                ResourceFileName = resourceFileName,
                Args = args,
                Time = DateTime.Now
            });
            return result;
        }

        private class ResourceInfo
        {
            public ResourceFileNames ResourceFileName { get; set; }
            public string ResourceID { get; set; }
            public string Fallback { get; set; }
            public object[] Args { get; set; }
            public DateTime Time { get; set; }
        }
        
        /// <summary>
        /// An unknown or expired id yields string.Empty, not the fallback, and a null culture means
        /// the current ResourceReader.UICulture. The stored arguments are formatted into the chosen
        /// culture's text.
        /// </summary>
        public static string GetString(System.Globalization.CultureInfo uiCulture, string id)
        {
            ResourceInfo info;
            if (resourceStrings.TryGetValue(id, out info))
                return ResourceReader.GetString(uiCulture ?? ResourceReader.UICulture, info.ResourceFileName, info.ResourceID, info.Fallback, info.Args);
            else return string.Empty;
        }
    }
}
