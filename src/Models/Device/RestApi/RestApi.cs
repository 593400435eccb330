/*
 * Owns the request queue for one serial port; creating it registers that queue as a receiver on
 * the port.
 */
using JalsaLix.Models.Device.RestApi.Requests;

namespace JalsaLix.Models.Device.RestApi
{
    public class RestApi
    {
        private RestApiQueue queue;

        public RestApi(SerialPort serialPort)
        {
            this.queue = new RestApiQueue(serialPort);
        }

        public void AddRequest(AbstractRequest request)
        {
            queue.AddRequest(request);
        }
    }
}
