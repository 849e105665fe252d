using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;

namespace Brimerel.QUASANIX.Common.Utils
{
    /// <summary>
    /// Extension Methods to allow for base64 encoding of serializable objects
    /// </summary>
    public static class StringConverter
    {
        /// <summary>
        /// serialize a T type object to a base64 string
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="t"></param>
        /// <returns></returns>
        public static string ToBase64String<T>(T t) where T : class, ISerializable
        {
            // Any serialization failure is swallowed, so null is the only sign of an error.
            try
            {
                using (var stream = new MemoryStream())
                {
                    BinaryFormatter b = new BinaryFormatter();
                    b.Serialize(stream, t);

                    return Convert.ToBase64String(stream.ToArray());
                }
            }
            catch { }

            return null;
        }

        /// <summary>
        /// deserialize base64 string to a T type object
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="s"></param>
        /// <returns></returns>
        public static T FromBase64String<T>(string s) where T : class, ISerializable
        {
            try
            {
                // Invalid base64, a deserialization failure or a type mismatch all give null.
                using (var stream = new MemoryStream(Convert.FromBase64String(s)))
                {
                    BinaryFormatter b = new BinaryFormatter();
                    return (T)b.Deserialize(stream);
                }
            }
            catch { }

            return null;
        }

        #region Converter for string and byte array

        /// <summary>
        /// Converts an UTF8-encoded character byte array to a .NET string.
        /// </summary>
        /// <param name="characters">The byte array of UTF8-encoded characters. The caller should not include any terminator characters such as NULL within the byte array.</param>
        /// <returns>The .NET string representing the UTF8-encoded byte array.</returns>
        public static string UTF8ByteArrayToString(byte[] characters)
        {
            // A default UTF8Encoding replaces invalid bytes with U+FFFD rather than throwing.
            UTF8Encoding encoding = new UTF8Encoding();
            string constructedString = encoding.GetString(characters);

            return constructedString;
        }

        /// <summary>
        /// Converts a .NET string to an UTF8-encoded character byte array.
        /// </summary>
        /// <param name="pXmlString">The .NET string to be converted.</param>
        /// <returns>The UTF8-encoded character byte array. NOTE: This string does not contain a trailing NULL character. The interpretation of trailing NULLs is application-dependent.</returns>
        public static byte[] StringToUTF8ByteArray(string pXmlString)
        {
            UTF8Encoding encoding = new UTF8Encoding();
            // No byte order mark is included; GetBytes never emits one.
            byte[] byteArray = encoding.GetBytes(pXmlString);

            return byteArray;
        }
        #endregion
    }
}
