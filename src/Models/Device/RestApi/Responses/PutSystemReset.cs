/*
 * Response object for a reset request; the queue completes it without reading any reply.
 */
using JalsaLix.Models.Device.RestApi.Requests;

namespace JalsaLix.Models.Device.RestApi.Responses
{
    public class PutSystemReset : AbstractResponse
    {
        public PutSystemReset(Requests.PutSystemReset request) : base(request)
        {
        }
    }
}
