/*
 * Converts between strings and byte arrays using UTF-8 in both directions, so the two methods
 * round-trip ordinary text.
 */
using System.Text;

namespace JalsaLix.Models.Utilities
{
    public class Unicode
    {
        public static string GetString(byte[] data)
        {
            return Encoding.UTF8.GetString(data);
        }

        public static byte[] GetByteArray(string data)
        {
            return Encoding.UTF8.GetBytes(data);
        }
    }
}
