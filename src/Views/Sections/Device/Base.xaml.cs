/*
 * Builds the device page: the constructor fills placeholder labels, hosts a simulator that shows
 * all the device's states, and adds link buttons for configurations, the manual, the legal notice,
 * firmware update, support and app update. Device data arrives later: ConnectDevice sends a GetInfo
 * request, and its receiver is handed the labels, the simulator and the two buttons that depend on
 * the device, so it can fill them in once the device answers. The refresh button repeats that
 * request. The firmware and app update checks run on the click, behind the shared load indicator,
 * and end in a popup. A confirmed firmware update goes through StartFirmwareUpload, which requests
 * a system reset and hands over the downloaded image.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using JalsaLix.Models.Configurator.Config;
using JalsaLix.Models.ConfigFile;
using JalsaLix.Models.Device;
using JalsaLix.Models.Device.RestApi;
using JalsaLix.Models.Device.RestApi.Requests;
using JalsaLix.Models.View;
using JalsaLix.Properties;
using JalsaLix.Views.Items;
using JalsaLix.Views.Items.Box;
using JalsaLix.Views.Sections.Configurator;
using JalsaLix.Models.Update;
using JalsaLix.Models.Utilities;
using JalsaLix.ViewModels.Sections.Device.RestApiResponseReceiver;
using System.Diagnostics;
using IconLink = JalsaLix.Views.Items.Box.IconLink;

namespace JalsaLix.Views.Sections.Device
{
    public partial class Base : AbstractSection
    {
        /// <summary>
        /// Kept as a field because ConnectDevice passes it to GetInfoReceiver, so it must be
        /// assigned before the constructor calls ConnectDevice.
        /// </summary>
        private IconLink loadFromDeviceButton;
        /// <summary>
        /// Same reason as loadFromDeviceButton: the GetInfo receiver gets this reference, so it
        /// must be set before ConnectDevice runs.
        /// </summary>
        private IconLink updateFirmwareButton;

        /// <summary>
        /// Created once per page and given to every GetInfoReceiver, so each device reply updates
        /// the same simulator instance.
        /// </summary>
        private Simulator Simulator { get; }

        public Base()
        {
            InitializeComponent();

            // These placeholders stay until a GetInfo reply replaces them; the "-" in
            // FirmwareVersionLabel is also what the firmware check reads if no device has
            // answered.
            SectionDeviceTitle.Content =
                Properties.Resources.Device_Title_NoDeviceConnected;
            SectionSubtitle.Content =
                String.Format(Properties.Resources.Device_ArtNr_Prefix, "-");
            FirmwareVersionLabel.Content = "-";

            Simulator = new Simulator(
                null,
                showAllStates: true,
                animateLightEffects: true
            );
            SimulatorContent.Content = Simulator;

            BoxConfigurationStackPanel.Children.Add(
                IconLink.CreateNewConfigurationLink()
            );
            BoxConfigurationStackPanel.Children.Add(
                IconLink.CreateNewFromTemplateLink()
            );
            BoxConfigurationStackPanel.Children.Add(
                loadFromDeviceButton = IconLink.CreateEditConfigurationIconLink(
                    (sender, args) =>
                    {
                        // This handler only shows the indicator and sends the request; nothing
                        // here hides the indicator, and the reply goes to GetConfigConfigurator.
                        ViewModels.Section.GetInstance().ShowLoadIndicator(Properties.Resources.LoadIndicator_DeviceTransmissionInProgress);
                        GetConfigConfigurator receiver = new GetConfigConfigurator();
                        Connector.Instance.Execute(
                            new GetConfig(responseReceiver: receiver)
                        );
                    }
                )
            );
            BoxConfigurationStackPanel.Children.Add(
                IconLink.CreateOpenFileIconLink((sender, args) =>
                {
                    FileDialog.GetOpenSignalDialog(path =>
                    {
                        // A null configurator config leads to an information popup instead of a
                        // section switch, so the configurator never receives a null config from
                        // this path.
                        Config config = ConfigFile.ReadFrom(path).GetConfiguratorConfig();
                        if (config != null)
                        {
                            // The configurator section's content is cast to Configurator.Base, and
                            // the config is set before Activate so the section opens already
                            // showing it.
                            Models.View.Section section = ViewModels.Section.GetInstance().SectionConfigurator;
                            ((Configurator.Base)section.contentControl).SetConfig(config);
                            ViewModels.Section.GetInstance().Activate(section);
                        }
                        else
                        {
                            MessagePopup messagePopup = MessagePopup.createInformationMessagePopup(Properties.Resources.Device_Error_TheFoundConfigurationIsNotEditable);
                            messagePopup.Show();
                        }

                    });
                })
            );

            BoxDeviceInformationStackPanel.Children.Add(
                IconLink.CreateOpenManualIconLink((sender, args) =>
                {
                    // UseShellExecute is needed so the operating system opens the manual target
                    // with its default handler; without it, Process.Start would try to run it as
                    // an executable.
                    Process.Start(new ProcessStartInfo { FileName = Properties.Resources.SectionDevice_Manual_Link, UseShellExecute = true });
                })
            );
            BoxDeviceInformationStackPanel.Children.Add(
                IconLink.CreateTextOnly(Properties.Resources.SectionDevice_LinkLegalNotice, (sender, args) =>
                {
                    Models.View.Section sectionLegalNotice = ViewModels.Section.GetInstance().SectionLegalNotice;
                    ViewModels.Section.GetInstance().Activate(sectionLegalNotice);
                })
            );

            updateFirmwareButton = IconLink.CreateTextOnly(Properties.Resources.FirmwareUpdate_Button, (sender, args) =>
            {

                // Everything below runs on the click: fetch update metadata, compare versions,
                // then download. Each early return hides the load indicator first so it does not
                // stay on screen.
                ViewModels.Section.GetInstance().ShowLoadIndicator(Properties.Resources.FirmwareUpdate_Progress_DownloadingFirmware);
                FirmwareUpdater firmwareUpdater = new FirmwareUpdater();
                Response response = firmwareUpdater.GetResponse();

                if (response == null)
                {
                    ViewModels.Section.GetInstance().HideLoadIndicator();
                    MessagePopup.createInformationMessagePopup(Properties.Resources.FirmwareUpdate_Message_Title, Properties.Resources.FirmwareUpdate_Message_thereIsNoNewFirmware_Text).Show();
                    return;
                }

                // The comparison uses whatever text FirmwareVersionLabel holds right now, meaning
                // the last GetInfo reply or the "-" placeholder.
                if (!firmwareUpdater.IsNewVersionAvailable(response, (string)FirmwareVersionLabel.Content))
                {
                    ViewModels.Section.GetInstance().HideLoadIndicator();
                    MessagePopup.createInformationMessagePopup(Properties.Resources.FirmwareUpdate_Message_Title, Properties.Resources.FirmwareUpdate_Message_thereIsNoNewFirmware_Text).Show();
                    return;
                }

                // The image is downloaded before the user confirms, so the Load button can hand it
                // over at once without a second download.
                byte[] data = firmwareUpdater.Fetch(response.url);
                // Declared as null first so both button lambdas can capture it; it is assigned
                // before Show, so it is set by the time any button is clicked.
                MessagePopup messagePopup = null;
                List<MessagePopupButtonItem> buttonList = new List<MessagePopupButtonItem>();
                buttonList.Add(new MessagePopupButtonItem(Properties.Resources.FirmwareUpdate_ButtonLoad, () =>
                {
                    // Passes the already downloaded bytes and the advertised latestVersion, then
                    // closes the popup; Cancel only closes it and drops the data.
                    this.StartFirmwareUpload(data, response.latestVersion);
                    messagePopup.Close();
                }));
                buttonList.Add(new MessagePopupButtonItem(Properties.Resources.FirmwareUpdate_ButtonCancel, () =>
                {
                    messagePopup.Close();
                }));

                ViewModels.Section.GetInstance().HideLoadIndicator();
                messagePopup = MessagePopup.createInformationMessagePopup(Properties.Resources.FirmwareUpdate_Message_Title, Properties.Resources.FirmwareUpdate_Message_UpdateIsAvailable, buttonList);
                messagePopup.Show();
            });
            BoxFirmwareStackPanel.Children.Add(updateFirmwareButton);

            BoxSupportStackPanel.Children.Insert(0, IconLink.CreateTextOnly(Properties.Resources.SectionDevice_Support_MailAddress, (sender, args) =>
            {
                Process.Start(new ProcessStartInfo { FileName = "mailto:" + Properties.Resources.SectionDevice_Support_MailAddress, UseShellExecute = true });
            }));
            // Must come after both device-dependent buttons are assigned, because the receiver is
            // given those references at this point.
            ConnectDevice();

            RefreshButtonImage.Source =
               (ImageSource)Application.Current.FindResource("IconRefreshActive");
            // Each refresh sends a new GetInfo request with a fresh receiver, so the labels,
            // simulator and buttons reflect the latest reply.
            RefreshButton.Click += (sender, args) =>
            {
                ConnectDevice();
            };

            ThisSoftwareVersionLabel.Content = "v1.1.10";
            BoxThisSoftwareStackPanel.Children.Add(
                   IconLink.CreateTextOnly(Properties.Resources.ConfiguratorUpdate_Button, (sender, args) =>
                   {
                       // Follows the same pattern as the firmware check, but nothing is
                       // downloaded; the popup only offers to open response.url.
                       ViewModels.Section.GetInstance().ShowLoadIndicator(Properties.Resources.FirmwareUpdate_Progress_DownloadingFirmware);
                       SoftwareUpdater softwareUpdater = new SoftwareUpdater();
                       Response response = softwareUpdater.GetResponse();

                       if (response == null)
                       {
                           ViewModels.Section.GetInstance().HideLoadIndicator();
                           MessagePopup.createInformationMessagePopup(Properties.Resources.ConfiguratorUpdate_SuccessNoNewVersionAvailableTitle, "").Show();
                           return;
                       }

                       if (!softwareUpdater.IsNewVersionAvailable(response, (string)ThisSoftwareVersionLabel.Content))
                       {
                           ViewModels.Section.GetInstance().HideLoadIndicator();
                           MessagePopup.createInformationMessagePopup(Properties.Resources.ConfiguratorUpdate_SuccessNoNewVersionAvailableTitle, "").Show();
                           return;
                       }

                       MessagePopup messagePopup = null;
                       List<MessagePopupButtonItem> buttonList = new List<MessagePopupButtonItem>();
                       buttonList.Add(new MessagePopupButtonItem(Properties.Resources.ConfiguratorUpdate_SuccessOpenLinkButton, () =>
                       {
                           // Only an absolute http or https URL is passed to the shell, and any
                           // other value is ignored. In both cases the popup closes.
                           if (Uri.TryCreate(response.url, UriKind.Absolute, out Uri updateUri)
                               && (updateUri.Scheme == Uri.UriSchemeHttps || updateUri.Scheme == Uri.UriSchemeHttp))
                           {
                               Process.Start(new ProcessStartInfo { FileName = updateUri.AbsoluteUri, UseShellExecute = true });
                           }
                           messagePopup.Close();
                       }));
                       buttonList.Add(new MessagePopupButtonItem(Properties.Resources.ConfiguratorUpdate_ButtonClose, () =>
                       {
                           messagePopup.Close();
                       }));

                       ViewModels.Section.GetInstance().HideLoadIndicator();
                       messagePopup = MessagePopup.createInformationMessagePopup(Properties.Resources.ConfiguratorUpdate_SuccessTitle, "", buttonList);
                       messagePopup.Show();
                   })
               );

        }

        /// <summary>
        /// Returns a new page instead of copying state; the new instance runs the constructor
        /// again, including its own GetInfo request.
        /// </summary>
        public override AbstractSection DuplicateStateful() => new Base();

        public override void Activate(ViewContext context)
        {
            // The base activation runs first, then the shared section title is overwritten with
            // the device page title.
            base.Activate(context);
            context.SectionContext.GetTitle().Content =
                Properties.Resources.SectionDevice_Title;
        }

        private void ConnectDevice()
        {
            // A new receiver on every call, holding this page's labels, simulator and both
            // buttons, so the reply is written into these controls.
            GetInfoReceiver getInfoReceiver = new GetInfoReceiver(SectionDeviceTitle, SectionSubtitle, Simulator, FirmwareVersionLabel, this.loadFromDeviceButton, this.updateFirmwareButton);
            Connector.Instance.Execute(new GetInfo(responseReceiver: getInfoReceiver));
        }


        private void StartFirmwareUpload(byte[] data, string version)
        {
            // The reset request carries "uf2", and the receiver keeps the image bytes, the version
            // and FirmwareVersionLabel, so whatever follows the reset is handled there.
            StartFirmwareSystemResetReceiver receiver = new StartFirmwareSystemResetReceiver(data, version, FirmwareVersionLabel);
            Connector.Instance.Execute(new PutSystemReset(receiver, SystemResetTypes.TO_BOOTLOADER_DRIVE));
        }

    }
}
