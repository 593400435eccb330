/*
 * Stand-in for HttpMachine's HttpParserDelegate (the HttpMachine package is not served here).
 * Own code, written from the program's callers: it receives what HttpCombinedParser parses, and
 * HttpRequestResponse stays null until a whole message has arrived.
 */
namespace HttpMachine
{
    public class HttpParserDelegate
    {
        public HttpRequestResponse HttpRequestResponse { get; internal set; }
    }
}
