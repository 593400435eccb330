/*
 * Turns the receiver interface into two callbacks for the info request sent before an upload. A
 * response is cast to the GetInfo response type, and its Info message goes to the success action.
 * A failure passes only the error messages on.
 */
using System;
using System.Collections.Generic;
using JalsaLix.Models.Device.RestApi;
using JalsaLix.Models.Device.RestApi.Messages;
using JalsaLix.Models.Device.RestApi.Responses;

namespace JalsaLix.ViewModels.DeviceApi.RestApiResponseReceiver
{
    public class GetInfoBeforeConfigUploadReceiver : ResponseReceiverInterface
    {
        private Action<Info> successAction;

        private Action<List<string>> errorAction;

        public GetInfoBeforeConfigUploadReceiver(Action<Info> successAction, Action<List<string>> errorAction)
        { 
            this.errorAction = errorAction;
            this.successAction = successAction;
        }

        public void OnResponseReceived(AbstractResponse response)
        {
            // The cast throws if any other response type is delivered to this receiver.
            Info info = ((Models.Device.RestApi.Responses.GetInfo)response).GetMessage();
            successAction(info);
        }

        public void OnFailure(AbstractResponse response, List<string> errorMessages)
        {
            errorAction(errorMessages);
        }
    }
}
