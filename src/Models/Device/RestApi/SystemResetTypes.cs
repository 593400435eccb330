/*
 * Path segments appended to the reset endpoint to choose the mode the device restarts into.
 */
namespace JalsaLix.Models.Device.RestApi
{
    public class SystemResetTypes
    {
        public const string TO_NORMAL = "app";
        public const string TO_BOOTLOADER_SERIAL = "dfu";
        public const string TO_BOOTLOADER_DRIVE = "uf2";
    }
}
