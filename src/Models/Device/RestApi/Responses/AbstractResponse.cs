/*
 * Collects a response's bytes as they arrive and feeds each chunk to an incremental HttpMachine
 * parser. The body accessors read the parsed message, so IsMessageEndReached must be true before
 * they are called.
 */
using HttpMachine;
using System.Linq;
using System.Text;
using JalsaLix.Models.Device.RestApi.Requests;

namespace JalsaLix.Models.Device.RestApi.Responses
{
    public class AbstractResponse
    {
        public AbstractRequest Request { get; set; }

        private byte[] Raw { get; set; } = new byte[] { };

        private HttpCombinedParser parser;

        private HttpResponseParserDelegate handler;

        public AbstractResponse(AbstractRequest request)
        {
            Request = request;

            handler = new HttpResponseParserDelegate();
            parser = new HttpCombinedParser(handler);
        }

        public void AddBinaryData(byte[] data)
        {
            // Raw keeps every received byte for GetRaw, while the parser is given only the new
            // chunk.
            Raw = Raw.Concat(data).ToArray();
            parser.Execute(new System.ArraySegment<byte>(data, 0, data.Length));
        }

        public bool IsMessageEndReached()
        {
            return handler.IsMessageEndReached();
        }

        public string GetStringBody()
        {
            // The body stream is rewound first because reading starts at its current position,
            // which can be at the end after the parser has written to it.
            handler.HttpRequestResponse.Body.Position = 0;
            return new System.IO.StreamReader(handler.HttpRequestResponse.Body).ReadToEnd();
        }

        public byte[] GetRawBody()
        {
            // ToArray copies the whole body whatever the stream position is.
            return handler.HttpRequestResponse.Body.ToArray();
        }

        public string GetRaw()
        {
            return Encoding.UTF8.GetString(Raw);
        }
    }
}
