#region Using Directives

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Xml.Serialization;
using Brimerel.QUASANIX.Common.Encryption;
using Brimerel.QUASANIX.Common.Log;

#endregion Using Directives

namespace Brimerel.QUASANIX.Common.Config
{
    /// <summary>
    /// Base configuration class.
    /// </summary>
    public abstract class QUASANIXConfigBase<T> : ITNGSerialization where T : ITNGSerialization, new()
    {
        #region Methods

        /// <summary>
        /// Loads the configuration.
        /// </summary>
        /// <param name="file">The file path.</param>
        /// <param name="supressError">Ignore/Raise exception.</param>
        /// <returns>The configuration.</returns>
        public static T LoadConfig(string file, bool supressError)
        {
            try
            {
                // The file is decrypted into memory before it is parsed, so a failure to read or
                // decrypt the file is caught here as well.
                using (MemoryStream memStream = QUASANIXEncryption.ReadFileToStream(file))
                    return LoadConfigFromStream(memStream, supressError);
            }
            catch (Exception ex)
            {
                Logger.LogError(ex);
                // With supressError set, any failure returns a fresh default T, so callers cannot
                // tell a failed load from a real empty configuration except through the log.
                if (!supressError)
                {
                    throw;
                }
            }

            // The fallback is new T(), so only the defaults set in constructors and initializers
            // apply; any values in the file are lost.
            return new T();
        }

        /// <summary>
        /// Loads the configuration from e stream.
        /// </summary>
        /// <param name="memStream">The mem stream.</param>
        /// <param name="supressError">if set to <c>true</c> [supress error].</param>
        /// <returns>The configuration.</returns>
        public static T LoadConfigFromStream(Stream memStream, bool supressError)
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(T));
                Dictionary<XmlElementEventArgs, object> eventList = new Dictionary<XmlElementEventArgs, object>();
                // Unknown elements are collected while parsing and only passed to the hook after
                // Deserialize returns, once there is a config instance to call it on.
                serializer.UnknownElement += (sender, e) => eventList.Add(e, sender);
                var configS = (T)serializer.Deserialize(memStream);
                foreach (var e in eventList)
                    configS.OnUnknownXmlElement(e.Value, e.Key);
                // This runs after the unknown-element callbacks, so an override can rely on them
                // having run first.
                configS.OnPostDeserialization();
                return configS;
            }
            catch (Exception ex)
            {
                Logger.LogError(ex);
                // The stream passed in is not disposed here; the caller owns it.
                if (!supressError) throw;
            }
            return new T();
        }

        /// <summary>
        /// Loads the configuration from xml string.
        /// </summary>
        /// <param name="xmlString">The string representation of XML.</param>
        /// <param name="supressError">if set to <c>true</c> [supress error].</param>
        /// <returns>The configuration.</returns>
        public static T LoadConfigFromXMLString(string xmlString, bool supressError)
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(T));
                Dictionary<XmlElementEventArgs, object> eventList = new Dictionary<XmlElementEventArgs, object>();
                serializer.UnknownElement += (sender, e) => eventList.Add(e, sender);
                // This path matches LoadConfigFromStream, except that it reads from a string and
                // so needs no decryption.
                StringReader xmlReader = new StringReader(xmlString);
                T configS = (T)serializer.Deserialize(xmlReader);
                foreach (var e in eventList)
                    configS.OnUnknownXmlElement(e.Value, e.Key);
                configS.OnPostDeserialization();
                return configS;

            }
            catch (Exception ex)
            {
                Logger.LogError(ex);
                if (!supressError) throw;
            }
            return new T();
        }

        /// <summary>
        /// Saves the configuration.
        /// </summary>
        /// <param name="config">The configuration to be saved.</param>
        /// <param name="file">The path to save the file.</param>
        /// <returns>Flag</returns>
        public static bool SaveConfig(T config, string file)
        {
            bool saveOk = true;
            try
            {
                using (MemoryStream memStream = new MemoryStream())
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(T));
                    // The XML is serialized completely in memory before encryption, so a
                    // serialization error never leaves a partly written file on disk.
                    serializer.Serialize(memStream, config);

                    // The result from WriteFile decides success here; every exception is logged
                    // and turned into false instead of being thrown.
                    saveOk = QUASANIXEncryption.WriteFile(memStream, file);
                }
            }
            catch (Exception ex)
            {
                saveOk = false;
                Logger.LogError(ex);
            }

            return saveOk;
        }

        /// <summary>
        /// Saves the configuration.
        /// </summary>
        /// <param name="config">The configuration.</param>
        /// <param name="stream">The stream where the config will be saved to.</param>
        /// <returns>The flag value.</returns>
        internal static bool SaveConfig(T config, Stream stream)
        {
            bool saveOk = true;
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(T));
                // The stream is neither rewound nor closed here; the caller owns it and its
                // position.
                serializer.Serialize(stream, config);
            }
            catch (Exception ex)
            {
                saveOk = false;
                Logger.LogError(ex);
            }

            return saveOk;
        }

        /// <summary>
        /// Handler method that's called after deserialization is performed.  Called from
        /// LoadConfigFromStream method.
        /// </summary>
        public virtual void OnPostDeserialization()
        {
        }

        /// <summary>
        /// Handler method that's called when unknown XML element is found while deserialization. Called from
        /// LoadConfigFromStream method.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">XmlElementEventArgs.</param>
        public virtual void OnUnknownXmlElement(object sender, XmlElementEventArgs e)
        {
            Debug.Print("Unknown element: {0}", e.Element.Name);
        }

        /// <summary>
        /// Get byte array of Configuration Object
        /// </summary>
        /// <param name="config">Instance of configuration to be serialized</param>
        /// <returns>configuration Object serialized as a byte array.</returns>
        public static byte[] GetByteArray(T config)
        {
            try
            {
                // create memory stream and serialize config object to it.
                using (MemoryStream memStream = new MemoryStream())
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(T));
                    serializer.Serialize(memStream, config);

                    // Unlike SaveConfig, this method throws again after logging, so callers see
                    // any serialization failure.
                    return memStream.ToArray();
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(ex);
                throw;
            }
        }

        #endregion Methods
    }
}
