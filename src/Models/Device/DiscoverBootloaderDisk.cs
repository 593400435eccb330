/*
 * Returns the root path, such as "E:\", of the first ready drive labelled ESIGNBOOT, or null;
 * IsReady is checked first because VolumeLabel throws on drives that are not ready.
 */
using System.IO;

namespace JalsaLix.Models.Device
{
    public class DiscoverBootloaderDisk
    {
        public static string Get()
        {
            var drives = DriveInfo.GetDrives();
            foreach (var drive in drives)
            {
                if (drive.IsReady && drive.VolumeLabel == "ESIGNBOOT")
                {
                    return drive.Name;
                }
            }

            return null;
        }
    }
}
