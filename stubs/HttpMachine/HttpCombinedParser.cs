/*
 * Stand-in for HttpMachine's HttpCombinedParser (the HttpMachine package is not served here).
 * Own code, written from the program's callers: an incremental HTTP/1.x parser for one request or
 * response. Execute may be given the bytes in chunks split anywhere. The message is complete after
 * Content-Length body bytes, or when the headers end if there is no Content-Length; then it is
 * handed to the delegate, and any bytes after it are ignored.
 */
using System;
using System.IO;
using System.Text;

namespace HttpMachine
{
    public class HttpCombinedParser : IHttpMachine.IHttpCombinedParser
    {
        private enum State
        {
            StartLine,
            Headers,
            Body,
            Done
        }

        private readonly HttpParserDelegate handler;
        private readonly MemoryStream line = new MemoryStream();
        private HttpRequestResponse message = new HttpRequestResponse();
        private State state = State.StartLine;
        private long bodyRemaining;

        public HttpCombinedParser(HttpParserDelegate handler)
        {
            this.handler = handler;
        }

        public int MajorVersion { get; private set; }

        public int MinorVersion { get; private set; }

        public bool ShouldKeepAlive
        {
            get
            {
                // HTTP/1.1 keeps the connection unless told "close"; HTTP/1.0 only if told
                // "keep-alive".
                message.Headers.TryGetValue("Connection", out string connection);
                if (MajorVersion == 1 && MinorVersion >= 1)
                {
                    return !string.Equals(connection, "close", StringComparison.OrdinalIgnoreCase);
                }
                return string.Equals(connection, "keep-alive", StringComparison.OrdinalIgnoreCase);
            }
        }

        /// <summary>
        /// Parses the next chunk and returns how many of its bytes belonged to the message.
        /// </summary>
        public int Execute(ArraySegment<byte> data)
        {
            byte[] array = data.Array;
            int end = data.Offset + data.Count;
            int i = data.Offset;

            while (i < end && state != State.Done)
            {
                if (state == State.Body)
                {
                    int count = (int)Math.Min(bodyRemaining, end - i);
                    message.Body.Write(array, i, count);
                    i += count;
                    bodyRemaining -= count;
                    if (bodyRemaining == 0)
                    {
                        Complete();
                    }
                    continue;
                }

                byte b = array[i++];
                if (b != (byte)'\n')
                {
                    line.WriteByte(b);
                    continue;
                }

                string text = Encoding.ASCII.GetString(line.GetBuffer(), 0, (int)line.Length).TrimEnd('\r');
                line.SetLength(0);

                if (state == State.StartLine)
                {
                    // Empty lines before the start line are skipped.
                    if (text.Length > 0)
                    {
                        ParseStartLine(text);
                        state = State.Headers;
                    }
                }
                else if (text.Length > 0)
                {
                    ParseHeader(text);
                }
                else
                {
                    EndHeaders();
                }
            }

            return i - data.Offset;
        }

        public void Dispose()
        {
        }

        private void ParseStartLine(string text)
        {
            string[] parts = text.Split(' ', 3);
            string version;

            if (parts[0].StartsWith("HTTP/", StringComparison.Ordinal))
            {
                // Status line: "HTTP/1.0 200 OK".
                message.MessageType = MessageTypeKind.Response;
                version = parts[0];
                message.StatusCode = parts.Length > 1 && int.TryParse(parts[1], out int code) ? code : 0;
                message.StatusReason = parts.Length > 2 ? parts[2] : "";
            }
            else
            {
                // Request line: "GET /api/v1/info HTTP/1.0".
                message.MessageType = MessageTypeKind.Request;
                message.Method = parts[0];
                message.RequestUri = parts.Length > 1 ? parts[1] : "";
                version = parts.Length > 2 ? parts[2] : "";
            }

            string[] numbers = version.Length > 5 ? version.Substring(5).Split('.') : new string[0];
            MajorVersion = numbers.Length > 0 && int.TryParse(numbers[0], out int major) ? major : 0;
            MinorVersion = numbers.Length > 1 && int.TryParse(numbers[1], out int minor) ? minor : 0;
        }

        private void ParseHeader(string text)
        {
            int colon = text.IndexOf(':');
            if (colon <= 0)
            {
                return;
            }

            string name = text.Substring(0, colon).Trim();
            string value = text.Substring(colon + 1).Trim();

            message.Headers[name] = message.Headers.TryGetValue(name, out string earlier) ? earlier + ", " + value : value;
        }

        private void EndHeaders()
        {
            message.Headers.TryGetValue("Content-Length", out string contentLength);
            bodyRemaining = long.TryParse(contentLength, out long length) && length > 0 ? length : 0;

            if (bodyRemaining > 0)
            {
                state = State.Body;
            }
            else
            {
                Complete();
            }
        }

        private void Complete()
        {
            state = State.Done;
            handler.HttpRequestResponse = message;
        }
    }
}
