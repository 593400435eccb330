/*
 * Requests device information with a GET to /api/v1/info that has no body; the queue pairs the
 * reply with a GetInfo response for reading its body.
 */
using JalsaLix.Models.Device.RestApi.Responses;

namespace JalsaLix.Models.Device.RestApi.Requests
{
    public class GetInfo : AbstractRequest
    {
        public GetInfo(ResponseReceiverInterface responseReceiver) : base(responseReceiver)
        {
            this.HttpMessage = new HttpMessage(METHOD_GET, "/api/v1/info", null);
        }

        public override AbstractResponse CreateResponse()
        {
            return new Responses.GetInfo(this);
        }
    }
}
