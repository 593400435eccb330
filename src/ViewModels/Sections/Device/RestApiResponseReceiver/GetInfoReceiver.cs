/*
 * Updates the device panel from a device-info reply and then chains a configuration read. On
 * success it maps the hardware variant to a device and makes it the application-wide default. It
 * then shows name, article number, firmware version and an empty demo, enables the device buttons,
 * and notifies the configurator. Finally it requests the stored configuration through
 * GetConfigSimulatorReceiver. On failure it shows the no-device state with both buttons disabled.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using JalsaLix.Models.Configurator.Config;
using JalsaLix.Models.Configurator.Config.Generators;
using JalsaLix.Models.Device;
using JalsaLix.Models.Device.RestApi;
using JalsaLix.Models.Device.RestApi.Messages;
using JalsaLix.Models.Device.RestApi.Requests;
using JalsaLix.Models.Device.RestApi.Responses;
using JalsaLix.Properties;
using JalsaLix.Views.Items;
using JalsaLix.Views.Items.Box;
using IconLink = JalsaLix.Views.Items.Box.IconLink;

namespace JalsaLix.ViewModels.Sections.Device.RestApiResponseReceiver
{
    public class GetInfoReceiver : ResponseReceiverInterface
    {
        private Label titleLabel;
        private Label descriptionLabel;
        private Simulator simulator;
        private Label firmwareVersionLabel;
        private IconLink loadFromDeviceButton;
        private IconLink updateFirmwareButton;

        public GetInfoReceiver(Label titleLabel, Label descriptionLabel, Simulator simulator, Label firmwareVersionLabel, IconLink loadFromDeviceButton, IconLink updateFirmwareButton)
        {
            this.updateFirmwareButton = updateFirmwareButton;
            this.loadFromDeviceButton = loadFromDeviceButton;
            this.firmwareVersionLabel = firmwareVersionLabel;
            this.simulator = simulator;
            this.descriptionLabel = descriptionLabel;
            this.titleLabel = titleLabel;
        }

        public void OnResponseReceived(AbstractResponse response)
        {
            Info message = ((Models.Device.RestApi.Responses.GetInfo)response).GetMessage();

            Models.Configurator.Config.Device device =
                Models.Configurator.Config.Device.GetFromVariant((DeviceVariantEnum) message.GetHardwareVariant());
            
            // Set before anything else so that the configurator notified below, and any
            // DeviceSelector created later, see the connected device's variant.
            Models.Configurator.Config.Device.DefaultVariant = device.Variant;
            
            Update(
                true, 
                device.Name,
                String.Format(Resources.Device_ArtNr_Prefix, 
                message.GetArticleNumber()),
                new Models.Configurator.Config.Generators.Empty().GenerateDemo(device),
                message.GetFirmwareVersion()
            );

            
            ((Views.Sections.Configurator.Base)ViewModels.Section.GetInstance().SectionConfigurator.contentControl).OnDefaultDeviceVariantHasChanged();
            
            GetConfigSimulatorReceiver simulatorReceiver = new GetConfigSimulatorReceiver(simulator);
            // This request starts only after the info is shown. If the device returns an editable
            // config, it replaces the empty demo in the simulator.
            Connector.Instance.Execute(new Models.Device.RestApi.Requests.GetConfig(simulatorReceiver));
        }

        public void OnFailure(AbstractResponse response, List<string> errorMessages)
        {
            string errorMessage = "";
            // The no-device message is suppressed because the title already says so. Any other
            // last error becomes the subtitle. Example: ["timeout"] gives "timeout"; a list ending
            // in the no-device message gives "".
            if (errorMessages.Count > 0 && !errorMessages[errorMessages.Count-1].Equals(Resources.Device_Error_NoConnectedDeviceFound))
            {
                errorMessage = errorMessages[errorMessages.Count - 1];
            }
                
            Update(
                false,
                Resources.Device_Title_NoDeviceConnected,
                errorMessage,
                new Models.Configurator.Config.Generators.Empty().GenerateDemo(),
                "-"
            );
            
            simulator.SetConfig(null);
        }

        /// <summary>
        /// Dispatcher.Invoke runs synchronously, so all six controls are updated together before
        /// Update returns, whatever thread the callback came on.
        /// </summary>
        private void Update(bool isConnected, string title, string subtitle, Config config, string firmwareVersion)
        {
            Application.Current.Dispatcher.Invoke(delegate
            {
                loadFromDeviceButton.SetEnabled(isConnected);
                updateFirmwareButton.SetEnabled(isConnected);
                
                titleLabel.Content = title;
                descriptionLabel.Content = subtitle;
                
                simulator.SetConfig(config);
                firmwareVersionLabel.Content = firmwareVersion;
            });
        }
    }
}
