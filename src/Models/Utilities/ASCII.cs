/*
 * Thin wrappers over Encoding.ASCII in both directions; characters or bytes outside seven-bit
 * ASCII become question marks.
 */
using System.Text;

namespace JalsaLix.Models.Utilities
{
    public class ASCII
    {
        public static string GetString(byte[] data)
        {
            return Encoding.ASCII.GetString(data);
        }

        public static byte[] GetByteArray(string data)
        {
            return Encoding.ASCII.GetBytes(data);
        }
    }

}
