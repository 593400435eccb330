/*
 * Receives the outcome of a device request: the whole response, or the errors met on the way
 * (the response may then be null).
 */
using System.Collections.Generic;

namespace JalsaLix.Models.Device.RestApi
{
    public interface ResponseReceiverInterface
    {
        void OnResponseReceived(Responses.AbstractResponse response);

        void OnFailure(Responses.AbstractResponse response, List<string> errorMessages);
    }
}
