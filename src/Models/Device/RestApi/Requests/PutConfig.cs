/*
 * Uploads configuration bytes with a PUT to /api/v1/config; a non-empty array is sent as an
 * octet-stream body, and the queue waits for a reply.
 */
using JalsaLix.Models.Device.RestApi.Responses;

namespace JalsaLix.Models.Device.RestApi.Requests
{
    public class PutConfig : AbstractRequest
    {
        public PutConfig(ResponseReceiverInterface responseReceiver, byte[] config) : base(responseReceiver)
        {
            this.HttpMessage = new HttpMessage(METHOD_PUT, "/api/v1/config", config);
        }

        public override AbstractResponse CreateResponse()
        {
            return new Responses.PutConfig(this);
        }
    }
}
