/*
 * Sends a configuration to the connected device using two chained requests. GetInfo reads the
 * hardware variant first. PutConfig sends the config file bytes only if that variant's segment
 * count matches the config and the variant supports sound whenever the config uses sounds. A load
 * indicator appears at the start, and every path ends by hiding it and showing one popup.
 */
using System.Collections.Generic;
using System.Text;
using JalsaLix.Models.Configurator.Config;
using JalsaLix.Models.Device;
using JalsaLix.Models.Device.RestApi.Messages;
using JalsaLix.Models.Device.RestApi.Requests;
using JalsaLix.Models.Device.RestApi.Responses;
using JalsaLix.Properties;
using JalsaLix.ViewModels.DeviceApi.RestApiResponseReceiver;
using JalsaLix.Views;

namespace JalsaLix.ViewModels.DeviceApi
{
    public class ConfigUpload
    {
        private Config config;

        public ConfigUpload(Config config)
        {
            this.config = config;
        }

        /// <summary>
        /// Nothing is returned, and the outcome arrives later through the receiver callbacks.
        /// </summary>
        public void Start()
        {
            Section.GetInstance().ShowLoadIndicator(Resources.LoadIndicator_DeviceTransmissionInProgress);

            GetInfoBeforeConfigUploadReceiver receiver = new GetInfoBeforeConfigUploadReceiver(delegate (Info info)
            {
                // Segment count is checked first. A mismatch ends the upload before the sound
                // check and before anything is sent.
                if (Device.GetFromVariant((DeviceVariantEnum)info.GetHardwareVariant()).SegmentCount != config.GetDevice().SegmentCount)
                {
                    FinishWithErrorMessage(Resources.Device_Error_ConfigurationIsNotCompatible_Title, Resources.Device_Error_ConfigurationIsNotCompatible_Text);
                    return;
                }

                // Only a config that uses at least one sound needs a variant with sound, so a
                // config with no sounds passes this check on any variant.
                if(config.GetUsedSounds().Count > 0 && !Device.GetFromVariant((DeviceVariantEnum)info.GetHardwareVariant()).HasSound)
                {
                    FinishWithErrorMessage(Resources.Device_Error_ConfigurationIsNotCompatibleNoSound_Title, Resources.Device_Error_ConfigurationIsNotCompatibleNoSound_Text);
                    return;
                }

                PutConfigReceiver putConfigReceiver = new PutConfigReceiver(delegate ()
                {
                    FinishWithSuccessMessage();
                }, delegate(List<string> errors) {
                    OnFailure(errors);
                });

                // PutConfigReceiver restarts the device after the upload and only then calls the
                // success delegate.
                Connector.Instance.Execute(new Models.Device.RestApi.Requests.PutConfig(putConfigReceiver, config.CreateConfigFile().GetBytes()));
                
            }, delegate (List<string> errorMessages)
            {
                OnFailure(errorMessages);
            });

            Connector.Instance.Execute(new Models.Device.RestApi.Requests.GetInfo(receiver));
        }

        /// <summary>
        /// Only the last error message is shown. For example, ["timeout", "connection refused"]
        /// shows "connection refused". With an empty list, the popup has the title and no text.
        /// </summary>
        private void OnFailure(List<string> errorMessages)
        {
            string errorMessage = "";
            if (errorMessages.Count > 0)
            {
                errorMessage = errorMessages[errorMessages.Count - 1];
            }
            FinishWithErrorMessage(Resources.Device_Error_ConfigSentFailed, errorMessage);
        }

        private void FinishWithSuccessMessage()
        {
            Section.GetInstance().HideLoadIndicator();

            MessagePopup popup = MessagePopup.createSuccessMessagePopup(Resources.Device_Message_ConfigSent);
            popup.Show();
        }

        /// <summary>
        /// The indicator is hidden before the popup appears, so error paths never leave it showing.
        /// </summary>
        private void FinishWithErrorMessage(string title, string text)
        {
            Section.GetInstance().HideLoadIndicator();

            MessagePopup popup = MessagePopup.createErrorMessagePopup(title, text);
            popup.Show();
        }
    }
}
