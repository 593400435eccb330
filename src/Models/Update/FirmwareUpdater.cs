/*
 * Reads the firmware update description from a fixed address and downloads a firmware image as raw
 * bytes. Fetch writes any download exception to the console and returns null instead of throwing.
 */
using System;
using System.Net;

namespace JalsaLix.Models.Update
{
    public class FirmwareUpdater : AbstractUpdater
    {
        public Response GetResponse()
        {
            return GetResponse("https://updates.example/gfx/file/eSIGN/firmware/updateinfo.json");
        }

        public Byte[] Fetch(string url)
        {
            using (var client = new WebClient())
            {
                Byte[] response;
                try
                {
                    response = client.DownloadData(url);
                }
                catch (Exception e)
                {
                    Console.WriteLine(e);
                    return null;
                }

                return response;
            }
        }
    }
}
