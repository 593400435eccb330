/*
 * Reads embedded application resources by pack URI, either as text or as a base64 data URI for
 * embedding in HTML.
 */
using System;
using System.Windows;

namespace JalsaLix.Models.Utilities
{
    /// <summary>
    /// Reading all kind of data from Pack URIs (usually pack://application:,,,/Assets/*.* which gives
    /// this here a string path of what needs to be processed.)
    /// </summary>
    public partial class PackUri
    {
        /// <summary>
        /// Read a UTF8/Unicode data payload from an URI
        /// </summary>
        /// <param name="uri"></param>
        /// <returns></returns>
        public static string ReadUnicodeFrom(Uri uri)
        {
            var data = System.Windows.Application.GetResourceStream(uri);
            // StreamReader detects the encoding from a byte order mark and falls back to UTF-8;
            // disposing it also closes the resource stream.
            using var reader = new System.IO.StreamReader(data.Stream);

            return reader.ReadToEnd();
        }

        /// <summary>
        /// Read a file from the URI as a Base64 data URI (e. g. images in the WebView2 instance from Assets/WebViews/*.png for example)
        /// </summary>
        /// <param name="uri"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public static string ReadBase64FileFrom(Uri uri, string type)
        {
            // Example result: "data:image/png;base64," followed by the base64 of the whole file.
            return "data:" + type + ";base64," + Convert.ToBase64String(StreamToByteArray(System.Windows.Application.GetResourceStream(uri).Stream));
        }

        /// <summary>
        /// Get a stream as a byte array
        /// </summary>
        /// <param name="stream"></param>
        /// <returns></returns>
        public static byte[] StreamToByteArray(System.IO.Stream stream)
        {
            // Disposing the BinaryReader also closes the resource stream.
            using (var binaryReader = new System.IO.BinaryReader(stream))
            {
                // Reads as many bytes as the stream reports in Length, so the stream must support
                // Length.
                return binaryReader.ReadBytes((int)stream.Length);
            }
        }
    }
}
