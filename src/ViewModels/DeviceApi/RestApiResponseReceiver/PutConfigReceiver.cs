/*
 * Handles both the upload response and the later reset response, which arrives through
 * ResetAfterConfigUpload. The flag tells the two apart. The first response sets the flag, waits
 * one second, then sends a system reset with "app". The second hides the indicator and reports
 * success. Failures of either request go to errorAction.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using JalsaLix.Models.Device;
using JalsaLix.Models.Device.RestApi;
using JalsaLix.Models.Device.RestApi.Responses;
using JalsaLix.ViewModels.DeviceApi.RestApiResponseReceiver;

namespace JalsaLix.ViewModels.DeviceApi.RestApiResponseReceiver
{
    public class PutConfigReceiver : ResponseReceiverInterface
    {
        /// <summary>
        /// Stays false until the upload response arrives, then stays true for the rest of this
        /// instance's life.
        /// </summary>
        private bool requestResetActive;

        private Action successAction;

        private Action<List<string>> errorAction;

        public PutConfigReceiver(Action successAction, Action<List<string>> errorAction)
        { 
            this.errorAction = errorAction;
            this.successAction = successAction;
        }

        public void OnResponseReceived(AbstractResponse response)
        {
            if(requestResetActive)
            {
                Section.GetInstance().HideLoadIndicator();
                successAction();
                return;
            }

            requestResetActive = true;

            Task.Delay(1000).ContinueWith(task =>
            {
                ResetAfterConfigUpload receiver = new ResetAfterConfigUpload(this);
                Connector.Instance.Execute(new Models.Device.RestApi.Requests.PutSystemReset(receiver, SystemResetTypes.TO_NORMAL));
            });
        }

        public void OnFailure(AbstractResponse response, List<string> errorMessages)
        {
            errorAction(errorMessages);
        }
    }
}
