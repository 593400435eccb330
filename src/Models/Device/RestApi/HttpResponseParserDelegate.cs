/*
 * Reports a response as complete once the HttpMachine base delegate has built HttpRequestResponse.
 */
using HttpMachine;

namespace JalsaLix.Models.Device.RestApi
{
    public class HttpResponseParserDelegate : HttpParserDelegate
    {
        public bool IsMessageEndReached()
        {
            return HttpRequestResponse != null;
        }
    }
}
