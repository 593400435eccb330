/*
 * Downloads an update description as JSON from a URL and decides whether its latest version is
 * newer than an installed one. GetResponse returns null when either the download or the parsing
 * fails, so callers must check for null before calling IsNewVersionAvailable.
 */
using System;
using System.Net;
using System.Runtime.Serialization.Json;
using JalsaLix.Models.Utilities;

namespace JalsaLix.Models.Update
{
    public class AbstractUpdater
    {
        protected Response GetResponse(string url)
        {
            using (var client = new WebClient())
            {
                string responseString;
                try
                {
                    responseString = client.DownloadString(url);
                }
                catch (Exception e)
                {
                    Console.WriteLine(e);
                    return null;
                }

                Response response;
                try
                {
                    response = (Response)JSON.Parse(new DataContractJsonSerializer(typeof(Response)), responseString);
                }
                catch (Exception)
                {
                    return null;
                }

                return response;
            }
        }

        public bool IsNewVersionAvailable(Response response, string existingVersion)
        {
            return CompareVersionString(response.latestVersion, existingVersion);
        }

        /// <summary>
        /// Returns true only when versionString1 is strictly newer, comparing the first three
        /// numbers in order; e.g. "v1.4.0" against "v1.3.9" passes every early-out and returns
        /// true, while equal versions return false.
        /// </summary>
        private static bool CompareVersionString(string versionString1, string versionString2)
        {
            string[] v1 = GetNumbersFromVersionString(versionString1);
            string[] v2 = GetNumbersFromVersionString(versionString2);

            if (Int32.Parse(v1[0]) < Int32.Parse(v2[0]))
            {
                return false;
            }

            if (Int32.Parse(v1[0]) == Int32.Parse(v2[0]) && Int32.Parse(v1[1]) < Int32.Parse(v2[1]))
            {
                return false;
            }

            if (Int32.Parse(v1[0]) == Int32.Parse(v2[0]) && Int32.Parse(v1[1]) == Int32.Parse(v2[1]) && Int32.Parse(v1[2]) <= Int32.Parse(v2[2]))
            {
                return false;
            }

            return true;
        }

        private static string[] GetNumbersFromVersionString(string versionString)
        {
            // Drops the first character, such as a leading "v", then splits on dots; fewer than
            // three parts or a non-numeric part make the comparison throw.
            versionString = versionString.Substring(1);
            return versionString.Split(".");
        }
    }
}
