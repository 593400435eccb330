/*
 * Handles the device's reply to a read-configuration request. It hides the loading indicator, then
 * either opens the returned configuration in the configurator or shows an error. HideLoadIndicator
 * dispatches to the UI thread itself, and the remaining view changes are wrapped in
 * Dispatcher.Invoke.
 */
using System.Collections.Generic;
using JalsaLix.Models.Device.RestApi;
using JalsaLix.Models.Device.RestApi.Responses;
using JalsaLix.Properties;
using JalsaLix.Views;
using Newtonsoft.Json;
using System.Windows;
using JalsaLix.Views.Sections.Device;

namespace JalsaLix.ViewModels.Sections.Device.RestApiResponseReceiver
{
    public class GetConfigConfigurator : ResponseReceiverInterface
    {
        public void OnResponseReceived(AbstractResponse response)
        {
            ViewModels.Section.GetInstance().HideLoadIndicator();

            Models.ConfigFile.ConfigFile file = ((GetConfig)response).GetFile();
            Models.Configurator.Config.Config configuratorConfig = file.GetConfiguratorConfig();

            Application.Current.Dispatcher.Invoke(delegate
            {
                // A null configurator config leads to the not-editable error instead of switching
                // sections.
                if (configuratorConfig != null)
                {
                    Models.View.Section configuratorSection = ViewModels.Section.GetInstance().SectionConfigurator;

                    ((Views.Sections.Configurator.Base)configuratorSection.contentControl).SetConfig(configuratorConfig);

                    ViewModels.Section.GetInstance().Activate(configuratorSection);
                }
                else
                {
                    MessagePopup.createErrorMessagePopup(Resources.Device_Error_TheFoundConfigurationIsNotEditable).Show();
                }
            });
        }
        
        public void OnFailure(AbstractResponse response, List<string> errorMessages)
        {
            ViewModels.Section.GetInstance().HideLoadIndicator();
            
            Application.Current.Dispatcher.Invoke(delegate
            {
                string errorMessage = "";
                // Only the last message is shown; an empty list gives an empty detail text.
                if (errorMessages.Count > 0)
                {
                    errorMessage = errorMessages[errorMessages.Count - 1];
                }

                MessagePopup.createErrorMessagePopup(Resources.Device_Error_AnErrorOccuredWhileReadingFromTheDevice, errorMessage).Show();
            });
        }

        public GetConfigConfigurator()
        {
            
        }
    }
}
