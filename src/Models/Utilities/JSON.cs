/*
 * Converts between JSON text and objects with a caller-supplied DataContractJsonSerializer,
 * passing UTF-8 bytes through a memory stream in both directions.
 */
using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;

namespace JalsaLix.Models.Utilities
{
    /// <summary>
    /// In-App JSON library/helper (parse/stringify)
    /// </summary>
    public class JSON
    {

        /// <summary>
        /// Parse a JSON string (is returned as an object property which has to be casted/typecasted after that!)
        /// </summary>
        /// <param name="serializer"></param>
        /// <param name="json"></param>
        /// <returns></returns>
        public static object Parse(DataContractJsonSerializer serializer, string json)
        {
            MemoryStream memoryStream = new MemoryStream(Encoding.UTF8.GetBytes(json));
            // The returned object's type follows the serializer's configured type, so callers cast
            // it; malformed JSON throws from ReadObject.
            object instance = serializer.ReadObject(memoryStream);
            memoryStream.Close();

            return instance;
        }

        /// <summary>
        /// Get a serializer (byte stream (stream outwards UTF8-dependent stream buffers to the serializer itself)) and an object property as input
        /// and the JSON-serialized object is being returned then
        /// </summary>
        /// <param name="serializer"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public static string Stringify(DataContractJsonSerializer serializer, object data)
        {
            MemoryStream memoryStream = new MemoryStream();
            serializer.WriteObject(memoryStream, data);
            // ToArray copies the whole written buffer regardless of the stream position, so no
            // rewind is needed before reading it.
            byte[] jsonBytes = memoryStream.ToArray();
            memoryStream.Close();

            return Encoding.UTF8.GetString(jsonBytes, 0, jsonBytes.Length);
        }
    }
}
