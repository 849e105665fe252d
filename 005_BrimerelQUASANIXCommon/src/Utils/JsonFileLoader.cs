using Newtonsoft.Json;
using System.IO;

namespace Brimerel.QUASANIX.Common.Utils
{
    /// <summary>
    /// Json File Loader Object
    /// </summary>
    public class JsonFileLoader
    {
        /// <summary>
        /// Extension
        /// </summary>
        public virtual string Extension { get; set; }

        /// <summary>
        /// JsonFileLoader Constructor
        /// </summary>
        public JsonFileLoader() : this("json") { }

        /// <summary>
        /// JsonFileLoader Constructor Overload
        /// </summary>
        /// <param name="extension">Extension</param>
        public JsonFileLoader(string extension = "json")
        {
            // Extension has no leading dot; GetFullName adds it.
            Extension = extension;
        }

        /// <summary>
        /// GetFullName
        /// </summary>
        /// <param name="path">Path</param>
        /// <returns>File Name</returns>
        protected virtual string GetFullName(string path)
        {
            // EndsWith checks only the suffix text, so "myjson" with extension "json" is kept as
            // it is and gets no ".json".
            return path.EndsWith(Extension) ? path : path + "." + Extension;
        }

        /// <summary>
        /// CheckFileExits
        /// </summary>
        /// <param name="path">Path</param>
        public virtual void CheckFileExits(string path)
        {
            string fileName = GetFullName(path);
            if (!File.Exists(fileName))
            {
                // This creates an empty file; loading that file as JSON yields the default of T
                // rather than an object.
                File.Create(fileName).Dispose();
            }
        }

        /// <summary>
        /// LoadFromPath
        /// </summary>
        /// <typeparam name="T">T</typeparam>
        /// <param name="path">Path</param>
        /// <returns>Object</returns>
        public virtual T LoadFromPath<T>(string path)
        {
            string fileName = GetFullName(path);
            using (StreamReader reader = new StreamReader(fileName))
            {
                string objString = reader.ReadToEnd();
                return JsonConvert.DeserializeObject<T>(objString);
            }
        }

        /// <summary>
        /// LoadFromStream
        /// </summary>
        /// <typeparam name="T">T</typeparam>
        /// <param name="mStream">MemoryStream</param>
        /// <returns>Object</returns>
        public virtual T LoadFromStream<T>(MemoryStream mStream)

        {
            // Disposing the reader also disposes the caller's MemoryStream; reading starts at the
            // stream's current position.
            using (var reader = new StreamReader(mStream))
            {
                var objString = reader.ReadToEnd();
                return JsonConvert.DeserializeObject<T>(objString);
            }
        }
        /// <summary>
        /// SaveToPath
        /// </summary>
        /// <typeparam name="T">T</typeparam>
        /// <param name="json">Object</param>
        /// <param name="path">Path</param>
        public virtual void SaveToPath<T>(T json, string path)
        {
            string fileName = GetFullName(path);
            // Indented output; the file is overwritten rather than appended.
            string objString = JsonConvert.SerializeObject(json, Formatting.Indented);

            using (StreamWriter writer = new StreamWriter(fileName))
            {
                writer.Write(objString);
            }
        }
    }
}
