/*
 * Requests the device configuration with a GET to /api/v1/config that has no body; the reply is
 * parsed as a GetConfig response that carries the file bytes.
 */
using JalsaLix.Models.Device.RestApi.Responses;

namespace JalsaLix.Models.Device.RestApi.Requests
{
    public class GetConfig : AbstractRequest
    {
        public GetConfig(ResponseReceiverInterface responseReceiver) : base(responseReceiver)
        {
            this.HttpMessage = new HttpMessage(METHOD_GET, "/api/v1/config", null);
        }

        public override AbstractResponse CreateResponse()
        {
            return new Responses.GetConfig(this);
        }
    }
}
