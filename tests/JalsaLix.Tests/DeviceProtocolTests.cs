/*
 * Tests of the device protocol: the HTTP/1.0 bytes of each request, and replies that arrive in
 * chunks, read back as device info, as a .signal file, and as an empty upload reply.
 */
using System.Text;
using JalsaLix.Models.Configurator.Config;
using JalsaLix.Models.Configurator.Config.Generators;
using JalsaLix.Models.Device.RestApi;
using JalsaLix.Models.Device.RestApi.Messages;
using Requests = JalsaLix.Models.Device.RestApi.Requests;
using Responses = JalsaLix.Models.Device.RestApi.Responses;
using Xunit;

namespace JalsaLix.Tests
{
    /// <summary>
    /// Builds requests with a null connection, compares their encoded bytes, and feeds hand-made
    /// HTTP replies to the response objects the requests create. Receive splits a reply into chunks
    /// of a fixed size and checks that the response reports the message end only after the last
    /// chunk, so parsing is tested across split start lines, headers and bodies.
    /// </summary>
    public class DeviceProtocolTests
    {
        private static string Text(Requests.AbstractRequest request)
        {
            // Decoded to a string so a mismatch shows readable text.
            return Encoding.UTF8.GetString(request.HttpMessage.Build());
        }

        /// <summary>
        /// Feeds the reply in chunks of the given size; the message must end only with the last one.
        /// </summary>
        private static T Receive<T>(Requests.AbstractRequest request, string header, byte[] body, int chunkSize) where T : Responses.AbstractResponse
        {
            // Each request creates its own matching response type; the cast fails if T is not that
            // type.
            var response = (T)request.CreateResponse();
            // Content-Length is computed from the body, since that header is what tells the
            // response where the message ends.
            byte[] reply = Encoding.ASCII.GetBytes(header + "Content-Length: " + body.Length + "\r\n\r\n").Concat(body).ToArray();
            foreach (byte[] chunk in reply.Chunk(chunkSize))
            {
                // Checked before each chunk, so an end reported one chunk early fails the test.
                Assert.False(response.IsMessageEndReached());
                response.AddBinaryData(chunk);
            }

            Assert.True(response.IsMessageEndReached());
            return response;
        }

        [Fact]
        public void EachRequestBuildsItsHttpMessage()
        {
            // Every request without a body ends in the same way: Content-Length 0, keep-alive and
            // an empty line.
            const string tail = " HTTP/1.0\r\nContent-Length: 0\r\nConnection: keep-alive\r\n\r\n";
            Assert.Equal("GET /api/v1/info" + tail, Text(new Requests.GetInfo(null)));
            Assert.Equal("GET /api/v1/config" + tail, Text(new Requests.GetConfig(null)));
            Assert.Equal("PUT /api/v1/system/reset/uf2" + tail, Text(new Requests.PutSystemReset(null, SystemResetTypes.TO_BOOTLOADER_DRIVE)));
            // A reset to normal runs expects no reply.
            Assert.False(new Requests.PutSystemReset(null, SystemResetTypes.TO_NORMAL).ExpectsResponse);

            byte[] payload = { 0x50, 0x4b, 0x00, 0xff };
            byte[] header = Encoding.ASCII.GetBytes("PUT /api/v1/config HTTP/1.0\r\nContent-Length: 4\r\nContent-Type: application/octet-stream\r\nConnection: keep-alive\r\n\r\n");
            // Compared as bytes so the 0x00 and 0xff of the payload are checked exactly; only this
            // request with a body adds a Content-Type header.
            Assert.Equal(header.Concat(payload), new Requests.PutConfig(null, payload).HttpMessage.Build());
        }

        [Fact]
        public void RepliesInChunksAreReadAsInfoAsSignalFileAndAsEmptyReply()
        {
            // Chunks of 7 bytes split the header and the JSON in several places.
            string json = "{\"firmwareVersion\":\"v1.2.3\",\"articleNumber\":\"SL-9\",\"firstConfig\":true,"
                          + "\"hardware\":{\"hardwareVariant\":3,\"hardwareRevision\":2,\"mac\":2482700206082}}";
            Info info = Receive<Responses.GetInfo>(
                new Requests.GetInfo(null), "HTTP/1.0 200 OK\r\nContent-Type: application/json\r\n", Encoding.UTF8.GetBytes(json), 7).GetMessage();
            Assert.Equal(("v1.2.3", "SL-9", true, 3, 2, 2482700206082),
                (info.GetFirmwareVersion(), info.GetArticleNumber(), info.HasFirstConfig(), info.GetHardwareVariant(), info.GetHardwareRevision(), info.GetHardwareMac()));

            Config config = new Autoscale().GenerateDemo();
            // The whole .signal file of a demo config serves as the reply body, read in chunks of
            // 1000 bytes.
            byte[] file = config.CreateConfigFile().GetBytes();
            Config received = Receive<Responses.GetConfig>(
                new Requests.GetConfig(null), "HTTP/1.0 200 OK\r\n", file, 1000).GetFile().GetConfiguratorConfig();
            Assert.Equal(config.Stringify(), received.Stringify());

            // An empty body in chunks of 5 bytes; the reply must still end after its headers.
            Receive<Responses.PutConfig>(new Requests.PutConfig(null, file), "HTTP/1.0 200 OK\r\n", new byte[0], 5);
        }
    }
}
