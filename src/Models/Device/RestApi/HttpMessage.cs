/*
 * Serializes one request as an HTTP/1.0 style message: a request line, headers, a blank line, then
 * the payload bytes.
 */
using System.Linq;
using System.Text;

namespace JalsaLix.Models.Device.RestApi
{
    public class HttpMessage
    {
        private string method;
        private string request;
        private byte[] payload;

        private const string HEADER_LINE_DELIMITER = "\r\n";

        public HttpMessage(string method, string request, byte[] payload)
        {
            if (payload == null)
            {
                // A null payload becomes an empty array so that Build can always use
                // payload.Length.
                payload = new byte[] { };
            }

            this.payload = payload;
            this.request = request;
            this.method = method;
        }

        public byte[] Build()
        {
            string header = method + " " + request + " HTTP/1.0" + HEADER_LINE_DELIMITER;

            // Content-Length counts payload bytes; with no payload, GET /api/v1/info builds "GET
            // /api/v1/info HTTP/1.0\r\nContent-Length: 0\r\nConnection: keep-alive\r\n\r\n".
            header += "Content-Length: " + payload.Length + HEADER_LINE_DELIMITER;

            if (payload.Length > 0)
            {
                header += "Content-Type: application/octet-stream" + HEADER_LINE_DELIMITER;
            }

            header += "Connection: keep-alive" + HEADER_LINE_DELIMITER;

            header += HEADER_LINE_DELIMITER;

            // Only the header is text-encoded; the payload bytes follow unchanged.
            return Encoding.UTF8.GetBytes(header).Concat(payload).ToArray();
        }
    }
}
