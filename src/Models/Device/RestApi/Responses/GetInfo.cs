/*
 * Once the message is complete, reads the info response body as text and wraps it in a
 * Messages.Info message.
 */
using JalsaLix.Models.Device.RestApi.Requests;
using JalsaLix.Models.Device.RestApi.Responses;

namespace JalsaLix.Models.Device.RestApi.Responses
{
    public class GetInfo : AbstractResponse
    {
        public GetInfo(Requests.GetInfo request) : base(request)
        {
        }

        public Messages.Info GetMessage()
        {
            return new Messages.Info(GetStringBody());
        }
    }
}
