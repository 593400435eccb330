/*
 * Loads an application resource addressed by a pack URI into a byte array and returns it either as
 * UTF-8 text or as a base64 data URI. Both public methods go through ReadFrom, which copies the
 * resource stream into memory in 4 MiB chunks until Read returns zero.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Resources;

namespace JalsaLix.Models.Utilities
{
    public class PackUri
    {
        public static string ReadUnicodeFrom(Uri uri)
        {
            return Unicode.GetString(ReadFrom(uri));
        }

        public static string ReadBase64FileFrom(Uri uri, string type)
        {
            // For example, type "image/png" yields "data:image/png;base64," followed by the
            // encoded bytes of the resource.
            return "data:" + type + ";base64," + System.Convert.ToBase64String(ReadFrom(uri));
        }

        private static byte[] ReadFrom(Uri uri)
        {
            StreamResourceInfo stream = Application.GetResourceStream(uri);

            byte[] readBuffer = new byte[4194304];
            using (MemoryStream writeStream = new MemoryStream())
            {
                int bytesReadCount;
                while ((bytesReadCount = stream.Stream.Read(readBuffer, 0, readBuffer.Length)) > 0)
                {
                    writeStream.Write(readBuffer, 0, bytesReadCount);
                }
                return writeStream.ToArray();
            }
        }
    }
}
