/*
 * Loads an application resource addressed by a pack URI into a byte array, copying the resource
 * stream into memory in 4 MiB chunks until Read returns zero. The public readers are in PackUri.cs.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Resources;

namespace JalsaLix.Models.Utilities
{
    public partial class PackUri
    {
        private static byte[] ReadFrom(Uri uri)
        {
            StreamResourceInfo stream = Application.GetResourceStream(uri);

            byte[] readBuffer = new byte[4194304];
            using (stream.Stream)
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
