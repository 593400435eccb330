/*
 * Asks the device to restart with a PUT to /api/v1/system/reset/ plus a type; e.g.
 * SystemResetTypes.TO_BOOTLOADER_DRIVE gives "/api/v1/system/reset/uf2".
 */
using JalsaLix.Models.Device.RestApi.Responses;

namespace JalsaLix.Models.Device.RestApi.Requests
{
    public class PutSystemReset : AbstractRequest
    {
        public PutSystemReset(ResponseReceiverInterface responseReceiver, string systemResetType) : base(responseReceiver)
        {
            this.HttpMessage = new HttpMessage(METHOD_PUT, "/api/v1/system/reset/" + systemResetType, null);
            // The queue reports this request as done right after sending and never waits for a
            // reply.
            this.ExpectsResponse = false;
        }

        public override AbstractResponse CreateResponse()
        {
            return new Responses.PutSystemReset(this);
        }
    }
}
