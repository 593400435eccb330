/*
 * Converts between a JSON string literal and plain text by giving JSON.Parse and JSON.Stringify a
 * DataContractJsonSerializer bound to string.
 */
using System.Runtime.Serialization.Json;

namespace JalsaLix.Models.Utilities
{
    public class StringJSON
    {
        public static object Parse(string json)
        {
            return JSON.Parse(new DataContractJsonSerializer(typeof(string)), json);
        }

        public static string Stringify(string data)
        {
            return JSON.Stringify(new DataContractJsonSerializer(typeof(string)), data);
        }
    }
}
