/*
 * Lists the COM port names of attached devices that have a given USB vendor ID and product ID. It
 * walks all Plug and Play entities through WMI, keeps those that have a fixed ClassGuid and whose
 * device ID carries both IDs, and reads each port name from that device's registry key.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Management;
using System.Text.RegularExpressions;

namespace JalsaLix.Models.Device
{
    public class DiscoverPortname
    {
        public const string MANUFACTURER_ID = "303A";
        public const string DEFAULT_PRODUCT_ID = "80F3";
        public const string BOOTLOADER_PRODUCT_ID = "80F4";

        public static List<string> GetAll(string vendorId, string productId)
        {
            List<string> result = new List<string>();

            using (var searcher = new ManagementClass("Win32_PnPEntity"))
            {
                foreach (var device in searcher.GetInstances())
                {
                    object classGuid = device.GetPropertyValue("ClassGuid");
                    string pnpDeviceId = device.GetPropertyValue("PnpDeviceID").ToString();
                    if (
                        classGuid != null &&
                        classGuid.ToString().ToUpper() == "{4D36E978-E325-11CE-BFC1-08002BE10318}" &&
                        Regex.Matches(pnpDeviceId, "VID_" + vendorId + "&PID_" + productId + "($|[^A-Z0-9])").Count > 0
                    )
                    {
                        string portName = null;
                        try
                        {
                            // A missing key makes GetValue return null and ToString throw; the
                            // catch leaves portName null, so that device is skipped.
                            portName = Registry.GetValue(@"HKEY_LOCAL_MACHINE\System\CurrentControlSet\Enum\" + pnpDeviceId + @"\Device Parameters", "PortName", "").ToString();
                        }
                        catch (Exception)
                        {
                        }

                        if (portName != null)
                        {
                            result.Add(portName);
                        }
                    }
                }
            }

            return result;
        }
    }
}
