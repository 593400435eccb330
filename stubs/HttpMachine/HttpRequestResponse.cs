/*
 * Stand-in for HttpMachine's HttpRequestResponse (the HttpMachine package is not served here).
 * Own code, written from the program's callers: one parsed HTTP message as HttpCombinedParser
 * fills it, with the start line's parts, the headers and the body.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace HttpMachine
{
    public class HttpRequestResponse
    {
        public MessageTypeKind MessageType { get; internal set; }

        /// <summary>
        /// Method and request URI are set for a request, status code and reason for a response.
        /// </summary>
        public string Method { get; internal set; }

        public string RequestUri { get; internal set; }

        public int StatusCode { get; internal set; }

        public string StatusReason { get; internal set; }

        /// <summary>
        /// Header names compare case-insensitively; a repeated header keeps its values joined by
        /// ", ".
        /// </summary>
        public Dictionary<string, string> Headers { get; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public MemoryStream Body { get; } = new MemoryStream();
    }
}
