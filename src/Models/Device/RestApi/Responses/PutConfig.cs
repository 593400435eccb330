/*
 * Response to a config upload; only the parsing and state inherited from the base class are used.
 */
using JalsaLix.Models.Device.RestApi.Requests;

namespace JalsaLix.Models.Device.RestApi.Responses
{
    public class PutConfig : AbstractResponse
    {
        public PutConfig(Requests.PutConfig request) : base(request)
        {
        }
    }
}
