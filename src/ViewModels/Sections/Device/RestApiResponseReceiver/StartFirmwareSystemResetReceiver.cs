/*
 * Handles the device's reply to a system-reset request during a firmware update. The load
 * indicator is shown as soon as the receiver is built. It stays up until, three seconds after a
 * successful reply, the bootloader drive is looked up and the firmware bytes are written to it.
 * Success or failure is reported in a popup, and only a successful write puts the new version
 * string on the version label.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Controls;
using JalsaLix.Models.Device;
using JalsaLix.Models.Device.RestApi;
using JalsaLix.Properties;
using JalsaLix.Views;
using static System.IO.File;

namespace JalsaLix.ViewModels.Sections.Device.RestApiResponseReceiver
{
    public class StartFirmwareSystemResetReceiver : ResponseReceiverInterface
    {
        private byte[] firmwareData;
        private Label firmwareVersionLabel;
        private string version;

        public StartFirmwareSystemResetReceiver(byte[] firmwareData, string version, Label firmwareVersionLabel)
        {
            this.version = version;
            this.firmwareVersionLabel = firmwareVersionLabel;
            this.firmwareData = firmwareData;
            Section.GetInstance().ShowLoadIndicator(Resources.FirmwareUpdate_Progress_UploadingFirmware);
        }

        public void OnResponseReceived(Models.Device.RestApi.Responses.AbstractResponse response)
        {
            // Waits 3000 ms before looking for the bootloader drive. The continuation may run off
            // the UI thread, so the label is set through the dispatcher below.
            Task.Delay(3000).ContinueWith(task =>
            {
                string? bootloaderDrive = DiscoverBootloaderDisk.Get();
                if (bootloaderDrive == null)
                {
                    Section.GetInstance().HideLoadIndicator();
                    MessagePopup.createErrorMessagePopup(Resources.FirmwareUpdate_Message_Title, Resources.FirmwareUpdate_Message_FirmwareUpdateError_Text).Show();
                    return;
                }

                // The drive path is used as a plain string prefix, so it must already end with a
                // directory separator for the file to be written at the drive's root.
                try
                {
                    WriteAllBytes(bootloaderDrive + "esign.uf2", firmwareData);
                }
                catch (System.Exception)
                {
                    Section.GetInstance().HideLoadIndicator();
                    MessagePopup.createErrorMessagePopup(Resources.FirmwareUpdate_Message_Title, Resources.FirmwareUpdate_Message_FirmwareUpdateError_Text).Show();
                    return;
                }
                Section.GetInstance().HideLoadIndicator();
                MessagePopup.createSuccessMessagePopup(Resources.FirmwareUpdate_Message_Title, Resources.FirmwareUpdate_Message_FirmwareUpdateSuccess_Text).Show();
                App.Current.Dispatcher.Invoke(() => firmwareVersionLabel.Content = (version));
            });
        }

        /// <summary>
        /// No file is written here, and the version label keeps its previous text.
        /// </summary>
        public void OnFailure(Models.Device.RestApi.Responses.AbstractResponse response, System.Collections.Generic.List<string> errorMessages)
        {
            Section.GetInstance().HideLoadIndicator();
            MessagePopup.createErrorMessagePopup(Resources.FirmwareUpdate_Message_Title, Resources.FirmwareUpdate_Message_FirmwareUpdateError_Text).Show();
        }
    }
}
