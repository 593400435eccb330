/*
 * Loads the configuration read from the device into one simulator. GetInfoReceiver uses it to
 * replace its demo. A null configurator config leaves the simulator unchanged, and failures are
 * ignored.
 */
using System.Collections.Generic;
using JalsaLix.Models.Device.RestApi;
using JalsaLix.Models.Device.RestApi.Responses;
using JalsaLix.Views.Items;

namespace JalsaLix.ViewModels.Sections.Device.RestApiResponseReceiver
{
    public class GetConfigSimulatorReceiver : ResponseReceiverInterface
    {
        private Simulator simulator;
        
        public GetConfigSimulatorReceiver(Simulator simulator)
        {
            this.simulator = simulator;
        }

        public void OnResponseReceived(AbstractResponse response)
        {
            Models.Configurator.Config.Config config = ((GetConfig)response).GetFile().GetConfiguratorConfig();
            if (config != null)
            {
                simulator.SetConfig(config);
            }
        }

        public void OnFailure(AbstractResponse response, List<string> errorMessages)
        {
            
        }
    }
}
