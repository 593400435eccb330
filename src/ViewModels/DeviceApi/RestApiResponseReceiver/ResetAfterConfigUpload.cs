/*
 * Passes both the success and the failure of the reset request unchanged to the wrapped receiver.
 * This lets PutConfigReceiver handle the reset reply in its own methods and use its flag to tell
 * that reply apart from the upload response.
 */
using System.Collections.Generic;
using JalsaLix.Models.Device.RestApi;
using JalsaLix.Models.Device.RestApi.Responses;

namespace JalsaLix.ViewModels.DeviceApi.RestApiResponseReceiver
{
    public class ResetAfterConfigUpload : ResponseReceiverInterface
    {
        private ResponseReceiverInterface receiver;

        public ResetAfterConfigUpload(ResponseReceiverInterface receiver)
        {
            this.receiver = receiver;
        }

        public void OnResponseReceived(AbstractResponse response)
        {
            receiver.OnResponseReceived(response);
        }

        public void OnFailure(AbstractResponse response, List<string> errorMessages)
        {
            receiver.OnFailure(response, errorMessages);
        }
    }
}
