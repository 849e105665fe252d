/*
 * Deep-copies an object by writing it with DataContractSerializer into memory and reading it back;
 * null returns null.
 */
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common
{
    public static class Helper
    {
        internal static T DeepCopy<T>(this T toCopy) where T : class
        {
            if (toCopy == null)
                return null;

            // Built on the runtime type so derived objects copy as themselves;
            // PreserveObjectReferences keeps shared references and cycles intact in the copy.
            var serializer = new DataContractSerializer(toCopy.GetType(), new DataContractSerializerSettings { MaxItemsInObjectGraph = int.MaxValue, PreserveObjectReferences = true });
            using (var stream = new System.IO.MemoryStream())
            {
                serializer.WriteObject(stream, toCopy);
                stream.Flush();
                stream.Position = 0;
                return (T)serializer.ReadObject(stream);
            }
        }
    }
}
