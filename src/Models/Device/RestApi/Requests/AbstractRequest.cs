/*
 * Base of all device requests: each subclass sets HttpMessage in its constructor and creates its
 * matching response type. ExpectsResponse defaults to true, which makes the queue wait for a
 * parsed reply.
 */
using JalsaLix.Models.Device.RestApi.Responses;

namespace JalsaLix.Models.Device.RestApi.Requests
{
    public abstract class AbstractRequest
    {
        protected const string METHOD_GET = "GET";
        protected const string METHOD_PUT = "PUT";

        public AbstractRequest(ResponseReceiverInterface responseReceiver)
        {
            ResponseReceiver = responseReceiver;
        }

        public abstract AbstractResponse CreateResponse();

        public HttpMessage HttpMessage { get; protected set; }

        public ResponseReceiverInterface ResponseReceiver { get; }

        public bool ExpectsResponse { get; protected set; } = true;
    }
}
