/*
 * Reads and writes JSON files through Newtonsoft.Json, appending Extension to any path that does
 * not already end with it.
 */
using Newtonsoft.Json;
using System;
using System.IO;

namespace Brimerel.QUASANIX.Common.SignalProcessing
{
    public class JsonFileLoader
    {
        public virtual string Extension { get; set; }

        /// <summary>
        /// A call with no arguments binds to this constructor rather than the optional-parameter
        /// one, and both leave Extension as json.
        /// </summary>
        public JsonFileLoader() : this("json")
        {
        }

        public JsonFileLoader(string extension = "json")
        {
            Extension = extension;
        }

        protected virtual string GetFullName(string path)
        {
            // Uses a plain suffix test, so data.json stays as it is while data becomes data.json.
            return (path.EndsWith(Extension)) ? path : path + "." + Extension;
        }

        public virtual void CheckFileExits(string path)
        {
            string full_name = GetFullName(path);

            // A missing file is created empty and its handle is released at once; an existing file
            // is left untouched.
            if (!File.Exists(full_name))
            {
                File.Create(full_name).Dispose();
            }
        }

        public virtual T LoadFromPath<T>(string path)
        {
            using (StreamReader file = new StreamReader(GetFullName(path)))
            {
                return JsonConvert.DeserializeObject<T>(file.ReadToEnd());
            }
        }
       
        public virtual T LoadFromStream<T>(MemoryStream mStream)
        {
            // Disposing the reader also disposes the MemoryStream passed in.
            using (StreamReader file = new StreamReader(mStream))
            {
                return JsonConvert.DeserializeObject<T>(file.ReadToEnd());
            }
        }

        public virtual void SaveToPath<T>(T json, string path)
        {
            string full_name = GetFullName(path);

            string json_text = JsonConvert.SerializeObject(json, Newtonsoft.Json.Formatting.Indented);
            using (StreamWriter sr = new StreamWriter(full_name))
            {
                sr.Write(json_text);
            }
        }

    }
}
